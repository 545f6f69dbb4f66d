// A plain stand-in for the Unity engine: Transform and RectTransform (hierarchy, local and world placement).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		[NonSerialized] internal Transform parentT;
		[NonSerialized] internal List<Transform> children = new List<Transform>();
		internal Vector3 m_LocalPosition;
		internal Quaternion m_LocalRotation = Quaternion.identity;
		internal Vector3 m_LocalScale = Vector3.one;

		internal Transform() { }

		public Vector3 localPosition { get => m_LocalPosition; set => m_LocalPosition = value; }
		internal Quaternion localRotation { get => m_LocalRotation; set => m_LocalRotation = value.normalized; }
		public Vector3 localScale { get => m_LocalScale; set => m_LocalScale = value; }

		public Vector3 position
		{
			get => parentT == null ? m_LocalPosition : parentT.TransformPoint(m_LocalPosition);
			set => m_LocalPosition = parentT == null ? value : parentT.InverseTransformPoint(value);
		}
		/// <summary>
		/// rotation, localRotation, lossyScale, TransformPoint, InverseTransformPoint and Find are
		/// internal here but public in Unity; eulerAngles, Rotate and LookAt are the public ways to
		/// turn a transform in this stub.
		/// </summary>
		internal Quaternion rotation
		{
			get => parentT == null ? m_LocalRotation : parentT.rotation * m_LocalRotation;
			set => localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value;
		}
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		internal Vector3 lossyScale => parentT == null ? m_LocalScale : Vector3.Scale(parentT.lossyScale, m_LocalScale);

		internal Vector3 TransformPoint(Vector3 p)
		{
			Vector3 v = m_LocalPosition + m_LocalRotation * Vector3.Scale(m_LocalScale, p);
			return parentT == null ? v : parentT.TransformPoint(v);
		}
		internal Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 v = parentT == null ? p : parentT.InverseTransformPoint(p);
			return Div(Quaternion.Inverse(m_LocalRotation) * (v - m_LocalPosition), m_LocalScale);
		}
		static Vector3 Div(Vector3 a, Vector3 b) => new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);

		/// In local space.
		public void Rotate(float x, float y, float z) => localRotation = m_LocalRotation * Quaternion.Euler(x, y, z);
		/// Forward (+z) toward the point, up as near the world's up as it can.
		public void LookAt(Vector3 worldPosition)
		{
			Vector3 d = worldPosition - position;
			if (d.sqrMagnitude > 1e-12f) rotation = Quaternion.LookRotation(d, Vector3.up);
		}

		// ---- hierarchy
		public Transform parent { get => parentT; set => SetParent(value, true); }
		public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();
		internal bool IsChildOf(Transform p) { for (Transform t = this; t != null; t = t.parentT) if (t == p) return true; return false; }
		/// A child by name, or a path of names ("Panel/Label").
		internal Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				Transform hit = null;
				foreach (Transform c in t.children) if (c.go.name == part) { hit = c; break; }
				if (hit == null) return null;
				t = hit;
			}
			return t;
		}

		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (ReferenceEquals(p, parentT)) return;
			if (p != null && p.IsChildOf(this)) { EngineHost.Print("SetParent: a transform can't be its own parent or grandparent"); return; }
			bool wasActive = go.activeInHierarchy;
			Vector3 wp = position, ws = lossyScale;
			Quaternion wr = rotation;
			parentT?.children.Remove(this);
			parentT = p;
			if (p != null) { p.children.Add(this); SetScene(p.go.sceneIndex); }
			if (worldPositionStays)
			{
				position = wp;
				rotation = wr;
				m_LocalScale = p == null ? ws : Div(ws, p.lossyScale);
			}
			if (go.activeInHierarchy != wasActive) Engine.ActivationChanged(go, !wasActive);
		}
		internal void SetScene(int s) { go.sceneIndex = s; foreach (Transform c in children) c.SetScene(s); }

		// sibling order among the parent's children (roots keep no order here)
		public int GetSiblingIndex() => parentT == null ? 0 : parentT.children.IndexOf(this);
		public void SetSiblingIndex(int index)
		{
			if (parentT == null) return;
			List<Transform> l = parentT.children;
			l.Remove(this);
			l.Insert(Math.Max(0, Math.Min(index, l.Count)), this);
		}
		public void SetAsFirstSibling() => SetSiblingIndex(0);
		public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);
	}

	/// A UI transform: the rect comes from the parent's rect, the anchors and sizeDelta (a root canvas is the screen).
	public sealed class RectTransform : Transform
	{
		public enum Axis { Horizontal }
		public Vector2 anchorMin = new Vector2(0.5f, 0.5f);
		public Vector2 anchorMax = new Vector2(0.5f, 0.5f);
		public Vector2 sizeDelta = new Vector2(100, 100);
		public Vector2 pivot = new Vector2(0.5f, 0.5f);

		internal RectTransform() { }

		internal static RectTransform Replace(Transform t)
		{
			var r = new RectTransform { go = t.go, parentT = t.parentT, children = t.children, m_LocalPosition = t.m_LocalPosition, m_LocalRotation = t.m_LocalRotation, m_LocalScale = t.m_LocalScale };
			foreach (Transform c in r.children) c.parentT = r;
			if (t.parentT != null) t.parentT.children[t.parentT.children.IndexOf(t)] = r;
			t.go.comps[t.go.comps.IndexOf(t)] = r;
			t.children = new List<Transform>();
			t.destroyed = true;
			return r;
		}

		Vector2 ParentSize()
		{
			if (parentT is RectTransform p) return p.rect.size;
			return new Vector2(Screen.width, Screen.height);
		}
		bool IsRootCanvas => !(parentT is RectTransform) && go.GetComponent<Canvas>() != null;
		public Rect rect
		{
			get
			{
				Vector2 size = IsRootCanvas ? new Vector2(Screen.width, Screen.height) : sizeDelta + Vector2.Scale(anchorMax - anchorMin, ParentSize());
				return new Rect(-pivot.x * size.x, -pivot.y * size.y, size.x, size.y);
			}
		}
		/// <summary>
		/// The axis argument is ignored, and only sizeDelta.x changes; Unity's Axis also has
		/// Vertical, and for it Unity's method sets the height.
		/// </summary>
		public void SetSizeWithCurrentAnchors(Axis axis, float size) => sizeDelta.x = size - ParentSize().x * (anchorMax.x - anchorMin.x);
	}
}
