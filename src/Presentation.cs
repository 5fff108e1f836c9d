/*
 * Translates the object along its local left axis while x is below maxX, then turns it 180 degrees
 * once and keeps translating until x drops to 0, where it turns -90 degrees once and stops.
 */
using UnityEngine;

public class Presentation : MonoBehaviour {

	public float speed = 0.35f;
	public int maxX = 16;
	private bool rotated;
	private bool move;
	private bool left = true;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if (transform.position.x < maxX && left) {
			transform.Translate (Vector3.left * (Time.deltaTime * speed));
		} else {
			if (!rotated) {
				left = false;
				transform.Rotate (0, 180, 0);
				rotated = true;
			} else {
				if (transform.position.x > 0) {
					transform.Translate (Vector3.left * (Time.deltaTime * speed));
				} else {
					if (!move) {
						transform.Rotate (0, -90, 0);
						move = true;
					}
				}
			}
		}
	}
}
