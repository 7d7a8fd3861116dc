using System.Collections.Generic;
using UnityEngine;
using FenteRio;
using System.Collections;

public partial class mgr_gui : MonoBehaviour 
{
        #region top menu
        // back key at the top left of the top menus
        public ui_button_back_key       _button_top_left__back_key;

        /// <summary>
        /// Creates a top-menu panel from its prefab at the top anchor p_anchor; null for an anchor
        /// the top UI does not have.
        /// </summary>
        public GameObject create_top_panel_at( GameObject p_prefab, e_ui_anchor p_anchor )
        {
                int i_anchor = (int)p_anchor;
                if( i_anchor >= m_ui_top_anchor.Length )
                        return null;

                return create_ui_by_prefabs( p_prefab, m_ui_top_anchor[ i_anchor ] );
        }

        /// <summary>
        /// One frame later, parks the top-menu bars and forgets the top-menu states, as before any
        /// top menu was shown.
        /// </summary>
        public IEnumerator co__back_to_frist_top_menu()
        {
                yield return null;

                request_finish_top_menu();

                ui_state_mgr.singleton.clear_state();
        }

        //! removes the check shop panel of the left-top HUD
        void destroy_check_shop_system()
        {
                if( null == _ui_hud__left_top )
                        return;

                GameObject _check_shop_panel = find_adjacent( _ui_hud__left_top, "panel_check_shop" );
                if( null != _check_shop_panel )
                {
                        Destroy( _check_shop_panel );
                }
        }

        public void back_to_frist_top_menu()
        {
                StartCoroutine( co__back_to_frist_top_menu() );
        }

        // mail
        public void apply_top_menu__mail()
        {
                StartCoroutine( co__apply_top_menu__mail() );
        }

        /// <summary>
        /// Builds the mail top bar one frame later. That frame's delay lets a layout being replaced
        /// finish first.
        /// </summary>
        public IEnumerator co__apply_top_menu__mail()
        {
                yield return null;

                // + center
                ui_panel_top_menu_center     _panel_top_center                  = create_top_panel_at( ui_state_mgr.singleton._ui_top_menu_mail__center, e_ui_anchor._e_top ).GetComponent<ui_panel_top_menu_center>();
                _panel_top_center.ui_begin( );

                // + left
                ui_panel_top_menu_back       _panel_top_left                    = create_top_panel_at( ui_state_mgr.singleton._ui_back_from_state, e_ui_anchor._e_top_left ).GetComponent<ui_panel_top_menu_back>();
                _panel_top_left.ui_begin( );

                // + right
                ui_panel_top_menu_right__blank _panel_top_right                    = create_top_panel_at( ui_state_mgr.singleton._ui_top_menu_mail__right, e_ui_anchor._e_top_right ).GetComponent<ui_panel_top_menu_right__blank>();
                _panel_top_right.ui_begin( );

                // destroy check shop
                destroy_check_shop_system();

                // back key
                _button_top_left__back_key.start_fade();
                _button_top_left__back_key.enable();
                _button_top_left__back_key.on_back( mgr_box.singleton.mail_send_box_review__target );


                // clear state
                ui_state_mgr.singleton.clear_state();

                ui_state_mgr.singleton.stack_push( ui_state_mgr.singleton._ui_top_menu__mail );

        }
        #endregion
}
