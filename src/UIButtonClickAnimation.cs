/*
 * Gives this object itself a press bounce: a 0.1 s linear shrink to 0.9 scale, then a 0.25 s
 * bounce back to full size starting as the shrink ends, 0.35 s in all.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
 
public class UIButtonClickAnimation : MonoBehaviour, IPointerDownHandler, IPointerUpHandler{

    void Start()
    {
    }
 
	public void OnPointerUp(PointerEventData eventData)
	{
	}

	public void OnPointerDown(PointerEventData eventData)
	{
		iTween.ScaleTo(gameObject,iTween.Hash("scale",new Vector3(0.9f,0.9f,0.9f),"time",0.1f,"delay",0.0f,"easetype", iTween.EaseType.linear));
		iTween.ScaleTo(gameObject,iTween.Hash("scale",Vector3.one,"time",0.25f,"delay",0.1f,"easetype", iTween.EaseType.easeOutBounce));
	}
}
