/*
 * Runs the main-menu scene: a set of pages in mg_UIObjs of which one is shown at a time, the
 * level-selection panels, the store and packs panels and the sound toggle. Button presses arrive
 * as strings in OnBtnClick. It switches pages through the Enable_UIObj coroutine, sets
 * StaticVariables.m_GameMode and passes level selection to LevelSelectionHandler, or forwards the
 * press to AdManager and Sound_Manager. Store and packs fade through iTween value tweens that call
 * back into SpriteFade and SpriteFadeP, which set each panel's CanvasGroup alpha.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;

public class MenuHandler : MonoBehaviour 
{
	public static MenuHandler _instance;

	public GameObject[] mg_UIObjs;
	public int mi_PageID;

	public GameObject mg_LvlSelC;
	public GameObject mg_LvlSelT;

	public GameObject mg_Packs;
	public GameObject mg_Store;
	public GameObject mg_BtnPacks;
	public GameObject mg_BtnStore;
	public Sprite spr_Sel;
	public Sprite spr_Desel;

	public GameObject Text_SoundOn;
	public GameObject Text_SoundOff;

	public GameObject Btn_Rate;

	public GameObject spr_SignIn;
	public GameObject spr_SignOut;

	[Header(" InApp Texts")]
	public Text[] Text_InappText;

	public GameObject mg_UALPopup;
	public GameObject[] mg_BtnUAlvls;

	public List<Animator> animators;
	public GameObject mg_BtnNoads;

	void Awake()
	{
		_instance = this;
	}

	/// <summary>
	/// The listener volume comes straight from the stored sound status. When mb_ShowLevelsel is
	/// set, the menu opens on the current mode's level selection instead of page 0.
	/// </summary>
	void Start()
	{
		AudioListener.volume = StaticVariables.iSoundStatus;
		checkForSoundButtons();

		if(!StaticVariables.mb_ShowLevelsel)
		{
			StartCoroutine(Enable_UIObj(0));
		}
		else
		{
			Call_LvlSel(true);
			LevelSelectionHandler._instance.Set_ScrollOnPosition();
		}

		if(Sound_Manager._instance)
		{
			Sound_Manager._instance.Sound_Menu.GetComponent<AudioSource>().Play();
		}
	}

	/// <summary>
	/// Also runs when closing with false, so locks are refreshed and the level-selection ad actions
	/// run then too.
	/// </summary>
	public void Call_LvlSel(bool _isactive)
	{
		if(StaticVariables.m_GameMode == StaticVariables.e_GameMode.Career)
		{
			mg_LvlSelC.SetActive(_isactive);
		}
		else
		{
			mg_LvlSelT.SetActive(_isactive);
		}

		LevelSelectionHandler._instance.Check_Locks();
		if(AdManager.instance)
 		{
 			AdManager.instance.RunActions(AdManager.PageType.LvlSelection, 1);
 		}
	}

	/// <summary>
	/// Polled every frame, so the no-ads button hides as soon as the NoAds preference reads "true".
	/// </summary>
	void Update()
	{
		if(PlayerPrefs.GetString("NoAds","false") == "true")
		{
			mg_BtnNoads.SetActive(false);
		}
	}

	public void OnBtnClick(string _str)
	{
		if(Sound_Manager._instance)
		{
			Sound_Manager._instance.Sound_Button.GetComponent<AudioSource>().Play();
		}
		switch (_str)
		{
			case "Btn_Play":
				StartCoroutine(Enable_UIObj(3));
		  		break;

		  	case "Btn_Settings":
		  		StartCoroutine(Enable_UIObj(1));
		  		break;

		  	// Opens page 2 at once, and through Btn_Store schedules the store fade-in 0.5 s later.
		  	case "Btn_StoreM":
		  		StartCoroutine(Enable_UIObj(2));
		  		OnBtnClick("Btn_Store");
		  		break;

		  	case "Btn_Store":
		  		Invoke("Call_Store",0.5f);
		  		break;

		  	case "Btn_Packs":
		  		Call_Packs();
		  		break;

		  	case "Btn_SetBack":

		  		mg_Store.gameObject.GetComponent<CanvasGroup>().alpha = 0f;
		  		StartCoroutine(Enable_UIObj(0));
		  		break;

		  	// Page 3 is the page Btn_Play opens. The mode must be set before Call_LvlSel and
		  	// Set_ScrollOnPosition, because both read it.
		  	case "Btn_Career":
		  		mg_UIObjs[3].GetComponent<PageAnimHandler>().Call_TweenOut();
				mg_UIObjs[3].SetActive(false);

				StaticVariables.m_GameMode = StaticVariables.e_GameMode.Career;
		  		Debug.Log("---- Career Mode");
		  		Call_LvlSel(true);
				LevelSelectionHandler._instance.Set_ScrollOnPosition();
		  		break;

		  	case "Btn_Timer":
		  		mg_UIObjs[3].GetComponent<PageAnimHandler>().Call_TweenOut();
				mg_UIObjs[3].SetActive(false);

				StaticVariables.m_GameMode = StaticVariables.e_GameMode.TimerAttack;
		  		Debug.Log("---- TimerAttack Mode");
				Call_LvlSel(true);
				LevelSelectionHandler._instance.Set_ScrollOnPosition();
		  		break;

		  	case "Btn_MG":
		  		AdManager.instance.ShowMoreGames();
		  		break;

		  	case "Btn_LB":
		  		 AdManager.instance.ShowLeaderBoards();
		  		break;

		  	case "Btn_Ach":
		  		AdManager.instance.ShowAchievements();
		  		break;

		  	case "Btn_SignIn":
		  		break;

		  	// The labels are refreshed 0.1 s later, so they show the state after ChangeSoundState.
		  	case "Btn_Sound":
		  		Sound_Manager._instance.ChangeSoundState();
		  		Invoke("checkForSoundButtons",0.1f);
		  		break;

		  	case "Btn_FreeCash":
		  		AdManager.instance.ShowRewardVideo(1000, AdManager.RewardType.Coins);
		  		break;

		  	case "Btn_Promo":
		  		break;

		  	case "Btn_LSBack":
				StartCoroutine(Enable_UIObj(3));
				Call_LvlSel(false);
		  		break; 



		}
	}

	void checkForSoundButtons()
	{
		// Status 1 shows the on label; any other value shows the off label.
		if(StaticVariables.iSoundStatus == 1)
		{
			Text_SoundOff.SetActive(false);
			Text_SoundOn.SetActive(true);
		}
		else
		{
			Text_SoundOn.SetActive(false);
			Text_SoundOff.SetActive(true);
		}
	}

	/// <summary>
	/// Yields once, so the switch runs after the caller has returned. Every page is tweened out,
	/// shrunk and deactivated, and then only page ID is reactivated at full scale, so ID must be a
	/// valid index. Only page 0 triggers the menu ad actions.
	/// </summary>
	public IEnumerator Enable_UIObj(int ID)
	{
		yield return new WaitForSeconds(0f);
		for(int i = 0; i < mg_UIObjs.Length; i++)
		{
			mg_UIObjs[i].GetComponent<PageAnimHandler>().Call_TweenOut();
			mg_UIObjs[i].gameObject.transform.localScale = Vector3.zero;
			mg_UIObjs[i].gameObject.SetActive(false);
		}
		
		mg_UIObjs[ID].gameObject.SetActive(true);
		mg_UIObjs[ID].gameObject.transform.localScale = Vector3.one;
		mg_UIObjs[ID].GetComponent<PageAnimHandler>().Call_TweenIn();

		
		if(ID == 0)
		{
			if(AdManager.instance)
			{
				AdManager.instance.RunActions(AdManager.PageType.Menu, 1);
			}
		}

	}

	/// <summary>
	/// Same scene hand-off as LevelSelectionHandler.GotoUpgrade: the target name goes into
	/// _sSceneToLoad and LoadingScene is loaded.
	/// </summary>
	public void GotoUpgrade()
	{
		Debug.Log("---- Selected_Lvl :::: "+StaticVariables.mi_CurrentLevel);
		StaticVariables._sSceneToLoad = "Upgrade";
		SceneManager.LoadScene("LoadingScene");
	}

	void Call_Store()
	{

		mg_Store.SetActive(true);
		// Fades the store CanvasGroup from 0 to 1 over 0.5 s, calling SpriteFade on this object at
		// each step.
		iTween.ValueTo(mg_Store.gameObject,iTween.Hash("from",0,"to",1,"Time",0.5f,"easetype",iTween.EaseType.linear,"OnUpdate","SpriteFade","OnComplete","OnFadeComplete","OnCompleteTarget",gameObject,"onupdatetarget",gameObject));
	}

	void SpriteFade(float _val)
	{
		mg_Store.gameObject.GetComponent<CanvasGroup>().alpha = _val;
	}

	IEnumerator DisableObj(float _delay, GameObject _Obj)
	{
		yield return new WaitForSeconds(_delay);
		_Obj.SetActive(false);
	}

	/// <summary>
	/// Swaps the tab sprites and fades packs in over 0.5 s. The store fades out from its current
	/// alpha over 0.15 s and is deactivated at 0.25 s, after that fade has ended.
	/// </summary>
	void Call_Packs()
	{
		mg_BtnPacks.GetComponent<Image>().sprite 	= spr_Sel;
		mg_BtnStore.GetComponent<Image>().sprite 	= spr_Desel;

		mg_Packs.SetActive(true);
		iTween.ValueTo(mg_Packs.gameObject,iTween.Hash("from",0,"to",1,"Time",0.5f,"easetype",iTween.EaseType.linear,"OnUpdate","SpriteFadeP","OnComplete","OnFadeComplete","OnCompleteTarget",gameObject,"onupdatetarget",gameObject));

		iTween.ValueTo(mg_Store.gameObject,iTween.Hash("from",mg_Store.gameObject.GetComponent<CanvasGroup>().alpha,"to",0,"Time",0.15f,"easetype",iTween.EaseType.linear,"OnUpdate","SpriteFade","OnComplete","OnFadeComplete","OnCompleteTarget",gameObject,"onupdatetarget",gameObject));  
		StartCoroutine(DisableObj(0.25f,mg_Store));
	}

	void SpriteFadeP(float _val)
	{
		mg_Packs.gameObject.GetComponent<CanvasGroup>().alpha = _val;
	}

	public void Call_UALPoup(bool _isactive)
	{
		mg_UALPopup.SetActive(_isactive);
	}
}
