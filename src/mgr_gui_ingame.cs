/*
 * Keeps the in-game HUD lists and the HUD root objects that init_stage, the layout code and
 * init_gemboard work on. init_gemboard applies the gem-board HUD background layout, adds _pl_hud
 * to the game HUD list, initialises it against _ui_hud__curr and pushes it onto the panel stack.
 */
using System.Collections.Generic;
using UnityEngine;
using FenteRio;

public partial class mgr_gui : MonoBehaviour 
{
        #region - define -
        public List<ui_panel_base>      _lst_game_hud = new List<ui_panel_base>();
        public List<ui_panel_hud_bg>    _lst_hud_bg = new List<ui_panel_hud_bg>();

        // HUD roots of the stage; their panels are found by name under them (find_adjacent)
        public GameObject               _ui_hud__curr;
        public GameObject               _ui_hud__left__curr;
        public GameObject               _ui_hud__right__curr;
        public GameObject               _ui_hud__left_top;
        public GameObject               _ui_hud__back;
        public GameObject               _ui_hud__ele;
        public GameObject               _ui_hud__result_wrap;

        // HUD background layout of the gem board stage (table__hud_bg index)
        public int                      _i_res__hud_bg__gem_board;
        #endregion

        #region stage setting
        void init_gemboard()
        {
                // The layout is applied first, so _ui_hud__curr is already placed when the panel
                // is initialised against it.
                set_hud_bg_info(_i_res__hud_bg__gem_board);

                _lst_game_hud.Add( _pl_hud );
                _pl_hud.init_panel_by_reference( _ui_hud__curr );

                show_panel( _pl_hud );
        }


        #endregion stage setting

        void OnDestoryGemboard()
        {
        }
}
