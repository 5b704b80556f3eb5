/*
 * Pulses a popup on enable: iTween grows it 20% over half a second, then Decrease shrinks it back.
 */
using UnityEngine;

public class MoveInPopupWindow : MonoBehaviour {

	public GameObject startPosition;

	public Camera cam;
	// Use this for initialization

	void OnEnable () {

		iTween.ScaleTo(this.gameObject,new Vector3(gameObject.transform.localScale.x * 1.2f,gameObject.transform.localScale.y *1.2f,gameObject.transform.localScale.z * 1.2f ), 0.5f);
		Invoke("Decrease", 0.5f);
	}

	void Start () {
	
	}

	void Update () {

	}

	void Decrease()
	{
		// This divides the scale read at call time, so it returns to the start size only if the
		// grow tween has reached 1.2 times.
		iTween.ScaleTo(this.gameObject,new Vector3(gameObject.transform.localScale.x/ 1.2f,gameObject.transform.localScale.y/ 1.2f, gameObject.transform.localScale.z/ 1.2f), 0.5f);
	}
}
