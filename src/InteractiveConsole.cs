using UnityEngine;

/*
 * The Facebook console on the object "Interactive Console": posts the game to the player's feed.
 * CheckResault is "o" once a post went through; FacebookHandler reads it and pays the reward.
 */
public class InteractiveConsole : ConsoleBase {

	public string CheckResault = "";

	public string FeedLink = "https://m.facebook.com/welreza";
	public string FeedLinkName = "My fish is growing!";
	public string FeedLinkDescription = "Eat, grow and become the biggest fish in the sea.";

	public void myFeed () {
		CheckResault = "";
		FB.Feed (FeedLink, FeedLinkName, FeedLinkDescription, FeedCallback);
	}

	void FeedCallback (FBResult result) {
		if (result.Error != null) {
			lastResponse = "Error Response:\n" + result.Error;
		} else if (string.IsNullOrEmpty (result.Text) || result.Text.Contains ("cancelled")) {
			lastResponse = "Post cancelled";
		} else {
			lastResponse = "Posted: " + result.Text;
			CheckResault = "o";
		}
		Debug.Log (lastResponse);
	}
}
