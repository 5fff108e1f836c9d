using UnityEngine;

public class RotateObject : MonoBehaviour {

	public float RoteationSpeed = 0.0f; //rotation speed
	public bool mb_ZAxis = false;
	// Use this for initialization
	void Start () {
	 
	}
	
	// Update is called once per frame
	void Update (){
		// Scaled by deltaTime, so the speed is degrees per second at any frame rate.
		transform.Rotate((mb_ZAxis ? Vector3.forward : Vector3.up) * RoteationSpeed * Time.deltaTime);
	}
}
