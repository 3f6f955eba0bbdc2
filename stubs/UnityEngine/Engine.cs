// Stand-in for the Unity engine: the player loop that the host steps, coroutines, Invoke, deferred
// destroys, Instantiate's cloning and scene loading through builders that the host registers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Runs a stepped player loop for tests: the host registers scene builders and calls Step. Each
	/// step advances Time and sends Start, FixedUpdate, Update and LateUpdate by reflection. It
	/// resumes coroutines at their yield points, fires due invokes and carries out due destroys,
	/// and a pending scene load is applied last. Instantiate clones object trees by copying their
	/// fields.
	/// </summary>
	public class YieldInstruction { }
	public class WaitForEndOfFrame : YieldInstruction { }
	public class WaitForFixedUpdate : YieldInstruction { }
	public class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public class AsyncOperation : YieldInstruction
	{
		internal string scene;
		public bool isDone { get; internal set; }
		public bool allowSceneActivation = true;
		/// <summary>
		/// Stays at 0.9 until the load is done, then gives 1; in Unity progress climbs from 0
		/// toward 0.9 while the scene loads.
		/// </summary>
		public float progress { get { return isDone ? 1f : 0.9f; } }
	}
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal string method;
		internal IEnumerator root;
		internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object waitFor;
		internal float resumeAt;
		internal bool done;
	}

	public static class Time
	{
		public static float timeScale = 1f;
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float unscaledTime { get; internal set; }
		public static float fixedDeltaTime = 0.02f;
		/// <summary>
		/// Returns the stepped unscaled clock, so it moves only when Step runs; in Unity it reads
		/// real elapsed time.
		/// </summary>
		public static float realtimeSinceStartup { get { return unscaledTime; } }
		public static int frameCount { get; internal set; }
	}

	/// <summary>The host's handle on the stand-in engine: register scenes, load them, step frames.</summary>
	public static class Engine
	{
		internal static readonly List<GameObject> roots = new List<GameObject>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<(MonoBehaviour target, string method, float at, float rate)> invokes = new List<(MonoBehaviour, string, float, float)>();
		static readonly List<(Object obj, float at)> destroys = new List<(Object, float)>();
		static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static List<Behaviour> pendingAwake;
		static AsyncOperation pendingLoad;
		static float fixedTime;
		public static float FrameTime = 1f / 30f;	// no targetFrameRate is set: a phone runs Unity at 30 frames a second
		public static string ActiveScene { get; private set; } = "";

		public static void RegisterScene(string name, Action builder) { builders[name] = builder; }

		/// <summary>Destroys every object, clears the loop and the clock (between tests).</summary>
		public static void Reset()
		{
			foreach (var go in AllObjects().ToList()) DestroyNow(go);
			roots.Clear(); coroutines.Clear(); invokes.Clear(); destroys.Clear(); pendingLoad = null;
			Time.timeScale = 1f; Time.time = Time.unscaledTime = 0f; Time.frameCount = 0; fixedTime = 0f;
			Input.Reset();
			Application.Log.Clear();
		}

		/// <summary>Builds objects with their messages held back until the builder returns, as a scene loads.</summary>
		public static void Build(Action builder)
		{
			var outer = pendingAwake;
			pendingAwake = new List<Behaviour>();
			try { builder(); }
			finally
			{
				var list = pendingAwake;
				pendingAwake = outer;
				foreach (var b in list) if (!b.destroyed && b.gameObject.activeInHierarchy && !InAsset(b.gameObject)) Awaken(b);
			}
		}

		/// <summary>Loads a scene now: destroys what is not kept on load and runs the scene's builder.</summary>
		public static void LoadScene(string name)
		{
			foreach (var go in roots.ToList()) if (!go.keepOnLoad) DestroyNow(go);
			ActiveScene = name;
			Action b;
			if (builders.TryGetValue(name, out b)) Build(b);
		}

		/// <summary>Marks a GameObject tree as an asset (a prefab): no messages, not found, kept across loads.</summary>
		public static GameObject MakePrefab(GameObject go)
		{
			roots.Remove(go);
			go.transform.parentTr?.children.Remove(go.transform);
			go.transform.parentTr = null;
			SetAsset(go);
			return go;
		}
		internal static bool InAsset(GameObject go)
		{
			for (var t = go.transform; t != null; t = t.parentTr) if (t.gameObject.isAsset) return true;
			return false;
		}
		static void SetAsset(GameObject go) { go.isAsset = true; foreach (var c in go.transform.children) SetAsset(c.gameObject); }

		internal static void RequestLoad(AsyncOperation op) { pendingLoad = op; }

		/// <summary>Runs one frame of the player loop.</summary>
		public static void Step() { Step(FrameTime); }
		public static void Step(float dt)
		{
			Time.frameCount++;
			Time.unscaledDeltaTime = dt; Time.unscaledTime += dt;
			Time.deltaTime = dt * Time.timeScale; Time.time += Time.deltaTime;
			foreach (var b in Behaviours()) if (!b.started && b.isActiveAndEnabled) { b.started = true; Call(b, "Start"); }
			fixedTime += Time.deltaTime;
			float saved = Time.deltaTime;
			while (fixedTime >= Time.fixedDeltaTime)
			{
				fixedTime -= Time.fixedDeltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				foreach (var b in Behaviours()) if (b.started && b.isActiveAndEnabled) Call(b, "FixedUpdate");
				Physics.Simulate(Time.fixedDeltaTime);
				Resume(c => c.waitFor is WaitForFixedUpdate);
			}
			Time.deltaTime = saved;
			foreach (var b in Behaviours()) if (b.started && b.isActiveAndEnabled) Call(b, "Update");
			foreach (var inv in invokes.ToList())
			{
				if (inv.at > Time.time || !invokes.Contains(inv)) continue;
				invokes.Remove(inv);
				if (inv.rate >= 0f) invokes.Add((inv.target, inv.method, inv.at + inv.rate, inv.rate));
				if (!inv.target.destroyed) Call(inv.target, inv.method);
			}
			// A coroutine that yields a value none of these cases matches, such as 0, is never
			// resumed here, while Unity resumes it on the next frame as it would after null.
			Resume(c => c.waitFor == null || (c.waitFor is WaitForSeconds && c.resumeAt <= Time.time)
				|| (c.waitFor is Coroutine w && w.done) || (c.waitFor is AsyncOperation op && op.isDone));
			foreach (var b in Behaviours()) if (b.started && b.isActiveAndEnabled) Call(b, "LateUpdate");
			Resume(c => c.waitFor is WaitForEndOfFrame);
			foreach (var d in destroys.ToList()) if (d.at <= Time.time) { destroys.Remove(d); DestroyNow(d.obj); }
			var load = pendingLoad;
			if (load != null && load.allowSceneActivation)
			{
				pendingLoad = null;
				LoadScene(load.scene);
				load.isDone = true;
			}
		}

		/// <summary>Steps frames until the condition holds or the frames run out; true when it held.</summary>
		public static bool StepUntil(Func<bool> condition, int maxFrames)
		{
			for (int i = 0; i < maxFrames; i++) { if (condition()) return true; Step(); }
			return condition();
		}
		public static void StepSeconds(float seconds) { for (float t = 0f; t < seconds; t += FrameTime) Step(); }

		internal static void Register(GameObject go) { roots.Add(go); }
		public static IEnumerable<GameObject> AllObjects()
		{
			var list = new List<GameObject>();
			foreach (var r in roots.ToList()) Walk(r.transform, list);
			return list;
		}
		static void Walk(Transform t, List<GameObject> list) { list.Add(t.gameObject); foreach (var c in t.children) Walk(c, list); }
		static List<Behaviour> Behaviours()
		{
			return AllObjects().SelectMany(g => g.components).OfType<Behaviour>().Where(b => b.awoken).ToList();
		}
		internal static string PathOf(GameObject go)
		{
			return go.transform.parentTr == null ? "/" + go.name : PathOf(go.transform.parentTr.gameObject) + "/" + go.name;
		}

		// messages
		internal static MethodInfo Find(Type t, string name)
		{
			MethodInfo m;
			if (methods.TryGetValue((t, name), out m)) return m;
			for (var k = t; k != null && m == null; k = k.BaseType)
				m = k.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
			return methods[(t, name)] = m;
		}
		internal static bool Call(Component c, string name, object arg = null)
		{
			var m = Find(c.GetType(), name);
			if (m == null) return false;
			object r;
			try { r = m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg }); }
			catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
			if (r is IEnumerator routine && c is MonoBehaviour mb) StartCoroutine(mb, routine, null);
			return true;
		}
		internal static void Awaken(Component c)
		{
			if (!(c is Behaviour b) || b.awoken) return;
			if (pendingAwake != null) { if (!pendingAwake.Contains(b)) pendingAwake.Add(b); return; }
			b.awoken = true;
			Call(b, "Awake");
			if (b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Call(b, "OnEnable");
		}
		internal static void ActivationChanged(GameObject go, bool now)
		{
			var list = new List<GameObject>();
			Walk(go.transform, list);
			foreach (var g in list)
				foreach (var b in g.components.OfType<Behaviour>().ToList())
				{
					if (now && g.activeInHierarchy)
					{
						if (!b.awoken) Awaken(b);
						else if (b.enabled) Call(b, "OnEnable");
					}
					else if (!now && b.awoken)
					{
						if (b.enabled) Call(b, "OnDisable");
						if (b is MonoBehaviour mb) StopCoroutines(mb, x => true);
					}
				}
		}

		// destroy
		internal static void ScheduleDestroy(Object o, float t) { destroys.Add((o, Time.time + t)); }
		internal static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			// Destroying a Transform does nothing and reports nothing here; Unity also refuses it
			// but logs an error.
			if (o is Transform) return;
			if (o is Component c)
			{
				if (c is Behaviour b && b.awoken) { if (b.enabled && c.gameObject.activeInHierarchy) Call(b, "OnDisable"); Call(b, "OnDestroy"); }
				if (c is MonoBehaviour mb) { StopCoroutines(mb, x => true); CancelInvoke(mb, null); }
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				return;
			}
			var go = o as GameObject;
			if (go == null) { o.destroyed = true; return; }	// an asset such as a copied TextAsset
			foreach (var child in go.transform.children.ToList()) DestroyNow(child.gameObject);
			foreach (var comp in go.components.ToList()) DestroyNow(comp);
			go.transform.destroyed = true;
			go.destroyed = true;
			if (go.transform.parentTr != null) go.transform.parentTr.children.Remove(go.transform);
			roots.Remove(go);
		}

		// coroutines
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string method)
		{
			var c = new Coroutine { owner = owner, method = method, root = routine };
			c.stack.Push(routine);
			coroutines.Add(c);
			Advance(c);
			return c;
		}
		internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
		{
			foreach (var c in coroutines.Where(c => c.owner == (object)owner && which(c)).ToList()) { c.done = true; coroutines.Remove(c); }
		}
		static void Resume(Func<Coroutine, bool> ready)
		{
			foreach (var c in coroutines.ToList())
				if (!c.done && coroutines.Contains(c) && ready(c)) Advance(c);
		}
		static void Advance(Coroutine c)
		{
			while (c.stack.Count > 0 && !c.done)
			{
				var top = c.stack.Peek();
				if (!top.MoveNext()) { c.stack.Pop(); continue; }
				var y = top.Current;
				if (y is IEnumerator nested) { c.stack.Push(nested); continue; }
				c.waitFor = y;
				if (y is WaitForSeconds w) c.resumeAt = Time.time + w.seconds;
				return;
			}
			c.done = true;
			coroutines.Remove(c);
		}

		// Invoke
		internal static void AddInvoke(MonoBehaviour target, string method, float time, float rate) { invokes.Add((target, method, Time.time + time, rate)); }
		internal static void CancelInvoke(MonoBehaviour target, string method) { invokes.RemoveAll(i => i.target == (object)target && (method == null || i.method == method)); }
		internal static bool IsInvoking(MonoBehaviour target, string method) { return invokes.Any(i => i.target == (object)target && i.method == method); }

		// Instantiate: clones a GameObject tree with its components and their field values; references
		// into the tree point at the clones.
		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation, Transform parent)
		{
			if (!(original is GameObject) && !(original is Component))
				return (Object)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
			var go = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			var copy = CopyTree(go, map);
			foreach (var pair in map.ToList()) if (pair.Key is Component src) CopyFields(src, (Component)pair.Value, map);
			copy.name = go.name + "(Clone)";
			copy.transform.SetParent(parent, false);
			if (position.HasValue) copy.transform.position = position.Value;
			if (rotation.HasValue) copy.transform.rotation = rotation.Value;
			if (copy.activeInHierarchy) ActivationChanged(copy, true);
			return original is GameObject ? copy : map[original];
		}
		static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
		{
			var go = new GameObject(src.name, true) { tag = src.tag, layer = src.layer };
			go.SetActiveRaw(src.activeSelf);
			map[src] = go;
			foreach (var c in src.components)
			{
				var nc = (Component)Activator.CreateInstance(c.GetType(), true);
				go.Attach(nc);
				map[c] = nc;
			}
			roots.Add(go);
			foreach (var child in src.transform.children)
			{
				var cc = CopyTree(child.gameObject, map);
				roots.Remove(cc);
				cc.transform.parentTr = go.transform;
				go.transform.children.Add(cc.transform);
			}
			return go;
		}
		static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
		{
			for (var t = src.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
			{
				bool engine = t.Assembly == typeof(Engine).Assembly;
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsNotSerialized || f.IsInitOnly) continue;
					if (!engine && !f.IsPublic && !f.IsDefined(typeof(SerializeField))) continue;
					// Any other object, such as an instance of a plain serializable class or a
					// Dictionary, is shared by reference between original and clone. Unity's
					// Instantiate gives the clone its own copy of serializable class instances and
					// does not copy fields of types it does not serialize, such as Dictionary.
					f.SetValue(dst, Remap(f.GetValue(src), map));
				}
			}
			if (dst is Behaviour b) b.enabled = ((Behaviour)src).enabled;
		}
		static object Remap(object v, Dictionary<Object, Object> map)
		{
			Object mapped;
			if (v is Object o) return map.TryGetValue(o, out mapped) ? mapped : v;
			if (v is Array a)
			{
				var copy = (Array)a.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			if (v is IList l && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
			{
				var copy = (IList)Activator.CreateInstance(v.GetType());
				foreach (var e in l) copy.Add(Remap(e, map));
				return copy;
			}
			return v;
		}
	}
}
