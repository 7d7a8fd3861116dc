/*
 * Turns shop ids and item codes into display strings through the game tables, builds star sprites
 * for an avatar grade, and wires the stage HUD panels. init_stage uses find_adjacent to look up
 * each panel by name under the HUD roots declared in mgr_gui_ingame.cs, and it also hides the
 * check-shop panel when present. create_star_on_grade_sprite reads the star count from the grade
 * icon name and anchors each star to its owner.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using FenteRio;

public partial class mgr_gui : MonoBehaviour 
{
        [Header( "--test->好--" )]
        public                          List<cs_seleted_item> _list_total_select_item = new List<cs_seleted_item>();

        // company product
        public                          FenteRio.st_recommend_package_evaluation _recommand_data;

        #region attendance function
        public DateTime                 _cur_attendance_time;
        public int                      _attendance_reset_time;

        public void Function__check_attandance( )
        {
        }
        #endregion attendance function

        #region - reward shop_id to string -
        // shop id -> string
        public string get_gold_shop_string( uint shop_id )
        {
                // Unknown shop ids give an empty string. Otherwise the result is the item name,
                // then " +", then the add level; for example, name X with level 3 gives "X +3".
                // The item code must exist in table_item, because its lookup result is used
                // directly.
                info_gold_shop item_gold = table_gold_shop.singleton.get_info_gold_shop( (int)shop_id );

                if( item_gold == null )
                {
                        return "";
                }

                string str = "";

                string str_name = table_item.singleton.get_info_item_w_code( item_gold.info_item_code_level ).info_item_name;

                str = str_name + " +" + item_gold.info_item_add_level;

                return str;
        }

        public string get_energy_shop_string( uint shop_id )
        {
                // The energy and ticket lookups only choose between an empty string for an unknown
                // id and a fixed English word.
                info_energy_shop item_energy = table_energy_shop.singleton.get_info_energy_shop( (int)shop_id );

                if( item_energy == null )
                {
                        return "";
                }

                return "Energy";
        }

        public string get_ticket_shop_string( uint shop_id )
        {
                info_ticket_shop item_ticket = table_ticket_shop.singleton.get_info_ticket_shop( (int)shop_id );

                if( item_ticket == null )
                {
                        return "";
                }

                return "Ticket";
        }

        public string get_item_shop_string( uint item_code, uint count)
        {
                string _o_string = string.Empty;

                // Unknown codes log a warning and show the code's digits with no count. Known
                // codes show the item name, followed by " x" and the count when the count is
                // non-zero: count 0 gives the name alone, and count 5 gives "name x5".
                info_item item_code_info = table_item.singleton.get_info_item_w_code( (int)item_code );

                if( item_code_info == null )
                {
                        Debug.LogWarning( "item_code_info : " + item_code );
                        _o_string = item_code.ToString();
                }
                else
                {
                        _o_string = item_code_info.info_item_name;

                        if( count == 0 )
                        {
                                return _o_string;
                        }
                        else
                        {
                                StringBuilder _sb = new StringBuilder( _o_string );

                                _sb.Append( " x" );
                                _sb.Append( count );

                                return _sb.ToString();
                        }
                }

                return _o_string;
        }
        #endregion

        #region grade star
        void create_star_on_grade_sprite( GameObject p_owner, GameObject _pf_star, int _grade )
        {
                // Each call starts a new list, so _list_star_grade tracks only the stars from the
                // latest call.
                _list_star_grade = new List< GameObject >();

                // create star sprites following grade
                string _grade_icon = util_etc.get_icon_grade(_grade);
                // The star count is the second character of the grade icon name, read as a digit;
                // for example, '4' gives four stars. The name must have at least two characters.
                int _total_star = (_grade_icon[ 1 ] - '0');

                for (int i = 0; i < _total_star; i++)
                {
                        GameObject _go = ResourceLoad.CreateGameObject(_pf_star);
                        ResourceLoad.SetParentTransform(_go, p_owner.transform);

                        UISprite _ui_star = _go.GetComponent<UISprite>();

                        // Each star is sized to 26 x 26 before MakePixelPerfect runs, and is then
                        // anchored to p_owner.
                        _ui_star.width = 26;
                        _ui_star.height = 26;

                        _ui_star.MakePixelPerfect();

                        _ui_star.SetAnchor(p_owner);

                        _list_star_grade.Add(_go);
                }
        }
        #endregion grade star

        #region config to STAGE
        /// <summary>
        /// The child of p_parent named p_name, or null.
        /// </summary>
        GameObject find_adjacent( GameObject p_parent, string p_name )
        {
                // Transform.Find matches direct children only, unless p_name is a slash-separated
                // path.
                Transform _tf = p_parent.transform.Find( p_name );
                if( null == _tf )
                {
                        return null;
                }
                return _tf.gameObject;
        }

        public void init_stage()
        {
                // Runs only when the selected stage index lies within m_res_ui. Each named child
                // must exist under its HUD root, because a null from find_adjacent fails at
                // GetComponent.
                if( -1 < m_sel_stage_index && m_sel_stage_index < m_res_ui.Length)
                {
                        _pl_hud_bottom_left = find_adjacent( this._ui_hud__left__curr.gameObject, "panel_hud_bottom_left").GetComponent<ui_panel_hud_bottom_left>();
                        _pl_hud_top_left    = find_adjacent( this._ui_hud__left_top.gameObject, "panel_hud_top_left" ).GetComponent<ui_panel_hud_top_left>();

                        _pl_hud_boss        = find_adjacent( this._ui_hud__left__curr.gameObject, "panel_hud_boss").GetComponent<ui_panel_hud_boss>();

                        _pl_hud_time        = find_adjacent( this._ui_hud__left__curr.gameObject, "panel_hud_time" ).GetComponent<ui_panel_hud_time>();

                        _pl_skip            = find_adjacent( this._ui_hud__left__curr.gameObject, "panel_skip" ).GetComponent<ui_panel_skip>();

                        _pl_hud_minimap     = find_adjacent( this._ui_hud__left_top.gameObject, "panel_minimap" ).GetComponent<ui_panel_minimap>();

                        _pl_block_ui        = find_adjacent( this._ui_hud__curr.gameObject, "panel_block_ui" ).GetComponent<ui_panel_block_ui>();

                        // _info_minimap is taken from mgr_event rather than found by name.
                        _info_minimap       = mgr_event._info_minimap;

                        _pl_hud_reward      = find_adjacent( this._ui_hud__right__curr.gameObject, "panel_hud_reward" ).GetComponent<ui_panel_hud_reward>();

                        _pl_msg_left        = find_adjacent( this._ui_hud__left_top.gameObject, "panel_msg_left" ).GetComponent<ui_panel_msg_left>();

                        _pl_fade            = find_adjacent( this._ui_hud__left_top.gameObject, "panel_fade" ).GetComponent<ui_panel_fade>();


                        // hide
                        GameObject     _check_shop_panel = find_adjacent( this._ui_hud__left_top.gameObject, "panel_check_shop" );
                        // The check-shop panel is only deactivated here; destroy_check_shop_system
                        // destroys it when the mail top menu opens.
                        if( null != _check_shop_panel )
                        {
                                _check_shop_panel.SetActive( false );
                        }
                }
        }
        #endregion
}
