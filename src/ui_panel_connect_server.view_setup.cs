/*
 * stop_coroutine cancels the connect-server coroutine through its stored handle and then clears
 * the handle; with no handle it does nothing. mgr_gui.init_main calls it.
 */
using UnityEngine;
using System.Collections;
using FenteRio;

public partial class ui_panel_connect_server : ui_panel_base {
        #region view setup connect server
        
        IEnumerator _coroutine__show_connect_server;
        public consts.EnumUIState       _state_connection = consts.EnumUIState.actor_cut_destroy;
        public UILabel                  _lbl_connection;

        public void stop_coroutine()
        {
                if( _coroutine__show_connect_server != null ) {
                        StopCoroutine( _coroutine__show_connect_server );
                        _coroutine__show_connect_server = null;
                }
        }
        #endregion
}
