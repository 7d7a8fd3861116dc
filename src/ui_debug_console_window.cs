/*
 * Holds the console window's controls. On Awake it creates the scrolling text list under an anchor
 * widget and then forwards the manager's update and remove calls straight to it. It turns the two
 * level inputs into the list's filter. Hide and clear go back through mgr_debug.singleton, and
 * pause/resume set Time.timeScale and swap which button is shown.
 */
using System.Collections.Generic;
using System;

using UnityEngine;

public class ui_debug_console_window : MonoBehaviour
{
	public GameObject	_prefab__ui_debug_text_list;
	public UIWidget		_transform_info__ui_debug_text_list;

	public	UIInput		_input_minlevel;
	public	UIInput		_input_maxlevel;

	public UIButton		_button_pause;
	public UIButton		_button_resume;

	private ui_debug_text_list	_ui_debug_text_list;

	void Awake()
	{
		initialize();
	}

	private void initialize( )
	{
		// Starts with the full int range so no log entry is filtered out until the user narrows
		// it.
		_input_minlevel.value = int.MinValue.ToString();
		_input_maxlevel.value = int.MaxValue.ToString();

		GameObject instantiated_object = (GameObject)GameObject.Instantiate( _prefab__ui_debug_text_list );
		if ( null == instantiated_object )
		{
			log_reporter.ReportError( "failed to instantiate ui debug text list prefab." );
			return;
		}

		_ui_debug_text_list = (ui_debug_text_list)instantiated_object.GetComponent( typeof( ui_debug_text_list ) );

		if ( null == _ui_debug_text_list )
		{
			log_reporter.ReportError( "falied to get ui_debug_text_list component." );
			return;
		}

		// Parented to the anchor widget so the list takes its placement from that widget.
		instantiated_object.transform.parent		= _transform_info__ui_debug_text_list.transform;
		instantiated_object.transform.localPosition = Vector3.zero;
		instantiated_object.transform.localScale	= Vector3.one;
	}

	public void update_debug_text_list( List<debug_text_item> p_debug_text_item_list )
	{
		_ui_debug_text_list.update_debug_text_list( p_debug_text_item_list );
	}

	public void remove_ui_debug_text_item_from_list( ui_debug_text_item p_debug_text_item )
	{
		_ui_debug_text_list.remove_ui_debug_text_item_from_list( p_debug_text_item );
	}

	public void on_click_update_list()
	{
		// Int32.Parse throws on empty or non-numeric text. Warnings and errors stay visible
		// whatever range is set here.
		int min = Int32.Parse( _input_minlevel.value );
		int max = Int32.Parse( _input_maxlevel.value );

		_ui_debug_text_list.set_level_range( min, max );
	}

	public void on_click_hide_list()
	{
		mgr_debug.singleton.hide_debug_console_window();
	}

	public void on_click_clear()
	{
		mgr_debug.singleton.clear_list();
	}

	public void on_click_pause()
	{
		// A scale of 0 stops scaled-time updates such as physics and WaitForSeconds waits. Resume
		// always restores 1, not any earlier scale.
		Time.timeScale = 0;
		_button_pause.gameObject.SetActive( false );
		_button_resume.gameObject.SetActive( true );
	}

	public void on_click_resume()
	{
		Time.timeScale = 1;
		_button_pause.gameObject.SetActive( true );
		_button_resume.gameObject.SetActive( false );
	}
}
