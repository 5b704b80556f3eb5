/*
 * Moves a marker along a minimap in proportion to a car's x progress between the world start and
 * finish flags.
 */
using UnityEngine;

public class MiniMap : MonoBehaviour
{
	public Car car;

	public Transform finishFlag;

	public Transform startFlag;

	public Transform miniMapStartFlag;

	public Transform miniMapFinishFlag;

	float scale;

	public float offsetZ;

	void Start(){
		Set();

	}

	public void Set(){
		// Minimap flags 4 apart over world flags 400 apart give 0.01, so a car 200 units past
		// start sits 2 right.
		scale = (miniMapFinishFlag.transform.position.x-miniMapStartFlag.transform.position.x) / (finishFlag.transform.position.x - startFlag.transform.position.x);

	}

	void Update ()
	{
		transform.position = scale * (car.transform.position.x - startFlag.transform.position.x) * Vector3.right + miniMapStartFlag.position - Vector3.up * 0.6f + Vector3.forward * offsetZ;
	}
}
