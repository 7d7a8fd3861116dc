/*
 * Declares mgr_gui's top-menu references, the in-game HUD panels, the UI utility panels, the UI
 * effect prefabs, the tutorial panels and the ad-view timestamps. init_stage reassigns most of the
 * HUD panel fields from named children of the HUD roots, and init_gemboard registers and shows
 * _pl_hud.
 */
using System;
using UnityEngine;
using FenteRio;

public partial class mgr_gui : MonoBehaviour 
{
        /// <summary>
        /// Panel whose depth test_panel_bkup, stack_panel_init and stack_panel_restore save and
        /// restore; those calls need it to be non-null.
        /// </summary>
        ui_panel_base                   _current_ui_panel_base;

        // top menu -----
        public ui_top_menu_back         _ui_top_menu_back;

        /// <summary>
        /// adjust_value_triple sets runOnlyOnce to false on every UIAnchor under this menu, so
        /// those anchors keep updating.
        /// </summary>
        public ui_top_menu              _ui_top_menu;

        public ui_top_menu_base         _ui_top_menu__right__energy;

        ui_panel_top_menu_base          _panel_top_left;
        ui_panel_top_menu_base          _panel_top_center;
        ui_panel_top_menu_base          _panel_top_right;


        e_top_menu_type                 _current_top_menu_type;

        // game - hud
        [Header("-- game --")]
              public ui_panel_hud               _pl_hud;

        public ui_panel_hud_top_left        _pl_hud_top_left;

        public                              ui_panel_hud_reward _pl_hud_reward;
        public ui_panel_hud_bottom          _pl_hud_bottom;
        public ui_panel_hud_boss            _pl_hud_boss;
        public ui_panel_hud_time            _pl_hud_time;
        public ui_panel_minimap             _pl_hud_minimap;
        public GameObject                   _info_minimap;
        public ui_panel_skip                _pl_skip;

        // util for ui
        public ui_panel_block_ui            _pl_block_ui;
        public ui_panel_msg_left            _pl_msg_left;
        public ui_panel_fade                _pl_fade;
        public ui_panel_inp_drag            _pl_inp_drag;

        // effect 2 X
        public bool                         _b_2x = false;


        [Header("-- prefab effect --")]
        public GameObject                           _pf_ui_fx_slot_mp;
        public GameObject                           _pf_ui_fx_slot_click;
        public GameObject                           _pf_ui_fx_slot_fill;
        public GameObject                           _pf_ui_fx_slot_hit;
        public GameObject                           _pf_ui_fx_slot_heal;
        public GameObject                           _pf_ui_fx_mix_drop_1;
        public GameObject                           _pf_ui_fx_mix_light_1;
        public GameObject                           _pf_ui_fx_result_star_drop01;
        public GameObject                           _pf_ui_move_to_target;

        public ui_panel_tut_notice                  _pl_tut_notice;
        public ui_panel_tut_arrow                   _pl_tut_arrow;
        public ui_panel_tut_click                   _pl_tut_click;

        public ui_panel_tut_move_char               _pl_tut_move_char;

        public query_gacha_play_rep                 _query_qt_reward;

        /// <summary>
        /// These DateTime fields hold DateTime.MinValue until something assigns them.
        /// </summary>
        public DateTime     _last_view_ad_gold;
        public DateTime     _last_view_ad_stamina;
        public DateTime     _last_view_ad_time;

        public ui_panel_main_menu                   _pl_main_menu;

        public ui_panel_equip                       _pl_equip;

        // shop
        public ui_panel_shop_cash                   _pl_shop_cash;

        public ui_panel_result                      _pl_result;
}
