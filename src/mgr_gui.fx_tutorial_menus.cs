/*
 * Extends the mgr_gui partial class with helpers that spawn UI prefabs and hand back or configure
 * their components: HUD backgrounds, slot and mix effects, tutorial overlays, quest reward panels
 * and lobby menus. Most request_ methods follow one path: create a GameObject through
 * singleton.create_ui, create_ui_by_path or create_ui_by_prefabs, fetch the expected component,
 * set its fields and often call start_panel. Several disappear_ methods act on panel references
 * held in fields, not on the object their request_ partner created. Open panels are tracked by
 * type string in _dic_pl_gui and in _lst_pl_stack, whose last entry receives back handling.
 * Tutorial panels are tracked by integer id in _dic_tuto_gui.
 */
using UnityEngine;
using System.Collections.Generic;
using Lidgren.Network;

public partial class mgr_gui : MonoBehaviour {
	/// <summary>
	/// Callback type that receives its arguments packed into an object array, so one signature fits
	/// packets with any number of fields.
	/// </summary>
	public delegate void send_and_wait_server_response__send_packet(object[] p_parameters);
	/// <summary>
	/// Callback type that returns true once a server response is available, letting a waiting loop
	/// poll it.
	/// </summary>
	public delegate bool send_and_wait_server_response__check_get_server_response();
	
	
	
	// ------------------------------------------------------
    #region 변수
    // ------------------------------------------------------

    // ---------------------------------------------------
    // ---------------------------------------------------

    
    public enum e_top_menu_type
    {
		/// <summary>
		/// Implicit values run none = 0, back = 1, finance_state = 2; right_energy is pinned to 4,
		/// so no member has the value 3.
		/// </summary>
		none,
        back,
		finance_state,
		right_energy = 4,
    };
    
    // ---------------------------------------------------
    public void request_hud_top_bg()
    {
        // Builds the top HUD background from UI id 44000041 on the top anchor; nothing happens if
        // creation fails or the object lacks ui_panel_hud_bg.
        GameObject ui_bg = singleton.create_ui(44000041, e_ui_anchor._e_top);
        if (null != ui_bg) {
            ui_panel_hud_bg ui_hud = ui_bg.GetComponent<ui_panel_hud_bg>();
            if (null != ui_hud)
            {
                ui_hud.start_panel();
            }
        }
    }

    // ---------------------------------------------------
    public void request_hud_bottom_bg()
    {
        // Same steps as request_hud_top_bg, but with UI id 44000042 on the bottom anchor.
        GameObject ui_bg = singleton.create_ui(44000042, e_ui_anchor._e_bottom);
        if (null != ui_bg) {
            ui_panel_hud_bg ui_hud = ui_bg.GetComponent<ui_panel_hud_bg>();
            if (null != ui_hud)
            {
                ui_hud.start_panel();
            }
        }
    }

    // ---------------------------------------------------
    public void disappear_hud_bg()
    {
        // Null entries are skipped rather than finished.
        foreach (ui_panel_hud_bg hud in _lst_hud_bg) {
            if (hud != null) {
                hud.request_finish();
            }
        }
        // The list is emptied even for null entries, so a second call right after does nothing.
        _lst_hud_bg.Clear();
    }
    /// <summary>
    /// Members take implicit values from 0 upward, so inserting a member shifts the numeric value
    /// of every member after it; anything that stores these as integers would then read a different
    /// panel type.
    /// </summary>
    public enum e_ui_panel_type
    {
        none,
        move_out,
        lobby,
        avatar_info_in_shop,
        avatar_info_evolution,
        adventure,
        result,
        collection,
        pass_ticket_reward,
        avatar_growup_success,
        avatar_enchant_success,
        avatar_enchant_fail,
        user_levelup,
        local_map,
        dungeon_ready,
        episode_map,
        team_dungeon_enter,
        episode_popup,
        avatar_growup_new,
        avatar_insert_energy,
        combine_item,
        every_other_day_dungeon,
        every_other_day_dungeon_popup,
        avatar_info_final,
        arena,
        pvp_team_setting,
        ranking,
        arena_opponent_info,
        arena_history,
        world_map_new,
        avatar_info_option,
        arena_shop,
        arena_shop_buy_popup,
        arena_reward_popup,
        crusader,
        avatar_info_list_normal,
        equip_item,
        own_item,
        achieve,
        achieve_daily,
        friend,
        weapon_origin,
        weapon_info,
        equip_weapon_confirm,
        team_pvp,
        team_pvp_defense_team_setting,
        team_pvp_offense_team_setting,
        team_pvp_opponents,
        crusader_select_difficulty,
        crusader_opponent_popup,
        team_setting__crusader,
        team_setting__personal_siege_defense,
        team_setting__personal_siege_offense,
        team_setting__change_personal_siege_defense_team,
        training_area,
        training_area_select_difficulty,
        avatar_transcend_success,
        crusader_rules,
        weapon_enchant,
        weapon_enchant_result,
        crusader_reward,
        weapon_enchant_confirm,
        weapon_evolution,
        weapon_evolution_result,
        avatar_origin,
        lobby_square,
        lobby_shop,
        lobby_shop_gacha,
        lobby_shop_inven,
        lobby_shop_socket,
        lobby_shop_result,
        lobby_mail,
		outland,
        avatar_info_new,
        outland_ready,
        difficulty,
        personal_siege,
        personal_siege_select_resource_type,
        personal_siege_select_resource_amount,
        team_info,
        personal_siege_rules,
        popup,
        avatar_evolution_result,
        inventory,
        sell_one_item,
        sell_several_items,
        consume_mix,
        episode_getinfo_popup,
        hidden_dungeon_list,
		hidden_dungeon_found,
		hidden_dungeon_ready,
		hidden_dungeon_season_info,
		shop_recommand,
		shop_avt_promote,
    };

    
    /// <summary>
    /// Record of one opened panel: its type, the arguments it was opened with, whether it is a
    /// popup, the live panel and an inner-request callback.
    /// </summary>
    public class panel_stack_data
    {
        public e_ui_panel_type _panel_type;
        public object[] _parameters;
        public bool _is_popup;
        public ui_panel_base _panel;
        /// <summary>
        /// Not set by the constructor, so it keeps the field default of null until assigned.
        /// </summary>
        public query_request_panel_inner _callback__request_inner;
        
        /// <summary>
        /// Resets every field except _callback__request_inner to an empty state: type none, no
        /// parameters, not a popup, no panel.
        /// </summary>
        public panel_stack_data()
        {
            set_panel_type(e_ui_panel_type.none);
            _parameters = null;
            _is_popup = false;
            _panel = null;
        }
        
        public void set_panel_type(e_ui_panel_type p_panel_type)
        {
            _panel_type = p_panel_type;
        }
    };
    
    
    // main_lobby top_hud에서 쓰인다
    private class slot_type_data
    {
        /// <summary>
        /// Integer kind paired with a float delta, both fixed at construction.
        /// </summary>
        public int _type;
        public float _delta;

        public slot_type_data(int p_type, float p_delta)
        {
            _type = p_type;
            _delta = p_delta;
        }
    };
    

    public void request_set_act_skill()
    {
    }
    
    /// <summary>
    /// Creates the MP slot effect under p_parent and returns its ui_auto_active. A null parent or
    /// an unset prefab returns null before anything is created. If the new object has no
    /// ui_auto_active it is destroyed at once, so the caller never gets a stray effect without a
    /// handle and receives null.
    /// </summary>
    public ui_auto_active request_fx_slot_mp(GameObject p_parent)
    {
        if (null == p_parent) { return null; }
        if (null == _pf_ui_fx_slot_mp) { return null; }

        GameObject _ui_fx = create_ui_by_prefabs(_pf_ui_fx_slot_mp, p_parent);
        ui_auto_active ui = null;
        if (null != _ui_fx)
        {
            // 개체 컴포넌트 바로 찾아서 리턴한다.
            ui = _ui_fx.GetComponent<ui_auto_active>();
            // Without the component the caller could not drive the effect, so the object is
            // removed.
            if (null == ui)
            {
                GameObject.DestroyObject(_ui_fx);
            }
        }
        return ui;
    }

    /// <summary>
    /// Same create, check and destroy pattern as request_fx_slot_mp, using _pf_ui_fx_slot_click.
    /// </summary>
    public ui_auto_active request_fx_slot_click(GameObject p_parent)
    {
        if (null == p_parent) { return null; }
        if (null == _pf_ui_fx_slot_click) { return null; }

        GameObject _ui_fx = create_ui_by_prefabs(_pf_ui_fx_slot_click, p_parent);
        ui_auto_active ui = null;
        if (null != _ui_fx)
        {
            // 개체 컴포넌트 바로 찾아서 리턴한다.
            ui = _ui_fx.GetComponent<ui_auto_active>();
            if (null == ui)
            {
                GameObject.DestroyObject(_ui_fx);
            }
        }
        return ui;
    }
	
	/// <summary>
	/// Same pattern as request_fx_slot_mp, using _pf_ui_fx_slot_fill.
	/// </summary>
	public ui_auto_active request_fx_slot_fill(GameObject p_parent)
    {
        if (null == p_parent) { return null; }
        if (null == _pf_ui_fx_slot_fill) { return null; }

        GameObject _ui_fx = create_ui_by_prefabs(_pf_ui_fx_slot_fill, p_parent);
        ui_auto_active ui = null;
        if (null != _ui_fx)
        {
            // 개체 컴포넌트 바로 찾아서 리턴한다.
            ui = _ui_fx.GetComponent<ui_auto_active>();
            if (null == ui)
            {
                GameObject.DestroyObject(_ui_fx);
            }
        }
        return ui;
    }


    /// <summary>
    /// Same pattern as request_fx_slot_mp, using _pf_ui_fx_slot_hit.
    /// </summary>
    public ui_auto_active request_fx_slot_hit(GameObject p_parent)
    {
        if (null == p_parent) { return null; }
        if (null == _pf_ui_fx_slot_hit) { return null; }

        GameObject _ui_fx = create_ui_by_prefabs(_pf_ui_fx_slot_hit, p_parent);
        ui_auto_active ui = null;
        if (null != _ui_fx)
        {
            // 개체 컴포넌트 바로 찾아서 리턴한다.
            ui = _ui_fx.GetComponent<ui_auto_active>();
            if (null == ui)
            {
                GameObject.DestroyObject(_ui_fx);
            }
        }
        return ui;
    }
    /// <summary>
    /// Same pattern as request_fx_slot_mp, using _pf_ui_fx_slot_heal.
    /// </summary>
    public ui_auto_active request_fx_slot_heal(GameObject p_parent)
    {
        if (null == p_parent) { return null; }
        if (null == _pf_ui_fx_slot_heal) { return null; }

        GameObject _ui_fx = create_ui_by_prefabs(_pf_ui_fx_slot_heal, p_parent);
        ui_auto_active ui = null;
        if (null != _ui_fx)
        {
            // 개체 컴포넌트 바로 찾아서 리턴한다.
            ui = _ui_fx.GetComponent<ui_auto_active>();
            if (null == ui)
            {
                GameObject.DestroyObject(_ui_fx);
            }
        }
        return ui;
    }

    /// <summary>
    /// Spawns a mover that runs from p_from to p_to carrying p_val. Unlike the effect helpers, the
    /// parent is optional: with a null p_parent the object is created on the centre anchor.
    /// request_start runs only when the component is present; otherwise null is returned.
    /// </summary>
    public ui_move_to_target request_move_to_target(ui_move_to_target.type p_type, Transform p_from, Transform p_to, int p_val, GameObject p_parent)
    {
        if (_pf_ui_move_to_target == null) { return null; }

        GameObject _ui = null;

        if (p_parent != null) {
            _ui = create_ui_by_prefabs(_pf_ui_move_to_target, p_parent);
        } else
        {
            _ui = create_ui_by_prefabs(_pf_ui_move_to_target, e_ui_anchor._e_center);
        }

        ui_move_to_target ui = null;
        if (null == _ui) { return null; }

        ui = _ui.GetComponent<ui_move_to_target>();
        if (ui != null)
        {
            ui.request_start(p_type, p_from, p_to, p_val);
        }
        return ui;
    }

    /// <summary>
    /// Same pattern as request_fx_slot_mp, using _pf_ui_fx_mix_drop_1.
    /// </summary>
    public ui_auto_active request_fx_mix_drop_1(GameObject p_parent)
    {
        if (null == p_parent) { return null; }
        if (null == _pf_ui_fx_mix_drop_1) { return null; }

        GameObject _ui_fx = create_ui_by_prefabs(_pf_ui_fx_mix_drop_1, p_parent);
        ui_auto_active ui = null;
        if (null != _ui_fx)
        {
            // 개체 컴포넌트 바로 찾아서 리턴한다.
            ui = _ui_fx.GetComponent<ui_auto_active>();
            if (null == ui)
            {
                GameObject.DestroyObject(_ui_fx);
            }
        }
        return ui;
    }
    /// <summary>
    /// Same pattern as request_fx_slot_mp, using _pf_ui_fx_mix_light_1.
    /// </summary>
    public ui_auto_active request_fx_mix_ligth_1(GameObject p_parent)
    {
        if (null == p_parent) { return null; }
        if (null == _pf_ui_fx_mix_light_1) { return null; }

        GameObject _ui_fx = create_ui_by_prefabs(_pf_ui_fx_mix_light_1, p_parent);
        ui_auto_active ui = null;
        if (null != _ui_fx)
        {
            // 개체 컴포넌트 바로 찾아서 리턴한다.
            ui = _ui_fx.GetComponent<ui_auto_active>();
            if (null == ui)
            {
                GameObject.DestroyObject(_ui_fx);
            }
        }
        return ui;
    }
    /// <summary>
    /// Same pattern as request_fx_slot_mp, using _pf_ui_fx_result_star_drop01.
    /// </summary>
    public ui_auto_active request_fx_result_star_drop01(GameObject p_parent)
    {
        if (null == p_parent) { return null; }
        if (null == _pf_ui_fx_result_star_drop01) { return null; }

        GameObject _ui_fx = create_ui_by_prefabs(_pf_ui_fx_result_star_drop01, p_parent);
        ui_auto_active ui = null;
        if (null != _ui_fx)
        {
            // 개체 컴포넌트 바로 찾아서 리턴한다.
            ui = _ui_fx.GetComponent<ui_auto_active>();
            if (null == ui)
            {
                GameObject.DestroyObject(_ui_fx);
            }
        }
        return ui;
    }
    
    /// <summary>
    /// Loads the tutorial move-character panel by resource path on the centre anchor and starts it;
    /// the panel is not returned or stored here.
    /// </summary>
    public void request_tut_move_char()
    {
        GameObject ui_gui = singleton.create_ui_by_path("prefabs/ui/tutorial/panel_tut_move_char", e_ui_anchor._e_center);
        if (null == ui_gui) { return; }

        ui_panel_tut_move_char _ui_move_char = ui_gui.GetComponent<ui_panel_tut_move_char>();
        if (null != _ui_move_char)
        {
            _ui_move_char.start_panel();
        }
    }
    /// <summary>
    /// Finishes the panel held in _pl_tut_move_char; does nothing when that field is null.
    /// </summary>
    public void disappear_tut_move_char()
    {
        if (null == _pl_tut_move_char) { return; }
        _pl_tut_move_char.request_finish();
    }

    /// <summary>
    /// msg_idx and p_finish_time are written to the panel before start_panel is called, so both are
    /// in place when the panel starts.
    /// </summary>
    public void request_tut_notice(int msg_idx, float p_finish_time)
    {
        GameObject _ui = singleton.create_ui_by_path("prefabs/ui/tutorial/panel_tut_notice", e_ui_anchor._e_center);
        if (null == _ui) { return; }

        ui_panel_tut_notice ui = _ui.GetComponent<ui_panel_tut_notice>();
        if (null != ui)
        {
            ui.message_id = msg_idx;
            ui._finish_time = p_finish_time;
            ui.start_panel();
        }
    }
    /// <summary>
    /// Finishes the panel held in _pl_tut_notice, if any.
    /// </summary>
    public void disappear_tut_notice()
    {
        if (null == _pl_tut_notice) { return; }
        _pl_tut_notice.request_finish();
    }

    /// <summary>
    /// Shows one pre-placed arrow from the scene's _lst_Arrow_ui instead of creating anything. Each
    /// guard returns silently: no scene data, no list, empty list, index at or past Count, or a
    /// null slot. With three arrows, index 2 shows the last and index 3 does nothing. The index
    /// must be zero or more, since only the upper bound is checked before the list indexer is used.
    /// </summary>
    public void request_tut_arrow(int arrow_inx)
    {
        db_scene _db_scene = mgr_loader.singleton._db_scene;
        if (_db_scene == null) { return; }

        if (null == _db_scene._lst_Arrow_ui) { return; }
        if (_db_scene._lst_Arrow_ui.Count == 0) { return; }
        if (_db_scene._lst_Arrow_ui.Count <= arrow_inx) { return; }
        if (null == _db_scene._lst_Arrow_ui[arrow_inx]) { return; }

        _db_scene._lst_Arrow_ui[arrow_inx].SetActive(true);
    }
    /// <summary>
    /// Mirror of request_tut_arrow that hides the arrow, with the same guards and the same need for
    /// a non-negative index.
    /// </summary>
    public void disappear_tut_arrow(int arrow_inx)
    {
        db_scene _db_scene = mgr_loader.singleton._db_scene;
        if (_db_scene == null) { return; }

        if (null == _db_scene._lst_Arrow_ui) { return; }
        if (_db_scene._lst_Arrow_ui.Count == 0) { return; }
        if (_db_scene._lst_Arrow_ui.Count <= arrow_inx) { return; }
        if (null == _db_scene._lst_Arrow_ui[arrow_inx]) { return; }

        _db_scene._lst_Arrow_ui[arrow_inx].SetActive(false);
    }

    // 유저 터치를 막고 특정 trigger가 발동되면 화면을 다시 클릭할 수 있게 해주는 ui
    public ui_panel_tut_click request_tut_click()
    {
        // Starts the panel and returns it so the caller can keep a handle; null is returned if
        // creation fails or the component is missing.
        GameObject ui_gui = singleton.create_ui_by_path("prefabs/ui/tutorial/panel_tut_click", e_ui_anchor._e_center);
        if (null != ui_gui)
        {
            ui_panel_tut_click _ui_click = ui_gui.GetComponent<ui_panel_tut_click>();
            if (null != _ui_click)
            {
                _ui_click.start_panel();
                return _ui_click;
            }
        }
        return null;
    }
    /// <summary>
    /// Finishes the panel held in _pl_tut_click, if any.
    /// </summary>
    public void disappear_tut_click()
    {
        if (null == _pl_tut_click) { return; }
        _pl_tut_click.request_finish();
    }

    // ---------------------------------------------------
    public ui_panel_tuto_inst_idx request_tuto_inst_idx()
    {
        // Same steps as request_tut_click, but with the panel_tuto_inst_idx resource and
        // component.
        GameObject ui_gui = singleton.create_ui_by_path("res_ui_base/panel/panel_tuto_inst_idx", e_ui_anchor._e_center);
        if (null != ui_gui)
        {
            ui_panel_tuto_inst_idx _ui_click = ui_gui.GetComponent<ui_panel_tuto_inst_idx>();
            if (null != _ui_click)
            {
                _ui_click.start_panel();
                return _ui_click;
            }
        }
        return null;
    }
    /// <summary>
    /// Registers a panel under a tutorial id. An id that is already present is ignored, so the
    /// first registration stays.
    /// </summary>
    public void add_tuto_inst_idx(int p_qid, ui_panel_base p_ui)
    {
        if (_dic_tuto_gui.ContainsKey(p_qid)) { return; }
        _dic_tuto_gui.Add(p_qid, p_ui);
    }
    /// <summary>
    /// Removing an id that was never added is a silent no-op.
    /// </summary>
    public void remove_tuto_inst_idx(int p_qid)
    {
        if (false == _dic_tuto_gui.ContainsKey(p_qid)) { return; };
        _dic_tuto_gui.Remove(p_qid);
    }
    /// <summary>
    /// Returns null both for an unknown id and for an id registered with a null panel.
    /// </summary>
    public ui_panel_base get_tuto_inst_idx(int p_qid)
    {
        if (false == _dic_tuto_gui.ContainsKey(p_qid)) { return null; }
        ui_panel_base tmp_panel = _dic_tuto_gui[p_qid];
        if (null != tmp_panel) { return tmp_panel; }
        return null;
    }
    /// <summary>
    /// Checks only the key, so this can be true while get_tuto_inst_idx returns null for the same
    /// id.
    /// </summary>
    public bool is_exist_tuto_inst_idx(int p_qid) {
        if (false == _dic_tuto_gui.ContainsKey(p_qid)) { return false; }
        return true;
    }

    

    // ---------------------------------------------------
    // ---------------------------------------------------
    public ui_panel_reward request_quest_reward(query_empty p_query)
    {
        // Creates the reward panel from UI id 44000056 and hands it p_query. start_panel is not
        // called here, so the returned panel is left for the caller to start.
        GameObject goPanel = singleton.create_ui(44000056, e_ui_anchor._e_center);
        if (null != goPanel)
        {
            ui_panel_reward panel = goPanel.GetComponent<ui_panel_reward>();
            if (null != panel)
            {
                panel._query = p_query;
                return panel;
            }
        }
        return null;
    }
    public ui_panel_reward_type_a request_quest_reward_type_a(query_empty p_query)
    {
        return null;
    }
    public ui_panel_reward_type_a request_quest_reward_type_a_2(query_empty p_query) {
        return null;
    }
    public ui_panel_reward_type_b request_quest_reward_type_b(query_empty p_query)
    {
        // Same as request_quest_reward but with UI id 44000058 and the type_b component.
        GameObject goPanel = singleton.create_ui(44000058, e_ui_anchor._e_center);
        if (null != goPanel)
        {
            ui_panel_reward_type_b panel = goPanel.GetComponent<ui_panel_reward_type_b>();
            if (null != panel)
            {
                panel._query = p_query;
                return panel;
            }
        }
        return null;
    }

    // ---------------------------------------------------
    // ---------------------------------------------------
    public ui_panel_reward_type_b request_quest_reward_type_b_2(query_empty p_query)
    {
        // Same component type as request_quest_reward_type_b, created from UI id 44000059 instead.
        GameObject goPanel = singleton.create_ui(44000059, e_ui_anchor._e_center);
        if (null != goPanel)
        {
            ui_panel_reward_type_b panel = goPanel.GetComponent<ui_panel_reward_type_b>();
            if (null != panel)
            {
                panel._query = p_query;
                return panel;
            }
        }
        return null;
    }
    // ---------------------------------------------------
    // ---------------------------------------------------
    public ui_panel_reward_type_a request_quest_reward_type_c(query_empty p_query)
    {
        return null;
    }
    
    /// <summary>
    /// Registers an open panel under the string from its type(). Panels with an empty type are not
    /// tracked, and a second panel of a type already present is ignored, so each type appears at
    /// most once. The list keeps registration order and its last entry is the one
    /// request_ui_pl_back asks first. p_ui must not be null, as type() is called on it directly.
    /// </summary>
    public void add_ui_pl(ui_panel_base p_ui)
    {
        if (string.IsNullOrEmpty(p_ui.type()) == true) { return; }
        if (_dic_pl_gui.ContainsKey(p_ui.type())) { return; }

        _lst_pl_stack.Add(p_ui);
        
        _dic_pl_gui.Add(p_ui.type(), p_ui);
    }
    /// <summary>
    /// Removes the panel from both the list and the dictionary; an unregistered type is ignored.
    /// </summary>
    public void remove_ui_pl(ui_panel_base p_ui)
    {
        if (string.IsNullOrEmpty(p_ui.type()) == true) { return; }
        if (false == _dic_pl_gui.ContainsKey(p_ui.type())) { return; };
        
        _lst_pl_stack.Remove(p_ui);

        _dic_pl_gui.Remove(p_ui.type());
    }
    /// <summary>
    /// Returns null for an empty key, an unknown key or a key mapped to null.
    /// </summary>
    public ui_panel_base get_ui_pl(string p_ui)
    {
        if (string.IsNullOrEmpty(p_ui) == true) { return null; }
        if (false == _dic_pl_gui.ContainsKey(p_ui)) { return null; }
        ui_panel_base tmp_panel = _dic_pl_gui[p_ui];
        if (null != tmp_panel) { return tmp_panel; }
        return null;
    }
    /// <summary>
    /// True when the type key is registered, whatever panel value it holds.
    /// </summary>
    public bool is_exist_ui_pl(string p_ui)
    {
        if (string.IsNullOrEmpty(p_ui) == true) { return false; }
        if (false == _dic_pl_gui.ContainsKey(p_ui)) { return false; }
        return true;
    }

    
    // ---------------------------------------------------
    // ---------------------------------------------------
    public bool request_ui_pl_back()
    {
        // Returns false when no panel is open, meaning the back press was not handled here.
        if (_lst_pl_stack.Count <= 0) { return false; }
        // 팝업 창 이 제일 우선 순위가 높다.
        ui_panel_base _query_dialog = get_ui_pl(ui_panel_qt_dialog.type_name());
        // An open query dialog absorbs the back press: true is returned and no panel's on_back
        // runs.
        if (null != _query_dialog) {
            return true;
        }

        // Otherwise the most recently registered panel decides, and its on_back result becomes the
        // return value.
        ui_panel_base tmp__panel = _lst_pl_stack[_lst_pl_stack.Count - 1];
        if (null == tmp__panel) { return false; }
        return tmp__panel.on_back();
    }
    // ---------------------------------------------------
    // ---------------------------------------------------
    public void request_main_menu (int _depth = 0) {
        // Depth is set before start_panel so the panel starts at the given depth; the default 0
        // applies when none is passed.
        GameObject goPanel = singleton.create_ui_by_path("prefabs_ui/panel_main_menu", e_ui_anchor._e_center);
        if (null != goPanel) {
            ui_panel_main_menu panel = goPanel.GetComponent<ui_panel_main_menu>();
            if (null != panel) {
                panel.set_depth (_depth);
                panel.start_panel();
            }
        }
    }
    // ---------------------------------------------------
    // ---------------------------------------------------
    public void request_upgrade_with_depth(int p_depth, info_quest p_info_quest)
    {
        // Loads the equip panel, stores it in _pl_equip, then runs initialize with the depth and
        // quest before start_panel.
        GameObject goPanel = singleton.create_ui_by_path("prefabs_ui/panel_equip", e_ui_anchor._e_center);
        if (null != goPanel)
        {
            Debug.Log("request_lobby_equip ------------------------show_title 1");
            ui_panel_equip panel = goPanel.GetComponent<ui_panel_equip>();
            if (null != panel)
            {
                _pl_equip = panel;
                panel.initialize(p_depth, p_info_quest);
                panel.start_panel();
            }
        }
    }
    // ---------------------------------------------------
    // ---------------------------------------------------
    public void request_shop_cash_with_depth(int p_depth)
    {
        // Loads the cash shop panel, keeps it in _pl_shop_cash and sets its depth before starting
        // it.
        GameObject goPanel = singleton.create_ui_by_path("prefabs_ui/panel_shop_cash", e_ui_anchor._e_center);
        if (null != goPanel)
        {
            Debug.Log("request_lobby_shop_cash ------------------------show_title 1");
            ui_panel_shop_cash panel = goPanel.GetComponent<ui_panel_shop_cash>();
            if (null != panel)
            {
                _pl_shop_cash = panel;
                panel.set_depth(p_depth);
                panel.start_panel();
            }
        }
    }
    // ---------------------------------------------------
    // ---------------------------------------------------
    public void request_lobby_option(int p_depth = 0)
    {
        // Loads the panel_change_lang resource, sets its depth and seeds it with the current
        // m_e_lan_type before starting it.
        GameObject goPanel = singleton.create_ui_by_path("prefabs_ui/panel_change_lang", e_ui_anchor._e_center);
        if (null != goPanel)
        {
            Debug.Log("request_lobby_option ------------------------show_title 1");
            ui_panel_change_lang panel = goPanel.GetComponent<ui_panel_change_lang>();
			if (null != panel)
			{
				panel._panel_depth = p_depth;
				panel.InitScene(m_e_lan_type);
                panel.start_panel();
            }
        }
    }
    
    // ---------------------------------------------------
    // ---------------------------------------------------
    public void request_lobby_cheat(int p_depth = 0)
    {
        // Loads the panel_option resource, sets its depth and starts it.
        GameObject goPanel = singleton.create_ui_by_path("prefabs_ui/panel_option", e_ui_anchor._e_center);
        if (null != goPanel)
        {
            Debug.Log("request_lobby_cheat ------------------------show_title 1");
            ui_panel_option panel = goPanel.GetComponent<ui_panel_option>();
            if (null != panel)
            {
                panel._panel_depth = p_depth;
                panel.start_panel();
            }
        }
    }
    // ---------------------------------------------------
    // ---------------------------------------------------
    public void request_notice_lobby(float pWaitTime, string msg)
    {
        // Any notice already held in _pl_notice_lobby is finished and the reference cleared before
        // a new one is created.
        if (_pl_notice_lobby != null)
        {
            _pl_notice_lobby.request_finish();
            _pl_notice_lobby = null;
        }

        GameObject goPanel = singleton.create_ui_by_path("prefabs_ui/panel_notice_lobby", e_ui_anchor._e_center);
        if (null != goPanel)
        {
            Debug.Log("request_notice_lobby ------------------------show_title 1");
            ui_panel_notice_lobby panel = goPanel.GetComponent<ui_panel_notice_lobby>();
            if (null != panel)
            {
                // fWaitTime and the message are set before start_panel is called.
                panel.fWaitTime = pWaitTime;
                panel.InitScene(msg);
                panel.start_panel();
            }
        }
    }
	
	/// <summary>
	/// Bracketed hex strings in the inline colour tag form that NGUI labels read; putting one
	/// before text colours it. They are static but not readonly, so any code can reassign them.
	/// </summary>
	public static string RED_COLOR		= "[FF0000]"; // = 	(255,	000,	000, 	255)
	public static string CYAN_COLOR		= "[00FFFF]"; // = 	(000,	255,	255, 	255)
	public static string BLUE_COLOR		= "[0000FF]"; // = 	(000,	000,	255, 	255)
	public static string DARK_BLUE_COLOR= "[0000A0]"; // = 	(000,	000,	160, 	255)
	public static string LIGHT_BLUE_COLOR="[ADD8E6]"; // = 	(173,	216,	230, 	255)
	public static string PURPLE_COLOR	= "[800080]"; // = 	(128,	000,	128, 	255)
	public static string YELLOW_COLOR	= "[ffff00]"; // = 	(255,	255,	000, 	255)
	public static string LIME_COLOR		= "[00FF00]"; // = 	(000,	255,	000, 	255)
	public static string MAGENTA_COLOR	= "[FF00FF]"; // = 	(255,	000,	255, 	255)
	public static string WHITE_COLOR	= "[FFFFFF]"; // = 	(255,	255,	255, 	255)
	public static string SILVER_COLOR	= "[C0C0C0]"; // = 	(192,	192,	192, 	255)
	public static string GRAY_COLOR		= "[808080]"; // = 	(128,	128,	128, 	255)
	public static string BLACK_COLOR	= "[000000]"; // = 	(000,	000,	000, 	255)
	public static string ORANGE_COLOR	= "[FFA500]"; // = 	(255,	165,	000, 	255)
	public static string BROWN_COLOR	= "[A52A2A]"; // = 	(165,	042,	042, 	255)
	public static string MAROON_COLOR	= "[800000]"; // = 	(128,	000,	000, 	255)
	public static string GREEN_COLOR	= "[008000]"; // = 	(000,	128,	000, 	255)
	public static string OLIVE_COLOR	= "[808000]"; // = 	(128,	128,	000, 	255)
	
	/// <summary>
	/// TIME_SURVIVAL maps to "SURVIVAL" and ALL_KILL to "ALLKILL"; any other mode falls back to its
	/// enum name through ToString.
	/// </summary>
	public string get_mode_name(ZENVOVIA.e_gameplay_type p_mode) {
		switch(p_mode) {
		case ZENVOVIA.e_gameplay_type.TIME_SURVIVAL:		return "SURVIVAL";
		case ZENVOVIA.e_gameplay_type.ALL_KILL:			return "ALLKILL";
		default:										return p_mode.ToString();
		}
	}
	
    #endregion
}
