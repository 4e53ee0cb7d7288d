// Stand-in for the engine's UI event types (UnityEngine.EventSystems PointerEventData and the
// pointer/drag handler interfaces). There is no event system: the host or a test builds the event
// data and calls a handler as a touch would.
namespace UnityEngine.EventSystems
{
	public class PointerEventData
	{
		public Vector2 position;
		public Camera pressEventCamera { get; set; }
	}

	public interface IPointerDownHandler
	{
		void OnPointerDown(PointerEventData eventData);
	}

	public interface IPointerUpHandler
	{
		void OnPointerUp(PointerEventData eventData);
	}

	public interface IDragHandler
	{
		void OnDrag(PointerEventData eventData);
	}
}
