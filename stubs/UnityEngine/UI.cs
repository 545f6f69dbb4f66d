// A plain stand-in for the Unity engine's UI (UnityEngine.UI) and its wired events (UnityEngine.Events): state only, nothing is drawn.
namespace UnityEngine.UI
{
	public abstract class Graphic : MonoBehaviour
	{
		internal Color m_Color = Color.white;
		public virtual Color color { get => m_Color; set => m_Color = value; }
		/// Nothing is drawn, so nothing fades (Unity fades the rendered alpha, not color).
		public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) { }
	}

	public class Text : Graphic
	{
		internal string m_Text = "";
		public virtual string text { get => m_Text; set => m_Text = value ?? ""; }
	}

	public class Image : Graphic
	{
		public Sprite sprite;
	}

	public class Selectable : MonoBehaviour { }

	public class Button : Selectable
	{
		public class ButtonClickedEvent : Events.UnityEvent { }
		/// Wired in the prefab's description; the host invokes it when the player presses the shown button.
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}
}

namespace UnityEngine.Events
{
	/// A call the inspector wires: a public method of a component by name, with the object it passes when it takes one.
	/// Cloned with its prefab: the target and the argument point at the clones.
	public class UnityEvent
	{
		internal Component m_Target;
		internal string m_MethodName;
		internal Object m_Argument;

		public string GetPersistentMethodName() => m_MethodName;
		public Object GetPersistentArgument() => m_Argument;

		public void Invoke()
		{
			if (Object.IsNull(m_Target)) return;
			object[] args = m_Argument != null ? new object[] { m_Argument } : new object[0];
			m_Target.GetType().GetMethod(m_MethodName, System.Array.ConvertAll(args, a => a.GetType())).Invoke(m_Target, args);
		}
	}
}
