/*
 * Declares the inspector-assigned resources shared by the other mgr_gui parts: atlases and
 * colours, the frame-rate counters, common prefabs for buttons, toggles, slots, progress bars and
 * portraits, and the tooltip machinery. Update in mgr_gui.cs drives _label_fps from the three
 * counters. The tooltip code creates _panel_tooltip on first use, from _prefab_gui_variabled under
 * _gui_variable_parent. ui_unload sets _avatar_class_atlas and _container_inactive to null.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using FenteRio;

public partial class mgr_gui : MonoBehaviour 
{
        [Header("---supply file---")]
        public UIAtlas          _avatar_class_atlas;
        public List<Color>      _list_hero_color;

        // debug
        [Header("--fps--")]
        public                  UILabel _label_fps;
        /// <summary>
        /// _show_fps toggles the label every frame. The counters below hold the current sampling
        /// window (elapsed seconds and frame count) and the last computed rate, which Update writes
        /// to the label.
        /// </summary>
        public                  bool    _show_fps;
        float                   _timeCounter = 0;
        float                   _frameCounter = 0;
        float                   _lastFrameRate = 0;

        /// <summary>
        /// _container_inactive is one of the two references that ui_unload sets to null.
        /// </summary>
        [Header("- "+"load scene"+" -")]
        [Header("- res_ui_common.bundle -")]
        public GameObject                       _container_inactive;

        public UISprite                         _item_frame;
        public UISprite                         _item_frame_exclusive;
        public UISprite                         _consume_item_frame;

        public UISprite                         _avatar_frame_normal;
        public UISprite                         _avatar_frame_trascended;

        public UISprite                         _skill_frame;

        public UISprite                         _icon_plus;
        public UISprite                         _icon_coin;
        public UISprite                         _icon_cash;
        public UISprite                         _icon_pass_ticket;
        public UISprite                         _icon_point_pvp;
        public UISprite                         _icon_point_tpvp;
        public UISprite                         _icon_point_crusader;
        public UISprite                         _icon_stamina_personal_siege;

        // button
        public ui_image_number                  _prefab_ui_image_number;

        public ui_button                        _prefab_ui_button_main_1;
        public ui_button                        _prefab_ui_button_main_2;
        public ui_button                        _prefab_ui_button_main_3;
        public ui_button                        _prefab_ui_button_sub_1;
        public ui_button                        _prefab_ui_button_sub_2;
        public ui_button                        _prefab_ui_button_back;
        public ui_button                        _prefab_ui_button_close;
        public ui_button                        _prefab_ui_button_start;

        // toggle
        public ui_toggle                        _prefab_ui_toggle_main_1;
        public ui_toggle                        _prefab_ui_toggle_main_2;
        public ui_toggle                        _prefab_ui_toggle_vertical;
        public ui_toggle                        _prefab_ui_toggle_ranking_big;
        public ui_toggle                        _prefab_ui_toggle_ranking_small;
        public ui_state_button                  _prefab_ui_state_button_sort_order;
        public ui_sort_drop_menu                _prefab_ui_sort_drop_menu;

        // slot
        public ui_user_slot                     _prefab_ui_user_slot;
        public ui_user_slot_base                _prefab_ui_user_slot_type1;
        public ui_user_slot_base                _prefab_ui_user_slot_type2;
        public ui_user_slot_base                _prefab_ui_user_slot_type3;
        public ui_user_slot_type4               _prefab_ui_user_slot_type4;
        public ui_avatar_slot_type1             _prefab_ui_avatar_slot_type1;
        public ui_avatar_slot_type2             _prefab_ui_avatar_slot_type2;
        public ui_avatar_slot_type3             _prefab_ui_avatar_slot_type3;
        public ui_avatar_slot_type4             _prefab_ui_avatar_slot_type4;

        // scroll text
        public ui_scroll_text                   _prefab_ui_scroll_text;

        // progress bar
        public UIProgressBar                    _prefab_progressbar_hp;
        public UIProgressBar                    _prefab_progressbar_energy;

        // item slot
        public ui_item_slot_type1               _prefab_ui_item_slot_type1;
        public ui_item_slot_type2               _prefab_ui_item_slot_type2;
        public ui_item_slot_type3               _prefab_ui_item_slot_type3;
        public ui_item_slot_type4               _prefab_ui_item_slot_type4;

        // info panel skill slot
        public ui_avatar_info_skill_slot        _prefab_ui_avatar_info_skill_slot;
        // equip panel weapond slot
        public ui_weapon_slot_base              _prefab_ui_weapon_slot_type2;
        public UISprite                         _prefab_star_sprite;

        public ui_avatar_portrait               _prefab_avatar_portrait;

        public Color                            _color_shop_slot_enough_money;
        public Color                            _color_shop_slot_not_enough_money;
        public Color                            _color_active_skill;
        public Color                            _color_assist_skill;
        public Color                            _color_leader_skill;
        public Color                            _color_passive_skill;
        public Color                            _color_weapon_skill;
        public Material                         _mtl_gray;
        // equip plus on color
        public Color                            _color_material_plus_green;
        public Color                            _color_material_plus_yellow;
        public Color                            _color_equip_red_gold;

        // temp
        public UISprite                         _sprite_icon_loading;

        // tool tip
        public ui_panel_tooltip                  _panel_tooltip;
        /// <summary>
        /// _panel_tooltip is assigned by create_tooltip from a gui_variables clone of
        /// _prefab_gui_variabled, parented under _gui_variable_parent. _tooltip_created records
        /// that this has happened, so convert_tooltip_by_press builds the tooltip only once.
        /// </summary>
        public Transform                        _gui_variable_parent;
        public gui_variables                    _prefab_gui_variabled;
        bool                                    _tooltip_created;
        /// <summary>
        /// Handle of the running press-and-hold timer, so that a new press or
        /// stop_coroutine__press_for_tooltop can cancel it; it is null when no timer runs.
        /// </summary>
        IEnumerator                             _coroutine__press_for_tooltip;

        // shop check
        public                                  bool _b_check_shop = false;

}
