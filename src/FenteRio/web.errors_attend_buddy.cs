/*
 * Handles server errors and transport failures for the web client, and sends and receives the
 * attendance, attribute bead, avatar book and buddy packets. on_packet_error first tells any
 * callback registered for the packet's pid, then picks a reaction from the error code and message
 * text: a popup, a quit request, a relogin, or a purchase consume. Each send method builds a
 * request packet and may start a loading or pause display. Some also store a one-shot callback in
 * a field before calling request. The matching on_*_rep handler writes the reply into _user_info,
 * stops the pause, then calls and clears that callback. While _e_login_result is e_not_process,
 * the buddy select reply leads to the recommended request, and that reply leads to the shop info
 * request; _is_called switches later buddy loads from a full select to a refresh.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using ZENVOVIA;
using schedule;

namespace FenteRio
{
	public partial class web : MonoBehaviour
	{
		// implementation

		public void on_packet_error(packet _packet, st_error _st_error)
		{
			// This is the central handler for errors the server reports on a packet. The callback
			// registered for the pid runs before any message is shown. The error code then selects
			// the UI reaction. In every branch the method ends by stopping the web pause, provided
			// mgr_gui exists.
			Debug.LogError(string.Format("on_packet_error : {0}, {1}, {2}", _packet._pid, _st_error._err, _st_error._msg));

			// The registered callback receives an array of false, the error code and the pid. The
			// popup-only branches below do not call it again.
			if (_dic_on_req__callbak.ContainsKey(_packet._pid))
			{
				on_req__callback _on_req__callbak = _dic_on_req__callbak[_packet._pid];
				if (_on_req__callbak != null)
					_on_req__callbak.Invoke(new System.Object[] { false, _st_error._err, _packet._pid });
			}
			else
			{
				Debug.LogWarning(string.Format("There is no on_req__callback for <{0}>", _packet._pid));
			}

			// The error code is matched exactly. Inside most codes the message text then chooses
			// the reaction, sometimes by an exact switch and sometimes by Contains.
			switch (_st_error._err)
			{
				case "db_io_fail":
					Debug.Log("db_io_fail");
					// In the web test scene, db_io_fail is only logged and no popup is shown.
					if (!web_test_scene.is_web_test())
					{
						show_msg(_st_error._msg);
					}
					break;
				case "system_fail":
					Debug.Log("system_fail");
					// The two quit checks run on their own and are not exclusive. After them,
					// exactly one branch of the chain below runs. For example, a message
					// containing "Please access again after a while." asks to quit and then also
					// reaches the final else, which shows the raw message.
					if (_st_error._msg.Contains("Game Service is not running."))
					{
						string remote_error_string_game_service_not_running = table_string.singleton.get_string_by_key(2011);
						// When the string table has no text for the key, a built-in English text
						// is used instead.
						if (string.IsNullOrEmpty(remote_error_string_game_service_not_running) || 0 >= remote_error_string_game_service_not_running.Length)
							remote_error_string_game_service_not_running = "Service is being check. \nPlease check the Notice.";

						mgr_gui.singleton.request_quit_application(remote_error_string_game_service_not_running);
					}

					if (_st_error._msg.Contains("Please access again after a while."))
						mgr_gui.singleton.request_quit_application("Please access again after a while.");

					if (_st_error._msg.Contains("Please request again after a while."))
					{
						show_msg("Please access again after a while.");
					}
					else if (_st_error._msg.Contains("session has expired"))
					{
						// An expired session shows no popup. The failed packet is handed to
						// send_relogin_req instead.
						singleton.send_relogin_req(_packet);
					}
					else if (_st_error._msg.Contains("not enough"))
					{
						// Only shop buys, shop acts and attached mail receipts get the
						// inventory-full messages. A "not enough" message on any other pid, or one
						// without AVATAR or ITEM, shows nothing at all.
						switch (_packet._pid)
						{
							case "/on_point_shop_buy":
							case "/on_shop_act":
							case "/on_mail_recv_attached":
								{
									if (_st_error._msg.Contains("AVATAR"))
									{
										// The pause is stopped here before the message is shown,
										// and it is stopped once more at the end of the method.
										mgr_gui.singleton.web_pause_stop();
										if (!web_test_scene.is_web_test())
											show_msg(table_coding_string.singleton.get_coding_string(e_coding_string.ERROR_MSG_SHOP_FULL_INVENTORY_AVATAR));
									}
									else if (_st_error._msg.Contains("ITEM"))
									{
										mgr_gui.singleton.web_pause_stop();
										if (!web_test_scene.is_web_test())
											show_msg(table_coding_string.singleton.get_coding_string(e_coding_string.ERROR_MSG_SHOP_FULL_INVENTORY_ITEM));
									}
								}
								break;
						}
					}
					else if (_st_error._msg.Contains("cs foward req fail"))
					{
						// no message
					}
					else if (_st_error._msg.Contains("skill is not related avatar."))
					{
						show_msg(table_string.singleton.get_string_by_key(2014));
					}
					else if (_st_error._msg.Contains("apk update plz"))
					{
						show_msg(table_string.singleton.get_string_by_key(2015));
					}
					else if (_st_error._msg.Contains("reconnect plz"))
					{
						mgr_gui.singleton.request_quit_application("please reconnect");
					}
					else if (_st_error._msg.Contains("goods provided fail"))
					{
						show_msg("Product offer fails");
					}
					else
						show_msg(_st_error._msg);
					break;

				case "lock_unsafe":
					{
						Debug.Log("lock_unsafe");
						// lock_unsafe and e_rollback_fail put the raw code and message straight
						// into the popup text.
						string _msg = string.Format("on_packet_error : {0} : {1}", _st_error._err, _st_error._msg);
						show_msg(_msg);
						break;
					}

				case "e_rollback_fail":
					{
						Debug.Log("e_rollback_fail");
						string _msg = string.Format("on_packet_error : {0} : {1}", _st_error._err, _st_error._msg);
						show_msg(_msg);
						break;
					}

				case "session blocked":
					// For a blocked session, the server message is appended as the block type
					// after the localized text, and the app is asked to quit.
					mgr_gui.singleton.request_quit_application(string.Format("{0}\n [block_type : {1}]", table_string.singleton.get_string_by_key(2016), _st_error._msg));
					break;

				case "player_info modified by gm":
					mgr_gui.singleton.request_quit_application(table_string.singleton.get_string_by_key(2017));
					break;

				case "reconnect_fail":
					// Both reconnect failures quit. The server message is placed after a localized
					// prefix. The lst_tkn case uses a different prefix and adds no suffix.
					if (_st_error._msg.Contains("lst_tkn is different"))
						mgr_gui.singleton.request_quit_application(table_string.singleton.get_string_by_key(2018) + _st_error._msg);
					else
						mgr_gui.singleton.request_quit_application(table_string.singleton.get_string_by_key(2019) + _st_error._msg + table_string.singleton.get_string_by_key(2020));
					break;

				case "not_enough":
					{
						// For not_enough, the message names the resource that ran short. Known
						// names map to fixed string keys. "player level" shares key 2045 with the
						// player level message in skill_lv_up.
						switch (_st_error._msg)
						{
							case "vip_exchange_count":
								show_msg(table_string.singleton.get_string_by_key(2021));
								break;
							case "vip_charge_count":
								show_msg(table_string.singleton.get_string_by_key(2022));
								break;
							case "GOLD":
								show_msg(table_string.singleton.get_string_by_key(2023));
								break;
							case "CASH":
								show_msg(table_string.singleton.get_string_by_key(2024));
								break;
							case "STAMINA":
								show_msg(table_string.singleton.get_string_by_key(2025));
								break;
							case "ENERGY":
								show_msg(table_string.singleton.get_string_by_key(2026));
								break;
							case "HONOR":
								show_msg(table_string.singleton.get_string_by_key(2027));
								break;
							case "ITC":
								show_msg(table_string.singleton.get_string_by_key(2028));
								break;
							case "PTC":
								show_msg(table_string.singleton.get_string_by_key(2029));
								break;
							case "FITC":
								show_msg(table_string.singleton.get_string_by_key(2030));
								break;
							case "event_try_count":
								show_msg(table_string.singleton.get_string_by_key(2031));
								break;
							case "SP":
								show_msg(table_string.singleton.get_string_by_key(2032));
								break;
							case "crusader_count":
								show_msg("crusader : not enough refresh count");     // refresh_count_is_0
								break;
							case "player level":
								show_msg(table_string.singleton.get_string_by_key(2045));
								break;
							default:
							{
								// Any other name is split on spaces and colons, dropping empty
								// parts. For example, "consume_item:5" or "consume_item : 5" both
								// give the tokens "consume_item" and "5". Consume item type 5 is
								// then looked up, and its localized name fills the format string
								// of key 2109. If no info is found for the type, nothing is shown.
								string msg = _st_error._msg;
								string[] tokens = msg.Split(new char[] { ' ', ':' }, StringSplitOptions.RemoveEmptyEntries);
								if (tokens[0] == "consume_item")
								{
									int type = int.Parse(tokens[1]);
									info_consume_item _info = table_consume_item.singleton.get_info_consume_item(type);

									if (_info != null)
									{
										string _itemName = table_string.singleton.get_string_by_key(_info.info_name_id);
										string _notEnoughString = string.Format(table_string.singleton.get_string_by_key(2109), _itemName);

										show_msg(_notEnoughString);
									}
								}
								else
								{
									// A name that is not a consume item goes into the same format
									// string unchanged.
									string _notEnoughString = string.Format(table_string.singleton.get_string_by_key(2109), _st_error._msg);
									show_msg(_notEnoughString);
								}
							}
								break;
						}
						break;
					}

				case "content_cooling":
					{
						// content_cooling messages are split on '|' and only the first field is
						// examined. For example, "event|..." shows the event cooldown text. Any
						// other first field shows nothing.
						string[] tokens = _st_error._msg.Split(new Char[] { '|' });

						switch (tokens[0])
						{
							case "event":
								show_msg(table_string.singleton.get_string_by_key(2034));           // Event can't be applied while cool down
								break;
						}
						break;
					}
				case "enchant":
					{
						// enchant, evolution, crusader, vip_sp_charge, skill_lv_up and
						// item_enchant all follow one pattern. A known message maps to a string
						// key or a coding string, and anything else is shown raw.
						switch (_st_error._msg)
						{
							case "already max enchant level":
								show_msg(table_string.singleton.get_string_by_key(2035));     // It is already "Max Level".
								break;
							case "not enough consume_item":
								show_msg(table_string.singleton.get_string_by_key(2036));   // consume_item 类不够
								break;
							default:
								show_msg(_st_error._msg);
								break;
						}
						break;
					}
				case "evolution":
					{
						switch (_st_error._msg)
						{
							case "deny state":
								show_msg(table_string.singleton.get_string_by_key(2037));     // Deny to evolution lock state avatar.
								break;
							case "not enough soul":
								show_msg(table_string.singleton.get_string_by_key(2038));     // not enough soul
								break;
							case "not enough enchant step":
								show_msg(table_string.singleton.get_string_by_key(2039)); // not enough enchant step
								break;
							default:
								show_msg(_st_error._msg);
								break;
						}
						break;
					}

				case "crusader":
					{
						switch (_st_error._msg)
						{
							case "deny player_level limit":
								show_msg(table_string.singleton.get_string_by_key(2040));     // you are low-level
								break;
							case "stage_is_not_cleared":
								show_msg(table_string.singleton.get_string_by_key(2041));     // stage is not cleared for letting crusader
								break;
							default:
								show_msg(_st_error._msg);
								break;
						}
						break;
					}

				case "pass_ticket":
					// Inventory-full messages for pass tickets are detected by substring. The
					// combined AVATAR and ITEM test comes first so the combined text wins over
					// either single one. A message with neither word shows nothing.
					if (_st_error._msg.Contains("not_enough_inven"))
					{
						if (_st_error._msg.Contains("AVATAR") && _st_error._msg.Contains("ITEM"))
							show_msg("Not enough AVATAR & ITEM inventory slot");
						else if (_st_error._msg.Contains("AVATAR"))
							show_msg("Not enough AVATAR inventory slot");
						else if (_st_error._msg.Contains("ITEM"))
							show_msg("Not enough ITEM inventory slot");
					}
					else
					{
						switch (_st_error._msg)
						{
							case "not found cmpl quest idxs":
								show_msg(table_string.singleton.get_string_by_key(2042));     // Failed to consume event pass ticket.
								break;
							case "not found e_succeed_high cmpl quest idxs":
								show_msg(table_string.singleton.get_string_by_key(2043));     // Failed to consume event pass ticket.
								break;
							default:
								show_msg(_st_error._msg);
								break;

						}
					}
					break;

				case "vip_sp_charge":
					{
						switch (_st_error._msg)
						{
							case "sp is not zero":
								show_msg(table_string.singleton.get_string_by_key(2044));     // current vip_skill_point is not zero
								break;
							default:
								show_msg(_st_error._msg);
								break;
						}
						break;
					}

				case "skill_lv_up":
					{
						switch (_st_error._msg)
						{
							case "not enough player_level":
								show_msg(table_string.singleton.get_string_by_key(2045));
								break;
							default:
								show_msg(_st_error._msg);
								break;
						}
						break;
					}
				case "recommend_package":
					switch (_st_error._msg)
					{
						// recommend_package reacts only to this exact message, by calling
						// mgr_charge Consume and then showing the message. Any other message for
						// this code shows nothing.
						case "Already Purchased or Locked":
							mgr_charge.singleton.Consume();
							show_msg(table_string.singleton.get_string_by_key(2050));
							break;
					}
					break;

				case "inapp_verify":
					{
						// web_result.web_error._result._msg : inapp_verify:verify(receipt) is Fail

						if (_st_error._msg.Contains("shop_info.info_iap_id != "))
						{
							// An IAP id mismatch is tested by substring before the exact-match
							// switch. It calls Consume and shows its message, and the break leaves
							// the whole case, so the switch below never runs for it.
							mgr_charge.singleton.Consume();
							show_msg(table_string.singleton.get_string_by_key(2047));
							break;
						}

						switch (_st_error._msg)
						{
							// receipt is not valid.
							case "validate(receipt) is Fail":
								show_msg(table_string.singleton.get_string_by_key(2046));
								break;
							// a duplicate receipt was used.
							case "The duplicate receipt.":
								show_msg(table_string.singleton.get_string_by_key(2048));
								break;
							// verification fails
							case "verify(receipt) is Fail":
								show_msg(table_string.singleton.get_string_by_key(2049));
								break;
							// provisioning product of already purchased.
							case "product already provided.":
								// As with the id mismatch, an already provided product calls
								// Consume before the message is shown.
								mgr_charge.singleton.Consume();
								show_msg(table_string.singleton.get_string_by_key(2050));
								break;
							// this receipt can't verify now.
							case "this receipt is being processd or time locking":
								show_msg(table_string.singleton.get_string_by_key(2051));
								break;
							default:
								show_msg(string.Format("inapp_verify : {0}", _st_error._msg));
								break;
						}

						break;
					}
				case "item_enchant":
					{
						switch (_st_error._msg)
						{
							case "item_enchant_cool_down":
								{
									show_msg(get_coding_string.common.msg_enchanting_prev_item());
								}
								break;
							case "already max enchant level":
								show_msg(table_string.singleton.get_string_by_key(2035));     // It is already "Max Level".
								break;
							case "not weapon set":
								{
									show_msg(get_coding_string.common.msg_only_exclusive_weapon_cant_enchant());
								}
								break;
							default:
								show_msg(_st_error._msg);
								break;
						}
						break;
					}
				default:
					{
						// An unknown error code is both logged and shown, with the code and the
						// message raw.
						string _msg = string.Format("on_packet_error : {0} : {1}", _st_error._err, _st_error._msg);
						Debug.Log(_msg);
						show_msg(_msg);
						break;
					}
			}

			// This call is guarded by a null check on mgr_gui.singleton, while the calls inside
			// the switch use it directly.
			if (null != mgr_gui.singleton)
				mgr_gui.singleton.web_pause_stop();
		}

		/// <summary>
		/// Shows a normal OK popup when mgr_gui exists. The text is always logged as an error, so
		/// it still reaches the log when there is no UI.
		/// </summary>
		private void show_msg(string _msg)
		{
			if (null != mgr_gui.singleton)
				mgr_gui.singleton.show_msg(e_ui_msg_type._e_normal, _msg, e_ui_msg._e_ok);

			Debug.LogError(_msg);
		}

		public void on_server_status(service_info _service_info)
		{
			// Passes the server status update on to mgr_gui.apply_receive_server_status.
			mgr_gui.singleton.apply_receive_server_status();
		}
		public void on_service_status(service_info _service_info)
		{
            Debug.Log(string.Format("게임 서비스 상태 : [{0}]", _service_info._status));

            if (_service_info._st_check != null)
                Debug.Log(_service_info._st_check._msg);

            // 번들버전 체크
            service_info.st_patch _st_patch = service_info.singleton.get_st_patch(mgr_charge.singleton._e_market);
            // The patch info is chosen by the market held in mgr_charge. The local bundle version
            // is compared with its minimum as plain strings using CompareTo. A lower version is
            // only logged and does not stop the rest of the method.
            if (null != _st_patch)
                {
				string bundle_version = _player_setting_identification.current.version;
				if (bundle_version.CompareTo((string)_st_patch._min) < 0)
                {
                    // 번들 버전은 별도 표시가 없으므로, 로그만 출력.
                    Debug.LogError(string.Format("서비스가능 bundle_vesion 이 아닙니다. (local[{0}] < web[{1}])", bundle_version, _st_patch._min));
                }
			}

			if (!web_test_scene.is_web_test())
			{
				// 서비스상태 받았으므로, 멀티 다운 유무 체크 진입은 이 부분으로 한다.
				mgr_gui.singleton.finish_get_service_status_from_server();
			}

			#region DB Basis Function
			// Every service status reply builds a fresh db_basis_info that replaces the previous
			// one. The string checker is loaded first, then load is called on each basis table in
			// turn.
			__db_basis_info = new db_basis_info();
			__db_basis_info.load_string_checker();
			__db_basis_info._shop_basis_info.load();
			__db_basis_info._point_shop_basis_info.load();
			__db_basis_info._event_basis_info.load();
			__db_basis_info._attend_reward_basis_info.load();
			__db_basis_info._hidden_dungeon_season_reward_basis_info.load();
			#endregion
		}
        
		public void on_ui_game_coin_time(game_coin _game_coin, TimeSpan _time)
		{
		}

		private void on_web_error(string _pid, string _error)
		{
			// Handles transport failures, keyed by the packet's pid. Lobby refresh failures return
			// before anything is logged or shown. Every other pid hides the processing popup and
			// shows a quit-type popup whose OK button runs one of the public callbacks below.
			switch (_pid)
			{
				case "/on_lobby_refresh":
					// 비정상 코드는 0Byte 패킷을 보내주는 코드인데 로비 갱신에서 자꾸 에러가 발생하여 튕김이 심함
					return;

				default:
					Debug.Log("WWW ERROR: " + _error);

					mgr_gui.singleton.hide_type_msg(e_ui_msg_type._e_processing);

					// The OK handler is named by a string and passed with singleton.gameObject, so
					// the public methods below must keep these exact names. If login has not
					// finished yet, login is marked failed first and OK quits the app. Otherwise
					// OK asks for the saved packet to be resent.
					string func = "network_error_ok_callback";
					if (_e_login_result == e_login_result.e_not_process)
					{
						on_login_result(e_login_result.e_fail);
						func = "network_error_ok_and_quit_callback";
					}

					mgr_gui.singleton.show_msg(e_ui_msg_type._e_quite, table_string.singleton.get_string_by_key(2108), e_ui_msg._e_ok, singleton.gameObject, func);
					break;
			}
		}

		public void network_error_ok_and_quit_callback()
		{
			Debug.Log("network_error_ok_and_quit_callback Call !!!");
			// Reached from the network error popup shown while login was still in progress, and
			// closes the application.
			Application.Quit();
		}

		public void network_error_ok_callback()
		{
			Debug.Log("network_error_ok_callback Call !!!");

			// Reached from the network error popup after login. It asks mgr_blackboard to resend
			// its saved packet when mgr_blackboard exists.
			if (null != mgr_blackboard.singleton)
				mgr_blackboard.singleton.request_resend_save_packet();
		}

		// 인터넷 에러 처리방식이 복구에서. 에러표시 확인 버튼으로 변경 되었으므로, 더이상 필요가 없음.
		public void net_err_msg_box_request_retry_callback()
		{
		}

		public void net_err_msg_box_cancel_callback()
		{
		}

		private void on_web_pause(string pid, bool _b_pause)
		{
		}

		private void on_web_pause_time_out(string _pid)
		{
			// Passed to web_pause_start by the buddy refresh request. When the 10-second pause
			// runs out, only a log entry is written.
			Debug.LogError("web_pause timeout : " + _pid);
		}

		// attend
		public void send_attend_req(uint _year, uint _month, uint _day, bool _get_vip_bonus_reward = false)
		{
			// The date fields and the VIP bonus flag are copied into the request.
			packet_attend.request _req = new packet_attend.request();
			_req._year = _year;
			_req._month = _month;
			_req._day = _day;
			_req._get_vip_bonus_reward = _get_vip_bonus_reward;
			packet_attend _packet = new packet_attend();

			_packet = new packet_attend();
			_packet._request = _req;
			// The 4-second loading display starts before the request is sent. on_attend_rep stops
			// it through web_pause_stop.
			mgr_gui.singleton.request_req_loading(4 /* wait_seconds */);
			request(_packet);
		}
		/// <summary>
		/// The player update carries the new attendance record; the day's contents land in
		/// user_info, then their avatar containers and inventory items are made.
		/// </summary>
		private void on_attend_rep(packet_attend.response _resp)
		{
			mgr_gui.singleton.web_pause_stop();

			if (null != _resp._st_player_update)
			{
				_user_info._st_player.set_st_player_update(_resp._st_player_update, _user_info._game_coin_mng, m_event_scheduler);
			}
			_user_info.sync_st_content_create_list(_resp._st_content_create_list);
			create_st_content_create_list(_resp._st_content_create_list);
		}

		// attend info select
		public void send_attend_info_select_req(uint _group_num)
		{
			packet_attend_info_select.request _req
				= new packet_attend_info_select.request();
			// Sends only the group number. No loading display is started and no callback is kept.
			_req._group_num = _group_num;
			packet_attend_info_select _packet = new packet_attend_info_select();
			_packet._request = _req;
			request(_packet);
		}
		public void on_attend_info_select_rep(packet_attend_info_select.response _resp)
		{
			Debug.Log("on_attend_info_select_rep");

			// The attendance table is kept as the login keeps it.
			if (null != _resp && string.Empty != _resp._basis_info_json_str)
			{
				// The reply JSON is saved first and load is called straight after, so the
				// attendance basis info in memory matches what was saved.
				_db_basis_info._attend_reward_basis_info.save(_resp._basis_info_json_str);
				_db_basis_info._attend_reward_basis_info.load();
			}
		}

		// attr bead use
		public void send_attr_bead_use_req(uint _bead_id, on_req__callback p_callback = null)
		{
			packet_attr_bead_use.request _req
				= new packet_attr_bead_use.request();
			_req._bead_id = _bead_id;
			packet_attr_bead_use _packet = new packet_attr_bead_use();
			_packet._request = _req;
			// The out parameter writes p_callback into _on_attr_bead__callback. A second request
			// sent before the first reply therefore replaces the first request's callback.
			register_on_rep_callback_with_packet(_packet, out _on_attr_bead__callback, p_callback);
			request(_packet);
		}

		private void on_attr_bead_use_rep(packet_attr_bead_use.response _resp)
		{
			Debug.Log("on_load_avatar_book_rep");

			if (null != _resp)
			{
				// player 를 먼저 sync 해야, 이후 getter 를 통한 attr_bead instance를 생성 요청할 때 사라지는 기존 instance 들이 잘못 UI 에서 참조하지 않는다.
				_user_info._st_player.set_st_player_update(_resp._st_player_update, _user_info._game_coin_mng, m_event_scheduler);
				_user_info.sync_st_content_create_list(_resp._st_content_create_list);
				// Consume item counts are updated after the contents, as part of the same reply.
				_user_info.update_st_consume_item_list(_resp._update_st_consume_item_list);
			}

			// On success the callback receives null, unlike the array starting with false that
			// on_packet_error passes.
			if (null != _on_attr_bead__callback)
			{
				_on_attr_bead__callback(null);
				_on_attr_bead__callback = null;
			}
		}

		// load avatar book
		public void send_load_avatar_book_req()
		{
			packet_load_avatar_book _packet = new packet_load_avatar_book();
			request(_packet);
		}
		private void on_load_avatar_book_rep(packet_load_avatar_book.response _resp)
		{
			Debug.Log("on_load_avatar_book_rep");

			// Each index in the reply is recorded in the avatar book. A null or empty list changes
			// nothing.
			if (null != _resp._avatar_index_list && 0 < _resp._avatar_index_list.Count)
			{
				foreach (uint _avatar_index in _resp._avatar_index_list)
				{
					_user_info.update_avatar_book(_avatar_index);
				}
			}
		}

		// buddy accept
		public void send_buddy_accept_req(List<string> _aid_list)
		{
			if (null == _aid_list || _aid_list.Count <= 0)
			{
				Debug.Log("Argument is null or empty !!!!");
				return;
			}

			// The loop walks over a copy because entries are removed from _aid_list inside it, and
			// removing from the list being enumerated would throw. The caller's list is changed in
			// place.
			foreach (string _aid in new List<string>(_aid_list))
			{
				// 자기 자신을 친구 수락 요청 중일 경우
				if (_user_info._aid == _aid)
				{
					_aid_list.Remove(_aid);
					continue;
				}

				// 이미 친구인 경우에 대한 등록 요청 방지
				st_buddy _st_buddy = _user_info._st_buddy_infos.get_st_buddy(_aid);

				// Only in-game buddies are dropped. Entries of other relation types stay in the
				// list and are sent.
				if (null != _st_buddy)
				{
					if (st_buddy.e_type.e_ingame == _st_buddy._e_type)
					{
						Debug.Log(string.Format("{0} 유저는 이미 친구이므로 친구로 수락 할 수 없습니다. _aid_list 에서 제거 합니다.", _aid));

						_aid_list.Remove(_aid);
						continue;
					}
				}
			}

			if (_aid_list.Count <= 0)
			{
				Debug.Log(string.Format("_aid_list.Count <= 0 return"));
				return;		// 아무것도 들어가 있지 않다면 안보낸다.
			}

			packet_buddy_accept.request _req
				= new packet_buddy_accept.request();
			_req._aid_list = _aid_list;
			packet_buddy_accept _packet = new packet_buddy_accept();
			_packet._request = _req;
			request(_packet);
		}

		private void on_buddy_accept_rep(packet_buddy_accept.response _resp)
		{
			Debug.Log("on_buddy_accept_rep");

			// Only an accepted reply adds the new buddies.
			bool _b_continue = false;

			// Only ingame_cnt_limit blocks the local update, showing the full friend list message.
			// Any other msg value, empty included, lets the added buddies be applied.
			switch (_resp._msg)
			{
				case "ingame_cnt_limit":
					mgr_gui.singleton.show_msg(e_ui_msg_type._e_normal,
						get_coding_string.common.msg_full_friend_list(),
						e_ui_msg._e_ok,
						null,
						null);
					break;
				default:
					_b_continue = true;
					break;
			}

			// The accepted users leave their waiting entries and come back as in-game buddies.
			if (_b_continue && null != _resp._added_st_buddy_list)
			{
				// ConvertAll takes just the aids so that the old entries are deleted before the
				// new buddy entries are inserted.
				_user_info._st_buddy_infos.delete_st_buddy_list(_resp._added_st_buddy_list.ConvertAll(delegate (st_buddy _st_buddy) { return _st_buddy._aid; }));
				_user_info._st_buddy_infos.insert_st_buddy_info(_resp._added_st_buddy_list);
			}
		}

		// buddy delete
		public void send_buddy_delete_req(List<string> _aid_list)
		{
			// The list is sent as given, without the self and existing-buddy filtering that accept
			// and invite apply.
			if (null == _aid_list || _aid_list.Count <= 0)
			{
				Debug.Log("Argument is null or empty !!!!");
				return;
			}

			packet_buddy_delete.request _req
				= new packet_buddy_delete.request();
			_req._aid_list = _aid_list;
			packet_buddy_delete _packet = new packet_buddy_delete();
			_packet._request = _req;
			mgr_gui.singleton.request_req_loading(4 /* wait_seconds */);
			request(_packet);
		}

		private void on_buddy_delete_rep(packet_buddy_delete.response _resp)
		{
			Debug.Log("on_buddy_delete_rep");
			mgr_gui.singleton.web_pause_stop();
			// Local removal uses the deleted list from the server rather than the one that was
			// requested, so only the deletions the server confirmed leave _user_info.
			_user_info._st_buddy_infos.delete_st_buddy_list(_resp._deleted_aid_list);
		}

		// buddy find
		public void send_buddy_find_req(string _name)
		{
			// 보내기전에 필터링
			string str_message = string.Empty;

			st_buddy _st_buddy = null;

			// The name is checked against local buddies first. A match of any type shows a popup
			// and returns without sending anything.
			_st_buddy = _user_info._st_buddy_infos.get_st_buddy_name(_name);

			if (null != _st_buddy)
			{
				switch (_st_buddy._e_type)
				{
					case st_buddy.e_type.e_ingame:
						str_message = table_coding_string.singleton.get_coding_string(e_coding_string.ERROR_MSG_SNS_FRIENDS);
						break;
					case st_buddy.e_type.e_sns:
						str_message = table_coding_string.singleton.get_coding_string(e_coding_string.ERROR_MSG_INGAME_FRIENDS);
						break;
					case st_buddy.e_type.e_accept_wait:
						str_message = table_coding_string.singleton.get_coding_string(e_coding_string.ERROR_MSG_RECEIVE_FRIENDS);
						break;
					case st_buddy.e_type.e_invite:
						str_message = table_coding_string.singleton.get_coding_string(e_coding_string.ERROR_MSG_REQUEST_FRIENDS);
						break;
					default:
						break;
				}
				mgr_gui.singleton.show_msg(e_ui_msg_type._e_normal, str_message, e_ui_msg._e_ok);

				return;
			}

			packet_buddy_find.request _req
				= new packet_buddy_find.request();
			_req._name = _name;
			packet_buddy_find _packet = new packet_buddy_find();
			_packet._request = _req;
			request(_packet);
		}

		public void on_buddy_find_rep(packet_buddy_find.response _resp)
		{
			// The user found is offered in the recommended list, from which buddies are invited.
			if (null != _resp._find_st_buddy && string.Empty != _resp._find_st_buddy._aid)
			{
				// Only the aid, name, delegate avatar and last access time of the found buddy are
				// copied into the one-element recommended list.
				st_buddy_recommend _st_buddy_recommend = new st_buddy_recommend();
				_st_buddy_recommend._aid = _resp._find_st_buddy._aid;
				_st_buddy_recommend._name = _resp._find_st_buddy._name;
				_st_buddy_recommend._st_delegate_avatar = _resp._find_st_buddy._st_delegate_avatar;
				_st_buddy_recommend._last_access_time = _resp._find_st_buddy._last_access_time;
				_user_info._st_buddy_infos.set_st_buddy_recommend_list(new List<st_buddy_recommend> { _st_buddy_recommend });
			}
		}

		// buddy honor gift
		public void send_buddy_honor_gift_req(string _aid)
		{
			if (string.IsNullOrEmpty(_aid))
			{
				Debug.Log("Argument is null or empty !!!!");
				return;
			}

			packet_buddy_honor_gift.request _req
				= new packet_buddy_honor_gift.request();
			_req._recv_aid = _aid;
			packet_buddy_honor_gift _packet = new packet_buddy_honor_gift();
			_packet._request = _req;
			request(_packet);
		}
		private void on_buddy_honor_gift_rep(packet_buddy_honor_gift.response _resp)
		{
			Debug.Log("on_buddy_honor_gift_rep");

			// The gift is recorded against the recipient aid taken from the reply.
			_user_info._st_buddy_infos.insert_honor_gift_record(_resp._recv_aid);
		}

		// buddy invite
		public void send_buddy_invite_req(List<string> _aid_list)
		{
			if (null == _aid_list || _aid_list.Count <= 0)
			{
				Debug.Log(string.Format("_aid_list.Count <= 0 return"));
				return;		// 아무것도 들어가 있지 않다면 안보낸다.
			}

			List<string> _delete_from_recommend_list = new List<string>();
			// The loop again walks over a copy. Any aid that already has a buddy entry of any type
			// is removed from the send list and collected, so it can also be dropped from the
			// recommended list.
			foreach (string _aid in new List<string>(_aid_list))
			{
				// 자기 자신을 지움
				if (_user_info._aid == _aid)
				{
					_aid_list.Remove(_aid);
					continue;
				}

				st_buddy _st_buddy = _user_info._st_buddy_infos.get_st_buddy(_aid);

				if (null != _st_buddy)
				{
					_aid_list.Remove(_aid);

					// 리스트 삭제용 리스트
					_delete_from_recommend_list.Add(_aid);
				}
			}

			// 추천목록에서 리스트 제거
			if (0 < _delete_from_recommend_list.Count)
			{
				// Recommended entries are dropped even when nothing is left to send.
				_user_info._st_buddy_infos.delete_st_buddy_recommend_list(_delete_from_recommend_list);
			}

			// 빈 리스트인 경우 패킷 전송종료
			if (_aid_list.Count <= 0)
			{
				return;
			}

			packet_buddy_invite.request _req
				= new packet_buddy_invite.request();
			_req._aid_list = _aid_list;
			packet_buddy_invite _packet = new packet_buddy_invite();
			_packet._request = _req;
			// The loading display starts only when at least one aid remains to be sent.
			mgr_gui.singleton.request_req_loading(4 /* wait_seconds */);
			request(_packet);
		}
		private void on_buddy_invite_rep(packet_buddy_invite.response _resp)
		{
			mgr_gui.singleton.web_pause_stop();

			bool _b_continue = false;

			// Only the limit and has_relation cases show a message. No local buddy list changes
			// here, whatever msg holds.
			switch (_resp._msg)
			{
				case "invite_cnt_limit":
					mgr_gui.singleton.show_msg(e_ui_msg_type._e_normal,
						get_coding_string.common.msg_exceed_friend_request_limit(),                                     // msg exceed friend request
						e_ui_msg._e_ok,
						null,
						null);
					break;

				case "dest_user_accpet_wait_cnt_limit":
					// msg_friends_request_user_is_full
					mgr_gui.singleton.show_msg(e_ui_msg_type._e_normal,
						get_coding_string.common.msg_friend_reqeust_list_of_requestee_is_full(),                        // msg exceed accept_wait user's request
						e_ui_msg._e_ok,
						null,
						null);
					break;
				case "has_relation":
					string _str_message = table_coding_string.singleton.get_coding_string(e_coding_string.ERROR_MSG_REQUEST_FRIENDS);

					mgr_gui.singleton.show_msg(e_ui_msg_type._e_normal,
											   _str_message,
											   e_ui_msg._e_ok);
					_b_continue = true;
					break;
				default:
					_b_continue = true;
					break;
			}
		}

		// buddy reject
		public void send_buddy_reject_req(List<string> _aid_list)
		{
			if (null == _aid_list || _aid_list.Count <= 0)
			{
				Debug.Log("Argument is null or empty !!!!");
				return;
			}

			packet_buddy_reject.request _req
				= new packet_buddy_reject.request();
			// Like delete, the list is sent without local filtering. The 4-second loading display
			// is stopped by on_buddy_reject_rep.
			_req._aid_list = _aid_list;
			packet_buddy_reject _packet = new packet_buddy_reject();
			_packet._request = _req;
			mgr_gui.singleton.request_req_loading(4 /* wait_seconds */);
			request(_packet);
		}

		private void on_buddy_reject_rep(packet_buddy_reject.response _resp)
		{
			Debug.Log("on_buddy_reject_rep");
			mgr_gui.singleton.web_pause_stop();
			// Local removal uses the rejected list from the server.
			_user_info._st_buddy_infos.delete_st_buddy_list(_resp._rejected_aid_list);
		}

		// buddy select
		private void send_buddy_select_req(bool _b_get_hidden_dungeon_score = false, on_req__callback p_callback = null)
		{
			packet_buddy_select.request _req
				= new packet_buddy_select.request();

			// The locally held version is sent. The reply's version replaces it only when it is
			// positive.
			_req._version = _user_info._st_buddy_infos._version;
			_req._b_get_hidden_dungeon_score = _b_get_hidden_dungeon_score;

			packet_buddy_select _packet = new packet_buddy_select();
			_packet._request = _req;

			register_on_rep_callback_with_packet(_packet, out _on_buddy_select_callback, p_callback);

			request(_packet);
		}

		private void on_buddy_select_rep(packet_buddy_select.response _resp)
		{
			Debug.Log("on_buddy_select_rep");

			// Buddy info is cleared before the reply is checked, so a null reply leaves the buddy
			// list empty.
			_user_info._st_buddy_infos.clear();

			if (null != _resp)
			{
				if (0 < _resp._version)
				{
					_user_info._st_buddy_infos._version = _resp._version;
				}

				if (null != _resp._st_buddy_list && 0 < _resp._st_buddy_list.Count)
				{
					_user_info._st_buddy_infos.insert_st_buddy_info(_resp._st_buddy_list);
				}

				if (null != _resp._st_buddy_summon_rec_list && 0 < _resp._st_buddy_summon_rec_list.Count)
				{
					// The summon and honor gift record lists are replaced with the reply's lists
					// only when those are non-empty. Otherwise they stay as clear left them.
					_user_info._st_buddy_infos._st_buddy_summon_record_list = _resp._st_buddy_summon_rec_list;
				}

				if (null != _resp._st_buddy_honor_gift_rec_list && 0 < _resp._st_buddy_honor_gift_rec_list.Count)
				{
					_user_info._st_buddy_infos._st_buddy_honor_gift_record_list = _resp._st_buddy_honor_gift_rec_list;
				}
			}

			// During login the select reply leads straight to the recommended request, and that
			// reply in turn leads to shop info.
			if (e_login_result.e_not_process == _e_login_result)
			{
				send_buddy_select_recommended_req();
			}

			if (null != mgr_gui.singleton)
				mgr_gui.singleton.web_pause_stop();

			if (null != _on_buddy_select_callback)
			{
				_on_buddy_select_callback(null);
				_on_buddy_select_callback = null;
			}

			// Marks the first full select as done. From then on request_buddy_select uses the
			// refresh path.
			_is_called = true;
		}


		/// <summary>
		/// The first call does a full select, which ignores p_b_get_hidden_dungeon_req_cnt. Later
		/// calls refresh and pass both flags on.
		/// </summary>
		public void request_buddy_select(bool p_b_get_hidden_dungeon_score, bool p_b_get_hidden_dungeon_req_cnt, on_req__callback p_callback)
		{
			// 로비 진입시 1회 호출되는 친구 정보는 요청
			if (!_is_called)
				send_buddy_select_req(p_b_get_hidden_dungeon_score, p_callback);
			else
				send_buddy_select_refresh_req(p_callback, p_b_get_hidden_dungeon_score, p_b_get_hidden_dungeon_req_cnt);
		}

		// buddy select recommended
		public void send_buddy_select_recommended_req()
		{
			packet_buddy_select_recommended _packet
				= new packet_buddy_select_recommended();
			request(_packet);
		}
		private void on_buddy_select_recommended_rep(packet_buddy_select_recommended.response _resp)
		{
			// The recommended list is set only from a non-empty reply, so an empty reply keeps the
			// previous list.
			if (null != _resp && null != _resp._st_buddy_recommend_list && 0 < _resp._st_buddy_recommend_list.Count)
			{
				_user_info._st_buddy_infos.set_st_buddy_recommend_list(_resp._st_buddy_recommend_list);
			}

			// 친구 로드후 이어서 상점 서버 정보 획득 
			// 다음 진행은 상점 정보 획득이
			if (e_login_result.e_not_process == _e_login_result)
			{
				send_shop_info_select_req();
			}
		}

		public void send_buddy_select_refresh_req(on_req__callback p_callback, bool _b_get_hidden_dungeon_score = false, bool _b_get_hidden_dungeon_req_cnt = false)
		{
			packet_buddy_select_refresh.request _req
				= new packet_buddy_select_refresh.request();

			_req._version = _user_info._st_buddy_infos._version;
			_req._b_get_hidden_dungeon_score = _b_get_hidden_dungeon_score;
			_req._b_get_hidden_dungeon_req_cnt = _b_get_hidden_dungeon_req_cnt;

			packet_buddy_select_refresh _packet = new packet_buddy_select_refresh();
			_packet._request = _req;
			// A 10-second web pause starts with on_web_pause_time_out as its timeout handler. The
			// reply handler, or the full select it leads to, stops the pause.
			mgr_gui.singleton.web_pause_start(_packet._pid, 10.0f, on_web_pause_time_out);

			register_on_rep_callback_with_packet(_packet, out _on_buddy_select_refresh_callback, p_callback);

			request(_packet);
		}
		private void on_buddy_select_refresh_rep(packet_buddy_select_refresh _res_packet)
		{
			// 친구 목록 정보에 변화가 생길경우 : b_updated_buddy_infos : true
			// b_updated_buddy_infos : false 일경우 버전 정보는 유저가 가지고 있는 정보로 갱신된 정보임. 업데이트 필요없음.

			Debug.Log("on_buddy_select_refresh_rep");

			packet_buddy_select_refresh.response _resp = _res_packet._response;
			if (null != _resp)
			{
				// 친구목록 정보가 변화가 생길경우
				if (_resp._b_updated_buddy_infos)
				{
					// packet cool time 상쇄
					m_web_packet_tran.set_cool(_res_packet._pid);

					// When the server reports changes, a full select is sent in place of applying
					// the refresh list. The refresh callback is handed to that select, whose reply
					// stops the pause and calls it.
					on_req__callback _refresh_callback = _on_buddy_select_refresh_callback;
					_on_buddy_select_refresh_callback = null;
					// Only the score flag is carried into the full select. The req-cnt flag of the
					// refresh request is not sent again.
					send_buddy_select_req(_res_packet._request._b_get_hidden_dungeon_score, _refresh_callback);
					return;
				}

				// When the server reports no changes, the entries in the refresh list are applied
				// with set_update_info.
				if (null != _resp._st_buddy_refresh_list && 0 < _resp._st_buddy_refresh_list.Count)
				{
					_user_info._st_buddy_infos.set_update_info(_resp._st_buddy_refresh_list);
				}
			}

			// Reached only when no full select was sent. On that path the pause and the callback
			// are handled here.
			mgr_gui.singleton.web_pause_stop();

			if (null != _on_buddy_select_refresh_callback)
			{
				_on_buddy_select_refresh_callback(null);
				_on_buddy_select_refresh_callback = null;
			}
		}


		public void request_buddy_select_refresh(bool p_b_get_hidden_dungeon_score, bool _b_get_hidden_dungeon_req_cnt, on_req__callback p_callback)
		{
			// Always sends a refresh, whatever the value of _is_called.
			send_buddy_select_refresh_req(p_callback, p_b_get_hidden_dungeon_score, _b_get_hidden_dungeon_req_cnt);
		}

		// buddy summon
		public void send_buddy_summon_req(string _summon_player_id, on_req__callback p_callback = null)
		{
			// A null or empty aid only logs, and the callback is not registered.
			if (string.IsNullOrEmpty(_summon_player_id))
			{
				Debug.Log("Argument is null or empty !!!!");
				return;
			}

			packet_buddy_summon.request _req
				= new packet_buddy_summon.request();
			_req._summon_aid = _summon_player_id;
			packet_buddy_summon _packet = new packet_buddy_summon();
			_packet._request = _req;

			register_on_rep_callback_with_packet(_packet, out _on_buddy_summon_rep__callback, p_callback);

			request(_packet);
		}

		private void on_buddy_summon_rep(packet_buddy_summon.response _resp)
		{
			// A null reply only logs. The stored callback stays set and is not called.
			if (null == _resp)
			{
				Debug.Log("on_buddy_summon_rep : null");
				return;
			}

			_user_info._st_buddy_infos.insert_summon_record(_resp._summon_aid);

			// The player update is applied only when both the local player and the update exist.
			if (null != _user_info._st_player && null != _resp._st_player_update)
			{
				_user_info._st_player.set_st_player_update(_resp._st_player_update, _user_info._game_coin_mng, m_event_scheduler);
			}

			if (null != _on_buddy_summon_rep__callback)
			{
				// Success is reported as a one-element array holding true, and the field is
				// cleared after the call.
				object[] _param = { true };
				_on_buddy_summon_rep__callback(_param);
				_on_buddy_summon_rep__callback = null;
			}
		}

		public bool send_and_wait_server_response__buddy_summon__check_get_server_response()
		{
			// Returns the _get_response__on_buddy_summon_req field as it stands.
			return _get_response__on_buddy_summon_req;
		}
	}
}
