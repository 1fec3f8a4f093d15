// Stand-in for the Unity engine's object model: Object, GameObject, Component, Behaviour, MonoBehaviour and
// Transform, with the behaviours the scripts rely on (destroyed objects equal null, Find sees only active
// objects, SendMessage reaches private methods). The frame loop lives in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Imitates Unity's object model: GameObjects own a Transform and components, destroyed objects
	/// compare equal to null, and lookups, messages and coroutines go through Engine.
	/// </summary>
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	[AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute { public RequireComponent(Type type) { } }

	public partial class Object
	{
		string objectName = "";
		internal bool destroyed;
		public virtual string name { get => objectName; set => objectName = value; }

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => o is Object other ? this == other : o == null && destroyed;
		public override int GetHashCode() => base.GetHashCode();
		/// <summary>
		/// Gives only the name, where Unity's ToString appends the type in brackets.
		/// </summary>
		public override string ToString() => name;

		public static void Destroy(Object obj) => Engine.Destroy(obj, 0);
		public static void Destroy(Object obj, float t) => Engine.Destroy(obj, t);
		public static T Instantiate<T>(T original) where T : Object => (T)Engine.Instantiate(original);
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			T copy = Instantiate(original);
			Transform t = copy is GameObject g ? g.transform : (copy as Component).transform;
			t.position = position;
			t.rotation = rotation;
			return copy;
		}
		internal Object ShallowCopy() => (Object)MemberwiseClone();
	}

	public sealed partial class GameObject : Object
	{
		/// <summary>
		/// Any string is taken as a tag here, while Unity throws when a tag not defined in the
		/// project is set.
		/// </summary>
		public string tag = "Untagged";
		public int layer;
		internal bool active = true;
		internal List<Component> components = new List<Component>();
		public Transform transform { get; internal set; }

		public GameObject(string name, params Type[] types)
		{
			this.name = name;
			transform = new Transform();
			Attach(transform);
			Engine.Register(this);
			foreach (Type t in types) AddComponent(t);
		}

		public bool activeSelf => active;
		public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			if (active == value) return;
			List<GameObject> before = transform.Subtree().Where(g => g.activeInHierarchy).ToList();
			active = value;
			Engine.ActiveChanged(this, before);
		}

		internal void Attach(Component c) { c.go = this; components.Add(c); }

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			Attach(c);
			Engine.ComponentAdded(c);
			return c;
		}
		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public T GetComponent<T>() => components.Where(c => !c.destroyed).OfType<T>().FirstOrDefault();
		public Component GetComponent(Type t) => components.FirstOrDefault(c => !c.destroyed && t.IsInstanceOfType(c));
		public T[] GetComponents<T>() => components.Where(c => !c.destroyed).OfType<T>().ToArray();
		public bool CompareTag(string t) => tag == t;

		/// <summary>
		/// A name containing '/' is compared whole, unlike Unity, which follows it as a path
		/// through the hierarchy.
		/// </summary>
		public static GameObject Find(string name) => Engine.Objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

		public void SendMessage(string methodName, object value) => SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (MonoBehaviour b in GetComponents<MonoBehaviour>())
				received |= Engine.Call(b, methodName, value, true);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver on " + name);
		}
	}

	public partial class Component : Object
	{
		internal GameObject go;
		public GameObject gameObject => go;
		public Transform transform => go.transform;
		public override string name { get => go.name; set => go.name = value; }
		public bool CompareTag(string t) => go.tag == t;
		public T GetComponent<T>() => go.GetComponent<T>();
		public T[] GetComponents<T>() => go.GetComponents<T>();
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) => go.SendMessage(methodName, value, options);
	}

	public partial class Behaviour : Component
	{
		/// <summary>
		/// Setting enabled only stores the flag, while Unity also calls OnEnable or OnDisable when
		/// it changes on an active object.
		/// </summary>
		public bool enabled { get; set; } = true;
	}

	public partial class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
		public Coroutine StartCoroutine(string methodName) => Engine.StartCoroutine(this, (IEnumerator)Engine.Invoke(this, methodName, null));
		public void StopCoroutine(Coroutine routine) { if (routine != null) routine.Stop(); }
		public void Invoke(string methodName, float time) => Engine.Schedule(this, methodName, time);
		public static void print(object message) => Debug.Log(message);
	}

	public partial class Transform : Component
	{
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		Quaternion rotationLocal = Quaternion.identity;
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;

		public Quaternion localRotation { get => rotationLocal; set => rotationLocal = value.Normalized(); }

		public Transform parent { get => parentTransform; set => SetParent(value, true); }

		public void SetParent(Transform newParent, bool worldPositionStays)
		{
			Vector3 p = position;
			Quaternion r = rotation;
			parentTransform?.children.Remove(this);
			parentTransform = newParent;
			newParent?.children.Add(this);
			// Only world position and rotation are kept; localScale is left as it was, where Unity
			// also adjusts it to keep the world scale.
			if (worldPositionStays) { position = p; rotation = r; }
		}

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 local = localPosition + localRotation * Vector3.Scale(localScale, p);
			return parentTransform == null ? local : parentTransform.TransformPoint(local);
		}
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 q = parentTransform == null ? p : parentTransform.InverseTransformPoint(p);
			Vector3 v = Quaternion.Inverse(localRotation) * (q - localPosition);
			return new Vector3(v.x / localScale.x, v.y / localScale.y, v.z / localScale.z);
		}

		public Vector3 position
		{
			get => parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition);
			set => localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value);
		}
		public Quaternion rotation
		{
			get => parentTransform == null ? rotationLocal : parentTransform.rotation * rotationLocal;
			set => localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value.Normalized();
		}
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
		public Vector3 forward => rotation * Vector3.forward;
		public Vector3 up => rotation * Vector3.up;
		public Vector3 right => rotation * Vector3.right;

		public void LookAt(Vector3 worldPosition)
		{
			Vector3 d = worldPosition - position;
			if (d.sqrMagnitude > 1e-10f) rotation = Quaternion.LookRotation(d, Vector3.up);
		}
		public void Rotate(float x, float y, float z) => localRotation = localRotation * Quaternion.Euler(x, y, z);
		public void Translate(Vector3 translation) => position += rotation * translation;

		/// <summary>
		/// Only direct children are matched, by exact name; Unity's Transform.Find also takes a
		/// '/'-separated path into deeper children.
		/// </summary>
		public Transform Find(string n) => children.FirstOrDefault(c => c.name == n);
		public Transform FindChild(string n) => Find(n);

		internal IEnumerable<GameObject> Subtree()
		{
			yield return go;
			foreach (Transform c in children.ToList())
				foreach (GameObject g in c.Subtree()) yield return g;
		}
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal object waitFor;
		internal float waitUntil;
		internal int waitFrame;
		internal bool done;
		internal void Stop() { done = true; }
	}
}
