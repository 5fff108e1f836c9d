/*
 * Drives one crocodile as a NavMesh agent that either wanders between random reachable points or,
 * when _isAttack is set, chases the player shark that GameManager spawned. Each frame the current
 * e_AnimState is pushed to the Animator, and the agent's remaining distance decides between
 * attacking, wandering and swimming. ApplyDamage takes health down in fixed steps and, on the
 * first drop to zero, disables the agent, collider and map marker, updates the single-player level
 * counters or the multiplayer tally, and destroys the object.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

public class CrocodileBehaviorHandler : MonoBehaviour
{
    /// <summary>
    /// Each Awake overwrites this, so it points at the crocodile that woke most recently.
    /// </summary>
    public static CrocodileBehaviorHandler _instance;
    /// <summary>
    /// The numeric values are sent to the Animator's AnimCount parameter, so they must match the
    /// transitions set up there.
    /// </summary>
    public enum e_AnimState
    {
        Swim=0,
        Attack=1,
        Dead=2
    }
    public e_AnimState m_AnimState;
    public Animator m_Animator;
    public NavMeshAgent m_Agent;
    public float mf_SwimSpeed;
    public Transform mt_Player;
    public bool _isAttack;
    public Image im_HealthBar;
    public float mf_MaxHealth;
    public float mf_CurrentHealth;
    /// <summary>
    /// Latch that makes the stop-and-attack step run once per approach; it is cleared when the
    /// target is 5 or more units away again.
    /// </summary>
    private bool _canAttack;
    void Awake()
    {
        _instance = this;
        m_Animator = GetComponent<Animator>();
        m_Agent = GetComponent<NavMeshAgent>();
        
    }
    void Start()
    {
        mf_CurrentHealth = mf_MaxHealth;
        // GameManager spawns the shark in its own Awake, so it exists by the time this Start runs.
        mt_Player = GameManager._instance.mg_CurrentShark.transform;
        
        if(_isAttack)
        {
            m_Agent.SetDestination(mt_Player.transform.position);
        }
       
        
    }

    // Update is called once per frame
    void Update()
    {
        m_Animator.SetInteger("AnimCount",(int)m_AnimState);
        if(m_AnimState!=e_AnimState.Dead)
        {
            if(_isAttack)
            {
                m_Agent.SetDestination(mt_Player.transform.position);
            }
            // Within 5 units an attacker stops once and switches to Attack, while a wanderer just
            // picks a new point; farther away the agent resumes and shows Swim.
            if(m_Agent.remainingDistance<5f)
            {
                if(_isAttack)
                {
                    if(!_canAttack)
                    {
                        m_Agent.Stop();
                        _canAttack=true;
                        m_AnimState=e_AnimState.Attack;
                    }
                }
                else
                {
                    TakeRandomPosition();
                }
                
            }
            else
            {
                m_Agent.Resume();
                _canAttack=false;
                m_AnimState=e_AnimState.Swim;
                
            }
            
        }
    }

    void TakeRandomPosition()
    {
        // Picks a point up to 100 units away in any direction, then snaps it to the nearest
        // NavMesh position within 100 units using area mask 1, the first NavMesh area.
        Vector3 randomDirection = Random.insideUnitSphere*100f;
        randomDirection += transform.position ;
         
        NavMeshHit hit;
        NavMesh.SamplePosition(randomDirection, out hit, 100f, 1);
        Vector3 finalPosition = hit.position;
        m_Agent.SetDestination(finalPosition);
    }

    public void ApplyDamage()
    {
        // Each hit removes 20, so with mf_MaxHealth 100 the bar reads 0.8, 0.6 and so on, and the
        // fifth hit kills.
        mf_CurrentHealth-=20f;
        im_HealthBar.fillAmount = mf_CurrentHealth/mf_MaxHealth;
        if(mf_CurrentHealth<=0f)
        {
            // Guards against a second death when hits keep arriving during the 1.5 second delay
            // before Destroy.
            if(m_AnimState!=e_AnimState.Dead)
            {
                GetComponent<MapMarker>().isActive=false;
                GetComponent<MapMarker>().enabled=false;
                m_AnimState=e_AnimState.Dead;
                m_Agent.Stop();
                m_Agent.enabled = false;  
                GetComponent<BoxCollider>().enabled = false;  
                if(StaticVariables.m_GameMode!=StaticVariables.e_GameMode.Multiplayer)
                {
                    // A kill is counted only while the level still expects crocodiles; Check_LC
                    // runs after the counters change so it sees the new totals.
                    if(GameManager._instance.scr_LevelInfo.mi_CrocodileCount>0)
                    {
                        GameManager._instance.scr_LevelInfo.mi_CrocodileCount--;
                        GameManager._instance.scr_LevelInfo.mi_CurrentCrocodiles++;
                        GameManager._instance.scr_LevelInfo._iTargetDoneCount++;
                        InGameUIHandler._instance.UpdateTargetText();
                        GameManager._instance.scr_LevelInfo.Check_LC();
                    }

                }
                else
                {
                    AIMultiPlayerSetup._instance._iTargetDoneCount++;
                    InGameUIHandler._instance.UpdateTargetText_Multiplayer();
                }
                Destroy(this.gameObject,1.5f);
            }
        }
    }

    public void DamagetoPlayerShark()
    {
        // Always deals a fixed 20 to the player shark through GameManager's shark controls.
        GameManager._instance.scr_SharkControlls.ApplyDamage(20f);
    }
}
