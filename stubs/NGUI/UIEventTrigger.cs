// Stand-in for NGUI's UIEventTrigger: runs its delegate lists on the NGUI messages it gets while
// enabled ("OnClick", and "OnPress" true / false for onPress / onRelease), with current set to it.
using System.Collections.Generic;
using UnityEngine;

public class UIEventTrigger : MonoBehaviour
{
	// The trigger whose delegates are running.
	public static UIEventTrigger current;

	public List<EventDelegate> onClick = new List<EventDelegate>();
	public List<EventDelegate> onPress = new List<EventDelegate>();
	public List<EventDelegate> onRelease = new List<EventDelegate>();

	void OnClick()
	{
		fire(onClick);
	}

	void OnPress(bool pressed)
	{
		fire(pressed ? onPress : onRelease);
	}

	void fire(List<EventDelegate> list)
	{
		if (!enabled)
		{
			return;
		}
		UIEventTrigger before = current;
		current = this;
		EventDelegate.Execute(list);
		current = before;
	}
}
