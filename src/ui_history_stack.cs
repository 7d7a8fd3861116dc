using UnityEngine;

/// <summary>
/// A panel rebuilt from the history (mgr_gui.create_history): it shows itself for its _info.
/// </summary>
public class ui_history_stack : MonoBehaviour
{
	public ui_history_info	_info	= null;

	public void process_history()
	{
		gameObject.SetActive( null != _info );
	}
}
