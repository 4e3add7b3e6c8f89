// Stand-in for Unity's UI and event system types (UnityEngine.UI, UnityEngine.EventSystems; not in this project):
// they keep what the code sets.
namespace UnityEngine.UI
{
	public class Graphic : Behaviour { public Color color = Color.white; }
	public class Text : Graphic { public string text = ""; public int fontSize; }
	public class Image : Graphic { public Sprite sprite; public float fillAmount = 1; }
}

namespace UnityEngine.EventSystems
{
	public class BaseEventData { }
	public class PointerEventData : BaseEventData { public Vector2 position; }
	public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
}
