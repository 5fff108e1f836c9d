/*
 * Activates the blast effect and destroys the mine 0.5 s later.
 */
using UnityEngine;

public class SeaMine : MonoBehaviour 
{

	public GameObject mg_BlastEffect;
	
	public void CallBlast()
	{
		mg_BlastEffect.SetActive(true);
		Destroy(gameObject.transform.gameObject,0.5f);
	}
}
