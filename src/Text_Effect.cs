/*
 * Adds points to GameManager's damage score and shows the amount as floating text that grows,
 * drifts up-left and is destroyed after one second.
 */
using UnityEngine;

public class Text_Effect : MonoBehaviour {

	public static Text_Effect _instance;

    public GameObject GameCanvas;
    public GameObject MainText;
    [HideInInspector]
    public GameObject ClonedText;

	// Use this for initialization
	void Awake () 
    {
		_instance = this;
	}

	// Update is called once per frame
	void Update () 
    {
        // The P key adds 50 points the same way.
        if (Input.GetKeyDown(KeyCode.P))
        {
            Instantaite_Text(50);
        }
	}
    public void Instantaite_Text(int _scoreval)
    {
        GameManager._instance.mi_DamageScore += _scoreval;

        // After parenting, the local position is set to (0, 110), replacing the world position
        // given to Instantiate.
        ClonedText = Instantiate(MainText, new Vector3(0, 110, 0), Quaternion.identity) as GameObject;
        ClonedText.gameObject.transform.SetParent(GameCanvas.transform);
        ClonedText.gameObject.SetActive(true);
        ClonedText.gameObject.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        ClonedText.gameObject.transform.localPosition = new Vector3(0, 110, 0);

        ClonedText.GetComponent<UnityEngine.UI.Text>().text = string.Empty + _scoreval;

        iTween.ScaleTo(ClonedText.gameObject, iTween.Hash("x", 1, "y", 1, "time", 0.8, "islocal", true, "delay", 0.07, "easetype", iTween.EaseType.easeOutElastic));

        // The text rises from local y 110 to 360 and slides to x -150 over one second, the same
        // time at which it is destroyed.
        iTween.MoveTo(ClonedText.gameObject, iTween.Hash("x", -150, "y", ClonedText.transform.localPosition.y + 250f, "time", 1, "islocal", true, "delay", 0.01f, "easetype", iTween.EaseType.easeInOutSine));

        Destroy(ClonedText, 1.0f);
    }

}
