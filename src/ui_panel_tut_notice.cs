using UnityEngine;

/// <summary>
/// Tutorial notice: shows the string message_id and closes by itself after _finish_time seconds
/// (0 or less keeps it until the quest removes it).
/// </summary>
public class ui_panel_tut_notice : ui_panel_base
{
	public UILabel		_lbl_notice;

	public int			message_id		= 0;
	public float		_finish_time	= 0f;
	float				_t_cur			= 0f;

	void Update()
	{
		if( false == m_b_start || m_b_request_finish || _finish_time <= 0f )
		{
			return;
		}

		_t_cur += Time.deltaTime;
		if( _finish_time <= _t_cur )
		{
			request_finish();
		}
	}

	public override void start_panel()
	{
		mgr_gui.singleton._pl_tut_notice = this;

		if( null != _lbl_notice )
		{
			_lbl_notice.text = table_string.singleton.get_string_by_key( message_id );
		}

		_t_cur = 0f;
		base.start_panel();
	}

	public override void finish()
	{
		if( mgr_gui.singleton._pl_tut_notice == this )
		{
			mgr_gui.singleton._pl_tut_notice = null;
		}
		base.finish();
	}
}
