// A plain stand-in for the Unity engine: the frame loop, messages, coroutines, cloning, destroying, scenes and triggers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	internal static class Engine
	{
		internal const int DontDestroyScene = -2;
		internal static bool buildingAsset;
		internal static int? buildingScene;
		internal static int activeScene = -1;
		internal static List<MonoBehaviour> deferred;          // Awake waits for these (scene build, clone)
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Collider> colliders = new List<Collider>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Object> toDestroy = new List<Object>();
		internal static double time;
		internal static int frameCount;

		// ---- registration and life cycle
		internal static void Register(GameObject g) { if (!g.isAsset) objects.Add(g); }

		internal static bool NeedsRect(Type t) => typeof(UI.Graphic).IsAssignableFrom(t) || typeof(UI.Selectable).IsAssignableFrom(t) || t == typeof(Canvas);

		internal static void ComponentAdded(Component c)
		{
			if (c.go.isAsset) return;
			if (c is Collider col) colliders.Add(col);
			if (!(c is MonoBehaviour mb)) return;
			behaviours.Add(mb);
			if (deferred != null) deferred.Add(mb);
			else if (mb.go.activeInHierarchy) Awaken(mb);
		}

		static void Awaken(MonoBehaviour mb)
		{
			if (mb.awoken) return;
			mb.awoken = true;
			Send(mb, "Awake");
		}

		internal static void AwakeAll(List<MonoBehaviour> list)
		{
			foreach (MonoBehaviour mb in list.ToArray())
				if (!mb.destroyed && !mb.awoken && mb.go.activeInHierarchy) Awaken(mb);
		}

		/// g and its descendants, depth first; activeOnly leaves out children whose own active flag is off, and what is under them.
		internal static List<GameObject> Tree(GameObject g, bool activeOnly, List<GameObject> r = null)
		{
			r = r ?? new List<GameObject>();
			r.Add(g);
			foreach (Transform t in g.tr.children) if (!activeOnly || t.go.active) Tree(t.go, activeOnly, r);
			return r;
		}

		/// Activated: Awake for those that never had it. Deactivated: their coroutines stop.
		internal static void ActivationChanged(GameObject g, bool nowActive)
		{
			if (g.isAsset) return;
			var list = new List<MonoBehaviour>();
			foreach (GameObject x in Tree(g, true)) foreach (Component c in x.comps) if (c is MonoBehaviour mb) list.Add(mb);
			foreach (MonoBehaviour mb in list)
			{
				if (mb.destroyed) continue;
				if (!nowActive) StopWhere(c => c.owner == mb);
				else if (!mb.awoken) { if (deferred == null) Awaken(mb); else if (!deferred.Contains(mb)) deferred.Add(mb); }
			}
		}

		// ---- messages by name
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal static MethodInfo FindMethod(Type t, string name)
		{
			if (methods.TryGetValue((t, name), out MethodInfo m)) return m;
			for (Type k = t; m == null && k != null && k != typeof(MonoBehaviour); k = k.BaseType)
				foreach (MethodInfo mi in k.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (mi.Name == name && !mi.IsAbstract && !mi.ContainsGenericParameters && mi.GetParameters().Length <= 1) { m = mi; break; }
			return methods[(t, name)] = m;
		}

		internal static void Send(MonoBehaviour mb, string name, object arg = null)
		{
			MethodInfo m = FindMethod(mb.GetType(), name);
			if (m != null) Call(mb, m, arg);
		}

		internal static void Call(MonoBehaviour mb, MethodInfo m, object arg)
		{
			try
			{
				object r = m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { arg });
				if (r is IEnumerator e && !mb.destroyed && mb.go.activeInHierarchy) StartCoroutine(mb, e);
			}
			catch (TargetInvocationException ex) { LogException(ex.InnerException); }
		}

		internal static void LogException(Exception e) => EngineHost.Print("[exception] " + e);

		static bool Runnable(MonoBehaviour mb) => !mb.destroyed && mb.m_Enabled && mb.awoken && mb.go.activeInHierarchy;

		// ---- coroutines
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var c = new Coroutine { owner = owner, routine = routine, waiters = new List<Coroutine>() };
			coroutines.Add(c);
			Step(c);
			return c;
		}

		static void Step(Coroutine c)
		{
			if (c.done) return;
			bool more;
			try { more = c.routine.MoveNext(); }
			catch (Exception e) { LogException(e); more = false; }
			if (c.done) return;
			if (!more) { Finish(c); return; }
			c.frame = frameCount;
			c.mode = 0;
			switch (c.routine.Current)
			{
				case WaitForSeconds w: c.mode = 1; c.until = time + w.seconds; break;
				case WaitForEndOfFrame _: c.mode = 2; break;
				case Coroutine child: Wait(c, child); break;
				case AsyncOperation op: if (!op.done) { c.mode = 4; c.op = op; } break;
			}
		}
		static void Wait(Coroutine c, Coroutine child)
		{
			if (child == null || child.done) return;      // already over: next frame
			c.mode = 3;
			child.waiters.Add(c);
		}
		static void Finish(Coroutine c)
		{
			c.done = true;
			foreach (Coroutine w in c.waiters) if (!w.done && w.mode == 3) Step(w);
		}
		internal static void StopWhere(Predicate<Coroutine> p) { foreach (Coroutine c in coroutines) if (!c.done && p(c)) c.done = true; }

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.done) continue;
				if (Object.IsNull(c.owner)) { c.done = true; continue; }
				if (endOfFrame) { if (c.mode == 2) Step(c); continue; }
				if (c.frame >= frameCount) continue;
				if (c.mode == 0 || (c.mode == 1 && time + 1e-5 >= c.until) || (c.mode == 4 && c.op.done)) Step(c);
			}
		}

		// ---- cloning
		/// A GameObject or a component (with its GameObject).
		internal static Object Instantiate(Object original)
		{
			if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			// Only GameObjects and components can be cloned; any other Object, such as a material,
			// throws here, whereas Unity's Instantiate copies those too.
			GameObject src = original as GameObject ?? (original as Component)?.go ?? throw new ArgumentException("Instantiate: only GameObjects and components are cloned here");
			var pairs = new List<(Object, Object)>();
			List<MonoBehaviour> outer = deferred, list = outer ?? new List<MonoBehaviour>();
			bool wasAsset = buildingAsset;
			deferred = list;
			buildingAsset = false;
			GameObject clone;
			try
			{
				clone = CloneTree(src, null, map, pairs);
				clone.name = src.name + "(Clone)";
				foreach (var (a, b) in pairs) CopyFields(a, b, map);
			}
			finally { deferred = outer; buildingAsset = wasAsset; }
			if (outer == null) AwakeAll(list);
			return original is GameObject ? clone : map[original];
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<(Object, Object)> pairs)
		{
			var g = new GameObject(src.name) { layer = src.layer, active = src.active };
			if (src.tr is RectTransform) g.tr = RectTransform.Replace(g.tr);
			if (parent != null) { g.tr.parentT = parent; parent.children.Add(g.tr); g.sceneIndex = parent.go.sceneIndex; }
			map[src] = g; map[src.tr] = g.tr; pairs.Add((src.tr, g.tr));
			foreach (Component c in src.comps.ToArray())
			{
				if (c is Transform || c.destroyed) continue;
				Component n = g.AddRaw(c.GetType());
				map[c] = n; pairs.Add((c, n));
			}
			foreach (Transform ch in src.tr.children.ToArray()) if (!ch.destroyed) CloneTree(ch.go, g.tr, map, pairs);
			return g;
		}

		static object CreateInstance(Type t)
		{
			try { return Activator.CreateInstance(t, true); }
			catch (MissingMethodException) { return RuntimeHelpers.GetUninitializedObject(t); }
		}

		static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();
		/// The fields Unity serializes: public, not static/readonly/[NonSerialized], of a serializable type
		/// (the stand-in's own components keep all their state fields).
		internal static FieldInfo[] SerializedFields(Type type)
		{
			if (fieldCache.TryGetValue(type, out FieldInfo[] r)) return r;
			var l = new List<FieldInfo>();
			for (Type t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute))) continue;
					bool engine = f.DeclaringType.Assembly == typeof(Engine).Assembly;
					if (!engine && !f.IsPublic) continue;
					if (Serializable(f.FieldType)) l.Add(f);
				}
			return fieldCache[type] = l.ToArray();
		}
		internal static bool IsList(Type t) => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
		internal static Type ElementType(Type t) => t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
		internal static bool Serializable(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if ((t.IsArray && t.GetArrayRank() == 1) || IsList(t)) { Type e = ElementType(t); return !e.IsArray && !IsList(e) && Serializable(e); }
			if (t.Assembly == typeof(Engine).Assembly) return t.IsValueType || typeof(Events.UnityEvent).IsAssignableFrom(t);
			return t.IsDefined(typeof(SerializableAttribute), false) && !t.IsAbstract && !t.ContainsGenericParameters
				&& !(t.Namespace ?? "").StartsWith("System") && !typeof(Delegate).IsAssignableFrom(t);
		}

		internal static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth = 0)
		{
			foreach (FieldInfo f in SerializedFields(src.GetType())) f.SetValue(dst, CopyValue(f.GetValue(src), f.FieldType, map, depth));
		}
		static object CopyValue(object v, Type t, Dictionary<Object, Object> map, int depth)
		{
			if (typeof(Object).IsAssignableFrom(t)) return v is Object o && map.TryGetValue(o, out Object m) ? m : v;
			if (t.IsArray || IsList(t))
			{
				Type e = ElementType(t);
				var src = (IList)v ?? Array.CreateInstance(e, 0);
				IList r = t.IsArray ? Array.CreateInstance(e, src.Count) : (IList)Activator.CreateInstance(t);
				for (int i = 0; i < src.Count; i++) { object x = CopyValue(src[i], e, map, depth + 1); if (t.IsArray) r[i] = x; else r.Add(x); }
				return r;
			}
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || (t.Assembly == typeof(Engine).Assembly && t.IsValueType)) return v;
			if (depth > 7) return t.IsValueType ? v : null;
			object copy = CreateInstance(t);
			if (v != null) CopyFields(v, copy, map, depth + 1);
			return copy;
		}

		// ---- destroying
		static bool IsAsset(Object o) => (o as GameObject ?? (o as Component)?.go)?.isAsset == true;

		/// now: at once (DestroyImmediate); else at the end of the frame.
		internal static void Destroy(Object o, bool now)
		{
			if (Object.IsNull(o)) return;
			if (IsAsset(o)) { EngineHost.Print("Destroying assets is not permitted to avoid data loss."); return; }
			if (!now) { toDestroy.Add(o); return; }
			switch (o)
			{
				case GameObject g:
					List<GameObject> all = Tree(g, false);
					foreach (GameObject x in all) foreach (Component c in x.comps.ToArray()) if (c is MonoBehaviour b) Goodbye(b);
					g.tr.parentT?.children.Remove(g.tr);
					g.tr.parentT = null;
					foreach (GameObject x in all) Mark(x);
					break;
				case Transform _:
					EngineHost.Print("Destroying the transform component is not permitted. Destroy the GameObject instead.");
					break;
				case Component c:
					if (c is MonoBehaviour m) Goodbye(m);
					c.go.comps.Remove(c);
					c.destroyed = true;
					break;
				default:
					o.destroyed = true;
					break;
			}
		}
		static void Goodbye(MonoBehaviour b)
		{
			if (b.destroyed) return;
			StopWhere(k => k.owner == b);
			if (b.awoken) Send(b, "OnDestroy");
		}
		static void Mark(GameObject g) { g.destroyed = true; foreach (Component c in g.comps) c.destroyed = true; }

		// what OnDestroy destroys goes too
		static void ProcessDestroys()
		{
			for (int i = 0; i < toDestroy.Count; i++) Destroy(toDestroy[i], true);
			toDestroy.Clear();
		}

		internal static void DontDestroyOnLoad(Object target)
		{
			GameObject g = target as GameObject ?? (target as Component)?.go;
			if (Object.IsNull(g)) return;
			if (g.tr.parentT != null) { EngineHost.Print("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects."); return; }
			g.tr.SetScene(DontDestroyScene);
		}

		internal static List<Object> FindObjects(Type t)
		{
			var r = new List<Object>();
			foreach (GameObject g in objects)
			{
				if (g.destroyed || !g.activeInHierarchy) continue;
				if (t.IsInstanceOfType(g)) r.Add(g);
				else foreach (Component c in g.comps) if (t.IsInstanceOfType(c) && !c.destroyed) r.Add(c);
			}
			return r;
		}

		// ---- scenes
		internal static readonly Dictionary<int, Action> sceneDefs = new Dictionary<int, Action>();
		internal static readonly HashSet<int> loaded = new HashSet<int>();
		static readonly List<(int index, LoadSceneMode mode, AsyncOperation unload)> sceneOps = new List<(int, LoadSceneMode, AsyncOperation)>();
		internal static Action<Scene, LoadSceneMode> sceneLoaded;

		internal static void QueueLoad(int index, LoadSceneMode mode) => sceneOps.Add((index, mode, null));
		internal static AsyncOperation QueueUnload(int index)
		{
			bool pending = sceneOps.Exists(x => x.index == index && x.unload == null);
			if (!loaded.Contains(index) && !pending) { EngineHost.Print("Scene to unload is invalid"); return null; }
			var op = new AsyncOperation();
			sceneOps.Add((index, LoadSceneMode.Single, op));
			return op;
		}

		static void ProcessSceneOps()
		{
			var ops = sceneOps.ToArray();
			sceneOps.Clear();
			foreach (var (index, mode, unload) in ops)
			{
				if (unload != null)
				{
					DestroyRoots(g => g.sceneIndex == index);
					loaded.Remove(index);
					if (activeScene == index) { activeScene = -1; foreach (int i in loaded) { activeScene = i; break; } }
					unload.done = true;
					continue;
				}
				if (!sceneDefs.TryGetValue(index, out Action build)) { EngineHost.Print("Scene with build index " + index + " couldn't be loaded because it has not been added to the build settings."); continue; }
				if (mode == LoadSceneMode.Single)
				{
					DestroyRoots(g => g.sceneIndex != DontDestroyScene);
					loaded.Clear();
					activeScene = index;
				}
				var list = new List<MonoBehaviour>();
				List<MonoBehaviour> outer = deferred;
				int? outerScene = buildingScene;
				deferred = list;
				buildingScene = index;
				try { build?.Invoke(); }
				catch (Exception e) { LogException(e); }
				finally { deferred = outer; buildingScene = outerScene; }
				loaded.Add(index);
				AwakeAll(list);
				try { sceneLoaded?.Invoke(new Scene(index), mode); }
				catch (Exception e) { LogException(e); }
			}
		}
		static void DestroyRoots(Predicate<GameObject> which)
		{
			foreach (GameObject g in objects.ToArray())
				if (!g.destroyed && g.tr.parentT == null && which(g)) Destroy(g, true);
		}

		// ---- triggers
		struct Shape { public Collider c; public Rigidbody rb; public Vector3 min, max, center; public float radius; public bool sphere; }
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		static bool MakeShape(Collider c, out Shape s)
		{
			s = default;
			if (c.destroyed || !c.enabled || !c.go.activeInHierarchy) return false;
			Transform t = c.transform;
			Vector3 ls = t.lossyScale, scale = new Vector3(Math.Abs(ls.x), Math.Abs(ls.y), Math.Abs(ls.z));
			s.c = c;
			s.rb = c.attachedRigidbody;
			if (c is SphereCollider sc)
			{
				s.sphere = true;
				s.center = t.TransformPoint(sc.center);
				s.radius = sc.radius * Math.Max(scale.x, Math.Max(scale.y, scale.z));
				s.min = s.center - Vector3.one * s.radius;
				s.max = s.center + Vector3.one * s.radius;
				return true;
			}
			if (!(c is BoxCollider bc)) return false;
			Vector3 half = Vector3.Scale(bc.size, scale) * 0.5f;
			// Only the y rotation is used, rounded to a quarter turn, and the box stays
			// axis-aligned; Unity tests rotated box colliders in their true orientation, so a box
			// turned 45 degrees, or tilted about x or z, overlaps differently here.
			int quarter = ((int)Math.Round(t.eulerAngles.y / 90f)) & 3;
			if (quarter == 1 || quarter == 3) half = new Vector3(half.z, half.y, half.x);
			s.center = t.TransformPoint(bc.center);
			s.min = s.center - half;
			s.max = s.center + half;
			return true;
		}

		static bool Overlap(in Shape a, in Shape b)
		{
			if (a.sphere && b.sphere) return (a.center - b.center).sqrMagnitude < (a.radius + b.radius) * (a.radius + b.radius);
			if (a.sphere || b.sphere)
			{
				Shape s = a.sphere ? a : b, box = a.sphere ? b : a;
				Vector3 p = new Vector3(Mathf.Clamp(s.center.x, box.min.x, box.max.x), Mathf.Clamp(s.center.y, box.min.y, box.max.y), Mathf.Clamp(s.center.z, box.min.z, box.max.z));
				return (p - s.center).sqrMagnitude < s.radius * s.radius;
			}
			return a.min.x < b.max.x && b.min.x < a.max.x && a.min.y < b.max.y && b.min.y < a.max.y && a.min.z < b.max.z && b.min.z < a.max.z;
		}

		static void Triggers()
		{
			var shapes = new List<Shape>();
			foreach (Collider c in colliders) if (MakeShape(c, out Shape s)) shapes.Add(s);
			shapes.Sort((a, b) => a.min.z.CompareTo(b.min.z));
			var now = new HashSet<(Collider, Collider)>();
			var enter = new List<(Collider, Collider)>();
			for (int i = 0; i < shapes.Count; i++)
				for (int j = i + 1; j < shapes.Count && shapes[j].min.z < shapes[i].max.z; j++)
				{
					Shape a = shapes[i], b = shapes[j];
					// Every overlapping pair fires, since these colliders carry no trigger flag;
					// in Unity OnTriggerEnter needs one of the two to be a trigger, and two solid
					// colliders give OnCollisionEnter instead.
					if ((a.rb == null && b.rb == null) || a.rb == b.rb || !Overlap(a, b)) continue;
					var key = a.c.id < b.c.id ? (a.c, b.c) : (b.c, a.c);
					now.Add(key);
					if (!touching.Contains(key)) enter.Add(key);
				}
			touching = now;
			enter.Sort((x, y) => x.Item1.id != y.Item1.id ? x.Item1.id.CompareTo(y.Item1.id) : x.Item2.id.CompareTo(y.Item2.id));
			// Only entering is reported: a pair that stays gets no OnTriggerStay, and a pair that
			// separates gets no OnTriggerExit, unlike Unity, which sends both.
			foreach (var (a, b) in enter) { TriggerEnter(a, b); TriggerEnter(b, a); }
		}
		// to the collider's object and, when elsewhere, its rigidbody's object (disabled scripts get it too, as in Unity)
		static void TriggerEnter(Collider self, Collider other)
		{
			if (self.destroyed || other.destroyed) return;
			Rigidbody rb = self.attachedRigidbody;
			foreach (GameObject g in rb != null && rb.go != self.go ? new[] { self.go, rb.go } : new[] { self.go })
				if (g.activeInHierarchy)
					foreach (Component c in g.comps.ToArray())
						if (c is MonoBehaviour mb && !mb.destroyed && mb.awoken) Send(mb, "OnTriggerEnter", other);
		}

		// ---- one frame
		internal static void Frame()
		{
			frameCount++;
			// Time grows by the fixed FrameTime each frame, not by real elapsed time as in Unity,
			// so waits and timers depend only on how many frames are run.
			time += EngineHost.FrameTime;
			Input.Advance();
			ProcessSceneOps();
			for (int round = 0; round < 10; round++)
			{
				bool any = false;
				foreach (MonoBehaviour mb in behaviours.ToArray())
					if (!mb.started && Runnable(mb)) { any = true; mb.started = true; Send(mb, "Start"); }
				if (!any) break;
			}
			foreach (MonoBehaviour mb in behaviours.ToArray()) if (mb.started && Runnable(mb)) Send(mb, "Update");
			RunCoroutines(false);
			Animator.Tick();
			foreach (MonoBehaviour mb in behaviours.ToArray()) if (mb.started && Runnable(mb)) Send(mb, "LateUpdate");
			ProcessDestroys();		// gone before the next physics step: what is destroyed this frame touches nothing more
			Triggers();
			RunCoroutines(true);
			coroutines.RemoveAll(c => c.done);
			behaviours.RemoveAll(b => b.destroyed);
			colliders.RemoveAll(c => c.destroyed);
			objects.RemoveAll(g => g.destroyed);
		}

		internal static void Reset()
		{
			foreach (GameObject g in objects) Mark(g);
			objects.Clear(); behaviours.Clear(); colliders.Clear(); coroutines.Clear(); toDestroy.Clear(); touching.Clear();
			sceneOps.Clear(); loaded.Clear(); sceneLoaded = null;
			activeScene = -1; buildingScene = null; deferred = null; buildingAsset = false;
			Animator.Forget();
			time = 0; frameCount = 0;
		}
	}

	/// The host's side of the stand-in: scenes, frames, keys, output. Used by the example and the tests only.
	public static class EngineHost
	{
		public static string PlayerPrefsPath = null;
		public static float FrameTime = 0.02f;
		public static bool QuitRequested { get; internal set; }
		public static Action<string> Output = Console.WriteLine;
		public static List<string> Printed { get; } = new List<string>();
		public static NetworkReachability Reachability = NetworkReachability.ReachableViaLocalAreaNetwork;

		public static void Print(string line) { Printed.Add(line); Output?.Invoke(line); }
		/// build() creates the scene's objects; they get Awake after it returns.
		public static void RegisterScene(int buildIndex, Action build) => Engine.sceneDefs[buildIndex] = build;
		public static void Frame() => Engine.Frame();
		/// Frames for that much time; stops early once quit was requested.
		public static void Run(float seconds)
		{
			for (double t = 0; t < seconds - 1e-6 && !QuitRequested; t += FrameTime) Engine.Frame();
		}
		/// Released (GetKeyUp) in the next frame.
		public static void PressKey(KeyCode k) => Input.Press(k);
		/// Destroys everything; forgets scenes' state, time, input, quit flag, PlayerPrefs cache and loaded resources.
		public static void Reset()
		{
			Engine.Reset();
			Input.Reset();
			PlayerPrefs.Forget();
			Resources.Forget();
			Application.ResetSettings();
			QuitRequested = false;
			Printed.Clear();
		}
	}
}
