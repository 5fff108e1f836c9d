/*
 * Bounces the parent object, cached in Start, on press: pointer down shrinks it to 0.9 scale in
 * 0.1 s, then from 0.1 s on springs it back to full size over 0.25 s.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
 
public class ButtonClickEffect : MonoBehaviour, IPointerDownHandler, IPointerUpHandler{
 
    private Image _img;
    private GameObject _obj;
 
    void Start(){
		_obj = transform.parent.gameObject;
    }
 
	public void OnPointerDown(PointerEventData eventData)
	{
		iTween.ScaleTo(_obj.gameObject,iTween.Hash("scale",new Vector3(0.9f,0.9f,0.9f),"time",0.1f,"delay",0.0f,"easetype", iTween.EaseType.linear));
		iTween.ScaleTo(_obj.gameObject,iTween.Hash("scale",Vector3.one,"time",0.25f,"delay",0.1f,"easetype", iTween.EaseType.easeOutBounce));
 
	}
 
	public void OnPointerUp(PointerEventData eventData)
	{
	}
}
