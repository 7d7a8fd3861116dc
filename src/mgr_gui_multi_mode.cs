/*
 * Switches the multi-play list between modes and picks the PvP collect colour.
 * show_multi_mode_list forces multi mode, while a clicked mode button sets the mode from its
 * integer value (non-zero means multi) before the list is refreshed.
 */
using UnityEngine;
using FenteRio;

public partial class mgr_gui : MonoBehaviour 
{
        public void show_multi_mode_list()
        {
                m_multi_play = true;
                        
                _pl_multi_list.show_multi_list( m_multi_play );
        }

        void on_event_gui_mode(GameObject p_go_click)
        {
                ui_button   _p_button   = p_go_click.GetComponent<ui_button>();
                // A click object without a ui_button keeps the previous mode.
                if( null != _p_button )
                {
                        m_multi_play = _p_button.get_integer() != 0;
                }
                                
                _pl_multi_list.show_multi_list( m_multi_play );
                
        }


        // pvp
        public void show_pvp_mode()
        {
                _sc_color_collect = Color.gray;
                
                // The gray assigned above is always replaced by one of the two colours below,
                // depending on whether the PvP state is the prepare state.
                e_pvp_state _e_state = singleton._pl_multi_list._pl_multi__left__menu._pl_pvp._un_mode.unpack._e_state;
                if( _e_state == e_pvp_state._e_ui_prepare )
                {
                        _sc_color_collect = util_common.get_color( "#93f7feff" );
                }
                else
                {
                        _sc_color_collect = util_common.get_color( "#626262ff" );
                }
        }
}
