// Stand-in for Unity's UnityEngine.UI selectables (Button, Slider): plain, only what src/ uses.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class Selectable : UIBehaviour
	{
	}

	public class Button : Selectable
	{
		public class ButtonClickedEvent : UnityEvent { }

		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}

	public class Slider : Selectable
	{
		float m_Value;

		public float value { get => m_Value; set => m_Value = Mathf.Clamp01(value); }
	}
}
