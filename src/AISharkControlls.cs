/*
 * Drives one AI shark: a second after Start it picks a random human or boat from the lists shared
 * through AIMultiPlayerSetup, and each frame its NavMeshAgent chases that target. Within 3 units
 * it counts a kill, removes the target from its list, destroys it and picks again, stopping once
 * both lists are empty. Collision and trigger handlers score and consume what it touches, matched
 * by name or tag, and play effects and sounds through the GameManager, Text_Effect and
 * Sound_Manager singletons.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.AI;

public class AISharkControlls : MonoBehaviour
{
    /// <summary>
    /// Each spawned shark assigns itself in Awake, so with several sharks this points at the last
    /// one awakened.
    /// </summary>
    public static AISharkControlls _instance;

    float _hor;
    float _ver;

    /// <summary>
    /// A field initializer, so every shark gets its own copy; removing its chosen name in Start
    /// does not keep another shark from drawing the same name.
    /// </summary>
    public List<string> AI_Sharknames = new List<string>() { "Captain", "Finley", "Reefy", "My Shark", "Wave93", "Tide94", "Bitey", "Coral45", "JAWZ", "Splash" };
    public string ms_SharkName;

    public TextMeshPro _displayName;


    public Animator m_Animator;
    public Rigidbody _rigid;
    public NavMeshAgent m_Agent;

    public GameObject mg_BloodEffect;

    public float mf_Speed;
    public float mf_RayLenght;
    public Transform mt_RayPos;

    Collider m_Collider;

    public EllipsoidParticleEmitter WaterEffect;

    public float mf_JumpForce;

    public float mf_Magnitudelimit = 4.0f;

    public float mf_HealthVal;
    public float mf_CurrentHeath;

    [Header("======== Camera Vlues for Follow ==========")]
    public float mf_Distval;
    public float mf_Heightval;
    [Header("===================================================")]
    public GameObject mg_FinalCam;

    public float mf_DamageVal;

    public int _iKilledCount;

    [Header("======== Sounds ==========")]
    public AudioSource Sound_Swim;
    public AudioSource Sound_Jump;

    private void Awake()
    {
        _instance = this;
    }

    private void OnEnable()
    {
        m_Animator = GetComponent<Animator>();
        _rigid = GetComponent<Rigidbody>();

        m_Collider = GetComponent<Collider>();

        m_Agent = GetComponent<NavMeshAgent>();
    }

    private void Start()
    {
        WaterEffect.emit = false;
        mf_CurrentHeath = mf_HealthVal;
        // Until this delayed call runs, _canTakeTarget is false and Update does nothing.
        Invoke("TakeTarget", 1.0f);

        int iRnd = Random.Range(0, AI_Sharknames.Count);
        ms_SharkName = AI_Sharknames[iRnd];
        AI_Sharknames.Remove(ms_SharkName);

        _displayName.text = string.Empty + ms_SharkName;
    }

    /// <summary>
    /// Current target, set by TakeTarget and matched against the shared lists in Update to find
    /// where it now sits.
    /// </summary>
    public Transform _tTargetpos;

    /// <summary>
    /// Indices into the shared human and boat lists; Update recomputes them each frame before using
    /// them.
    /// </summary>
    int _Htarget, _Btarget;
    int _rand;

    void TakeTarget()
    {
        // Integer Random.Range excludes 3, so 0 picks a human while 1 and 2 both fall to the boat
        // branch: with both lists non-empty a boat is chosen two times in three.
        _rand = Random.Range(0, 3); //0-->Human , 1-->Boat
        // An empty list has no target: take the other kind, or stop once both are empty.
        if (AIMultiPlayerSetup._instance.mlist_Humans.Count + AIMultiPlayerSetup._instance.mlist_Boats.Count == 0)
        {
            _canTakeTarget = false;
            return;
        }
        if (AIMultiPlayerSetup._instance.mlist_Humans.Count == 0)
            _rand = 1;
        else if (AIMultiPlayerSetup._instance.mlist_Boats.Count == 0)
            _rand = 0;

        // Cleared here so the arrival check in Update counts one kill for this new target.
        _isDead = false;
        if (_rand == 0)
        {
            Debug.Log(AIMultiPlayerSetup._instance.mlist_Humans.Count);

            _Htarget = Random.Range(0, AIMultiPlayerSetup._instance.mlist_Humans.Count);
            _tTargetpos = AIMultiPlayerSetup._instance.mlist_Humans[_Htarget].transform;
            m_Agent.SetDestination(_tTargetpos.position);
        }
        else
        {
            _Btarget = Random.Range(0, AIMultiPlayerSetup._instance.mlist_Boats.Count);
            _tTargetpos = AIMultiPlayerSetup._instance.mlist_Boats[_Btarget].transform;
            m_Agent.SetDestination(_tTargetpos.position);
        }

        // Enables the chase in Update; only reached once a target has been found.
        _canTakeTarget = true;
    }

    /// <summary>
    /// False until the first TakeTarget call and again once both lists are empty, which keeps
    /// Update from indexing empty lists.
    /// </summary>
    bool _canTakeTarget;

    private void Update()
    {
        if (m_Agent.enabled && _canTakeTarget)
        {
            // The lists are shared: once another shark or the player takes a target, the stored index moves.
            if (_rand == 0)
                _Htarget = AIMultiPlayerSetup._instance.mlist_Humans.FindIndex(h => h && h.transform == _tTargetpos);
            else
                _Btarget = AIMultiPlayerSetup._instance.mlist_Boats.FindIndex(b => b && b.transform == _tTargetpos);
            // FindIndex returns -1 when the target has left its list or been destroyed (destroyed
            // Unity objects test false in the lambdas), so a new target is taken and this frame
            // ends.
            if ((_rand == 0 ? _Htarget : _Btarget) < 0)
            {
                TakeTarget();
                return;
            }

            // Beyond 3 units the destination is refreshed every frame from the target's current
            // position, so moving humans and boats are followed; at 3 or less the target counts as
            // reached.
            if (m_Agent.remainingDistance > 3)
            {
                if (_rand == 0)
                {
                    _tTargetpos = AIMultiPlayerSetup._instance.mlist_Humans[_Htarget].transform;
                }
                else
                {
                    _tTargetpos = AIMultiPlayerSetup._instance.mlist_Boats[_Btarget].transform;
                }
                m_Agent.SetDestination(_tTargetpos.position);
            }
            else
            {
                if (!_isDead)
                {
                    // Set before the removal; TakeTarget below clears it again when it finds a new
                    // target.
                    _isDead = true;
                    _iKilledCount++;
                    if (_rand == 0)
                    {
                        // Removing from the shared list first means other sharks' FindIndex
                        // lookups miss this target from their next frame and they retarget.
                        AIMultiPlayerSetup._instance.mlist_Humans.Remove(_tTargetpos.gameObject.GetComponent<HumanBehaviorHandler>());
                        Destroy(_tTargetpos.gameObject.GetComponent<HumanBehaviorHandler>().gameObject);
                    }
                    else
                    {
                        AIMultiPlayerSetup._instance.mlist_Boats.Remove(_tTargetpos.gameObject.GetComponent<BoatHandler>());
                        Destroy(_tTargetpos.gameObject.GetComponent<BoatHandler>().gameObject);
                    }

                    // Picks the next target at once; if both lists are now empty it turns the
                    // chase off.
                    TakeTarget();
                }

            }

        }
    }

    RaycastHit _hit;
    bool _isDead;

    public void ApplyDamagetoAI(float _val)
    {
        // Health drops by mf_DamageVal whatever value the caller passes, and is clamped at zero:
        // with health 10 and damage 4, three hits leave 6, 2, then 0.
        _val = mf_DamageVal;

        if (mf_CurrentHeath > 0)
        {
            mf_CurrentHeath -= _val;
        }

        if(mf_CurrentHeath <= 0)
        {
            mf_CurrentHeath = 0.0f;
        }
    }

    Ray _ray;
    public void Jump()
    {
        // A jump needs _ver above 0.5 and canJump; canJump stays false for the two seconds until
        // MakeJumpTrue runs.
        if (_ver > 0.5f && canJump)
        {
            canJump = false;
            _rigid.AddForce(Vector3.up * 1000);
            m_Animator.SetTrigger("Jump");
            Invoke("MakeJumpTrue", 2.0f);
            StartCoroutine(GameManager._instance.SplashEffect(1.5f));
        }
    }

    void MakeJumpTrue()
    {
        canJump = true;
        // The jump sound plays when jumping becomes available again, two seconds after take-off.
        Sound_Jump.Play();
    }

    bool canJump = true;


    Collision _tube;
    private void OnCollisionEnter(Collision _obj)
    {
        #region ==================	Touched Tube ====================
        // The handlers below are independent ifs, so an object whose name and tag match several
        // checks runs each matching branch.
        if (_obj.transform.name.Contains("Tube"))
        {
            _obj.gameObject.GetComponent<Animator>().enabled = false;
            // Renaming stops the Tube check from matching on later contacts during the 1.5 seconds
            // before the tube is destroyed.
            _obj.transform.name = "Done";
            Text_Effect._instance.Instantaite_Text(50);
            _tube = _obj;
            _obj.transform.GetComponent<Rigidbody>().AddForce(transform.right * 100.0f);
            Destroy(_obj.gameObject, 1.5f);
        }
        #endregion

        #region ==================	Touched Boat ====================
        if (_obj.transform.tag.Contains("Boat"))
        {
            GameManager._instance.Call_CamShakeEffect();
            // Retagging to Done scores each boat once, since later hits no longer contain Boat;
            // objects tagged as boats without BoatHandler give 50 points instead of 100.
            _obj.transform.tag = "Done";
            if (_obj.transform.GetComponent<BoatHandler>())
            {
                _obj.transform.GetComponent<BoatHandler>().ApplyDamage();
                Text_Effect._instance.Instantaite_Text(100);
            }
            else
            {
                Text_Effect._instance.Instantaite_Text(50);
            }
        }
        #endregion

        #region ==================	Touched Humans ====================
        if (_obj.transform.tag.Contains("Character"))
        {
            m_Animator.SetTrigger("TakeHit");

            // DamagetoOthers disables the human's collider and parents it to the shark before
            // ApplyDamage runs on it.
            DamagetoOthers(_obj);
            Text_Effect._instance.Instantaite_Text(100);

            _obj.gameObject.GetComponent<HumanBehaviorHandler>().ApplyDamage();
            if (Sound_Manager._instance)
            {
                Sound_Manager._instance.Sound_SharkEat.Play();
                // The voice is chosen by the object's name, so only names containing FeMale play
                // the female sound.
                if (_obj.transform.name.Contains("FeMale"))
                {
                    Sound_Manager._instance.Sound_Female.Play();
                }
                else
                {
                    Sound_Manager._instance.Sound_Human.Play();
                }
            }
        }
        #endregion

        #region ==================	Touched Fish ====================
        if (_obj.transform.tag.Contains("Fish"))
        {
            m_Animator.SetTrigger("TakeHit");
            Text_Effect._instance.Instantaite_Text(10);

            GameManager._instance.BloodSplash.Play();
            // Counters change only while fish remain to count, but the fish is destroyed either
            // way.
            if (GameManager._instance.scr_LevelInfo.mi_FishCount > 0)
            {
                GameManager._instance.scr_LevelInfo.mi_FishCount--;
                GameManager._instance.scr_LevelInfo.mi_CurrentFish++;

                GameManager._instance.scr_LevelInfo._iTargetDoneCount++;
                InGameUIHandler._instance.UpdateTargetText();
                GameManager._instance.scr_LevelInfo.Check_LC();

                if (Sound_Manager._instance)
                {
                    Sound_Manager._instance.Sound_SharkBite.Play();
                }
            }
            Destroy(_obj.gameObject);
        }
        #endregion

        #region ==================	Touched Bomb ====================
        if (_obj.transform.tag.Contains("Bomb"))
        {
            GameManager._instance.Call_CamShakeEffect();
            ApplyDamagetoAI(4.0f);
            // The mine component is looked up from the touched collider upward through its
            // parents, then the touched object itself is destroyed.
            _obj.transform.GetComponentInParent<SeaMine>().CallBlast();
            if (Sound_Manager._instance)
            {
                // Only the sound for the current game-play mode plays; any other mode plays none.
                if (StaticVariables.m_GamePlay == StaticVariables.e_GamePlay.Surface)
                {
                    Sound_Manager._instance.Sound_BombBlast_Surface.Play();
                }
                if (StaticVariables.m_GamePlay == StaticVariables.e_GamePlay.UnderWater)
                {
                    Sound_Manager._instance.Sound_BombBlast_UnderWater.Play();
                }
            }
            Destroy(_obj.gameObject);
        }
        #endregion
    }

    private void OnTriggerEnter(Collider _col)
    {
        // Trigger contacts count only while the game state is GamePlay.
        if (GameManager._instance.m_GameState != GameManager.e_Gamestate.GamePlay)
            return;

        #region ==================	Touched Hunter ====================
        if (_col.transform.tag.Contains("Hunter"))
        {
            m_Animator.SetTrigger("TakeHit");

            // Disabling the hunter's collider stops repeated triggers, and parenting carries it
            // along with the shark.
            _col.gameObject.GetComponent<Collider>().enabled = false;
            _col.gameObject.GetComponent<HunterBehavior>().ApplyDamage();
            _col.gameObject.transform.SetParent(this.transform);
            mg_BloodEffect.SetActive(true);
            Text_Effect._instance.Instantaite_Text(100);

            if (Sound_Manager._instance)
            {
                Sound_Manager._instance.Sound_SharkEat.Play();
                Sound_Manager._instance.Sound_Human.Play();
            }
        }
        #endregion

        #region ==================	Touched Scuba ====================
        if (_col.transform.tag.Contains("Scuba"))
        {
            m_Animator.SetTrigger("TakeHit");
            _col.gameObject.GetComponent<ScubaDiver>().ApplyDamage();
            mg_BloodEffect.SetActive(true);
            Text_Effect._instance.Instantaite_Text(100);
            // Blood is turned off after 0.8 seconds through DisableBlood, called by name.
            Invoke("DisableBlood", 0.8f);

            if (Sound_Manager._instance)
            {
                Sound_Manager._instance.Sound_SharkEat.Play();
                Sound_Manager._instance.Sound_Human.Play();
            }
        }
        #endregion

        #region ==================	Touched Stars ====================
        if (_col.transform.tag.Contains("Star"))
        {
            m_Animator.SetTrigger("TakeHit");
            _col.gameObject.GetComponent<StarHandler>().ApplyDamage();
            Text_Effect._instance.Instantaite_Text(50);
        }
        #endregion
    }

    /// <summary>
    /// Moves a caught human under the shark: collider off, placed 3.25 units below if Idle or 2
    /// units otherwise, turned to -90 degrees yaw, then parented.
    /// </summary>
    void DamagetoOthers(Collision _col)
    {
        mg_BloodEffect.SetActive(true);
        Invoke("DisableBlood", 0.5f);
        _col.gameObject.GetComponent<Collider>().enabled = false;

        if (_col.gameObject.GetComponent<HumanBehaviorHandler>().m_HumanState == HumanBehaviorHandler.e_HumanState.Idle)
        {
            _col.gameObject.transform.position = transform.position + new Vector3(0f, -3.25f, 0f);
        }
        else
        {
            _col.gameObject.transform.position = transform.position + new Vector3(0, -2f, 0f);
        }

        _col.gameObject.transform.eulerAngles = new Vector3(0f, -90f, 0f);
        // SetParent keeps the world pose just set, and the human then moves with the shark.
        _col.gameObject.transform.SetParent(this.transform);
    }

    void DisableBlood()
    {
        mg_BloodEffect.SetActive(false);
    }
}
