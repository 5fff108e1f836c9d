/*
 * Drives a diver that keeps swimming forward, turns around on triggers and counts toward the level
 * target when killed.
 */
using UnityEngine;

public class ScubaDiver : MonoBehaviour 
{
	public enum e_ScubaState
	{
		Swim,
		Die,
		
	}

	public e_ScubaState m_ScubaState;

	public Animator m_Animator;
	public float Speed;
	public Rigidbody _rb;
	Vector3 mytemp;

	float radius = 5.0f;

	bool _ischanged = false;

	void Start()
	{
		m_Animator = GetComponent<Animator>();
		mytemp = transform.position + Vector3.forward;

		// From 1 s on, the living diver's velocity is reset every 0.5 s to 1.1 along its forward.
		InvokeRepeating("randomPos",1f,0.5f);
	}

	void randomPos()
	{
		if(m_ScubaState != e_ScubaState.Die)
		{
			mytemp = Vector3.zero;

			_rb.velocity = _rb.transform.forward * 1.1f;
		}
	}
	
	public void ApplyDamage()
	{
		// The Die state lets this run only once. The level counters change only while
		// mi_ScubaCount is above zero, and the object is removed 3 s later.
		if(m_ScubaState != e_ScubaState.Die)
		{
			m_ScubaState = e_ScubaState.Die;
			m_Animator.SetInteger("AnimCount",1);
			GameManager._instance.Call_CamShakeEffect();

			if(GameManager._instance.scr_LevelInfo.mi_ScubaCount > 0)
			{
				GameManager._instance.scr_LevelInfo.mi_ScubaCount--;
				GameManager._instance.scr_LevelInfo.mi_CurrentScubas++;
				
				GameManager._instance.scr_LevelInfo._iTargetDoneCount++;
				InGameUIHandler._instance.UpdateTargetText();
				
				GameManager._instance.scr_LevelInfo.Check_LC();
			}

			Destroy(gameObject,3f);
		}
	}

	void OnTriggerEnter(Collider _col)
	{
		// Turns 180 degrees, then ignores triggers for 1.5 s so it does not flip straight back.
		if(!_ischanged)
		{
			Debug.Log("---Changed");
			_ischanged = true;
			Invoke("MakeFalse",1.5f);
			transform.eulerAngles = new Vector3(transform.eulerAngles.x,transform.eulerAngles.y + 180f,transform.eulerAngles.z);
			
		}
	}

	void MakeFalse()
	{
		_ischanged = false;
	}
}
