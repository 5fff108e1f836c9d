/*
 * Controls one swimmer as a NavMesh agent that wanders between random reachable points while in
 * the Swim state and moves faster near the player shark. ApplyDamage kills in one hit: it disables
 * the agent, shakes the camera, shrinks the body, updates the single-player level counters or
 * removes the swimmer from the multiplayer list, and destroys the object.
 */
using UnityEngine;
using UnityEngine.AI;

public class HumanBehaviorHandler : MonoBehaviour
{
    public static HumanBehaviorHandler _instance;
    /// <summary>
    /// These values feed the Animator's AnimCount parameter, so their order must match its
    /// transitions.
    /// </summary>
    public enum e_HumanState
    {
        SwimIdle=0,
        Swim=1,
        Idle=2,
        Walk=3,
        Run=4,
        Dead=5
    }
    public e_HumanState m_HumanState;
    public Animator m_Animator;
    public NavMeshAgent m_Agent;
    public float mf_SwimSpeed;
    public Transform mt_Player;
    

    void Awake()
    {
        _instance = this;
        m_Animator = GetComponent<Animator>();
        m_Agent = GetComponent<NavMeshAgent>();
        
    }
    void Start()
    {
       
        // Relies on GameManager's Awake having spawned the shark before this Start runs.
        mt_Player = GameManager._instance.mg_CurrentShark.transform;

    }

    // Update is called once per frame
    void Update()
    {
        m_Animator.SetInteger("AnimCount",(int)m_HumanState);
        if(m_HumanState!=e_HumanState.Dead)
        {
            float distnc = Vector3.Distance(transform.position,mt_Player.position);
            
            // Within 10 units the swimmer doubles its agent speed from 1.5 to 3 and plays its
            // animation at 1.5 times speed.
            if(distnc<=10f)
            {
                m_Agent.speed = 3f;
                m_Animator.speed=1.5f;
                
            }
            else
            {
                m_Agent.speed = 1.5f;
                m_Animator.speed=1f;
                
            }
            if(m_HumanState==e_HumanState.Swim)
            {
                // Only Swim wanders; other live states keep whatever destination the agent has.
                if(m_Agent.remainingDistance<5f)
                {   
                    TakeRandomPosition();
                }
            }
        }
        
    }

    void TakeRandomPosition()
    {

        // Samples a point up to 100 units away and snaps it to the NavMesh within 100 units on
        // area mask 1.
        Vector3 randomDirection = Random.insideUnitSphere*100f;
        randomDirection += transform.position ;
        NavMeshHit hit;
        NavMesh.SamplePosition(randomDirection, out hit, 100f, 1);
        Vector3 finalPosition = hit.position;
        m_Agent.SetDestination(finalPosition);
    }

    public void ApplyDamage()
    {
        // A single hit kills, and the Dead check keeps later hits from counting twice.
        if(m_HumanState!=e_HumanState.Dead)
        {
            m_HumanState=e_HumanState.Dead;
            m_Agent.Stop();
            m_Agent.enabled = false;
            GameManager._instance.Call_CamShakeEffect();
            // Shrinking starts after 0.7 seconds and runs 0.75 seconds, while Destroy fires at 0.8
            // seconds.
            iTween.ScaleTo(gameObject, iTween.Hash("Scale", Vector3.zero, "delay", .7f,
             "time", .75f,
             "easetype", iTween.EaseType.linear));
            
            if(StaticVariables.m_GameMode!=StaticVariables.e_GameMode.Multiplayer)
            {
                if(GameManager._instance.scr_LevelInfo.mi_PeopleCount>0)
                {
                    GameManager._instance.scr_LevelInfo.mi_PeopleCount--;
                    GameManager._instance.scr_LevelInfo.mi_CurrentPeoples++;
                    GameManager._instance.scr_LevelInfo._iTargetDoneCount++;
                    InGameUIHandler._instance.UpdateTargetText();
                    GameManager._instance.scr_LevelInfo.Check_LC();
                }
                
            }
            else
            {
                // Removed from the multiplayer list at once, so it is no longer counted during the
                // destroy delay.
                AIMultiPlayerSetup._instance.mlist_Humans.Remove(this);
                AIMultiPlayerSetup._instance._iTargetDoneCount++;
                InGameUIHandler._instance.UpdateTargetText_Multiplayer();
            }
            Destroy(this.gameObject,0.8f);
        }
    }
}
