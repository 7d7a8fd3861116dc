/*
 * Sends party, pass-ticket, point-shop and PvP requests to the server, then applies each response
 * to the cached user data and to scene objects. Each send method validates its input, builds a
 * packet and stores a reply callback in a field through register_on_rep_callback_with_packet
 * before calling request. The matching on_..._rep handler updates _user_info, invokes that field
 * with an object[] of results and then sets it to null. For pass tickets, point-shop buys, product
 * lists, PvP2 rewards and history, a request_... entry stores a UI callback and hands
 * mgr_gui.send_and_wait_server_response three things: a send function, a flag-check function and
 * an on_..._req relay. The relay sets the flag, closes the wait popup and forwards the results to
 * the UI callback.
 */
using System;
using System.Collections.Generic;
using Lidgren.Network;
using UnityEngine;

namespace FenteRio
{
    public partial class web : MonoBehaviour
    {
		#region function

		#region party leader select

		/// <summary>
		/// 파티 순서 변경 요청 처리 함수.
		/// </summary>
		/// <param name="_team">팀 </param>
		/// <param name="_array_idx">아바타배열의 몇번째인덱스?</param>
		public void send_party_leader_select_req(uint _team, uint _array_idx, on_req__callback p_callback = null)
		{
            // Looks up the cached party for the team. With no party the request is dropped: the
            // web test scene gets a log line and the game gets an OK message box. The two checks
            // below follow the same pattern.
            st_party st_party = _user_info.get_st_party(_team);
			if( null == st_party )
			{
				if( web_test_scene.is_web_test() )
				{
					Debug.Log("팀번호에 해당하는 파티정보가 없으므로 요청할 수 없습니다.");
				}
				else
				{
					mgr_gui.singleton.show_msg(e_ui_msg_type._e_normal
											  ,string.Format("not exist st_party team : {0}", _team)
											  ,e_ui_msg._e_ok
											  ,null);
				}
				return;
			}

			// An index of 5 or more is rejected here, before it is used to index st_party._array
			// below.
			if( _array_idx < 0 || 5 <= _array_idx )
			{
				if( web_test_scene.is_web_test() )
				{
					Debug.Log("인자로 넘어온 _array_idx 값이 배열 범위를 초과합니다.");
				}
				else
				{
					mgr_gui.singleton.show_msg(e_ui_msg_type._e_normal
						                      ,string.Format("_array_idx is out of range : {0}", _array_idx)
                                              , e_ui_msg._e_ok
                                              ,null);
				}
				return;
			}
			// A slot holding the string "0" counts as empty, so an empty slot cannot be chosen as
			// leader and no packet is sent.
			if( st_party._array[(int)_array_idx] == "0" )
			{
				if( web_test_scene.is_web_test() )
				{
					Debug.Log("해당팀 해당인덱스의 아바타정보 없습니다.");
				}
				else
				{
					mgr_gui.singleton.show_msg(e_ui_msg_type._e_normal
						                      ,string.Format("fail to find avatar_id from argument(_team, _array_idx) : {0}", _array_idx)
                                              , e_ui_msg._e_ok
                                              , null);
				}
				return;
			}

			//request_data_set
			packet_party_leader_select.request req_packet = new packet_party_leader_select.request();
			{
				// The request carries the team and slot index, not the avatar id; the avatar check
				// above happens only on the client.
				req_packet._team = _team;
				req_packet._array_idx = _array_idx;
			}

			packet_party_leader_select packet = new packet_party_leader_select();
			packet._request = req_packet;
			// Stores p_callback in _on_party_leader_select_rep__callback, which
			// on_party_leader_select_rep invokes once and then clears.
			register_on_rep_callback_with_packet(packet, out _on_party_leader_select_rep__callback, p_callback);

			request(packet);
			return;
		}

		/// <summary>
		/// Applies the server's leader choice in two places: the cached party's _leader_idx and the
		/// scene's avatar team. result turns false if either lookup fails, and the callback
		/// receives it as its only element.
		/// </summary>
		void on_party_leader_select_rep(packet_party_leader_select.response _resp)
		{
            bool result = true;

			st_party st_party = _user_info.get_st_party(_resp._team);
			if (null != st_party)
			{
				// The cached leader index is written first, without waiting for the scene lookup
				// below.
				st_party._leader_idx = (int)_resp._array_idx;
			}
            else
            {
				result = false;
            }

            obj_avatar_team obj_avatar_team = null;

            if (result)
            {
                // Team numbers in the response start at 1 while avatar-team slots start at 0, so
                // team 1 maps to slot 0 and team 3 to slot 2.
                int team_slot_id = (int)_resp._team - 1;
                obj_avatar_team  = mgr_avatar_team.singleton.get_avatar_team(team_slot_id);
                if (null == obj_avatar_team)
                {
                    log_reporter.ReportError("on set party leader failed. failed to get avatar team.");
                    result = false;
                }
            }

            if (result)
            {
                // Uses the _leader_idx just written, so the scene follows the same value as the
                // cache.
                obj_avatar_team.set_team_leader_by_team_slot_index(st_party._leader_idx);
            }

            if (null != _on_party_leader_select_rep__callback)
            {
                object[] parameters = new object[1];
                parameters[0] = result;
                {
                    _on_party_leader_select_rep__callback(parameters);
                }
                // Cleared after the call so a later response without a new registration cannot run
                // the old callback again.
                _on_party_leader_select_rep__callback = null;
            }
		}
		#endregion

		#region party name change

		/// <summary>
		/// 파티 이름 변경 요청 처리 함수.
		/// </summary>
		/// <param name="_team">팀 </param>
		public void send_party_name_change_req(uint _team, string _name, on_req__callback p_callback)
		{
			//request_data_set
			packet_party_name_change.request req_params = new packet_party_name_change.request();
			{
				req_params._team = _team;
				req_params._name = _name;
			}

			packet_party_name_change packet = new packet_party_name_change();
			packet._request = req_params;

			register_on_rep_callback_with_packet(packet, out _on_party_name_change_rep__callback, p_callback);

			request(packet);
			return;
		}

		/// <summary>
		/// Copies the confirmed name into the cached party when one exists for the team. The
		/// callback receives true even when no party was found.
		/// </summary>
		void on_party_name_change_rep(packet_party_name_change.response _resp)
		{
			Debug.Log("on_party_name_change_rep");

			//데이터 갱신.... 
			st_party st_party = _user_info.get_st_party(_resp._team);
			if (null != st_party)
			{
				st_party._name = _resp._name;
			}

			//콜백 체크
			if (null != _on_party_name_change_rep__callback)
			{
				object[] parameters = new object[1];
				parameters[0] = true;
				{
					_on_party_name_change_rep__callback(parameters);
				}
				_on_party_name_change_rep__callback = null;
			}
		}

		#endregion

		#region party team change

		/// <summary>
		/// 파티 팀교체 요청 처리 함수.
		/// </summary>
		/// <param name="_team">팀 </param>
		public void send_party_team_change_req(uint _team, on_req__callback p_callback)
		{
			//request_data_set
			packet_party_team_change.request req_params = new packet_party_team_change.request();
			{
				req_params._team = _team;
			}

			packet_party_team_change packet = new packet_party_team_change();
			packet._request = req_params;

			register_on_rep_callback_with_packet(packet, out _on_party_team_change_rep__callback, p_callback);

			request(packet);
			return;
		}

		void on_party_team_change_rep(packet_party_team_change.response _resp)
		{
			Debug.Log("on_party_team_change_rep");

			// Team numbers start at 1 and team indices at 0, so team 2 selects index 1.
			int selected_team = (int)_resp._team - 1;

			// self_control is used without a null check, so this handler needs the local control
			// object to exist when the reply arrives.
			obj_control self_control = mgr_obj.singleton.get_self_control();
            self_control.set_active_avatar_team_by_index(selected_team);


			//콜백 체크
			if (null != _on_party_team_change_rep__callback)
			{
				object[] parameters = new object[1];
				// The callback receives true on every path of this handler.
				parameters[0] = true;
				{
					_on_party_team_change_rep__callback(parameters);
				}
				_on_party_team_change_rep__callback = null;
			}
		}
		#endregion

        #region pass_ticket

        public void send_pass_ticket_get_reward_req(uint _quest_info_id, 
                                                    uint _use_count, 
                                                    on_req__callback p_callback = null)
        {
            // Rejects the request on the client when the remaining pass-ticket count is below the
            // requested use count. For example, 2 tickets left and 3 requested returns here with
            // no packet sent.
            if (_user_info._st_player._st_ticket._pass_ticket_left_count < _use_count)
            {
                Debug.LogError("3성패스티켓수가 부족합니다.");
                if (!web_test_scene.is_web_test())
                {
                    mgr_gui.singleton.show_msg(e_ui_msg_type._e_normal
                                              , "티켓이 부족합니다."
                                              , e_ui_msg._e_ok, null);
                }
                return;
            }

            // The quest id must exist in the quest table. It is cast to int for the lookup but
            // sent to the server as the original uint.
            info_quest info_quest = table_quest.singleton.find_quest((int)_quest_info_id);
            if (null == info_quest)
            {
                Debug.LogError("퀘스트 기준 정보가 업습니다. quset_info_id : " + _quest_info_id.ToString());
				if(!web_test_scene.is_web_test() )
				{
					log_reporter.ReportError(string.Format("can't find info_quest. id:{0}.", _quest_info_id));
                }
                return;
            }

            if (!web_test_scene.is_web_test())
            {
                // Shows the request loading indicator, called with 4f, before sending. The web
                // test scene skips every UI call in this method.
                mgr_gui.singleton.request_req_loading(4f, null);
            }

            //request_data_set
            packet_pass_ticket_get_reward.request req_params = new packet_pass_ticket_get_reward.request();
            req_params._quest_index = _quest_info_id;
            req_params._use_count = _use_count;

            packet_pass_ticket_get_reward packet = new packet_pass_ticket_get_reward();
            packet._request = req_params;

            //콜백 
            if (null != p_callback)
            {
                // A callback is registered only when one is given. Without one,
                // on_pass_ticket_get_reward_rep still applies all the data updates.
                register_on_rep_callback_with_packet(packet, 
                                                     out _on_pass_ticket_get_reward_rep__callback, 
                                                     p_callback);
            }

            //request 처리. 
            request(packet);
            return;
        }

        void on_pass_ticket_get_reward_rep(packet_pass_ticket_get_reward.response _resp)
        {
            if (_resp == null)
            {
                return;
            }

            //old
            //Update old Value
            ulong old_coin = singleton._user_info._coin;
            ulong old_exp = singleton._user_info._exp;
            int old_pass_ticket_count = singleton._user_info.get_st_ticket()._pass_ticket_left_count;

            //Update player info
            if (_resp._udpate_st_game_coin != null)
                _user_info._game_coin_mng.set_update_st_game_coin(_resp._udpate_st_game_coin, m_event_scheduler);

            // The player update runs after the game-coin update and receives the same coin manager
            // as an argument.
            if (_resp._st_player_update != null)
                _user_info._st_player.set_st_player_update(_resp._st_player_update, _user_info._game_coin_mng, m_event_scheduler);


            //st_reward
            if (_resp._st_reward != null)
            {
                // Reward contents are synced through _user_info with the event scheduler,
                // separately from the player and coin updates above.
                _user_info.sync_pass_ticket_st_reward(_resp._st_reward, m_event_scheduler);
            }


            if (null != _resp._update_st_consume_item_list)
            {
                _user_info.update_st_consume_item_list(_resp._update_st_consume_item_list, false);
            }

            if (null != _on_pass_ticket_get_reward_rep__callback)
            {
                //new
                ulong new_coin = singleton._user_info._coin;
                ulong new_exp = singleton._user_info._exp;
                int new_pass_ticket_count = singleton._user_info.get_st_ticket()._pass_ticket_left_count;

                // Callback layout: 0 is the success flag (true here), 1 the coin change, 2 the exp
                // change, 3 the ticket-count change, 4 the reward data and 5 the response's
                // _st_hidden_dungeon2.
                object[] parameters = new object[6];
                parameters[0] = true;
                parameters[1] = new_coin - old_coin;
                parameters[2] = new_exp - old_exp;
                parameters[3] = new_pass_ticket_count - old_pass_ticket_count;
                parameters[4] = _resp._st_reward;
                parameters[5] = _resp._st_hidden_dungeon2;
                _on_pass_ticket_get_reward_rep__callback(parameters);

                _on_pass_ticket_get_reward_rep__callback = null;
            }
        }

        /// <summary>
        /// Polled by mgr_gui.send_and_wait_server_response and turns true once
        /// on_pass_ticket_get_reward_req has run.
        /// </summary>
        bool send_and_wait_server_response__pass_ticket_get_reward__check_get_server_response()
        {
            return _get_response__on_pass_ticket_get_reward_req;
        }

        /// <summary>
        /// Unpacks the array built by request_use_pass_ticket__inner: index 0 is the quest id and
        /// index 1 the use count. Both are boxed uint, and unboxing needs exactly that type.
        /// </summary>
        void send_and_wait_server_response__pass_ticket_get_reward__send_packet(object[] p_parameters)
        {
            uint quest_info_id = (uint)p_parameters[0];
            uint req_count = (uint)p_parameters[1];

            on_req__callback on_rep_callback = new on_req__callback(on_pass_ticket_get_reward_req);
            singleton.send_pass_ticket_get_reward_req(quest_info_id, req_count, on_rep_callback);
        }

        public void on_pass_ticket_get_reward_req(object[] p_parameters)
        {
            // The flag is set first so the polling check sees the reply before the popup and UI
            // callback are handled.
            _get_response__on_pass_ticket_get_reward_req = true;
            mgr_gui.singleton.web_pause_stop();
            if (mgr_gui.singleton.get_server_response_wait_popup_created())
            {
                mgr_gui.singleton.request_finish_server_response_wait_popup();
            }

            // On failure, index 1 is read as an error string. Both recognised strings and any
            // other value lead to the same warning report.
            bool result = (bool)p_parameters[0];
            if (false == result)
            {
                string msg = (string)p_parameters[1];
                if (0 == string.Compare(msg, "system_fail"))
                {
                }
                else if (0 == string.Compare(msg, "not_enough_stamina"))
                {
                }
                log_reporter.ReportWarning_server_res("on_pass_ticket_get_reward_req. faild.");
            }

            // Forwards the full parameter array to the UI callback once, then clears it.
            if (_on_pass_ticket_get_reward_rep__callback__ui != null)
            {
                _on_pass_ticket_get_reward_rep__callback__ui(p_parameters);
                _on_pass_ticket_get_reward_rep__callback__ui = null;
            }
        }

        /// <summary>
        /// Packs the quest id and count that request_use_pass_ticket stored in fields and starts
        /// the wait cycle. The flag is passed as out, so send_and_wait_server_response must assign
        /// it before it returns.
        /// </summary>
        private void request_use_pass_ticket__inner()
        {
            object[] parameters = new object[2];
            parameters[0] = _on_pass_ticket_get_reward__quest_id;
            parameters[1] = _req_count;

			on_req__callback onRepCallback = new on_req__callback(on_pass_ticket_get_reward_req);
			mgr_gui.singleton.send_and_wait_server_response(out _get_response__on_pass_ticket_get_reward_req
				, send_and_wait_server_response__pass_ticket_get_reward__send_packet, parameters
				, send_and_wait_server_response__pass_ticket_get_reward__check_get_server_response
				, onRepCallback );
        }

        public void request_use_pass_ticket(uint p_quest_info_id, uint p_req_count,on_req__callback p_callback)
        {
            // The callback and arguments are stored in fields before the inventory check, because
            // request_use_pass_ticket__inner reads them from those fields and not from parameters.
            _on_pass_ticket_get_reward_rep__callback__ui = p_callback;
            _on_pass_ticket_get_reward__quest_id = p_quest_info_id;
            _req_count = p_req_count;
            // A full inventory shows a message and stops here, so no packet is sent.
            if (mgr_gui.singleton.is_not_enough_inven_then_showmsg())
            {
                return;
            }
            request_use_pass_ticket__inner();
        }

        #endregion

        #region point_shop_buy

        /// <summary>
        /// Shows a coded error string when the avatar or item inventory is full. The uint overload
        /// repeats both checks, so this overload only adds the info_id lookup.
        /// </summary>
        public void send_point_shop_buy_req(info_point_shop p_point_shop, on_req__callback p_callback = null)
        {
            if (singleton._user_info.is_not_enough_avatar_inven())
            {
                string message = table_coding_string.singleton.get_coding_string
                                (ZENVOVIA.e_coding_string.ERROR_MSG_SHOP_FULL_INVENTORY_AVATAR);
                mgr_gui.singleton.show_msg(e_ui_msg_type._e_normal, message, e_ui_msg._e_ok);
                return;
            }
            if (singleton._user_info.is_not_enough_item_inven())
            {
                string message = table_coding_string.singleton.get_coding_string
                                (ZENVOVIA.e_coding_string.ERROR_MSG_SHOP_FULL_INVENTORY_ITEM);
                mgr_gui.singleton.show_msg(e_ui_msg_type._e_normal, message, e_ui_msg._e_ok);
                return;
            }
            send_point_shop_buy_req((uint)p_point_shop.info_id, p_callback);
        }

        public void send_point_shop_buy_req(uint _point_shop_id, on_req__callback p_callback = null)
        {
            if (singleton._user_info.is_not_enough_avatar_inven())
            {
                string message = table_coding_string.singleton.get_coding_string
                                (ZENVOVIA.e_coding_string.ERROR_MSG_SHOP_FULL_INVENTORY_AVATAR);
                mgr_gui.singleton.show_msg(e_ui_msg_type._e_normal, message, e_ui_msg._e_ok);
                return;
            }
            if (singleton._user_info.is_not_enough_item_inven())
            {
                string message = table_coding_string.singleton.get_coding_string
                                (ZENVOVIA.e_coding_string.ERROR_MSG_SHOP_FULL_INVENTORY_ITEM);
                mgr_gui.singleton.show_msg(e_ui_msg_type._e_normal, message, e_ui_msg._e_ok);
                return;
            }
            // Copies the temporary flag that request_point_shop_buy sets into
            // _call_from__request_point_shop_buy. The flag is cleared at the end, so only a send
            // that follows request_point_shop_buy sees true, and a direct call sees false.
            _call_from__request_point_shop_buy = _call_from__request_point_shop_buy_temp;

            //request_data_set
            packet_point_shop_buy.request req_params = new packet_point_shop_buy.request();
            // Sends the locally held point-shop table version along with the purchase.
            req_params._table_version = _db_basis_info._point_shop_basis_info._version;
            req_params._point_shop_id = _point_shop_id;

            packet_point_shop_buy packet = new packet_point_shop_buy();
            packet._request = req_params;

            //콜백 
            if (null != p_callback)
            {
                register_on_rep_callback_with_packet(packet, out _on_point_shop_buy_rep__callback, p_callback);
            }

            mgr_gui.singleton.request_req_loading(4f, null);

            //request 처리. 
            request(packet);

            // The temporary flag is reset after request, so the next send starts from false unless
            // request_point_shop_buy sets it again.
            _call_from__request_point_shop_buy_temp = false;
        }

        /// <summary>
        /// Applies a purchase: player stats, new avatars and items, the loading flag and mode
        /// coins. result starts true and never changes, so the callback's first element is true on
        /// every path.
        /// </summary>
        public void on_point_shop_buy_rep(packet_point_shop_buy.response _resp)
        {
            Debug.Log("on_point_shop_buy_rep");
            bool result = true;

            mgr_gui.singleton.web_pause_stop();

            if (result)
            {
                // //플레이어 데이터 갱신! ( pp 라던가 )
                if (null != _user_info._st_player)
                {
                    if (null != _resp._st_player_update)
                    {
                        // Stamina and energy reach their game coins through set_st_player_update.
                        _user_info._st_player.set_st_player_update(_resp._st_player_update, _user_info._game_coin_mng, m_event_scheduler);
                    }
                }

                // //구매한 아바타 혹은 아이템을 보관함에 추가.
                if (null != _resp._st_content_create_list
                    && 0 < _resp._st_content_create_list.Count)
                {
                    // Syncs the cached content list before creating scene or inventory objects for
                    // each entry.
                    _user_info.sync_st_content_create_list(_resp._st_content_create_list);

                    //유저 인벤토리 정보에 추가
                    obj_control self_control = mgr_obj.singleton.get_self_control();

                    foreach (st_content_create st_content_create in _resp._st_content_create_list)
                    {
                        // Avatars get a container built from the entry. Items are wrapped in a
                        // storage_item holding the database id and table id, then added to the
                        // local user's inventory. Entries of any other content type are skipped.
                        if (st_content_create._e_content_type == e_content_type.e_avatar)
                        {
                            obj_container obj_container
                            = obj_control.create_avatar_container_with_st_content_create(st_content_create);
                        }
                        else if (st_content_create._e_content_type == e_content_type.e_item)
                        {
                            storage_item storage_consume_item = new storage_item();
                            storage_consume_item._db_id = st_content_create._id;
                            // _code is used as the item table id after a cast to int.
                            storage_consume_item.set_item_table_id((int)st_content_create._code);

                            mgr_inven.singleton.create_and_add_item_from_storage_item(obj_control.get_user_aid(), storage_consume_item, null);   
                        }
                    }
                }
                if (false == web_test_scene.is_web_test()
                    && null != mgr_gui.singleton._pl_request_loding)
                {
                    // Clears bGo on the request loading panel when one exists outside the web test
                    // scene.
                    mgr_gui.singleton._pl_request_loding.bGo = false;
                }
				// A mode-coin value of -1 leaves that coin as it is; any other value replaces it.
				// For example, PP 120, TP -1 and BP 30 update PP and BP only.
				if( _resp._st_mode_coin._PP != -1 )
				{
					singleton._user_info._st_player._st_mode_coin._PP  = _resp._st_mode_coin._PP;
				}
				if( _resp._st_mode_coin._TP != -1 )
				{
					singleton._user_info._st_player._st_mode_coin._TP = _resp._st_mode_coin._TP;
				}
				if( _resp._st_mode_coin._BP != -1 )
				{
					singleton._user_info._st_player._st_mode_coin._BP = _resp._st_mode_coin._BP;
				}
            }
            //콜백 체크
            if (null != _on_point_shop_buy_rep__callback)
            {
                // Callback layout: 0 is the result and 1 the response's content create list, which
                // may be null or empty.
                object[] parameters = new object[2];
                parameters[0] = result;
                parameters[1] = _resp._st_content_create_list;
                _on_point_shop_buy_rep__callback(parameters);

                _on_point_shop_buy_rep__callback = null;
            }
        }

        /// <summary>
        /// Polled by send_and_wait_server_response and becomes true once on_point_shop_buy_req
        /// runs.
        /// </summary>
        public bool send_and_wait_server_response__point_shop_buy__check_get_server_response()
        {
            return _get_response__on_point_shop_buy_rep;
        }

        /// <summary>
        /// Index 0 holds the shop id boxed as uint by request_point_shop_buy.
        /// </summary>
        public void send_and_wait_server_response__point_shop_buy__send_packet(object[] p_parameters)
        {
            uint point_shop_id = (uint)p_parameters[0];

            on_req__callback on_rep_callback = new on_req__callback(on_point_shop_buy_req);
            singleton.send_point_shop_buy_req(point_shop_id, on_rep_callback);
        }

        /// <summary>
        /// Relay for the wait cycle: it marks the reply as received, closes the wait popup if one
        /// exists, and forwards the results once to the UI callback.
        /// </summary>
        public void on_point_shop_buy_req(object[] p_parameters)
        {
            _get_response__on_point_shop_buy_rep = true;
            if (mgr_gui.singleton.get_server_response_wait_popup_created())
            {
                mgr_gui.singleton.request_finish_server_response_wait_popup();
            }
            if (_on_point_shop_buy_rep__callback_ui != null)
            {
                _on_point_shop_buy_rep__callback_ui(p_parameters);
                _on_point_shop_buy_rep__callback_ui = null;
            }
        }

        /// <summary>
        /// Sets the temporary flag and stores the UI callback, then lets mgr_gui drive the send.
        /// The send function calls the uint overload of send_point_shop_buy_req with
        /// on_point_shop_buy_req as the reply callback.
        /// </summary>
        public void request_point_shop_buy(uint _pointshop_id, on_req__callback p_callback)
        {
            _call_from__request_point_shop_buy_temp = true;
            _on_point_shop_buy_rep__callback_ui = p_callback;

            object[] parameters = new object[1];
            parameters[0] = _pointshop_id;
            on_req__callback on_rep_callback = new on_req__callback(on_point_shop_buy_req);
            mgr_gui.singleton.send_and_wait_server_response(out _get_response__on_point_shop_buy_rep
                                                           , send_and_wait_server_response__point_shop_buy__send_packet, parameters
                                                           , send_and_wait_server_response__point_shop_buy__check_get_server_response
                                                           , on_rep_callback);
        }
        #endregion

        #region point_shop_pd_list

        public void send_point_shop_pd_list_req(string _category, bool _b_pay_refresh = false, on_req__callback p_callback = null)
        {
            // Records the BP value from before the request, so mgr_gui keeps the pre-response
            // amount after the reply updates the player.
            mgr_gui.singleton._cur_BP = _user_info._st_player._st_mode_coin._BP;
            //NOTE: _call_from__request_point_shop_pd_list의 값을 p_callback 이전에 설정.
            _call_from__request_point_shop_pd_list = _call_from__request_point_shop_pd_list_temp;

            //request_data_set
            packet_point_shop_pd_list.request req_params = new packet_point_shop_pd_list.request();
            // The locally held table version goes with the request, together with the category and
            // the paid-refresh flag.
            req_params._table_version = _db_basis_info._point_shop_basis_info._version;
            req_params._category = _category;
            req_params._b_pay_refresh = _b_pay_refresh;

            packet_point_shop_pd_list packet = new packet_point_shop_pd_list();
            packet._request = req_params;

            //콜백 
            if (null != p_callback)
            {
                register_on_rep_callback_with_packet(packet, out _on_point_shop_pd_list_rep__callback, p_callback);
            }

            mgr_gui.singleton.request_req_loading(4f, null);

            //request 처리. 
            request(packet);

            // Reset after sending, so only the send that follows request_point_shop_pd_list sees
            // the flag as true.
            _call_from__request_point_shop_pd_list_temp = false;
        }

        public void on_point_shop_pd_list_rep(packet_point_shop_pd_list.response _resp)
        {
            if (null == _resp)
            {
                //에러처리...
                return;
            }

            //json 이 전달됐으면... 갱신 처리.
            if (string.Empty != _resp._point_shop_basis_info_json_str)
            {
                //save json
                _db_basis_info._point_shop_basis_info.save(_resp._point_shop_basis_info_json_str);

                //apply json 
                _db_basis_info._point_shop_basis_info.load();
            }
            else
            {
                // Reached when the JSON string is empty, and the loaded basis info is kept. A
                // non-empty string is instead saved and then loaded, in that order, so the loaded
                // data is the text just saved.
                Debug.Log("현재 상점 기준정보 가 최신 데이터임 : version : " + _db_basis_info._point_shop_basis_info._version.ToString());
            }

            // Ends the pause before the player update and the callback run.
            mgr_gui.singleton.web_pause_stop();

            //플레이어 데이터 갱신! ( pp 라던가 )
            if (null != _user_info._st_player)
            {
                if (null != _resp._st_player_update)
                {
                    // Stamina and energy reach their game coins through set_st_player_update.
                    _user_info._st_player.set_st_player_update(_resp._st_player_update, _user_info._game_coin_mng, m_event_scheduler);
                }
            }

            //콜백 체크
            if (null != _on_point_shop_pd_list_rep__callback)
            {
                // The callback receives true on every path that reaches it; a null response
                // returns earlier without calling it.
                object[] parameters = new object[1];
                parameters[0] = true;
                {
                    _on_point_shop_pd_list_rep__callback(parameters);
                }
                _on_point_shop_pd_list_rep__callback = null;
            }
        }

        /// <summary>
        /// Returns false on every call, unlike the other check functions, which return their flag
        /// field.
        /// </summary>
        public bool send_and_wait_server_response__point_shop_pd_list__check_get_server_response()
        {
            return false;
        }

        /// <summary>
        /// Unpacks index 0 as the category string and index 1 as a boxed bool, matching the array
        /// built in request_point_shop_pd_list.
        /// </summary>
        public void send_and_wait_server_response__point_shop_pd_list__send_packet(object[] p_parameters)
        {
            string category = (string)p_parameters[0];
            bool b_pay_refresh = (bool)p_parameters[1];
            on_req__callback on_rep_callback = new on_req__callback(on_point_shop_pd_list_req);
            singleton.send_point_shop_pd_list_req(category, b_pay_refresh, on_rep_callback);
        }

        /// <summary>
        /// Relay for the wait cycle: it marks the reply as received, closes the wait popup if one
        /// exists, and forwards the results once to the UI callback.
        /// </summary>
        public void on_point_shop_pd_list_req(object[] p_parameters)
        {
            _get_response__on_point_shop_pd_list_rep = true;
            if (mgr_gui.singleton.get_server_response_wait_popup_created())
            {
                mgr_gui.singleton.request_finish_server_response_wait_popup();
            }
            if (_on_point_shop_pd_list_rep__callback_ui != null)
            {
                _on_point_shop_pd_list_rep__callback_ui(p_parameters);
                _on_point_shop_pd_list_rep__callback_ui = null;
            }
        }

        public void request_point_shop_pd_list(string _category, bool _b_pay_refresh, on_req__callback p_callback)
        {
            // The flag is set here and later consumed by send_point_shop_pd_list_req when the wait
            // cycle calls the send function.
            _call_from__request_point_shop_pd_list_temp = true;
            _on_point_shop_pd_list_rep__callback_ui = p_callback;

            object[] parameters = new object[2];
            parameters[0] = _category;
            parameters[1] = _b_pay_refresh;
            on_req__callback on_rep_callback = new on_req__callback(on_point_shop_pd_list_req);
            mgr_gui.singleton.send_and_wait_server_response(out _get_response__on_point_shop_pd_list_rep
                                                           , send_and_wait_server_response__point_shop_pd_list__send_packet, parameters
                                                           , send_and_wait_server_response__point_shop_pd_list__check_get_server_response
                                                           , on_rep_callback);
        }
        #endregion

        #region pvp_matching

        /// <summary>
        /// pvp 매칭 요청
        /// </summary>
        public void send_pvp_matching_req(on_req__callback p_callback = null)
        {
			packet_pvp_matching packet = new packet_pvp_matching();
            // Stores p_callback for on_pvp_matching_rep. No request fields are set for matching.
            register_on_rep_callback_with_packet(packet, out _on_pvp_matching_rep__callback, p_callback);

            request(new packet_pvp_matching());
            return;
        }

        void on_pvp_matching_rep(packet_pvp_matching.response _resp)
        {
            Debug.Log("on_pvp_matching_rep");

            // In the web test scene the handler returns before the callback, so the stored
            // callback is neither invoked nor cleared.
            if (web_test_scene.is_web_test())
            {
                return;
            }

            bool result = true;

            // A null or empty match list gives result false, and the list itself is still passed
            // at index 1.
            if (null == _resp._matched_user_info_list || _resp._matched_user_info_list.Count <= 0)
            {
                result = false;
            }
            else if (null == _resp._matched_user_info_list)
            {
                log_reporter.ReportError("on_pvp_matching_rep : user list is null.");
                result = false;
            }


            //콜백 체크
            if (null != _on_pvp_matching_rep__callback)
            {
                object[] parameters = new object[2];
                parameters[0] = result;
                parameters[1] = _resp._matched_user_info_list;
                {
                    _on_pvp_matching_rep__callback(parameters);
                }
                _on_pvp_matching_rep__callback = null;
            }
        }

        #endregion

        #region pvp refresh

        public void send_pvp_refresh_req()
        {
            //request_data_set
            packet_pvp_refresh.request req_params = new packet_pvp_refresh.request();

            // _unix_sec is sent only when top-rank info is cached; otherwise the request keeps its
            // default value.
            if (null != _user_info._st_pvp_top_rank_info)
            {
                req_params._unix_sec = _user_info._st_pvp_top_rank_info._unix_sec;
            }

            packet_pvp_refresh packet = new packet_pvp_refresh();
            packet._request = req_params;

            request(packet);
            return;
        }

        void on_pvp_refresh_rep(packet_pvp_refresh.response _resp)
        {
            Debug.Log("on_pvp_refresh_rep");

            // 보상을 받는 주간이면
            if (_resp._new_rank != -1)
            {
                // Reached only when _new_rank is not -1. Rank and top-rank info are replaced
                // together; with -1 both keep their cached values.
                _user_info._st_pvp._rank = _resp._new_rank;
                _user_info._st_pvp_top_rank_info = _resp._st_pvp_top_rank_info;
            }

            if (null != _resp._st_pvp_rank_record)
            {
                // Appends the record only if none with the same _week is stored. With week 10
                // already present, a week 10 record is ignored and a week 11 record is added.
                st_pvp_rank_record exist_rank_record
                = _user_info._st_pvp._st_pvp_rank_record_list.Find((st_pvp_rank_record _st_pvp_rank_record) => {
                    return (_resp._st_pvp_rank_record._week == _st_pvp_rank_record._week);
                });
                if (null == exist_rank_record)
                {
                    _user_info._st_pvp._st_pvp_rank_record_list.Add(_resp._st_pvp_rank_record);
                }
            }
        }

        #endregion

        #region pvp2_end

        public void send_pvp2_end_req(string oppent_id, string result_value, uint _my_power, System.Collections.Generic.List<uint> _ava_idx_list, on_req__callback p_callback = null)
        {
            //request_data_set
            packet_pvp2_end.request req_params = new packet_pvp2_end.request();
            // The opponent id, result string, own power and avatar index list are passed through
            // unchanged; the list reference itself goes into the request.
            req_params._opponent_id = oppent_id;
            req_params._result_value = result_value;
            req_params._my_power = _my_power;
            req_params._ava_idx_list = _ava_idx_list;

            packet_pvp2_end packet = new packet_pvp2_end();
            packet._request = req_params;


            // Registers the callback only when one is given; otherwise the reply is still applied
            // by on_pvp2_end_rep.
            if (null != p_callback)
            {
                register_on_rep_callback_with_packet(packet, out _on_pvp2_end_rep__callback, p_callback);
            }

            //request 처리.
            request(packet);
            return;
        }

        void on_pvp2_end_rep(packet_pvp2_end.response _resp)
        {
            Debug.Log("on_pvp2_end_rep");

            // In the web test scene the handler returns before any quest, popup or callback work.
            if (web_test_scene.is_web_test())
            {
                return;
            }

            bool result = true;

            // 에러 처리
            if (string.Empty != _resp._error)
            {
                // Any non-empty _error makes result false; only InvalidOpponent gets its own log
                // line.
                result = false;
                if ("InvalidOpponent" == _resp._error)
                {
                    Debug.LogError("상대방 정보가 잘못되었습니다.");
                }
            }

            // Quest progress is applied from the response even when _error is set.
            if (null != mgr_quest.singleton)
            {
                mgr_quest.singleton.apply_pvp2_quest_end(_resp);
            }

            if (true == _resp._is_best_rank)
            {
                check_popup_data__pvp_new_best_record check_popup_data
                    = (check_popup_data__pvp_new_best_record)mgr_gui.singleton.create_check_popup_data(e_check_popup_type.pvp_new_best_record);

                // If the popup data cannot be created, result becomes false and nothing is pushed.
                // The callback then reports false even when the match itself had no error.
                if (null == check_popup_data)
                {
                    log_reporter.ReportError("failed to create check_popup_data.");
                    result = false;
                }

                if (result)
                {
                    // Each popup field is filled only when the response carries it, so absent
                    // values leave the popup data's defaults.
                    if (_resp._after_rank.HasValue)
                    {
                        check_popup_data._new_best_record = (int)_resp._after_rank.Value;
                    }
                    if (_resp._before_best_rank.HasValue)
                    {
                        check_popup_data._prev_best_record = (int)_resp._before_best_rank.Value;
                    }
                    if (null != _resp._st_pvp2_reward)
                    {
                        check_popup_data._st_pvp2_reward = _resp._st_pvp2_reward;
                    }
                    mgr_gui.singleton.push_check_popup_data(check_popup_data);
                }
            }

            //콜백 체크
            if (null != _on_pvp2_end_rep__callback)
            {
                // The callback's only element is result, combining the server error check and the
                // popup creation.
                object[] parameters = new object[1];
                parameters[0] = result;
                {
                    _on_pvp2_end_rep__callback(parameters);
                }
                _on_pvp2_end_rep__callback = null;
            }
        }

        #endregion

        #region pvp2_get_reward

        public void send_pvp2_get_reward_req(on_req__callback p_callback)
        {
            packet_pvp2_get_reward packet = new packet_pvp2_get_reward();
            // Stores p_callback for on_pvp2_get_reward_rep; no request fields are set.
            register_on_rep_callback_with_packet(packet, out _on_pvp2_get_reward_rep__callback, p_callback);

            request(new packet_pvp2_get_reward());
            return;
        }

        void on_pvp2_get_reward_rep(packet_pvp2_get_reward.response _resp)
        {
            Debug.Log("on_pvp2_get_reward_rep");
            if (web_test_scene.is_web_test())
            {
                return;
            }

            bool result = true;

            // The player update needs both the cached player and the update in the response.
            if (null != _user_info._st_player)
            {

                //플레이어 데이터 갱신! ( sg 라던가 )
                if (null != _resp._st_player_update)
                {
                    _user_info._st_player.set_st_player_update(_resp._st_player_update, _user_info._game_coin_mng, m_event_scheduler);
                }
            }

            if (null != singleton._user_info._st_pvp2_info)
            {
                // The reward time is stored in the cached PvP2 info when it exists and is also
                // passed to the callback at index 1.
                singleton._user_info._st_pvp2_info._rwd_tm = _resp._reward_time;
            }

            //콜백 체크
            if (null != _on_pvp2_get_reward_rep__callback)
            {
                // Callback layout: 0 is the result (true here), 1 the reward time and 2 the reward
                // data.
                object[] parameters = new object[3];
                parameters[0] = result;
                parameters[1] = _resp._reward_time;
                parameters[2] = _resp._st_pvp2_reward;
                {
                    _on_pvp2_get_reward_rep__callback(parameters);
                }
                _on_pvp2_get_reward_rep__callback = null;
            }
        }

        public bool send_and_wait_server_response__pvp2_get_reward__check_get_server_response()
        {
            return _get_response__on_pvp2_get_reward_rep;
        }

        /// <summary>
        /// The parameter array is ignored, which is why request_pvp2_get_reward can pass null.
        /// </summary>
        public void send_and_wait_server_response__pvp2_get_reward__send_packet(object[] p_parameters)
        {
            on_req__callback on_rep_callback = new on_req__callback(on_pvp2_get_reward_req);
            singleton.send_pvp2_get_reward_req(on_rep_callback);
        }

        /// <summary>
        /// Relay for the wait cycle: it marks the reply as received, closes the wait popup if one
        /// exists, and forwards the results once to the UI callback.
        /// </summary>
        public void on_pvp2_get_reward_req(object[] p_parameters)
        {
            _get_response__on_pvp2_get_reward_rep = true;
            if (mgr_gui.singleton.get_server_response_wait_popup_created())
            {
                mgr_gui.singleton.request_finish_server_response_wait_popup();
            }
            if (_on_pvp2_get_reward_rep__callback_ui != null)
            {
                _on_pvp2_get_reward_rep__callback_ui(p_parameters);
                _on_pvp2_get_reward_rep__callback_ui = null;
            }
        }

        public void request_pvp2_get_reward(on_req__callback p_callback)
        {
            _on_pvp2_get_reward_rep__callback_ui = p_callback;

            // No arguments are needed for this request, so a null array is passed through the wait
            // cycle.
            object[] parameters = null;
            on_req__callback on_rep_callback = new on_req__callback(on_pvp2_get_reward_req);
            mgr_gui.singleton.send_and_wait_server_response(out _get_response__on_pvp2_get_reward_rep
                                                           , send_and_wait_server_response__pvp2_get_reward__send_packet, parameters
                                                           , send_and_wait_server_response__pvp2_get_reward__check_get_server_response
                                                           , on_rep_callback);
        }
        #endregion

        #region pvp2_history

        public void send_pvp2_history_req(string _gt_history_id, uint _count, on_req__callback p_callback)
        {
            packet_pvp2_history packet = new packet_pvp2_history();
            packet._request = new packet_pvp2_history.request();
            packet._request._count = _count;
            // The history id is set only when it is non-empty; a null or empty id leaves the
            // request field at its default.
            if(!string.IsNullOrEmpty(_gt_history_id))
            {
                packet._request._gt_id = _gt_history_id;
            }
            // Without a callback the reply is still received, but on_pvp2_history_rep only logs
            // it.
            if (p_callback != null)
            {
                register_on_rep_callback_with_packet(packet, out _on_pvp2_history_rep__callback, p_callback);
            }
            request(packet);
            return;
        }

        void on_pvp2_history_rep(packet_pvp2_history.response _resp)
        {
            Debug.Log("on_pvp2_history_rep");
            // In the web test scene the handler returns before the callback, leaving it
            // registered.
            if (web_test_scene.is_web_test())
            {
                return;
            }

            bool result = true;

            //콜백 체크
            if (null != _on_pvp2_history_rep__callback)
            {
                // Callback layout: 0 is the result (true here) and 1 the whole response object,
                // left for the caller to read.
                object[] parameters = new object[2];
                parameters[0] = result;
                parameters[1] = _resp;
                {
                    _on_pvp2_history_rep__callback(parameters);
                }
                _on_pvp2_history_rep__callback = null;
            }
        }

        public bool send_and_wait_server_response__pvp2_history__check_get_server_response()
        {
            return _get_response__on_pvp2_history_rep;
        }

        public void send_and_wait_server_response__pvp2_history__send_packet(object[] p_parameters)
        {
            // Index 0 is the history id string and index 1 the count boxed as uint, in the order
            // built by request_pvp2_history.
            string gt_history_id = (string)p_parameters[0];
            uint count = (uint)p_parameters[1];

            on_req__callback on_rep_callback = new on_req__callback(on_pvp2_history_req);
            singleton.send_pvp2_history_req(gt_history_id, count, on_rep_callback);
        }

        /// <summary>
        /// Relay for the wait cycle: it marks the reply as received, closes the wait popup if one
        /// exists, and forwards the results once to the UI callback.
        /// </summary>
        public void on_pvp2_history_req(object[] p_parameters)
        {
            _get_response__on_pvp2_history_rep = true;
            if (mgr_gui.singleton.get_server_response_wait_popup_created())
            {
                mgr_gui.singleton.request_finish_server_response_wait_popup();
            }
            if (_on_pvp2_history_rep__callback_ui != null)
            {
                _on_pvp2_history_rep__callback_ui(p_parameters);
                _on_pvp2_history_rep__callback_ui = null;
            }
        }

        public void request_pvp2_history(string p_gt_history_id, uint p_count, on_req__callback p_callback)
        {
            _on_pvp2_history_rep__callback_ui = p_callback;

            // p_count is boxed as uint here, which is the type the send function unboxes.
            object[] parameters = new object[] { p_gt_history_id, p_count };
            on_req__callback on_rep_callback = new on_req__callback(on_pvp2_history_req);
            mgr_gui.singleton.send_and_wait_server_response(out _get_response__on_pvp2_history_rep
                                                           , send_and_wait_server_response__pvp2_history__send_packet, parameters
                                                           , send_and_wait_server_response__pvp2_history__check_get_server_response
                                                           , on_rep_callback);
        }
		#endregion

		#endregion
	}
}
