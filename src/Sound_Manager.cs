/*
 * Keeps one persistent set of AudioSources across scene loads, reached through the static
 * _instance, and lets the game stop them all or toggle global mute. OnEnable and OnDisable keep
 * _instance pointing at an enabled manager or at null.
 */
using UnityEngine;
using System.Collections.Generic;

public class Sound_Manager : MonoBehaviour {

	public static Sound_Manager _instance;


    [Header("Default Sounds:")]    
	public AudioSource Sound_Menu;
    public AudioSource Sound_MenuUnderWater;

	public AudioSource Sound_PlayBG;
    public AudioSource Sound_LeveFail;
    public AudioSource Sound_Levelcomplete;
    public AudioSource Sound_LevelcompleteAnim;


    public AudioSource Sound_Surface;
    public AudioSource Sound_UnderWater;

    public AudioSource Sound_Button;
    public AudioSource Sound_BloodSplit;


    public AudioSource Sound_SharkEat;
    public AudioSource Sound_SharkBite;
    public AudioSource Sound_Human;
    public AudioSource Sound_Female;

    public AudioSource Sound_BombBlast_UnderWater;
    public AudioSource Sound_BombBlast_Surface;

	// Use this for initialization
	void Awake()
	{
		_instance = this;
		// Passing the component keeps its whole GameObject, children included, across scene loads.
		DontDestroyOnLoad (this);

        // Only direct children are collected, and Stop_AllSounds expects each of them to carry an
        // AudioSource.
        for (int a = 0;a < this.transform.childCount;a ++)
        {
            mlist_Sounds.Add(this.transform.GetChild(a).gameObject.GetComponent<AudioSource>());
        }
	}
	void OnEnable()
	{
		if (_instance == null) 
		{
			_instance = this;
		}
	}
	void OnDisable()
	{
		// Clearing _instance makes callers that test it, like the shark, skip their sounds.
		if (_instance == this) 
		{
			_instance = null;
		}
	}

    [HideInInspector]
    public List<AudioSource> mlist_Sounds = new List<AudioSource> ();
    public void Stop_AllSounds()
    {
        for (int a = 0;a < mlist_Sounds.Count;a ++)
        {
            mlist_Sounds[a].Stop();
        }
    }

    /// <summary>
    /// Any stored value other than 1 becomes 1. The resulting 0 or 1 is saved and used as the
    /// listener volume, so 0 silences all audio.
    /// </summary>
    public void ChangeSoundState()
    {
        if (StaticVariables.iSoundStatus == 1)
        {
            StaticVariables.iSoundStatus = 0;
        }
        else
        {
            StaticVariables.iSoundStatus = 1;
        }
        AudioListener.volume = StaticVariables.iSoundStatus;
    }
}
