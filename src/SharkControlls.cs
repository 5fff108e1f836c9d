/*
 * Moves the shark through its Rigidbody from joystick input: it steers by rotating, brakes with
 * drag and jumps on Space.
 */
using UnityEngine;

public class SharkControlls : MonoBehaviour {
	public static SharkControlls _instance;
	public CharacterController _controller;
	private float _hor, _ver;
	Vector3 forward = Vector3.forward;
	Vector3 moveDirection = Vector3.zero;
	Vector3 targetDirection, right;
	private bool canJump = true;
	
	private Transform reference;

	public Animator m_Animator;
	public Rigidbody _rigid;

	public float mf_Speed;

	Quaternion rotation;
	
	void Awake()
	{
		_instance = this;
	}
	
	// Use this for initialization
	void Start () 
	{
		m_Animator 	= GetComponent<Animator>();
		_rigid 		= GetComponent<Rigidbody>();
	}
	
	void Update()
	{
		if(Input.GetKeyDown(KeyCode.Space))
		{
			Jump();
		}
	}
	
	void FixedUpdate() 
	{
		forward = transform.forward;

		_hor = GameManager._instance.scr_Joystick.Horizontal();
		_ver = GameManager._instance.scr_Joystick.Vertical();

		m_Animator.SetFloat("Vertical",Mathf.Abs(_ver));

		targetDirection = _hor * right + _ver * forward;
		
		moveDirection.z = targetDirection.z;
		moveDirection.x = targetDirection.x;

		Debug.Log(" ---- Magnitude :::: "+_rigid.velocity.magnitude);

		// Below speed 4 the force scales with mass, giving an acceleration of mf_Speed × _ver.
		// Above that speed, drag grows by 1 each step until the shark slows down.
		if(_rigid.velocity.magnitude <= 4f)
		{
			_rigid.AddForce(_rigid.mass * mf_Speed * _ver * transform.forward, ForceMode.Force);
			_rigid.drag = 0f;
		}
		else
		{
			_rigid.drag += 1f;
		}

		if(_ver == 0f)
		{
			_rigid.drag += 1f;
		}

		// Dead zone of 0.2; full stick turns 20 degrees per second.
		if(_hor > 0.2f || _hor < -0.2f)
		{
			transform.Rotate(new Vector3(0f, 20f * _hor * Time.fixedDeltaTime, 0f));
		}

	}

	public void Jump()
	{
		// Needs forward stick above 0.5, and further jumps are blocked for 2 s.
		if(_ver > 0.5f && canJump)
		{
			canJump = false;
			_rigid.AddForce(Vector3.up * 500f);

			m_Animator.SetTrigger("Jump");
			Invoke("MakeJumpTrue",2f);
		}
	}

	void MakeJumpTrue()
	{
		canJump = true;
	}
	 
}
