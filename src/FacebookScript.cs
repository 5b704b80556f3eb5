/*
 * Shows a one-time like button: the first press plays a sound, opens a web page, saves a flag and
 * awards coins. OnEnable reads the saved flag to choose which of three renderers is shown: this
 * button, the pressed sprite or the disabled sprite. Update raycasts on mouse down to grant the
 * award and on mouse up to hide the button through Disable.
 */
using UnityEngine;

public class FacebookScript : MonoBehaviour {
	
	public GameObject btnFacebookLikePressed;
	public GameObject btnFacebookLikeDisabled;

	void OnEnable() {
		// An unset key reads as 0, so a fresh install shows the active button.
		int isFBLiked = PlayerPrefs.GetInt("isFacebookLiked");
		
		if (isFBLiked == 0) { 
			transform.gameObject.renderer.enabled = true;
			btnFacebookLikePressed.gameObject.renderer.enabled = false;
			btnFacebookLikeDisabled.gameObject.renderer.enabled = false;
		} else {
			// Deactivating this object also stops Update, so it takes no more presses.
			transform.gameObject.SetActive(false);
			transform.gameObject.renderer.enabled = false;
			btnFacebookLikePressed.gameObject.renderer.enabled = false;
			btnFacebookLikeDisabled.gameObject.renderer.enabled = true;
		}
	}
	
	void Start() {
	}

	void Update() {

		if (Input.GetMouseButtonDown(0)) {
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit2D hit = Physics2D.GetRayIntersection(ray, Mathf.Infinity);
			
			// The saved flag is checked too: a press released off the button leaves it active.
			if (hit.transform == this.transform && PlayerPrefs.GetInt("isFacebookLiked") == 0) {
				
				audio.Play();
				Application.OpenURL("https://www.facebook.com/examplestudio");
				
				// The flag is saved before the coins are added, and the check above then blocks a
				// second award.
				PlayerPrefs.SetInt("isFacebookLiked", 1);
				Constants.IncreaseAmountOfCoins(Constants.facebookLikeAward);
				
				transform.gameObject.renderer.enabled = false;
				btnFacebookLikePressed.gameObject.renderer.enabled = true;
				btnFacebookLikeDisabled.gameObject.renderer.enabled = false;
				
				FB.API("me/liked", Facebook.HttpMethod.GET, CallbackFunction);
				
			}
			
		}
		
		// The three renderer changes below are undone at once by Disable.
		if (Input.GetMouseButtonUp(0)) {
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit2D hit = Physics2D.GetRayIntersection(ray, Mathf.Infinity);
			
			if (hit.transform == this.transform) {
				transform.gameObject.renderer.enabled = true;
				btnFacebookLikePressed.gameObject.renderer.enabled = false;
				btnFacebookLikeDisabled.gameObject.renderer.enabled = false;
				
				Disable();
			}
		}
	}
	
	void Disable() {
		transform.gameObject.SetActive(false);
		transform.gameObject.renderer.enabled = false;
		btnFacebookLikePressed.gameObject.renderer.enabled = false;
		btnFacebookLikeDisabled.gameObject.renderer.enabled = true;		
	}

	void CallbackFunction(FBResult result){
		Debug.Log("FACEBOOK LIKE CALLBACK FUNCTION");
		Debug.Log(result.Text);
	}
	
}
