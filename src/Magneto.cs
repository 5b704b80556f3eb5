/*
 * Pulls coins toward the car this is attached to: each frame, nearby CoinScript objects under the
 * same root that are not already moving step toward the car.
 */
using UnityEngine;

public class Magneto : MonoBehaviour {
	public float range=10f;
	public float speed = 50;
	public static int count=0;
	private Car owner;
	// Use this for initialization
	void Start () {
		owner=GetComponent<Car>();
	}
	
	// Update is called once per frame
	void Update () {
		foreach(CoinScript g in transform.root.GetComponentsInChildren<CoinScript>())
		{
			if (Vector3.Distance(owner.transform.position,g.transform.position)<range)
			{
				if (!g.isMoving)
				g.transform.position+=(owner.transform.position-g.transform.position).normalized*Time.deltaTime*speed;
			}
		}

	}

	void OnDisable () {
		// Removing the component means Caster.OnEnable must spend another count to add it again.
		if (transform.GetComponent<Car>())
			Destroy(this);
	}
}
