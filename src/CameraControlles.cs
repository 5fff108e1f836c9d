/*
 * Turns the camera's pitch from touch drags and eases its field of view between zoom levels. Each
 * frame, unless time is paused or Ignorenow is set, it steps the FOV toward a static target and
 * raycasts each active touch against the UI to find the one on a joystick, leaving that touch out.
 * It adds the other touches' vertical movement to rotationY and clamps it, then smooths toward it
 * and adds a small wobble before writing the local Euler angles. ZoomCamera toggles the target
 * between 60 and 40.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class CameraControlles : MonoBehaviour
{
    public static CameraControlles myScript;
    public float _minXAngle;
    public float _maxXAngle;

    public float _minYAngle;
    public float _maxYAngle;

    public float sensitivityX;
    public float sensitivityY;

    Camera _targetCamera;
    public static float _targetFieldOfView;
    public static float speed;

    public float rotationY = 0F;
    public float rotationX = 0F;

    public Vector3 firstPoint, secondPoint;

    public Vector3 FinalRotWithLerp;

    public float extraXVal;
    public float extraYVal;

    public float xTemp, yTemp;
    public float downTime;
    public float scopeVal;
    public float tempRotationY;
    public float tempRotationX;

    bool zoomMode;

    public int _targetZoomVal;
    public GUITexture Btn_Zoom;
    public GUITexture Btn_ZoomSlider;

    public bool Ignorenow;

    public GraphicRaycaster _Raycaster;
    public EventSystem _Eventsystemref;

    PointerEventData _pointereventdata;

    public Texture Tex_Zoom1, Tex_Zoom2;

    private int Ignorevalue = -1;
    private Vector2 Firstposition,checkmagnitude;

    private void Awake()
    {
        myScript = this;
    }

    private void Start()
    {
        Vector3 FinalRot = new Vector3(-rotationY + extraXVal, rotationX + extraYVal, 0);
        transform.localEulerAngles = FinalRot;
        // These statics are shared by every instance and reset here to 60 degrees and 20 degrees
        // per second.
        _targetFieldOfView = 60;
        speed = 20;
        _targetCamera = GetComponent<Camera>();
        Input.multiTouchEnabled = true;
        _pointereventdata = new PointerEventData(_Eventsystemref);

    }

    public static int CamerafingerId = -1;
    float speedvalue = 0.5f;
    private void Update()
    {

        if (Time.timeScale == 0 || Ignorenow)
            return;

        SetFieldOfView();

        if (Input.touchCount > 0)
        {
            for (int i = 0; i < Input.touches.Length; i++)
            {
                if (Input.GetTouch(i).phase == TouchPhase.Began || Input.GetTouch(i).phase == TouchPhase.Moved || Input.GetTouch(i).phase == TouchPhase.Stationary)
                {
                    _pointereventdata.position = Input.GetTouch(i).position;

                    System.Collections.Generic.List<RaycastResult> results = new System.Collections.Generic.List<RaycastResult>();

                    _Raycaster.Raycast(_pointereventdata, results);

                    for (int j = 0; j < results.Count; j++)
                    {
                        if (results[j].gameObject.transform.name.Contains("Joystick"))
                        {
                            // Ignorevalue holds the loop index of the touch on a joystick, not its
                            // fingerId.
                            Ignorevalue = i;
                            break;
                        }
                    }
                }
                if (i != Ignorevalue)
                {
                    // Vertical drag scales with FOV and finger count: at FOV 60 with two fingers a
                    // 10-pixel move adds 10 × 1.5 × 1 = 15; zoomed to 40 with one finger it adds
                    // 10 × 1 × 0.5 = 5.
                    rotationY += Input.GetTouch(i).deltaPosition.y * (_targetFieldOfView / 40) * (Input.touchCount / 2f);
                }
                if (Ignorevalue == i && Ignorevalue >= 0)
                {
                    if (Input.GetTouch(i).phase == TouchPhase.Ended || Input.GetTouch(i).phase == TouchPhase.Canceled)
                    {
                        // The joystick index is released only in the frame its touch reports Ended
                        // or Canceled.
                        Ignorevalue = -1;
                    }
                }
                // Bounds shift with FOV: at 60 the range runs from _minYAngle + 1.5 to _maxYAngle
                // + 3.
                rotationY = Mathf.Clamp(rotationY, _minYAngle + _targetFieldOfView / 40, _maxYAngle + _targetFieldOfView / 20);
            }
        }

        // Idle wobble of at most 0.01 degrees on each axis.
        extraXVal = Mathf.Sin(Time.time) / 100;

        extraYVal = Mathf.Cos(Time.time) / 100;

        // Smooths toward the targets by a fraction deltaTime × 2 of the remaining gap each frame.
        FinalRotWithLerp.x = Mathf.Lerp(FinalRotWithLerp.x, rotationX, Time.deltaTime * 2.0f);
        FinalRotWithLerp.y = Mathf.Lerp(FinalRotWithLerp.y, rotationY, Time.deltaTime * 2.0f);
        FinalRotWithLerp.z = 0;

        // Pitch is the negated smoothed rotationY, so dragging upward raises rotationY and tilts
        // the view up; yaw follows rotationX.
        Vector3 FinalRot = new Vector3(-FinalRotWithLerp.y + extraXVal, FinalRotWithLerp.x + extraYVal, 0);
        transform.localEulerAngles = FinalRot;


    }

    void ButtonEventDown(Vector3 Pos)
    {
        if (Btn_Zoom.GetScreenRect().Contains(Pos))
        {
            if (Btn_Zoom.texture == Tex_Zoom1)
            {
                Btn_Zoom.texture = Tex_Zoom2;
            }
            else
            {
                Btn_Zoom.texture = Tex_Zoom1;
            }
            ZoomCamera();
        }
    }

    void SetFieldOfView()
    {

        if (_targetFieldOfView != _targetCamera.fieldOfView)
        {
            // Steps by speed × deltaTime and snaps once within 1 degree: from 60 to 40 at 20 per
            // second takes about 0.95 seconds before the snap.
            if (_targetCamera.fieldOfView > (_targetFieldOfView + 1))
            {
                _targetCamera.fieldOfView -= Time.deltaTime * speed;
            }
            else if (_targetCamera.fieldOfView < (_targetFieldOfView - 1))
            {
                _targetCamera.fieldOfView += Time.deltaTime * speed;
            }
            else
            {
                _targetCamera.fieldOfView = _targetFieldOfView;
            }
        }
    }

    public void ZoomCamera()
    {
        if (!zoomMode)
        {
            zoomMode = true;
            _targetFieldOfView = 40;
        }
        else
        {
            zoomMode = false;
            _targetFieldOfView = 60;
        }
    }

    public void ExtraZoom()
    {
    }

}
