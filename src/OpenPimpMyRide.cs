/*
 * Shows a pressed image while this button is held and plays its audio on press. On release it
 * opens the paint screen. Enabling restores the normal image, and disabling closes the screen.
 */
using UnityEngine;

public class OpenPimpMyRide : MonoBehaviour {
	
	public GameObject btnPaintPressed;
	public GameObject pimpMyRideScreen;
	
	
	void OnEnable(){
		gameObject.transform.gameObject.renderer.enabled = true;
		btnPaintPressed.gameObject.renderer.enabled = false;
	}
	
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnMouseDown(){
		audio.Play();
		
		this.gameObject.renderer.enabled = false;
		btnPaintPressed.renderer.enabled = true;
	}
	
	void OnMouseUp(){
		this.gameObject.renderer.enabled = true;
		btnPaintPressed.renderer.enabled = false;
		
		pimpMyRideScreen.SetActive(true);
	}
	
	void OnDisable(){
		pimpMyRideScreen.SetActive(false);
	}
}
