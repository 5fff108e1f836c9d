/*
 * Counts a level's targets from the children of its category container objects and reports them to
 * the HUD. `Start` fills one list per category, stores each list's size as that category's count,
 * sums the counts into `_iTotatlTargets`, and then asks `InGameUIHandler` to build and fill its
 * target slots. `Check_LC` starts level completion once every category count has reached zero or
 * below.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelInfo : MonoBehaviour
{
    /// <summary>
    /// Starting level time, read by other scripts.
    /// </summary>
    public float mf_LevelTime;
    [Header("========== Level Targets =============")]
    public GameObject mg_HumansObj;
    public GameObject mg_HunterObj, mg_StarsObj, mg_ScubaObj, mg_BoatsObj, mg_CrocodileObj, mg_DeersObj;
    public List<HumanBehaviorHandler> mlist_Humans;
    public List<HunterBehavior> mlist_Hunters;
    public List<ScubaDiver> mlist_Scubas;
    public List<BoatHandler> mlist_Boats;
    public List<StarHandler> mlist_Stars;
    public List<CrocodileBehaviorHandler> mlist_Crocodiles;
    public List<GameObject> mlist_Deers;
    public int mi_PeopleCount, mi_StarsCount, mi_HuntersCount, mi_ScubaCount, mi_BoatsCount, mi_FishCount, mi_CrocodileCount, mi_DeersCount;

    [HideInInspector]
    public int mi_CurrentHunters, mi_CurrentPeoples, mi_CurrentStars, mi_CurrentScubas, mi_CurrentBoats, mi_CurrentFish, mi_CurrentCrocodiles, mi_CurrentDeers;
    [Header("========== Checking Counts =============")]
    public int _iTargetDoneCount;
    public int _iTotatlTargets;

    void Start()
    {
        _iTargetDoneCount = 0;
        // Containers left empty in the inspector are skipped, so their list and count stay as
        // serialized.
        if (mg_HumansObj)
        {
            for (int i = 0; i < mg_HumansObj.transform.childCount; i++)
            {
                mlist_Humans.Add(mg_HumansObj.transform.GetChild(i).GetComponent<HumanBehaviorHandler>());
            }
        }
        if (mg_HunterObj)
        {
            for (int i = 0; i < mg_HunterObj.transform.childCount; i++)
            {
                mlist_Hunters.Add(mg_HunterObj.transform.GetChild(i).GetComponent<HunterBehavior>());
            }
        }

        if (mg_ScubaObj)
        {
            for (int i = 0; i < mg_ScubaObj.transform.childCount; i++)
            {
                mlist_Scubas.Add(mg_ScubaObj.transform.GetChild(i).GetComponent<ScubaDiver>());
            }
        }

        if (mg_BoatsObj)
        {
            for (int i = 0; i < mg_BoatsObj.transform.childCount; i++)
            {
                mlist_Boats.Add(mg_BoatsObj.transform.GetChild(i).GetComponent<BoatHandler>());
            }
        }

        if (mg_StarsObj)
        {
            for (int i = 0; i < mg_StarsObj.transform.childCount; i++)
            {
                mlist_Stars.Add(mg_StarsObj.transform.GetChild(i).GetComponent<StarHandler>());
            }
        }

        if (mg_CrocodileObj)
        {
            for (int i = 0; i < mg_CrocodileObj.transform.childCount; i++)
            {
                mlist_Crocodiles.Add(mg_CrocodileObj.transform.GetChild(i).GetComponent<CrocodileBehaviorHandler>());
            }
        }

        if (mg_DeersObj)
        {
            for (int i = 0; i < mg_DeersObj.transform.childCount; i++)
            {
                // Deers are kept as plain GameObjects and not as a behaviour component.
                mlist_Deers.Add(mg_DeersObj.transform.GetChild(i).gameObject);
            }
        }

        // `mi_FishCount` has no list and keeps its serialized value, which still counts toward the
        // total and the completion check.
        mi_PeopleCount = mlist_Humans.Count;
        mi_HuntersCount = mlist_Hunters.Count;
        mi_ScubaCount = mlist_Scubas.Count;
        mi_BoatsCount = mlist_Boats.Count;
        mi_StarsCount = mlist_Stars.Count;
        mi_CrocodileCount = mlist_Crocodiles.Count;
        mi_DeersCount = mlist_Deers.Count;

        _iTotatlTargets = mi_PeopleCount + mi_StarsCount + mi_HuntersCount + mi_BoatsCount + mi_ScubaCount + mi_FishCount + mi_CrocodileCount + mi_DeersCount;

        // These calls depend on `InGameUIHandler._instance` having been set in its `Awake`. The
        // counts above must be final before this point, because the HUD reads them to choose its
        // slots.
        InGameUIHandler._instance.Set_LevelTargets();
        InGameUIHandler._instance.UpdateTargetText();
    }

    public void Check_LC()
    {
        // Every category, fish included, must be at or below zero. A single count left above zero
        // keeps the level running.
        if (mi_PeopleCount <= 0 && mi_StarsCount <= 0 && mi_HuntersCount <= 0 && mi_BoatsCount <= 0 &&
            mi_ScubaCount <= 0 && mi_FishCount <= 0 && mi_CrocodileCount <= 0 && mi_DeersCount <= 0)
        {
            // The state switches to LC at once, so `Call_LF` rejects a fail during the 2 s before
            // the complete screen opens.
            GameManager._instance.m_GameState = GameManager.e_Gamestate.LC;
            InGameUIHandler._instance.Invoke("Call_LC", 2);
        }
    }
}
