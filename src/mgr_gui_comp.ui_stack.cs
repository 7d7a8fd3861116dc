/*
 * Holds the panel-depth and popup helpers: the current panel's depth can be saved, pushed far back
 * and restored, and popups draw their depths from a rising counter. The file also clears the saved
 * panel stack while hiding the top-menu back key, replays a destroy animation before deactivating
 * a popup, and instantiates history panels.
 */
using System.Collections.Generic;
using UnityEngine;
using FenteRio;
using System.Collections;

public partial class mgr_gui : MonoBehaviour 
{
        #region bkup previous panel states
        //! hides the back key of the top menu
        void hide_state_back()
        {
                if( null != _button_top_left__back_key )
                {
                        _button_top_left__back_key.gameObject.SetActive( false );
                }
        }

        List< panel_stack_data >        _current_ui_stack = new List<panel_stack_data>();

        // set, back state box area
        // stack = avatar,info = 2, main menu = 5, item, equip, avatar equip = 4
        public void bkup_previous_panel_states( int p_repeat_count )
        {
                // Hides the back key and empties _current_ui_stack; nothing is pushed here.
                hide_state_back();
                _current_ui_stack.Clear();
        }

        public void test_panel_bkup()
        {
                // Saves the current panel's depth into _save_depth and moves the panel to
                // -99999999, behind any normal depth; stack_panel_restore puts it back.
                _save_depth = _current_ui_panel_base.depth;
                _current_ui_panel_base.depth = -99999999;
        }

        public void stack_panel_init()
        {
                _save_depth = _current_ui_panel_base.depth;
        }

        public void stack_panel_restore()
        {
                _current_ui_panel_base.depth = _save_depth;
        }
        #endregion bkup previous panel states

        #region - popup
        int                             _popup_depth            = 100000;
        int                             _popup_depth_mul        = 10;
        int                             _depth_mul              = 10;

        public int                      get_popup_depth()
        {
                // Each call adds 10 before returning: starting from 100000 it gives 100010, then
                // 100020 and so on. After set_popup_depth(500), the next call returns 510.
                _popup_depth += _popup_depth_mul;
                return _popup_depth;
        }

        public void                     set_popup_depth(int level)
        {
                _popup_depth = level;
        }
        #endregion - popup

        #region popup utility

        IEnumerator co_destroy_ui_with_ani( GameObject _destroy, float _sec_for_wait )
        {
                // The animation is restarted from its beginning, and after _sec_for_wait seconds
                // the object is deactivated, not destroyed.
                Animation _go_destroy_animation = _destroy.GetComponent< Animation >();

                if( _go_destroy_animation != null)
                {
                        _go_destroy_animation.Stop();
                        _go_destroy_animation.Play();
                }

                yield return new WaitForSeconds( _sec_for_wait );

                _destroy.SetActive( false );
        }

        #endregion popup utility

        #region history
        public bool create_history(GameObject _original, ui_history_info _info)
        {
                // The prefab must carry a ui_history_stack component. The clone receives _info and
                // runs process_history at once, and true is returned whenever nothing throws.
                GameObject panel = Instantiate(_original ) as GameObject;

                ui_history_stack h = panel.GetComponent<ui_history_stack>();

                h._info = _info;   
                h.process_history();

                return true;
        }
        #endregion histoy
}
