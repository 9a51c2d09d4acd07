// Stand-in for Unity's engine: UnityEngine.EventSystems. Not Unity: the host calls the handlers as a click would.
namespace UnityEngine.EventSystems
{
	public class PointerEventData
	{
	}

	public interface IPointerDownHandler
	{
		void OnPointerDown(PointerEventData eventData);
	}

	public interface IPointerUpHandler
	{
		void OnPointerUp(PointerEventData eventData);
	}

	public class EventSystem : Behaviour
	{
	}
}
