using UnityEngine;

/*
 * The Facebook console's base: starts the Facebook SDK and logs the player in. FacebookHandler is
 * built on it, and InteractiveConsole adds the feed post.
 */
public class ConsoleBase : MonoBehaviour {

	protected string lastResponse = "";

	public void myFBint () {
		FB.Init (OnInitComplete);
	}

	public void myFbLogIn () {
		FB.Login ("public_profile,publish_actions", LoginCallback);
	}

	void OnInitComplete () {
		Debug.Log ("FB.Init completed: Is user logged in? " + FB.IsLoggedIn);
	}

	void LoginCallback (FBResult result) {
		if (result.Error != null) {
			lastResponse = "Error Response:\n" + result.Error;
		} else if (!FB.IsLoggedIn) {
			lastResponse = "Login cancelled by Player";
		} else {
			lastResponse = "Login was successful!";
		}
		Debug.Log (lastResponse);
	}
}
