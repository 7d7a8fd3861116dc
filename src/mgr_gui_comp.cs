/*
 * Declares the server-selection and HUD preview panels, the service state reported by the server,
 * the test-UI switch, and the constants and flag for the server-request wait popup.
 */
using UnityEngine;
using FenteRio;

public partial class mgr_gui : MonoBehaviour 
{
        // selected server
        public ui_panel_select_server   _pl_sel_server;

        public ui_panel_hud_prev_setting _pl_prev_setting;

        [Header( "--_service_status_from_server--" )]
        public                          bool _b_service_status_from_server;
        public                          FenteRio.service_info.st_gsg_info _sel_gsg_info;

        [Header( "--_b_test_ui--" )]
        public                          bool _b_test_ui;


        #region Server Request popup
        /// <summary>
        /// The threshold constant is 0 seconds and the yield wait constant is 0.05 seconds;
        /// _server_response_wait_popup_created starts as false.
        /// </summary>
        private const float _server_response_wait_popup_threshold       = 00f;
        private const float _server_response_wait_popup_yield_wait_time = 0.05f;

        private bool        _server_response_wait_popup_created         = false;
        #endregion Server Request popup
}
