/*
 * Shows a turn-selection dice panel. Releasing the roll button picks a random face and has
 * mgr_rule spawn a dice. The dice result callback sends the value and an acknowledgement over the
 * network, then closes the panel. m_b_rolled allows one roll per opening and is reset in
 * start_panel. Closing fades the panel out while squashing it vertically, and finish is called
 * when the scale tween ends.
 */
using UnityEngine;

public class ui_panel_sel_turn : ui_panel_base {

    public UILabel _lbl_title = null;
    public UILabel _lbl_name = null;
    public UILabel _lbl_price = null;
    public UILabel _lbl_explain = null;
    public UILabel _lbl_expire_time = null;
    public UILabel m_lbl_caption = null;

    public GameObject _btn_roll = null;

    public e_type_dice m_e_dice = e_type_dice._e_move;
    public query_p1_int _query_dice = null;
    /// <summary>
    /// Allows only one roll per opening. It is reset in start_panel.
    /// </summary>
    private bool m_b_rolled = false;

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    
    public void on_press_roll_dice()
    {
    }

    public void on_release_roll_dice()
    {
        Debug.Log("on_release_roll_dice");
        if (m_b_rolled)
        {
            return;
        }
        mgr_rule l_rule = mgr_loader.singleton._mgr_rule;
        if(null == l_rule)
        {
            return;
        }
        // The flag is set only after mgr_rule is found, so a release that returns early leaves
        // rolling possible.
        m_b_rolled = true;

        // Unity's integer Random.Range leaves out the max, so l_val is between 0 and 5.
        int l_val = Random.Range(0, 6);
        
        // The dice reports its result back through query_dice_result.
        _query_dice = query_dice_result;
        mgr_loader.singleton._mgr_rule.create_dice_by_prefab(l_val, _query_dice, false);
        
    }

    void set_text()
    {
        if (null != _lbl_title)
        {
            string l_str = table_string.singleton.get_string_by_keyname("txt_sel_turn");            
            _lbl_title.text = string.Format(l_str);
        }

        if (null != _lbl_price)
        {
            _lbl_price.text = string.Empty;
            
        }

        if (null != _lbl_expire_time)
        {
            // The expiry label always shows 10.
            _lbl_expire_time.text = string.Format("{0}", 10);
        }
        
        
    }


    /// <summary>
    /// Sends the rolled value, then an e_sd acknowledgement carrying the local player's net id, and
    /// then closes the panel.
    /// </summary>
    void query_dice_result(int p_val)
    {
        mgr_wrap_net.singleton.send_uu_dh_cb_sel_turn(p_val);

        // ack

        obj_control l_self = mgr_obj.singleton.get_self_control();
        mgr_wrap_net.singleton.send_uu_dh_ch_ack(l_self._net_id, Packet_Battle.packet_ch_ack.e_ack_type.e_sd);

        request_finish();
    }

    public override void start_panel()
    {
        mgr_rule l_rule = mgr_loader.singleton._mgr_rule;

        // Resetting the flag allows one roll each time the panel opens.
        m_b_rolled = false;
        set_text();
        base.start_panel();
    }

    public override void start()
    {
        base.start();
    }


    /// <summary>
    /// Reuses the start scale tween, shrinking y from 1 to 0.01 while alpha fades from 1 to 0.
    /// finish is called by name when the scale tween ends, or at once if either tween is missing.
    /// </summary>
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

        m_tw_end_alpha.from = 1.0f;
        m_tw_end_alpha.to = 0.0f;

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
    

    public override void request_finish()
    {
        mgr_rule l_rule = mgr_loader.singleton._mgr_rule;

        base.request_finish();

    }

    public override void finish()
    {
        base.finish();
    }
}
