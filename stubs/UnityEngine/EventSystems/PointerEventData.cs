// Stand-ins for UnityEngine.EventSystems.IPointerDownHandler, IPointerUpHandler and PointerEventData:
// plain stand-ins written from their callers. A host presses a control by calling its handler.
namespace UnityEngine.EventSystems
{
	public interface IPointerDownHandler
	{
		void OnPointerDown(PointerEventData eventData);
	}

	public interface IPointerUpHandler
	{
		void OnPointerUp(PointerEventData eventData);
	}

	public class PointerEventData
	{
	}
}
