/*
 * Holds game-wide settings as statics. Mode and play type live only in memory for the session.
 * Coins, selections, unlocks, help flags and sound state are read from and written to PlayerPrefs
 * on every property access.
 */
using UnityEngine;

public class StaticVariables : MonoBehaviour {




    public static bool mb_ShowLevelsel = false;





    public enum e_GameMode
    {
        Career,
        TimerAttack,
        Multiplayer

    }
    public static e_GameMode m_GameMode;



    public enum e_GamePlay
    {
        Surface,
        UnderWater
    }

    /// <summary>
    /// Read by the shark to choose gravity, jump and sound behaviour.
    /// </summary>
    public static e_GamePlay m_GamePlay;




    static string _sTotalCoins = "TotalCoinsA";
    /// <summary>
    /// No cached copy is kept: every get reads PlayerPrefs and every set writes it. Coins default
    /// to 0.
    /// </summary>
    public static int mi_TotalCoins
    {
        get
        {
            return PlayerPrefs.GetInt(_sTotalCoins, 0);
        }
        set
        {
            PlayerPrefs.SetInt(_sTotalCoins, value);
        }
    }

    static string _sSelectedShark = "SelectedSharkA";
    public static int mi_SelectedShark
    {
        get
        {
            // Selection, current level and both unlock counts default to 1 when nothing is stored.
            return PlayerPrefs.GetInt(_sSelectedShark, 1);
        }
        set
        {
            PlayerPrefs.SetInt(_sSelectedShark, value);
        }
    }

    static string _sSelectedLevel = "SelectedLevelA";
    public static int mi_CurrentLevel
    {
        get
        {
            return PlayerPrefs.GetInt(_sSelectedLevel, 1);
        }
        set
        {
            PlayerPrefs.SetInt(_sSelectedLevel, value);
        }
    }


    static string _sUnlockedLevelsC = "UnlockedLevelsA";

    public static int mi_UnlockedLevelsCr
    {
        get
        {
            return PlayerPrefs.GetInt(_sUnlockedLevelsC, 1);
        }
        set
        {
            PlayerPrefs.SetInt(_sUnlockedLevelsC, value);
        }
    }

    static string _sUnlockedLevelsT = "UnlockedLevelsB";

    public static int mi_UnlockedLevelsTa
    {
        get
        {
            return PlayerPrefs.GetInt(_sUnlockedLevelsT, 1);
        }
        set
        {
            PlayerPrefs.SetInt(_sUnlockedLevelsT, value);
        }
    }

    public static string strUnlockedSharks
    {
        get
        {
            // The default is fifteen characters, a 1 followed by fourteen 0s, the same length as
            // strUnlockedSharkRef.
            return PlayerPrefs.GetString("strUnlockedSharks", "100000000000000");
        }
        set
        {
            PlayerPrefs.SetString("strUnlockedSharks", value);
        }
    }
    public static string strUnlockedSharkRef = "111111111111111";


    public static int mi_TotalLevelsC = 15;
    public static int mi_TotalLevelsT = 15;

    /// <summary>
    /// A plain static, reset to "0_Menu" on each launch rather than saved.
    /// </summary>
    public static string _sSceneToLoad = "0_Menu";



    public static string _SHelpDone = "HelpDone";
    /// <summary>
    /// Both help flags default to 0. TimerHandler starts the timer only when _iHelpDone is 1.
    /// </summary>
    public static int _iHelpDone
    {
        get
        {
            return PlayerPrefs.GetInt(_SHelpDone, 0);
        }
        set
        {
            PlayerPrefs.SetInt(_SHelpDone, value);
        }
    }


    public static string _SHelpDoneU = "HelpDoneU";
    public static int _iHelpDoneU
    {
        get
        {
            return PlayerPrefs.GetInt(_SHelpDoneU, 0);
        }
        set
        {
            PlayerPrefs.SetInt(_SHelpDoneU, value);
        }
    }


    static string str_SoundStatus = "SC_Sound";

    /// <summary>
    /// Defaults to 1; Sound_Manager.ChangeSoundState flips it between 0 and 1.
    /// </summary>
    public static int iSoundStatus
    {
        get
        {
            return PlayerPrefs.GetInt(str_SoundStatus, 1);
        }
        set
        {
            PlayerPrefs.SetInt(str_SoundStatus, value);
        }
    }
}
