/*
 * Drives an enemy soldier whose NavMeshAgent chases mg_CurrentTargetObj unless IsFixedPostion is
 * set, stopping within stopDistance and walking again beyond it. Two seconds after Start, a 0.25 s
 * poll begins, and it starts ShootPlayer repeating whenever the soldier is stopped; moving again
 * cancels that loop. Each shot raycasts from Bullet_Pos and damages an object named Dino 0.2 s
 * later. The isMoving and isShooting flags keep these invoke loops from stacking.
 */
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.AI;


public class SoldierController: MonoBehaviour
{
	public bool IsFixedPostion;
	public float MainHealth = 100.0f;
	[HideInInspector]
	public float personHealth = 100;

	private int stopDistance = 80;

	public GameObject HealthObj;
	public ParticleSystem Fire_Particle;

    public GameObject BloodObj;
	public Transform Bullet_Pos;

	public Animator _animator;

    private GameObject _obj;

	public float mf_Walkspeed;
	public float mf_ShootSpeed;
	
	private bool isMoving = true;

	public NavMeshAgent agent;

	public List<GameObject> TargetObjList;

	public GameObject mg_CurrentTargetObj;

	public GameObject DestroyObj;

	private bool isShooting;

	public GameObject TargetObj;
    
	public GameObject tragetPos;

	public float StartWithDelay = 0.5f;

	private bool isStoppedUpdate;

	private bool CanFollow = false;

	public bool AutoStart;

	public bool mb_IsActive;

	public int MakeMoveFromDistance = 150;
	public float DamagePercent = 2;

    private bool IsKilled = false;

	private Vector3 targetPosition;
	private Vector3 direction;

	private bool DinoVisible = false;


	public GameObject obj_MapUI;

	/// <summary>
	/// Snaps the agent to the soldier's position and applies the walk speed before any Update moves
	/// it.
	/// </summary>
	void Awake(){
		agent.transform.position = transform.position;
		agent.speed = mf_Walkspeed;

		agent.autoBraking = true;
	}

	void Start()
	{
		Invoke("StartSoldier",2.0f);

		HealthObj.transform.localPosition = new Vector3(HealthObj.transform.localPosition.x,HealthObj.transform.localPosition.y,-0.08f);
	}

	private void StartSoldier()
	{
		// Sets a floor of 1.5 s on the shot interval, so 0.8 becomes 1.5.
		if(mf_ShootSpeed < 1.5f)
			mf_ShootSpeed = 1.5f;

		InvokeRepeating("MoveTowardsObj",0.25f,0.25f);
	}

	private void MoveTowardsObj()
	{
		// Once stopped, the soldier shoots every mf_ShootSpeed seconds until it walks again.
		if(!isMoving && !isShooting)
		{
			isShooting = true;
			InvokeRepeating("ShootPlayer",0,mf_ShootSpeed);
		}
	}

	public void StartFollowing()
	{
		CanFollow = true;
	}

  	void Update()
	{
		Invoke("StartFollowing",StartWithDelay);

		if(!IsFixedPostion)
			agent.destination = mg_CurrentTargetObj.transform.position;

		// The same threshold works both ways: with stopDistance at 80, a remaining distance of 75
		// stops the soldier and 85 starts it again. Starting again cancels shooting and restarts
		// the poll, so the next stop re-arms it.
		if( !isMoving && agent.remainingDistance > stopDistance) 
		{
			isMoving = true;
			agent.Resume();
			CancelShootInvoke();

			_animator.SetInteger("AnimCount",5);

			CancelInvoke("MoveTowardsObj");
			InvokeRepeating("MoveTowardsObj",0.25f,0.25f);
		} 
		else if( isMoving && agent.remainingDistance <= stopDistance) 
		{
			isMoving = false;
			agent.Stop();
			_animator.SetInteger("AnimCount",10);
		}
	}

	public void CancelShootInvoke()
	{
		if(isShooting)
		{
			CancelInvoke("ShootPlayer");
			// Clearing the flag lets MoveTowardsObj start a new shooting loop at the next stop.
			isShooting = false;
		}
	}
	
	private void ShootPlayer()
	{
        transform.LookAt(mg_CurrentTargetObj.transform.position);

		// Aims 8 units above the target's pivot; the ray reaches at most 200 units.
		Bullet_Pos.LookAt(mg_CurrentTargetObj.transform.position + new Vector3(0,8,0));

		targetPosition = Bullet_Pos.transform.position;
		direction = Bullet_Pos.transform.forward;

		Vector3 fwd = Bullet_Pos.transform.TransformDirection(Vector3.forward)* 200;
			Debug.DrawRay(Bullet_Pos.transform.position, fwd, Color.green);
		
		Ray ray = new Ray(targetPosition, direction);
		  
		RaycastHit hit;
		// Only the first hit counts, so anything in front of Dino blocks the shot; a total miss
		// leaves DinoVisible unchanged.
		if (Physics.Raycast(ray, out hit,200)) 
		{
			if (hit.transform.name == "Dino") 
			{
				DinoVisible = true;
				_obj = hit.transform.gameObject;
                Fire_Particle.Play();

				Invoke("ShotDino",0.2f);
			}
			else
				DinoVisible = false;
		}
	}

	private void ShotDino()
	{
		// Checks again at fire time; a destroyed target tests false, and DontRequireReceiver
		// avoids an error when nothing handles ApplyDamage.
		if(DinoVisible && _obj)
			_obj.SendMessage("ApplyDamage",DamagePercent,SendMessageOptions.DontRequireReceiver);
	}

	public void RecieveDamage(int mdamage = 0)
	{
	}
    
    public void Call_Death()
    {
	}

	private void DestroySoldier()
	{
		gameObject.SetActive(false);
	}

	public void DisableUI()
	{
		obj_MapUI.SetActive(false);
	}
}
