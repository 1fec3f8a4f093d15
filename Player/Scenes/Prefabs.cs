// The prefabs the scripts load with Resources.Load, registered by name as bare objects.
using UnityEngine;
using UnityEngine.UI;
using static SceneKit;

public static partial class Scenes
{
	/// <summary>An inbox row: the friend's picture, name and item texts, and its button with image and text.</summary>
	static (GameObject, Image, Text, Text, Button, Image, Text) InboxRow(string name, string buttonName, string suffix)
	{
		// Builds the row root, then a button child with Button and Image, then the picture and the
		// two texts named with the suffix, and finally the button's text under the button. The
		// tuple order must match the deconstruction in both prefabs: with
		// ("SendRequestedItemPanel", "SendButton", "2") it yields FacebookUserImage2,
		// FacebookUserNameText2, FacebookUserItemText2 and SendButtonText.
		GameObject g = Obj(name);
		GameObject button = Obj(buttonName, g, typeof(Button), typeof(Image));
		return (g, Obj("FacebookUserImage" + suffix, g, typeof(Image)).GetComponent<Image>(), TextObj("FacebookUserNameText" + suffix, g),
			TextObj("FacebookUserItemText" + suffix, g), button.GetComponent<Button>(), button.GetComponent<Image>(), TextObj(buttonName + "Text", button));
	}

	static void RegisterPrefabs()
	{
		// The zombies of Phase 1 and Phase 2, on layer 8 where the shots look for them.
		for (int i = 1; i <= 8; i++)
		{
			// i from 1 to 7 gives Zombie1 to Zombie7, and 8 gives GhostZombie. name is declared
			// inside the loop, so each factory lambda captures its own copy; one variable outside
			// the loop would leave all eight using the last name.
			string name = i < 8 ? "Zombie" + i : "GhostZombie";
			Engine.RegisterPrefab(name, () => Obj(name, null, typeof(Animator), typeof(Rigidbody), typeof(Zombie)).Tagged(name).Layer(8).Sphere(1f));
		}
		// The font is made directly rather than through Obj; only its name is set.
		Engine.RegisterPrefab("allfont", () => new Font { name = "allfont" });
		Engine.RegisterPrefab("RequestPanel", () =>
		{
			var (g, image, name, item, button, buttonImage, buttonText) = InboxRow("RequestPanel", "AcceptButton", "");
			// The script is added after InboxRow has built every child, so all seven references
			// exist before they are assigned.
			RequestPanelScript r = g.AddComponent<RequestPanelScript>();
			(r.RequestPanel, r.FacebookUserImage, r.FacebookUserNameText, r.FacebookUserItemText) = (g, image, name, item);
			(r.AcceptButton, r.AcceptButtonImage, r.AcceptButtonText) = (button, buttonImage, buttonText);
			return g;
		});
		Engine.RegisterPrefab("SendRequestedItemPanel", () =>
		{
			var (g, image, name, item, button, buttonImage, buttonText) = InboxRow("SendRequestedItemPanel", "SendButton", "2");
			SendRequestedItemScript r = g.AddComponent<SendRequestedItemScript>();
			(r.SendRequestedItemPanel, r.FacebookUserImage2, r.FacebookUserNameText2, r.FacebookUserItemText2) = (g, image, name, item);
			(r.SendButton, r.SendButtonImage, r.SendButtonText) = (button, buttonImage, buttonText);
			return g;
		});
		Engine.RegisterPrefab("FriendListToggle", () =>
		{
			GameObject g = Obj("FriendListToggle", null, typeof(Toggle));
			FriendListToggleScript r = g.AddComponent<FriendListToggleScript>();
			// EnableToggle is the row's own Toggle on the root; the four other references are
			// children made here.
			r.EnableToggle = g.GetComponent<Toggle>();
			r.FriendImage = Obj("FriendImage", g, typeof(Image)).GetComponent<Image>();
			r.Background = Obj("Background", g, typeof(Image)).GetComponent<Image>();
			r.Checkmark = Obj("Checkmark", g, typeof(Image)).GetComponent<Image>();
			r.FriendNameText = TextObj("FriendNameText", g);
			return g;
		});
	}
}
