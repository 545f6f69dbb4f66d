// A plain stand-in for the Unity engine: Object, GameObject, Component, Behaviour, MonoBehaviour and attributes.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }

	public class Object
	{
		static int nextId;
		[NonSerialized] internal bool destroyed;
		[NonSerialized] internal string m_name = "";
		[NonSerialized] internal readonly int id = ++nextId;

		public virtual string name { get => m_name; set => m_name = value; }
		public override int GetHashCode() => id;
		public override bool Equals(object o) => o is Object other ? this == other : (o == null && destroyed);
		public override string ToString() => name + " (" + GetType().FullName + ")";

		internal static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
		public static bool operator ==(Object a, Object b) { bool an = IsNull(a), bn = IsNull(b); return an || bn ? an && bn : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !IsNull(o);

		public static Object Instantiate(Object original) => Engine.Instantiate(original);
		public static T Instantiate<T>(T original) where T : Object => (T)Instantiate((Object)original);

		/// At the end of the frame.
		public static void Destroy(Object obj) => Engine.Destroy(obj, false);
		public static void DestroyImmediate(Object obj) => Engine.Destroy(obj, true);
		public static void DontDestroyOnLoad(Object target) => Engine.DontDestroyOnLoad(target);
		public static T FindObjectOfType<T>() where T : Object { T[] a = FindObjectsOfType<T>(); return a.Length > 0 ? a[0] : null; }
		public static T[] FindObjectsOfType<T>() where T : Object
		{
			var r = new List<T>();
			foreach (Object o in Engine.FindObjects(typeof(T))) r.Add((T)o);
			return r.ToArray();
		}
	}

	public sealed class GameObject : Object
	{
		[NonSerialized] internal readonly List<Component> comps = new List<Component>();
		[NonSerialized] internal Transform tr;
		[NonSerialized] internal bool active = true;
		[NonSerialized] internal bool isAsset;
		[NonSerialized] internal int sceneIndex;
		public int layer;

		public GameObject(string name)
		{
			m_name = name;
			isAsset = Engine.buildingAsset;
			sceneIndex = Engine.buildingScene ?? Engine.activeScene;
			tr = new Transform();
			tr.go = this;
			comps.Add(tr);
			Engine.Register(this);
		}

		public Transform transform => tr;
		public GameObject gameObject => this;
		public bool activeSelf => active;
		public bool activeInHierarchy => !destroyed && active && (tr.parentT == null || tr.parentT.go.activeInHierarchy);

		public void SetActive(bool value)
		{
			if (value == active) return;
			bool was = activeInHierarchy;
			active = value;
			if (activeInHierarchy != was) Engine.ActivationChanged(this, !was);
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type t)
		{
			if (!typeof(Component).IsAssignableFrom(t) || t.IsAbstract) throw new ArgumentException("AddComponent: " + t + " is not a component type that can be added");
			if (t == typeof(Transform)) return tr;
			if (t == typeof(RectTransform)) return tr is RectTransform ? tr : tr = RectTransform.Replace(tr);
			if (Engine.NeedsRect(t) && !(tr is RectTransform)) tr = RectTransform.Replace(tr);   // UI components require one
			return AddRaw(t);
		}
		internal Component AddRaw(Type t)
		{
			var c = (Component)Activator.CreateInstance(t, true);
			c.go = this;
			comps.Add(c);
			Engine.ComponentAdded(c);
			return c;
		}

		public T GetComponent<T>() { foreach (Component c in comps) if (c is T t && !c.destroyed) return t; return default; }
		public Component GetComponent(Type t) { foreach (Component c in comps) if (t.IsInstanceOfType(c) && !c.destroyed) return c; return null; }
		public T[] GetComponents<T>() { var r = new List<T>(); foreach (Component c in comps) if (c is T t && !c.destroyed) r.Add(t); return r.ToArray(); }
		public T GetComponentInChildren<T>(bool includeInactive = false) { T[] a = GetComponentsInChildren<T>(includeInactive); return a.Length > 0 ? a[0] : default; }
		/// Depth first, the object itself first; inactive objects only when asked (a prefab asset counts as active).
		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			var r = new List<T>();
			if (includeInactive || (isAsset ? active : activeInHierarchy))
				foreach (GameObject g in Engine.Tree(this, !includeInactive))
					foreach (Component c in g.comps) if (c is T t && !c.destroyed) r.Add(t);
			return r.ToArray();
		}
		public T GetComponentInParent<T>(bool includeInactive = false)
		{
			for (Transform t = tr; t != null; t = t.parentT)
				if (includeInactive || t.go.activeInHierarchy || isAsset) { T c = t.go.GetComponent<T>(); if (c != null) return c; }
			return default;
		}
	}

	public class Component : Object
	{
		[NonSerialized] internal GameObject go;
		public GameObject gameObject => go;
		public Transform transform => go?.tr;
		public override string name { get => go != null ? go.name : m_name; set { if (go != null) go.name = value; else m_name = value; } }
		public T GetComponent<T>() => go.GetComponent<T>();
		public Component GetComponent(Type t) => go.GetComponent(t);
		public T[] GetComponents<T>() => go.GetComponents<T>();
		public T GetComponentInChildren<T>(bool includeInactive = false) => go.GetComponentInChildren<T>(includeInactive);
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);
		public T GetComponentInParent<T>(bool includeInactive = false) => go.GetComponentInParent<T>(includeInactive);
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// The enabled setter below only stores this flag; in Unity, changing enabled on a
		/// MonoBehaviour whose object is active calls OnEnable or OnDisable right away.
		/// </summary>
		internal bool m_Enabled = true;
		/// A disabled behaviour gets no Start/Update/LateUpdate (its coroutines go on, as in Unity).
		public bool enabled { get => m_Enabled; set => m_Enabled = value; }
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool awoken, started;

		/// Runs the routine to its first yield now.
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (routine == null) throw new NullReferenceException("StartCoroutine: routine is null");
			if (destroyed || go == null || !go.activeInHierarchy)
			{
				EngineHost.Print("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			return Engine.StartCoroutine(this, routine);
		}
		public void StopCoroutine(Coroutine routine) => Engine.StopWhere(c => c == routine);
		public void StopAllCoroutines() => Engine.StopWhere(c => c.owner == this);
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	/// A running coroutine (what StartCoroutine returns; yield it to wait for its end).
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal bool done;
		internal int mode, frame;   // mode: 0 next frame, 1 seconds, 2 end of frame, 3 nested coroutine, 4 async operation
		internal double until;
		internal AsyncOperation op;
		internal List<Coroutine> waiters;
		internal Coroutine() { }
	}

	/// <summary>
	/// Unity's AsyncOperation has public isDone, progress, allowSceneActivation and a completed
	/// event; this stub has none of them, and its done flag is internal, so code outside this
	/// assembly can't poll it.
	/// </summary>
	public class AsyncOperation : YieldInstruction
	{
		internal bool done;
	}
}
