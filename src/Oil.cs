/*
 * Slows cars that touch a slick. For its first 0.15 seconds the slick copies its owner car's
 * position and rotation, then stays put until timer passes time. A car that enters has its
 * velocity, maxVelocity and acceleration scaled by multiper, and leaving divides the last two
 * back. istrigered, indexed by carID, keeps a car from being slowed twice, and EndPuff restores
 * the cars still inside.
 */
using UnityEngine;

public class Oil : MonoBehaviour
{
	private float timer;
	public Car owner;
	/// <summary>
	/// One flag per carID, so carID must be 0 to 11 or indexing throws.
	/// </summary>
	private bool[] istrigered = new bool[12];
	public float time = 3;
	public float multiper = 0.2f;
	private float puffTime = 0.15f;

	private System.Collections.Generic.List<Car> carsInside = new System.Collections.Generic.List<Car>();

    public static int count = 0;

    void Update()
	{
		if (puffTime > 0)
		{
			puffTime -= Time.deltaTime;

			transform.position = owner.transform.position;
			transform.eulerAngles = owner.transform.eulerAngles;
		}

		if (timer > time)
		{
			EndPuff();
		}
		else
		{
			timer += Time.deltaTime;
		}
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.transform.GetComponent<Car>() && !istrigered[other.transform.GetComponent<Car>().carID])
		{
			other.rigidbody2D.velocity *= multiper;

			// With multiper 0.2, a maxVelocity of 10 becomes 2, and exit or EndPuff divides it
			// back to 10.
			other.transform.GetComponent<Car>().maxVelocity *= multiper;
			other.transform.GetComponent<Car>().acceleration *= multiper;
			
			istrigered[other.transform.GetComponent<Car>().carID] = true;

			carsInside.Add(other.transform.GetComponent<Car>());
		}
	}

	void OnTriggerExit2D(Collider2D other)
	{
		if (other.transform.GetComponent<Car>() && istrigered[other.transform.GetComponent<Car>().carID])
		{
			other.transform.GetComponent<Car>().maxVelocity /= multiper;
			other.transform.GetComponent<Car>().acceleration /= multiper;
			istrigered[other.transform.GetComponent<Car>().carID] = false;
			carsInside.Remove(other.transform.GetComponent<Car>());
		}
	}

	void EndPuff()
	{
		foreach (Car car in carsInside)
		{
			car.maxVelocity /= multiper;
			car.acceleration /= multiper;
			istrigered[car.carID] = false;
		}
		Destroy(gameObject);
	}
}
