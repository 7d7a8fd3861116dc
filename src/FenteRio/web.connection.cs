/*
 * Moves the game's network traffic through one partial MonoBehaviour: HTTP request packets go out
 * from a WWW coroutine, and two WebSocket connections carry chat-channel and dungeon-channel
 * messages. Background results are never handled where they arrive. Finished web replies go into
 * m_web_resp_queue, and every socket event becomes a ws_result tagged with a string in
 * m_ws_result_queue. process() takes at most one item from each queue per call and dispatches it
 * to handlers that update the chat list, the GUI, the quest manager or the web test scene.
 * m_web_packet_tran and m_ws_packet_tran bracket requests with begin_tran/end_tran and can refuse
 * a pid that is blocked.
 */
using System.Collections;
using System.Collections.Generic;
using System;

using UnityEngine;
using WebSocketSharp;


using readonly_dictionary = System.Collections.ObjectModel.ReadOnlyDictionary<string, int>;

namespace FenteRio
{
    public partial class web : MonoBehaviour
    {
        /// <summary>
        /// Resolves the HTTP base address in three steps. First, the web test scene forces the
        /// selection to m_server_url. Next, a non-empty address stored in service_info wins over
        /// any enum choice. Finally, the selected enum value is used only if it is one of the
        /// listed cases. Any other value, such as an unlisted member, falls back to
        /// m_server_url_default.
        /// </summary>
        string get_server_url()
        {
            if(web_test_scene.is_web_test())
                m_selected_server_url = m_server_url;

            // Both checks must pass before the stored address is used: it must not be null or
            // empty as a string, and it must differ from an empty obscured string.
            if(false == string.IsNullOrEmpty(service_info.singleton._server_addr) &&
                (CodeStage.AntiCheat.ObscuredTypes.ObscuredString)string.Empty != service_info.singleton._server_addr)
                return service_info.singleton._server_addr;

            // The listed cases pass the selection through unchanged. The default branch covers
            // every other enum value with the configured default.
            switch(m_selected_server_url)
            {
                case eServerURL.JongHoon_Internal:
                case eServerURL.JeongUk_Internal:
                case eServerURL.Develop_External:
                case eServerURL.QA_Test_Server:
                case eServerURL.Japan_Test_Server:
                case eServerURL.Indonesia_Open_Server:
                    return get_sever_url__inner(m_selected_server_url);
                default:
                    return get_sever_url__inner(m_server_url_default);
            }
        }

        /// <summary>
        /// Maps a server choice to its dungeon-channel socket address. The default branch also
        /// handles values with no entry of their own: it reports an error through log_reporter and
        /// then returns a fallback address.
        /// </summary>
        string get_dcs_server_url__inner(eServerURL p_server_url)
        {
            switch(p_server_url)
            {
                case eServerURL.JongHoon_Internal:
                    return "ws://192.168.51.18:42001";
                case eServerURL.JeongUk_Internal:
                    return "ws://192.168.51.25:42001";
                case eServerURL.Develop_External:
                    return "ws://203.0.113.10:92";
                default:
                    log_reporter.ReportError("m_selected_server_url is none. connect to develop_external");
                    return "ws://203.0.113.10:42001";
            }
        }

        string get_dcs_server_url()
        {
            // The dungeon channel is served beside the web API that the service info named.
            if(false == string.IsNullOrEmpty(service_info.singleton._server_addr))
                return ((string)service_info.singleton._server_addr).Replace("https://", "wss://").Replace("http://", "ws://");

            switch(m_selected_server_url)
            {
                case eServerURL.JongHoon_Internal:
                case eServerURL.JeongUk_Internal:
                case eServerURL.Develop_External:
                    return get_dcs_server_url__inner(m_selected_server_url);
                default:
                    return get_dcs_server_url__inner(m_server_url_default);
            }
        }

        /// <summary>
        /// Coroutine that performs one HTTP request. The full URL is the base address, then the
        /// pid, then the argument string, and the serialized packet is sent as the body. A
        /// successful reply is queued for process() rather than routed here. A failed reply lifts
        /// the pause and reports the error at once, because that packet never reaches the queue.
        /// </summary>
        IEnumerator www_request(packet _packet)
        {
            string _server_url = get_server_url();

            // When the stored address carries no scheme, the transaction tracker supplies a prefix
            // chosen per pid, and that prefix is placed in front of the base address.
            if(false == service_info.singleton._has_protocol)
            {
                _server_url = m_web_packet_tran.get_url_protocol_str(_packet._pid) + _server_url;
            }
            Debug.Log("url : " + _server_url + _packet._pid + _packet._arg);

            string _req_msg = "REQ : " + _packet._pid;
            Debug.Log(_req_msg);
            
            // The remote log report is skipped while running in the web test scene.
            if(false == web_test_scene.is_web_test())
                log_reporter.ReportLog_CurrentDepth(0, _req_msg);

            // The request time is stamped before the transaction begins, so it also covers the
            // time spent waiting for the reply.
            _packet._request_time = DateTime.Now;

            // begin_tran and end_tran enclose the yield. end_tran runs whether or not the request
            // failed, so the tracker is closed on both the success path and the error path.
            m_web_packet_tran.begin_tran(_packet._pid);
            WWW www = new WWW(_server_url + _packet._pid + _packet._arg, _packet.write());
            yield return www;
            m_web_packet_tran.end_tran(_packet._pid, _packet);

            if(null == www.error)
            {
                string _rsp_msg = "RSP : " + _packet._pid + " : laps : " + _packet.process_laps + " ms";
                string _text = www.text;

                // The reply text is passed by ref, so read() parses whatever is_readable leaves in
                // _text. If is_readable returns false, the packet is still queued and routed, just
                // without being read.
                if(true == _packet.is_readable(ref _text))
                {
                    DateTime _proc_start_time = DateTime.Now;
                    _packet.read(_text);
                    string _read_msg = "packet.read() : " + _packet._pid + " : laps : " + Math.Truncate((DateTime.Now - _proc_start_time).TotalMilliseconds) + " ms";
                
                }

                if(false == web_test_scene.is_web_test())
                    log_reporter.ReportLog_CurrentDepth(1, _rsp_msg);

                // Queuing defers routing to process(), which also lifts the pause that request()
                // set for this pid.
                m_web_resp_queue.Enqueue(_packet);
            }
            else
            {
                Debug.Log("WWW ERROR: " + www.error);
                // On failure the pause is lifted here, because process() will never see this
                // packet.
                on_web_pause(_packet._pid, false);

                // This is a substring test, so any error text that contains "404" anywhere gets
                // the handler-not-found message with the pid appended.
                if(www.error.Contains("404"))
                {
                    on_web_error(_packet._pid, "해당요청을 처리할 수 없습니다.( Not Found Handler: " + _packet._pid + " )");
                }
                else {
                    on_web_error(_packet._pid, www.error);
                }
            }
            
            yield return 0;
        }

        /// <summary>
        /// Drains the queues at most one entry at a time. A web response is routed first and only
        /// then is its pause lifted. After that, one socket result is dispatched by its tag string.
        /// Five queued chat messages therefore take five calls to deliver. A tag that matches no
        /// case is dequeued and dropped.
        /// </summary>
        void process()
        {
            if(null != m_web_resp_queue && 0 < m_web_resp_queue.Count)
            {
                packet _packet = m_web_resp_queue.Dequeue();
                if(null != _packet)
                {
                    route(_packet);
                    on_web_pause(_packet._pid, false);
                }
            }

            if(null != m_ws_result_queue && 0 < m_ws_result_queue.Count)
            {
                ws_result _ws_result = m_ws_result_queue.Dequeue();
                if(null != _ws_result)
                {
                    switch(_ws_result._result)
                    {
                        case "on_connect":
                            // Passes the access info stored by cs_connect, so the handler can name
                            // the channel.
                            on_chat_server_connected(_current_st_cs_access_info);
                            break;

                        case "on_message":
                            if(null == _ws_result._ws_packet)
                            {
                                Debug.LogError("_ws_result._ws_packet is null !!!");
                                break;
                            }
                            on_chat_server_packet(_ws_result._ws_packet);
                            break;

                        case "on_error":
                            // Only the two error handlers fill _e, and they are the only results
                            // dispatched to the error cases.
                            on_chat_server_error(_ws_result._e.Message);
                            break;

                        // The disconnect handler receives the access info before it is cleared.
                        // That lets it print the channel name for a close the client did not ask
                        // for.
                        case "on_close":
                            on_chat_server_disconnected(false, _current_st_cs_access_info);
                            web.singleton._current_st_cs_access_info = null;
                            break;

                        // cs_disconnect has already set the access info to null before closing, so
                        // this path passes null and no channel-disconnected UI message is shown.
                        case "on_active_close":
                            on_chat_server_disconnected(true, _current_st_cs_access_info);
                            break;

                        case "on_dcs_connect":
                            // Passes the full dungeon URL stored by dcs_connect, not a bare
                            // dungeon id.
                            on_dungeon_server_connected(_dcs_url);
                            break;

                        case "on_dcs_message":
                            if(null == _ws_result._ws_packet)
                            {
                                Debug.LogError("_ws_result._ws_packet is null !!! - on_dcs_message");
                                break;
                            }
                            on_dungeon_server_packet(_ws_result._ws_packet);
                            break;

                        case "on_dcs_error":
                            on_dungeon_server_error(_ws_result._e.Message);
                            break;

                        case "on_dcs_close":
                            on_dungeon_server_disconnected(false, _dcs_url);
                            break;

                        case "on_dcs_active_close":
                            // dcs_disconnect cleared _dcs_url before closing, so null is passed
                            // explicitly and no disconnect message appears.
                            on_dungeon_server_disconnected(true, null);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Starts an HTTP request only when three things hold: the account id is not the empty
        /// string, the packet exists, and the pid is not blocked by the tracker. A blocked pid
        /// returns silently without pausing. Otherwise the pid is paused before the coroutine
        /// starts. The pause is lifted by www_request on error or by process() after routing.
        /// </summary>
        void request(packet _packet)
        {
            if(string.Empty == _user_info._aid)
            {
                Debug.Log("Login First !!!");
                return;
            }
            if(null == _packet)
            {
                Debug.Log("_packet is null");
                return;
            }
            if(true == m_web_packet_tran.is_blocked(_packet._pid))
                return;

            on_web_pause(_packet._pid, true);

            StartCoroutine(www_request(_packet));
        }

        /// <summary>
        /// Sends a test packet whose request carries _test_num 10 through the normal request()
        /// checks.
        /// </summary>
        public void send_invalid()
        {
            packet_invalid.request _req = new packet_invalid.request();
            _req._test_num = 10;

            packet_invalid _packet = new packet_invalid();
            _packet = new packet_invalid();
            _packet._request = _req;
            request(_packet);
        }

        /// <summary>
        /// Stores the access info before connecting, so the open and close events can read it. The
        /// URL embeds the host, port, _token and channel name. All double quotes are then removed
        /// from the whole URL, and '#' becomes "%23" so it is not read as a fragment. For example,
        /// a channel named #lobby yields "ch=%23lobby".
        /// </summary>
        public void cs_connect(st_cs_access_info _st_cs_access_info)
        {
            _current_st_cs_access_info = _st_cs_access_info;
            string _url = string.Format("ws://{0}:{1}/access?token={2}&ch={3}",
                _st_cs_access_info._host, _st_cs_access_info._port, _token, _st_cs_access_info._name).Replace("\"", string.Empty).Replace("#", "%23");

            connect(_url);
        }

        /// <summary>
        /// Clears the access info, then swaps the close handler: on_close is removed and
        /// on_active_close is added before Close(). The close the client requested is then queued
        /// as "on_active_close", which adds no disconnected line to the chat list. With no socket
        /// open, only the access info is cleared.
        /// </summary>
        public void cs_disconnect()
        {
            _current_st_cs_access_info = null;
            if (null != _web_socket)
            {
                _web_socket.OnOpen -= on_connect;
                _web_socket.OnMessage -= on_message;
                _web_socket.OnError -= on_error;
                _web_socket.OnClose -= on_close;
                _web_socket.OnClose += on_active_close;
                _web_socket.Close();
                _web_socket = null;
            }
        }

        /// <summary>
        /// All four handlers are attached before ConnectAsync, which returns without waiting. The
        /// outcome arrives later as an open, error or close event, and each of these only enqueues
        /// a ws_result.
        /// </summary>
        void connect(string url)
        {
            Debug.Log("web_socket.connect() : " + url);
            _web_socket = new WebSocket(url);
            _web_socket.OnOpen += on_connect;
            _web_socket.OnMessage += on_message;
            _web_socket.OnError += on_error;
            _web_socket.OnClose += on_close;
            _web_socket.ConnectAsync();
        }

        /// <summary>
        /// Sends one chat-socket packet. It expects a socket created by connect(). A blocked pid is
        /// dropped. Otherwise a transaction opens under the pid's name, and on_message closes it
        /// when a packet with the same pid arrives. The completion callback only logs success.
        /// </summary>
        void send(ws_packet.PID _pid, string _data)
        {
            if(true == m_ws_packet_tran.is_blocked(_pid.ToString()))
                return;

            m_ws_packet_tran.begin_tran(_pid.ToString());

            ws_packet _ws_packet = new ws_packet();
            _ws_packet._pid = _pid;
            _ws_packet._data = _data;

            string _str = _ws_packet.write();
            _web_socket.SendAsync(_str, (_b_complete) =>
            {
                if(true == _b_complete)
                    Debug.Log("web_socket : send_async() complete : " + _str);
            });
        }

        public void send_normal_chat(string _msg)
        {
            Debug.Log("send_normal_chat :" + _msg);
            // Newlines are stripped, so "hi\nthere" is sent as "hithere".
            send(ws_packet.PID.NORMAL_CHAT, _msg.Replace("\n", string.Empty));
        }

        /// <summary>
        /// Like every socket event handler here, this only queues a tagged result. The actual work
        /// happens later in process().
        /// </summary>
        void on_connect(object sender, EventArgs e)
        {
            Debug.Log("web_socket : on_connect()");

            ws_result _result = new ws_result();
            _result._result = "on_connect";
            m_ws_result_queue.Enqueue(_result);
        }

        void on_message(object sender, MessageEventArgs e)
        {
            Debug.Log("web_socket : on_message() : " + e.Data);

            ws_result _ws_result = new ws_result();
            _ws_result._result = "on_message";

            _ws_result._ws_packet = new ws_packet();
            // The packet is given both the text and the raw bytes of the frame.
            _ws_result._ws_packet.read(e.Data, e.RawData);

            // Closes the chat transaction opened by send() for this pid. The dungeon socket has no
            // such pairing.
            m_ws_packet_tran.end_tran(_ws_result._ws_packet._pid.ToString(), _ws_result._ws_packet);

            m_ws_result_queue.Enqueue(_ws_result);
        }

        void on_error(object sender, ErrorEventArgs e)
        {
            Debug.Log("web_socket : on_error() : " + e.Message);

            ws_result _result = new ws_result();
            _result._result = "on_error";
            // The event args are kept so that process() can read their Message.
            _result._e = e;
            m_ws_result_queue.Enqueue(_result);
        }

        void on_close(object sender, CloseEventArgs e)
        {
            Debug.Log("web_socket : on_close() : " + e.Code + " : " + e.Reason);

            ws_result _result = new ws_result();
            _result._result = "on_close";
            m_ws_result_queue.Enqueue(_result);
        }

        void on_active_close(object sender, CloseEventArgs e)
        {
            Debug.Log("web_socket : on_active_close() : " + e.Code + " : " + e.Reason);

            ws_result _result = new ws_result();
            _result._result = "on_active_close";
            m_ws_result_queue.Enqueue(_result);
        }

        ////
        public void dcs_connect(string dungeon_id)
        {
            // Builds the dungeon URL from the scheme-adjusted dungeon address, _token and the
            // dungeon id. Quotes are stripped and '#' is encoded as in cs_connect. The URL is
            // stored before connecting because the connect and close results report it.
            string _url = string.Format("{0}/access?token={1}&d_id={2}",
                get_dcs_server_url(), this._token, dungeon_id).Replace("\"", string.Empty).Replace("#", "%23");
            this._dcs_url = _url;

            Debug.Log("_dcs_url:" + _dcs_url);
            connect_dcs(_url);
        }

        /// <summary>
        /// Uses a second socket field, so a dungeon connection can be open alongside the chat
        /// connection. The handler wiring follows connect().
        /// </summary>
        void connect_dcs(string url)
        {
            Debug.Log("web_socket.connect() : " + url);
            _web_socket_dcs = new WebSocket(url);
            _web_socket_dcs.OnOpen += on_dcs_connect;
            _web_socket_dcs.OnMessage += on_dcs_message;
            _web_socket_dcs.OnError += on_dcs_error;
            _web_socket_dcs.OnClose += on_dcs_close;
            _web_socket_dcs.ConnectAsync();
        }

        /// <summary>
        /// Clears _dcs_url and swaps on_dcs_close for on_dcs_active_close before Close(). The
        /// requested close is then reported with null, not with the URL.
        /// </summary>
        public void dcs_disconnect()
        {
            Debug.Log("dcs_disconnect");
            _dcs_url = null;
            if (null != _web_socket_dcs)
            {
                _web_socket_dcs.OnOpen -= on_dcs_connect;
                _web_socket_dcs.OnMessage -= on_dcs_message;
                _web_socket_dcs.OnError -= on_dcs_error;
                _web_socket_dcs.OnClose -= on_dcs_close;
                _web_socket_dcs.OnClose += on_dcs_active_close;
                _web_socket_dcs.Close();
                _web_socket_dcs = null;

                Debug.Log("dcs_disconnect - close" );
            }
        }

        /// <summary>
        /// Unlike send(), this involves no blocking check and no transaction tracking. The packet
        /// is serialized first, and it is discarded with an error log if no dungeon socket exists.
        /// </summary>
        public void dcs_send(ws_packet.PID _pid, string _data)
        {
            ws_packet _ws_packet = new ws_packet();
            _ws_packet._pid = _pid;
            _ws_packet._data = _data;

            string _str = _ws_packet.write();
			
            if(null == _web_socket_dcs)
            {
                Debug.LogError("web_socket_dcs is null");
                return;
            }

			_web_socket_dcs.SendAsync(_str, (_b_complete) =>
            {
                if(true == _b_complete)
                    Debug.Log("web_socket : send_async() complete : " + _str);
            });
        }

        void on_dcs_connect(object sender, EventArgs e)
        {
            Debug.Log("web_socket : on_dcs_connect()");

            ws_result _result = new ws_result();
            _result._result = "on_dcs_connect";
            m_ws_result_queue.Enqueue(_result);
        }

        void on_dcs_message(object sender, MessageEventArgs e)
        {
            Debug.Log("web_socket : on_dcs_message() : " + e.Data);

            ws_result _ws_result = new ws_result();
            _ws_result._result = "on_dcs_message";

            _ws_result._ws_packet = new ws_packet();
            _ws_result._ws_packet.read(e.Data, e.RawData);

            // Dungeon replies are queued without any end_tran call.
            m_ws_result_queue.Enqueue(_ws_result);
        }

        void on_dcs_error(object sender, ErrorEventArgs e)
        {
            Debug.Log("web_socket : on_error() : " + e.Message);

            ws_result _result = new ws_result();
            _result._result = "on_dcs_error";
            _result._e = e;
            m_ws_result_queue.Enqueue(_result);
        }

        void on_dcs_close(object sender, CloseEventArgs e)
        {
            Debug.Log("web_socket : on_close() : " + e.Code + " : " + e.Reason);

            ws_result _result = new ws_result();
            _result._result = "on_dcs_close";
            m_ws_result_queue.Enqueue(_result);
        }

        void on_dcs_active_close(object sender, CloseEventArgs e)
        {
            Debug.Log("web_socket : on_dcs_active_close() : " + e.Code + " : " + e.Reason);

            ws_result _result = new ws_result();
            _result._result = "on_dcs_active_close";
            m_ws_result_queue.Enqueue(_result);
        }

        /// <summary>
        /// Always assigns the out callback. The dictionary keeps the latest callback registered for
        /// each pid, so an error reply reaches the request that was sent last.
        /// </summary>
        void register_on_rep_callback_with_packet(packet p_packet, out on_req__callback p_callback_memberfunction, on_req__callback p_callback_to_register)
        {
            p_callback_memberfunction = p_callback_to_register;
            _dic_on_req__callbak[p_packet._pid] = p_callback_memberfunction;
        }

        public void show_ui_local_system_fail_msg(string _msg)
        {
            mgr_gui.singleton.show_msg(e_ui_msg_type._e_normal, "local_system_fail : " + _msg);
        }

        /// <summary>
        /// Has an effect only in the web test scene, where it sets the connection and chat flags
        /// and shows the channel name. Outside the test scene nothing happens.
        /// </summary>
        void on_chat_server_connected(st_cs_access_info _info)
        {
            if(true == web_test_scene.is_web_test())
            {
                Debug.Log("on_chat_server_connected");

                web_test_scene._b_web_socket_connected = true;
                web_test_scene._b_chat_test = true;

                string _msg = string.Format("[{0}] CHANNEL CONNECTED", _info._name);
                web_test_scene.on_ui_msg(_msg);
            }
        }

        /// <summary>
        /// The test flags are reset only in the test scene. The UI message is sent whenever info is
        /// non-null, which happens on a close the client did not request. A "disconnected from
        /// chatting server" line is added to the chat list only when the close was not requested by
        /// cs_disconnect.
        /// </summary>
        void on_chat_server_disconnected(bool _b_active_close, st_cs_access_info _info)
        {
            if(true == web_test_scene.is_web_test())
            {
                web_test_scene._b_web_socket_connected = false;
                web_test_scene._b_chat_test = false;
            }

            if(null != _info)
            {
                string _msg = string.Format("[{0}] CHANNEL DISCONNECTED", _info._name);
                web_test_scene.on_ui_msg(_msg);
            }

            if(false == _b_active_close)
            {
                _chat_msg_list.Add(get_coding_string.common.msg_disconnected_from_chatting_server());
            }
        }

        void on_chat_server_error(string _err)
        {
            Debug.Log(_err);
        }

        // 웹소켓 프로세스 함수
        public void on_chat_server_packet(ws_packet _packet) 
        {
            // In the web test scene every packet goes to the test scene, and none of the cases
            // below run.
            if (true == web_test_scene.is_web_test())
            {
                web_test_scene.on_message(_packet);
            }
            else
            {
                // Each case casts _data to the shape that pid carries. A payload of a different
                // shape makes the cast throw.
                switch(_packet._pid)
                {
                    case ws_packet.PID.NORMAL_CHAT:
                    {
                        // The data list is [sender name, message]. The sender is coloured one way
                        // when it matches the local user's name and another way for everyone else.
                        List<object> _chat_data = (List<object>)_packet._data;
                        string _user_name = _chat_data[0].ToString();
                        string _msg = _chat_data[1].ToString();

                        string _add_msg;

                        if(_user_name == web.singleton._user_info._name)
                            _add_msg = string.Format("[99ff00]{0}[-] : {1}", _user_name, _msg);
                        else
                            _add_msg = string.Format("[ff0000]{0}[-] : {1}", _user_name, _msg);

                        _chat_msg_list.Add(_add_msg);
                        // One entry is added and at most one removed, so once the list holds more
                        // than 200 it stays at 200. A 201st entry drops the oldest.
                        if(200 < _chat_msg_list.Count)
                            _chat_msg_list.RemoveAt(0);
                    }
                    break;
                    case ws_packet.PID.GACHAPON_BROADCAST:
                    {
                        // The data is a list of dictionaries with "name", "type" and "code". Each
                        // dictionary produces its own chat line and lobby notice, unless it is
                        // skipped for a low grade.
                        var _gacha_data_list = (List<object>)_packet._data;
                        foreach (var _gacha_data in _gacha_data_list)
                        {
                            var _gacha_data_dict = (Dictionary<string, object>)_gacha_data;
                            var _name = string.Format("[ffff00]{0}[-]", json_dic_parse.parse_str("name", _gacha_data_dict));
                            var _type = json_dic_parse.parse_str("type", _gacha_data_dict);
                            var _code = json_dic_parse.parse_str("code", _gacha_data_dict);
                            // The format receives {0} the coloured player name, {1} the category
                            // and {2} the coloured item or avatar name with its grade.
                            string _format = table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.CHATTING_MESSAGE_1);
                            string _target_name = string.Empty;
                            string _category = string.Empty;
                            string _grade = string.Empty;

                            if (_type == "ITEM")
                            {
                                // int.Parse throws on a code that is not numeric. If the lookup
                                // returns null, the category and target stay empty, and the line
                                // is still posted.
                                info_item _item = table_item.singleton.find_item(int.Parse(_code));
                                if (null != _item)
                                {
                                    // Grades below 4 produce no chat line and no notice for this
                                    // entry.
                                    if (_item.info_grade < 4)
                                        continue;

                                    _grade = table_coding_string.singleton.get_str_item_grade(_item.info_grade);
                                    _target_name = string.Format("[f00000]{0} {1}[-]", table_string.singleton.get_string_by_key(_item.info_name_id), _grade);
                                    _category = string.Format("[f00000]{0}[-]", table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.ITEM));
                                }
                            }
                            else if (_type == "AVATAR")
                            {
                                info_avatar _avatar = table_avatar.singleton.find_avatar(int.Parse(_code));
                                if (null != _avatar)
                                {
                                    if (_avatar.info_grade < 4)
                                        continue;

                                    _grade = table_coding_string.singleton.get_str_item_grade(_avatar.info_grade);
                                    _target_name = string.Format("[f00000]{0} {1}[-]", table_string.singleton.get_string_by_key(_avatar.info_name_id), _grade);
                                    _category = string.Format("[f00000]{0}[-]", table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.AVATAR));
                                }
                            }

                            string _data_str = string.Format(_format, _name, _category, _target_name);
                            _chat_msg_list.Add(_data_str);
                            mgr_gui.singleton.request_notice_lobby(4f, _data_str);
                            // Here the cap is 20: when the count passes 20, the oldest entry is
                            // dropped.
                            if (20 < _chat_msg_list.Count)
                                _chat_msg_list.RemoveAt(0);
                        }
                    }
                    break;
                    case ws_packet.PID.NOTICE:
                    {
                        // The data list is [notice text, user name, optional flag]. With only two
                        // elements the flag keeps "0".
                        List<object> _notice_data = (List<object>)_packet._data;

                        string _notice_msg = _notice_data[0].ToString();
                        string _user_name = _notice_data[1].ToString();

                        string _flag = "0";
                        if(2 < _notice_data.Count)
                        {
                            _flag = _notice_data[2].ToString();
                        }

                        string _msg = string.Format("[0000ff][GM][-] : {0} {1}", _user_name, _notice_msg);
                        _chat_msg_list.Add(_msg);
                        // The GM notice is added to chat, shown as a lobby notice, and the named
                        // user's information is also requested from the GUI.
                        mgr_gui.singleton.request_notice_lobby(4f, _msg);
                        mgr_gui.singleton.request_pl_infomation(_user_name);
                        if(20 < _chat_msg_list.Count)
                            _chat_msg_list.RemoveAt(0);
                    }
                    break;
                    case ws_packet.PID.HDUNGEON_CLEAR_NOTIFY:
                    {
                        // The data list is [user name, code, type name]. Enum.Parse throws if the
                        // type name is not a member of e_HIDDEN_DUNGEON_TYPE.
                        List<object> _hd_data = (List<object>)_packet._data;

                        string _user_name = _hd_data[0].ToString();
                        string _hidden_dungeon_code_1 = _hd_data[1].ToString();
                        string _hidden_dungeon_type_string = _hd_data[2].ToString();
                        
                        e_HIDDEN_DUNGEON_TYPE _hidden_dungeon_type = (e_HIDDEN_DUNGEON_TYPE)(Enum.Parse(typeof(e_HIDDEN_DUNGEON_TYPE), _hidden_dungeon_type_string));
                        string _hidden_dungeon_name = string.Empty;

                        string _msg = string.Format(table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.CHATTING_HIDDEN_FIND), _user_name, _hidden_dungeon_name);

                        Debug.Log(_msg);

                        _chat_msg_list.Add(_msg);

                        mgr_gui.singleton.request_notice_lobby(4f, _msg);
                        if (20 < _chat_msg_list.Count)
                            _chat_msg_list.RemoveAt(0);
                    }
                    break;
                    case ws_packet.PID.DEBUG_CONSOLE_VIEW:
                    {
                        var _data_dict = (Dictionary<string, object>)_packet._data;
                    }
                    break;
                }

            }
        }

        /// <summary>
        /// Acts only in the web test scene. Despite the parameter name, it receives the stored
        /// dungeon URL.
        /// </summary>
        void on_dungeon_server_connected(string dungeon_id)
        {
            if (true == web_test_scene.is_web_test())
            {
                Debug.Log("on_dungeon_server_connected");

                web_test_scene._b_dcs_web_socket_connected = true;
                web_test_scene._b_hidden_dungeon_test = true;
                string _msg = string.Format("[{0}] DUNGEON CONNECTED", dungeon_id);
                web_test_scene.on_dungeon_ui_msg(_msg);
            }
        }

        void on_dungeon_server_disconnected(bool _b_active_close, String _dungeon_id)
        {
            if (true == web_test_scene.is_web_test())
            {
                web_test_scene._b_dcs_web_socket_connected = false;
                web_test_scene._b_hidden_dungeon_test = false;
            }

            // A null id, as sent for a requested close, suppresses the UI message.
            if(null != _dungeon_id)
            {
                string _msg = string.Format("[{0}] DUNGEON DISCONNECTED", _dungeon_id);
                web_test_scene.on_dungeon_ui_msg(_msg);
            }

            if(false == _b_active_close)
            {
            }
        }

        void on_dungeon_server_error(string _err)
        {
            Debug.Log(_err);
        }

        /// <summary>
        /// Entering a dungeon is done entirely by opening the dungeon socket with the id in its
        /// URL. No packet is sent here.
        /// </summary>
        public void send_dungeon_enter_req(String _dungeon_id)
        {
            Debug.Log("send_dungeon_enter_req - _dungeon_id:" + _dungeon_id);

            dcs_connect(_dungeon_id);
        }

        public void send_dungeon_exit_req(uint _is_dead)
        {
            Debug.Log("send_dungeon_exit_req");
            // The flag is sent as decimal text, so 1 becomes "1".
            dcs_send(ws_packet.PID.DUNGEON_EXIT, _is_dead.ToString());
        }

        public void send_dungeon_attack_req(uint _damage)
        {
            Debug.Log("send_dungeon_attack_req - _damage:" + _damage);
            dcs_send(ws_packet.PID.DUNGEON_ATTACK, _damage.ToString());
        }

        /// <summary>
        /// Always logs. In the web test scene it also mirrors the text to the dungeon UI.
        /// </summary>
        public void log_and_test_ui(string _msg)
        {
            Debug.Log(_msg);
            if (true == web_test_scene.is_web_test())
            {
                web_test_scene.on_dungeon_ui_msg(_msg);
            }
        }

        /// <summary>
        /// Joins items with single spaces: ["a","b","c"] gives "a b c" and an empty list gives "".
        /// The separator test looks at the accumulated text, so ["", "b"] gives "b" with no leading
        /// space.
        /// </summary>
        public string list_to_string(List<string> list)
        {
            string retStr = string.Empty;
            foreach (var item in list)
            {
                if (retStr == string.Empty)
                    retStr += item;
                else
                    retStr += " " + item;
            }

            return retStr;
        }

        // 던전 웹소켓 프로세스 함수
        public void on_dungeon_server_packet(ws_packet _packet) 
        {
            // The "F" format yields the enum member's name, for example "DUNGEON_ENTER", which
            // prefixes every log line below.
            string _pid = _packet._pid.ToString("F");

            switch(_packet._pid)
            {
                case ws_packet.PID.DUNGEON_ENTER:
                    // When the reply carries an error string, each known error is logged and
                    // nothing is forwarded to the quest manager.
                    if (null != _packet._err)
                    {
                        log_and_test_ui(_pid + " - err:" + _packet._err);

                        switch (_packet._err)
                        {
                            case "NotOpened":
                                log_and_test_ui(_pid + " - error: \"dungeon is not opened\"");
                                break;

                            case "NotParticipated":
                                log_and_test_ui(_pid + " - error: \"Not participated dungeon\"");
                                break;
                            
                            case "Ended":
                                log_and_test_ui(_pid + " - error: \"dungeon is ended\"");
                                break;

                            default:
                                log_and_test_ui(_pid + " - unknown err: \"" + _packet._err + "\"");
                                break;
                        }
                        
                    }
                    else
                    {
                        // The success list is read at indexes 0, 1, 2 and 4. The whole list,
                        // together with _ret, goes to the quest manager whether _ret is zero or
                        // not.
                        List<object> _list = (List<object>)_packet._data;
                        string _dungeon_id = _list[0].ToString();
                        string _next_time = _list[1].ToString();
                        string _members = _list[2].ToString();
                        uint _boss_max_hp = uint.Parse(_list[4].ToString());

                        if (0 == _packet._ret)
                            log_and_test_ui(_pid + " - success, dungeon_id:" + _dungeon_id + " boss_hp:" + _boss_max_hp );
                        else
                            log_and_test_ui(_pid + " - fail, dungeon_id:" + _dungeon_id);

                        mgr_quest.singleton.apply_hidden_qt_dungeon_enter((int)_packet._ret, _list);
                    }
                    break;

                case ws_packet.PID.DUNGEON_OTHER_ENTER:
                    // The data is just the other player's name.
                    string _user_name = _packet._data.ToString();
                    log_and_test_ui(_pid + " - name:" + _user_name);
                    break;

                case ws_packet.PID.DUNGEON_EXIT:
                    {
                        uint? boss_hp = null;
                        uint? join_count = null;
                        uint? total_score = null;
                        List<object> _list = null;
                        // On error the break leaves the case at once, so the quest manager is not
                        // called. On success, indexes 2, 3 and 4 hold the boss HP, join count and
                        // total score.
                        if (null == _packet._err)
                        {
                            _list = (List<object>)_packet._data;
                            boss_hp = uint.Parse(_list[2].ToString());
                            join_count = uint.Parse(_list[3].ToString());
                            total_score = uint.Parse(_list[4].ToString());

                            log_and_test_ui(_pid + " _boss_hp:" + boss_hp + ", _join_count:" + join_count + " _total_score:" + total_score);
                        }
                        else
                        {
                            log_and_test_ui(_pid + " - error: \"" + _packet._err + "\"");
                            break;
                        }

                        uint join_count_u32 = 0;
                        if (join_count.HasValue)
                            join_count_u32 = join_count.Value;

                        uint total_score_u32 = 0;
                        if (total_score.HasValue)
                            total_score_u32 = total_score.Value;

                        // Only the join count and total score are copied into a fresh result,
                        // which is forwarded as a DUNGEON_EXIT response along with _ret.
                        packet_hidden_dungeon_end.response _response_packet = new packet_hidden_dungeon_end.response() ;
                        st_hidden_dungeon_result _result_obj = new st_hidden_dungeon_result(); 
                        _result_obj._join_cnt = join_count_u32;
                        _result_obj._total_score = total_score_u32;
                        _response_packet._st_hidden_dungeon_result = _result_obj;

                        mgr_quest.singleton.apply_hidden_dungeon_end((int)_packet._ret, ws_packet.PID.DUNGEON_EXIT, _response_packet); 
                    }
                    break;

                case ws_packet.PID.DUNGEON_OTHER_EXIT:
                    // The data list is [user name, is_dead].
                    List<object> _exit_list = (List<object>)_packet._data;
                    string _exit_user_name = _exit_list[0].ToString();
                    string _is_dead = _exit_list[1].ToString();
                    log_and_test_ui(_pid + " - name:" + _exit_user_name + " is_dead:" + _is_dead);
                    break;

                case ws_packet.PID.DUNGEON_END:
                    // The result object parses the data itself. Its total score and the winners of
                    // the finder, ender and max-score group rewards are logged.
                    st_hidden_dungeon_result _end_result = new st_hidden_dungeon_result();
                    _end_result.read(_packet._data);

                    log_and_test_ui(_pid);

                    log_and_test_ui("   총 피해:" + _end_result._total_score);

                    string _reward_msg = string.Empty;
                    List<string> list = _end_result.get_group_reward_winners(e_hidden_dungeon_group_reward.e_finder);
                    log_and_test_ui("   최초발견보상:" + list_to_string(list));

                    list = _end_result.get_group_reward_winners(e_hidden_dungeon_group_reward.e_ender);
                    log_and_test_ui("   최후일격보상:" + list_to_string(list));

                    list = _end_result.get_group_reward_winners(e_hidden_dungeon_group_reward.e_maxscore);
                    log_and_test_ui("   최고피해보상:" + list_to_string(list));

                    // Three quest-manager fields are set: a success flag, the stored end response
                    // and a clear flag. None of them triggers a call here.
                    mgr_quest.singleton._hidden_dungeon_success = true;
                    packet_hidden_dungeon_end.response _end_response = new packet_hidden_dungeon_end.response();
                    _end_response._st_hidden_dungeon_result = _end_result;

                    mgr_quest.singleton._hidden_quest_end_resp = _end_response;

                    mgr_quest.singleton._hidden_dungeon_clear_opened_dungeon = true;

                    break;

                // An error is only logged; the boss HP is read from the data of a reply without one.
                case ws_packet.PID.DUNGEON_ATTACK:
                    // This break is inside the outer case, so it leaves the outer switch after the
                    // inner one has logged the error.
                    if (null != _packet._err)
                    {
                        Debug.LogError("pid:" + _pid + " err:" + _packet._err);
                        switch (_packet._err)
                        {
                            case "NotOpened":
                                log_and_test_ui(_pid + " - dungeon is not opened");
                                break;

                            default:
                                log_and_test_ui(_pid + " - unknown err: \"" + _packet._err + "\"");
                                break;
                        }
                        break;
                    }

                    string _boss_hp = _packet._data.ToString();
                    log_and_test_ui( _pid + " - boss_hp: " + _boss_hp);
                    // uint.Parse throws on text that is not a non-negative number. In an unchecked
                    // context the cast to int wraps large values, for example 3000000000 becomes
                    // -1294967296.
                    uint hp = uint.Parse(_boss_hp);

                    mgr_quest.singleton.set_boss_hp((int)hp);
                    break;

                case ws_packet.PID.DUNGEON_FINISH:
                    // The data is the ender's name. The finish request is sent regardless of its
                    // value.
                    string _finder = _packet._data.ToString();
                    log_and_test_ui(_pid + " - ender:" + _finder);

                    mgr_quest.singleton.request_hidden_dungeon_finish();
                    break;
            }
        }
        /// <summary>
        /// Applies a login outcome. Outside the test scene it hides the processing message and sets
        /// the attendance time and reset hour. It then branches by result. The blocked-account case
        /// reads _resp._blk_type, so callers must pass the response for that result. e_fail only
        /// logs an error.
        /// </summary>
        void on_login_result(e_login_result _e_login_result, packet_login.response _resp = null)
        {
            if(false == web_test_scene.is_web_test())
            {
                mgr_gui.singleton.hide_type_msg(e_ui_msg_type._e_processing);
            }

            this._e_login_result = _e_login_result;
            // Any result other than e_succeed is logged as "false".
            Debug.Log(string.Format("Login Result : {0}", _e_login_result == e_login_result.e_succeed ? "succeed" : "false"));
            if(false == web_test_scene.is_web_test())
            {
                mgr_gui.singleton._cur_attendance_time = util.server_now_localtime();
                mgr_gui.singleton._attendance_reset_time = (int)table_common.singleton.get_constant(ZENVOVIA.e_constant.CONSTANT_ATTENDANCE_EVENT_RESET_HOUR);
            }

            switch(_e_login_result)
            {
                case e_login_result.e_succeed:
                {
                    if(false == web_test_scene.is_web_test())
                        mgr_gui.singleton.complete_connect_web_server();

                    // The account id and name are passed to ga.analytics on success, even in the
                    // test scene.
                    ga.analytics.SetCustomerId(_user_info._aid);
                    ga.analytics.TrackSession(true);
                    ga.analytics.TrackEvent("login", _user_info._name, "succeed", (int)_e_login_result);
                }
                break;

                case e_login_result.e_nickname_require:
                {
                    if(false == web_test_scene.is_web_test())
                        mgr_gui.singleton.request_nickname();
                }
                break;

                case e_login_result.e_nickname_duplication:
                {
                    if(false == web_test_scene.is_web_test())
                        mgr_gui.singleton.request_nickname_query(string.Empty, table_string.singleton.get_string_by_key(2075));
                }
                break;

                case e_login_result.e_account_blocked:
                {
                    string _msg = string.Format("{0} \n\n {1} \n [block_type : {2}]", table_string.singleton.get_string_by_key(2076), table_string.singleton.get_string_by_key(2077), _resp._blk_type);
                    mgr_gui.singleton.request_quit_application(_msg);                    
                }
                break;

				case e_login_result.e_fail:
					Debug.LogError("LoginFail");
					break;
			}
        }

        /// <summary>
        /// Only logs the pid; the remaining cooldown is not acted on here.
        /// </summary>
        public void on_packet_blocked(string _pid, double _left_cool_ms)
        {
            Debug.Log("on_packet_blocked : " + _pid);
        }
    }
}
