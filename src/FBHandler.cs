/*
 * Routes a player action id to Facebook login, story sharing or friend invites. Without a session,
 * FBLogin stores the id and requests email and publish_actions permissions; AuthCallback re-enters
 * FBLogin once logged in, so the chosen action runs after login.
 */
using UnityEngine;
using System.Collections.Generic;

public class FBHandler : MonoBehaviour {

	public bool SocialOff;
	public bool Facebook;
	public bool Everyplay;
	public bool Twitter;
	public bool showTwitterWindow;
	

	public string TwitterPostScore = string.Empty;
	public string FacebookPostScore = string.Empty;

	private List<object> scoresList;
	private Dictionary<string, string> profile;
	/// <summary>
	/// Carries the action id across the asynchronous login so AuthCallback can replay it.
	/// </summary>
	private int loginId;

	/// <summary>
	/// Without a session this starts login and keeps the id for AuthCallback. With a session, 0
	/// posts the story and 1 opens the invite dialog.
	/// </summary>
	public void FBLogin(int id) {
		if (!FB.IsLoggedIn)
		{
			loginId = id;
			FB.Login("email,publish_actions", AuthCallback);
		}
		else if (id == 0)
		{
			ShareWithFriends();
		}
		else if (id == 1)
		{
			InviteFriends();
		}
		else if (id == 2)
		{
		}
	}

	private void AuthCallback(FBResult result) {
		if (FB.IsLoggedIn)
		{
			Debug.Log("FB Login worked!");
			// The session now exists, so this call takes the logged-in branch instead of starting
			// login again.
			FBLogin(loginId);
		}
		else
		{
			Debug.Log("FB Login fail!");
		}
	}

	private void ShareWithFriends() {
		// The link is built from the app id; the remaining arguments are empty or null.
		FB.Feed(string.Empty,
		        "http://www.facebook.com/games/?app_id=" + FB.AppId,
		        "Check out this game",
		        "I'm playing this awesome game",
		        string.Empty,
		        string.Empty,
		        string.Empty,
		        string.Empty,
		        string.Empty,
		        string.Empty,
		        null,
		        null);
	}
	
	private void InviteFriends() {
		FB.AppRequest("This game is awesome, join me. now!",
		              null,
		              null,
		              null,
		              null,
		              string.Empty,
		              "Invite your friends to join you",
		              null);
	}

	public void QuerySocres() {
	}

	private void ScoresCallback(FBResult result) {
		Debug.Log("Scores callback: " + result.Text);
		scoresList = Util.DeserializeScores(result.Text);
		foreach (object score in scoresList) {
			// Each entry must be a dictionary whose "user" value is also a dictionary, or the cast
			// throws.
			var entry = (Dictionary<string, object>) score;
			var user = (Dictionary<string, object>) entry["user"];
		}
	}
}
