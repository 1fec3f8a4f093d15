using System.Collections.Generic;
using UnityEngine;
using Facebook.Unity;
using SimpleJSON;

/// <summary>
/// On the main menu's Facebook canvas. When logged in, reads the app requests, game friends and
/// invitable friends from the Graph into the lists the panel creators read, then builds the gift
/// inbox.
/// </summary>
public class FaceBookStuff : MonoBehaviour {

	/// <summary>
	/// The request data: a gift sent to the receiver, or a friend asking the receiver to send one.
	/// </summary>
	public static string AppRequest_Gift1_DataInReceiveRequest = "Gift1Received";
	public static string AppRequest_Gift1_DataInSentRequest = "Gift1Requested";

	public static List<string> AppRequests_Gift1_Friend_Name = new List<string> ();
	public static List<string> AppRequests_Gift1_Friend_ID = new List<string> ();
	public static List<string> AppRequests_Gift1_Delete_ID = new List<string> ();
	public static List<string> AppRequests_Gift1_Data = new List<string> ();

	public static List<string> Game_Friend_Name = new List<string> ();
	public static List<string> Game_Friend_ID = new List<string> ();
	public static List<string> Invitable_Friend_Name = new List<string> ();
	public static List<string> Invitable_Friend_ID = new List<string> ();

	public static JSONNode GameFriendsJSON, InvitableFriendsJSON;

	void Start () {
		// The lists are static, so a second menu visit starts them again.
		AppRequests_Gift1_Friend_Name.Clear ();
		AppRequests_Gift1_Friend_ID.Clear ();
		AppRequests_Gift1_Delete_ID.Clear ();
		AppRequests_Gift1_Data.Clear ();
		Game_Friend_Name.Clear ();
		Game_Friend_ID.Clear ();
		Invitable_Friend_Name.Clear ();
		Invitable_Friend_ID.Clear ();
		FacebookScreenRequestPanelCreator.InboxPanels.Clear ();
		FacebookScreenRequestPanelCreator.InboxPanels_data.Clear ();
		FacebookRequestConstants.numOfGameFriends = 0;
		FacebookRequestConstants.numOfTotalFriends = 0;

		if (FB.IsLoggedIn) {
			FB.API ("/me/friends", HttpMethod.GET, GameFriendsCallback);
			FB.API ("/me/invitable_friends", HttpMethod.GET, InvitableFriendsCallback);
			FB.API ("/me/apprequests", HttpMethod.GET, AppRequestsCallback);
		}
	}

	void GameFriendsCallback(IGraphResult result) {
		GameFriendsJSON = readFriends (result, Game_Friend_Name, Game_Friend_ID);
		FacebookRequestConstants.numOfGameFriends = Game_Friend_ID.Count;
	}

	void InvitableFriendsCallback(IGraphResult result) {
		InvitableFriendsJSON = readFriends (result, Invitable_Friend_Name, Invitable_Friend_ID);
		FacebookRequestConstants.numOfTotalFriends = Invitable_Friend_ID.Count;
	}

	/// <summary>
	/// Adds each friend's name and id to the lists; returns the whole answer, or null on an error.
	/// </summary>
	JSONNode readFriends(IGraphResult result, List<string> names, List<string> ids) {
		if (!string.IsNullOrEmpty (result.Error)) {
			Debug.Log (result.Error);
			return null;
		}
		JSONNode answer = JSONNode.Parse (result.RawResult);
		JSONNode friends = answer ["data"];
		for (int i = 0; i < friends.Count; i++) {
			names.Add (friends [i] ["name"]);
			ids.Add (friends [i] ["id"]);
		}
		return answer;
	}

	void AppRequestsCallback(IGraphResult result) {
		if (!string.IsNullOrEmpty (result.Error)) {
			Debug.Log (result.Error);
			return;
		}
		JSONNode requests = JSONNode.Parse (result.RawResult) ["data"];
		for (int i = 0; i < requests.Count; i++) {
			// The inbox has rows for the two gift kinds only, and its pictures follow these lists.
			string data = requests [i] ["data"];
			if (data != AppRequest_Gift1_DataInReceiveRequest && data != AppRequest_Gift1_DataInSentRequest)
				continue;
			AppRequests_Gift1_Friend_Name.Add (requests [i] ["from"] ["name"]);
			AppRequests_Gift1_Friend_ID.Add (requests [i] ["from"] ["id"]);
			AppRequests_Gift1_Delete_ID.Add (requests [i] ["id"]);
			AppRequests_Gift1_Data.Add (requests [i] ["data"]);
		}
		FacebookScreenRequestPanelCreator.populateList ();
	}
}
