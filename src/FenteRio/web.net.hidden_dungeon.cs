/*
 * Sends the hidden dungeon info, list, ranking, help and start requests and turns their replies
 * into callbacks. The list, ranking, help and start sends build a packet, store the caller's
 * callback in a one-shot field through register_on_rep_callback_with_packet and hand the packet to
 * request; the matching on_*_rep handler calls that field with a [result, ...] array and then
 * clears it. The request_* wrappers put a send behind mgr_gui's wait popup: each stores a UI
 * callback, and the popup calls the send_packet delegate with the boxed arguments and polls the
 * check delegate. on_*_req is given to the send as its callback; it raises the polled flag, closes
 * the popup and forwards the array to the UI callback.
 */
using UnityEngine;
using System.Collections.Generic;
using Lidgren.Network;


namespace FenteRio 
{
	public partial class web : MonoBehaviour 
	{
    
    #region 히든 던전 정보
        /// <summary>
        /// Polled by mgr_gui's wait popup through the delegate request_hd_info builds; it reads
        /// true only after on_hd_info_req has run for the reply.
        /// </summary>
        public bool send_and_wait_server_response__hd_info__check_get_server_response()
        {
            return _get_response__on_hd_info_rep;
        }

        /// <summary>
        /// Called back by the wait popup with the array request_hd_info built, read by position:
        /// [0] is the creation type and [1] the dungeon id, so reordering that array breaks these
        /// casts. send_hd_info_req takes the id first, and gets on_hd_info_req so the reply ends
        /// the wait.
        /// </summary>
        public void send_and_wait_server_response__hd_info__send_packet(object[] p_parameters)
        {
            e_HIDDEN_DUNGEON_CREATION_TYPE p_hidden_dungeon_creation_type = (e_HIDDEN_DUNGEON_CREATION_TYPE)p_parameters[0];
            string p_hidden_dungeon_id = (string)p_parameters[1];

            web.on_req__callback ui_rep_callback = new web.on_req__callback(on_hd_info_req);
            singleton.send_hd_info_req(p_hidden_dungeon_id, p_hidden_dungeon_creation_type, ui_rep_callback);
        }

        /// <summary>
        /// 공용 히든 던전 정보 UI 콜백
        /// </summary>
        public void on_hd_info_req(object[] p_parameters)
        {            
            // Raised before the popup is closed and the UI callback runs, so the polling check
            // sees the reply even when no UI callback is stored.
            _get_response__on_hd_info_rep = true;

            // 로딩 팝업 종료
            if (mgr_gui.singleton.get_server_response_wait_popup_created())
            {
                // Closing is asked for only while the popup exists, so a reply that arrives after
                // the popup is gone does nothing here.
                mgr_gui.singleton.request_finish_server_response_wait_popup();
            }

            if (this._on_hd_info_rep__callback_ui != null)
            {
                this._on_hd_info_rep__callback_ui(p_parameters);
                // Cleared after the call so each stored UI callback runs at most once; a later
                // reply with nothing stored only raises the flag.
                this._on_hd_info_rep__callback_ui = null;
            }
        }

        /// <summary>
        /// Stores the UI callback, boxes the arguments and lets send_and_wait_server_response drive
        /// the send through the two delegates. The flag field is passed by out, so that call must
        /// assign it before returning, and on_hd_info_req raises it later.
        /// </summary>
        public void request_hd_info(e_HIDDEN_DUNGEON_CREATION_TYPE p_hidden_dungeon_creation_type, string p_hidden_dungeon_id, on_req__callback p_callback)
        {
            // Stored before the send so the reply always finds it; calling again before a reply
            // replaces the earlier callback, which then never runs.
            this._on_hd_info_rep__callback_ui = p_callback;

            // parameters
            object[] parameters = new object[] {
                p_hidden_dungeon_creation_type
                , p_hidden_dungeon_id};
            //

            web.on_req__callback ui_rep_callback = new web.on_req__callback(on_hd_info_req);
            mgr_gui.singleton.send_and_wait_server_response(
                out _get_response__on_hd_info_rep
                , new mgr_gui.send_and_wait_server_response__send_packet(send_and_wait_server_response__hd_info__send_packet)
                , parameters
                , new mgr_gui.send_and_wait_server_response__check_get_server_response(send_and_wait_server_response__hd_info__check_get_server_response)
                , ui_rep_callback);
        } 
        #endregion
        
        #region 히든 던전 목록

        /// <summary>
        /// Sends an empty list request. With a null p_callback no callback is registered and the
        /// field keeps whatever value it already held.
        /// </summary>
        public void send_hd_list_req(web.on_req__callback p_callback = null)
        {
            packet_hd_list.request sub = new packet_hd_list.request();

            packet_hd_list packet = new packet_hd_list();
            packet._request = sub;

            if (p_callback != null)
            {
                register_on_rep_callback_with_packet(packet, out this._on_hd_list_rep__callback, p_callback);
            }

            request(packet);
        }

        /// <summary>
        /// Returns before building the parameters when web_test_scene reports a test run, so no
        /// callback runs and the stored one stays set.
        /// </summary>
        void on_hd_list_rep(packet_hd_list.response _resp)
        {
            if (web_test_scene.is_web_test() == true)
            {
                return;
            }            

            // default
            bool result = true;

            // The list reply always reports true; no error field is checked here, unlike the
            // ranking and help replies. The parameters are [result, mine, event, friend lists].
            if (this._on_hd_list_rep__callback != null)
            {
                // callback이 필요하다면 json으로 보내기 보다는 p_callback.Invoke에 struct로 떤져줌.
                object[] parameters = new object[] {result
                    , _resp._list_hd_mine
                    , _resp._list_hd_event
                    , _resp._list_hd_friend};
                //

                this._on_hd_list_rep__callback(parameters);
                // Cleared so a duplicate reply finds no callback.
                this._on_hd_list_rep__callback = null;
            }
        }

        #region 히든 던전 목록 정보 UI
        /// <summary>
        /// Read by the wait popup started in request_hd_list; true once on_hd_list_req has run.
        /// </summary>
        public bool send_and_wait_server_response__hd_list__check_get_server_response()
        {
            return _get_response__on_hd_list_rep;
        }
        public void send_and_wait_server_response__hd_list__send_packet(object[] p_parameters)
        {
            // p_parameters is not read: the list request carries no arguments and request_hd_list
            // passes null.
            web.on_req__callback ui_rep_callback = new web.on_req__callback(on_hd_list_req);
            singleton.send_hd_list_req(ui_rep_callback);
        }
        /// <summary>
        /// 공용 히든 던전 목록 UI 콜백
        /// </summary>
        public void on_hd_list_req(object[] p_parameters)
        {            
            // Same hand-off as on_hd_info_req: raise the polled flag, close any open popup, then
            // pass the list reply to the UI callback once.
            _get_response__on_hd_list_rep = true;

            // 로딩 팝업 종료
            if (mgr_gui.singleton.get_server_response_wait_popup_created())
            {
                mgr_gui.singleton.request_finish_server_response_wait_popup();
            }

            if (this._on_hd_list_rep__callback_ui != null)
            {
                this._on_hd_list_rep__callback_ui(p_parameters);
                this._on_hd_list_rep__callback_ui = null;
            }
        }
        /// <summary>
        /// Passes null parameters, which the popup hands back unread to
        /// send_and_wait_server_response__hd_list__send_packet.
        /// </summary>
        public void request_hd_list(on_req__callback p_callback)
        {
            this._on_hd_list_rep__callback_ui = p_callback;

            // parameters
            object[] parameters = null;
            //

            web.on_req__callback ui_rep_callback = new web.on_req__callback(on_hd_list_req);
            mgr_gui.singleton.send_and_wait_server_response(
                out _get_response__on_hd_list_rep
                , new mgr_gui.send_and_wait_server_response__send_packet(send_and_wait_server_response__hd_list__send_packet)
                , parameters
                , new mgr_gui.send_and_wait_server_response__check_get_server_response(send_and_wait_server_response__hd_list__check_get_server_response)
                , ui_rep_callback);
        } 
        #endregion

        #endregion

        #region 히든 던전 랭킹
        public void send_hd_ranking_req(web.on_req__callback p_callback = null)
        {
            packet_hd_ranking.request sub = new packet_hd_ranking.request();

            // The version of the locally cached season reward table goes with the request;
            // on_hd_ranking_rep replaces that cache when the reply carries a non-empty table
            // string.
            sub._season_reward_table_version = _db_basis_info._hidden_dungeon_season_reward_basis_info._version;

            packet_hd_ranking packet = new packet_hd_ranking();
            packet._request = sub;

            if (p_callback != null)
            {
                register_on_rep_callback_with_packet(packet, out this._on_hd_ranking_rep__callback, p_callback);
            }

            request(packet);
        }

        void on_hd_ranking_rep(packet_hd_ranking.response _resp)
        {
            Debug.Log("on_hd_ranking_rep");

            // Returns before the error check and the table update in a web test run, so neither
            // the cache nor the callback is touched.
            if (web_test_scene.is_web_test() == true)
            {
                return;
            }

            // default
            bool result = true;

            // On error the message is shown and the callback runs with result false before the
            // method returns.
            if (string.Empty != _resp._error)
            {
                // A null _error also reaches this branch, since only an empty string compares
                // equal to string.Empty.
                result = false;

                string msg = mgr_gui.singleton.get_str_guild_msg(_resp._error);
                mgr_gui.singleton.show_msg(e_ui_msg_type._e_normal, msg, e_ui_msg._e_ok);
                if (this._on_hd_ranking_rep__callback != null)
                {
                    object[] parameters = new object[] {result
                        , _resp._st_hidden_dungeon2_rankinfo_list};

                    this._on_hd_ranking_rep__callback(parameters);
                    this._on_hd_ranking_rep__callback = null;
                }
                // Returning here skips the season table block, so a failed reply never changes the
                // cached table.
                return;
            }
            else
            {
                // An empty table string leaves the cache as it is; otherwise the new table is
                // saved and then loaded, and later requests send whatever version that load
                // leaves.
                if (string.Empty != _resp._season_reward_table_json_str)
                {
                    _db_basis_info._hidden_dungeon_season_reward_basis_info.save(_resp._season_reward_table_json_str);
                    _db_basis_info._hidden_dungeon_season_reward_basis_info.load();
                }                
            }

            if (this._on_hd_ranking_rep__callback != null)
            {
                // callback이 필요하다면 json으로 보내기 보다는 p_callback.Invoke에 struct로 떤져줌.
                object[] parameters = new object[] {result
                    , _resp._st_hidden_dungeon2_rankinfo_list};
                //

                this._on_hd_ranking_rep__callback(parameters);
                this._on_hd_ranking_rep__callback = null;
            }
        }

        #region 히든 던전 랭킹 목록 UI
        /// <summary>
        /// Read by the wait popup started in request_hd_ranking; true once on_hd_ranking_req has
        /// run.
        /// </summary>
        public bool send_and_wait_server_response__hd_ranking__check_get_server_response()
        {
            return _get_response__on_hd_ranking_rep;
        }
        public void send_and_wait_server_response__hd_ranking__send_packet(object[] p_parameters)
        {
            web.on_req__callback ui_rep_callback = new web.on_req__callback(on_hd_ranking_req);
            // p_parameters, null from request_hd_ranking, is not read; the table version is taken
            // inside send_hd_ranking_req at the moment of sending.
            singleton.send_hd_ranking_req(ui_rep_callback);
        }
        /// <summary>
        /// 공용 히든 던전 랭킹 UI 콜백
        /// </summary>
        public void on_hd_ranking_req(object[] p_parameters)
        {            
            _get_response__on_hd_ranking_rep = true;

            // 로딩 팝업 종료
            if (mgr_gui.singleton.get_server_response_wait_popup_created())
            {
                mgr_gui.singleton.request_finish_server_response_wait_popup();
            }

            if (this._on_hd_ranking_rep__callback_ui != null)
            {
                this._on_hd_ranking_rep__callback_ui(p_parameters);
                this._on_hd_ranking_rep__callback_ui = null;
            }
        }
        public void request_hd_ranking(on_req__callback p_callback)
        {
            // Stored before the send; a second call before the reply replaces it, so only the
            // latest UI callback receives the ranking.
            this._on_hd_ranking_rep__callback_ui = p_callback;

            // parameters
            object[] parameters = null;
            //

            web.on_req__callback ui_rep_callback = new web.on_req__callback(on_hd_ranking_req);
            mgr_gui.singleton.send_and_wait_server_response(
                out _get_response__on_hd_ranking_rep
                , new mgr_gui.send_and_wait_server_response__send_packet(send_and_wait_server_response__hd_ranking__send_packet)
                , parameters
                , new mgr_gui.send_and_wait_server_response__check_get_server_response(send_and_wait_server_response__hd_ranking__check_get_server_response)
                , ui_rep_callback);
        } 
        #endregion

        #endregion

        #region 히든 던전 도움 요청

        /// <summary>
        /// Puts the dungeon id and the guild and friend account id lists into the request as given;
        /// the lists are not checked for null or emptiness here.
        /// </summary>
        public void send_hd_req_help_req(string _hidden_dungeon_id, List<string> _guild_aids, List<string> _friend_aids, web.on_req__callback p_callback = null)
        {
            packet_hd_req_help.request sub = new packet_hd_req_help.request();
            sub._hidden_dungeon_id = _hidden_dungeon_id;
            sub._guild_aids = _guild_aids;
            sub._friend_aids = _friend_aids;

            packet_hd_req_help packet = new packet_hd_req_help();
            packet._request = sub;

            if (p_callback != null)
            {
                register_on_rep_callback_with_packet(packet, out this._on_hd_req_help_rep__callback, p_callback);
            }

            request(packet);
        }

        void on_hd_req_help_rep(packet_hd_req_help.response _resp)
        {
            if (web_test_scene.is_web_test() == true)
            {
                return;
            }

            // default
            bool result = true;

            // Unlike the ranking and start replies, an error here does not return early: the
            // message is shown and the callback below still runs, with result false.
            if (string.Empty != _resp._error)
            {
                result = false;

                string msg = mgr_gui.singleton.get_str_guild_msg(_resp._error);
                mgr_gui.singleton.show_msg(e_ui_msg_type._e_normal, msg, e_ui_msg._e_ok);
            }

            // The callback receives [result, the whole response], not single fields as the other
            // hidden dungeon replies pass.
            if (this._on_hd_req_help_rep__callback != null)
            {
                // callback이 필요하다면 json으로 보내기 보다는 p_callback.Invoke에 struct로 떤져줌.
                object[] parameters = new object[] {result
                    , _resp};
                //

                this._on_hd_req_help_rep__callback(parameters);
                this._on_hd_req_help_rep__callback = null;
            }
        }

        #region 히든 던전 도움 요청 목록 UI
        public bool send_and_wait_server_response__hd_req_help__check_get_server_response()
        {
            return _get_response__on_hd_req_help_rep;
        }
        public void send_and_wait_server_response__hd_req_help__send_packet(object[] p_parameters)
        {
            // parameters
            string _hidden_dungeon_id = (string)p_parameters[0];
            // Positions follow request_hd_req_help's array, [0] dungeon id, [1] guild list, [2]
            // friend list; a string in a list slot fails the cast with InvalidCastException.
            List<string> _guild_aids = (List<string>)p_parameters[1];
            List<string> _friend_aids = (List<string>)p_parameters[2];
            //

            web.on_req__callback ui_rep_callback = new web.on_req__callback(on_hd_req_help_req);
            singleton.send_hd_req_help_req(_hidden_dungeon_id, _guild_aids, _friend_aids, ui_rep_callback);
        }
        /// <summary>
        /// 공용 히든 던전 도움 요청 UI 콜백
        /// </summary>
        public void on_hd_req_help_req(object[] p_parameters)
        {            
            // Raised first so the polling check ends the wait even when the help request failed,
            // since failure only shows as result false in p_parameters.
            _get_response__on_hd_req_help_rep = true;

            // 로딩 팝업 종료
            if (mgr_gui.singleton.get_server_response_wait_popup_created())
            {
                mgr_gui.singleton.request_finish_server_response_wait_popup();
            }

            if (this._on_hd_req_help_rep__callback_ui != null)
            {
                this._on_hd_req_help_rep__callback_ui(p_parameters);
                this._on_hd_req_help_rep__callback_ui = null;
            }
        }
        public void request_hd_req_help(string _hidden_dungeon_id, List<string> _guild_aids, List<string> _friend_aids, on_req__callback p_callback)
        {
            // Set before the send; the three arguments then travel boxed through the popup in the
            // order the send_packet method reads them.
            this._on_hd_req_help_rep__callback_ui = p_callback;


            // parameters
            object[] parameters = new object[] {
                _hidden_dungeon_id
                , _guild_aids
                , _friend_aids
            };
            //

            web.on_req__callback ui_rep_callback = new web.on_req__callback(on_hd_req_help_req);
            mgr_gui.singleton.send_and_wait_server_response(
                out _get_response__on_hd_req_help_rep
                , new mgr_gui.send_and_wait_server_response__send_packet(send_and_wait_server_response__hd_req_help__send_packet)
                , parameters
                , new mgr_gui.send_and_wait_server_response__check_get_server_response(send_and_wait_server_response__hd_req_help__check_get_server_response)
                , ui_rep_callback);
        } 
        #endregion

        #endregion

        #region 히든 던전 시작

        public void send_hd_start_req(string _hidden_dungeon_id, web.on_req__callback p_callback = null)
        {
            packet_hd_start.request sub = new packet_hd_start.request();
            sub._hidden_dungeon_id = _hidden_dungeon_id;

            packet_hd_start packet = new packet_hd_start();
            packet._request = sub;

            if (p_callback != null)
            {
                register_on_rep_callback_with_packet(packet, out this._on_hd_start_rep__callback, p_callback);
            }

            // The loading popup is requested with 4.0f and no callback just before the packet goes
            // out.
            mgr_gui.singleton.request_req_loading(4.0f, null);

            request(packet);
        }

        void on_hd_start_rep(packet_hd_start.response _resp)
        {
            Debug.Log("on_hd_start_rep");

            // A web test run returns here without touching the loading state or the callback.
            if (web_test_scene.is_web_test() == true)
            {
                return;
            }

            // default
            bool result = true;
            // On error the message is shown, the web pause is stopped and the method returns
            // before the callback, as the ranking reply does.
            if (string.Empty != _resp._error)
            {
                result = false;

                string msg = mgr_gui.singleton.get_str_guild_msg(_resp._error);
                mgr_gui.singleton.show_msg(e_ui_msg_type._e_normal, msg, e_ui_msg._e_ok);

                // On failure the web pause is stopped here, and the stored start callback stays
                // set because the return comes before it is cleared.
                mgr_gui.singleton.web_pause_stop();
                return;
            }

            // The parameters are [result, the started dungeon's id].
            if (this._on_hd_start_rep__callback != null)
            {
                object[] parameters = new object[] {result
                    , _resp._hidden_dungeon_id};

                this._on_hd_start_rep__callback(parameters);
                // Cleared after the call so one start request's callback runs at most once.
                this._on_hd_start_rep__callback = null;
            }
        } 
       
        #endregion
    }
}
