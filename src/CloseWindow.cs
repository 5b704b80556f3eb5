/*
 * Button that shows its pressed sprite while held and, on release, restores the normal sprite and
 * deactivates windowToClose; each enable starts unpressed.
 */
using UnityEngine;

public class CloseWindow : MonoBehaviour {
	
	public GameObject windowToClose;
	public GameObject pressedState;
	
	void OnEnable()
	{
		
		gameObject.renderer.enabled = true;
		pressedState.renderer.enabled = false;
		
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnMouseDown()
	{
		audio.Play();
		gameObject.renderer.enabled = false;
		pressedState.renderer.enabled = true;
	}
	
	void OnMouseUp()
	{
		gameObject.renderer.enabled = true;
		pressedState.renderer.enabled = false;
		
		
		windowToClose.SetActive(false);
		
	}
}
