using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class EndingTests
{
	static void RunUntil(System.Func<bool> done, float seconds)
	{
		for (int f = 0; f < seconds * 60 && !done(); f++) Launch.Run("frames 1");
		Assert.True(done());
	}

	static bool Shown(string canvas) => Launch.Find(canvas)?.GetComponent<Canvas>().enabled == true;

	/// <summary>The cut-scene from where it was entered to Phase2, with Phase 2 unlocked and saved.</summary>
	static void CutSceneToPhase2()
	{
		Assert.Equal("Phase1_End", Engine.ActiveScene);
		// The horde runs while the camera is still out; the pickup shows once it is back.
		RunUntil(() => Launch.Get<Animator>("HordeZombie (3)").state == "Run", 4);
		Assert.False(Launch.Find("PickUp").activeSelf);
		Assert.Equal(2, PlayerPrefs.GetInt("PhasesUnlocked"));
		RunUntil(() => Shown("FadeOutCanvas"), 9);
		Assert.Equal("AK47_Run", Launch.Get<Animator>("Ak-47").state);
		Assert.Equal(1, Launch.Get<AudioSource>("Ak-47").plays);
		Launch.Run("frames 1");
		Assert.Null(Launch.Find("HordeZombie (3)"));
		RunUntil(() => Engine.ActiveScene == "Phase2", 3);
	}

	[Fact]
	public void E1_ThePhase2ButtonAndPhase1sFifthGhostBothPlayTheCutSceneIntoPhase2()
	{
		Launch.FreshInstall();
		Launch.Run("wait 1", "send ButtonFunctions PlayPhase2", "wait 2");
		CutSceneToPhase2();

		// Phase 1's last ghost kill leaves the game paused as it loads the cut-scene.
		Launch.FreshInstall("Phase1");
		Launch.Run("frames 2");
		GlobalVariables.GhostZombiesArrived = 1;
		GlobalVariables.GhostZombieskilled = 4;
		var ghost = Object.Instantiate((GameObject)Resources.Load("GhostZombie"), new Vector3(0, 0, 20), Quaternion.identity);
		Launch.Run("frames 1");
		ghost.SendMessage("ApplyDammage", 1000f);
		RunUntil(() => Engine.ActiveScene == "Phase1_End", 3);
		Assert.True(GlobalVariables.GamePause);
		CutSceneToPhase2();
	}

	[Fact]
	public void TheCameraFliesItsCheckpointsOutInOrderAndBackInReverse()
	{
		Launch.FreshInstall("Phase1_End");
		GameObject[] checkpoints = Launch.Get<Phase1End_camera>("Main Camera").Checkpoints;
		Transform camera = Launch.Find("Main Camera").transform;
		var visited = new List<int>();
		Launch.Run("frames 1");
		RunUntil(() =>
		{
			int nearest = Enumerable.Range(0, 3).OrderBy(i => Vector3.Distance(camera.position, checkpoints[i].transform.position)).First();
			if (visited.Count == 0 || visited.Last() != nearest) visited.Add(nearest);
			return Launch.Find("PickUp").activeSelf;
		}, 8);
		Assert.Equal(new[] { 0, 1, 2, 1, 0 }, visited);
		Assert.True(Vector3.Distance(camera.position, checkpoints[0].transform.position) < 3);

		// A pickup off to one side: the camera turns to it and runs straight at it, into its climb trigger.
		Transform pickup = Launch.Find("PickUp").transform;
		pickup.position = new Vector3(20, 0, 15);
		RunUntil(() => Phase1End_camera.moveTowardsPickup, 5);
		Vector3 start = camera.position;
		Launch.Run("wait 1");
		Vector3 run = camera.position - start, aim = pickup.position - start;
		Assert.True(Vector3.Dot(new Vector3(run.x, 0, run.z).normalized, new Vector3(aim.x, 0, aim.z).normalized) > 0.99f);
		RunUntil(() => Shown("FadeOutCanvas"), 6);
	}

	[Fact]
	public void E2_ThePickupDrivesTheCheckpointsInOrderToTheEndAndBackToTheMenu()
	{
		Launch.FreshInstall("Phase2");
		Transform pickup = Launch.Find("PickUp").transform;
		int passed = 0;
		RunUntil(() =>
		{
			// The next checkpoint comes within 2 units only after the one before it.
			for (int n = passed + 1; n <= 167; n++)
				if (Vector3.Distance(pickup.position, Launch.Find("Cube (" + n + ")").transform.position) < 2)
				{
					Assert.Equal(passed + 1, n);
					passed = n;
				}
			return Shown("Phase2EndCanvas");
		}, 110);
		Assert.Equal(166, passed); // the end collider stops it before the last one
		Assert.True(GlobalVariables.GamePause);
		Assert.Equal(1, Launch.Get<AudioSource>("Phase2EndCanvas").plays);
		// Those left 25 units behind went and more than MaxZombies came in all; those still on the field chased it.
		Assert.Contains(GlobalVariables.InstantiatedZombiesOnField, z => z == null);
		Assert.True(GlobalVariables.InstantiatedZombiesOnField.Count > Launch.Get<InstantiateZombies_Phase2>("InstantiateZombies").MaxZombies);
		GameObject[] zombies = GlobalVariables.InstantiatedZombiesOnField.Where(z => z != null).ToArray();
		Assert.NotEmpty(zombies);
		Assert.All(zombies, z => Assert.True(Vector3.Distance(z.transform.position, pickup.position) < 25));
		Launch.Run("wait 2.9");
		Assert.Equal("Phase2", Engine.ActiveScene);
		Launch.Run("wait 0.2");
		Assert.Equal("MainMenu", Engine.ActiveScene);
	}

	[Fact]
	public void ACheckpointHigherThanThePickupIsPassedToo()
	{
		Launch.FreshInstall("Phase2");
		Launch.Find("Cube (2)").transform.position += new Vector3(0, 3, 0);
		Transform pickup = Launch.Find("PickUp").transform, next = Launch.Find("Cube (4)").transform;
		RunUntil(() => Vector3.Distance(pickup.position, next.position) < 2, 4);
	}

	[Fact]
	public void AZombie25UnitsBehindThePickupGoesAndOne24BehindStays()
	{
		Launch.FreshInstall("Phase2");
		Launch.Run("frames 2");
		Transform pickup = Launch.Find("PickUp").transform;
		GameObject At(float d) => Object.Instantiate((GameObject)Resources.Load("Zombie1"), pickup.position - pickup.forward * d, Quaternion.identity);
		// Behind it: the pickup's next step (1/12 unit) takes both a little further.
		GameObject near = At(24), far = At(25);
		InstantiateZombies_Phase2.ZombiesInstantiated = 2;
		Launch.Run("frames 1");
		Assert.True(near != null);
		Assert.True(far == null);
		Assert.Equal(1, InstantiateZombies_Phase2.ZombiesInstantiated);
	}

	[Fact]
	public void E3_WheelsDriveAndSteerAndTheSwayBarPushesUpOnTheOnlyGroundedWheel()
	{
		Launch.FreshInstall("Phase2");
		Launch.Run("frames 1", "send WheelFL Move 300", "send WheelFL Turn 25");
		Assert.Equal(300, Launch.Get<WheelCollider>("WheelFL").motorTorque);
		Assert.Equal(25, Launch.Get<WheelCollider>("WheelFL").steerAngle);
		Assert.Equal(25, Launch.Find("WheelFL").transform.Find("Tire").localEulerAngles.x, 3);

		Rigidbody body = Launch.Get<Rigidbody>("PickUp");
		float Push()
		{
			float before = body.velocity.y;
			Launch.Run("frames 1");
			return body.velocity.y - before;
		}
		// Both wheels on the road, one pressed further: equal and opposite forces, the body's velocity stays.
		Launch.Find("WheelFL").transform.localPosition += new Vector3(0, -0.1f, 0);
		Assert.Equal(0, Push(), 5);
		// One wheel off the road (its travel 1): the other, at about half travel, pushes the body up by
		// (1 - travel) * AntiRoll, whichever side it is.
		foreach (string lifted in new[] { "WheelFR", "WheelFL" })
		{
			Launch.Find("WheelFL").transform.localPosition = new Vector3(-1, -0.5f, 1.5f);
			Launch.Find(lifted).transform.localPosition += new Vector3(0, 1, 0);
			Assert.InRange(Push(), 0.4f * 5000 / 1500 / 60, 0.6f * 5000 / 1500 / 60);
			Launch.Find(lifted).transform.localPosition -= new Vector3(0, 1, 0);
		}
	}
}
