/*
 * A modal yes/no continue prompt with an optional countdown that picks "no" when time runs out.
 * start_panel turns off the UI 3D and main effect cameras, puts a background layer one depth below
 * the panel, fills the labels and hands the hidden-event condition to mgr_quest. finish destroys
 * that background and restores the cameras. Yes, no, back and timeout each run their bound
 * callback, if any, and then request_finish.
 */
using UnityEngine;

public class ui_panel_continue : ui_panel_base
{
	public bool _auto_del;

	/// <summary>
	/// Countdown length in seconds. set_text overwrites it with the table limit, so a value from
	/// set_self_destroy survives only if it is set after set_text runs.
	/// </summary>
	public float _t_hold;

	public float _t_cur;

	public UILabel _lbl_msg;

	public UILabel _lbl_expire;

	public UILabel _lbl_cash;

	public UILabel _lbl_caption;

	public UILabel _lbl_yes;

	public UILabel _lbl_no;

	public qt_condi _condi_evt_hidden;

	public obj_quest _o_qt_evt_hidden;

	/// <summary>
	/// Set by on_yes so that the timeout and back paths skip the no-callback.
	/// </summary>
	public bool _b_yes;

	public EventDelegate _evt_yes = new EventDelegate();

	public EventDelegate _evt_no = new EventDelegate();

	/// <summary>
	/// Format string that takes the minutes and seconds text as its first two arguments.
	/// </summary>
	public string _str_t_expire = string.Empty;

	private string _str_min = string.Empty;

	private string _str_sec = string.Empty;

	private GameObject _bg_layer;

	/// <summary>
	/// UI 3D camera state saved in start_panel and restored in finish.
	/// </summary>
	private bool _save_3d_cam;

	private bool _use;

	private void Start()
	{
	}

	private void Update()
	{
		if (_auto_del)
		{
			_t_cur += Time.deltaTime;
			if (_t_cur >= _t_hold)
			{
				// A timeout counts as "no" unless yes was already chosen.
				if (!_b_yes && _evt_no != null)
				{
					_evt_no.Execute();
				}
				request_finish();
				// Clearing _auto_del stops Update, so the timeout fires only once.
				_t_cur = 0f;
				_auto_del = false;
			}
			else
			{
				// Remaining whole seconds, padded to two digits each. For example, hold 90 and
				// elapsed 4.3 gives 85, which shows as "01" and "25".
				int num = (int)(_t_hold - _t_cur);
				int num2 = num / 60;
				int num3 = num % 60;
				if (num2 < 10)
				{
					_str_min = "0" + num2;
				}
				else
				{
					_str_min = num2.ToString();
				}
				if (num3 < 10)
				{
					_str_sec = "0" + num3;
				}
				else
				{
					_str_sec = num3.ToString();
				}
				if (null != _lbl_expire)
				{
					_lbl_expire.text = string.Format(_str_t_expire, _str_min, _str_sec);
				}
			}
		}
	}

	public void set_text()
	{
		if (null != _lbl_msg)
		{
			_lbl_msg.text = table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.PLAY_CONTINUE_ASK_TEXT);
		}
		if (null != _lbl_expire)
		{
			_str_t_expire = table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.CLOSING_WINDOW_ALARM_TEXT);
			// Blank minutes and seconds until Update starts filling them.
			_lbl_expire.text = string.Format(_str_t_expire, string.Empty, string.Empty);
		}
		if (null != _lbl_cash)
		{
			_lbl_cash.text = table_common.singleton.get_constant(ZENVOVIA.e_constant.CONSTANT_HIDDEN_CONTINUE_CASH_COST).ToString();
		}
		if (null != _lbl_caption)
		{
			_lbl_caption.text = table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.CONTINUE);
		}
		if (null != _lbl_yes)
		{
			_lbl_yes.text = table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.CONTINUE);
		}
		if (null != _lbl_no)
		{
			_lbl_no.text = table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.GIVE_UP_DUNGEON_BUTTON_TEXT);
		}
		_t_hold = (float)table_common.singleton.get_constant(ZENVOVIA.e_constant.CONSTANT_HIDDEN_CONTINUE_LIMIT_TIME_SEC);
	}

	public void on_yes()
	{
		_b_yes = true;
		if (_evt_yes != null)
		{
			_evt_yes.Execute();
		}
		request_finish();
	}

	public void on_no()
	{
		if (_evt_no != null)
		{
			_evt_no.Execute();
		}
		request_finish();
	}

	public void set_cb_no(MonoBehaviour p_mono, string p_func)
	{
		if (_evt_no != null)
		{
			_evt_no.Set(p_mono, p_func);
		}
	}

	public void set_cb_yes(MonoBehaviour p_mono, string p_func)
	{
		if (_evt_yes != null)
		{
			_evt_yes.Set(p_mono, p_func);
		}
	}

	public void set_self_destroy(float p_time)
	{
		_auto_del = true;
		_t_hold = p_time;
		_t_cur = 0f;
	}

	public override string type()
	{
		return type_name();
	}

	public static string type_name()
	{
		return "ui_panel_continue";
	}

	public override bool on_back()
	{
		// After yes, back only closes the panel and does not fire the no-callback.
		if (_b_yes)
		{
			request_finish();
			return true;
		}
		if (_evt_no != null)
		{
			_evt_no.Execute();
		}
		request_finish();
		return true;
	}

	public override void start_panel()
	{
		if (null != mgr_gui.singleton._ui_3d_cam)
		{
			_save_3d_cam = mgr_gui.singleton._ui_3d_cam.enabled;
		}
		mgr_gui.singleton.set_ui_3d_cam(false);
		mgr_input.singleton.set_main_eff_cam(false);
		// The panel sits at depth 25 and its background at 24, just behind it.
		int num = 25;
		mgr_gui.adjust_depth(base.gameObject, num);
		_bg_layer = mgr_gui.singleton.create_ui_by_path("res_ui_base/panel/panel_bg", e_ui_anchor._e_center);
		if (null != _bg_layer)
		{
			_bg_layer.SetActive(value: true);
			_bg_layer.layer = base.gameObject.layer;
		}
		mgr_gui.adjust_depth(_bg_layer.gameObject, num - 1);
		set_text();
		// Passes this panel's condition to the quest manager when the prompt opens.
		mgr_quest.singleton._condi_evt_hidden = _condi_evt_hidden;
		base.start_panel();
	}

	public override void start()
	{
		base.start();
	}

	public override void end_panel()
	{
		// Fades alpha from 1 to 0 and squashes the y scale to 0.01. The scale tween calls finish
		// when it ends. If either tween is missing, finish runs at once.
		if (!(null == m_tw_end_alpha))
		{
			if (!(null == m_tw_start_scale))
			{
				m_tw_end_alpha.from = 1f;
				m_tw_end_alpha.to = 0f;
				m_tw_end_alpha.ResetToBeginning();
				m_tw_end_alpha.enabled = true;
				m_tw_start_scale.eventReceiver = base.gameObject;
				m_tw_start_scale.callWhenFinished = "finish";
				m_tw_start_scale.from.x = 1f;
				m_tw_start_scale.from.y = 1f;
				m_tw_start_scale.from.z = 1f;
				m_tw_start_scale.to.x = 1f;
				m_tw_start_scale.to.y = 0.01f;
				m_tw_start_scale.to.z = 1f;
				m_tw_start_scale.ResetToBeginning();
				m_tw_start_scale.enabled = true;
				return;
			}
			finish();
		}
		else
		{
			finish();
		}
	}

	public override void finish()
	{
		if ((bool)_bg_layer)
		{
			Object.DestroyObject(_bg_layer);
			_bg_layer = null;
		}
		mgr_gui.singleton.set_ui_3d_cam(_save_3d_cam);
		// The main effect camera is turned back on unconditionally, while the UI 3D camera returns
		// to its saved state.
		mgr_input.singleton.set_main_eff_cam(true);
		base.finish();
	}
}
