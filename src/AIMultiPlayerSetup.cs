/*
 * Keeps the shared multiplayer state behind a static instance set in Awake. It holds lists of live
 * humans and boats that spawn points fill and sharks remove from, and spawns AI sharks from
 * prefabs named AIShark_1 to AIShark_N beside the player. Set_TotalTargets sums both lists and
 * refreshes the target text, and Check_LCMultiplayer only logs once both lists are empty.
 */
using System.Collections.Generic;
using UnityEngine;

public class AIMultiPlayerSetup : MonoBehaviour
{
    public static AIMultiPlayerSetup _instance;

    public List<GameObject> mlist_AISharks;
    public int mi_AICount;

    Transform _pos;

    public Transform mt_PlayerPos;

    public List<HumanBehaviorHandler> mlist_Humans;
    public List<BoatHandler> mlist_Boats;

    public int _iTotalTargets, _iTargetDoneCount;




    private void Awake()
    {
        _instance = this;
    }

    string _opponentShark;

    public void Set_MultiplayerProperties()
    {
        for (int i = 0; i < mi_AICount; i++)
        {
            _opponentShark = "AIShark_" + (i + 1);
            // Integer Random.Range(-15, 15) gives a whole-number offset from -15 to 14 along world
            // z.
            Vector3 _spawnPos = mt_PlayerPos.position + new Vector3(0f, 0f, Random.Range(-15, 15));
            Debug.Log("-----Pos :::: " + _spawnPos);
            GameObject g = Instantiate(Resources.Load(_opponentShark), _spawnPos, mt_PlayerPos.rotation) as GameObject;
            mlist_AISharks.Add(g.gameObject);
        }
    }

    public void Set_TotalTargets()
    {
        _iTotalTargets = mlist_Humans.Count + mlist_Boats.Count;
        InGameUIHandler._instance.UpdateTargetText_Multiplayer();
    }

    public void Check_LCMultiplayer()
    {
        if (mlist_Humans.Count <= 0 && mlist_Boats.Count <= 0)
        {
            Debug.Log("---- MMMM Check here Who is Winner");
        }

    }





}
