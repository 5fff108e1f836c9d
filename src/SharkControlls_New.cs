/*
 * Drives the player shark. Each physics step reads the joystick from GameManager, nudges the orbit
 * camera and aligns the shark to the camera's pitch and yaw. It then pushes the Rigidbody forward
 * under a speed cap, driving the water particles and swim volume from the speed. During the
 * GamePlay state, collisions and trigger hits sort the other object by name or tag, play the hit
 * animation, blood and sounds, add score text through Text_Effect and advance the LevelInfo target
 * counters. Health falls only through ApplyDamage, which opens the revive screen at zero.
 */
using UnityEngine;

public class SharkControlls_New : MonoBehaviour {

    /// <summary>
    /// Set in Awake, so the last shark to wake is the one other scripts reach.
    /// </summary>
    public static SharkControlls_New _instance;

    float _hor;
    float _ver;

    public Animator m_Animator;
    public Rigidbody _rigid;
    public GameObject mg_BloodEffect;

    /// <summary>
    /// Forward force per unit of mass and of joystick input. It is applied only while speed is at
    /// or below mf_Magnitudelimit.
    /// </summary>
    public float mf_Speed;
    public float mf_RayLenght;
    public Transform mt_RayPos;

    Collider m_Collider;
    /// <summary>
    /// Speed cap in units per second. Above it no forward force is added, and drag climbs by one
    /// each physics step.
    /// </summary>
    public float mf_Magnitudelimit = 4;

    public EllipsoidParticleEmitter WaterEffect;

    public enum e_SharkPlacementState
    {
        Surface,
        UnderWater
    }
    /// <summary>
    /// Written by Check_SharkPlacement and ChangetoUnderWater; not read within this class.
    /// </summary>
    public e_SharkPlacementState m_SharkPlacementState;

    public float mf_JumpForce;

    /// <summary>
    /// Starting health, copied into mf_CurrentHeath in Start. Only ApplyDamage lowers the current
    /// value.
    /// </summary>
    public float mf_HealthVal;
    public float mf_CurrentHeath;

    [Header ("======== Camera Vlues for Follow ==========")]    
    public float mf_Distval;
    public float mf_Heightval;
    [Header("===================================================")]    

    public GameObject mg_FinalCam;


    /// <summary>
    /// The amount every ApplyDamage call subtracts, whatever argument the caller passes.
    /// </summary>
    public float mf_DamageVal;

    [Header("======== Sounds ==========")]    
    public AudioSource Sound_Swim;
    public AudioSource Sound_Jump;


    void Awake()
    {
        _instance = this;
    }
    /// <summary>
    /// Unity runs OnEnable before Start, so Start can already use the cached _rigid.
    /// </summary>
    void OnEnable()
    {
        m_Animator = GetComponent<Animator>();
        _rigid = GetComponent<Rigidbody>();

        m_Collider = GetComponent<Collider>();
    }

    // Use this for initialization
    void Start()
    {
        WaterEffect.emit = false;
        // Surface play keeps gravity on so jumps fall back. Underwater play turns it off so the
        // shark holds any depth.
        if (StaticVariables.m_GamePlay == StaticVariables.e_GamePlay.Surface)
        {
            _rigid.useGravity = true;
            Debug.Log("<color=magenta>----This is Surface GamePlay</color>");
        }
        else
        {
            _rigid.useGravity = false;
            Debug.Log("<color=magenta>----This is UnderWater GamePlay</color>");

        }

        mf_CurrentHeath = mf_HealthVal;

        //Sounds ::: Default Swim
        Sound_Swim.Play();

    }

    Ray _ray;
    RaycastHit _hit;

    /// <summary>
    /// While true, Update eases the shark toward pos, covering 5 × deltaTime of the remaining gap
    /// each frame.
    /// </summary>
    bool _canmovtoUnderground = false;
    Vector3 pos;
    Quaternion rotation;

    Vector3 currenteulerangles;
    Vector3 Cameraeulerangles;
    Vector3 Desiredeulerangle;

    // Update is called once per frame
    void Update()
    {

        // The keyboard jump is polled only in Surface play; Jump adds its own joystick and
        // cooldown checks.
        if (Input.GetKeyDown(KeyCode.Space) && StaticVariables.m_GamePlay == StaticVariables.e_GamePlay.Surface)
        {
            Jump();
        }
        if (_canmovtoUnderground)
        {
            transform.position = Vector3.Lerp(transform.position, pos, 5 * Time.deltaTime);
        }

    }

    /// <summary>
    /// Cleared by Jump and set again by MakeJumpTrue two seconds later, so at most one jump starts
    /// per two seconds.
    /// </summary>
    bool canJump = true;
    void FixedUpdate()
    {

        // The shared joystick on GameManager supplies both axes every physics step.
        _hor = GameManager._instance.scr_Joystick.Horizontal();
        _ver = GameManager._instance.scr_Joystick.Vertical();


        m_Animator.SetFloat("Vertical", Mathf.Abs(_ver));
        // The camera angles are read, the orbit's x is raised by half the horizontal input, and
        // the same angles are written back. This step therefore leaves the camera's own rotation
        // unchanged.
        Cameraeulerangles = Camera.main.transform.eulerAngles;
        GameManager._instance.scr_MouseOrbit.x += _hor * 0.5f;
        Camera.main.transform.eulerAngles = Cameraeulerangles;

        currenteulerangles = transform.eulerAngles;

        // The shark takes the camera's yaw and pitch. Desiredeulerangle.z is never assigned and
        // stays 0, so roll is always cleared.
        Desiredeulerangle.y = Cameraeulerangles.y;

        Desiredeulerangle.x = Cameraeulerangles.x;
        transform.eulerAngles = Desiredeulerangle;

        // The forward push and particle update run only at or under the cap.
        if (_rigid.velocity.magnitude <= mf_Magnitudelimit)
        {
            // Multiplying by mass makes the acceleration the same for any mass. Negative vertical
            // input pushes backward.
            _rigid.AddForce(_rigid.mass * mf_Speed * _ver * transform.forward);

            // Water particles show only above 1 unit per second.
            if (_rigid.velocity.magnitude > 1)
            {
                WaterEffect.emit = true;
            }
            else
            {
                WaterEffect.emit = false;
            }

            Vector3 _effectVel = WaterEffect.localVelocity;
            // Particles stream back at 1.5 times the shark's speed; at the default cap of 4 that
            // is 6.
            _effectVel.z = _rigid.velocity.magnitude * 1.5f;
            WaterEffect.localVelocity = _effectVel;

            //Sound
            if (StaticVariables.m_GamePlay == StaticVariables.e_GamePlay.Surface)
            {
                // Swim volume follows the same figure: 6 / 20 gives 0.3 at the default cap.
                Sound_Swim.volume = _effectVel.z / 20;
            }

            // Under the cap, drag is cleared. Above it, drag rises by one each step until speed
            // drops back under the cap.
            _rigid.drag = 0;
        }
        else
        {
            _rigid.drag++;
        }

        // With no forward input, drag is reset regardless of the branch above. Time.deltaTime
        // inside FixedUpdate is the fixed step, so at 0.02 s this is Lerp(1, 10, 0.1) = 1.9.
        if (_ver == 0)
        {
            _rigid.drag = Mathf.Lerp(1, 10, 5 * Time.deltaTime);
        }


        // A 0.2 dead zone ignores small sideways input, and full input turns 20 degrees per
        // second. The next step sets the euler angles from the camera again, replacing this turn.
        if (_hor > 0.2f || _hor < -0.2f)
        {
            transform.Rotate(new Vector3(0, 20 * _hor * Time.fixedDeltaTime, 0));
        }
    }
    /// <summary>
    /// The argument is overwritten with mf_DamageVal, so every hit costs the same. Health drops
    /// only while above zero. At or below zero it is clamped to 0, the time-based fail flag that
    /// TimerHandler sets is cleared, and the revive screen opens. Example: with damage 4, health 10
    /// goes to 6, then 2, then -2, which is clamped to 0 and triggers revive.
    /// </summary>
    public void ApplyDamage(float _val)
    {
        _val = mf_DamageVal;

        if (mf_CurrentHeath > 0)
        {
            mf_CurrentHeath -= _val;
            InGameUIHandler._instance.Call_BloodEffect(mf_CurrentHeath);
        }

        if (mf_CurrentHeath <= 0)
        {
            mf_CurrentHeath = 0;
            GameManager._instance._isTimeBasedLF = false;
            InGameUIHandler._instance.Call_Revive();
        }
    }

    /// <summary>
    /// Casts a ray down the shark's own down axis from mt_RayPos. A hit on layer 31 makes the shark
    /// a Surface swimmer without gravity or vertical orbit. With no hit, height decides the state,
    /// and hits on any other layer change nothing.
    /// </summary>
    void Check_SharkPlacement()
    {
        // perform the Raycast 

        Debug.DrawRay(this.mt_RayPos.position, transform.up * -1 * this.mf_RayLenght, (Color.cyan));

        // Physical contact with the water collider is switched off; raycasts can still hit it.
        Physics.IgnoreCollision(GameManager._instance.Collider_Water, m_Collider);


        if (Physics.Raycast(this.mt_RayPos.position, transform.up * -1, out _hit, this.mf_RayLenght))
        {

            if (_hit.transform.gameObject.layer == 31)
            {
                this.m_SharkPlacementState = e_SharkPlacementState.Surface;
                Debug.Log("---- Gravity False::::  Here We can't Rotate Cam in Y dir");
                GameManager._instance.scr_MouseOrbit._canRotateY = false;
                this._rigid.useGravity = false;


                // Each call eases height toward 0.071 and levels pitch and roll by 2 ×
                // fixedDeltaTime of the gap, so repeated calls settle the shark there.
                this.transform.position =
                    Vector3.Lerp(transform.position, new Vector3(transform.position.x, 0.071f, transform.position.z), 2 * Time.fixedDeltaTime);
                transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(new Vector3(0, transform.eulerAngles.y, 0)), 2 * Time.fixedDeltaTime);

            }
        }
        else
        {
            // Above y 0, gravity pulls the shark down. At or below 0 it becomes UnderWater, with
            // free vertical orbit and no gravity.
            if (this.transform.position.y > 0)
            {
                Debug.Log("---- Gravity TRUE");
                this._rigid.useGravity = true;
            }
            else
            {
                this.m_SharkPlacementState = e_SharkPlacementState.UnderWater;
                GameManager._instance.scr_MouseOrbit._canRotateY = true;
                _rigid.useGravity = false;

                Debug.Log("---- Gravity False :::: We can Rotate in Y dir");
            }

        }



    }

    /// <summary>
    /// Drops the shark 50 units at once and sets the underwater state, camera permission,
    /// GameManager properties and gravity in one call, without a placement check.
    /// </summary>
    public void ChangetoUnderWater()
    {
        this.transform.position = new Vector3(this.transform.position.x, this.transform.position.y - 50, this.transform.position.z);
        this.m_SharkPlacementState = e_SharkPlacementState.UnderWater;
        GameManager._instance.scr_MouseOrbit._canRotateY = true;
        GameManager._instance.Set_UnderwaterProperties();
        _rigid.useGravity = false;

    }


    /// <summary>
    /// Requires more than half forward stick as well as canJump. It adds a fixed upward force of
    /// 1000, triggers the animation, starts GameManager's splash coroutine and schedules
    /// MakeJumpTrue after 2 s.
    /// </summary>
    public void Jump()
    {
        if (_ver > 0.5f)
        {
            if (canJump)
            {
                canJump = false;
                _rigid.AddForce(Vector3.up * 1000f);
                m_Animator.SetTrigger("Jump");

                Invoke("MakeJumpTrue", 2);

                StartCoroutine(GameManager._instance.SplashEffect(1.5f));
            }
        }
    }
    /// <summary>
    /// Invoked by name from Jump, so the name must match that string. The jump sound plays here,
    /// two seconds after the force.
    /// </summary>
    void MakeJumpTrue()
    {
        canJump = true;
        Sound_Jump.Play();
    }


    /// <summary>
    /// Last tube hit, kept for MakeGravityTrue.
    /// </summary>
    Collision _tube;
    /// <summary>
    /// Nothing happens outside the GamePlay state. Each case is a separate if, so an object whose
    /// name and tag match several cases runs all of them.
    /// </summary>
    void OnCollisionEnter(Collision _obj)
    {
        if (GameManager._instance.m_GameState == GameManager.e_Gamestate.GamePlay)
        {
            if (_obj.transform.name.Contains("Tube"))
            {
                // Renaming to "Done" stops a second contact from scoring this tube again before it
                // is destroyed 1.5 s later.
                _obj.gameObject.GetComponent<Animator>().enabled = false;
                _obj.transform.name = "Done";
                Text_Effect._instance.Instantaite_Text(50);

                _tube = _obj;
                _obj.transform.GetComponent<Rigidbody>().
                    AddForce(transform.right * 100);

                Destroy(_obj.gameObject, 1.5f);
            }

            if (_obj.transform.tag.Contains("Boat"))
            {
                GameManager._instance.Call_CamShakeEffect();

                // Retagging to "Done" makes later contacts with this boat score nothing. Boats
                // with a BoatHandler earn 100 points, others 50.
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

            if (_obj.transform.tag.Contains("Character"))
            {
                m_Animator.SetTrigger("TakeHit");
                // DamagetoOthers disables the collider and parents the person to the shark before
                // HumanBehaviorHandler.ApplyDamage runs.
                DamagetoOthers(_obj);
                Text_Effect._instance.Instantaite_Text(100);

                _obj.gameObject.GetComponent<HumanBehaviorHandler>().ApplyDamage();

                //Sound
                if (Sound_Manager._instance)
                {

                    Sound_Manager._instance.Sound_SharkEat.Play();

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

            if (_obj.transform.name.Contains("Crocodile"))
            {
                m_Animator.SetTrigger("TakeHit");
                mg_BloodEffect.SetActive(true);
                Invoke("DisableBlood", 0.35f);


                Text_Effect._instance.Instantaite_Text(100);
                _obj.gameObject.GetComponent<CrocodileBehaviorHandler>().ApplyDamage();

                if (Sound_Manager._instance)
                {
                    Sound_Manager._instance.Sound_SharkEat.Play();

                }

            }

            if (_obj.transform.tag.Contains("Deer"))
            {
                m_Animator.SetTrigger("TakeHit");

                Text_Effect._instance.Instantaite_Text(100);
                mg_BloodEffect.SetActive(true);
                Invoke("DisableBlood", 0.35f);


                _obj.gameObject.GetComponent<Collider>().enabled = false;
                _obj.gameObject.GetComponent<Animator>().SetBool("Dead", true);

                // Counters, UI and the level-complete check advance only while deer remain in the
                // target. The deer is destroyed after 2.5 s either way, with its collider already
                // off.
                if (GameManager._instance.scr_LevelInfo.mi_DeersCount > 0)
                {
                    GameManager._instance.scr_LevelInfo.mi_DeersCount -= 1;
                    GameManager._instance.scr_LevelInfo.mi_CurrentDeers += 1;

                    GameManager._instance.scr_LevelInfo._iTargetDoneCount += 1;
                    InGameUIHandler._instance.UpdateTargetText();

                    GameManager._instance.scr_LevelInfo.Check_LC();

                    //Sound
                    if (Sound_Manager._instance)
                    {
                        Sound_Manager._instance.Sound_SharkBite.Play();
                    }
                }
                Destroy(_obj.gameObject, 2.5f);

            }

            // Fish score 10 and are destroyed at once. Counters move only while mi_FishCount is
            // above zero.
            if (_obj.transform.tag.Contains("Fish"))
            {
                m_Animator.SetTrigger("TakeHit");
                Text_Effect._instance.Instantaite_Text(10);
                GameManager._instance.BloodSplash.Play();

                if (GameManager._instance.scr_LevelInfo.mi_FishCount > 0)
                {

                    GameManager._instance.scr_LevelInfo.mi_FishCount -= 1;
                    GameManager._instance.scr_LevelInfo.mi_CurrentFish += 1;

                    GameManager._instance.scr_LevelInfo._iTargetDoneCount += 1;
                    InGameUIHandler._instance.UpdateTargetText();

                    GameManager._instance.scr_LevelInfo.Check_LC();

                    //Sound
                    if (Sound_Manager._instance)
                    {
                        Sound_Manager._instance.Sound_SharkBite.Play();
                    }
                }
                Destroy(_obj.gameObject);

            }

            if (_obj.transform.tag.Contains("Bomb"))
            {
                GameManager._instance.Call_CamShakeEffect();
                ApplyDamage(4);
                // The mine is looked up in the parents, so the tagged collider can be a child of
                // the SeaMine.
                _obj.transform.GetComponentInParent<SeaMine>().CallBlast();

                //Sound
                if (Sound_Manager._instance)
                {
                    // Only the blast sound for the current play mode plays.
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
        }
    }
    /// <summary>
    /// Acts on the tube stored by OnCollisionEnter, turning its collider off and its gravity on.
    /// </summary>
    void MakeGravityTrue()
    {

        _tube.gameObject.GetComponent<Collider>().enabled = false;
        _tube.transform.GetComponent<Rigidbody>().
            useGravity = true;

    }

    /// <summary>
    /// Trigger hits for hunters, divers and stars, also only during GamePlay. Each matching tag
    /// runs its own block.
    /// </summary>
    void OnTriggerEnter(Collider _col)
    {

        if (GameManager._instance.m_GameState == GameManager.e_Gamestate.GamePlay)
        {
            if (_col.transform.tag.Contains("Hunter"))
            {
                m_Animator.SetTrigger("TakeHit");

                // The collider is disabled so the trigger fires once. The hunter is parented so it
                // moves with the shark.
                _col.gameObject.GetComponent<Collider>().enabled = false;


                _col.gameObject.GetComponent<HunterBehavior>().ApplyDamage();
                _col.gameObject.transform.SetParent(this.transform);


                mg_BloodEffect.SetActive(true);
                Invoke("DisableBlood", 0.35f);

                Text_Effect._instance.Instantaite_Text(100);
                //Sound
                if (Sound_Manager._instance)
                {
                    Sound_Manager._instance.Sound_SharkEat.Play();
                    Sound_Manager._instance.Sound_Human.Play();
                }
            }

            if (_col.transform.tag.Contains("Scuba"))
            {
                m_Animator.SetTrigger("TakeHit");

                _col.gameObject.GetComponent<Collider>().enabled = false;
                _col.gameObject.GetComponent<ScubaDiver>().ApplyDamage();

                mg_BloodEffect.SetActive(true);
                // DisableBlood is scheduled twice, at 0.35 s and 0.8 s, so the effect is switched
                // off at both times.
                Invoke("DisableBlood", 0.35f);


                Text_Effect._instance.Instantaite_Text(100);
                Invoke("DisableBlood", 0.8f);


                //Sound
                if (Sound_Manager._instance)
                {
                    Sound_Manager._instance.Sound_SharkEat.Play();
                    Sound_Manager._instance.Sound_Human.Play();
                }


            }

            // StarHandler destroys its own parent object, so the star is gone after this call.
            if (_col.transform.tag.Contains("Star"))
            {
                m_Animator.SetTrigger("TakeHit");
                _col.gameObject.GetComponent<StarHandler>().ApplyDamage();
                Text_Effect._instance.Instantaite_Text(50);
            }
        }

    }


    /// <summary>
    /// Holds a caught human in the jaws. The collider is turned off, and the human is placed 3.25
    /// units below the shark if Idle or 2 units below otherwise. It is turned to -90 yaw and
    /// parented to the shark. Needs a HumanBehaviorHandler on the object.
    /// </summary>
    void DamagetoOthers(Collision _col)
    {
        mg_BloodEffect.SetActive(true);
        Invoke("DisableBlood", 0.35f);


        _col.gameObject.GetComponent<Collider>().enabled = false;
        if (_col.gameObject.GetComponent<HumanBehaviorHandler>().m_HumanState == HumanBehaviorHandler.e_HumanState.Idle)
        {
            _col.gameObject.transform.position = transform.position + new Vector3(0, -3.25f, 0);
        }
        else
        {
            _col.gameObject.transform.position = transform.position + new Vector3(0, -2, 0);
        }
        _col.gameObject.transform.eulerAngles = new Vector3(0, -90, 0);
        _col.gameObject.transform.SetParent(this.transform);
    }

    /// <summary>
    /// Invoked by name from the hit handlers, so its name must match those strings.
    /// </summary>
    void DisableBlood()
    {
        mg_BloodEffect.SetActive(false);
    }

    void DisableFinalCam()
    {
        mg_FinalCam.SetActive(false);
    }

}
