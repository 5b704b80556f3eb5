using UnityEngine;

public class Jumper : MonoBehaviour {
	public static int count=0;
	public float multiper=2;
	// Use this for initialization
	void Start () {
		// Applied once at start: 2 doubles jump_power and nothing here undoes it.
		transform.GetComponent<Car>().jump_power*=multiper;
	}
}
