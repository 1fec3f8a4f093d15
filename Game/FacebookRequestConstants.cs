using System.Collections.Generic;
using UnityEngine;
using Facebook.Unity;

/// <summary>
/// Texts, colours and sprites of the Facebook rows, the friend counts, and the inbox buttons'
/// handlers. The gift is a bag of gold coins.
/// </summary>
public static class FacebookRequestConstants {

	public const int Gift1Gold = 50;

	public static string inboxAcceptButtonT = "Accept";
	public static Color friendNameTextC = new Color (1f, 1f, 1f);
	public static Color itemTextC = new Color (1f, 0.84f, 0f);
	public static Sprite checkM, checkMBg;

	public static int numOfGameFriends, numOfTotalFriends;
	/// <summary>
	/// Game friends already sent a request; the friend lists leave them out.
	/// </summary>
	public static List<string> RequestSentTo_GameFriends = new List<string> ();

	/// <summary>
	/// Accepts a received gift: once the request is deleted, the gold is credited and saved and the
	/// row goes.
	/// </summary>
	public static void acceptButtonClicked(GameObject row) {
		RequestPanelScript panel = row.GetComponent<RequestPanelScript> ();
		FB.API ("/" + panel.FacebookObjectId, HttpMethod.DELETE, result => {
			if (!string.IsNullOrEmpty (result.Error)) {
				Debug.Log (result.Error);
				return;
			}
			GlobalVariables.GoldGained += Gift1Gold;
			GlobalVariables.saveResources ();
			removeInboxRow (row);
		});
	}

	/// <summary>
	/// Sends the gift to the friend who asked for it, then deletes the ask and removes the row.
	/// </summary>
	public static void sendRequestedItemButtonClicked(GameObject row) {
		SendRequestedItemScript panel = row.GetComponent<SendRequestedItemScript> ();
		FB.AppRequest ("Here is a Bag of GoldCoins for you!", new List<string> { panel.FacebookUserId2 },
			data: FaceBookStuff.AppRequest_Gift1_DataInReceiveRequest, title: "Bag of GoldCoins",
			callback: sent => {
				if (!string.IsNullOrEmpty (sent.Error)) {
					Debug.Log (sent.Error);
					return;
				}
				RequestSentTo_GameFriends.Add (panel.FacebookUserId2);
				FB.API ("/" + panel.FacebookObjectId2, HttpMethod.DELETE, result => {
					if (!string.IsNullOrEmpty (result.Error)) {
						Debug.Log (result.Error);
					}
					removeInboxRow (row);
				});
			});
	}

	/// <summary>
	/// The row's request goes with it, so the request lists stay in line with the rows that
	/// LoadImages gives pictures.
	/// </summary>
	static void removeInboxRow(GameObject row) {
		int i = FacebookScreenRequestPanelCreator.InboxPanels.IndexOf (row);
		if (i >= 0) {
			FacebookScreenRequestPanelCreator.InboxPanels.RemoveAt (i);
			FacebookScreenRequestPanelCreator.InboxPanels_data.RemoveAt (i);
			FaceBookStuff.AppRequests_Gift1_Friend_Name.RemoveAt (i);
			FaceBookStuff.AppRequests_Gift1_Friend_ID.RemoveAt (i);
			FaceBookStuff.AppRequests_Gift1_Delete_ID.RemoveAt (i);
			FaceBookStuff.AppRequests_Gift1_Data.RemoveAt (i);
		}
		Object.Destroy (row);
	}
}
