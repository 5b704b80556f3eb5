/*
 * While isActive is set, spawns a new copy of particleAward at this object's position and rotation
 * every frame.
 */
using UnityEngine;

public class RotationParticle : MonoBehaviour
{
	public Car owner;

	public bool isActive;

	public GameObject particleAward;

	private void Start()
	{
	}

	private void Update()
	{
		if (isActive)
		{
			Instantiate(particleAward, transform.position, transform.rotation);
		}
	}
}
