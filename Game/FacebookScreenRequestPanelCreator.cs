/*
 * Turns incoming gift requests, held in FaceBookStuff's parallel lists, into inbox panels and then
 * fills in each friend's profile picture. populateList chooses a received-gift panel with an
 * accept button or a send-gift panel with a send button from the request's data value, parents it
 * under the InboxPanel object and records a tag for it. LoadImages then downloads the pictures one
 * at a time in request order and uses each tag to pick the panel script to update.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;


[Serializable]
public class FacebookScreenRequestPanelCreator : MonoBehaviour {

	/// <summary>
	/// Panels in creation order; InboxPanels_data holds the tag for the panel at the same index,
	/// and each branch below appends to both together.
	/// </summary>
	static public List<GameObject> InboxPanels = new List<GameObject> ();
	static public List<string> InboxPanels_data = new List<string> ();
	static Transform InboxPanel;
 
	static public void populateList() {
		// Looked up on every call, so the scene must contain an object named InboxPanel or the
		// GetComponent call fails.
		InboxPanel = GameObject.Find ("InboxPanel").GetComponent<Transform> ();


		// Builds only when there are more requests than panels already made, and only the panels of
		// the requests past them. With equal or fewer requests, no panel is created and no picture
		// loads.
		if (FaceBookStuff.AppRequests_Gift1_Friend_Name.Count > InboxPanels.Count) {

				// The panel count serves as the first request index not yet shown: with 3 panels
				// and 5 requests, requests 3 and 4 are handled. This lines up only while each
				// earlier request produced exactly one panel.
				for (int i=InboxPanels.Count; i < FaceBookStuff.AppRequests_Gift1_Friend_Name.Count; i++) {
					// A request whose data equals neither the receive value nor the sent value
					// gets no panel and no tag.
					if (FaceBookStuff.AppRequests_Gift1_Data[i].Equals(FaceBookStuff.AppRequest_Gift1_DataInReceiveRequest)) {
						GameObject newPanel = Instantiate (Resources.Load("FacebookRequestsGartanor/Prefabs/RequestPanel") as GameObject);
						RequestPanelScript panel = newPanel.GetComponent<RequestPanelScript>();
						InboxPanels.Add(newPanel);

						panel.AcceptButtonText.text = FacebookRequestConstants.inboxAcceptButtonT;
						panel.AcceptButtonText.font = Resources.Load("FacebookRequestsGartanor/fonts/allfont", typeof(Font)) as Font;

						panel.FacebookUserNameText.text = FaceBookStuff.AppRequests_Gift1_Friend_Name[i];
						panel.FacebookObjectId = FaceBookStuff.AppRequests_Gift1_Delete_ID[i];
						panel.FacebookUserId = FaceBookStuff.AppRequests_Gift1_Friend_ID[i];
						panel.FacebookUserNameText.color = FacebookRequestConstants.friendNameTextC;

						panel.FacebookUserItemText.text = "Bag of GoldCoins Received";
						InboxPanels_data.Add("Gift1Received");
						panel.FacebookUserItemText.font = Resources.Load("FacebookRequestsGartanor/fonts/allfont", typeof(Font)) as Font;
						panel.FacebookUserItemText.color = FacebookRequestConstants.itemTextC;

						// newPanel is declared inside the loop body, so each listener captures its
						// own panel.
						panel.AcceptButton.onClick.AddListener(() => FacebookRequestConstants.acceptButtonClicked(newPanel));
						// Assigning parent keeps the world transform, so the local scale is set
						// back to 1 to match the parent.
						newPanel.transform.parent = InboxPanel.transform;
						newPanel.transform.localScale = new Vector3 (1, 1, 1);
						
						
				}
				else if (FaceBookStuff.AppRequests_Gift1_Data[i].Equals(FaceBookStuff.AppRequest_Gift1_DataInSentRequest)) {
						GameObject newPanel = Instantiate (Resources.Load("FacebookRequestsGartanor/Prefabs/SendRequestedItemPanel") as GameObject);
						SendRequestedItemScript panel = newPanel.GetComponent<SendRequestedItemScript>();
						InboxPanels.Add(newPanel);

						panel.SendButtonText.font = Resources.Load("FacebookRequestsGartanor/fonts/allfont", typeof(Font)) as Font;

						panel.FacebookUserNameText2.text = FaceBookStuff.AppRequests_Gift1_Friend_Name[i];
						panel.FacebookObjectId2 = FaceBookStuff.AppRequests_Gift1_Delete_ID[i];
						panel.FacebookUserId2 = FaceBookStuff.AppRequests_Gift1_Friend_ID[i];
						panel.FacebookUserNameText2.color = FacebookRequestConstants.friendNameTextC;

						panel.FacebookUserItemText2.text = "Send Bag of GoldCoins";
						InboxPanels_data.Add("SendGift1");
						panel.FacebookUserItemText2.font = Resources.Load("FacebookRequestsGartanor/fonts/allfont", typeof(Font)) as Font;
						panel.FacebookUserItemText2.color = FacebookRequestConstants.itemTextC;

						panel.SendButton.onClick.AddListener(() => FacebookRequestConstants.sendRequestedItemButtonClicked(newPanel));
						newPanel.transform.parent = InboxPanel.transform;
						newPanel.transform.localScale = new Vector3 (1, 1, 1);
						
						
					}
				}

				// Runs through StaticCoroutine because this method is static and has no
				// MonoBehaviour instance to call StartCoroutine on.
				StaticCoroutine.DoCoroutine (LoadImages(null, null), null);
		}
	}

	static IEnumerator LoadImages(string path = null, System.Action<string> onComplete = null) {
		// Walks every request from 0, not only the new ones, so pictures of older panels are
		// downloaded again; panel i is taken to belong to request i.
		for (int i = 0; i < FaceBookStuff.AppRequests_Gift1_Friend_Name.Count; i++) {
			string id = FaceBookStuff.AppRequests_Gift1_Friend_ID[i];
			string photoURL = "https://graph.facebook.com/" + id + "/picture?type=square&height=64&width=64";
			WWW www = new WWW(photoURL);
			yield return www;
			// On a download error the built-in white texture is used and the error is logged, so
			// the panel still gets a sprite.
			Texture2D profilePic = Texture2D.whiteTexture;
			if (String.IsNullOrEmpty(www.error)) {
				profilePic = www.texture;
			} else {
				Debug.Log(www.error);
			}


			if (InboxPanels_data[i].Equals("Gift1Received")) {
				RequestPanelScript panel = InboxPanels[i].GetComponent<RequestPanelScript>();
				panel.FacebookUserImage.sprite = Sprite.Create(profilePic, new Rect(0, 0, profilePic.width, profilePic.height), new Vector2());
			}
			else if (InboxPanels_data[i].Equals("SendGift1")) {
				SendRequestedItemScript panel = InboxPanels[i].GetComponent<SendRequestedItemScript>();
				panel.FacebookUserImage2.sprite = Sprite.Create(profilePic, new Rect(0, 0, profilePic.width, profilePic.height), new Vector2());
			}
		}
	}


}
