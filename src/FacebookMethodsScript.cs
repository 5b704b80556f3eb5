using UnityEngine;

/// <summary>
/// Logs in to Facebook and records that the player is logged in.
/// </summary>
public class FacebookMethodsScript : MonoBehaviour
{
	private bool isLoggedInToFacebook;

	public bool isLoggedIn()
	{
		return isLoggedInToFacebook;
	}

	public void setIsLoggedInToFacebook()
	{
		isLoggedInToFacebook = true;
	}

	public void LoginToFacebook()
	{
		FB.Login("publish_actions,user_friends", FacebookLoginCallback);
	}

	void FacebookLoginCallback(FBResult result)
	{
		if(result.Error == null && FB.IsLoggedIn)
		{
			setIsLoggedInToFacebook();
		}
	}
}
