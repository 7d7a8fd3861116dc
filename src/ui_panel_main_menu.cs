/*
 * Runs the lobby main menu. Start labels the buttons, refreshes pay data and picks the quest whose
 * stage number matches the saved stage, or the test stage when test mode is on. on_battle checks
 * stamina, readies the player's team, closes this panel, hands the chosen quest to mgr_ingame and
 * loads that quest's scene. The shop, upgrade, option and cheat buttons open panels five depth
 * steps above this one. start_panel registers this panel in mgr_gui, and request_finish clears
 * that reference.
 */
using UnityEngine;
using FenteRio;
using ZENVOVIA;

public class ui_panel_main_menu : ui_panel_base
{
    /// <summary>
    /// Base depth for panels opened from here. set_depth ignores negative values.
    /// </summary>
    public int _panel_depth = 0;

    public UILabel _lbl_store = null;

    public UILabel _lbl_start = null;
    public UILabel _lbl_upgrade = null;

    public info_quest _info_quest;

    void Awake()
    {
    }

    // Use this for initialization
    void Start()
    {
        set_text();
        mgr_storage.singleton.update_pay_data();

        int stage_num = 0;
        if (!mgr_ingame.singleton._b_apply_test)
        {
            stage_num = mgr_storage.singleton.get_stage();
        }
        else
        {
            stage_num = mgr_ingame.singleton._ts_stage;
        }
        // The first quest found in dictionary order with the matching stage number wins. With no
        // match, _info_quest keeps whatever value it already had.
        foreach (info_quest search in table_quest.singleton._dic_info.Values)
        {
            if (search.info_stage_num == stage_num)
            {
                _info_quest = search;
                break;
            }
        }
    }

    // Update is called once per frame
    void Update()
    {


    }

    public void set_depth(int p_depth)
    {
        if (p_depth < 0)
            return;

        _panel_depth = p_depth;
    }

    public void set_text()
    {
        _lbl_store.text = table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.SHOP);
        _lbl_start.text = table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.PVP_START);
        _lbl_upgrade.text = table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.ITEM_CATEGORY_WEAPON);
    }

    public void on_battle()
    {
        // Only a stamina of exactly zero blocks the start. The message box is shown with no
        // callbacks.
        if (FenteRio.web.singleton._user_info._stamina == 0)
        {
            string ment = table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.MSG_CANNOT_START_QUEST_DUE_TO_NOT_ENOUGH_STAMINA);
            mgr_gui.singleton.show_msg(e_ui_msg_type._e_normal, ment, e_ui_msg._e_ok, null, null, null);
            return;
        }

        obj_control _z_self = mgr_obj.singleton.get_self_control();
        if (null == _z_self)
        {
            log_reporter.ReportError("null == _z_self");
            return;
        }

        _z_self.ready_to_battle__my_team();

        // The panel is finished before the quest is handed over and the scene is requested. If no
        // quest form is found, the menu is already closed and nothing loads.
        request_finish();

        mgr_ingame.singleton.set_test_data(_info_quest);
        Init_dungeon();
    }

    void Init_dungeon()
    {
        // Reads the quest from mgr_ingame rather than from this panel's field, so it relies on
        // set_test_data having run just before.
        info_quest_form quest_form = table_quest_form.singleton.find_quest_form(mgr_ingame.singleton._info_quest.info_id);
        if (null == quest_form)
        {
            return;
        }

        mgr_loader.singleton.request_next_scene(quest_form.load_scene, e_panel_type._e_invalid);
    }
 
    public void on_upgrade()
    {     
        // Adding 5 to the panel depth gives the opened panel a higher depth than this menu.
        mgr_gui.singleton.request_upgrade_with_depth(_panel_depth + 5, _info_quest);
    }
    public void on_store()
    {       
        mgr_gui.singleton.request_shop_cash_with_depth(_panel_depth + 5);
    }

    public void on_option()
    {
        mgr_gui.singleton.request_lobby_option(_panel_depth + 5);
    }

    public void on_cheat()
    {
        mgr_gui.singleton.request_lobby_cheat(_panel_depth + 5);
    }

    public override void start_panel()
    {
        mgr_gui.singleton._pl_main_menu = this;
        this.start();
    }
    public override void start()
    {
        base.start();
    }
    public override void request_finish()
    {
        // Closing this panel clears the main-menu reference start_panel set.
        mgr_gui.singleton._pl_main_menu = null;
        base.request_finish();
    }
    public override void end_panel()
    {
        this.finish();
    }
    public override void finish()
    {
        base.finish();
    }
    public override string type()
    {
        return ui_panel_main_menu.type_name();
    }
    public static string type_name()
    {
        return "ui_panel_main_menu";
    }

}
