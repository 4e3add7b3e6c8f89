// Stand-in for Unity's UI, event system and event types (UnityEngine.UI, UnityEngine.EventSystems,
// UnityEngine.Events; not in this project): they keep what the code sets; a Button runs its listeners on a click.
namespace UnityEngine.UI
{
	public class Graphic : Behaviour { public Color color = Color.white; }
	public class Text : Graphic { public string text = ""; public int fontSize; }
	public class Image : Graphic { public Sprite sprite; public float fillAmount = 1; }
	// The host's click (the OnClick message) runs its onClick listeners, as the event system's click does.
	public class Button : MonoBehaviour
	{
		public Events.UnityEvent onClick = new Events.UnityEvent();
		void OnClick() => onClick.Invoke();
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public class UnityEvent
	{
		UnityAction calls;
		public void AddListener(UnityAction call) => calls += call;
		public void Invoke() => calls?.Invoke();
	}
}

namespace UnityEngine.EventSystems
{
	public class BaseEventData { }
	public class PointerEventData : BaseEventData { public Vector2 position; }
	public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
}
