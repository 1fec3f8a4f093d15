// Helpers the Player's scene builders use to lay out bare objects: no art, only names, tags, layers, positions and
// the components the scripts get.
using System;
using UnityEngine;

public static class SceneKit
{
	public static GameObject Obj(string name, GameObject parent = null, params Type[] components)
	{
		var g = new GameObject(name, components);
		if (parent != null) g.transform.SetParent(parent.transform, false);
		return g;
	}

	/// <summary>A canvas object, shown or hidden through its Canvas component.</summary>
	public static GameObject CanvasObj(string name, bool enabled, GameObject parent = null, params Type[] components)
	{
		GameObject g = Obj(name, parent, components);
		g.AddComponent<Canvas>().enabled = enabled;
		return g;
	}

	public static T Get<T>(this GameObject g) where T : Component => g.GetComponent<T>() ?? g.AddComponent<T>();

	public static GameObject At(this GameObject g, float x, float y, float z) { g.transform.position = new Vector3(x, y, z); return g; }
	public static GameObject Tagged(this GameObject g, string tag) { g.tag = tag; return g; }
	public static GameObject Layer(this GameObject g, int layer) { g.layer = layer; return g; }
	public static GameObject Inactive(this GameObject g) { g.SetActive(false); return g; }
	public static GameObject Sphere(this GameObject g, float radius, bool trigger = false)
	{
		SphereCollider c = g.AddComponent<SphereCollider>();
		c.radius = radius;
		c.isTrigger = trigger;
		return g;
	}
}
