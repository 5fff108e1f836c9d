/*
 * Pulses one randomly chosen store button with a looping scale tween while enabled, and stops it
 * on disable.
 */
using UnityEngine;
using System.Collections.Generic;




public class StoreBtnHighlight : MonoBehaviour
{
    public List<GameObject> mlist_Btns = new List<GameObject>();
    int _rnd = 0;

    void OnEnable()
    {
        // Integer Range excludes its maximum, so the index is valid whenever the list is
        // non-empty.
        _rnd = UnityEngine.Random.Range(0, mlist_Btns.Count);
        Debug.Log(" Rand Btn :::: " + _rnd);
        iTween.ScaleTo(mlist_Btns[_rnd].gameObject, iTween.Hash("x", 1.15f, "y", 1.15f, "time", 0.25, "easetype", iTween.EaseType.spring, "looptype", iTween.LoopType.pingPong));
    }
    void OnDisable()
    {
        iTween.Stop(mlist_Btns[_rnd].gameObject);
        mlist_Btns[_rnd].gameObject.transform.localScale = Vector3.one;
    }

}
