/*
 * Handles a press on the "yes" button. The press swaps in the pressed sprite and asks Facebook for
 * publish and friends permissions. After a successful login it requests the app's score list and
 * fills up to five leaderboard rows from a template row. It then swaps the question panel for the
 * list. The button's look comes from toggling this object's renderer against btnPressed's
 * renderer.
 */
using UnityEngine;

public class ButtonYesLoginToFacebook : MonoBehaviour {

	public FacebookMethodsScript fbObject;
	public GameObject btnPressed, questionContainer, tmpGameObject, facebookList;
	/// <summary>
	/// Raw JSON text of the last successful scores response.
	/// </summary>
	private string facebookLeaderboardData = string.Empty;

	/// <summary>
	/// Returns the button to the unpressed look each time it is shown again, so a press left
	/// halfway does not stay visible.
	/// </summary>
	void OnEnable () {
		gameObject.renderer.enabled = true;
		btnPressed.renderer.enabled = false;
	}
	
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnMouseDown () {
		gameObject.renderer.enabled = false;
		btnPressed.renderer.enabled = true;
		LoginToFacebook();
	}
	
	void OnMouseUp () {		
		gameObject.renderer.enabled = true;
		btnPressed.renderer.enabled = false;
	}

	#region Login
	/// <summary>
	/// Method for login to FaceBook.
	/// </summary>
	public void LoginToFacebook()
	{
		FB.Login("publish_actions,user_friends",  this.FacebookLoginCallback);
	}
	
	/// <summary>
	/// Facebook login callback.
	/// </summary>
	/// <param name="result">Result.</param>
	void FacebookLoginCallback(FBResult result)
	{
		// There are three outcomes. An error is logged. No error but no logged-in state counts as
		// cancelled. Only a real login fetches scores and marks the login on fbObject.
		if (result.Error != null)
		{
			Debug.Log("Error:" + result.Error);
		}
		else if (!FB.IsLoggedIn)
		{
			Debug.Log("Login cancelled by Player");
		}
		else
		{
			GetFacebookLeaderboardData();	
			fbObject.setIsLoggedInToFacebook();
		}
	}
	#endregion

	#region Leaderboard
	private void GetFacebookLeaderboardData()
	{
		FB.API("/YOUR_FACEBOOK_APP_ID/scores" , Facebook.HttpMethod.GET, CallbackFacebookGetLeaderboard);
	}
	
	private void CallbackFacebookGetLeaderboard(FBResult result)
	{
		// On error, the stored data and the on-screen list both stay unchanged.
		if (result.Error != null)
		{
			Debug.Log("Error:" + result.Error);
			return;
		}
		facebookLeaderboardData = result.Text;
		ShowFacebookLeaderboard(result.Text);
	}

	private void ShowFacebookLeaderboard(string tmpString)
	{		
		JSONObject x = new JSONObject(tmpString);
		// The first entry of the parsed root is used as the score array; each element carries
		// "user"."name" and "score".
		var data = x[0];		
		
		// With no scores yet, the list opens with nothing filled in.
		if (data.Count > 0)
		{
			Users tmpUserComponent = tmpGameObject.GetComponent<Users>();
			// The values keep their JSON quotes, so the quotes are stripped before use; a score
			// that is not numeric makes Convert.ToInt32 throw.
			tmpUserComponent.username = data[0]["user"]["name"].ToString().Replace("\"", string.Empty);
			tmpUserComponent.score = System.Convert.ToInt32(data[0]["score"].ToString().Replace("\"", string.Empty));
			tmpUserComponent.position = 1;
		
			if (data.Count > 1)
			{
				int howMuchFriendsIsInLeaderBoard = 1;
				// The row count is capped at five: 8 scores give 5 rows, while 3 scores give 3
				// rows.
				if (data.Count > 5)
				{
					howMuchFriendsIsInLeaderBoard = 5;
				}
				else
				{
					howMuchFriendsIsInLeaderBoard = data.Count;
				}
				
				for (int i = 1; i < howMuchFriendsIsInLeaderBoard; i++)
				{					
					// Each extra row is a copy of the template placed 0.8 units lower per index,
					// so index 2 sits 1.6 units below it. It goes under the same parent and is
					// activated only after it is filled.
					GameObject friendRow = Instantiate(tmpGameObject, tmpGameObject.transform.position + Vector3.down*i*0.8f, tmpGameObject.transform.rotation) as GameObject;			
					friendRow.transform.parent = tmpGameObject.transform.parent;
				
					tmpUserComponent = friendRow.GetComponent<Users>();
					tmpUserComponent.username = data[i]["user"]["name"].ToString().Replace("\"", string.Empty);
					tmpUserComponent.score = System.Convert.ToInt32(data[i]["score"].ToString().Replace("\"", string.Empty));
					tmpUserComponent.position = (i+1);
					friendRow.SetActive(true);
				}
			}
		}
			
		questionContainer.SetActive(false);
		facebookList.SetActive(true);
	}
	#endregion
}
