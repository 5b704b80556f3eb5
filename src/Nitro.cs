/*
 * A timed speed boost. StartNitro parents it to a car and multiplies the car's maxVelocity and
 * acceleration. Update counts the time while it is on.
 */
using UnityEngine;

public class Nitro : MonoBehaviour {
	public bool isOn;
	public static int count=0;
	public float multiper=2; // stupnì zrychlení
	public float nitroTimeUsed;
	public float maxNitroTime=5; // dovolená doba využití nitra
	public Car owner;

	// Update is called once per frame
	void Update () {
		if (isOn && nitroTimeUsed<maxNitroTime)
			nitroTimeUsed+=Time.deltaTime;
		else if (isOn)
		{
			// Dividing by the same multiper undoes StartNitro, so multiper must not change while
			// the boost is on.
			owner.maxVelocity/=multiper;
			owner.acceleration/=multiper;
			isOn=false;
			Destroy(gameObject);
		}
	}

	public void StartNitro (Car car)
	{
		owner=car;
		transform.parent = owner.transform;
		transform.localPosition=Vector3.zero-Vector3.forward;
		transform.localEulerAngles=Vector3.zero;
		owner.maxVelocity*=multiper;
		owner.acceleration*=multiper;
		isOn=true;
	}
}
