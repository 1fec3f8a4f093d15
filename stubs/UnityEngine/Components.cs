// Stand-in for the Unity engine's components: animation (an Animator's played state holds for a fixed clip
// length), audio (plays are counted), cameras, canvases, renderers, text, and plain sphere physics (colliders,
// rigidbodies, raycasts, wheel colliders with a short ground ray).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum AnimatorUpdateMode { Normal, UnscaledTime }

	public struct AnimatorStateInfo
	{
		readonly string state;
		internal AnimatorStateInfo(string state) { this.state = state; }
		public bool IsName(string name) => state == name;
	}

	public partial class Animator : Behaviour
	{
		public static float ClipLength = 1f;
		public AnimatorUpdateMode updateMode;
		public bool applyRootMotion;
		float startedAt;
		/// <summary>The last state played (the Player's show prints it).</summary>
		public string state { get; private set; }
		float Now => updateMode == AnimatorUpdateMode.UnscaledTime ? Time.unscaledTime : Time.time;
		public void Play(string stateName) { state = stateName; startedAt = Now; }
		public void Stop() { startedAt = float.NegativeInfinity; }
		public bool isPlaying => state != null && Now - startedAt < ClipLength;
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo(isPlaying ? state : null);
	}

	public partial class Animation : Behaviour
	{
		public string clip = "Default";
		public string state { get; private set; }
		public void Play() => Play(clip);
		public void Play(string animation) { state = animation; }
		/// <summary>
		/// Stop has an empty body here, so state keeps the last animation played; Unity's
		/// Animation.Stop stops every playing animation.
		/// </summary>
		public void Stop() { }
	}

	public partial class AudioSource : Behaviour
	{
		/// <summary>How many times Play was called (the Player's show prints it).</summary>
		public int plays;
		/// <summary>
		/// Play only adds to the count here, with no clip, sound or isPlaying state; Unity's
		/// AudioSource.Play starts the clip.
		/// </summary>
		public void Play() { plays++; }
	}

	public static class AudioListener
	{
		public static float volume = 1f;
	}

	public partial class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public static Camera main => Engine.Objects.Where(g => g.activeInHierarchy && g.CompareTag("MainCamera"))
			.Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

		public Ray ScreenPointToRay(Vector3 p)
		{
			float h = (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2), aspect = (float)Screen.width / Screen.height;
			var local = new Vector3((p.x / Screen.width * 2 - 1) * h * aspect, (p.y / Screen.height * 2 - 1) * h, 1);
			return new Ray(transform.position, transform.rotation * local);
		}
	}

	public partial class Canvas : Behaviour { }

	public class Material : Object
	{
		public Color color = Color.white;
	}

	public partial class Renderer : Component
	{
		public Material material = new Material();
	}

	public class MeshRenderer : Renderer { }

	public partial class TextMesh : Component
	{
		public string text = "";
	}

	public class Font : Object { }

	public class Texture2D : Object
	{
		public int width, height;
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		public static Texture2D whiteTexture => new Texture2D(4, 4) { name = "white" };
	}

	public class Sprite : Object
	{
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { name = texture.name };
	}

	// ---- physics

	public partial class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public float mass = 1f;
		public bool useGravity = true, isKinematic;
		public void AddForce(Vector3 force) { velocity += force / mass * Time.fixedDeltaTime; }
		/// <summary>The force moves the body; the turn it gives is left out (no angular dynamics).</summary>
		public void AddForceAtPosition(Vector3 force, Vector3 position) => AddForce(force);
	}

	public partial class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Rigidbody attachedRigidbody
		{
			get { for (Transform t = transform; t != null; t = t.parent) { Rigidbody r = t.GetComponent<Rigidbody>(); if (r != null) return r; } return null; }
		}
		internal virtual bool Overlaps(Collider other) => false;
	}

	public partial class SphereCollider : Collider
	{
		public float radius = 0.5f;
		public Vector3 center;
		internal Vector3 World => transform.TransformPoint(center);
		/// <summary>
		/// Only sphere against sphere overlaps, and radius is not scaled by the transform's scale;
		/// Unity scales a sphere collider's radius by the largest axis of the object's scale.
		/// </summary>
		internal override bool Overlaps(Collider other) =>
			other is SphereCollider s && Vector3.Distance(World, s.World) < radius + s.radius;

		internal bool Intersect(Ray ray, out float distance)
		{
			Vector3 oc = ray.origin - World;
			float b = Vector3.Dot(oc, ray.direction), c = oc.sqrMagnitude - radius * radius, disc = b * b - c;
			distance = -b - (float)Math.Sqrt(Math.Max(disc, 0));
			if (distance < 0) distance = 0;
			// A ray that starts inside the sphere counts as a hit at distance 0 here; Unity's
			// Physics.Raycast does not report colliders the ray starts inside.
			return disc >= 0 && -b + Math.Sqrt(Math.Max(disc, 0)) >= 0;
		}
	}

	public struct WheelHit
	{
		public Vector3 point;
	}

	public partial class WheelCollider : Collider
	{
		public float radius = 0.5f, suspensionDistance = 0.3f, motorTorque, steerAngle;
		/// <summary>A short ray down from the wheel's centre, radius plus suspension long.</summary>
		public bool GetGroundHit(out WheelHit hit)
		{
			hit = default;
			Ray down = new Ray(transform.position, -transform.up);
			if (!Engine.Raycast(down, out RaycastHit r, radius + suspensionDistance, ~0)) return false;
			hit = new WheelHit { point = r.point };
			return true;
		}
	}

	public struct ContactPoint
	{
		public Collider otherCollider;
	}

	public class Collision
	{
		public Collider collider;
		public ContactPoint[] contacts;
		internal Collision(Collider other)
		{
			collider = other;
			contacts = new[] { new ContactPoint { otherCollider = other } };
		}
		public Rigidbody rigidbody => collider.attachedRigidbody;
		public GameObject gameObject => rigidbody != null ? rigidbody.gameObject : collider.gameObject;
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public Collider collider;
		public Transform transform => collider.attachedRigidbody != null ? collider.attachedRigidbody.transform : collider.transform;
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask) => Engine.Raycast(ray, out hit, maxDistance, layerMask);
		public static void IgnoreCollision(Collider a, Collider b, bool ignore = true)
		{
			if (ignore) Engine.ignored.Add((a, b)); else { Engine.ignored.Remove((a, b)); Engine.ignored.Remove((b, a)); }
		}
	}
}
