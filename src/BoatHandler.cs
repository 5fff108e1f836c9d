/*
 * A boat wanders the NavMesh and sinks when hit. Start sets speed 4, caches the player shark and
 * picks a destination, and Update picks another once within 5 units. ApplyDamage disables the
 * agent and collider and turns on gravity with drag so the boat falls, updating level counters in
 * single-player or leaving the shared multiplayer list otherwise; both paths turn off the map
 * marker and destroy the boat after 4 seconds.
 */
using UnityEngine;
using UnityEngine.AI;

public class BoatHandler : MonoBehaviour
{
    public NavMeshAgent m_Agent;
   
    public GameObject mg_WaterEffect, mg_BlastEffect;
    public ParticleSystem Ripple;
    public Transform mt_Player;

    private void Awake()
    {
        
    }

    private void Start()
    {
        m_Agent = GetComponent<NavMeshAgent>();
        m_Agent.speed = 4.0f;
        mt_Player = GameManager._instance.mg_CurrentShark.transform;
        TakeRandomPosition();
    }

    private void Update()
    {
        if (m_Agent.enabled)
        {
            if (m_Agent.remainingDistance < 5.0f)
            {
                TakeRandomPosition();
            }
        }
    }

    void TakeRandomPosition()
    {
       // A random point up to 150 units away is snapped to the nearest NavMesh point within 100
       // units; area mask 1 limits the search to area index 0.
       Vector3 _randomDirection = Random.insideUnitSphere * 150;
        _randomDirection += transform.position;
        NavMeshHit _navhit;
        NavMesh.SamplePosition(_randomDirection, out _navhit, 100, 1);
        Vector3 _finalpos = _navhit.position;
        m_Agent.SetDestination(_finalpos);
    }

    public void ApplyDamage()
    {
        if (StaticVariables.m_GameMode != StaticVariables.e_GameMode.Multiplayer)
        {
            // Counters and effects change only while boats remain to count; the marker and
            // destruction at the end still apply.
            if (GameManager._instance.scr_LevelInfo.mi_BoatsCount > 0)
            {
                m_Agent.enabled = false;

                StartCoroutine(GameManager._instance.SplashEffect(0.1f));

                GameManager._instance.scr_LevelInfo.mi_BoatsCount--;
                GameManager._instance.scr_LevelInfo.mi_CurrentBoats++;

                GameManager._instance.scr_LevelInfo._iTargetDoneCount++;
                InGameUIHandler._instance.UpdateTargetText();

                GetComponent<Collider>().enabled = false;
                // Check_LC runs on the level info object after 2 seconds rather than at once.
                GameManager._instance.scr_LevelInfo.Invoke("Check_LC", 2.0f);

                GetComponent<Rigidbody>().useGravity = true;
                GetComponent<Rigidbody>().drag = 3;
                Invoke("StopBlastEffect", 1.5f);
                mg_WaterEffect.SetActive(false);
                GameManager._instance.Call_CamShakeEffect();
            }
        }
        else
        {
            AIMultiPlayerSetup._instance.mlist_Boats.Remove(this);
            m_Agent.enabled = false;
            StartCoroutine(GameManager._instance.SplashEffect(0.1f));

            GetComponent<Collider>().enabled = false;

            GetComponent<Rigidbody>().useGravity = true;
            GetComponent<Rigidbody>().drag = 3;
        }
        GetComponent<MapMarker>().isActive = false;
        Destroy(gameObject, 4.0f);
    }

    void StopBlastEffect()
    {
        GameManager._instance.RippleEffect.Play();
    }
}
