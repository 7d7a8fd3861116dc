using UnityEngine;

/// <summary>
/// The back key at the top left of the top menus (mgr_gui._button_top_left__back_key): it fades in
/// when a top menu takes it, and a click sends on_back to the screen it was given.
/// </summary>
public class ui_button_back_key : MonoBehaviour
{
	public TweenAlpha _tw_fade = null;

	GameObject _target = null;

	public void start_fade()
	{
		if (null == _tw_fade)
			return;

		_tw_fade.ResetToBeginning();
		_tw_fade.Play();
	}

	public void enable()
	{
		gameObject.SetActive(true);
	}

	public void on_back(GameObject p_target)
	{
		_target = p_target;
	}

	void OnClick()
	{
		if (null == _target)
			return;

		_target.SendMessage("on_back", SendMessageOptions.DontRequireReceiver);
	}
}
