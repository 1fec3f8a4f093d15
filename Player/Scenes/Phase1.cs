// The Phase1 scene as bare objects (to be laid out).
using UnityEngine;
using static SceneKit;

public static partial class Scenes
{
	static void Phase1() { }

	static void Phase1Prefabs() { }
}
