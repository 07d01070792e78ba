// Stand-in for Unity's UI and event system (UnityEngine.UI, UnityEngine.EventSystems): the text, image
// and pointer data that the game reads and writes. Nothing is drawn.
namespace UnityEngine
{
	public class RectTransform
	{
		public Vector3 position;
		public Vector2 sizeDelta;
	}
}

namespace UnityEngine.UI
{
	public class Graphic : Component
	{
		public RectTransform rectTransform = new RectTransform();
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Image : Graphic
	{
		public float fillAmount = 1;
	}
}

namespace UnityEngine.EventSystems
{
	public class BaseEventData
	{
	}

	public class PointerEventData : BaseEventData
	{
		public int pointerId;
		public Vector2 position;
	}
}
