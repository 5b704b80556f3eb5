/*
 * Acts as a screen-switch button: a press on its collider plays its sound, shows the pressed
 * sprite and, 0.2 seconds later, hides toHide and shows toShow. Escape does the switch at once
 * when backButton is set.
 */
using UnityEngine;

public class ShowHideButton : MonoBehaviour {

	public GameObject[] toShow, toHide;
	public GameObject btnPressedState;
	public bool backButton;
	
	void OnEnable()
	{
		
		btnPressedState.renderer.enabled = false;
		gameObject.renderer.enabled = true;
		
	}
	
	// Update is called once per frame
	void Update () {
	
		if (backButton && Input.GetKeyDown(KeyCode.Escape)) ChangeScreenFunction();
		
		if (Input.GetMouseButtonDown(0)) {
			
			
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit2D hit = Physics2D.GetRayIntersection(ray, Mathf.Infinity);
			
			
			if (hit.transform == this.transform) {
				
				audio.Play ();
				btnPressedState.renderer.enabled = true;
				gameObject.renderer.enabled = false;
				
				Invoke("ChangeScreenFunction", .2f);

			} else {
				
				// A press elsewhere, or any release, restores the unpressed look.
				btnPressedState.renderer.enabled = false;
				gameObject.renderer.enabled = true;
				
			}
			
		}
		
		if (Input.GetMouseButtonUp(0)) {
			
			btnPressedState.renderer.enabled = false;
			gameObject.renderer.enabled = true;
			
		}
		
		
	}
	
	public void ChangeScreenFunction ()
	{
		
		// Hiding runs before showing, so an object listed in both ends up active.
		foreach (GameObject go in toHide) {
			
			go.SetActive(false);
			
		}
		
		foreach (GameObject go in toShow) {
			
			go.SetActive(true);
			
		}
	}
	
	void Disable()
	{
		btnPressedState.renderer.enabled = true;
		gameObject.renderer.enabled = false;
	}
	
	
}
