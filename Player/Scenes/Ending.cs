// The Phase1_End and Phase2 scenes as bare objects: the names their scripts find, the inspector fields they use,
// the components they get and the positions the cut-scene and the drive need.
using System;
using UnityEngine;
using UnityEngine.UI;
using static SceneKit;

public static partial class Scenes
{
	/// <summary>
	/// The cut-scene: the camera flies its checkpoints out along -z towards the ghost and back, while the horde
	/// runs at it along +z; then it turns to the pickup, straight along +z from checkpoint 0, and runs into the
	/// climb trigger.
	/// </summary>
	static void Phase1_End()
	{
		GameObject camera = Obj("Main Camera", null, typeof(Camera)).Tagged("MainCamera").At(0, 2, 0).Sphere(0.5f);
		Phase1End_camera fly = camera.AddComponent<Phase1End_camera>();
		fly.Checkpoints = new[] { Obj("CameraCheckpoint (1)").At(0, 2, -5), Obj("CameraCheckpoint (2)").At(0, 3, -30), Obj("CameraCheckpoint (3)").At(0, 4, -55) };
		fly.GhostZombie = Obj("GhostZombie").At(0, 0, -80);
		for (int i = 0; i < 5; i++)
			Obj("HordeZombie (" + (i + 1) + ")", null, typeof(Animator), typeof(Phase1End_Zombies)).At(-6 + 3 * i, 0, -70);
		Obj("Ak-47", camera, typeof(Animator), typeof(AudioSource)).transform.localPosition = new Vector3(0.3f, -0.3f, 0.6f);

		GameObject pickup = Obj("PickUp", null, typeof(Phase1End_PickUp)).At(0, 0, 20);
		Obj("ClimbCollider", pickup).Tagged("ClimbCollider").Sphere(1.5f, true).transform.localPosition = new Vector3(0, 2, -2);

		GameObject loading = CanvasObj("LoadingCanvas", false);
		Obj("L_FgImage", loading, typeof(Image)).GetComponent<Image>().fillAmount = 0;
		GameObject fade = CanvasObj("FadeOutCanvas", false);
		Obj("FadeOutPanel", fade, typeof(Animator));
	}

	/// <summary>The Phase 2 road: checkpoint n (1-based) on a circle of this radius about the origin, 3 units apart.</summary>
	const float RoadRadius = 100, RoadStep = 3, RoadHeight = 1;

	static Vector3 RoadPoint(float n)
	{
		float a = (n - 1) * RoadStep / RoadRadius;
		return new Vector3(RoadRadius * (float)Math.Sin(a), RoadHeight, -RoadRadius * (float)Math.Cos(a));
	}

	/// <summary>
	/// The drive: the pickup starts a step before "Cube (1)" and follows the 167 checkpoints, all at its height,
	/// to the end collider on the last one. The road's ground is one large sphere whose top is under the wheels
	/// all along the circle.
	/// </summary>
	static void Phase2()
	{
		GoogleAnalyticsV3 analytics = Obj("GAv3", null, typeof(GoogleAnalyticsV3)).GetComponent<GoogleAnalyticsV3>();

		Vector3 start = RoadPoint(0);
		GameObject pickup = Obj("PickUp", null, typeof(Rigidbody)).At(start.x, start.y, start.z).Sphere(1f);
		pickup.transform.rotation = Quaternion.LookRotation(RoadPoint(1) - start);
		pickup.GetComponent<Rigidbody>().mass = 1500;
		pickup.AddComponent<Phase2_Pickup>().abc = analytics;
		Obj("ForZombie", pickup).transform.localPosition = new Vector3(0, 0.5f, 0);
		Obj("Main Camera", pickup, typeof(Camera)).Tagged("MainCamera").transform.localPosition = new Vector3(0, 2, -1);
		WheelCollider AddWheel(string name, float x, float z)
		{
			GameObject w = Obj(name, pickup, typeof(WheelCollider), typeof(Wheel));
			w.transform.localPosition = new Vector3(x, -0.5f, z);
			Obj("Tire", w);
			return w.GetComponent<WheelCollider>();
		}
		SwayBAr sway = pickup.AddComponent<SwayBAr>();
		sway.WheelL = AddWheel("WheelFL", -1, 1.5f);
		sway.WheelR = AddWheel("WheelFR", 1, 1.5f);
		sway.rbody = pickup.GetComponent<Rigidbody>();
		AddWheel("WheelRL", -1, -1.5f);
		AddWheel("WheelRR", 1, -1.5f);
		// Its top 0.1 below y 0, so 0.15 below on the circle: the wheels (centres at 0.5) rest at half travel.
		const float ground = 100000;
		Obj("Ground").At(0, -ground - 0.1f, 0).Sphere(ground);

		for (int n = 1; n <= 167; n++)
		{
			Vector3 p = RoadPoint(n);
			Obj("Cube (" + n + ")").At(p.x, p.y, p.z);
		}
		// The last checkpoint keeps its own rotation: along the road, so the pickup does not swerve at the end.
		Engine.FindAny("Cube (167)").transform.rotation = Quaternion.LookRotation(RoadPoint(168) - RoadPoint(167));
		Vector3 end = RoadPoint(167);
		Obj("Phase2End", null, typeof(Phase2End)).Tagged("Phase2End").At(end.x, end.y, end.z).Sphere(1.5f);

		CanvasObj("Phase2EndCanvas", false, null, typeof(AudioSource));
		GameObject fade = CanvasObj("FadeInCanvas", false);
		Obj("FadeInPanel", fade, typeof(Animator));
		Obj("InstantiateZombies", null, typeof(AudioSource), typeof(InstantiateZombies_Phase2));
		Obj("GraveYard");
	}
}
