// Stand-in for the Unity engine's player loop: scenes built by registered builders, prefabs, the lifecycle
// (Awake, Start, FixedUpdate, Update, coroutines, Invoke, Destroy), a plain sphere physics step and scene loads.
// The host program (Player) registers the scenes and prefabs and runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FrameTime = 1f / 60f;
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<string, Func<Object>> prefabBuilders = new Dictionary<string, Func<Object>>();
		static readonly Dictionary<string, Object> prefabs = new Dictionary<string, Object>();
		internal static readonly List<GameObject> Objects = new List<GameObject>();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<(MonoBehaviour owner, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
		static readonly List<(Object obj, float due)> destroys = new List<(Object, float)>();
		static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		internal static readonly HashSet<(Collider, Collider)> ignored = new HashSet<(Collider, Collider)>();
		internal static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
		static bool building, prefabMode;
		static string pendingScene;

		public static string ActiveScene { get; private set; }
		public static int FrameCount { get; private set; }

		public static void RegisterScene(string name, Action builder) => scenes[name] = builder;
		public static void RegisterPrefab(string path, Func<Object> builder) => prefabBuilders[path] = builder;

		/// <summary>A path is looked up whole, then by its last part (the host registers prefabs by their names).</summary>
		internal static Object LoadPrefab(string path)
		{
			if (!prefabBuilders.ContainsKey(path)) path = path.Substring(path.LastIndexOf('/') + 1);
			if (!prefabs.TryGetValue(path, out Object o) && prefabBuilders.TryGetValue(path, out Func<Object> build))
			{
				prefabMode = true;
				try { prefabs[path] = o = build(); } finally { prefabMode = false; }
			}
			return o;
		}

		/// <summary>Every object of the scene, active or not, with that name (the Player's show looks with it).</summary>
		public static GameObject FindAny(string name) => Objects.FirstOrDefault(g => g.name == name && !g.destroyed);

		internal static void Register(GameObject g) { if (!prefabMode) Objects.Add(g); }

		internal static void ComponentAdded(Component c)
		{
			if (c is MonoBehaviour b && Objects.Contains(c.gameObject))
			{
				behaviours.Add(b);
				if (!building && c.gameObject.activeInHierarchy) Awake(b);
			}
		}

		static void Awake(MonoBehaviour b)
		{
			if (b.awoken) return;
			b.awoken = true;
			Call(b, "Awake", null, false);
			if (b.enabled) Call(b, "OnEnable", null, false);
		}

		internal static void ActiveChanged(GameObject g, List<GameObject> before)
		{
			if (building || prefabMode) return;
			List<GameObject> after = g.transform.Subtree().Where(o => o.activeInHierarchy).ToList();
			List<GameObject> shown = after.Except(before).ToList();
			foreach (GameObject o in shown)
				foreach (MonoBehaviour b in o.GetComponents<MonoBehaviour>()) Awake(b);
			Visible(shown);
			foreach (GameObject o in before.Except(after))
			{
				coroutines.RemoveAll(c => c.owner.gameObject == o);
				if (o.GetComponent<Renderer>() != null) SendToAll(o, "OnBecameInvisible", null);
			}
		}

		static void SendToAll(GameObject g, string message, object arg)
		{
			foreach (MonoBehaviour b in g.GetComponents<MonoBehaviour>()) Call(b, message, arg, false);
		}

		// ---- reflection calls (Unity messages are private)

		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		static MethodInfo Find(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out MethodInfo m)) return m;
			for (Type t = type; t != null && m == null; t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(x => x.Name == name && x.GetParameters().Length <= 1).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
			return methods[(type, name)] = m;
		}

		/// <summary>Calls a method by name; a returned IEnumerator runs as a coroutine. Exceptions are printed.</summary>
		internal static bool Call(MonoBehaviour b, string name, object arg, bool startCoroutine)
		{
			MethodInfo m = Find(b.GetType(), name);
			if (m == null) return false;
			try
			{
				ParameterInfo[] ps = m.GetParameters();
				object[] args = ps.Length == 0 ? null : new[] { Convert(arg, ps[0]) };
				object result = m.Invoke(b, args);
				if (result is IEnumerator e) StartCoroutine(b, e);
			}
			catch (TargetInvocationException ex) { Report(ex.InnerException); }
			catch (Exception ex) { Report(ex); }
			return true;
		}

		static object Convert(object arg, ParameterInfo p)
		{
			if (arg == null) return p.HasDefaultValue ? p.DefaultValue : null;
			if (p.ParameterType.IsInstanceOfType(arg)) return arg;
			return System.Convert.ChangeType(arg, p.ParameterType, System.Globalization.CultureInfo.InvariantCulture);
		}

		internal static object Invoke(MonoBehaviour b, string name, object arg)
		{
			MethodInfo m = Find(b.GetType(), name);
			return m?.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg });
		}

		static void Report(Exception ex) => Console.WriteLine(ex.GetType().Name + ": " + ex.Message + "\n" + ex.StackTrace?.Split('\n').FirstOrDefault()?.Trim());

		// ---- scenes

		static void Clear()
		{
			// Objects of the old scene are only flagged destroyed: no OnDisable or OnDestroy is
			// sent, whereas Unity sends both when a scene is unloaded.
			foreach (GameObject g in Objects) { g.destroyed = true; foreach (Component c in g.components) c.destroyed = true; }
			Objects.Clear(); behaviours.Clear(); coroutines.Clear(); invokes.Clear(); destroys.Clear(); touching.Clear(); ignored.Clear(); loads.Clear();
			pendingScene = null;
		}

		public static void LoadScene(string name)
		{
			if (!scenes.TryGetValue(name, out Action build)) throw new ArgumentException("Scene '" + name + "' couldn't be loaded: it is not registered");
			Clear();
			ActiveScene = name;
			building = true;
			try { build(); } finally { building = false; }
			foreach (MonoBehaviour b in behaviours.ToList())
				if (!b.destroyed && b.gameObject.activeInHierarchy) Awake(b);
			Visible(Objects.ToList());
		}

		/// <summary>Renderers of objects that become active, start out active or come in a new copy become visible.</summary>
		static void Visible(IEnumerable<GameObject> objects)
		{
			foreach (GameObject g in objects.Where(o => o.activeInHierarchy && o.GetComponent<Renderer>() != null).ToList())
				SendToAll(g, "OnBecameVisible", null);
		}

		internal static void RequestScene(string name)
		{
			if (!scenes.ContainsKey(name)) { Debug.LogError("Scene '" + name + "' couldn't be loaded"); return; }
			pendingScene = name;
		}

		/// <summary>Clears the engine for a fresh start (tests): scene, time, input.</summary>
		public static void Reset()
		{
			Clear();
			ActiveScene = null;
			prefabs.Clear();
			Time.Reset();
			Input.Reset();
			AudioListener.volume = 1;
			FrameCount = 0;
		}

		// ---- objects

		internal static Object Instantiate(Object original)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			if (original is Component comp) return ((GameObject)Instantiate(comp.gameObject)).GetComponent(comp.GetType());
			GameObject source = (GameObject)original;
			var map = new Dictionary<Object, Object>();
			GameObject copy = Clone(source, null, map);
			foreach (GameObject g in copy.transform.Subtree())
				foreach (Component c in g.components)
					foreach (FieldInfo f in Fields(c.GetType(), typeof(Object)))
						if (f.GetValue(c) is Object o && map.TryGetValue(o, out Object mapped)) f.SetValue(c, mapped);
			copy.name = source.name + "(Clone)";
			foreach (GameObject g in copy.transform.Subtree().Where(x => x.activeInHierarchy).ToList())
				foreach (MonoBehaviour b in g.GetComponents<MonoBehaviour>()) Awake(b);
			Visible(copy.transform.Subtree());
			return copy;
		}

		static IEnumerable<FieldInfo> Fields(Type t, Type fieldType)
		{
			for (; t != null && t != typeof(Object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (fieldType.IsAssignableFrom(f.FieldType)) yield return f;
		}

		static GameObject Clone(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			var g = new GameObject(source.name) { tag = source.tag, layer = source.layer, active = source.active };
			map[source] = g;
			Transform t = g.transform, st = source.transform;
			map[st] = t;
			t.localPosition = st.localPosition; t.localRotation = st.localRotation; t.localScale = st.localScale;
			if (parent != null) t.SetParent(parent, false);
			foreach (Component c in source.components.Where(c => !(c is Transform)))
			{
				Component copy = (Component)c.ShallowCopy();
				if (copy is MonoBehaviour mb) { mb.awoken = false; mb.started = false; }
				if (copy is Renderer r) r.material = new Material { color = ((Renderer)c).material.color };
				if (copy is AudioSource a) a.plays = 0;
				// Listeners added at run time are not the prefab's: each copy's events start empty, as in Unity.
				foreach (FieldInfo f in Fields(copy.GetType(), typeof(Events.UnityEventBase))) f.SetValue(copy, Activator.CreateInstance(f.FieldType));
				map[c] = copy;
				g.Attach(copy);
				Track(copy);
			}
			foreach (Transform child in st.children) Clone(child.gameObject, t, map);
			return g;
		}

		/// <summary>A copy's behaviour joins the scene; it wakes once the whole copy is built.</summary>
		static void Track(Component c) { if (c is MonoBehaviour b && Objects.Contains(c.gameObject)) behaviours.Add(b); }

		internal static void Destroy(Object obj, float t)
		{
			if (obj != null) destroys.Add((obj, Time.time + t));
		}

		static void DestroyNow(Object obj)
		{
			if (obj == null) return;
			if (obj is GameObject g)
			{
				List<GameObject> all = g.transform.Subtree().ToList();
				g.transform.parent?.children.Remove(g.transform);
				foreach (GameObject o in all)
				{
					o.destroyed = true;
					foreach (Component c in o.components) c.destroyed = true;
					Objects.Remove(o);
				}
			}
			else if (obj is Component c)
			{
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
			else obj.destroyed = true;
			// Destroyed behaviours are dropped without any message; Unity calls OnDisable and
			// OnDestroy on a destroyed MonoBehaviour.
			behaviours.RemoveAll(b => b.destroyed);
			coroutines.RemoveAll(co => co.owner.destroyed);
		}

		// ---- coroutines and Invoke

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var co = new Coroutine { owner = owner, routine = routine };
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				co.done = true;
				return co;
			}
			coroutines.Add(co);
			Step(co);
			return co;
		}

		static void Step(Coroutine co)
		{
			bool more;
			try { more = co.routine.MoveNext(); }
			catch (Exception ex) { Report(ex); more = false; }
			if (!more) { co.done = true; return; }
			object w = co.routine.Current;
			if (w is IEnumerator nested && !(w is Coroutine)) w = StartCoroutine(co.owner, nested);
			co.waitFor = w;
			co.waitFrame = FrameCount;
			if (w is WaitForSeconds s) co.waitUntil = Time.time + s.seconds;
		}

		static bool Ready(Coroutine co)
		{
			switch (co.waitFor)
			{
				case WaitForSeconds _: return Time.time >= co.waitUntil - 1e-5f;
				case Coroutine c: return c.done;
				case WWW www: return www.Finish();
				case AsyncOperation op: return op.isDone;
				default: return FrameCount > co.waitFrame;
			}
		}

		static void RunCoroutines()
		{
			foreach (Coroutine co in coroutines.ToList())
			{
				if (co.done) continue;
				if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { co.done = true; continue; }
				if (Ready(co)) Step(co);
			}
			coroutines.RemoveAll(c => c.done);
		}

		internal static void Schedule(MonoBehaviour owner, string method, float delay) => invokes.Add((owner, method, Time.time + delay));

		static void RunInvokes()
		{
			foreach (var inv in invokes.Where(i => Time.time >= i.due - 1e-5f).ToList())
			{
				invokes.Remove(inv);
				if (!inv.owner.destroyed) Call(inv.owner, inv.method, null, true);
			}
		}

		// ---- physics

		static IEnumerable<Collider> LiveColliders() =>
			Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Collider>()).Where(c => c.enabled && !(c is WheelCollider));

		static void PhysicsStep()
		{
			foreach (Rigidbody rb in Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Rigidbody>()).ToList())
				if (!rb.isKinematic) rb.transform.position += rb.velocity * Time.deltaTime;
			List<Collider> cs = LiveColliders().ToList();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < cs.Count; i++)
				for (int j = i + 1; j < cs.Count; j++)
				{
					Collider a = cs[i], b = cs[j];
					if (a.gameObject == b.gameObject || (a.attachedRigidbody != null && a.attachedRigidbody == b.attachedRigidbody)) continue;
					// Only the first frame of an overlap sends a message; Unity also sends
					// OnCollisionStay, OnCollisionExit, OnTriggerStay and OnTriggerExit, and none
					// of these is ever sent here.
					if (!a.Overlaps(b)) continue;
					now.Add((a, b));
					if (touching.Contains((a, b)) || ignored.Contains((a, b)) || ignored.Contains((b, a))) continue;
					// Any two overlapping colliders get the messages, even with no Rigidbody on
					// either; Unity sends collision and trigger messages only when at least one of
					// the pair has a Rigidbody.
					if (a.isTrigger || b.isTrigger) { Deliver(a, "OnTriggerEnter", b); Deliver(b, "OnTriggerEnter", a); }
					else { Deliver(a, "OnCollisionEnter", new Collision(b)); Deliver(b, "OnCollisionEnter", new Collision(a)); }
				}
			touching.Clear();
			touching.UnionWith(now);
		}

		static void Deliver(Collider receiver, string message, object arg)
		{
			if (receiver.destroyed || !receiver.enabled) return;
			SendToAll(receiver.gameObject, message, arg);
			Rigidbody rb = receiver.attachedRigidbody;
			if (rb != null && rb.gameObject != receiver.gameObject) SendToAll(rb.gameObject, message, arg);
		}

		internal static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask)
		{
			hit = default;
			float best = maxDistance;
			bool found = false;
			foreach (Collider c in LiveColliders().Where(c => ((1 << c.gameObject.layer) & layerMask) != 0))
			{
				if (c is SphereCollider s && s.Intersect(ray, out float d) && d <= best)
				{
					best = d; found = true;
					hit = new RaycastHit { point = ray.GetPoint(d), collider = c };
				}
			}
			return found;
		}

		// ---- the frame

		/// <summary>One frame of 1/60 s: Start, FixedUpdate and physics, Update, coroutines, Invoke, Destroy, scene loads.</summary>
		public static void RunFrame()
		{
			FrameCount++;
			Time.Advance();
			foreach (MonoBehaviour b in behaviours.ToList())
				if (Live(b) && !b.started) { b.started = true; Call(b, "Start", null, true); }
			// FixedUpdate runs exactly once per frame here; Unity runs it as many times as whole
			// fixed time steps have passed, which can be zero or several in one frame.
			foreach (MonoBehaviour b in behaviours.ToList()) if (Live(b) && b.started) Call(b, "FixedUpdate", null, false);
			PhysicsStep();
			foreach (MonoBehaviour b in behaviours.ToList()) if (Live(b) && b.started) Call(b, "Update", null, false);
			RunCoroutines();
			RunInvokes();
			foreach (var d in destroys.Where(d => Time.time >= d.due - 1e-5f).ToList()) { destroys.Remove(d); DestroyNow(d.obj); }
			foreach (AsyncOperation op in loads.ToList()) op.Advance();
			Input.EndFrame();
			if (pendingScene != null) LoadScene(pendingScene);
		}

		static bool Live(MonoBehaviour b) => !b.destroyed && b.enabled && b.awoken && b.gameObject.activeInHierarchy;

		public static void RunFrames(int n) { for (int i = 0; i < n; i++) RunFrame(); }
		public static void RunSeconds(float seconds) => RunFrames((int)Math.Round(seconds / FrameTime));
	}
}
