// Stand-in for NGUI's UICamera: the input dispatcher's shared state (the touch being handled, the
// object under the pointer, the input scheme). No input is read here; tests set these and send
// the NGUI messages (OnClick, OnPress...) themselves.
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public enum ControlScheme { Mouse, Touch, Controller }
	public enum ClickNotification { None, Always, BasedOnDelta }

	public class MouseOrTouch
	{
		// The object the touch is over.
		public GameObject current;
		public ClickNotification clickNotification = ClickNotification.Always;
	}

	public static MouseOrTouch currentTouch;
	public static ControlScheme currentScheme = ControlScheme.Mouse;
	public static GameObject hoveredObject;
}
