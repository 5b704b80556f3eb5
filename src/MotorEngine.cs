/*
 * For a non-AI car that is the first child, plays the engine sound when it is stopped and
 * otherwise sets its pitch from speed.
 */
using UnityEngine;

public class MotorEngine : MonoBehaviour {

	
	private AudioSource engineSound;
	
	public float pitch = 2.0F;
	
	public float pitchFactor = 0.05f;
	
	void OnEnable()
	{
		engineSound = transform.GetComponent<AudioSource>();
	}

	void Update()
	{
		if(!transform.GetChild(0).GetComponent<Car>().isAi){
			if (engineSound.isPlaying)
			{
				
				// Pitch runs from 1 at rest to 2 at maxVelocity. Half of maxVelocity gives 1.5.
				engineSound.pitch = 1.0f + Mathf.Abs( transform.GetChild(0).GetComponent<Car>().velocity ) / transform.GetChild(0).GetComponent<Car>().maxVelocity;

			}else
			{
				engineSound.Play();
			}
		}
	}
}
