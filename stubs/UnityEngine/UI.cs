// A plain stand-in for the Unity engine's UI (UnityEngine.UI): state only, nothing is drawn.
namespace UnityEngine.EventSystems
{
	public class UIBehaviour : MonoBehaviour { }
}

namespace UnityEngine.UI
{
	public abstract class Graphic : EventSystems.UIBehaviour
	{
		internal Color m_Color = Color.white;
		public bool raycastTarget = true;
		[System.NonSerialized] internal float fadeAlpha = 1f;
		public virtual Color color { get => m_Color; set => m_Color = value; }
		public RectTransform rectTransform => transform as RectTransform;
		/// Nothing is drawn: the target alpha is kept (Unity fades the renderer's alpha, not color).
		public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) => fadeAlpha = alpha;
		public void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha) { }
	}

	public abstract class MaskableGraphic : Graphic { }

	public class Text : MaskableGraphic
	{
		internal string m_Text = "";
		public int fontSize = 14;
		public virtual string text { get => m_Text; set => m_Text = value ?? ""; }
	}

	public class Image : MaskableGraphic
	{
		public enum Type { Simple, Sliced, Tiled, Filled }
		public Sprite sprite;
		public float fillAmount = 1f;
		public Type type;
	}

	public class Selectable : EventSystems.UIBehaviour
	{
		public bool interactable = true;
		public Graphic targetGraphic;
		public Image image { get => targetGraphic as Image; set => targetGraphic = value; }
	}

	public class Button : Selectable { }
}
