/*
 * Scores a collected star: shakes the camera, plays the star effect, advances the star target
 * while any remain, then destroys the star's parent.
 */
using UnityEngine;

public class StarHandler : MonoBehaviour {

    // Use this for initialization
    void Start() {
	
	}
    public void ApplyDamage()
    {
        GameManager._instance.Call_CamShakeEffect();
        GameManager._instance.StartEffect.Play();

        if (GameManager._instance.scr_LevelInfo.mi_StarsCount > 0)
        {
            GameManager._instance.scr_LevelInfo.mi_StarsCount -= 1;
            GameManager._instance.scr_LevelInfo.mi_CurrentStars += 1;

            GameManager._instance.scr_LevelInfo._iTargetDoneCount += 1;
            InGameUIHandler._instance.UpdateTargetText();

            GameManager._instance.scr_LevelInfo.Check_LC();
        }

        // The parent is removed, so this component sits on a child of the star.
        Destroy(this.transform.parent.gameObject);
     }

}
