/*
 * Polls in Update until the debug manager reports that it is initialized, then instantiates the
 * debug button prefab once and places it under the given widget at zero local position and unit
 * scale. _initialized is set only after success, so a failed attempt is tried again on the next
 * frame.
 */
using UnityEngine;

public class ui_panel_debug : MonoBehaviour
{
	public GameObject					_prefab__ui_show_debug_button;
	public UIWidget						_transform_info__ui_show_debug_button;


	private ui_show_debug_button		_ui_show_debug_button;

	private bool						_initialized = false;
	public bool							_b_show = false;

	private void Update()
	{
		if( _initialized )
		{
			return;
		}

		if( !mgr_debug.is_initialized() )
		{
			return;
		}

		var obj = Object.Instantiate( _prefab__ui_show_debug_button ) as GameObject;
		if( null == obj )
		{
			log_reporter.ReportError( "failed to instantiate ui show debug button." );
			return;
		}
		_ui_show_debug_button = obj.GetComponent( typeof( ui_show_debug_button ) ) as ui_show_debug_button;
		if( null == _ui_show_debug_button )
		{
			log_reporter.ReportError( "failed to get ui_show_debug_button." );
			// The instance is destroyed when it lacks the component, so retries do not leave
			// copies behind.
			Object.Destroy( obj );
			return;
		}
		obj.transform.parent = _transform_info__ui_show_debug_button.transform;
		obj.transform.localPosition = Vector3.zero;
		obj.transform.localScale = Vector3.one;

		_initialized = true;
	}
}
