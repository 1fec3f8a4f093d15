/*
 * Drives the main menu's Facebook inbox and friend lists against a Graph response file,
 * facebook.json, which each test writes before a relaunch and the game then reads and edits.
 * LoggedIn builds the shared start: five requests, three game friends and 24 invitable friends.
 * Each test then clicks, sends commands or grows the static request lists. It checks the inbox row
 * data, the row texts and pictures, the friend toggles, the download counters, and which requests
 * are left in the file.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class FacebookTests
{
	/// <summary>
	/// Responses keyed by Graph path. Two requests have Gift1Received data and two have
	/// Gift1Requested; the one between them has other data and is expected to get no inbox row.
	/// INVITABLE is replaced by LoggedIn.
	/// </summary>
	const string Graph = @"{
 ""/me/apprequests"": {""data"": [
  {""id"": ""req1"", ""from"": {""id"": ""u1"", ""name"": ""Ann Lee""}, ""data"": ""Gift1Received""},
  {""id"": ""req2"", ""from"": {""id"": ""u2"", ""name"": ""Bob Ray""}, ""data"": ""Gift1Requested""},
  {""id"": ""req3"", ""from"": {""id"": ""u3"", ""name"": ""Cid Moe""}, ""data"": ""Hello there""},
  {""id"": ""req4"", ""from"": {""id"": ""u4"", ""name"": ""Dan Orr""}, ""data"": ""Gift1Received""},
  {""id"": ""req5"", ""from"": {""id"": ""u5"", ""name"": ""Eve Fox""}, ""data"": ""Gift1Requested""}]},
 ""/me/friends"": {""data"": [{""id"": ""u1"", ""name"": ""Ann Lee""}, {""id"": ""u2"", ""name"": ""Bob Ray""}, {""id"": ""u3"", ""name"": ""Cid Moe""}]},
 ""/me/invitable_friends"": {""data"": [INVITABLE]}
}";

	/// <summary>
	/// A second menu visit logged in to a Graph with two gifts, two asks and another request between them, three game
	/// friends and 24 invitable ones; returns what was printed.
	/// </summary>
	static string LoggedIn()
	{
		// A null scene clears prefs and the file without starting the menu, so the file can be
		// written before the game's first read of it.
		Launch.FreshInstall(null);
		// Builds 24 entries, inv0 to inv23, whose picture URLs point at a local port; the
		// friend-list test expects each of these downloads to fail.
		string invitable = string.Join(",", Enumerable.Range(0, 24).Select(i => "{\"id\": \"inv" + i + "\", \"name\": \"Invitable " + i + "\", \"picture\": {\"data\": {\"url\": \"http://localhost:9/" + i + "\"}}}"));
		File.WriteAllText("facebook.json", Graph.Replace("INVITABLE", invitable));
		Launch.Relaunch();
		// Relaunch already ran the first menu visit, so this load is the second; the printed
		// output is returned so a test can check it for exceptions.
		return Launch.Printed("wait 1", "load MainMenu", "wait 1");
	}

	[Fact]
	public void TheInboxHasARowForEachReceivedGiftAndEachAskWithPictures()
	{
		Assert.DoesNotContain("Exception", LoggedIn());
		// One data string per row: a received gift keeps Gift1Received and an ask becomes
		// SendGift1. So five requests give four rows in Graph order, without the other request.
		Assert.Equal(new[] { "Gift1Received", "SendGift1", "Gift1Received", "SendGift1" }, FacebookScreenRequestPanelCreator.InboxPanels_data);
		Assert.Equal("Ann Lee", Launch.Get<Text>("FacebookUserNameText").text);
		// Objects with the suffix 2 belong to the second row, here the first ask from u2.
		Assert.Equal("Bob Ray", Launch.Get<Text>("FacebookUserNameText2").text);
		Assert.Equal("Send Bag of GoldCoins", Launch.Get<Text>("FacebookUserItemText2").text);
		Assert.NotNull(Launch.Get<Image>("FacebookUserImage").sprite);
		Assert.NotNull(Launch.Get<Image>("FacebookUserImage2").sprite);
		// When logged in, the low-resources entry opens the Facebook canvas; MenuTests shows the
		// logged-out case opening the login prompt instead.
		Launch.Run("send ButtonFunctions openFacebook_LowResources");
		Assert.True(Launch.Get<Canvas>("FacebookCanvas").enabled);

		// A request read later gets its own row; the rows made before stay as they are.
		FaceBookStuff.AppRequests_Gift1_Friend_Name.Add("Fay Day");
		// The four request lists are parallel, one entry per request, so all four grow together.
		FaceBookStuff.AppRequests_Gift1_Friend_ID.Add("u6");
		FaceBookStuff.AppRequests_Gift1_Delete_ID.Add("req6");
		FaceBookStuff.AppRequests_Gift1_Data.Add("Gift1Received");
		FacebookScreenRequestPanelCreator.populateList();
		Assert.Equal(new[] { "Gift1Received", "SendGift1", "Gift1Received", "SendGift1", "Gift1Received" }, FacebookScreenRequestPanelCreator.InboxPanels_data);
	}

	[Fact]
	public void AcceptingAGiftCreditsItDeletesTheRequestAndRemovesTheRow()
	{
		LoggedIn();
		// Accepted as the inbox opens, while its pictures still load.
		Assert.DoesNotContain("Exception", Launch.Printed("load MainMenu", "frames 1", "click AcceptButton", "frames 10"));
		// 50 is read from the saved prefs, so the gift's gold was credited and also stored.
		Assert.Equal(50, PlayerPrefs.GetInt("GoldGained"));
		// Only the accepted request, req1, leaves the file; req4, the other gift, stays.
		Assert.DoesNotContain("req1", File.ReadAllText("facebook.json"));
		Assert.Contains("req4", File.ReadAllText("facebook.json"));
		// After the first row goes, the second gift's sender moves into the first row's objects.
		Assert.Equal("Dan Orr", Launch.Get<Text>("FacebookUserNameText").text);
		Assert.Equal(new[] { "SendGift1", "Gift1Received", "SendGift1" }, FacebookScreenRequestPanelCreator.InboxPanels_data);
	}

	[Fact]
	public void SendingARequestedGiftGoesToTheAskerAndRemovesTheAsk()
	{
		LoggedIn();
		// SendButton belongs to the first ask row.
		string printed = Launch.Printed("click SendButton", "frames 1");
		// The ask is answered by sending Gift1Received to the asker u2; the later asker u5 gets
		// nothing.
		Assert.Contains("to u2, data Gift1Received", printed);
		Assert.DoesNotContain("to u5", printed);
		Assert.DoesNotContain("req2", File.ReadAllText("facebook.json"));
		Assert.Contains("req5", File.ReadAllText("facebook.json"));
		Assert.Equal("Eve Fox", Launch.Get<Text>("FacebookUserNameText2").text);
		// Answering an ask credits no gold to the sender.
		Assert.Equal(0, GlobalVariables.GoldGained);
	}

	[Fact]
	public void TheFriendListsLeaveOutFriendsAlreadySentAndUncheckPastTwentyFive()
	{
		LoggedIn();
		// Sending to u2 first gives the lists someone to leave out; the two messages build both
		// lists, and the wait lets the picture loads start.
		Launch.Run("click SendButton", "send FacebookCanvas populateGameFriendsLists", "send FacebookCanvas populateAllFriendsLists", "wait 2");
		// The friend already sent to keeps a null slot in the list instead of being removed.
		Assert.Equal(new[] { "Ann Lee", null, "Cid Moe" }, FacebookScreenSendPanelCreator.GameFriendsList.Select(r => r?.name));
		// 24 invitable plus the two game friends not sent to gives 26 non-null rows.
		Assert.Equal(26, FacebookScreenSendPanelCreator.AllFriendsList.Count(r => r != null));
		Assert.True(Launch.Get<Toggle>("Invitable 23").isOn);
		// The rows after the 24 invitable ones are the game friends in friend order, with u2's
		// slot null.
		GameObject[] gameFriendsInAll = FacebookScreenSendPanelCreator.AllFriendsList.Skip(24).ToArray();
		// The first game friend is the 25th non-null row and stays checked; the third is the 26th,
		// the first past 25, so it starts unchecked.
		Assert.True(gameFriendsInAll[0].GetComponent<Toggle>().isOn);
		Assert.False(gameFriendsInAll[2].GetComponent<Toggle>().isOn);
		Assert.NotNull(Launch.Get<FriendListToggleScript>("Invitable 0").FriendImage.sprite);

		// Offline, each picture fails, is tried once more and then frees its download slot.
		Launch.Run("wait 6");
		// Both counters are private statics read by reflection; zero means every download slot was
		// freed after the failed retry.
		foreach (string count in new[] { "GameImagesToDownload", "AllImagesToDownload" })
			Assert.Equal(0, typeof(FacebookScreenSendPanelCreator).GetField(count, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null));
	}

	[Fact]
	public void TheSearchHidesFriendsWhoseNameLacksIt()
	{
		LoggedIn();
		// With the search text set, the rebuilt game-friends list shows the matching friend and
		// hides the others.
		Launch.Run("send SearchInputField searchTextChanged Bob", "send FacebookCanvas populateGameFriendsLists", "wait 1");
		Assert.True(Launch.Find("Bob Ray").activeSelf);
		Assert.False(Launch.Find("Ann Lee").activeSelf);
	}
}
