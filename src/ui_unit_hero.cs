/*
 * Shows one hero or friend avatar card and handles its equip and level-up buttons. InitUnit is
 * reached through Init_equip or Init_normal. It reads the avatar's table entry, stored equip state
 * and level, then fills the portrait, name, level, element, prices and stats. Level-up is paid in
 * coin: on_levelup checks the price, calls do_levelup on the container, and update_levelup_ui
 * deducts the coin and refreshes the labels. on_equip moves the card between bought-but-released
 * and equipped, and buying is paid in cash. For the player's own hero, matched by _hero_index, the
 * equip button and price are hidden.
 */
using UnityEngine;
using System.Collections.Generic;

public class ui_unit_hero : MonoBehaviour
{
    public UILabel lbl_title;
    public UILabel lbl_desc;
    public UISprite spr_profile;
    /// <summary>
    /// Container of the shown avatar. Every method after InitUnit reads it, so InitUnit must run
    /// first.
    /// </summary>
    public obj_container _obj_con = null;
    public UISprite _sp_btn = null;
    public List<UISprite> _sp_list = null;
    public List<UISprite> _sp_elem_list = null;
    public UILabel _lbl_level = null;
    
    // 등록시의 [가격표]
    public GameObject _obj_equip_cost = null;
    public UILabel _lbl_equip_price = null;

    // 레벨업 시의 [가격표]
    public GameObject _obj_levelup_cost = null;
    public UILabel _lbl_levelup_price = null;

    // 스탯
    public UILabel _lbl_hp = null;
    public UILabel _lbl_attack = null;
    public UILabel _lbl_attack_speed = null;
    public UILabel _lbl_defense = null;


    private ui_panel_hero _pl_hero = null;
    private ui_panel_equip _pl_equip = null;

    /// <summary>
    /// Button state read from mgr_storage in InitUnit. After that, on_equip updates it here.
    /// </summary>
    private e_equip_state _cur_state;
    private void Awake()
    {
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void Init_equip(obj_container p_con, ui_panel_equip p_pl)
    {
        _pl_equip = p_pl;
        InitUnit(p_con);
    }

    public void Init_normal(obj_container p_con, ui_panel_hero p_pl)
    {
        _pl_hero = p_pl;
        InitUnit(p_con);
    }

    public void InitUnit(obj_container p_con)
    {
        // The equip price stays hidden unless the stored state is neither EQUIP nor RELEASE.
        _obj_equip_cost.SetActive(false);

        _obj_con = p_con;

        int avatarId = _obj_con.get_info_avatar().info_id;
        info_avatar avatarInfo = table_avatar.singleton.find_avatar(avatarId);
        // With no table entry the card stops here, leaving the portrait, texts and stats unset.
        if (avatarInfo == null)
        {
            return;
        }

        _cur_state = mgr_storage.singleton.get_friend_state(avatarInfo.info_id);
        if (_cur_state == e_equip_state.EQUIP)
        {
            // EQUIP takes its sprite name from _sp_list[1] and RELEASE from _sp_list[0]. on_equip
            // uses the same mapping.
            _sp_btn.spriteName = _sp_list[1].spriteName;
        }
        else if (_cur_state == e_equip_state.RELEASE)
        {
            _sp_btn.spriteName = _sp_list[0].spriteName;
        }
        else
        {
            _obj_equip_cost.SetActive(true);
            _lbl_equip_price.text = string.Format("{0}", avatarInfo.info_cost);
        }

        obj_control _z_self = mgr_obj.singleton.get_self_control();
        // For the player's own hero, both the price and the button are hidden, overriding what the
        // state check set.
        if (avatarInfo.info_id == mgr_obj.singleton._hero_index)
        {
            _obj_equip_cost.SetActive(false);
            _sp_btn.gameObject.SetActive(false);
        }

        UIAtlas atlas = mgr_gui.singleton.get_ui_atlas(avatarInfo.info_atlas);
        spr_profile.atlas = atlas;
        spr_profile.spriteName = avatarInfo.info_icon;

        lbl_title.text = string.Format("[00ffff]{0}[-]", table_string.singleton.get_string_by_key(avatarInfo.info_name_id));
        lbl_desc.text = table_string.singleton.get_string_by_key(avatarInfo.info_desc_id);

        // The player's own hero takes the hero level, and any other avatar takes its friend level.
        // The level is then written into the character, where the cost checks read it.
        int level = 0;
        if (avatarInfo.info_id == mgr_obj.singleton._hero_index)
        {
            level = mgr_storage.singleton.get_hero_level();
        }
        else
        {
            level = mgr_storage.singleton.get_friend_level(avatarInfo.info_id);
        }

        _obj_con._char._lvl_char = level;

        _lbl_level.text = string.Format("{0} Lv", level);

        // Entry 0 of _sp_elem_list is overwritten with the sprite name at index element minus 1.
        // Element 3 copies entry 2, and element 1 copies entry 0 onto itself. An element of 0, or
        // one past the list, leaves entry 0 unchanged.
        int elem_inx = (int)_obj_con.get_element() - 1;
        if (false == (elem_inx < 0) && false == (elem_inx >= _sp_elem_list.Count))
        {
            _sp_elem_list[0].spriteName = _sp_elem_list[elem_inx].spriteName;
        }

        // The price for the next level is the base cost times (level + 1). A base of 100 at level
        // 4 shows 500.
        _lbl_levelup_price.text = string.Format("{0}", avatarInfo.info_cost * (_obj_con.get_avatar_level() + 1));

        update_stat_ui();
    }

    public void update_stat_ui()
    {
        // Each stat label is the localized name, a colon, then the value from the container.
        string coding_string = table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.HP);
        _lbl_hp.text = string.Format("{0}:{1}", coding_string, _obj_con.get_hp_max());

        coding_string = table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.ATTACK_POWER);
        _lbl_attack.text = string.Format("{0}:{1}", coding_string, _obj_con._stat.get_atk());

        coding_string = table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.ATTACK_SPEED);
        _lbl_attack_speed.text = string.Format("{0}:{1}", coding_string, _obj_con._stat.get_atk_speed());

        coding_string = table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.DEFENSE_POWER);
        _lbl_defense.text = string.Format("{0}:{1}", coding_string, _obj_con._stat.get_phy_def());
    }

    public void on_press()
    {
        if (null != mgr_input.singleton)
        {
            // Locks input while the card is pressed. on_release unlocks it.
            mgr_input.singleton.set_lock_control(true);
        }
    }

    public void on_release()
    {
        if (null != mgr_input.singleton)
        {
            mgr_input.singleton.set_lock_control(false);
        }
    }

    public void on_levelup()
    {
        // 비용체크.
        if (!is_levelup_cost_satisfied())
        {
            int pop_depth = mgr_gui.singleton.get_popup_depth_front(30);

            string coding_string = table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.LACK_COAST);
            mgr_gui.singleton.show_msg(e_ui_msg_type._e_normal, coding_string, e_ui_msg._e_ok, null, null, null);
            return;
        }

        // 레벨업.
        _obj_con.do_levelup();

        // 비용 차감.
        update_levelup_ui();
    }

    bool is_levelup_cost_satisfied()
    {
        info_avatar avatarInfo = _obj_con.get_info_avatar();
        if (avatarInfo == null)
        {
            return false;
        }

        // The price shown and charged for the next level: the base cost times (level + 1).
        int cost = avatarInfo.info_cost * (_obj_con._char.get_level() + 1);

        // With a base of 100 at level 4 the price is 500, and the level-up is allowed when coin is
        // at least 500.
        return cost <= (int)FenteRio.web.singleton._user_info._coin;
    }

    void update_levelup_ui()
    {
        info_avatar avatarInfo = _obj_con.get_info_avatar();
        if (avatarInfo == null)
        {
            return;
        }

        // lvl is read after do_levelup, so the charge uses the new level. If do_levelup raised the
        // level from 4 to 5, a base of 100 charges 500, which is the price checked before.
        int lvl = _obj_con._char.get_level();

        int value = 0;
        // At level 0 or below nothing is charged.
        if (lvl > 0)
        {
            value = avatarInfo.info_cost * _obj_con._char.get_level();
        }

        // Coin is unsigned, so when the charge equals or exceeds the balance, the balance is set
        // to 0 instead of subtracted.
        if (FenteRio.web.singleton._user_info._coin > (ulong)value)
        {
            FenteRio.web.singleton._user_info._coin = FenteRio.web.singleton._user_info._coin - (ulong)value;
        }
        else
        {
            FenteRio.web.singleton._user_info._coin = 0;
        }
        // The new balance is also written to mgr_storage, cast to int.
        mgr_storage.singleton.set_gold((int)FenteRio.web.singleton._user_info._coin);

        // The next price uses the same formula, so a base of 100 at level 5 now shows 600.
        _lbl_levelup_price.text = string.Format("{0}", avatarInfo.info_cost * (_obj_con._char.get_level() + 1));

        obj_control _z_self = mgr_obj.singleton.get_self_control();

        _lbl_level.text = string.Format("{0} Lv", lvl);

        update_stat_ui();
    }


    /// <summary>
    /// The button cycles through states. NOT_USABLE means buying, which charges cash and goes to RELEASE.
    /// EQUIP goes to RELEASE and leaves the team. RELEASE tries to join the team and goes to EQUIP.
    /// </summary>
    public void on_equip()
    {
        obj_control _z_self = mgr_obj.singleton.get_self_control();

        // For a purchase the cash check runs first. Then RELEASE is saved to mgr_storage, the
        // button switches to the released sprite, and update_add_ui deducts the cash.
        if (_cur_state == e_equip_state.NOT_USABLE)
        {
            if (!is_equip_cost_satisfied())
            {
                int pop_depth = mgr_gui.singleton.get_popup_depth_front(30);

                string coding_string = table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.LACK_COAST);
                mgr_gui.singleton.show_msg(e_ui_msg_type._e_normal, coding_string, e_ui_msg._e_ok, null, null, null);
                return;
            }

            mgr_storage.singleton.set_friend_state(_obj_con.get_info_avatar().info_id, e_equip_state.RELEASE);
            _cur_state = e_equip_state.RELEASE;
            _sp_btn.spriteName = _sp_list[0].spriteName;

            update_add_ui();
        }
        else if (_cur_state == e_equip_state.EQUIP)
        {
            if (_z_self != null)
            { _z_self.remove_team_friend(_obj_con); }

            // Leaving the team changes only _cur_state and the sprite. Unlike a purchase, nothing
            // is written to mgr_storage.
            _cur_state = e_equip_state.RELEASE;
            _sp_btn.spriteName = _sp_list[0].spriteName;

            //혹시나 싶어서.
            if (_z_self != null)
            { _z_self.remove_team_friend(_obj_con); }
        }
        else if (_cur_state == e_equip_state.RELEASE)
        {
            if (_z_self != null)
            {
                // When add_team_friend refuses, the state stays RELEASE and a message is shown.
                // With no self control, the state still moves to EQUIP.
                if (false == _z_self.add_team_friend(_obj_con))
                {
                    int pop_depth = mgr_gui.singleton.get_popup_depth_front(30);

                    string coding_string = table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.NO_EQUIP_TEXT);
                    mgr_gui.singleton.show_msg(e_ui_msg_type._e_normal, coding_string, e_ui_msg._e_ok, null, null, null);
                    return;
                }
            }
            
            _cur_state = e_equip_state.EQUIP;
            _sp_btn.spriteName = _sp_list[1].spriteName;
        }
    }

    bool is_equip_cost_satisfied()
    {
        info_avatar avatarInfo = _obj_con.get_info_avatar();
        if (avatarInfo == null)
        {
            return false;
        }

        int cost = avatarInfo.info_cost;

        // A purchase costs the plain base cost in cash, with no level factor.
        return cost <= (int)FenteRio.web.singleton._user_info._cash;
    }

    void update_add_ui()
    {
        info_avatar avatarInfo = _obj_con.get_info_avatar();
        if (avatarInfo == null)
        {
            return;
        }

        // on_equip reaches this only after is_equip_cost_satisfied has passed. Storage then gets
        // the new cash amount, cast to int.
        FenteRio.web.singleton._user_info._cash -= (ulong)avatarInfo.info_cost;
        mgr_storage.singleton.set_cash((int)FenteRio.web.singleton._user_info._cash);

        _obj_equip_cost.SetActive(false);
    }
    
}
