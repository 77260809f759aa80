/*
 * Connects the game to the Facebook SDK and exposes handlers for UI buttons: login, logout,
 * sharing the score, sending requests or invites, and listing friends. Awake initializes the SDK
 * once, or only signals app activation if it is already initialized. The hide callback passed to
 * Init pauses the game while the SDK covers Unity.
 */
using System.Collections.Generic;
using Facebook.Unity;
using Facebook.MiniJSON;
using UnityEngine;
using System;
using UnityEngine.UI;

public class FacebookScript : MonoBehaviour {

	public Text friendsText;
	public Text score;
	private int scoreNumber;

	void Awake()
	{
		if (!FB.IsInitialized) {
			// Initialize the Facebook SDK
			FB.Init(InitCallback, OnHideUnity);
		} else {
			// Already initialized, signal an app activation App Event
			FB.ActivateApp();
		}
	}

	//Logging in
	public void FacebookLogin()
	{
		var permissions = new List<string>() { "public_profile", "email","user_friends" };
		FB.LogInWithReadPermissions(permissions);
	}

	public void FacebookLogout()
	{
		
		FB.LogOut();
	}

	public void Share()
	{
		// If the score text is not a whole number, TryParse sets scoreNumber to 0, so the share
		// says "Score: 0".
		int.TryParse (score.text, out scoreNumber);
		FB.ShareLink(new System.Uri("https://play.google.com/store/apps/details?id=com.belritia.squareRush"), "Score: " + scoreNumber, "This guy just did a score of " + scoreNumber);
	}

	public void FacebookGameRequest()
	{
		FB.AppRequest("Try to beat my score", data: string.Empty, title: "Project Zero");
	}

	public void FacebookInvite()
	{
		FB.Mobile.AppInvite( new System.Uri("https://play.google.com/store/apps/details?id=com.belritia.squareRush"));
	}


	//Getting friends user
	public void GetFriendsPlayingThis()
	{
		string query = "me/friends";
		FB.API(query, HttpMethod.GET, delegate (IGraphResult result) {
			if (result.Error != null) {
				Debug.Log (result.Error);
				return;
			}
			var dict = Json.Deserialize (result.RawResult) as Dictionary<string,object>;
			// The response is read as a JSON object whose "data" array holds one object per
			// friend; each friend's "name" goes on its own line.
			var friendsList = (List<object>)dict["data"];
			friendsText.text = string.Empty;

			foreach(var dictionary in friendsList)
			friendsText.text += ((Dictionary<string,object>)dictionary)["name"] + "\n";

		});
	}

	private void InitCallback ()
	{
		if (FB.IsInitialized) {
			FB.ActivateApp ();
		} else {
			Debug.Log ("Couldn't Start fb");
		}
	}

	private void OnHideUnity (bool isGameShown)
	{
		// A time scale of 0 freezes physics and time-scaled updates until the SDK reports the game
		// shown again.
		if (!isGameShown) {
			// Pause the game - we will need to hide
			Time.timeScale = 0;
		} else {
			// Resume the game - we're getting focus again
			Time.timeScale = 1;
		}
	}
}
