/*
 * Shows the player's profile and settings menu: localized labels, VIP and team level, experience
 * progress, account, server and guild. The panel opens above other UI with a full-screen
 * background one depth below it. It locks camera input while open and tweens in and out with a
 * delay of _f_delay. The menu handlers open further popups at two depths higher and guard against
 * double clicks with mgr_gui's button lock. Leaving a guild goes through a confirmation dialog, a
 * web request and a completion message.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class ui_panel_player_info : ui_panel_base {
    // ------------------------------------- member --------------------------------------
    public GameObject _bg_layer;
    public UIButton _btn_country;
    public GameObject _obj_coupon;

    public List<UILabel> _lst_text;
    public List<UILabel> _lst_attr;
    public List<UILabel> _lst_ui_txt;

    public Transform _trs_default;

    private util_avatar_slot_info _z_avatar_slot_info;	
    private ui_avatar_slot_base _z_avatar_slot;

    /// <summary>
    /// Sorting depth from set_depth. The background uses one less so it draws behind the panel, and
    /// popups opened from the menu use two more.
    /// </summary>
    private int _panel_depth;	
    public float _f_delay = 0.2f;	// 숫자가 뜬금 없자만, 해당 패널이 끝 난후, 다음 패널의 시작 알파를 먼저 적용하려는 목적이므로 괜찬 아자.

    // ---------------------------------- method -----------------------------------

    void Awake() {
    }

	// Use this for initialization
	void Start () {
    	// Labels and the country icon are filled once, when Unity first runs this component.
    	set_text();
		change_country();
	}	

    // Update is called once per frame
    void Update () {
    }

    public void InitScene() {
    }

    public void update_default_avt() {
    }

    /// <summary>
    /// Fills the labels by fixed index, so _lst_ui_txt needs at least 12 entries, _lst_text 6 and
    /// _lst_attr 8, in the order the prefab lays them out.
    /// </summary>
    public void set_text(){
		_lst_ui_txt[0].text = table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.GAME_SETTING);
		_lst_ui_txt[1].text = table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.CHANGE_NICKNAME);
		_lst_ui_txt[2].text = table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.CHANGE_CHIEF_AVATAR);
		_lst_ui_txt[3].text = table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.CONNECT_AUTH);
		_lst_ui_txt[4].text = table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.GAME_OPTION);
		_lst_ui_txt[5].text = table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.CHANGE_SERVER);
		_lst_ui_txt[6].text = table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.BLOCK_USER_LIST);
		_lst_ui_txt[7].text = table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.OFFICIAL_SITE);
		_lst_ui_txt[8].text = table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.QNA);
		_lst_ui_txt[9].text = table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.INPUT_COUPON);
		_lst_ui_txt[10].text = table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.GUILD_SECEDE_MEMBER_TEXT);
		_lst_ui_txt[11].text = table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.INPUT_COUPON);

		_lst_text[0].text = table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.PLAY_INFO);
		_lst_text[1].text = table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.TEAM_EXP);
		_lst_text[2].text = table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.ACCOUNT_ID);
		_lst_text[3].text = table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.SERVER);
		_lst_text[4].text = table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.GUILD);
		_lst_text[5].text = table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.GUILD_ID);

		_lst_attr[0].text = string.Format("VIP {0}", FenteRio.web.singleton._user_info._st_player._st_vip._level);

		obj_control self_control = mgr_obj.singleton.get_self_control();
		ulong exp = 0;
		// In single mode exp stays 0, so the level shown is whatever getRank returns for zero
		// experience.
		if (!mgr_network.singleton._b_single) {
			exp = FenteRio.web.singleton._user_info._exp;
		}
		int rank = mgr_obj.singleton.getRank(exp);
		_lst_attr[1].text = string.Format("{0} {1}", "Team Lv", rank);
		_lst_attr[2].text = FenteRio.web.singleton._user_info._name;

		ulong cur_exp = exp;
		ulong need_exp = 0;
		ulong gain_exp = 0;
		info_player next_info = null;
		// Progress is counted within the current level. For example, rank 3 with total 100, next
		// level total 250 and exp 160 shows "60/150".
		info_player cur_info = table_player.singleton._dic_info[rank];
		gain_exp = cur_exp - (ulong)cur_info.info_total_exp;
		// The next level is looked up only while the table holds more entries than rank; otherwise
		// the label reads MAX/MAX.
		if (table_player.singleton._dic_info.Count > rank) {
			next_info = table_player.singleton._dic_info[rank + 1];
		}
		if (null != next_info) {
			need_exp = (ulong)next_info.info_total_exp - (ulong)cur_info.info_total_exp;
			_lst_attr[3].text = string.Format("{0}/{1}", gain_exp, need_exp);
		} else {
			_lst_attr[3].text = "MAX/MAX";
		}

		_lst_attr[4].text = FenteRio.web.singleton._user_info._account_id;
		_lst_attr[5].text = string.Format("{0} Server", FenteRio.service_info.singleton.get_current_server_code());

		// In a guild, row 6 is blanked and row 7 shows the guild id; outside one, both rows show
		// the "none" string.
		if (FenteRio.web.singleton._user_info._st_player._guild_id != string.Empty) {
			_lst_attr[6].text = string.Empty;
			_lst_attr[7].text = FenteRio.web.singleton._user_info._st_player._guild_id;
		} else {
			_lst_attr[6].text = table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.SET_ITEM_NONE);
			_lst_attr[7].text = table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.SET_ITEM_NONE);
		}
    }

    public void change_country() {
        _btn_country.normalSprite = mgr_gui.singleton.GetCountryIcon();
    }
    
    void OnDestroy() {
    }

	/// <summary>
	/// Closing tween: alpha 1 to 0 and Y scale down to 0.01, using _tw_e_method, with finish called
	/// by name when the scale tween ends. Without both tweens the panel finishes at once.
	/// </summary>
	public override void end_panel() {
        if (null == m_tw_end_alpha) {
            this.finish();
            return;
        }
        if (null == m_tw_start_scale) {
            this.finish();
            return;
        }

        m_tw_end_alpha.from = 1.0f;
        m_tw_end_alpha.to = 0.0f;
        m_tw_end_alpha.ResetToBeginning();
        m_tw_end_alpha.enabled = true;
        // Subtracting _f_delay undoes the amount added in start_panel, so repeated open and close
        // cycles keep the tween delays from drifting.
        m_tw_end_alpha.delay -= _f_delay;

        m_tw_start_scale.method = _tw_e_method;
        m_tw_start_scale.eventReceiver = gameObject;
        m_tw_start_scale.callWhenFinished = "finish";
        m_tw_start_scale.delay -= _f_delay;
        m_tw_start_scale.from.x = 1.0f;
        m_tw_start_scale.from.y = 1.0f;
        m_tw_start_scale.from.z = 1.0f;
        m_tw_start_scale.to.x = 1.0f;
        m_tw_start_scale.to.y = 0.01f;
        m_tw_start_scale.to.z = 1.0f;
        m_tw_start_scale.ResetToBeginning();
        m_tw_start_scale.enabled = true;
    }

    /// <summary>
    /// Negative depths are ignored, and the previous depth is kept.
    /// </summary>
    public void set_depth(int p_depth) {
        if (p_depth < 0) {
            return;
        }

        _panel_depth = p_depth;
    }
    /// <summary>
    /// Applies the depth and locks camera rotation input. It registers with mgr_gui and creates the
    /// centered background at one depth below the panel, on the same layer. It then plays the
    /// opening tween, which calls start when it ends.
    /// </summary>
    public override void start_panel() {

        mgr_gui.adjust_depth( gameObject, _panel_depth );

        mgr_input.singleton._lock = true;	// 마우스 이동에 대한 camera회전을 막는다.

        mgr_gui.singleton._pl_player_info = this;
        _bg_layer = mgr_gui.singleton.create_ui_by_path( "res_ui_base/panel/panel_bg", e_ui_anchor._e_center );
        this.InitScene();

        if (null != _bg_layer) {
            _bg_layer.layer = gameObject.layer;

            mgr_gui.adjust_depth(_bg_layer, _panel_depth - 1);
        }

        // Without both tweens the panel skips the animation and starts immediately.
        if (null == m_tw_end_alpha) {
            this.start();
            return;
        }
        if (null == m_tw_start_scale) {
            this.start();
            return;
        }

        m_tw_end_alpha.from = 0.0f;
        m_tw_end_alpha.to = 1.0f;
        m_tw_end_alpha.ResetToBeginning();
        m_tw_end_alpha.enabled = true;
        m_tw_end_alpha.delay += _f_delay;

        m_tw_start_scale.method = _tw_s_method;
        m_tw_start_scale.eventReceiver = this.gameObject;
        m_tw_start_scale.callWhenFinished = "start";
        m_tw_start_scale.delay += _f_delay;
        // The panel grows from a thin sliver (0.1, 0.01, 0.1) to full size.
        m_tw_start_scale.from.x = 0.1f;
        m_tw_start_scale.from.y = 0.01f;
        m_tw_start_scale.from.z = 0.1f;
        m_tw_start_scale.to.x = 1.0f;
        m_tw_start_scale.to.y = 1.0f;
        m_tw_start_scale.to.z = 1.0f;
        m_tw_start_scale.ResetToBeginning();
        m_tw_start_scale.enabled = true;
    }

    public override void start() {
        base.start();
    }

    public override void request_finish() {
        base.request_finish();
    }

    /// <summary>
    /// Releases the camera lock and destroys the background before the base finish, so nothing is
    /// left behind the closed panel.
    /// </summary>
    public override void finish() {
        mgr_input.singleton.set_lock_control(false);	// 마우스 이동에 대한 camera회전을 풀어준다.

        if (null != _bg_layer) {
            DestroyObject(_bg_layer);
            _bg_layer = null;
        }

        base.finish();
    }

    #region menu_event
    /// <summary>
    /// Each menu handler returns while a lock is active and then sets the button click lock, so one
    /// tap opens only one popup. on_connect_auth and on_preference test mgr_input.is_lock instead
    /// but still set the button lock.
    /// </summary>
    public void on_coupon() {
        if (mgr_gui.singleton.is_button_click_lock()) { return; }
        mgr_gui.singleton.set_button_lock_click(true);

        mgr_gui.singleton.request_pl_coupon();
    }

    public void on_connect_auth() {
        if (mgr_input.singleton.is_lock()) { return; }
        mgr_gui.singleton.set_button_lock_click(true);
    }
    
    public void on_change_nickname() {
        if (mgr_gui.singleton.is_button_click_lock()) { return; }
        mgr_gui.singleton.set_button_lock_click(true);

        mgr_gui.singleton.request_nickname();
    }    
    public void on_change_lang() {
        if (mgr_gui.singleton.is_button_click_lock()) { return; }
        mgr_gui.singleton.set_button_lock_click(true);

        // The popup opens two depths above this panel, so it sits over both the panel and its
        // background.
        mgr_gui.singleton.request_change_lang(_panel_depth + 2);
    }
    public void on_preference() {
        if (mgr_input.singleton.is_lock()) { return; }
        mgr_gui.singleton.set_button_lock_click(true);
        
        mgr_gui.singleton.request_lobby_option(_panel_depth+2);
    }

    /// <summary>
    /// Without a guild, only an error message is shown. With one, the three guild limits are
    /// formatted into a confirmation whose OK calls Guild_Secede on this GameObject.
    /// </summary>
    public void on_guild_secede() {
        if (mgr_gui.singleton.is_button_click_lock()) { return; }
        mgr_gui.singleton.set_button_lock_click(true);

        string msg;
        if (FenteRio.web.singleton._user_info._st_player._guild_id == string.Empty) {
            msg = table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.ERR_MSG_NO_JOIN_GUILD_MEMBER);
            mgr_gui.singleton.show_msg(e_ui_msg_type._e_normal, msg, e_ui_msg._e_ok, null, null, null);
            return;
        }

        // Constants are in minutes and shown as whole hours, truncated: 90 minutes gives 1.
        int join_limit_hour = (int)(table_common.singleton.get_constant(ZENVOVIA.e_constant.CONSTANT_GUILD_JOIN_LIMIT_MINUTE) / 60d);
        int rejoin_limit_hour = (int)(table_common.singleton.get_constant(ZENVOVIA.e_constant.CONSTANT_GUILD_REJOIN_LIMIT_MINUTE) / 60d);
        int weekly_join_max = (int)table_common.singleton.get_constant(ZENVOVIA.e_constant.CONSTANT_GUILD_WEEKLY_JOIN_COUNT_MAX);

        msg = table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.MSG_GUILD_SECEDE);
        string text = string.Format(msg, join_limit_hour, rejoin_limit_hour, weekly_join_max);
        // The confirm callback is looked up by the name "Guild_Secede", so renaming that method
        // breaks the dialog.
        mgr_gui.singleton.show_msg(e_ui_msg_type._e_normal, text, e_ui_msg._e_ok_cancel, gameObject, "Guild_Secede", null);
    }

    public void Guild_Secede() {
        FenteRio.web.singleton.send_guild_leave_req(new FenteRio.web.on_req__callback(Finish_Guild_Secede));
    }

    /// <summary>
    /// The first callback parameter is a bool success flag. On failure the method returns silently;
    /// on success it shows the completion message.
    /// </summary>
    public void Finish_Guild_Secede(object[] p_parameter) {
        bool b_success = (bool)p_parameter[0];
        if (!b_success) {
            return;
        }

        string msg = table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.MSG_GUILD_SECEDE_COMPLETE);
        mgr_gui.singleton.show_msg(e_ui_msg_type._e_normal, msg, e_ui_msg._e_ok, null, null, null);
    }

    /// <summary>
    /// Clears the input lock set in start_panel before the close sequence begins.
    /// </summary>
    public void on_exit() {
        mgr_input.singleton._lock = false;
        request_finish();
    }

    /// <summary>
    /// on_press and on_release lock control while a press is held and release it afterwards,
    /// skipping the call when mgr_input is not available.
    /// </summary>
    public void on_press() {
        if (null != mgr_input.singleton) {
            mgr_input.singleton.set_lock_control(true);
        }
    }

    public void on_release() {
        if (null != mgr_input.singleton) {
            mgr_input.singleton.set_lock_control(false);
        }
    }
    #endregion menu_event

    // base class
    public override string type() {
        return type_name();
    }

    /// <summary>
    /// Static name usable without an instance; type() returns the same string.
    /// </summary>
    static public string type_name() {
        return "ui_panel_player_info";
    }


    /// <summary>
    /// Back closes the panel through the normal close sequence and returns true.
    /// </summary>
    public override bool on_back() {
        request_finish();
        return true;
    }
}
