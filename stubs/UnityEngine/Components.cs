// A plain stand-in for the Unity engine: audio, animator, camera, canvas, renderers, materials, sprites, colliders, rigidbody.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// A blank clip: a name.
	public sealed class AudioClip : Object
	{
		public AudioClip(string name) { m_name = name; }
	}

	/// Plays nothing; Play/PlayOneShot print "[sound] <clip>", Stop prints "[sound stop] <clip>".
	/// A clip sounds for a second, or until Stop when looping.
	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		[NonSerialized] AudioClip main, shot;
		[NonSerialized] double mainUntil, shotUntil;    // < 0: until stopped

		bool Audible => m_Enabled && go != null && go.activeInHierarchy;
		bool Sounding(AudioClip c, double until) => c != null && (until < 0 || Engine.time < until);
		public bool isPlaying => Audible && (Sounding(main, mainUntil) || Sounding(shot, shotUntil));

		double Begin(AudioClip c, bool looping)
		{
			EngineHost.Print("[sound] " + c.name);
			return looping ? -1 : Engine.time + 1;
		}
		public void Play() { if (clip != null && Audible) { main = clip; mainUntil = Begin(clip, loop); } }
		public void PlayOneShot(AudioClip c, float volumeScale) { if (c != null && Audible) { shot = c; shotUntil = Begin(c, false); } }
		public void Stop()
		{
			if (Audible && Sounding(main, mainUntil)) EngineHost.Print("[sound stop] " + main.name);
			else if (Audible && Sounding(shot, shotUntil)) EngineHost.Print("[sound stop] " + shot.name);
			main = shot = null;
		}
	}

	/// Animates nothing.
	public sealed class Animator : Behaviour
	{
		/// No animation is played; what the game hears of one is its clip's end event: switched on, the animator
		/// calls endEvent on the scripts of its GameObject after length seconds (Unity keeps both in the clip).
		public string endEvent;
		public float length = 1f;
		[NonSerialized] double endsAt = -1;
		static readonly List<Animator> playing = new List<Animator>();

		public new bool enabled
		{
			get => m_Enabled;
			set
			{
				if (value && !m_Enabled && !string.IsNullOrEmpty(endEvent)) { endsAt = Engine.time + length; playing.Add(this); }
				m_Enabled = value;
			}
		}

		/// Back to the default state: the clip starts again.
		public void Rebind() { if (endsAt >= 0) endsAt = Engine.time + length; }

		internal static void Tick()
		{
			foreach (Animator a in playing.ToArray())
			{
				if (a.destroyed || !a.m_Enabled) { playing.Remove(a); a.endsAt = -1; continue; }
				if (Engine.time < a.endsAt || !a.gameObject.activeInHierarchy) continue;
				playing.Remove(a);
				a.endsAt = -1;
				foreach (MonoBehaviour mb in a.gameObject.GetComponents<MonoBehaviour>()) Engine.Send(mb, a.endEvent);
			}
		}

		internal static void Forget() => playing.Clear();
	}

	public sealed class Camera : Behaviour
	{
		const float FieldOfView = 60f;
		/// A plain perspective from the camera's position along its forward (+z when unrotated) over a 60 degree
		/// (vertical) field of view and the screen's aspect; z = the depth in front of the camera.
		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			Transform t = transform;
			Vector3 d = Quaternion.Inverse(t.rotation) * (p - t.position);
			float halfH = (float)Math.Tan(FieldOfView * Mathf.Deg2Rad / 2) * d.z;
			if (Math.Abs(halfH) < 1e-6f) return new Vector3(0.5f, 0.5f, d.z);
			float aspect = (float)Screen.width / Screen.height;
			return new Vector3(0.5f + d.x / (2 * halfH * aspect), 0.5f + d.y / (2 * halfH), d.z);
		}
	}

	public sealed class Canvas : Behaviour
	{
		public Camera worldCamera;
	}

	public sealed class Sprite : Object
	{
		public Sprite(string name) { m_name = name; }
	}

	public sealed class Material : Object
	{
		public Color color = Color.white;
		internal Material() { }
		public Material(string name) { m_name = name; }
		public Material(Material source) { m_name = source.name; color = source.color; }
	}

	/// material gives this renderer its own copy of its shared one on first use (as Unity).
	public class Renderer : Component
	{
		internal Material m_Material;
		[NonSerialized] bool instanced;
		public Material material
		{
			get
			{
				if (!instanced) m_Material = m_Material == null ? new Material("Default-Material (Instance)") : new Material(m_Material) { name = m_Material.name + " (Instance)" };
				instanced = true;
				return m_Material;
			}
			set { m_Material = value; instanced = true; }
		}
	}
	public sealed class MeshRenderer : Renderer { }

	public class Collider : Component
	{
		internal bool m_Enabled = true;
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

	public sealed class Rigidbody : Component { }
}
