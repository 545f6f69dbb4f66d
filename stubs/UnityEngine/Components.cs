// A plain stand-in for the Unity engine: audio, animator, camera, canvas, renderers, materials, sprites, colliders, rigidbody, light.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// A blank clip: a name and a length.
	public sealed class AudioClip : Object
	{
		public float length = 1f;
		internal AudioClip() { }
		public AudioClip(string name) { m_name = name; }
		public AudioClip(string name, float length) { m_name = name; this.length = length; }
	}

	/// Plays nothing; Play/PlayOneShot print "[sound] <clip>", Stop prints "[sound stop] <clip>".
	/// A clip sounds for its length (pitch-scaled, unscaled time), or until Stop when looping.
	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f, pitch = 1f;
		public bool loop, mute;
		[NonSerialized] AudioClip main, shot;
		[NonSerialized] double mainUntil, shotUntil;    // < 0: until stopped

		bool Audible => m_Enabled && go != null && go.activeInHierarchy;
		bool Sounding(AudioClip c, double until) => c != null && (until < 0 || Engine.unscaledTime < until);
		public bool isPlaying => Audible && (Sounding(main, mainUntil) || Sounding(shot, shotUntil));

		double Begin(AudioClip c, bool looping)
		{
			if (!mute) EngineHost.Print("[sound] " + c.name);
			return looping ? -1 : Engine.unscaledTime + c.length / Math.Max(0.01f, Math.Abs(pitch));
		}
		public void Play() { if (clip != null && Audible) { main = clip; mainUntil = Begin(clip, loop); } }
		public void PlayDelayed(float delay) => Play();
		public void PlayOneShot(AudioClip c) => PlayOneShot(c, 1f);
		public void PlayOneShot(AudioClip c, float volumeScale) { if (c != null && Audible) { shot = c; shotUntil = Begin(c, false); } }
		public void Stop()
		{
			if (Audible && Sounding(main, mainUntil)) EngineHost.Print("[sound stop] " + main.name);
			else if (Audible && Sounding(shot, shotUntil)) EngineHost.Print("[sound stop] " + shot.name);
			main = shot = null;
		}
	}

	/// Keeps its parameters; animates nothing.
	public sealed class Animator : Behaviour
	{
		[NonSerialized] readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
		public float speed = 1f;
		public void Rebind() => parameters.Clear();
		public void SetTrigger(string name) => parameters[name] = true;
		public void ResetTrigger(string name) => parameters.Remove(name);
		public void SetBool(string name, bool value) => parameters[name] = value;
		public bool GetBool(string name) => parameters.TryGetValue(name, out object v) && v is bool b && b;
		public void SetInteger(string name, int value) => parameters[name] = value;
		public int GetInteger(string name) => parameters.TryGetValue(name, out object v) && v is int i ? i : 0;
		public void SetFloat(string name, float value) => parameters[name] = value;
		public float GetFloat(string name) => parameters.TryGetValue(name, out object v) && v is float f ? f : 0f;
		public void Play(string stateName, int layer = -1, float normalizedTime = 0f) { }
	}

	public sealed class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public float nearClipPlane = 0.3f, farClipPlane = 1000f;
		public float depth;
		public bool orthographic;
		public float orthographicSize = 5f;
		public Color backgroundColor = Color.black;
		public float aspect => (float)Screen.width / Screen.height;
		/// The first enabled camera tagged MainCamera.
		public static Camera main
		{
			get
			{
				foreach (Object o in Engine.FindObjects(typeof(Camera))) if (o is Camera c && c.enabled && c.go.tag == "MainCamera") return c;
				return null;
			}
		}
		/// A plain perspective from the camera's position along its forward (+z unrotated) over fieldOfView; z = depth.
		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			Transform t = transform;
			Vector3 d = Quaternion.Inverse(t.rotation) * (p - t.position);
			if (orthographic) return new Vector3(0.5f + d.x / (2 * orthographicSize * aspect), 0.5f + d.y / (2 * orthographicSize), d.z);
			float halfH = (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2) * d.z;
			if (Math.Abs(halfH) < 1e-6f) return new Vector3(0.5f, 0.5f, d.z);
			return new Vector3(0.5f + d.x / (2 * halfH * aspect), 0.5f + d.y / (2 * halfH), d.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 p) { Vector3 v = WorldToViewportPoint(p); return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z); }
	}

	public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }

	public sealed class Canvas : Behaviour
	{
		public Camera worldCamera;
		public RenderMode renderMode;
		public int sortingOrder;
		public float scaleFactor = 1f;
	}

	public sealed class Sprite : Object
	{
		internal Sprite() { }
		public Sprite(string name) { m_name = name; }
	}

	public class Texture : Object { }
	public sealed class Texture2D : Texture { public Texture2D(int width, int height) { } }

	public sealed class Material : Object
	{
		public Color color = Color.white;
		public Vector2 mainTextureOffset, mainTextureScale = Vector2.one;
		public Texture mainTexture;
		[NonSerialized] Dictionary<string, object> props = new Dictionary<string, object>();
		internal Material() { }
		public Material(string name) { m_name = name; }
		public Material(Material source)
		{
			m_name = source.name;
			color = source.color; mainTextureOffset = source.mainTextureOffset; mainTextureScale = source.mainTextureScale; mainTexture = source.mainTexture;
			props = new Dictionary<string, object>(source.props);
		}
		public void SetColor(string name, Color c) { if (name == "_Color") color = c; else props[name] = c; }
		public Color GetColor(string name) => name == "_Color" ? color : props.TryGetValue(name, out object v) && v is Color c ? c : default;
		public void SetFloat(string name, float f) => props[name] = f;
		public float GetFloat(string name) => props.TryGetValue(name, out object v) && v is float f ? f : 0f;
		public void SetTextureOffset(string name, Vector2 o) { if (name == "_MainTex") mainTextureOffset = o; else props[name] = o; }
		public Vector2 GetTextureOffset(string name) => name == "_MainTex" ? mainTextureOffset : props.TryGetValue(name, out object v) && v is Vector2 o ? o : default;
	}

	/// material gives this renderer its own copy on first use (as Unity); sharedMaterial is the shared one.
	public class Renderer : Component
	{
		internal Material[] m_Materials = new Material[0];
		internal bool m_Enabled = true;
		[NonSerialized] bool instanced;
		public bool enabled { get => m_Enabled; set => m_Enabled = value; }
		public bool isVisible => m_Enabled && go.activeInHierarchy;
		public Material sharedMaterial
		{
			get => m_Materials.Length > 0 ? m_Materials[0] : null;
			set { if (m_Materials.Length == 0) m_Materials = new Material[1]; m_Materials[0] = value; }
		}
		public Material[] sharedMaterials { get => (Material[])m_Materials.Clone(); set => m_Materials = (Material[])value.Clone(); }
		public Material material
		{
			get { if (m_Materials.Length == 0) m_Materials = new[] { new Material("Default-Material") }; Instance(); return m_Materials[0]; }
			set { sharedMaterial = value; instanced = true; }
		}
		public Material[] materials
		{
			get { Instance(); return (Material[])m_Materials.Clone(); }
			set { m_Materials = (Material[])value.Clone(); instanced = true; }
		}
		void Instance()
		{
			if (instanced) return;
			instanced = true;
			for (int i = 0; i < m_Materials.Length; i++)
				if (m_Materials[i] != null) m_Materials[i] = new Material(m_Materials[i]) { name = m_Materials[i].name + " (Instance)" };
		}
	}
	public sealed class MeshRenderer : Renderer { }
	public sealed class SkinnedMeshRenderer : Renderer { }

	public class Collider : Component
	{
		internal bool m_Enabled = true;
		public bool isTrigger;
		public bool enabled { get => m_Enabled; set => m_Enabled = value; }
		/// The nearest Rigidbody on this object or a parent.
		public Rigidbody attachedRigidbody
		{
			get { for (Transform t = transform; t != null; t = t.parentT) { var rb = t.go.GetComponent<Rigidbody>(); if (rb != null) return rb; } return null; }
		}
	}
	public sealed class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
	}
	public sealed class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
	}

	public sealed class Rigidbody : Component
	{
		public bool isKinematic, useGravity = true;
		public Vector3 velocity;
	}

	public enum LightType { Spot, Directional, Point }
	public sealed class Light : Behaviour
	{
		public LightType type = LightType.Directional;
		public Color color = Color.white;
		public float intensity = 1f, range = 10f;
	}
}
