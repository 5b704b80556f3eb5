using UnityEngine;

public class ParticleFix : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		// Queue 3100 draws particles after the default transparent queue of 3000.
		particleSystem.renderer.sharedMaterial.renderQueue = 3100;
	}
}
