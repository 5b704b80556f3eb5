using UnityEngine;

public class PlayPoliceSound : MonoBehaviour {

	public AudioSource source;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Restarts the siren whenever the first child MeshRenderer is on screen and the clip has
	/// finished. It keeps playing after going off screen.
	/// </summary>
	void LateUpdate(){
		if(transform.GetComponentInChildren<MeshRenderer>().isVisible && !source.isPlaying){
			source.Play();
		}
	}//LateUpdate
}
