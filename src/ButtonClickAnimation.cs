/*
 * Plays a squash-and-stretch bounce on a UI button when it is pressed, and puts the scale back
 * when the button is disabled.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ButtonClickAnimation : MonoBehaviour, IPointerUpHandler, IPointerDownHandler
{

    // Use this for initialization
    void Start()
    {

    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // Needs an Image and a Button on the same object. A press on a button that is not a
        // raycast target or not interactable leaves its scale alone.
        if (GetComponent<UnityEngine.UI.Image>().raycastTarget
            && GetComponent<UnityEngine.UI.Button>().IsInteractable())
        {
            // Three overlapping tweens start at 0, 0.1 and 0.25 s. They go to (0.95, 1.4), then
            // (1.1, 0.95), then (1, 1), so the last one settles the button at normal size.
            iTween.ScaleTo(gameObject, iTween.Hash("x", 0.95f, "y", 1.4f,
                            "time", 0.5f,
                            "delay", 0,
                            "easetype", iTween.EaseType.easeOutBack));
            iTween.ScaleTo(gameObject, iTween.Hash("y", 0.95f, "x", 1.1f,
                            "time", 0.3f,
                            "delay", 0.1,
                            "easetype", iTween.EaseType.easeOutBack));
            iTween.ScaleTo(gameObject, iTween.Hash("y", 1f, "x", 1f,
                            "time", 0.5f,
                            "delay", 0.25,
                            "easetype", iTween.EaseType.easeOutBack));
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
    }

    void OnDisable()
    {
        if (gameObject.GetComponent<iTween>())
        {
            // Removing the running tween and forcing scale to one lets a button hidden mid-bounce
            // come back at normal size.
            Destroy(gameObject.GetComponent<iTween>());
        }
        gameObject.transform.localScale = Vector3.one;
    }
}
