/*
 * Drives a settings panel where the player picks the UI language, turns all sound on or off, or
 * jumps to stage 1. InitScene receives the current language and places the highlight frame and
 * sound marker. start_panel then registers the panel with mgr_gui, locks input, adds a background
 * layer and plays an opening tween whose finish callback runs start. Each language button stores
 * its choice in _change_lang and opens an OK/Cancel message; on confirm, that message calls
 * change_lange by name, which applies the language and refreshes text here and on the main UI.
 * end_panel plays the closing tween into finish, which removes the background.
 */
using UnityEngine;
using System.Collections.Generic;

public class ui_panel_change_lang : ui_panel_base
{
	public GameObject _bg_layer = null;
	public UILabel m_lbl_title = null;
	public UILabel m_lbl_explain = null;
	public UILabel m_lbl_sound = null;
	/// <summary>
	/// Highlight that is moved onto the entry of _lst_active_pos for the selected language.
	/// </summary>
	public GameObject _active_frame = null;
	/// <summary>
	/// Indexed by the integer value of e_language_type; a language whose value lies past the end
	/// falls back to entry 0.
	/// </summary>
	public List<Transform> _lst_active_pos;
	/// <summary>
	/// Entry 0 is the sound-on position and entry 1 the sound-off position, so the list needs at
	/// least two entries.
	/// </summary>
	public List<Transform> _lst_sound_pos;
	public GameObject _active_sound = null;
	
	/// <summary>
	/// Language the panel treats as selected; the button handlers set it before the player answers
	/// the confirmation.
	/// </summary>
	e_language_type _change_lang;
	
	/// <summary>
	/// Stays -1 unless set_depth gets a non-negative value; start_panel uses it for the panel and
	/// one less for the background.
	/// </summary>
	public int _panel_depth = -1;
	// Use this for initialization
	void Awake()
	{
	}
	
	void Start()
	{
		set_text();
	}
	
	// Update is called once per frame
	void Update()
	{
	}
	
	/// <summary>
	/// Sets _change_lang, which the language buttons compare against, so it should run before the
	/// player can press them.
	/// </summary>
	public void InitScene(e_language_type p_lang)
	{
		_change_lang = p_lang;
		int i_lang = (int)_change_lang;
		// Example: with 5 entries in _lst_active_pos and a language value of 7, 5 < 8, so the
		// frame goes to entry 0 and the value is logged.
		if (_lst_active_pos.Count < (i_lang + 1))
		{
			Debug.Log("change_lang : " + i_lang);
			i_lang = 0;
		}
		_active_frame.transform.localPosition = _lst_active_pos[i_lang].localPosition;
		// Only the muted case moves the sound marker; with music on, the marker keeps the position
		// it already has.
		if (mgr_sound.singleton.muteBgMusic == true)
		{
			_active_sound.transform.localPosition = _lst_sound_pos[1].localPosition;
		}
	}
	
	public void set_depth(int p_depth)
	{
		// Negative depths are ignored, keeping the previous value.
		if (p_depth < 0) return;
		
		_panel_depth = p_depth;
	}
	
	public void set_text()
	{
		m_lbl_title.text = table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.TEXT_CHANGE_LANGUAGE);
		m_lbl_explain.text = table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.TEXT_SELECT_LANGUAGE);
		m_lbl_sound.text = table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.SOUND_TEXT);
	}
	
	public override void start_panel()
	{
		mgr_gui.singleton._pl_change_lang = this;
		mgr_gui.adjust_depth(gameObject, _panel_depth);
		mgr_input.singleton.set_lock_control(true);
		
		// The shared background is created centered, then moved to this panel's layer and one
		// depth below it so it draws underneath; finish destroys it.
		_bg_layer = mgr_gui.singleton.create_ui_by_path("res_ui_base/panel/panel_bg", e_ui_anchor._e_center);
		if (null != _bg_layer)
		{
			_bg_layer.layer = gameObject.layer;
			mgr_gui.adjust_depth(_bg_layer, _panel_depth - 1);
		}
		
		// Without both tweens there is nothing to animate, so start runs at once.
		if (null == m_tw_end_alpha)
		{
			start();
			return;			
		}
		
		if (null == m_tw_start_scale)
		{
			start();
			return;			
		}
		
		m_tw_end_alpha.from = 0;
		m_tw_end_alpha.to = 1.0f;
		m_tw_end_alpha.ResetToBeginning();
		m_tw_end_alpha.enabled = true;
		
		// The scale tween grows only the Y axis from 0 to 1 and calls start by name on this object
		// when done, so start runs after the opening animation.
		m_tw_start_scale.eventReceiver = gameObject;
		m_tw_start_scale.callWhenFinished = "start";
		m_tw_start_scale.from.x = 1.0f;
		m_tw_start_scale.from.y = 0;
		m_tw_start_scale.from.z = 1.0f;
		m_tw_start_scale.to.x = 1.0f;
		m_tw_start_scale.to.y = 1.0f;
		m_tw_start_scale.to.z = 1.0f;
		m_tw_start_scale.ResetToBeginning();
		m_tw_start_scale.enabled = true;
	}
	
	public override void start()
	{		
		base.start();
	}
	
	public override void request_finish()
	{		
		base.request_finish();
	}
	
	public override void end_panel()
	{
		if (null == m_tw_end_alpha)
		{
			finish();
			return;			
		}
		
		if (null == m_tw_start_scale)
		{
			finish();
			return;			
		}
		
		// Closing mirrors the opening: it fades out, squashes Y to 0.01, then calls finish by
		// name.
		m_tw_end_alpha.from = 1.0f;
		m_tw_end_alpha.to = 0;
		m_tw_end_alpha.ResetToBeginning();
		m_tw_end_alpha.enabled = true;
		
		m_tw_start_scale.eventReceiver = gameObject;
		m_tw_start_scale.callWhenFinished = "finish";
		m_tw_start_scale.from.x = 1.0f;
		m_tw_start_scale.from.y = 1.0f;
		m_tw_start_scale.from.z = 1.0f;
		m_tw_start_scale.to.x = 1.0f;
		m_tw_start_scale.to.y = 0.01f;
		m_tw_start_scale.to.z = 1.0f;
		m_tw_start_scale.ResetToBeginning();
		m_tw_start_scale.enabled = true;		
	}
	
	public override void finish()
	{
		// The background is destroyed and cleared before base.finish, so a second finish finds
		// null and skips it.
		if (null != _bg_layer)
		{
			DestroyObject(_bg_layer);
			_bg_layer = null;
		}
		
		base.finish();
	}
	
	public void on_auto()
	{
		// Tapping the language already stored does nothing. The value is stored before the player
		// answers, so after Cancel _change_lang keeps the picked language and this button then
		// returns here.
		if (_change_lang == e_language_type._e_auto) return;
		
		_change_lang = e_language_type._e_auto;
		// The OK/Cancel message calls change_lange on this gameObject by name when confirmed;
		// every other language handler follows the same pattern.
		mgr_gui.singleton.show_msg(e_ui_msg_type._e_normal, "Language Change?", e_ui_msg._e_ok_cancel, gameObject, "change_lange");
	}
	
	public void on_korea()
	{
		if (_change_lang == e_language_type._e_ko) return;
		
		_change_lang = e_language_type._e_ko;
		mgr_gui.singleton.show_msg(e_ui_msg_type._e_normal, "Language Change?", e_ui_msg._e_ok_cancel, gameObject, "change_lange");
	}
	
	public void on_indonesia()
	{
		if (_change_lang == e_language_type._e_idn) return;
		
		_change_lang = e_language_type._e_idn;
		mgr_gui.singleton.show_msg(e_ui_msg_type._e_normal, "Language Change?", e_ui_msg._e_ok_cancel, gameObject, "change_lange");
	}
	
	public void on_english()
	{
		if (_change_lang == e_language_type._e_en) return;
		
		_change_lang = e_language_type._e_en;
		mgr_gui.singleton.show_msg(e_ui_msg_type._e_normal, "Language Change?", e_ui_msg._e_ok_cancel, gameObject, "change_lange");
	}
	
	public void on_thai()
	{
		if (_change_lang == e_language_type._e_th) return;
		
		_change_lang = e_language_type._e_th;
		mgr_gui.singleton.show_msg(e_ui_msg_type._e_normal, "Language Change?", e_ui_msg._e_ok_cancel, gameObject, "change_lange");
	}
	
	public void on_china()
	{
		if (_change_lang == e_language_type._e_ch) return;
		
		_change_lang = e_language_type._e_ch;
		mgr_gui.singleton.show_msg(e_ui_msg_type._e_normal, "Language Change?", e_ui_msg._e_ok_cancel, gameObject, "change_lange");
	}
	
	public void on_french()
	{
		if (_change_lang == e_language_type._e_french) return;
		
		_change_lang = e_language_type._e_french;
		mgr_gui.singleton.show_msg(e_ui_msg_type._e_normal, "Language Change?", e_ui_msg._e_ok_cancel, gameObject, "change_lange");
	}
	
	public void on_italy()
	{
		if (_change_lang == e_language_type._e_italy) return;
		
		_change_lang = e_language_type._e_italy;
		mgr_gui.singleton.show_msg(e_ui_msg_type._e_normal, "Language Change?", e_ui_msg._e_ok_cancel, gameObject, "change_lange");
	}
	
	public void on_dutch()
	{
		if (_change_lang == e_language_type._e_dut) return;
		
		_change_lang = e_language_type._e_dut;
		mgr_gui.singleton.show_msg(e_ui_msg_type._e_normal, "Language Change?", e_ui_msg._e_ok_cancel, gameObject, "change_lange");
	}
	
	public void on_spain()
	{
		if (_change_lang == e_language_type._e_spain) return;
		
		_change_lang = e_language_type._e_spain;
		mgr_gui.singleton.show_msg(e_ui_msg_type._e_normal, "Language Change?", e_ui_msg._e_ok_cancel, gameObject, "change_lange");
	}
	
	public void on_portu()
	{
		if (_change_lang == e_language_type._e_portu) return;
		
		_change_lang = e_language_type._e_portu;
		mgr_gui.singleton.show_msg(e_ui_msg_type._e_normal, "Language Change?", e_ui_msg._e_ok_cancel, gameObject, "change_lange");
	}
	
	public void on_russia()
	{
		if (_change_lang == e_language_type._e_russia) return;
		
		_change_lang = e_language_type._e_russia;
		mgr_gui.singleton.show_msg(e_ui_msg_type._e_normal, "Language Change?", e_ui_msg._e_ok_cancel, gameObject, "change_lange");
	}
	
	public void on_turky()
	{
		if (_change_lang == e_language_type._e_turky) return;
		
		_change_lang = e_language_type._e_turky;
		mgr_gui.singleton.show_msg(e_ui_msg_type._e_normal, "Language Change?", e_ui_msg._e_ok_cancel, gameObject, "change_lange");
	}
	
	public void on_japen()
	{
		if (_change_lang == e_language_type._e_jp) return;
		
		_change_lang = e_language_type._e_jp;
		mgr_gui.singleton.show_msg(e_ui_msg_type._e_normal, "Language Change?", e_ui_msg._e_ok_cancel, gameObject, "change_lange");
	}
	
	public void on_china_tr()
	{
		if (_change_lang == e_language_type._e_ch_tr) return;
		
		_change_lang = e_language_type._e_ch_tr;
		// Unlike the other handlers, this prompt comes from the coding-string table, using the
		// same entry as the panel title.
		string message = table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.TEXT_CHANGE_LANGUAGE);
		mgr_gui.singleton.show_msg(e_ui_msg_type._e_normal, message, e_ui_msg._e_ok_cancel, gameObject, "change_lange");
	}
	
	/// <summary>
	/// Runs as the message callback after the player confirms. It applies _change_lang through
	/// mgr_gui, then reloads this panel's labels from the coding-string table.
	/// </summary>
	public void change_lange()
	{
		mgr_gui.singleton.request_change_language(_change_lang);
		set_text();
		
		int i_lang = (int)_change_lang;
		// Same out-of-range fallback to entry 0 as InitScene.
		if (_lst_active_pos.Count < (i_lang + 1))
		{
			i_lang = 0;
		}
		_active_frame.transform.localPosition = _lst_active_pos[i_lang].localPosition;
		
		// reset_text_main_ui is called for five anchors so those parts of the main UI take new
		// text; the center anchor is not among them.
		mgr_gui.singleton.reset_text_main_ui(e_ui_anchor._e_left);
		mgr_gui.singleton.reset_text_main_ui(e_ui_anchor._e_right);
		mgr_gui.singleton.reset_text_main_ui(e_ui_anchor._e_bottom);
		mgr_gui.singleton.reset_text_main_ui(e_ui_anchor._e_bottom_left);
		mgr_gui.singleton.reset_text_main_ui(e_ui_anchor._e_bottom_right);
	}
	
	public void on_sound_on()
	{
		// A value of 0 under each of the three keys marks that sound group as unmuted, and
		// on_sound_off writes 1. The manager's mute flags are updated alongside the stored values.
		PlayerPrefs.SetInt("backsound2", 0);
		PlayerPrefs.SetInt("effectsound2", 0);
		PlayerPrefs.SetInt("character2", 0);
		
		mgr_sound.singleton.muteBgMusic = false;
		mgr_sound.singleton.muteSfx = false;
		mgr_sound.singleton.muteCharSnd = false;
		
		mgr_sound.singleton.do_music_play(mgr_sound.singleton._bgm_certify, 1.0f);
		_active_sound.transform.localPosition = _lst_sound_pos[0].localPosition;
	}
	
	public void on_sound_off()
	{
		PlayerPrefs.SetInt("backsound2", 1);
		PlayerPrefs.SetInt("effectsound2", 1);
		PlayerPrefs.SetInt("character2", 1);
		
		mgr_sound.singleton.muteBgMusic = true;
		mgr_sound.singleton.muteSfx = true;
		mgr_sound.singleton.muteCharSnd = true;
		
		mgr_sound.singleton.stop_music();
		_active_sound.transform.localPosition = _lst_sound_pos[1].localPosition;
	}
	
	public void on_goto_stage()
	{
		// Only asks for confirmation; goto_stage runs by name when the player picks OK.
		mgr_gui.singleton.show_msg(e_ui_msg_type._e_normal, "Go To Stage 1?", e_ui_msg._e_ok_cancel, gameObject, "goto_stage");
	}
	
	public void goto_stage()
	{
		// Takes the first quest with stage number 1 in the dictionary's enumeration order. If none
		// exists, mgr_ingame keeps its previous quest and storage is not touched.
		foreach(info_quest v in table_quest.singleton._dic_info.Values)
		{
			if (v.info_stage_num == 1)
			{
				mgr_ingame.singleton._info_quest = v;				
				mgr_storage.singleton.set_stage(1);
				break;	
			}
		}
		
		// The main menu, when present, is handed whatever quest mgr_ingame holds, even if no stage
		// 1 quest was found.
		if (mgr_gui.singleton._pl_main_menu != null)
			mgr_gui.singleton._pl_main_menu._info_quest = mgr_ingame.singleton._info_quest;
	}
	
	public void on_exit()
	{
		request_finish();
	}
	
	public override string type()
	{
		return type_name();
	}
	
	/// <summary>
	/// Static, so the panel's type string can be read without an instance; type() returns the same
	/// value.
	/// </summary>
	public static string type_name()
	{
		return "pl_change_lang";
	}
	
	/**on_back
	@return : true (해당 UI의 종료를 책임짐), false (UI의 종료를 책임지지 않음)*/
	public override bool on_back()
	{
		// Back closes through the same request_finish path as the exit button.
		request_finish();
		return true;
	}
}
