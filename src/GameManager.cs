/*
 * Sets up each play session: Awake spawns the chosen player shark from Resources, aims the camera
 * and orbit target, and in single player enables only the current level, before other objects'
 * Start methods read mg_CurrentShark and scr_LevelInfo. Start applies the stored volume, starts
 * background and surface or underwater sounds, and runs in-game ad actions. The class also holds
 * shared scene references and particle effects, a camera shake, underwater lighting, and the
 * revive step that resumes play with either 30 seconds or half health.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Other components reach the manager through this; it is set in Awake so it is ready before
    /// their Start methods run.
    /// </summary>
    public static GameManager _instance;
    public enum e_Gamestate
    {
        GamePlay=0,
        Pause=1,
        LF=2,
        LC=3,
        Revive=4
        

    }
    public e_Gamestate m_GameState;
    public Virtualjoystick scr_Joystick;
    public SharkControlls_New scr_SharkControlls;
    public MouseOrbitImproved scr_MouseOrbit;
    public LevelInfo scr_LevelInfo;
    
    #region Local Variables
    [Header("============ Levels & Sharks ================")]
    public List<LevelInfo> mlist_Levels;
    public List<GameObject> mg_Sharks;
    public List<Transform> mt_LevelPos;
    public GameObject mg_CurrentShark;
    [Header("============ Testing Purpose ================")]
    public bool Is_Test;
    public int mi_TestLvlNum;
    public int mi_SelectedShark;

    public int mi_DamageScore;
    #endregion


    
    #region Lf Game Variables
    /// <summary>
    /// Chooses what a revive restores: extra time when true, health when false.
    /// </summary>
    public bool _isTimeBasedLF;
    #endregion

    [Header("============= LIGHTING SETTINGS ==============")]
    public Color clr_UnderwtrSky;
    public Color clr_UnderwtrFog;
    
    void Awake()
    {
        _instance = this;
        m_GameState=e_Gamestate.GamePlay;
        mg_Envi.SetActive(true);
        Set_InitialProperties();
        WaterBubbles.Stop();

    }
    void Start()
    {
        
        // AudioListener.volume runs from 0 to 1, so a stored value of 0 mutes all audio.
        AudioListener.volume = StaticVariables.iSoundStatus;
        if(Sound_Manager._instance)
        {
            Sound_Manager._instance.Stop_AllSounds();
            Sound_Manager._instance.Sound_PlayBG.Play();
            if(StaticVariables.m_GamePlay==StaticVariables.e_GamePlay.Surface)
            {
                Sound_Manager._instance.Sound_Surface.Play();
            }
            else if(StaticVariables.m_GamePlay==StaticVariables.e_GamePlay.UnderWater)
            {
                Sound_Manager._instance.Sound_UnderWater.Play();
            }
        }

        if(AdManager.instance)
        {
            AdManager.instance.RunActions(AdManager.PageType.InGame,adFreq:1);
        }
    }
    public void Set_InitialProperties()
    {
        
        if(StaticVariables.m_GameMode==StaticVariables.e_GameMode.Multiplayer)
        {
            
            Debug.Log("---- AI Multiplayer");
            
            // The prefab name is "PlayerShark_" plus the selected index, so selection 2 loads the
            // Resources asset "PlayerShark_2".
            mg_CurrentShark = Instantiate(Resources.Load("PlayerShark_"+StaticVariables.mi_SelectedShark), scr_Multiplayer.mt_PlayerPos.position, Quaternion.identity) as GameObject;
            Camera.main.gameObject.transform.rotation = scr_Multiplayer.mt_PlayerPos.rotation;
            mg_CurrentShark.transform.rotation = scr_Multiplayer.mt_PlayerPos.rotation;
            mg_CurrentShark.SetActive(true);
            scr_SharkControlls = mg_CurrentShark.GetComponent<SharkControlls_New>();
            scr_MouseOrbit.target = mg_CurrentShark.transform;
            scr_Map.playerTransform = mg_CurrentShark.transform;
            scr_Multiplayer.Set_MultiplayerProperties();

        }
        else
        {
            if(Is_Test)
            {
                StaticVariables.mi_CurrentLevel=mi_TestLvlNum;
                Debug.Log("---- Test Lvl Num:::: "+StaticVariables.mi_CurrentLevel);
                StaticVariables.mi_SelectedShark=mi_SelectedShark;
            }
            // Levels are numbered from 1: level 3 uses mt_LevelPos[2] and mlist_Levels[2], so both
            // lists must keep the same order and have at least that many entries.
            mg_CurrentShark = Instantiate(Resources.Load("PlayerShark_"+StaticVariables.mi_SelectedShark), mt_LevelPos[StaticVariables.mi_CurrentLevel-1].position, Quaternion.identity) as GameObject;
            Camera.main.gameObject.transform.rotation = mt_LevelPos[StaticVariables.mi_CurrentLevel-1].rotation;
            mg_CurrentShark.transform.rotation = mt_LevelPos[StaticVariables.mi_CurrentLevel-1].rotation;
            mg_CurrentShark.SetActive(true);
            scr_SharkControlls = mg_CurrentShark.GetComponent<SharkControlls_New>();
            scr_MouseOrbit.target = mg_CurrentShark.transform;
            // Every level is hidden first, so only the current one stays active; null entries are
            // skipped.
            for(int i=0; i<mlist_Levels.Count; i++)
            {
                if(mlist_Levels[i]!=null)
                {

                    mlist_Levels[i].gameObject.SetActive(false);
                }
            }
            mlist_Levels[StaticVariables.mi_CurrentLevel-1].gameObject.SetActive(true);
            scr_LevelInfo = mlist_Levels[StaticVariables.mi_CurrentLevel-1];
            scr_Map.playerTransform = mg_CurrentShark.transform;
        }
        
    }
    

    public void Call_CamShakeEffect()
    {
        // Shakes the main camera's rotation by 1 on the x and z axes for half a second with linear
        // easing.
        iTween.ShakeRotation(Camera.main.gameObject, iTween.Hash("x", 1f, "z", 1f, "time", 0.5f,
         "easetype", iTween.EaseType.linear));
    }

    // Update is called once per frame
    void Update()
    {
        // The T and H keys run the same revive path as a successful video, with time or health
        // restored.
        if(Input.GetKeyDown(KeyCode.T))
        {
            _isTimeBasedLF=true;
            Call_VideoSuccessEvent();

        }
        if(Input.GetKeyDown(KeyCode.H))
        {
            _isTimeBasedLF=false;
            Call_VideoSuccessEvent();
        }
    }

    public void Call_VideoSuccessEvent()
    {
        // Play resumes before the choice of reward, and the timer is restarted in both branches.
        m_GameState=e_Gamestate.GamePlay;
        InGameUIHandler._instance.CancelRevive();
        if(_isTimeBasedLF)
        {
            TimerHandler._instance.TimeInSec=30f;
        }
        else
        {
            // Health is set to 50, not increased by it, and the bar shows half regardless of the
            // shark's maximum.
            scr_SharkControlls.mf_CurrentHeath=50f;
            InGameUIHandler._instance.im_HealthBar.fillAmount=.50f;
            
        }
         TimerHandler._instance.TimerCanRun =true;
    }

    

    /// <summary>
    /// A coroutine, so it only waits if started through StartCoroutine; the splash plays after
    /// _delay seconds.
    /// </summary>
    public IEnumerator SplashEffect(float _delay)
    {
        yield return new WaitForSeconds(_delay);
        WaterSplash.Play();
    }
    public void Set_UnderwaterProperties()
    {
        
        RenderSettings.ambientLight = clr_UnderwtrSky;
        RenderSettings.fogColor = clr_UnderwtrFog;
        // Underwater, the camera stops drawing beyond 700 units, which sets view distance along
        // with the fog colour.
        Camera.main.farClipPlane = 700f;
        

    }
    

    public ParticleSystem WaterSplash;
    public ParticleSystem BloodSplash;
    public ParticleSystem WaterBubbles;
    public ParticleSystem StartEffect;
    public ParticleSystem RippleEffect;
    public MapCanvasController scr_Map;
    public AIMultiPlayerSetup scr_Multiplayer;
    public GameObject mg_Envi;
    public Collider Collider_Water;
}
