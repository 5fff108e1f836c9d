/*
 * A spawn point that, in Start, instantiates one Resources prefab chosen by m_ObjectType at its
 * own position and parents it under the level info object. In multiplayer, people and boats are
 * parented to AIMultiPlayerSetup instead and added to its shared lists, which the AI sharks hunt.
 * Every spawn point then asks that setup to recount its targets, so the total is complete after
 * the last one starts. Each prefab name built here must exist under a Resources folder.
 */
using UnityEngine;

public class CreateObjs : MonoBehaviour
{
    public enum e_ObjectType
    {
        Hunters,
        Peoples,
        Boats,
        Stars,
        Scuba,
        Crocodile,
        Deer,
    }
    public e_ObjectType m_ObjectType;

    string _str;
    GameObject _people;

    
    [Header("============ Peoples Behavior =============")]
    public enum e_PeopleBehaviorState
    {
        SwimIdle,
        Swim,
        Idle,
        Walk,
        Run,
        Dead,
    }
    public e_PeopleBehaviorState m_PeopleBehaviorState;


    [Header("============ Crocodile Behavior =============")]
    public bool Is_Attack;

    private void Start()
    {
        if(m_ObjectType == e_ObjectType.Hunters)
        {
            // Hunters and people spawn with identity rotation; the other types take the spawn
            // point's rotation.
            GameObject g = Instantiate(Resources.Load("Hunter"), transform.position, Quaternion.identity) as GameObject;
            g.transform.SetParent(GameManager._instance.scr_LevelInfo.transform);
        }

        #region ======== Peoples ============
        if (m_ObjectType == e_ObjectType.Peoples)
        {
            // Integer Random.Range gives 0 or 1, an even split between female and male.
            int iRndVal = Random.Range(0,2);
            if (iRndVal == 0)
            {
                // Upper bounds are exclusive: female prefabs 1 to 9, male prefabs 1 to 10.
                _str = "Char_FeMale_" + Random.Range(1, 10);
                _people = Instantiate(Resources.Load(_str), transform.position, Quaternion.identity) as GameObject;
            }
            else
            {
                _str = "Char_Male_" + Random.Range(1, 11);
                _people = Instantiate(Resources.Load(_str), transform.position, Quaternion.identity) as GameObject;
            }

            if(StaticVariables.m_GameMode != StaticVariables.e_GameMode.Multiplayer)
            {
                _people.transform.SetParent(GameManager._instance.scr_LevelInfo.transform);
            }
            else
            {
                _people.transform.SetParent(AIMultiPlayerSetup._instance.gameObject.transform);
                AIMultiPlayerSetup._instance.mlist_Humans.Add(_people.GetComponent<HumanBehaviorHandler>());
            }

            // Only Idle and Swim are copied to the human; other values leave the prefab's own
            // state.
            if (m_PeopleBehaviorState == e_PeopleBehaviorState.Idle)
            {
                _people.GetComponent<HumanBehaviorHandler>().m_HumanState = HumanBehaviorHandler.e_HumanState.Idle;
            }
            if(m_PeopleBehaviorState == e_PeopleBehaviorState.Swim)
            {
                _people.GetComponent<HumanBehaviorHandler>().m_HumanState = HumanBehaviorHandler.e_HumanState.Swim;
            }
        }
        #endregion

        #region ======== Scuba ============
        if(m_ObjectType == e_ObjectType.Scuba)
        {
            GameObject g = Instantiate(Resources.Load("ScubaDiver"), transform.position, transform.rotation) as GameObject;
            g.transform.SetParent(GameManager._instance.scr_LevelInfo.transform);
        }

        if(m_ObjectType == e_ObjectType.Boats)
        {
            // Picks Boat_1 or Boat_2.
            _str = "Boat_" + Random.Range(1, 3);
            GameObject g = Instantiate(Resources.Load(_str), transform.position, transform.rotation) as GameObject;

            if (StaticVariables.m_GameMode != StaticVariables.e_GameMode.Multiplayer)
            {
                g.transform.SetParent(GameManager._instance.scr_LevelInfo.transform);
            }
            else
            {
                g.transform.SetParent(AIMultiPlayerSetup._instance.gameObject.transform);
                AIMultiPlayerSetup._instance.mlist_Boats.Add(g.GetComponent<BoatHandler>());
            }

        }

        #endregion

        #region ======  Stars  =====
        if (m_ObjectType == e_ObjectType.Stars)
        {
            GameObject g = Instantiate(Resources.Load("Star"), transform.position, transform.rotation) as GameObject;
            g.transform.SetParent(GameManager._instance.scr_LevelInfo.transform);
        }
        #endregion

        #region ====== Crocodile =====
        if (m_ObjectType == e_ObjectType.Crocodile)
        {
            GameObject g = Instantiate(Resources.Load("Crocodile"), transform.position, transform.rotation) as GameObject;
            g.transform.SetParent(GameManager._instance.scr_LevelInfo.transform);
            // The crocodile's attack flag comes from this spawn point's inspector value.
            g.GetComponent<CrocodileBehaviorHandler>()._isAttack = Is_Attack;
        }
        #endregion


        #region ====== Deer =====
        if (m_ObjectType == e_ObjectType.Deer)
        {
            GameObject g = Instantiate(Resources.Load("Deer"), transform.position, transform.rotation) as GameObject;
            g.transform.SetParent(GameManager._instance.scr_LevelInfo.transform);
        }
        #endregion

        if (StaticVariables.m_GameMode == StaticVariables.e_GameMode.Multiplayer)
        {
            // The recount runs for every object type, including types not added to the lists.
            AIMultiPlayerSetup._instance.Set_TotalTargets();
        }

    }
}
