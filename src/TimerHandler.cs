/*
 * Runs a count-up or count-down timer each frame and writes it to a UI Text in one of several
 * formats. In TimerAttack mode, Start loads the level's time limit and starts the timer only once
 * help is done. A countdown that reaches zero stops once, sets the time-based fail flag and opens
 * the revive screen.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimerHandler : MonoBehaviour {

    public static TimerHandler _instance;

    public Text Text_Timer;

    public float TimeInSec;
    public float mf_ElapsedTime;


    #region Time format
    public enum e_TimeFormat
    {

        SS,        // ------------- 21s
        SS_MS,     // ------------- 21:51s
        MM_SS,     // ------------- 01:21s
        MM_SS_MS,  // ------------- 01:21:51s
        Auto,
    }
    public e_TimeFormat m_TimeFormat;
    #endregion
    #region Time Type
    public enum e_TimeType
    {
        Increment,
        Decrement,
    }
    public e_TimeType m_TimeType;
    #endregion



    int min;
    int Sec;
    int MilliSec;

    // Use this for initialization
    void Awake()
    {
        _instance = this;    
    }
    void Start()
    {
        if (StaticVariables.m_GameMode == StaticVariables.e_GameMode.TimerAttack)
        {
            // Outside TimerAttack, TimeInSec and TimerCanRun keep their Inspector values or
            // whatever another script sets.
            TimeInSec = GameManager._instance.scr_LevelInfo.mf_LevelTime;
            if (StaticVariables._iHelpDone == 1)
            {
                TimerCanRun = true;
            }
        }
    }
	
	// Update is called once per frame
	void Update () 
    {
        if (m_TimeType == e_TimeType.Decrement)
        {
            TimerDec();
        }
        if (m_TimeType == e_TimeType.Increment)
        {
            TimerInc();
        }
	}
    /// <summary>
    /// Both timers do nothing while this is false. Counting resumes from the current TimeInSec when
    /// it is set true again.
    /// </summary>
    public bool TimerCanRun;
    public void TimerInc()
    {
        if (TimeInSec >= 0 && TimerCanRun)
        {
            TimeInSec += Time.deltaTime;
            // Minutes and seconds come from the rounded-up total: 81.49 s gives 82, so min 1 and
            // Sec 22. Hundredths come from 8149 % 100 = 49.
            min = Mathf.CeilToInt(TimeInSec) / 60;
            Sec = Mathf.CeilToInt(TimeInSec) % 60;
            MilliSec = Mathf.CeilToInt(TimeInSec * 100) % 100;

            Update_TimeText();
        }
        else
        {
            if (TimerCanRun)
            {
                TimerCanRun = false;
            }
            
        }
    }
    public void TimerDec()
    {
        // The failure branch runs only on the step where TimerCanRun is still true, so revive is
        // called once.
        if(TimeInSec > 0 && TimerCanRun)
        {
            TimeInSec -= Time.deltaTime;
            // Rounding up keeps one second showing until time reaches zero; 0.3 s left gives Sec
            // 1.
            min = Mathf.CeilToInt(TimeInSec) / 60;
            Sec = Mathf.CeilToInt(TimeInSec) % 60;
            MilliSec = Mathf.CeilToInt(TimeInSec * 100) % 100;

            Update_TimeText();
        }
        else
        {
            if (TimerCanRun)
            {
                TimerCanRun = false;
                GameManager._instance._isTimeBasedLF = true;
                InGameUIHandler._instance.Call_Revive();
            }
            
        }
    }
    void Update_TimeText()
    {

        if (m_TimeFormat == e_TimeFormat.SS)
        {

            Text_Timer.text = string.Empty + Sec.ToString("00");

        }

        else if (m_TimeFormat == e_TimeFormat.SS_MS)
        {
            // Hundredths use format "0" with no padding, so 5 hundredths show as 5, not 05.
            Text_Timer.text = string.Empty + Sec.ToString("00") + ":" + MilliSec.ToString("0") + "s";

        }
        else if (m_TimeFormat == e_TimeFormat.MM_SS)
        {
            Text_Timer.text = string.Empty + min.ToString("00") + ":" + Sec.ToString("00");

        }
        else if (m_TimeFormat == e_TimeFormat.MM_SS_MS)
        {
            Text_Timer.text = string.Empty + min.ToString("00") + ":" + Sec.ToString("00") + ":" + MilliSec.ToString("0") + "s";

        }
        else if (m_TimeFormat == e_TimeFormat.Auto)
        {
            // Auto drops the minutes field while the rounded-up total is under 60 seconds.
            if (min <= 0)
            {
                Text_Timer.text = string.Empty + Sec.ToString("00") + ":" + MilliSec.ToString("0") + "s";
            }
            else
            {
                Text_Timer.text = string.Empty + min.ToString("00") + ":" + Sec.ToString("00") + ":" + MilliSec.ToString("0") + "s";
            }

        }

    }
}
