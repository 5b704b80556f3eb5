/*
 * Runs a modal OK button: pressing it swaps to the pressed sprite and plays its sound, and
 * releasing it restores the default sprite and hides this object.
 */
using UnityEngine;

public class MaximumUpgraded : MonoBehaviour {
	
	public GameObject btnOKDefault;
	public GameObject btnOKPressed;

	public GameObject blankScreen;
	// Use this for initialization

	void OnEnable () {
		// This runs on each enable, so a dialog that was hidden mid-press reopens with the default
		// sprite.
		btnOKDefault.renderer.enabled = true;
        btnOKPressed.renderer.enabled = false;
	}

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButtonDown(0))
		{
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit2D hit = Physics2D.GetRayIntersection(ray, Mathf.Infinity);
			
			if(hit.transform == btnOKDefault.transform)
			{
				btnOKDefault.audio.Play();
				btnOKDefault.renderer.enabled = false;
				btnOKPressed.renderer.enabled = true;
			}
		}
		
		if(Input.GetMouseButtonUp(0))
		{
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit2D hit = Physics2D.GetRayIntersection(ray, Mathf.Infinity);
			
			// Only the renderer was turned off, so the default button's collider still catches the
			// release ray.
			if(hit.transform == btnOKDefault.transform)
			{
				btnOKDefault.renderer.enabled = true;
				btnOKPressed.renderer.enabled = false;
				gameObject.SetActive(false);
			}
		}
	}	
}
