/*
 * Runs the lobby square panel. Start sets the captions, and each frame it asks the player's own
 * control to show its 3D team. The mail button requests mail, starting from the first mail when
 * there is one. start_panel hides the lobby main view, plays the square music and slides in.
 * request_finish turns the square 3D view off and finishes directly, without the base request
 * path.
 */
using UnityEngine;
using FenteRio;
using System.Collections.Generic;

public class ui_panel_lobby_square : ui_panel_base
{
    public UILabel _lbl_back;
    public UILabel _lbl_friend;
    public UILabel _lbl_square;
    public UILabel _lbl_rank;


    void Awake()
    {

    }

	void Start()
    {
        _lbl_back.text      = table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.CLOSE);
        _lbl_friend.text    = table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.FRIEND_LIST);
        _lbl_square.text    = table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.SQUARE);
        _lbl_rank.text      = table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.RANKING);
	}
	
	// Update is called once per frame
	void Update()
    {
        // Runs every frame, so set_uichar_3d_team(true) is repeated for as long as a self control
        // exists.
        obj_control l_control = mgr_obj.singleton.get_self_control();
        if (l_control != null)
            l_control.set_uichar_3d_team(true);
	}

    public void initialize__before_first_update(mgr_gui.panel_stack_data p_panel_stack_data)
    {
    }

    public void set_active(bool p_val)
    {
        this.gameObject.SetActive( p_val );
    }


    public void on_exit()
    {
        mgr_gui.singleton.request_finish_current_ui_panel__to_back();
    }

    /// <summary>
    /// With no mail info it requests an empty ID; with a non-empty list it requests the first
    /// mail's ID; an empty list also sends an empty ID, and a null list sends nothing.
    /// </summary>
    public void on_mail()
    {
        if (web.singleton._user_info._mail_info == null)
        {
            web.singleton.send_mail_select_req(string.Empty);
        }
        else
        {
            List<st_mail> l_list_mail = web.singleton._user_info._mail_info.get_mail_list();

            if (l_list_mail != null)
            {
                if (l_list_mail.Count > 0)
                {
                    web.singleton.send_mail_select_req(l_list_mail[0]._mail_id);
                }
                else
                {
                    web.singleton.send_mail_select_req(string.Empty);
                }
            }
        }
    }

    public void on_ranking()
    {
      
    }

    public override void end_panel()
    {
        finish();
    }

    public override void start_panel()
    {
        // The depth is always 10 here; there is no _depth field to override it.
        int depth = 10;
        mgr_gui.adjust_depth( this.gameObject , depth );

        // The lobby main view is hidden before the slide starts, so it does not show behind the
        // square.
        mgr_gui.singleton.set_active_lobby_main(false);

        mgr_sound.singleton.play_square_bgmusic();

        //View_Tween_D
        m_tw_end_pos.method = _tw_s_method;

        m_tw_end_pos.eventReceiver = this.gameObject;
        m_tw_end_pos.callWhenFinished = "start";

        _v_from = m_tw_end_pos.from;
        _v_to = m_tw_end_pos.to;

        m_tw_end_pos.ResetToBeginning();
        m_tw_end_pos.enabled = true;
    }

    public override void start()
    {
        base.start();
    }

    /// <summary>
    /// Goes straight to finish without calling base.request_finish.
    /// </summary>
    public override void request_finish()
    {
        mgr_gui.singleton.view_square_3d( false );

        finish();
    }

    public override void finish()
    {
        base.finish();
    }

    public override string type()
    {
        return type_name();
    }

    public static string type_name()
    {
        return ( "pl_square" );
    }
}
