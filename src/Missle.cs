/*
 * A homing projectile. On enable it picks the nearest car that is neither the owner nor behind the
 * owner on x, and destroys itself if no car qualifies. For fireUptimer seconds it climbs along the
 * owner's up plus right, then steers toward the target each frame. Hitting terrain or a non-owner
 * car makes it explode.
 */
using UnityEngine;
using System.Collections.Generic;

public class Missle : MonoBehaviour {
	public Car owner;
	public Transform target;
	public float speed=50;
	public static int count=0;
	public float forceMultiper=50;
	public GameObject[] particleExplosion;
	public float fireUptimer=0.3f; // èas stoupání

	void Start () {
		transform.position+=Vector3.up*.5f;
	}
	void OnEnable () {
		List<Car> cars=new List<Car>();
		cars.AddRange(FindObjectsOfType<Car>());
		// Cars are sorted by ascending distance from the missile, so the first entry that passes
		// the filter is the closest.
		cars.Sort( delegate(Car c1, Car c2) {   return (Vector3.Distance(c1.transform.position,transform.position).
														CompareTo(Vector3.Distance(c2.transform.position,transform.position)));});

		int i=0;
		// With the owner at x=10, a car at x=5 is skipped and one at x=20 can be chosen.
		while(i<cars.Count&&(cars[i]==owner||cars[i].transform.position.x<owner.transform.position.x)) // ne sám sobì a nemóe se mirit zpìt na hráèe
		{
			i++;
		}
		if (i<cars.Count) target=cars[i].transform;
		else Destroy(gameObject); // kdyby nebyl nikdo bldo (nerv an¾be), nebo na hráèi jsou na stejném místì
		if (target==null) Destroy(gameObject);
	}
	// Update is called once per frame
	void Update () {
		if (fireUptimer<=0)
		{
			if (target!=null)
				transform.right=new Vector3((target.transform.position-transform.position).normalized.x
				                            ,((target.transform.position-transform.position).normalized).y,0);
			transform.position+=transform.right*Time.deltaTime*speed;
		}
		else 
		{
			fireUptimer-=Time.deltaTime;
			transform.position+=(owner.transform.up+owner.transform.right)*Time.deltaTime*speed/2f;
		}
		if(target == null)
			Destroy(gameObject);
		else if (Vector3.Distance(target.transform.position,transform.position)<Time.deltaTime*speed/2)
			OnTriggerEnter2D(target.collider2D);
	}

	void OnTriggerEnter2D (Collider2D other)
	{
		if( other.tag=="Terrain" || other.transform.GetComponent<Car>()&&other.transform.GetComponent<Car>() != owner)
		{
			if(other.transform.GetComponent<Car>())
			{
				// Velocity is zeroed, and torque of resetForce times forceMultiper spins the car;
				// only non-AI cars are marked isHited.
				other.rigidbody2D.velocity*=0;
				other.rigidbody2D.AddTorque(other.transform.GetComponent<Car>().resetForce*forceMultiper);
				if (!other.transform.GetComponent<Car>().isAi)
					other.transform.GetComponent<Car>().isHited=true;
			}
			GameObject g=(GameObject)Instantiate(particleExplosion[Random.Range(0,particleExplosion.Length)],transform.position-Vector3.forward*2,transform.rotation);
			g.SetActive(true);
			// The sound plays only when the camera is within 30 units on x.
			if (Camera.main.transform.position.x<transform.position.x+30)
				if (Camera.main.transform.position.x>transform.position.x-30)
					g.GetComponents<AudioSource>()[Random.Range(0,g.GetComponents<AudioSource>().Length)].Play();
			Destroy(gameObject);
		}
	}

}
