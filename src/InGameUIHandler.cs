/*
 * Drives the in-game HUD and the end-of-level screens. It shows which targets a level has and how
 * many remain, the health bar and the timer panel, and it routes button presses by name to
 * gameplay, scene loads and ad calls. Level complete and level fail each switch `GameManager`'s
 * state, open their panel, and after one second credit coins and count the reward texts up with
 * iTween callbacks. The revive panel fills a bar over about five seconds and opens the fail screen
 * when the bar is full. Other scripts reach the single instance through `_instance`.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;

public class InGameUIHandler : MonoBehaviour
{
    /// <summary>
    /// Set in `Awake`, so scripts in the same scene (for example `LevelInfo.Start`) can use it from
    /// their own `Start`.
    /// </summary>
    public static InGameUIHandler _instance;

    public PageAnimHandler Obj_LC;
    public PageAnimHandler Obj_LF;
    public GameObject mg_Pause;
    public GameObject mg_ReviveObj;

    [Header("============ Playarea Details ================")]
    public GameObject mg_TimerPanel;
    public GameObject mg_BtnJump;
    public Image im_HealthBar;
    public Text Text_TotalTargetCount;
    public GameObject mg_TargetsObj;
    public GameObject[] mg_TargetObjs;
    public Text[] Text_TaragetNames;
    public Text[] Text_TargetCounts;
    public Text Text_TargetPlacementInfo;
    [HideInInspector]
    public float _fCurrentHelath, _fMaxHealth;
    public GameObject mg_BtnUnderWater;

    [Header("============ LC Details ================")]
    public Text Text_LevelReward;
    public Text Text_TimerReward;
    public Text Text_DamageReward;
    public Text Text_TotalReward;
    [Header("============ LF Details ================")]
    public Text Text_LFLevelReward;
    public Text Text_LFTimerReward;
    public Text Text_LFDamageReward;
    public Text Text_LFTotalReward;
    [Header("============ REVIVE ================")]
    public Image im_ReviveFill;
    public Text Text_Count;

    [HideInInspector]
    public int mi_LevelReward, mi_TimerReward, mi_DamageReward, mi_TotalReward;
    [HideInInspector]
    public int mi_LFLevelReward, mi_LFTimerReward, mi_LFDamageReward, mi_LFTotalReward;
    [Header("============ HELP ================")]
    public GameObject mg_SurfaceHelp, mg_UnderWaterHelp;

    /// <summary>
    /// The order must match the order in which `Set_LevelTargets` and `UpdateTargetText` join the
    /// eight counts (boats, hunters, people, scuba, stars, fish, crocodiles, deers), because a
    /// split index selects both the label and the count.
    /// </summary>
    private string[] _strTargets = { "Boats :", "Hunters :", "Peoples :", "ScubaDivers :", "Stars :", "Fishes :",
        "Crocodiles :", "Deers :" };
    /// <summary>
    /// Indexes (0–7) of the categories whose starting count is not zero, in category order; entry j
    /// drives HUD slot j.
    /// </summary>
    private List<int> TargetID;
    /// <summary>
    /// Holds the same category indexes as `TargetID`, and is used to look up the current count for
    /// slot j.
    /// </summary>
    private List<int> TargetDoneCount;
    private string _str;
    private string[] _strSplit;
    private string _currentStr;
    private string[] _currentstrSplit;
    /// <summary>
    /// Side-panel toggle state; starts false, so the first press slides the panel to the open
    /// position.
    /// </summary>
    private bool _isTargetsopen;

    void Awake()
    {
        _instance = this;
    }

    void Start()
    {
        // In multiplayer only the targets panel is hidden, and `_fMaxHealth` keeps its default.
        if (StaticVariables.m_GameMode != StaticVariables.e_GameMode.Multiplayer)
        {
            if (StaticVariables.m_GameMode == StaticVariables.e_GameMode.TimerAttack)
            {
                mg_TimerPanel.SetActive(true);
            }
            else
            {
                mg_TimerPanel.SetActive(false);
            }
            if (StaticVariables.m_GamePlay == StaticVariables.e_GamePlay.Surface)
            {
                mg_BtnJump.SetActive(true);
            }
            else
            {
                mg_BtnJump.SetActive(false);
            }
            _fMaxHealth = GameManager._instance.mg_CurrentShark.GetComponent<SharkControlls_New>().mf_HealthVal;

            // The surface help appears only on level 1 while `_iHelpDone` is still 0, which its
            // button sets to 1.
            if (StaticVariables.mi_CurrentLevel == 1 && StaticVariables._iHelpDone == 0)
            {
                mg_SurfaceHelp.SetActive(true);
                mg_UnderWaterHelp.SetActive(false);
            }
        }
        else
        {
            mg_TargetsObj.SetActive(false);

        }
    }

    //============ Targets  ===============
    #region Targets
    public void Set_LevelTargets()
    {
        // Builds the target list from `LevelInfo`'s starting counts and must run before
        // `UpdateTargetText`, which reads `TargetID` and `_strSplit`. The counts are joined with
        // underscores and split again, and each index whose text is not "0" gets the next free
        // slot. Example: boats 2, people 3 and the rest 0 give "2_0_3_0_0_0_0_0", so TargetID is
        // [0, 2], slot 0 shows "Boats :" and " 2", and slot 1 shows "Peoples :" and " 3".
        TargetID = new List<int>(6);
        TargetDoneCount = new List<int>(6);
        _str = GameManager._instance.scr_LevelInfo.mi_BoatsCount.ToString() + "_" +
            GameManager._instance.scr_LevelInfo.mi_HuntersCount.ToString() + "_" +
            GameManager._instance.scr_LevelInfo.mi_PeopleCount.ToString() + "_" +
            GameManager._instance.scr_LevelInfo.mi_ScubaCount.ToString() + "_" +
            GameManager._instance.scr_LevelInfo.mi_StarsCount.ToString() + "_" +
            GameManager._instance.scr_LevelInfo.mi_FishCount.ToString() + "_" +
            GameManager._instance.scr_LevelInfo.mi_CrocodileCount.ToString() + "_"
            + GameManager._instance.scr_LevelInfo.mi_DeersCount.ToString();
        Debug.Log("---- DATA :::: " + _str);
        _strSplit = _str.Split('_');
        for (int i = 0; i < _strSplit.Length; i++)
        {
            Debug.Log("Split:::" + _strSplit[i]);
            if (_strSplit[i] != "0")
            {
                TargetID.Add(i);
                TargetDoneCount.Add(i);
            }
        }
        for (int i = 0; i < _strTargets.Length; i++)
        {
            for (int j = 0; j < TargetID.Count; j++)
            {
                // The slot arrays need at least as many entries as there are non-zero categories,
                // up to eight, or the indexing throws.
                mg_TargetObjs[j].SetActive(true);
                Text_TaragetNames[j].text = string.Empty + _strTargets[TargetID[j]];
                Text_TargetCounts[j].text = " " + _strSplit[TargetID[j]];
            }
        }
    }

    public void UpdateTargetText()
    {

        // Shows the overall progress as "done / total" from `LevelInfo`'s checking counts.
        Text_TotalTargetCount.text = string.Empty + GameManager._instance.scr_LevelInfo._iTargetDoneCount + " / " + GameManager._instance.scr_LevelInfo._iTotatlTargets;

        _currentStr = GameManager._instance.scr_LevelInfo.mi_CurrentBoats.ToString() + "_" +
            GameManager._instance.scr_LevelInfo.mi_CurrentHunters.ToString() + "_" +
            GameManager._instance.scr_LevelInfo.mi_CurrentPeoples.ToString() + "_" +
            GameManager._instance.scr_LevelInfo.mi_CurrentScubas.ToString() + "_" +
            GameManager._instance.scr_LevelInfo.mi_CurrentStars.ToString() + "_" +
            GameManager._instance.scr_LevelInfo.mi_CurrentFish.ToString() + "_" +
            GameManager._instance.scr_LevelInfo.mi_CurrentCrocodiles.ToString() + "_" +
            GameManager._instance.scr_LevelInfo.mi_CurrentDeers.ToString();
        // Split the same way as `_strSplit`, so index k refers to the same category in both
        // arrays.
        _currentstrSplit = _currentStr.Split('_');

        for (int i = 0; i < _strTargets.Length; i++)
        {
            for (int j = 0; j < TargetID.Count; j++)
            {
                // Each slot reads "current / starting", for example "1 / 2" once a boat count
                // drops from 2 to 1.
                Text_TargetCounts[j].text = _currentstrSplit[TargetDoneCount[j]] + " / " + _strSplit[TargetID[j]];
            }
        }
    }

    public void UpdateTargetText_Multiplayer()
    {
        // Multiplayer shows only the overall count, which comes from `AIMultiPlayerSetup`.
        Text_TotalTargetCount.text = string.Empty + AIMultiPlayerSetup._instance._iTargetDoneCount + " / " + AIMultiPlayerSetup._instance._iTotalTargets;
    }

    #endregion
    //=============== HEALT BAR ==================
    public void Call_BloodEffect(float _val)
    {
        // Starts the screen fade and sets the bar to the health ratio, for example 40 / 100 gives
        // a fill of 0.4.
        StartCoroutine(FadeInOut._instance.Call_Fade(0.1f));
        im_HealthBar.fillAmount = _val / _fMaxHealth;
    }

    //============= BUTTONS =================
    #region Buttons
    public void On_BtnClick(string _str)
    {
        // The click sound plays for every button, including names that no case matches, which do
        // nothing else.
        if (Sound_Manager._instance)
        {
            Sound_Manager._instance.Sound_Button.Play();
        }
        switch (_str)
        {
            case "Btn_Help":
                // Marks the help as seen and lets a Timer Attack countdown run again.
                StaticVariables._iHelpDone = 1;
                mg_SurfaceHelp.SetActive(false);
                if (StaticVariables.m_GameMode == StaticVariables.e_GameMode.TimerAttack)
                {
                    TimerHandler._instance.TimerCanRun = true;
                }
                break;

            case "Btn_HelpU":
                StaticVariables._iHelpDoneU = 1;
                mg_UnderWaterHelp.SetActive(false);
                if (StaticVariables.m_GameMode == StaticVariables.e_GameMode.TimerAttack)
                {
                    TimerHandler._instance.TimerCanRun = true;
                }
                break;

            case "Btn_Jump":
                Debug.Log("---- Jump");
                GameManager._instance.scr_SharkControlls.Jump();
                break;

            case "Btn_UnderWater":
                mg_BtnUnderWater.SetActive(false);
                Debug.Log("---- Goto UnderWater");
                GameManager._instance.scr_SharkControlls.ChangetoUnderWater();
                break;

            case "Btn_TargetsOpen":
                // Slides the side panel between local x -617 (open) and -403 (closed) over 0.5 s,
                // and the arrow text changes to match.
                _isTargetsopen = !_isTargetsopen;
                if (_isTargetsopen)
                {
                    iTween.MoveTo(mg_TargetsObj.gameObject, iTween.Hash("x", -617, "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.easeOutQuint));
                    Text_TargetPlacementInfo.text = ">";
                }
                else
                {
                    iTween.MoveTo(mg_TargetsObj.gameObject, iTween.Hash("x", -403, "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.easeOutQuint));
                    Text_TargetPlacementInfo.text = "<";
                }
                break;

            case "ResumeGame":
                // Continues the game only when the reward video reports success; on failure
                // nothing changes.
                AdManager.instance.ShowRewardVideoWithCallback((bool result) =>
                {
                    if (result)
                    {
                        GameManager._instance.Call_VideoSuccessEvent();
                    }
                }
                );
                break;
            case "Btn_Next":
                // Tells the menu scene to open level select. Scenes load through "LoadingScene",
                // which reads `_sSceneToLoad`.
                StaticVariables.mb_ShowLevelsel = true;
                StaticVariables._sSceneToLoad = "0_Menu";
                SceneManager.LoadScene("LoadingScene");
                break;
            case "Btn_Home":
                // `Time.timeScale` is global and stays set across scene loads, so a home press
                // from pause must undo the 0 that `Call_Pause` set.
                if (Time.timeScale == 0)
                {
                    Time.timeScale = 1;
                }
                StaticVariables.mb_ShowLevelsel = false;
                StaticVariables._sSceneToLoad = "0_Menu";
                SceneManager.LoadScene("LoadingScene");
                break;

            case "Btn_MG":
                AdManager.instance.ShowMoreGames();
                break;

            case "Btn_FreeCash":
                AdManager.instance.ShowRewardVideo(1000, AdManager.RewardType.Coins);
                break;

            case "Btn_FShare":
                AdManager.instance.FacebookShare(0);
                break;

            case "Btn_PauseRetry":
                // The state goes back to GamePlay before `Call_LF`, because `Call_LF` acts only
                // from GamePlay or Revive; a retry from pause therefore opens the fail screen.
                Time.timeScale = 1;
                mg_Pause.SetActive(false);
                GameManager._instance.m_GameState = GameManager.e_Gamestate.GamePlay;
                _instance.Call_LF();
                break;

            case "Btn_LFRetry":
                // A retry from the fail screen goes to the "Upgrade" scene, not back into the
                // level.
                StaticVariables._sSceneToLoad = "Upgrade";
                SceneManager.LoadScene("LoadingScene");
                break;
        }
    }
    #endregion

    //============ LC LF CALL ===================
    #region LC_LF
    public void Call_LC()
    {
        // Opens the level-complete panel, sets the state to LC, stops the timer and swaps all
        // sounds for the complete jingle. The reward step is delayed one second through `Invoke`,
        // which finds the method by its name string.
        Obj_LC.gameObject.SetActive(true);
        GameManager._instance.m_GameState = GameManager.e_Gamestate.LC;
        GameManager._instance.WaterBubbles.Play();
        Debug.Log("<color=magenta>---- STATE :::: LC</color>");
        TimerHandler._instance.TimerCanRun = false;
        Obj_LC.Call_TweenIn();
        if (Sound_Manager._instance)
        {
            Sound_Manager._instance.Stop_AllSounds();
            Sound_Manager._instance.Sound_Levelcomplete.Play();
        }
        Invoke("Show_LCProperties", 1f);

    }

    /// <summary>
    /// Unlocks the next level only when the current level is the highest unlocked one and the
    /// mode's total has not been reached. The timer reward then depends on the time value: above 30
    /// it is 100–124, above 15 up to 30 it is 50–74, otherwise 25–34 (the int `Random.Range`
    /// excludes its upper bound).
    /// </summary>
    public void Show_LCProperties()
    {
        if (StaticVariables.m_GameMode == StaticVariables.e_GameMode.Career)
        {
            if (StaticVariables.mi_UnlockedLevelsCr < StaticVariables.mi_TotalLevelsC)
            {
                if (StaticVariables.mi_CurrentLevel == StaticVariables.mi_UnlockedLevelsCr)
                {
                    StaticVariables.mi_UnlockedLevelsCr++;
                }
            }
        }
        else if (StaticVariables.m_GameMode == StaticVariables.e_GameMode.TimerAttack)
        {
            if (StaticVariables.mi_UnlockedLevelsTa < StaticVariables.mi_TotalLevelsT)
            {
                if (StaticVariables.mi_CurrentLevel == StaticVariables.mi_UnlockedLevelsTa)
                {
                    StaticVariables.mi_UnlockedLevelsTa++;
                }
            }
        }
        if (TimerHandler._instance.TimeInSec > 30f)
        {
            mi_TimerReward = Random.Range(100, 125);
        }
        else if (TimerHandler._instance.TimeInSec <= 30f && TimerHandler._instance.TimeInSec > 15f)
        {
            mi_TimerReward = Random.Range(50, 75);
        }
        else
        {
            mi_TimerReward = Random.Range(25, 35);
        }
        // Example: level 3 gives 450; with a timer reward of 60 and a damage score of 200 the
        // total is 710, which is credited to coins at once.
        mi_LevelReward = 150 * StaticVariables.mi_CurrentLevel;
        mi_DamageReward = GameManager._instance.mi_DamageScore;    // Damage points
        mi_TotalReward = mi_LevelReward + mi_TimerReward + mi_DamageReward;
        StaticVariables.mi_TotalCoins += mi_TotalReward;
        Debug.Log("<color=cyan>---- Total Reward ::::" + mi_TotalReward + "</color>");

        // Each tween counts from 0 to its value and calls the named method on this object every
        // update. The starts are staggered (0, 0.15, 0.35, 0.5 s) so the lines fill one after
        // another.
        iTween.ValueTo(
           Text_LevelReward.gameObject,
           iTween.Hash(
               "from", 0,
               "to", mi_LevelReward,
               "onupdate", "IncLvlScore",
               "Time", 0.5f,
               "easeType", iTween.EaseType.linear,
               "delay", 0,
               "onupdatetarget", gameObject));

        iTween.ValueTo(
           Text_TimerReward.gameObject,
           iTween.Hash(
               "from", 0,
               "to", mi_TimerReward,
               "onupdate", "IncTimerScore",
               "Time", 0.5f,
               "easeType", iTween.EaseType.linear,
               "delay", 0.15,
               "onupdatetarget", gameObject));

        iTween.ValueTo(
           Text_DamageReward.gameObject,
           iTween.Hash(
               "from", 0,
               "to", mi_DamageReward,
               "onupdate", "IncDamageScore",
               "Time", 0.5f,
               "easeType", iTween.EaseType.linear,
               "delay", 0.35,
               "onupdatetarget", gameObject));

        iTween.ValueTo(
           Text_TotalReward.gameObject,
           iTween.Hash(
               "from", 0,
               "to", mi_TotalReward,
               "onupdate", "IncTtlScore",
               "Time", 0.5f,
               "easeType", iTween.EaseType.linear,
               "delay", 0.5,
               "onupdatetarget", gameObject));

        // The ad manager receives the level and the coin balance, which already includes this
        // reward.
        if (AdManager.instance)
        {
            AdManager.instance.RunActions(AdManager.PageType.LC, StaticVariables.mi_CurrentLevel, StaticVariables.mi_TotalCoins);
        }
    }

    /// <summary>
    /// Tween callback. It overwrites the reward field with the current tween value, which is
    /// harmless because the coins were credited before the tweens started.
    /// </summary>
    void IncLvlScore(int _val)
    {
        mi_LevelReward = _val;
        Text_LevelReward.text = string.Empty + mi_LevelReward;
    }

    void IncTimerScore(int _val)
    {
        mi_TimerReward = _val;
        Text_TimerReward.text = string.Empty + mi_TimerReward;
    }

    void IncDamageScore(int _val)
    {
        mi_DamageReward = _val;
        Text_DamageReward.text = string.Empty + mi_DamageReward;
    }

    void IncTtlScore(int _val)
    {
        mi_TotalReward = _val;
        Text_TotalReward.text = string.Empty + mi_TotalReward;
    }

    /// <summary>
    /// The state guard makes repeated calls do nothing: once the state is LF, a later `Invoke` from
    /// `ImageFill` or a second call returns at once, and the state is also left alone after level
    /// complete.
    /// </summary>
    public void Call_LF()
    {
        if (GameManager._instance.m_GameState == GameManager.e_Gamestate.Revive || GameManager._instance.m_GameState == GameManager.e_Gamestate.GamePlay)
        {
            Obj_LF.gameObject.SetActive(true);
            GameManager._instance.m_GameState = GameManager.e_Gamestate.LF;
            GameManager._instance.WaterBubbles.Play();
            Debug.Log("<color=magenta>---- STATE :::: LF</color>");

            Obj_LF.Call_TweenIn();
            if (Sound_Manager._instance)
            {
                Sound_Manager._instance.Stop_AllSounds();
                Sound_Manager._instance.Sound_LeveFail.Play();
            }

            Invoke("Show_LFProperties", 1f);
        }
    }

    /// <summary>
    /// The fail reward is a fixed 50 plus the damage score, for example 50 + 120 = 170 credited.
    /// Only the level and total texts are animated here.
    /// </summary>
    void Show_LFProperties()
    {
        mi_LFLevelReward = 50;
        mi_LFTimerReward = 0;
        mi_LFDamageReward = GameManager._instance.mi_DamageScore;
        mi_LFTotalReward = mi_LFLevelReward + mi_LFTimerReward + mi_LFDamageReward;
        StaticVariables.mi_TotalCoins += mi_LFTotalReward;

        iTween.ValueTo(
           Text_LFLevelReward.gameObject,
           iTween.Hash(
               "from", 0,
               "to", mi_LFLevelReward,
               "onupdate", "IncLFLvlScore",
               "Time", 1f,
               "easeType", iTween.EaseType.linear,
               "delay", 0,
               "onupdatetarget", gameObject));

        iTween.ValueTo(
          Text_LFTotalReward.gameObject,
          iTween.Hash(
              "from", 0,
              "to", mi_LFTotalReward,
              "onupdate", "IncLFTtlScore",
              "Time", 1f,
              "easeType", iTween.EaseType.linear,
              "delay", 0.15,
              "onupdatetarget", gameObject));

        if (AdManager.instance)
        {
            AdManager.instance.RunActions(AdManager.PageType.LF, StaticVariables.mi_CurrentLevel, StaticVariables.mi_TotalCoins);
        }
    }

    void IncLFLvlScore(int _val)
    {
        mi_LFLevelReward = _val;
        Text_LFLevelReward.text = string.Empty + mi_LFLevelReward;
    }

    void IncLFTtlScore(int _val)
    {
        mi_LFTotalReward = _val;
        Text_LFTotalReward.text = string.Empty + mi_LFTotalReward;
    }
    #endregion

    //============ REVIVE =================
    #region PAUSE REVIVE
    public void Call_Pause(bool _isactive)
    {
        // Setting `Time.timeScale` to 0 freezes time-scaled gameplay while the pause panel is up,
        // and unpausing restores 1 and the GamePlay state.
        mg_Pause.SetActive(_isactive);
        if (_isactive)
        {
            GameManager._instance.m_GameState = GameManager.e_Gamestate.Pause;
            Time.timeScale = 0f;
        }
        else
        {
            GameManager._instance.m_GameState = GameManager.e_Gamestate.GamePlay;
            Time.timeScale = 1;
        }
    }

    /// <summary>
    /// Opens the revive offer only during GamePlay. The state changes to Revive, the timer stops,
    /// and the fill bar runs from 0 to 1 over 5.2 s after a 0.1 s delay.
    /// </summary>
    public void Call_Revive()
    {
        if (GameManager._instance.m_GameState == GameManager.e_Gamestate.GamePlay)
        {
            mg_ReviveObj.SetActive(true);
            im_ReviveFill.fillAmount = 0f;
            GameManager._instance.m_GameState = GameManager.e_Gamestate.Revive;
            TimerHandler._instance.TimerCanRun = false;
            iTween.ScaleTo(mg_ReviveObj.gameObject, iTween.Hash("y", 1, "time", 0.01f, "easetype", iTween.EaseType.spring));
            iTween.ValueTo(
           im_ReviveFill.gameObject,
           iTween.Hash(
               "from", 0,
               "to", 1,
               "delay", 0.1,
               "time", 5.2,
               "Onupdate", "ImageFill",
               "onupdatetarget", gameObject,
               "oncompletetarget", gameObject,
               "easetype", iTween.EaseType.linear));
        }
    }

    void ImageFill(float _val)
    {
        im_ReviveFill.fillAmount = _val;
        // The last linear tween update passes 1, which closes the panel and opens the fail screen
        // 0.25 s later. `Call_LF` accepts this because the state is still Revive.
        if (_val == 1)
        {
            iTween.ScaleTo(mg_ReviveObj.gameObject, iTween.Hash("y", 0, "time", 0.01f, "easetype", iTween.EaseType.spring));
            Invoke("Call_LF", 0.25f);
        }
    }

    /// <summary>
    /// Coroutine that counts `Text_Count` down from 5 to 0, one step per second, after an initial
    /// delay.
    /// </summary>
    IEnumerator Show_Text(float _delay)
    {
        yield return new WaitForSeconds(_delay);
        Text_Count.text = "5";
        yield return new WaitForSeconds(1f);
        Text_Count.text = "4";
        yield return new WaitForSeconds(1f);
        Text_Count.text = "3";
        yield return new WaitForSeconds(1f);
        Text_Count.text = "2";
        yield return new WaitForSeconds(1f);
        Text_Count.text = "1";
        yield return new WaitForSeconds(1f);
        Text_Count.text = "0";
    }

    /// <summary>
    /// Stopping the fill tween means `ImageFill` never reaches 1, so the delayed `Call_LF` is never
    /// triggered. The game state is not changed here.
    /// </summary>
    public void CancelRevive()
    {
        iTween.ScaleTo(mg_ReviveObj.gameObject, iTween.Hash("y", 0, "time", 0.01f, "easetype", iTween.EaseType.spring));
        iTween.Stop(im_ReviveFill.gameObject);
    }
    #endregion
}
