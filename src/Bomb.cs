using UnityEngine;

/// <summary>
/// Dropped where its owner is, it goes off on the first other car that touches it, as a missile hit
/// does, and is then removed.
/// </summary>
public class Bomb : MonoBehaviour
{
	public Car owner;
	public static int count = 0;
	public float forceMultiper = 50;
	public GameObject[] particleExplosion;

	void OnTriggerEnter2D(Collider2D other)
	{
		Car car = other.transform.GetComponent<Car>();
		if(car && car != owner)
		{
			other.rigidbody2D.velocity *= 0;
			other.rigidbody2D.AddTorque(car.resetForce * forceMultiper);
			if(!car.isAi)
			{
				car.isHited = true;
			}
			GameObject g = (GameObject)Instantiate(particleExplosion[Random.Range(0, particleExplosion.Length)], transform.position - Vector3.forward * 2, transform.rotation);
			g.SetActive(true);
			Destroy(gameObject);
		}
	}
}
