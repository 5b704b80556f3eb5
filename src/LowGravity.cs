/*
 * On enable, cuts gravity scale to a fifth and halves resetForce for each Car under the same root.
 */
using UnityEngine;

public class LowGravity : MonoBehaviour {

	public float gravityMultuper = 0.5f;
	
	
	void OnEnable () {
        
        foreach(Car c in transform.root.GetComponentsInChildren<Car>()){
        	c.rigidbody2D.gravityScale = c.rigidbody2D.gravityScale * 0.2f;
			c.resetForce = c.resetForce * 0.5f;
			
		}

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
