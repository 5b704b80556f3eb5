/*
 * Facebook login button that does its own click detection: on each mouse down and up, a 2D ray
 * from the mouse position is tested against this object. A press shows the pressed sprite and
 * plays the sound; a release over the button calls LoginToFacebook, and a release elsewhere
 * restores the normal sprite. fbObject.isLoggedIn() is polled every frame, and any change
 * deactivates the button and shows the disabled sprite; if already logged in at enable, this
 * happens at once.
 */
using UnityEngine;

public class ConnectToFacebook : MonoBehaviour {
	
	public FacebookMethodsScript fbObject;
	public GameObject btnConnectToFacebookPressed;
	public GameObject btnConnectToFacebookDisabled;
	
	public bool tmpIsLogedInToFB = false;

	// Use this for initialization
	void Start () {
	
	}
	
	void OnEnable()
	{
		tmpIsLogedInToFB = fbObject.isLoggedIn();
		
		if(fbObject.isLoggedIn())
		{
			transform.gameObject.SetActive(false);
			transform.gameObject.renderer.enabled = false;
			btnConnectToFacebookPressed.gameObject.renderer.enabled = false;
			btnConnectToFacebookDisabled.gameObject.renderer.enabled = true;
		}
		else
		{
			transform.gameObject.renderer.enabled = true;
			btnConnectToFacebookPressed.gameObject.renderer.enabled = false;
			btnConnectToFacebookDisabled.gameObject.renderer.enabled = false;
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		if (Input.GetMouseButtonDown(0))
		{
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			// When nothing is hit, the returned RaycastHit2D has a null transform, which never
			// equals this transform.
			RaycastHit2D hit = Physics2D.GetRayIntersection(ray,Mathf.Infinity);
			if(hit.transform == transform) // sudri
			{
				MouseDown();
				audio.Play();
			}
		}
		if (Input.GetMouseButtonUp(0))
		{
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit2D hit = Physics2D.GetRayIntersection(ray,Mathf.Infinity);
			if(hit.transform == transform) // sudri
			{
				MouseUp();
			}
			else
			{
				transform.gameObject.renderer.enabled = true;
				btnConnectToFacebookPressed.transform.renderer.enabled = false;
			}
		}
		
		
		// Any change, login or logout, triggers Disable, after which Update stops running because
		// the object is inactive.
		if(tmpIsLogedInToFB != fbObject.isLoggedIn())
		{
			Disable();
			tmpIsLogedInToFB = fbObject.isLoggedIn();
		}
		
	}
	
	void MouseDown()
	{
		transform.gameObject.renderer.enabled = false;
		btnConnectToFacebookPressed.transform.renderer.enabled = true;
		btnConnectToFacebookDisabled.gameObject.renderer.enabled = false	;
	}
	
	void MouseUp()
	{
		fbObject.LoginToFacebook();
		transform.gameObject.renderer.enabled = true;
		btnConnectToFacebookPressed.transform.renderer.enabled = false;
		btnConnectToFacebookDisabled.gameObject.renderer.enabled = false;
	}
	
	void Disable()
	{
		transform.gameObject.SetActive(false);
		transform.gameObject.renderer.enabled = false;
		btnConnectToFacebookPressed.gameObject.renderer.enabled = false;
		btnConnectToFacebookDisabled.gameObject.renderer.enabled = true;
	}
}
