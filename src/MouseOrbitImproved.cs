/*
 * Orbits and follows a target with the camera on touch input. LateUpdate tracks touch phases, and
 * while a touch is active Rotatenow adds each touch's movement to the yaw x, and to the pitch y
 * underwater only. FixedUpdate then calls Follownow, which eases the camera toward the point those
 * angles, height and distance place around target. Static flags let other code stop following or
 * ignore a lone joystick touch.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[AddComponentMenu("Camera-Control/Mouse Orbit with zoom")]
public class MouseOrbitImproved : MonoBehaviour {
	
	public static MouseOrbitImproved _instance = null;
	
	public Transform target;
	public float distance = 10.0f;
	public float height = 10.0f;
	public float xSpeed = 120.0f;
	public float ySpeed = 120.0f;
	
	public float yMinLimit = -20f;
	public float yMaxLimit = 80f;
	
	public float distanceMin = .5f;
	public float distanceMax = 15f;

	Rigidbody rigidbody;

	[HideInInspector]
	public float x = 0.0f;
	[HideInInspector]
	public float y = 0.0f;

	[HideInInspector]
	public float Speedofcam = 5.0f;
	public float Desiredcamspeed=8.0f;

	int Ignorevalue = -1;
	LayerMask _Layermaskval;

	public static bool isRotatenow;
	public bool IsTutorial;
	public bool IsRestrictCamera;
	public static bool IsTouchOnJoystick=false;

	float Diff=0f;
	public static bool Dontlookandfollow = false;

	public bool _canRotateY;
	public GraphicRaycaster _Raycaster;
	public EventSystem _Eventsystemref;
	PointerEventData _pointereventdata;

	float Xdiff;
	float Ydiff;

	float Xdiff1;
	float Ydiff1;

	RaycastHit hit;
	Ray ray;
	Vector3 negDistance;
	Vector3 position;
	Quaternion rotation = Quaternion.identity;

	void Awake()
	{
		_instance = this;
	}

	void Start () 
	{
		IsTutorial = IsRestrictCamera = false;
		var angles = transform.eulerAngles;
		x = angles.y;
		y = angles.x;

		// The inverted mask covers every layer except 0 to 3.
		_Layermaskval = (1 << 0) | (1 << 1) | (1 << 2) | (1 << 3);
		
		_Layermaskval = ~_Layermaskval;

		// Starting at zero makes Follownow ease in from a standstill.
		Speedofcam = 0f;
		Input.multiTouchEnabled = true;

		// Equal minimum and maximum fix the distance at the current shark's value, so the scroll
		// wheel cannot change it.
		distanceMin = distanceMax = GameManager._instance.mg_CurrentShark.GetComponent<SharkControlls_New>().mf_Distval;
		height = GameManager._instance.mg_CurrentShark.GetComponent<SharkControlls_New>().mf_Heightval;

		isRotatenow = false;

		if(StaticVariables.mi_SelectedShark == 6 || StaticVariables.mi_SelectedShark == 13) 
		{
			xSpeed = 250;
			ySpeed = 250;
		}

		else xSpeed = 75f;

		Rotatenow();

		_pointereventdata = new PointerEventData(_Eventsystemref);
	}

	void LateUpdate () 
	{
		if(Dontlookandfollow)
		{
			return;
		}
		else
		{
			if(Input.touchCount < 0)
			{
				return;
			}

			for(int i = 0; i < Input.touches.Length; i++)
			{
				Touch t = Input.GetTouch(i);

				if(t.phase == TouchPhase.Began)
				{
					isRotatenow = true;
					Xdiff = t.deltaPosition.x;
					Ydiff = t.deltaPosition.y;
				}

				// Rotatenow reads every touch itself, so it runs once a frame.
				if(isRotatenow && i == 0)
				{
					Rotatenow();
				}

				// Any touch ending stops rotation for every touch.
				if(t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled)
				{
					isRotatenow = false;
				}
			}
		}
	}

	void FixedUpdate()
	{
		if(Dontlookandfollow)
		{
			return;
		}
		else
		{
			Follownow();
		}


	}

	void Rotatenow()
	{
		if(target)
		{
			if(Input.touchCount < 0)
			{
				return;
			}

			if(Input.touchCount == 1 && IsTouchOnJoystick)
			{
				return;
			}
			// Deltas from all touches add up, including a joystick touch when two are down. For
			// example, a 10-pixel move with xSpeed 75 at distance 10 adds 11.25 degrees of yaw,
			// and with ySpeed 120 it removes 3 degrees of pitch.
			for(int i = 0; i < Input.touchCount; i++)
			{
				x += Input.GetTouch(i).deltaPosition.x * xSpeed * distance * 0.0015f;
				if(StaticVariables.m_GamePlay == StaticVariables.e_GamePlay.UnderWater)
				{
					y -= Input.GetTouch(i).deltaPosition.y * ySpeed * 0.0025f;
				}
			}

			if(StaticVariables.m_GamePlay == StaticVariables.e_GamePlay.UnderWater)
			{
				y = ClampAngle(y, yMinLimit, yMaxLimit);
			}
		}
	}

	void Follownow()
	{
		Desiredcamspeed = 6f;

		// Moves a deltaTime fraction toward 6 each step, so the follow rate rises gradually.
		Speedofcam = Mathf.Lerp(Speedofcam,Desiredcamspeed,Time.deltaTime);

		rotation = Quaternion.Euler(y, x, 0);
		distance = Mathf.Clamp(distance - Input.GetAxis("Mouse ScrollWheel") * 5, distanceMin, distanceMax);
		
		// With x and y at 0, height 2 and distance 5, the goal point is target + (0, 2, -5).
		negDistance = new Vector3(0.0f, height , -distance);
		position = rotation * negDistance + target.position;
		
		transform.rotation = Quaternion.Slerp(transform.rotation,rotation ,Speedofcam * Time.deltaTime);
		transform.position = Vector3.Lerp(transform.position, position, Speedofcam * Time.deltaTime);
	}
	
	public static float ClampAngle(float angle, float min, float max)
	{

		// Wraps at most one turn and then clamps: 370 becomes 10, and -380 becomes -20, which the
		// range -20 to 80 keeps.
		if (angle < -360F)

			angle += 360F;

		if (angle > 360F)

			angle -= 360F;

		return Mathf.Clamp(angle, min, max);

	}
}
