// A plain stand-in for the Unity engine's UI (UnityEngine.UI): state only, nothing is drawn.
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

	public class Button : Selectable { }
}
