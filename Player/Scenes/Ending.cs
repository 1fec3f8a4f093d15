// The Phase1_End and Phase2 scenes as bare objects (to be laid out).
using UnityEngine;
using static SceneKit;

public static partial class Scenes
{
	static void Phase1_End() { }

	static void Phase2() { }
}
