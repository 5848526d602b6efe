// Stand-in for Unity's UI (UnityEngine.UI) and its pointer events (UnityEngine.EventSystems).
// Nothing is drawn: the parts keep what they would show, and the start program prints it.
namespace UnityEngine {
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
}

namespace UnityEngine.UI {
	public class Graphic : Behaviour {
		public Color color = Color.white;
		public RectTransform rectTransform { get { return (RectTransform)transform; } }
	}

	public class Image : Graphic {
		public Sprite sprite;
		public float fillAmount = 1;
		/// <summary>
		/// Does nothing here; Unity resizes the image to its sprite's pixel size.
		/// </summary>
		public void SetNativeSize () { }
	}

	public class Text : Graphic {
		public string text = "";
		public TextAnchor alignment;
	}

	public class InputField : Behaviour {
		public string text = "";
	}

	public class ScrollRect : Behaviour {
		public bool inertia = true;
	}
}

namespace UnityEngine.EventSystems {
	public class PointerEventData {
		public Vector2 position, pressPosition, delta;
	}
	public interface IEventSystemHandler { }
	public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown (PointerEventData eventData); }
	public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp (PointerEventData eventData); }
	public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick (PointerEventData eventData); }
	public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter (PointerEventData eventData); }
	public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit (PointerEventData eventData); }
	public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag (PointerEventData eventData); }
	public interface IDragHandler : IEventSystemHandler { void OnDrag (PointerEventData eventData); }
	public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag (PointerEventData eventData); }
}
