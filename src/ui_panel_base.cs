using UnityEngine;

/// <summary>
/// Base of every panel. A panel opens with start_panel, which plays the opening tweens and calls
/// start when they end; request_finish plays the closing tweens through end_panel, which calls
/// finish when they end; finish tells mgr_gui the panel is gone and destroys it.
/// Panels without their tweens open and close at once.
/// </summary>
public class ui_panel_base : MonoBehaviour
{
	// tweens set in the prefab: fade, slide and scale in/out
	public TweenPosition		m_tw_end_pos;
	public TweenAlpha			m_tw_end_alpha;
	public TweenScale			m_tw_start_scale;
	public TweenAlpha			m_tw_alpha;

	// the slide's authored ends, kept so closing plays the same path back
	public Vector3				_v_from	= Vector3.zero;
	public Vector3				_v_to	= Vector3.zero;

	public UITweener.Method		_tw_s_method;	// opening
	public UITweener.Method		_tw_e_method;	// closing

	public bool					m_b_start			= false;	//!< start has run
	public bool					m_b_request_finish	= false;	//!< closing has begun
	public bool					m_lock_button		= false;	//!< buttons ignored while opening or closing

	//! called once when the panel starts to close (tutorial pointers on this panel)
	public query_ui				_callback = null;

	/// <summary>
	/// The depth of the panel's UIPanel; 0 without one.
	/// </summary>
	public int depth
	{
		get
		{
			UIPanel l_pl = GetComponent<UIPanel>();
			if( null == l_pl ) {
				return 0;
			}
			return l_pl.depth;
		}
		set
		{
			UIPanel l_pl = GetComponent<UIPanel>();
			if( null != l_pl ) {
				l_pl.depth = value;
			}
		}
	}

	/// <summary>
	/// The key mgr_gui registers the panel under; an empty type is not registered.
	/// </summary>
	public virtual string type()
	{
		return string.Empty;
	}

	/// <summary>
	/// Fades in and unfolds the height from 0; start runs when the scale tween ends.
	/// </summary>
	public virtual void start_panel()
	{
		m_lock_button = true;

		if( null == m_tw_end_alpha || null == m_tw_start_scale ) {
			start();
			return;
		}

		m_tw_end_alpha.from = 0f;
		m_tw_end_alpha.to = 1f;
		m_tw_end_alpha.ResetToBeginning();
		m_tw_end_alpha.enabled = true;

		m_tw_start_scale.method = _tw_s_method;
		m_tw_start_scale.eventReceiver = gameObject;
		m_tw_start_scale.callWhenFinished = "start";
		m_tw_start_scale.from = new Vector3( 1f, 0f, 1f );
		m_tw_start_scale.to = Vector3.one;
		m_tw_start_scale.ResetToBeginning();
		m_tw_start_scale.enabled = true;
	}

	/// <summary>
	/// The panel is open: buttons work and mgr_gui knows it (back key).
	/// </summary>
	public virtual void start()
	{
		m_b_start = true;
		m_lock_button = false;

		if( null != mgr_gui.singleton ) {
			mgr_gui.singleton.add_ui_pl( this );
		}
	}

	/// <summary>
	/// Starts closing once; later requests are ignored.
	/// </summary>
	public virtual void request_finish()
	{
		if( m_b_request_finish ) {
			return;
		}
		m_b_request_finish = true;
		m_lock_button = true;

		if( null != _callback ) {
			_callback( this );
		}

		end_panel();
	}

	/// <summary>
	/// Fades out and folds the height to 0.01; finish runs when the scale tween ends.
	/// </summary>
	public virtual void end_panel()
	{
		if( null == m_tw_end_alpha || null == m_tw_start_scale ) {
			finish();
			return;
		}

		m_tw_end_alpha.from = 1f;
		m_tw_end_alpha.to = 0f;
		m_tw_end_alpha.ResetToBeginning();
		m_tw_end_alpha.enabled = true;

		m_tw_start_scale.method = _tw_e_method;
		m_tw_start_scale.eventReceiver = gameObject;
		m_tw_start_scale.callWhenFinished = "finish";
		m_tw_start_scale.from = Vector3.one;
		m_tw_start_scale.to = new Vector3( 1f, 0.01f, 1f );
		m_tw_start_scale.ResetToBeginning();
		m_tw_start_scale.enabled = true;
	}

	/// <summary>
	/// The panel is gone: mgr_gui forgets it and the object is destroyed.
	/// </summary>
	public virtual void finish()
	{
		if( null != mgr_gui.singleton ) {
			mgr_gui.singleton.remove_ui_pl( this );
		}

		Destroy( gameObject );
	}

	/// <summary>
	/// Back key; true when the panel handled it.
	/// </summary>
	public virtual bool on_back()
	{
		return false;
	}

	public bool is_able_to_go_back()
	{
		return false == m_lock_button;
	}

	public virtual void request_hide()
	{
	}

	public virtual void request_show()
	{
	}

	//! called when the language changes
	public virtual void reset_text()
	{
	}

	public virtual void calc_stamina()
	{
	}

	// tutorial: the control a pointer shows, and what pressing it does
	public virtual Transform get_ui_tf_by_index( int p_idx )
	{
		return null;
	}

	public virtual void apply_ui_by_index( int p_idx )
	{
	}

	public virtual void apply_ui_by_index( qt_condi p_condi )
	{
	}
}
