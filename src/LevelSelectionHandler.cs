/*
 * Drives the level-selection screens for the two game modes, Career and TimerAttack, each with its
 * own set of per-level lists. OnEnable walks the children of each content transform, fills the
 * lists with each level's object, number label, lock icon and picture, and then hides purchase
 * buttons that no longer apply. Check_Locks and the pop-in animation act only on the mode in
 * StaticVariables.m_GameMode, so that mode must be set first. The StaticVariables unlock counts
 * decide which levels show as open and which send a tap to a purchase.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelSelectionHandler : MonoBehaviour 
{
	/// <summary>
	/// Set in Awake, restored in OnEnable if null, and cleared in OnDisable, so it is null while
	/// this component is disabled.
	/// </summary>
	public static LevelSelectionHandler _instance;

	[Header("============== Career Levels =======================")]
	public List<GameObject> mlist_CareerLevels;
	public List<Text> mlist_LevelNumC;
	public List<Image> mlist_LocksC;
	public List<Sprite> mlist_sprLC;
	public List<Sprite> mlist_sprULC;
	public List<Image> mlist_LvlImagesC;
	public ScrollRect _scrRectC;
	public Transform _contentC;

	[Header("============== TimerAttack Levels =======================")]
	public List<GameObject> mlist_TimerLevels;
	public List<Text> mlist_LevelNumT;
	public List<Image> mlist_LocksT;
	public List<Sprite> mlist_sprLT;
	public List<Sprite> mlist_sprULT;
	public List<Image> mlist_LvlImagesT;
	public ScrollRect _scrRectT;
	public Transform _contentT;

	public Scrollbar _scrollCareer;
	public Scrollbar _scrollTimer;

	public GameObject mg_BtnStoreUnlockUp;
	public GameObject mg_BtnUnlockAll;

	void Awake()
	{
		_instance = this;
	}

	void OnEnable()
	{
		if(_instance == null)
		{
			_instance = this;
		}

		// Each level child must hold its picture at child 0, its lock icon at child 2 and its
		// number label under child 3. The label gets a leading space, so index 0 shows " 1".
		// Indexing by i reaches the entry just added only when the lists start this loop empty.
		for(int i = 0; i < _contentC.transform.childCount; i++)
		{
			mlist_CareerLevels.Add(_contentC.transform.GetChild(i).gameObject);

			mlist_LevelNumC.Add(_contentC.transform.GetChild(i).GetChild(3).GetChild(0).gameObject.GetComponent<Text>());
			mlist_LocksC.Add(_contentC.transform.GetChild(i).GetChild(2).gameObject.GetComponent<Image>());
			mlist_LvlImagesC.Add(_contentC.transform.GetChild(i).GetChild(0).gameObject.GetComponent<Image>());

			mlist_LevelNumC[i].text = " " + (i+1).ToString(); 
		}

		// Same child layout and numbering as the Career loop, applied to the TimerAttack content.
		for(int i = 0; i < _contentT.transform.childCount; i++)
		{
			mlist_TimerLevels.Add(_contentT.transform.GetChild(i).gameObject);

			mlist_LevelNumT.Add(_contentT.transform.GetChild(i).GetChild(3).GetChild(0).gameObject.GetComponent<Text>());
			mlist_LocksT.Add(_contentT.transform.GetChild(i).GetChild(2).gameObject.GetComponent<Image>());
			mlist_LvlImagesT.Add(_contentT.transform.GetChild(i).GetChild(0).gameObject.GetComponent<Image>());

			mlist_LevelNumT[i].text = " " + (i+1).ToString(); 
		}

		Check_InappBtnVis();
	}

	void OnDisable()
	{
		if(_instance)
		{
			_instance = null;
		}
	}


	void Start() 
	{
		
	}

	/// <summary>
	/// Only opens levels: the first mi_UnlockedLevelsCr (or Ta) entries lose their lock icon and
	/// get the unlocked sprite at full white, and nothing here puts a lock back. The lock, picture
	/// and unlocked-sprite lists must each hold at least that many entries, or the indexing throws.
	/// </summary>
	public void Check_Locks()
	{

		if(StaticVariables.m_GameMode == StaticVariables.e_GameMode.Career)
		{
			for(int i = 0; i < StaticVariables.mi_UnlockedLevelsCr; i++)
			{
				mlist_LocksC[i].enabled 	= false;
			}


			for(int i = 0; i < StaticVariables.mi_UnlockedLevelsCr; i++)
			{
				mlist_LvlImagesC[i].sprite = mlist_sprULC[i];
				mlist_LvlImagesC[i].color  = new Color(1f,1f,1f,1f);
			}
		}
		else
		{
			for(int i = 0; i < StaticVariables.mi_UnlockedLevelsTa; i++)
			{
				mlist_LocksT[i].enabled 	= false;
			}


			for(int i = 0; i < StaticVariables.mi_UnlockedLevelsTa; i++)
			{
				mlist_LvlImagesT[i].sprite = mlist_sprULT[i];
				mlist_LvlImagesT[i].color  = new Color(1f,1f,1f,1f);
			}
		}
	}

	/// <summary>
	/// Every button of the current mode is shrunk to zero and then tweened back to full size over
	/// 0.5 s with spring easing.
	/// </summary>
	public void Set_ScrollOnPosition()
	{
		if(StaticVariables.m_GameMode == StaticVariables.e_GameMode.Career)
		{
			for(int i = 0; i < mlist_CareerLevels.Count; i++)
			{
				mlist_CareerLevels[i].transform.localScale = Vector3.zero;
			}

			for(int i = 0; i < mlist_CareerLevels.Count; i++)
			{
				iTween.ScaleTo(mlist_CareerLevels[i].gameObject,iTween.Hash("Scale",Vector3.one,"time",0.5,"easetype",iTween.EaseType.spring));
			}
		}
		else
		{
			for(int i = 0; i < mlist_TimerLevels.Count; i++)
			{
				mlist_TimerLevels[i].transform.localScale = Vector3.zero;
			}

			for(int i = 0; i < mlist_TimerLevels.Count; i++)
			{
				iTween.ScaleTo(mlist_TimerLevels[i].gameObject,iTween.Hash("Scale",Vector3.one,"time",0.5,"easetype",iTween.EaseType.spring));
			}
		}

		// Both scrollbars are set whatever the mode, but only once more than three levels are
		// open. The value is the open fraction: 6 of 20 Career levels gives 0.3.
		if(StaticVariables.mi_UnlockedLevelsCr > 3)
		{
			_scrollCareer.value = (float)StaticVariables.mi_UnlockedLevelsCr/StaticVariables.mi_TotalLevelsC;
		}

		if(StaticVariables.mi_UnlockedLevelsTa > 3)
		{
			_scrollTimer.value = (float)StaticVariables.mi_UnlockedLevelsTa/StaticVariables.mi_TotalLevelsT;
		}
	}
	
	/// <summary>
	/// _val is checked with &lt;=, so it is a one-based level number: with 5 levels open, 5 starts
	/// play and 6 goes to the purchase call.
	/// </summary>
	public void Select_Level(int _val)
	{
		if(Sound_Manager._instance)
		{
			Sound_Manager._instance.Sound_Button.GetComponent<AudioSource>().Play();
		}

		if(StaticVariables.m_GameMode == StaticVariables.e_GameMode.Career)
		{
			if(_val <= StaticVariables.mi_UnlockedLevelsCr)
			{
				StaticVariables.mi_CurrentLevel = _val;
				GotoUpgrade();
			}
			else
			{
				Debug.Log("--- This is Locked Level ---- Call Inapp");
				if(AdManager.instance)
				{
					AdManager.instance.BuyItem(2,true,null);
				}
			}

		}
		else
		{
			if(_val <= StaticVariables.mi_UnlockedLevelsTa)
			{
				StaticVariables.mi_CurrentLevel = _val;
				GotoUpgrade();
			}
			else
			{
				Debug.Log("--- This is Locked Level ---- Call Inapp");
				if(AdManager.instance)
				{
					AdManager.instance.BuyItem(2,true,null);
				}
			}

		}
	}

	public void GotoUpgrade()
	{
		Debug.Log("---- Selected_Lvl :::: "+StaticVariables.mi_CurrentLevel);
		StaticVariables._sSceneToLoad = "Upgrade";
		SceneManager.LoadScene("LoadingScene");
	}

	public void OnBtnClick(string _str)
	{
		if(Sound_Manager._instance)
		{
			Sound_Manager._instance.Sound_Button.GetComponent<AudioSource>().Play();
		}
		switch (_str)
		{
		  	case "Btn_UALevels":
				break;
		}
	}

	/// <summary>
	/// Both counts rise to their totals, but Check_Locks redraws only the current mode. The other
	/// mode is redrawn when MenuHandler.Call_LvlSel opens it.
	/// </summary>
	public void UnlockAllLvls()
	{
		StaticVariables.mi_UnlockedLevelsCr 		= StaticVariables.mi_TotalLevelsC;
		StaticVariables.mi_UnlockedLevelsTa 		= StaticVariables.mi_TotalLevelsT;

		Check_Locks();
		Check_InappBtnVis();

		AdManager.LevelsUnlocked = 1;
	}

	/// <summary>
	/// Three independent checks: the unlock-all-levels buttons hide once both modes are fully open,
	/// the store unlock button hides once the shark-unlock string equals its reference string, and
	/// the unlock-all button hides only when all three conditions hold. Each of these cases also
	/// hides the no-ads button.
	/// </summary>
	public void Check_InappBtnVis()
	{
		if(StaticVariables.mi_UnlockedLevelsCr == StaticVariables.mi_TotalLevelsC && StaticVariables.mi_UnlockedLevelsTa == StaticVariables.mi_TotalLevelsT)
		{
			for(int i = 0; i < MenuHandler._instance.mg_BtnUAlvls.Length; i++)
			{
				MenuHandler._instance.mg_BtnUAlvls[i].SetActive(false);
			}

			MenuHandler._instance.mg_BtnNoads.SetActive(false);
		}

		if(StaticVariables.strUnlockedSharks == StaticVariables.strUnlockedSharkRef)
		{
			mg_BtnStoreUnlockUp.SetActive(false);
			MenuHandler._instance.mg_BtnNoads.SetActive(false);
		}

		if(StaticVariables.mi_UnlockedLevelsCr == StaticVariables.mi_TotalLevelsC && StaticVariables.mi_UnlockedLevelsTa == StaticVariables.mi_TotalLevelsT && StaticVariables.strUnlockedSharks == StaticVariables.strUnlockedSharkRef)
		{
			mg_BtnUnlockAll.SetActive(false);
			MenuHandler._instance.mg_BtnNoads.SetActive(false);
		}
	}
}
