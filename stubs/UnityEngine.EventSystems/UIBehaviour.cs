// Stand-in for Unity's UnityEngine.EventSystems (UIBehaviour, EventSystem): plain, only what src/ uses.
namespace UnityEngine.EventSystems
{
	public class UIBehaviour : MonoBehaviour
	{
	}

	public class EventSystem : UIBehaviour
	{
		public int pixelDragThreshold = 10;
	}
}
