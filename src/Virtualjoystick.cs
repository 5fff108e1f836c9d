/*
 * Turns a UI press and drag into a stick vector, which Horizontal and Vertical read, and release
 * sets it back to zero. Press and release also set and clear MouseOrbitImproved.IsTouchOnJoystick.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Virtualjoystick : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler
{
    // The stick's radius in pixels: a drag this long gives full input.
    public float mf_Radius = 100f;

    Vector2 mv_Start;
    Vector2 mv_Input;

    public void OnPointerDown(PointerEventData eventData)
    {
        mv_Start = eventData.position;
        MouseOrbitImproved.IsTouchOnJoystick = true;
    }

    public void OnDrag(PointerEventData eventData)
    {
        // A drag of (50, 200) pixels with radius 100 gives (0.5, 2), which is clamped to about
        // (0.24, 0.97).
        mv_Input = Vector2.ClampMagnitude((eventData.position - mv_Start) / mf_Radius, 1f);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        mv_Input = Vector2.zero;
        MouseOrbitImproved.IsTouchOnJoystick = false;
    }

    public float Horizontal()
    {
        return mv_Input.x;
    }

    public float Vertical()
    {
        return mv_Input.y;
    }
}
