/*
 * Drives the shark upgrade screen. It keeps a 1-based selected shark ID, slides the previous,
 * current and next shark models to x -35, 0.25 and 35, and fills the name, stat and cost labels
 * from arrays indexed by ID minus one. Ownership lives in StaticVariables.strUnlockedSharks, one
 * character per shark, where '1' means unlocked. Buying with coins, the share route for shark 2
 * and UnlockAllUpgrades all rewrite that string, then refresh the buttons through
 * Check_Availability and Check_BtnVisibility. Page switches between the upgrade view and the store
 * go through Enable_UIObj, and the store's two tabs cross-fade through iTween update callbacks.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class UpgradeManager : MonoBehaviour
{
	#region PUBLIC_VARIABLES
	
	/// <summary>
	/// Set in Awake and OnEnable so other scripts can reach the screen through the static field.
	/// </summary>
	public static UpgradeManager _instance;
	
	/// <summary>
	/// 1-based index of the shown shark; every per-shark array and the unlock string are read at
	/// mi_SharkID - 1.
	/// </summary>
	public int mi_SharkID;
	
	/// <summary>
	/// Shark models in display order; its length is the largest valid mi_SharkID.
	/// </summary>
	public GameObject[] mg_Sharks;
	
	[Header ("Shark_Details")]
	public Text Text_SharkName;
	public Text Text_SwimSpeed;
	public Text Text_KillPower;
	public Text Text_ImmunityPower;
	public Text Text_SharkCost;
	
	/// <summary>
	/// Parallel arrays indexed by mi_SharkID - 1, like mi_SharkCost; each needs at least
	/// mg_Sharks.Length entries.
	/// </summary>
	public string[] ms_SharkNames;
	public float[] mf_SwimSpeed;
	public float[] mf_KillPower;
	public float[] mf_ImmunityPower;
	public GameObject mg_WarnPanel;
	
	[Header ("Button Visibility")]
	public GameObject mg_BtnPlay;
	public GameObject mg_BtnBuy;
	public GameObject mg_BtnYoutube;
	public GameObject mg_BtnNextS;
	public GameObject mg_BtnPrevS;
	public GameObject[] mg_BtnUnlockAllUpgrades;
	
	
	[Header ("Shark Cost")]
	public int[] mi_SharkCost;
	
	[Header ("Store")]
	public GameObject mg_Packs;
	public GameObject mg_Store;
	public GameObject mg_BtnPacks;
	public GameObject mg_BtnStore;
	public Sprite spr_Sel;
	public Sprite spr_Desel;
	public GameObject mg_BtnNoads;
	public Text Text_Warnmsg;
	
	
	[Header ("UI Obj's")]
	public GameObject[] mg_UIObjs;
	
	public int mi_PageID;
	public GameObject mg_BtnStoreUnlockUp;
	public GameObject mg_BtnUnlockAll;
	public GameObject mg_BtnStoreUnlockLvl;
	#endregion PUBLIC_VARIABLES
	
	#region PRIVATE_VARIABLES
	#endregion PRIVATE_VARIABLES
	
	#region UNITY_CALLBACKS
	// Use this for initialization
	void Awake ()
	{
		_instance = this;
		
		// Page 0 is scaled in at about 0.25 s, and the shark slide starts 0.5 s after Awake.
		StartCoroutine(Enable_UIObj(0));
		mi_SharkID = StaticVariables.mi_SelectedShark;
		StartCoroutine(Dispaly_Shark(0.5f));
		
		Check_BtnVisibility();
		AudioListener.volume = StaticVariables.iSoundStatus;
		if(Sound_Manager._instance)
		{
			Sound_Manager._instance.Stop_AllSounds();
			Sound_Manager._instance.Sound_Menu.GetComponent<AudioSource>().Play();
			Sound_Manager._instance.Sound_MenuUnderWater.GetComponent<AudioSource>().Play();
		}
		

	}          
	
	// Use this for initialization
	void Start()
	{
		if(AdManager.instance)
		{
			AdManager.instance.RunActions(AdManager.PageType.Upgrade,1,0);
		}
	}
	
	void OnEnable ()
	{
		if(_instance == null)
		{
			_instance = this;
		}
	}
	
	void Disable ()
	{
		if (_instance) {
			_instance = null;
		}
	}

    void Update()
    {
        // Polled every frame, so the no-ads button disappears as soon as the NoAds preference
        // reads "true".
        if (PlayerPrefs.GetString("NoAds", "false") == "true")
        {
            mg_BtnNoads.SetActive(false);
        }
    }
	#endregion UNITY_CALLBACKS
	
	#region PUBLIC_FUNCTIONS
	public void OnBtnClick (string _str)
	{
		switch (_str) {
		case ("Btn_Play"):
			char[] c_Shark = StaticVariables.strUnlockedSharks.ToCharArray();
			// An unlocked shark becomes the selection and its level loads. A locked shark 2 goes
			// to the share route, and any other locked shark goes to the purchase route.
			if (c_Shark [mi_SharkID - 1] == '1') {
				StaticVariables.mi_SelectedShark = mi_SharkID;
				LoadLevel ();
			} else {
				if (mi_SharkID == 2) {
					Debug.Log ("---- YOUTUBE SUBSCRIBE");
					OnBtnClick ("Btn_Youtube");
				} else {
					Debug.Log ("--- This is Locked :::: Call INAPP");
					OnBtnClick ("Btn_Buy");
				}
			}
			break;
		case ("Btn_NextUpgrade"):
			// Stops at mg_Sharks.Length, the last 1-based ID.
			if (mi_SharkID < mg_Sharks.Length) {
				mi_SharkID++;
				SelectShark (mi_SharkID);
			}
			break;
		case ("Btn_PrevUpgrade"):
			if (mi_SharkID != 0) {
				mi_SharkID--;
				SelectShark (mi_SharkID);
			}
			break;
		case ("Btn_Buy"):
			PurchaseCheck ();
			break;
		case ("Btn_Back"):
			StaticVariables.mb_ShowLevelsel = true;
			StaticVariables._sSceneToLoad = "0_Menu";
			SceneManager.LoadScene ("LoadingScene");
			break;
		case ("Btn_Youtube"): 
			 
			// Shark 2 is unlocked by OnYoutube one second after the share call, and no result of
			// that call is checked.
			AdManager.instance.FacebookShare(0);
 
		    Invoke("OnYoutube",1f);
			break;
		case ("Btn_StoreM"):
			// Hides the shark models before switching to page 1 and opening the store tab.
			Disable_Upgrade ();
			StartCoroutine (Enable_UIObj (1));
			OnBtnClick ("Btn_Store");
			break;
		case ("Btn_Store"):
			Call_Store ();
			break;
		case ("Btn_Packs"):
			Call_Packs ();
			break;
		case ("Btn_BackStore"):
			// Returns to page 0 and re-runs the shark display, which reactivates the models hidden
			// by Disable_Upgrade.
			mg_Store.SetActive (false);
			StartCoroutine (Enable_UIObj (0));
			StartCoroutine (Dispaly_Shark (0.5f));
			break;
		}
	}
	
	void Disable_Upgrade ()
	{
		for (int i = 0; i < mg_Sharks.Length; i++) {
			mg_Sharks [i].SetActive (false);
		}
	}
	
	void Call_Store ()
	{
		
		mg_BtnPacks.GetComponent<Image> ().sprite = spr_Desel;
		mg_BtnStore.GetComponent<Image> ().sprite = spr_Sel;
		mg_Store.SetActive (true);
		
		// Fades the store tab in over 0.5 s through SpriteFade, and fades the packs tab out from
		// its current alpha over 0.15 s through SpriteFadeP. Packs is deactivated just as that
		// fade ends.
		iTween.ValueTo (mg_Store.gameObject, iTween.Hash ("from", 0, "to", 1, "Time", 0.5f,
			"easetype", iTween.EaseType.linear, "OnUpdate", "SpriteFade",
			"OnComplete", "OnFadeComplete", "OnCompleteTarget", gameObject, 
			"onupdatetarget", gameObject));
		
		iTween.ValueTo (mg_Packs.gameObject, iTween.Hash ("from", mg_Packs.gameObject.GetComponent<CanvasGroup> ().alpha,
			"to", 0, 			"Time", 0.15f,
			"easetype", iTween.EaseType.linear, "OnUpdate", "SpriteFadeP",
			"OnComplete", "OnFadeComplete", "OnCompleteTarget", gameObject, 
			"onupdatetarget", gameObject));
		
		StartCoroutine (DisableObj (0.15f, mg_Packs));
	}
	
	/// <summary>
	/// iTween OnUpdate target that writes each tweened value into the store's CanvasGroup alpha, so
	/// mg_Store needs a CanvasGroup.
	/// </summary>
	void SpriteFade (float _val)
	{
		mg_Store.gameObject.GetComponent<CanvasGroup> ().alpha = _val;
		
	}
	
	IEnumerator DisableObj (float _delay, GameObject _Obj)
	{
		yield return new WaitForSeconds (_delay);
		_Obj.SetActive (false);
	}
	
	void Call_Packs ()
	{
		
		mg_BtnPacks.GetComponent<Image> ().sprite = spr_Sel;
		mg_BtnStore.GetComponent<Image> ().sprite = spr_Desel;
		mg_Packs.SetActive (true);
		
		iTween.ValueTo (mg_Packs.gameObject, iTween.Hash ("from", 0, "to", 1, "Time", 0.5f,
			"easetype", iTween.EaseType.linear, "OnUpdate", "SpriteFadeP",
			"OnComplete", "OnFadeComplete", "OnCompleteTarget", gameObject, 
			"onupdatetarget", gameObject));
		
		iTween.ValueTo (mg_Store.gameObject, iTween.Hash ("from", mg_Store.gameObject.GetComponent<CanvasGroup> ().alpha,
			"to", 0, "Time", 0.15f,
			"easetype", iTween.EaseType.linear, "OnUpdate", "SpriteFade",
			"OnComplete", "OnFadeComplete", "OnCompleteTarget", gameObject, 
			"onupdatetarget", gameObject));
		// Store is deactivated 0.1 s after its 0.15 s fade-out ends.
		StartCoroutine (DisableObj (0.25f, mg_Store));
	}
	
	/// <summary>
	/// Mirror of SpriteFade for the packs tab; mg_Packs needs a CanvasGroup.
	/// </summary>
	void SpriteFadeP (float _val)
	{
		mg_Packs.gameObject.GetComponent<CanvasGroup> ().alpha = _val;
		
	}
	
	void Check_Warn ()
	{
		char[] c_Shark = StaticVariables.strUnlockedSharks.ToCharArray();
		// The warning panel is visible exactly when the shown shark is still locked.
		mg_WarnPanel.SetActive (c_Shark [mi_SharkID - 1] != '1');
	}
	
	public void SelectShark (int ID)
	{
		// Navigation stays locked for 0.8 s, longer than the 0.15 s delay plus the 0.5 s slide, so
		// a second click can't start a new slide mid-move.
		mg_BtnNextS.GetComponent<Button> ().interactable = false;
		mg_BtnPrevS.GetComponent<Button> ().interactable = false;
		Invoke ("MakeIntaractableTrue", 0.8f);
		mi_SharkID = ID;
		StartCoroutine (Dispaly_Shark (0.15f));
	}
	
	void MakeIntaractableTrue ()
	{
		mg_BtnNextS.GetComponent<Button> ().interactable = true;
		mg_BtnPrevS.GetComponent<Button> ().interactable = true;
	}
	
	
	public IEnumerator Dispaly_Shark (float _delay)
	{
		yield return new WaitForSeconds (_delay);
		// Every model is reactivated because Disable_Upgrade may have hidden them; only the
		// current shark and its neighbours are tweened. Example: with 4 sharks and ID 3, shark 2
		// goes to x -35, shark 3 to 0.25 and shark 4 to 35.
		for (int i = 0; i < mg_Sharks.Length; i++) {
			mg_Sharks [i].SetActive (true);
		}
		
		if (mi_SharkID > 1) {
			iTween.MoveTo (mg_Sharks [mi_SharkID - 2].gameObject, iTween.Hash ("x", -35,
				"time", 0.5f, "easetype", iTween.EaseType.linear));
		}
		
		iTween.MoveTo (mg_Sharks [mi_SharkID - 1].gameObject, iTween.Hash ("x", 0.25f,
			"time", 0.5f, "easetype", iTween.EaseType.linear));
		if (mi_SharkID < mg_Sharks.Length) {
			iTween.MoveTo (mg_Sharks [mi_SharkID].gameObject, iTween.Hash ("x", 35,
				"time", 0.5f, "easetype", iTween.EaseType.linear));
		}
		
		// Runs once the 0.5 s slide has finished.
		Invoke ("Check_Warn", 0.5f);

		// At the last ID the next button hides, and at ID 1 or below the previous button hides.
		// With a single shark the second check runs last and leaves Next active.
		if (mi_SharkID >= mg_Sharks.Length) {
			mg_BtnNextS.SetActive (false);
			mg_BtnPrevS.SetActive (true);

		} else {
			mg_BtnNextS.SetActive (true);
		}

		if (mi_SharkID <= 1) {
			mg_BtnPrevS.SetActive (false);
			mg_BtnNextS.SetActive (true);
		} else {
			mg_BtnPrevS.SetActive (true);
		}


		Assign_Details ();
		Check_Availability ();
	}
  
 
	
	void Assign_Details ()
	{
		// Stats show the raw array value followed by a percent sign, so 75 becomes "75 %".
		Text_SharkName.text = string.Empty + ms_SharkNames [mi_SharkID - 1];
		Text_SwimSpeed.text = string.Empty + mf_SwimSpeed [mi_SharkID - 1] + " %";
		Text_KillPower.text = string.Empty + mf_KillPower [mi_SharkID - 1] + " %";
		Text_ImmunityPower.text = string.Empty + mf_ImmunityPower [mi_SharkID - 1] + " %";
	}
	
	void Check_Availability ()
	{
		char[] c_Shark = StaticVariables.strUnlockedSharks.ToCharArray();
		// Owned sharks show neither button. Locked shark 2 offers only the share button, and other
		// locked sharks show the buy button with their cost.
		if (c_Shark [mi_SharkID - 1] == '1') {
			
			mg_BtnYoutube.SetActive (false);
			mg_BtnBuy.SetActive (false);
		} else {
			if (mi_SharkID == 2) {
				mg_BtnYoutube.SetActive (true);
				mg_BtnBuy.SetActive (false);
			} else {
				mg_BtnYoutube.SetActive (false);
				mg_BtnBuy.SetActive (true);
				Text_SharkCost.text = string.Empty + mi_SharkCost [mi_SharkID - 1];
			}
		}
	}
	
	public void LoadLevel ()
	{
		// The listed levels 1-15 pick the underwater or surface scene. Any other level leaves the
		// previously set _sSceneToLoad and m_GamePlay unchanged.
		switch (StaticVariables.mi_CurrentLevel) {
		case(1):case(3):case(6):case(7):case(9):
		case(11):case(13):case(15):
			StaticVariables.m_GamePlay = StaticVariables.e_GamePlay.UnderWater;	
			StaticVariables._sSceneToLoad = "GamePlay_UnderWater";
			break;
		case(2):case(4):case(5):case(8):case(10):
		case(12):case(14):
			StaticVariables.m_GamePlay = StaticVariables.e_GamePlay.Surface;
			StaticVariables._sSceneToLoad = "GamePlay_Surface";
			break;

		}
		SceneManager.LoadScene ("LoadingScene");
	}
	
	public IEnumerator Enable_UIObj (int ID)
	{
		// Every page is tweened out and collapsed to scale zero, then page ID is restored to scale
		// one and tweened in 0.15 s later, so only one page shows. ID must be a valid index into
		// mg_UIObjs.
		yield return new WaitForSeconds (0.1f);
		for (int i = 0; i < mg_UIObjs.Length; i++) {
			mg_UIObjs [i].GetComponent<PageAnimHandler> ().Call_TweenOut ();
			mg_UIObjs [i].gameObject.transform.localScale = Vector3.zero;
		}
		
		yield return new WaitForSeconds (0.15f);
		mg_UIObjs [ID].gameObject.transform.localScale = Vector3.one;
		mg_UIObjs [ID].GetComponent<PageAnimHandler> ().Call_TweenIn ();
	}
	
	void PurchaseCheck ()
	{
		// Example: a cost of 500 with 1200 coins leaves 700 and sets this shark's character to
		// '1'. With fewer coins, the in-app purchase for item 1 is requested instead and nothing
		// is unlocked here.
		if (mi_SharkCost [mi_SharkID - 1] <= StaticVariables.mi_TotalCoins) {
			Debug.Log ("---- Purchase  Success");
			StaticVariables.mi_TotalCoins = StaticVariables.mi_TotalCoins - mi_SharkCost [mi_SharkID - 1];
			
			char[] c_Shark = StaticVariables.strUnlockedSharks.ToCharArray();
			c_Shark [mi_SharkID - 1] = '1';
			// Rebuilds the string character by character from the edited array.
			StaticVariables.strUnlockedSharks = string.Empty;
			foreach (char c in c_Shark) {
				StaticVariables.strUnlockedSharks = StaticVariables.strUnlockedSharks + c;
			}
			Check_Availability(); 

		} else {
			Debug.Log ("----  Call Inapp Purchase");
			if(AdManager.instance)
				AdManager.instance.BuyItem(1, true,null);
		}
		Check_BtnVisibility();
		
	}
	
	void OnYoutube ()
	{
		char[] c_Shark = StaticVariables.strUnlockedSharks.ToCharArray();
		// Index 1 is shark 2, the shark unlocked through the share route.
		c_Shark [1] = '1';
		StaticVariables.strUnlockedSharks = string.Empty;
		foreach (char c in c_Shark) {
			StaticVariables.strUnlockedSharks = StaticVariables.strUnlockedSharks + c;
		}
		if (mg_WarnPanel.activeInHierarchy)
			mg_WarnPanel.SetActive (false);
		Check_Availability (); 
	}
	
	public void UnlockAllUpgrades(){
		Debug.Log("---- Unlocked Upgrades");
		// Copying the reference string marks every shark unlocked. That also makes
		// Check_BtnVisibility hide the unlock-all-upgrades button.
		StaticVariables.strUnlockedSharks = StaticVariables.strUnlockedSharkRef;
		Check_Availability(); 
		Check_BtnVisibility();
		AdManager.UpgradeUnlocked =1;
	}
	
	public void Check_BtnVisibility()
	{
		// Buttons are only hidden here, never shown again; each check compares progress against
		// the full reference values.
		if(StaticVariables.strUnlockedSharks == StaticVariables.strUnlockedSharkRef )
		{
			mg_BtnUnlockAllUpgrades[0].SetActive(false);
			mg_BtnNoads.SetActive(false);
		}
		
		if(StaticVariables.mi_UnlockedLevelsCr == StaticVariables.mi_TotalLevelsC &&
		   StaticVariables.mi_UnlockedLevelsTa == StaticVariables.mi_TotalLevelsT &&
		   StaticVariables.strUnlockedSharks == StaticVariables.strUnlockedSharkRef)
		{
			mg_BtnUnlockAll.SetActive(false);
			mg_BtnNoads.SetActive(false);
		}
		
		 
		if(StaticVariables.mi_UnlockedLevelsCr == StaticVariables.mi_TotalLevelsC &&
		   StaticVariables.mi_UnlockedLevelsTa == StaticVariables.mi_TotalLevelsT )
		{
			mg_BtnStoreUnlockLvl.SetActive(false);
			mg_BtnNoads.SetActive(false);
		}
	}
	
	static  Dictionary<string , int> gr;
	#endregion PUBLIC_FUNCTIONS
}
