/*
 * Fills two toggle lists of friends to send requests to: one of game friends, and one of invitable
 * friends followed by game friends. Start must run first, since it creates the lists, finds both
 * parent panels and zeroes the download counters. Each populate method starts an instance
 * coroutine that builds toggle panels one per frame and, at the same time, a static coroutine that
 * starts picture downloads a few at a time. The two sides meet by index: each list keeps one entry
 * per position, null for game friends already sent a request, and each picture loader waits until
 * its position exists before setting the sprite.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

[Serializable]
public class FacebookScreenSendPanelCreator : MonoBehaviour {

	static Transform GameFriendsListCheckboxPanel;
	static Transform AllFriendsListCheckboxPanel;

	static public bool SendGameListPopulated;
	static public bool SendAllListPopulated;


	static public List<GameObject> AllFriendsList;
	static public List<GameObject> GameFriendsList;

	/// <summary>
	/// Picture downloads in flight for the game list, retries included; the starter loop launches a
	/// new one only while this is 5 or less, and each loader subtracts one when done.
	/// </summary>
	static int GameImagesToDownload;
	/// <summary>
	/// The same counter for the all-friends list, covering both its invitable and its game friend
	/// downloads.
	/// </summary>
	static int AllImagesToDownload;

	// Use this for initialization
	void Start () {
		GameFriendsList = new List<GameObject> ();
		AllFriendsList = new List<GameObject> ();
		GameFriendsListCheckboxPanel = GameObject.Find ("GameFriendsListCheckboxPanel").GetComponent<Transform>();
		AllFriendsListCheckboxPanel = GameObject.Find ("AllFriendsListCheckboxPanel").GetComponent<Transform> ();

		GameImagesToDownload = 0;
		AllImagesToDownload = 0;
	}
	
	// Update is called once per frame
	void Update () {

	}
		

	public void populateGameFriendsLists() {

		// Started by name so it runs on this instance; the image coroutine below runs alongside
		// it, not after it.
		StartCoroutine ("buildGameCheckBoxList");
		StaticCoroutine.DoCoroutine (buildGameCheckBoxListImages(null, null), null);
	}

	public void populateAllFriendsLists() {
			
		StartCoroutine ("buildAllCheckBoxList");
		StaticCoroutine.DoCoroutine (buildAllGameCheckBoxListImages(null, null), null);
	}

	IEnumerator buildGameCheckBoxList() {

		// Each index i adds exactly one entry, a panel or null, so GameFriendsList[i] always
		// belongs to game friend i.
		for (int i = 0; i < FacebookRequestConstants.numOfGameFriends; i++) {
			bool matched = false;
			//don't add game friends already sent them a request
			for (int j = 0; j < FacebookRequestConstants.RequestSentTo_GameFriends.Count; j++) {
				if (FacebookRequestConstants.RequestSentTo_GameFriends [j].Equals (FaceBookStuff.Game_Friend_ID [i])) {
					matched = true;
					break;
				}
			}
			if (!matched) {
				GameObject newCheckPanel = Instantiate (Resources.Load ("FacebookRequestsGartanor/Prefabs/FriendListToggle") as GameObject);
				FriendListToggleScript check = newCheckPanel.GetComponent<FriendListToggleScript> ();

				check.FriendNameText.text = FaceBookStuff.Game_Friend_Name [i];
				check.FacebookID = FaceBookStuff.Game_Friend_ID [i];
				check.FriendNameText.color = FacebookRequestConstants.friendNameTextC;
				check.Checkmark.sprite = FacebookRequestConstants.checkM;
				check.Background.sprite = FacebookRequestConstants.checkMBg;

				newCheckPanel.transform.parent = GameFriendsListCheckboxPanel.transform;
				newCheckPanel.transform.localScale = new Vector3 (1, 1, 1);
				newCheckPanel.name = check.FriendNameText.text;

				// Only positions 0 to 24 keep the prefab's toggle state; from 25 on the toggle
				// starts off, so the 30th friend, index 29, starts unchecked.
				if (i >= 25) {
					newCheckPanel.GetComponent<Toggle> ().isOn = false;
				}

				GameFriendsList.Add (newCheckPanel);	

				// A friend filtered out by the search still gets a panel, only hidden, so list
				// indices stay aligned with friend indices. Contains is case-sensitive.
				if (FacebookRequestController.searchString != string.Empty && !FaceBookStuff.Game_Friend_Name [i].Contains (FacebookRequestController.searchString)) {
					newCheckPanel.SetActive (false);
				}

				// Only created panels wait a frame; a skipped friend adds its null entry in the
				// same frame.
				yield return null;
			} 

			else {
				GameFriendsList.Add (null);
			}

		}

	}

	IEnumerator buildAllCheckBoxList() {
		//all friends first
		for (int i = 0; i < FacebookRequestConstants.numOfTotalFriends; i++) {
			// Invitable friends fill positions 0 to numOfTotalFriends - 1, each with a panel.
			GameObject newCheckPanel = Instantiate (Resources.Load ("FacebookRequestsGartanor/Prefabs/FriendListToggle") as GameObject);
			FriendListToggleScript check = newCheckPanel.GetComponent<FriendListToggleScript> ();

			check.FriendNameText.text = FaceBookStuff.Invitable_Friend_Name [i];
			check.FacebookID = FaceBookStuff.Invitable_Friend_ID [i];
			check.FriendNameText.color = FacebookRequestConstants.friendNameTextC;
			check.Checkmark.sprite = FacebookRequestConstants.checkM;
			check.Background.sprite = FacebookRequestConstants.checkMBg;

			newCheckPanel.transform.parent = AllFriendsListCheckboxPanel.transform;
			newCheckPanel.transform.localScale = new Vector3 (1, 1, 1);
			newCheckPanel.name = check.FriendNameText.text;

			if (i >= 25) {
				newCheckPanel.GetComponent<Toggle> ().isOn = false;
			}

			AllFriendsList.Add (newCheckPanel);	

			if (FacebookRequestController.searchString != string.Empty && !FaceBookStuff.Invitable_Friend_Name [i].Contains (FacebookRequestController.searchString))
				newCheckPanel.SetActive (false);

			yield return null;
		}

		//game friends second
		for (int i = 0; i < FacebookRequestConstants.numOfGameFriends; i++) {
			bool matched = false;
			//don't add game friends already sent them a request
			for (int j = 0; j < FacebookRequestConstants.RequestSentTo_GameFriends.Count; j++) {
				if (FacebookRequestConstants.RequestSentTo_GameFriends [j].Equals (FaceBookStuff.Game_Friend_ID [i])) {
					matched = true;
					break;
				}
			}
			if (!matched) {
				GameObject newCheckPanel = Instantiate (Resources.Load ("FacebookRequestsGartanor/Prefabs/FriendListToggle") as GameObject);
				FriendListToggleScript check = newCheckPanel.GetComponent<FriendListToggleScript> ();

				check.FriendNameText.text = FaceBookStuff.Game_Friend_Name [i];
				check.FacebookID = FaceBookStuff.Game_Friend_ID [i];
				check.FriendNameText.color = FacebookRequestConstants.friendNameTextC;
				check.Checkmark.sprite = FacebookRequestConstants.checkM;
				check.Background.sprite = FacebookRequestConstants.checkMBg;

				newCheckPanel.transform.parent = AllFriendsListCheckboxPanel.transform;
				newCheckPanel.transform.localScale = new Vector3 (1, 1, 1);
				newCheckPanel.name = check.FriendNameText.text;
				// Positions continue after the invitable friends: with 20 of them, game friend 5
				// sits at position 25 and starts unchecked.
				if (FacebookRequestConstants.numOfTotalFriends + i >= 25) {
					newCheckPanel.GetComponent<Toggle> ().isOn = false;
				}

				AllFriendsList.Add (newCheckPanel);	

				if (FacebookRequestController.searchString != string.Empty && !FaceBookStuff.Game_Friend_Name [i].Contains (FacebookRequestController.searchString)) {
					newCheckPanel.SetActive (false);
				}

				yield return null;
			} 
			else 
				AllFriendsList.Add (null);
			
		}
	}

	static IEnumerator buildGameCheckBoxListImages(string path = null, Action<string> onComplete = null) {
		for (int i = 0; i < FacebookRequestConstants.numOfGameFriends; i++) {
			bool matched = false;
			//don't add game friends already sent them a request
			for (int j = 0; j < FacebookRequestConstants.RequestSentTo_GameFriends.Count; j++) {
				if (FacebookRequestConstants.RequestSentTo_GameFriends [j].Equals (FaceBookStuff.Game_Friend_ID [i])) {
					matched = true;
					break;
				}
			}
			if (!matched) {
				while (true) {
					// Values 0 to 5 pass, so at most 6 downloads from this loop run at once; when
					// full it checks again once per second.
					if (GameImagesToDownload <= 5) {
						GameImagesToDownload += 1;
						StaticCoroutine.DoCoroutine (loadGameFriendImage (i, null, null), null);
						break;
					}
					yield return new WaitForSeconds(1);
				}
			
			}
		}
		yield return null;
	}


	static IEnumerator buildAllGameCheckBoxListImages(string path = null, Action<string> onComplete = null) {
		for (int i = 0; i < FacebookRequestConstants.numOfTotalFriends; i++) {
			while (true) {
				if (AllImagesToDownload <= 5) {
					AllImagesToDownload += 1;
					StaticCoroutine.DoCoroutine (loadInvitableFriendImage (i, null, null), null);
					break;
				}
				yield return new WaitForSeconds(1);
			}
		}

		int combinedCount = FacebookRequestConstants.numOfGameFriends + FacebookRequestConstants.numOfTotalFriends;
		// i is a combined position, and gameFriendIndex maps it back to a game friend index. For
		// example, with numOfTotalFriends 40, i=42 gives game friend 2.
		for (int i = FacebookRequestConstants.numOfTotalFriends; i < combinedCount; i++) {
			int gameFriendIndex = i - FacebookRequestConstants.numOfTotalFriends;
			bool matched = false;
			//don't add game friends already sent them a request
			for (int j = 0; j < FacebookRequestConstants.RequestSentTo_GameFriends.Count; j++) {
				if (FacebookRequestConstants.RequestSentTo_GameFriends [j].Equals (FaceBookStuff.Game_Friend_ID [gameFriendIndex])) {
					matched = true;
					break;
				}
			}
			if (!matched) {
				while (true) {
					if (AllImagesToDownload <= 5) {
						AllImagesToDownload += 1;
						// Passes the combined position, which the loader uses as the
						// AllFriendsList index and, minus numOfTotalFriends, as the JSON index.
						StaticCoroutine.DoCoroutine (loadAllListGameFriendImage (i, null, null), null);
						break;
					}
					yield return new WaitForSeconds (1);
				}
			}
		}
		yield return null;
	}


	/// <summary>
	/// Loads one game friend's picture by the id in GameFriendsJSON at index i. On a first error
	/// another attempt for the same index is started, counted as a download of its own.
	/// </summary>
	static IEnumerator loadGameFriendImage(int i, string path = null, Action<string> onComplete = null, bool retry = false) {
		// The id comes from GameFriendsJSON while the panel index follows Game_Friend_ID, so both
		// must list game friends in the same order for the picture to land on the right toggle.
		SimpleJSON.JSONNode id = FaceBookStuff.GameFriendsJSON ["data"] [i] ["id"];
		string photoURL = "https://graph.facebook.com/" + (string)id + "/picture?type=square&height=64&width=64";
		WWW www = new WWW(photoURL);
		yield return www;
		Texture2D profilePic = Texture2D.whiteTexture;
		if (String.IsNullOrEmpty(www.error)) {
			profilePic = www.texture;
		} else {
			// The failing attempt still continues below, setting the white texture and subtracting
			// one; the retry's own completion balances the extra count it adds here, and it sets
			// its sprite once its own download ends.
			if (!retry) {
				GameImagesToDownload += 1;
				StaticCoroutine.DoCoroutine (loadGameFriendImage (i, null, null, true), null);
			}
			Debug.Log(www.error);
		}

		// Waits, checking each second, until the build coroutine has added entry i; that entry is
		// a panel because loaders start only for friends not skipped.
		while (true) {
			if (GameFriendsList.Count > i) {
				break;
			}
			yield return new WaitForSeconds (1);
		}
		FriendListToggleScript panel = GameFriendsList[i].GetComponent<FriendListToggleScript>();
		panel.FriendImage.sprite = Sprite.Create(profilePic, new Rect(0, 0, profilePic.width, profilePic.height), new Vector2());
		GameImagesToDownload -= 1;

	}

	static IEnumerator loadInvitableFriendImage(int i, string path = null, Action<string> onComplete = null, bool retry = false) {
		// Invitable friends carry a picture URL in the JSON, so no Graph id URL is built here.
		SimpleJSON.JSONNode photoURL = FaceBookStuff.InvitableFriendsJSON ["data"] [i] ["picture"] ["data"] ["url"];
		WWW www = new WWW(photoURL);
		yield return www;
		Texture2D profilePic = Texture2D.whiteTexture;
		if (String.IsNullOrEmpty(www.error)) {
			profilePic = www.texture;
		} else {
			if (!retry) {
				AllImagesToDownload += 1;
				StaticCoroutine.DoCoroutine (loadInvitableFriendImage (i, null, null, true), null);
			}
			Debug.Log(www.error);
		}

		while (true) {
			if (AllFriendsList.Count > i) {
				break;
			}
			yield return new WaitForSeconds (1);
		}
		FriendListToggleScript panel = AllFriendsList[i].GetComponent<FriendListToggleScript>();
		panel.FriendImage.sprite = Sprite.Create(profilePic, new Rect(0, 0, profilePic.width, profilePic.height), new Vector2());
		AllImagesToDownload -= 1; 
	
	}

	static IEnumerator loadAllListGameFriendImage(int i, string path = null, Action<string> onComplete = null, bool retry = false) {
		// With 20 invitable friends, combined position 27 reads JSON entry 7 of the game friends.
		SimpleJSON.JSONNode id = FaceBookStuff.GameFriendsJSON ["data"] [i - FacebookRequestConstants.numOfTotalFriends] ["id"];
		string photoURL = "https://graph.facebook.com/" + (string)id + "/picture?type=square&height=64&width=64";
		WWW www = new WWW(photoURL);
		yield return www;
		Texture2D profilePic = Texture2D.whiteTexture;
		if (String.IsNullOrEmpty(www.error)) {
			profilePic = www.texture;
		} else {
			if (!retry) {
				AllImagesToDownload += 1;
				StaticCoroutine.DoCoroutine (loadAllListGameFriendImage (i, null, null, true), null);
			}
			Debug.Log(www.error);
		}

		while (true) {
			if (AllFriendsList.Count > i) {
				break;
			}
			yield return new WaitForSeconds (1);
		}
		// The combined position holds this game friend's panel because the build puts game friends
		// after all invitable friends.
		FriendListToggleScript panel = AllFriendsList[i].GetComponent<FriendListToggleScript>();
		panel.FriendImage.sprite = Sprite.Create(profilePic, new Rect(0, 0, profilePic.width, profilePic.height), new Vector2());
		AllImagesToDownload -= 1; 

	}
}
