/*
 * Shows a tooltip once a press has been held long enough. convert_tooltip_by_press builds the
 * tooltip panel on first use, cancels any pending hold timer and starts a new one. After
 * _t_hold_tooltip seconds the tooltip is parented to the receiver's grandparent, anchored to the
 * receiver and shown. stop_coroutine__press_for_tooltop cancels a pending timer, so a shorter
 * press shows nothing.
 */
using System.Collections.Generic;
using UnityEngine;
using FenteRio;
using System.Collections;
using System;

public partial class mgr_gui : MonoBehaviour 
{

        #region tooltip
        #region create_tooltip
        /// <summary>
        /// A gui_variables made from _prefab_gui_variabled under _gui_variable_parent.
        /// </summary>
        gui_variables create_gui_variale()
        {
                gui_variables _z_gui_variables = (gui_variables)GameObject.Instantiate( _prefab_gui_variabled );
                util_common.set_parent( _gui_variable_parent, _z_gui_variables.transform );
                return _z_gui_variables;
        }

        void create_tooltip()
        {
                var _gui_variable = create_gui_variale();

                _panel_tooltip = _gui_variable.create_tooltip();
                _tooltip_created = true;
        }
        #endregion

        #region press_convert_tooltip
        IEnumerator coroutine__press_for_tooltip(Action _callback__on_press, float _t_press)
        {
                // Waits on scaled Time.time, so with a time scale of 0 the callback never fires.
                // Example: started at 10.0 with _t_press of 2, the callback runs on the first
                // frame at or after 12.0.
                float _current_press_time = Time.time;

                while( Time.time < _current_press_time + _t_press )
                {
                        yield return null;
                }

                if( _callback__on_press != null ) {
                        _callback__on_press();
                }

                yield return null;
        }

        void stop_coroutine__press_for_tooltop()
        {
                if( _coroutine__press_for_tooltip != null )
                {
                        StopCoroutine( _coroutine__press_for_tooltip );
                        _coroutine__press_for_tooltip = null;
                }
        }

        public void convert_tooltip_by_press( GameObject _receiver )
        {
                if( _tooltip_created == false )
                {
                        create_tooltip();
                }
                stop_coroutine__press_for_tooltop();

                _coroutine__press_for_tooltip = coroutine__press_for_tooltip( () =>
                {
                        // The receiver needs both a parent and a grandparent; the tooltip panel is
                        // attached to the grandparent.
                        _panel_tooltip.set_parent( _receiver.transform.parent.parent ); // ( ui anchoring indictor ) > ui_panel
                        _panel_tooltip.set_anchor( _receiver.transform );
                        _panel_tooltip.show( );
                }, _t_hold_tooltip );

                StartCoroutine( _coroutine__press_for_tooltip );
        }
        #endregion
        #endregion
}
