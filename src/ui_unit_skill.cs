/*
 * Displays one skill row and handles buying, leveling up and equipping that skill. Init_normal or
 * Init_equip stores the skill and its owning panel, then InitUnit looks up the info_skill by the
 * skill's index, reads the stored state and level from mgr_storage, and fills the labels, costs
 * and stats. Buying requires NOT_USABLE state and enough cash; a yes/no message that names
 * ok_purchase confirms it, and ok_purchase stores RELEASE and deducts the cost. Leveling up checks
 * the next level's coin price, calls do_levelup_skill, then deducts that price and refreshes the
 * labels. Equip toggling works only when an equip panel was given.
 */
using UnityEngine;

using ZENVOVIA;
using FenteRio;

using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class ui_unit_skill : MonoBehaviour
{
    /// <summary>
    /// The mode starts as normal_mode and flips on each on_equip call that reaches the equip panel.
    /// </summary>
    enum mode
    {
        equip_mode,
        normal_mode,
    }

	public UILabel lbl_title;
	public UILabel lbl_desc;

	public UISprite spr_profile;
		            
	public st_skill _st_skill;

    public GameObject _obj_equip;


    public UISprite _sp_buy_btn;
    public List<UISprite> _sp_list;

    public UILabel _lbl_level;

    public GameObject _obj_equip_cost;
    public UILabel _lbl_equip_price;
    public UILabel _lbl_equip;

    public GameObject _obj_levelup_cost;
    public UILabel _lbl_levelup_price;

    public UILabel _lbl_re_hp;
    public UILabel _lbl_attack;

    public GameObject _obj_equip_arrow;

    public UILabel _lbl_levelup;
    public UILabel _lbl_buy;

    /// <summary>
    /// This is read from mgr_storage in InitUnit. NOT_USABLE blocks equipping, allows buying, and
    /// blocks leveling up for non-NORMAL skills.
    /// </summary>
    e_equip_state _cur_state;

    public info_skill if_skill;
    mode _mode = mode.normal_mode;
    ui_panel_skill _pl_skill = null;
    ui_panel_equip _pl_equip = null;

	void Awake ()
	{
	}
	
	void Start()
	{
	}

	void Update () 
	{
	}

    public void Init_equip(FenteRio.st_skill p_st, ui_panel_equip p_pl)
    {
        _st_skill = p_st;
        _pl_equip = p_pl;
        InitUnit();
    }

    public void Init_normal(FenteRio.st_skill p_st, ui_panel_skill p_pl)
    {
        _st_skill = p_st;
        
        _pl_skill = p_pl;
        InitUnit();
    }

	public void InitUnit()
	{
        // The cost object is hidden first so that it stays hidden when table_skill has no entry
        // for the skill.
        _obj_equip_cost.SetActive(false);
        
        if_skill = table_skill.singleton.find_data((int)_st_skill._index);

        if (if_skill == null)
            return;

        if (if_skill.info_arrow_weapon_type == e_arrow_weapon.NORMAL)
        {
            _obj_equip.SetActive(false);
        }
        _obj_equip_cost.SetActive(true);
        _lbl_equip_price.text = string.Format("{0}",if_skill.info_cost);

        _cur_state = mgr_storage.singleton.get_skill_state(if_skill.info_id);

        // The buy button stays visible only for non-NORMAL skills that are still NOT_USABLE.
        if (if_skill.info_arrow_weapon_type == e_arrow_weapon.NORMAL || _cur_state != e_equip_state.NOT_USABLE)
        {
            _sp_buy_btn.gameObject.SetActive(false);
        }

        UIAtlas l_atlas = mgr_gui.singleton.get_ui_atlas(if_skill.info_atlas);
        spr_profile.spriteName = if_skill.info_icon;
        // The title shows the name of the arrow weapon type enum value.
        lbl_title.text = string.Format("{0}", if_skill.info_arrow_weapon_type);
        _lbl_buy.text = table_coding_string.singleton.get_coding_string(e_coding_string.BUY);
        _lbl_levelup.text = table_coding_string.singleton.get_coding_string(e_coding_string.TEXT_LEVEL_UP);
        _lbl_equip.text = table_coding_string.singleton.get_coding_string(e_coding_string.EQUIP);
        lbl_desc.text = table_string.singleton.get_string_by_key(if_skill.info_desc_id);


        int sk_level = mgr_storage.singleton.get_skill_level(if_skill.info_id);

        // The stored level is copied into _st_skill._level, which is_levelup_cost_satisfied reads
        // later.
        _st_skill._level = (uint)sk_level;
        _lbl_level.text = string.Format("{0} Lv", sk_level);
        // Price rows are keyed by the level being reached, so a skill at level 3 shows row 4. At
        // max level no row exists, and InitUnit stops before building stats.
        info_skill_price price = table_skill_price.singleton.find_data(sk_level+1);

        if(price == null)
            return;

        _lbl_levelup_price.text = string.Format("{0}",price.info_coin);

        // build_skill_stat is called with the index and level before update_stat_ui shows _add_hp
        // and _final_attack_power.
        FenteRio.web.singleton._user_info.build_skill_stat(_st_skill._index, _st_skill._level);

        update_stat_ui();

        Debug.Log("InitUnit End : skill :" + if_skill.info_id);
	}

    public void update_stat_ui()
    {
        // Stats are shown only when an avatar level row exists for info_weight_lv_id. The row's
        // values are not used.
        info_avatar_level avatar_level = table_avatar.singleton.find_avatar_level(if_skill.info_weight_lv_id);

        if(avatar_level == null)
            return;


        _lbl_re_hp.text = string.Format("{0}:{1}", table_coding_string.singleton.get_coding_string(e_coding_string.ITEM_LIST_INFO_HP), _st_skill._add_hp);
        _lbl_attack.text = string.Format("{0}:{1}", table_coding_string.singleton.get_coding_string(e_coding_string.ATTACK_POWER), _st_skill._final_attack_power);
    }
	//------------------------------------
	//
	public void on_press()
	{
		// Input control is locked while the row is pressed and released on release, provided
		// mgr_input exists.
		if (mgr_input.singleton != null ) 
		{
			mgr_input.singleton.set_lock_control (true);
		}
	}
	
	//
	public void on_release()
	{
		if (mgr_input.singleton != null ) 
		{
			mgr_input.singleton.set_lock_control (false);
		}
	}
    public void on_levelup()
    {
        // Non-NORMAL skills must be bought before they can be leveled up.
        if (if_skill.info_arrow_weapon_type != e_arrow_weapon.NORMAL && _cur_state == e_equip_state.NOT_USABLE)
        {
            int depth = mgr_gui.singleton.get_popup_depth_front(30);

            string str_msg = table_coding_string.singleton.get_coding_string(e_coding_string.SHOP_SALE_MESSAGE_TEXT_1);
            mgr_gui.singleton.show_msg(e_ui_msg_type._e_normal, str_msg, e_ui_msg._e_ok, null, null, null);
            return;
        }

        if (!is_levelup_cost_satisfied())
        {
            int depth = mgr_gui.singleton.get_popup_depth_front(30);

            string str_msg = table_coding_string.singleton.get_coding_string(e_coding_string.LACK_COAST);
            mgr_gui.singleton.show_msg(e_ui_msg_type._e_normal, str_msg, e_ui_msg._e_ok, null, null, null);
            return;
        }

        // update_levelup_ui then reads the level back from mgr_storage and charges the price for
        // that level.
        FenteRio.web.singleton._user_info.do_levelup_skill((uint)_st_skill._index);

        update_levelup_ui();
    }

    bool is_levelup_cost_satisfied()
    {
        info_skill wp = table_skill.singleton.find_data((int)_st_skill._index);
        if (wp == null)
            return false;

        // A missing next-level row means max level. This method shows the max-level message itself
        // and reports false.
        info_skill_price price =  table_skill_price.singleton.find_data((int)_st_skill._level + 1);

        if (price == null)
        {
            string str_msg = table_coding_string.singleton.get_coding_string(e_coding_string.MAX_LEVEL_TEXT);
            mgr_gui.singleton.show_msg(e_ui_msg_type._e_normal, str_msg, e_ui_msg._e_ok, null, null, null);
            return false;
        }

        int    cost = price.info_coin;
        // Coin is cast to int for the comparison. A cost equal to the coin balance passes.
        if (cost > (int)FenteRio.web.singleton._user_info._coin)
        {
            return false;
        }

        return true;
    }

    void update_currency()
    {
        if (mgr_gui.singleton._pl_equip != null)
        {
            mgr_gui.singleton._pl_equip.update_currency();
        }
    }

    void update_levelup_ui()
    {

        int sk_level = mgr_storage.singleton.get_skill_level(if_skill.info_id);

        _lbl_level.text = string.Format("{0} Lv", sk_level);

        // The row for the new level is the price just checked as old level + 1. For example, at
        // new level 4 row 4 is deducted. Coin is floored at 0 rather than going below zero.
        info_skill_price price = table_skill_price.singleton.find_data(sk_level);

        if (price != null)
        {
            if (FenteRio.web.singleton._user_info._coin < (ulong)price.info_coin)
                FenteRio.web.singleton._user_info._coin = 0;
            else
                FenteRio.web.singleton._user_info._coin = FenteRio.web.singleton._user_info._coin - (ulong)price.info_coin;

            mgr_storage.singleton.set_gold((int)FenteRio.web.singleton._user_info._coin);   
        }

        // At max level there is no next row, so stats and currency are not refreshed.
        price = table_skill_price.singleton.find_data(sk_level + 1);
        if (price == null)
            return;

        update_stat_ui();
        _lbl_levelup_price.text =string.Format("{0}", price.info_coin);

        update_currency();
    }

    public void on_buy()
    {
        // Buying only does anything in NOT_USABLE state.
        if(_cur_state == e_equip_state.NOT_USABLE)
        {
            if (!is_buy_cost_satisfied())
            {
                int depth = mgr_gui.singleton.get_popup_depth_front(30);

                string str_msg = table_coding_string.singleton.get_coding_string(e_coding_string.LACK_COAST);
                mgr_gui.singleton.show_msg(e_ui_msg_type._e_normal, str_msg, e_ui_msg._e_ok, null, null, null);
                return;
            }

            string str_msg1 = table_coding_string.singleton.get_coding_string(e_coding_string.BUY_IT_NOW_TEXT);
            // show_msg receives this game object and the name ok_purchase. The string has to match
            // that method's name.
            mgr_gui.singleton.show_msg(e_ui_msg_type._e_normal, str_msg1, e_ui_msg._e_yes_no, gameObject, "ok_purchase", null);
        }
    }

    public void ok_purchase()
    {
        // RELEASE is stored in mgr_storage and kept locally, which unlocks equipping and leveling
        // up. The sprite swap requires at least one entry in _sp_list.
        mgr_storage.singleton.set_skill_state((int)_st_skill._index, e_equip_state.RELEASE);
        _cur_state = e_equip_state.RELEASE;

        _sp_buy_btn.spriteName = _sp_list[0].spriteName;

        update_add_ui();
        update_currency();
        _obj_equip_arrow.SetActive(true);
    }

    public void on_equip()
    {
        if (_cur_state == e_equip_state.NOT_USABLE)
        {
            int depth = mgr_gui.singleton.get_popup_depth_front(30);

            string str_msg = table_coding_string.singleton.get_coding_string(e_coding_string.SHOP_SALE_MESSAGE_TEXT_1);
            mgr_gui.singleton.show_msg(e_ui_msg_type._e_normal, str_msg, e_ui_msg._e_ok, null, null, null);
            return;
        }

        // Equip toggling needs an equip panel, which only Init_equip supplies. With Init_normal,
        // _pl_equip stays null.
        if (_pl_equip == null)
            return;

        if (_mode == mode.normal_mode)
        {
            _pl_equip.on_equip(this);
            _mode = mode.equip_mode;
        }
        else
        {
            _pl_equip.off_equip();
            _mode = mode.normal_mode;
        }
    }

    bool is_buy_cost_satisfied()
    {
        info_skill wp = table_skill.singleton.find_data((int)_st_skill._index);
        if (wp == null)
            return false;

        int cost = wp.info_cost;

        // Cash is cast to int for the comparison. A cost equal to the cash balance passes.
        if (cost > (int)FenteRio.web.singleton._user_info._cash)
        {
            return false;
        }

        return true;
    }


    void update_add_ui()
    {      

        if (if_skill != null)
        {
            // The purchase price is deducted from cash, floored at 0, and stored. The buy button
            // is then hidden.
            if (FenteRio.web.singleton._user_info._cash < (ulong)if_skill.info_cost)
                FenteRio.web.singleton._user_info._cash = 0;
            else
                FenteRio.web.singleton._user_info._cash = FenteRio.web.singleton._user_info._cash - (ulong)if_skill.info_cost;

            mgr_storage.singleton.set_cash((int)FenteRio.web.singleton._user_info._cash);
        }

        _sp_buy_btn.gameObject.SetActive(false);
    }
}
