// The prefabs the scripts load with Resources.Load, registered by name as bare objects.
using UnityEngine;
using UnityEngine.UI;
using static SceneKit;

public static partial class Scenes
{
	static void RegisterPrefabs()
	{
		// The zombies of Phase 1 and Phase 2, on layer 8 where the shots look for them.
		for (int i = 1; i <= 8; i++)
		{
			string name = i < 8 ? "Zombie" + i : "GhostZombie";
			Engine.RegisterPrefab(name, () => Obj(name, null, typeof(Animator), typeof(Rigidbody), typeof(Zombie)).Tagged(name).Layer(8).Sphere(1f));
		}
		Engine.RegisterPrefab("allfont", () => new Font { name = "allfont" });
		Engine.RegisterPrefab("RequestPanel", () =>
		{
			GameObject g = Obj("RequestPanel");
			RequestPanelScript r = g.AddComponent<RequestPanelScript>();
			r.RequestPanel = g;
			r.FacebookUserImage = Obj("FacebookUserImage", g, typeof(Image)).GetComponent<Image>();
			r.FacebookUserNameText = TextObj("FacebookUserNameText", g);
			r.FacebookUserItemText = TextObj("FacebookUserItemText", g);
			GameObject accept = Obj("AcceptButton", g, typeof(Button), typeof(Image));
			r.AcceptButton = accept.GetComponent<Button>();
			r.AcceptButtonImage = accept.GetComponent<Image>();
			r.AcceptButtonText = TextObj("AcceptButtonText", accept);
			return g;
		});
		Engine.RegisterPrefab("SendRequestedItemPanel", () =>
		{
			GameObject g = Obj("SendRequestedItemPanel");
			SendRequestedItemScript r = g.AddComponent<SendRequestedItemScript>();
			r.SendRequestedItemPanel = g;
			r.FacebookUserImage2 = Obj("FacebookUserImage2", g, typeof(Image)).GetComponent<Image>();
			r.FacebookUserNameText2 = TextObj("FacebookUserNameText2", g);
			r.FacebookUserItemText2 = TextObj("FacebookUserItemText2", g);
			GameObject send = Obj("SendButton", g, typeof(Button), typeof(Image));
			r.SendButton = send.GetComponent<Button>();
			r.SendButtonImage = send.GetComponent<Image>();
			r.SendButtonText = TextObj("SendButtonText", send);
			return g;
		});
		Engine.RegisterPrefab("FriendListToggle", () =>
		{
			GameObject g = Obj("FriendListToggle", null, typeof(Toggle));
			FriendListToggleScript r = g.AddComponent<FriendListToggleScript>();
			r.EnableToggle = g.GetComponent<Toggle>();
			r.FriendImage = Obj("FriendImage", g, typeof(Image)).GetComponent<Image>();
			r.Background = Obj("Background", g, typeof(Image)).GetComponent<Image>();
			r.Checkmark = Obj("Checkmark", g, typeof(Image)).GetComponent<Image>();
			r.FriendNameText = TextObj("FriendNameText", g);
			return g;
		});
	}
}
