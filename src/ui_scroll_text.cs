/*
 * Shows a floating message that shifts by an offset, then fades and rises over a set duration
 * before removing itself. initialize stores the width limit and parameters, fits the label, moves
 * the object and starts the tweens, in that order, because start_tween reads _parameter and the
 * moved position. When the position tween ends it calls finish, which stops all three tweens and
 * destroys the object one frame later.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class ui_scroll_text : MonoBehaviour
{
	/// <summary>
	/// By default the message is empty, with no offset, no rise and a duration of one second.
	/// </summary>
	public class parameter
	{
		public string _msg;
		public Vector3 _offset;
		public float _to_position_y;
		public float _duration;
		
		public parameter()
		{
			this._msg = string.Empty;
			this._offset = Vector3.zero;
			this._to_position_y = 0.0f;
			this._duration = 1.0f;
		}
	}

	public UILabel _label_text;
	public TweenPosition _tween_position;
	public TweenScale _tween_scale;
	public TweenAlpha _tween_alpha;
	
	private int _margine = 20;
	
	private bool _is_finish_requested;
	
	private int _max_width;
	private parameter _parameter;

	public void initialize( int p_max_width, parameter p_parameter )
	{
		this._max_width = p_max_width;
		this._parameter = p_parameter;
		
		this.set_content();
		this.set_position();
		this.start_tween();
	}

	private void set_content()
	{
		this.set_content__msg();
	}

	private void set_content__msg()
	{
		this._label_text.overflowMethod = UILabel.Overflow.ResizeFreely;
		this._label_text.text = this._parameter._msg;
		
		// The label is first sized freely to measure the text. If it is wider than the limit, the
		// width is capped and the height grows so the text wraps. For example, with a limit of 300
		// and text measuring 420, the width becomes 300 and the text wraps onto more lines.
		if ( this._max_width < this._label_text.width )
		{
			this._label_text.overflowMethod = UILabel.Overflow.ResizeHeight;
			this._label_text.width = this._max_width;
			this._label_text.ProcessText( false, true );
		}
	}

	private void set_position()
	{
		this.set_position__own_position();
	}

	private void set_position__own_position()
	{
		Vector3 l_current_position = this.transform.position;
		l_current_position += this._parameter._offset;
		this.transform.position = l_current_position;
	}

	private void set_position__near_point()
	{
		Vector3 l_position = Vector3.zero;
		mgr_input.singleton.get_touch_screen_position( out l_position );
		
		Vector3 l_position_screen = l_position;
		this.transform.position = mgr_gui.singleton.m_lst_source_cam.ScreenToWorldPoint( l_position_screen );
	}

	public void start_tween()
	{
		this._tween_alpha.eventReceiver = this.gameObject;
		this._tween_alpha.duration = this._parameter._duration;
		this._tween_alpha.ResetToBeginning();
		this._tween_alpha.enabled = true;
		
		// The rise is the length of the GUI camera's transform of (0, y, 0) into world space, so
		// the camera's position and scale affect it, and it is never negative. For example, with
		// the camera at the origin and no rotation or scale, a y of 0.5 rises by 0.5.
		Vector3 l_local_to_position = new Vector3( 0.0f, this._parameter._to_position_y, 0.0f );
		l_local_to_position = mgr_gui.singleton.m_lst_source_cam.transform.TransformPoint( l_local_to_position );
		
		Vector3 l_to_position = this.transform.position;
		l_to_position.y += l_local_to_position.magnitude;
		this._tween_position.worldSpace = true;
		this._tween_position.from = this.transform.position;
		this._tween_position.to  = l_to_position;
		this._tween_position.eventReceiver = this.gameObject;
		// The end of the position tween sends finish to this object, which ends the message's
		// lifetime.
		this._tween_position.callWhenFinished = "finish";
		this._tween_position.duration = this._parameter._duration;
		this._tween_position.ResetToBeginning();
		this._tween_position.enabled = true;
	}
    
    public void finish()
    {
		this._tween_position.enabled = false;
		this._tween_scale.enabled = false;
		this._tween_alpha.enabled = false;
        
		this.StartCoroutine( this.coroutine__finish() );
    }

	private IEnumerator coroutine__finish()
	{
		// Waits one frame so the object is not destroyed from inside the tween's finish callback.
		yield return null;
		UnityEngine.Object.DestroyImmediate( this.gameObject );
	}
	
	private void Update()
	{

	}
}
