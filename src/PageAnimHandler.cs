using UnityEngine;

public class PageAnimHandler : MonoBehaviour
{
    public void Call_TweenIn()
    {
        // The page pops from zero to full scale.
        transform.localScale = Vector3.zero;
        iTween.ScaleTo(gameObject, iTween.Hash("scale", Vector3.one, "time", 0.5f, "easetype", iTween.EaseType.spring));
    }

    public void Call_TweenOut()
    {
        iTween.Stop(gameObject);
    }
}
