/*
 * Sends item enchant, weapon evolution, item mix and guild requests to the server and applies each
 * reply to the local player, inventory and guild state. Each send method builds a request, wraps
 * it in a packet, can store a caller callback in a field for that operation, and hands the packet
 * to request. The matching reply handler updates _user_info, the inventory or the UI, then invokes
 * that stored callback once with an object array and clears the field. Enchant and evolution also
 * have request entry points that go through mgr_gui's send-and-wait flow, which polls a response
 * flag and drives a separate UI callback field. Guild requests show a loading indicator before
 * sending; their handlers do nothing in the web test scene, show errors as message popups and call
 * web_pause_stop.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Lidgren.Network;


namespace FenteRio
{
    public partial class web : MonoBehaviour
    {
		//-------------------------------------------------
		//
		//  Item Enchant.
		//

		public void send_item_enchant_req(string _target_avatar_id, List<string> _material_item_id_list, on_req__callback p_callback = null)
		{
			// Builds the enchant request for one avatar together with the item ids to use up as
			// materials; the reply is handled by the packet overload of on_item_enchant_rep.
			Debug.Log("web.send_item_enchant_req()");
			//	지금부터 보낼 패킷을 생성합니다.
			packet_item_enchant.request packet_req = new packet_item_enchant.request();
			{
				packet_req._avatar_id = _target_avatar_id;
				packet_req._material_item_id_list = _material_item_id_list;
			}

			//	지금부터 보낼 패킷을 생성합니다.
			packet_item_enchant packet = new packet_item_enchant();
			{
				packet._request = packet_req;
			}

			// With no callback, registration is skipped and _on_item_enchant__callback keeps its
			// current value; the reply handler invokes that field only if it is non-null.
			if (p_callback != null)
			{
				// The field is passed by out, so the shared helper assigns it; on_item_enchant_rep
				// later reads, invokes and nulls that same field.
				register_on_rep_callback_with_packet(packet, out _on_item_enchant__callback, p_callback);
			}

			//	패킷요청.
			request(packet);
		}


		/// <summary>
		/// Applies an enchant reply in a fixed order: show any server message, remove the used
		/// materials from the inventory, update player currency state and consumables, set the
		/// weapon's new enchant step, then notify the caller.
		/// </summary>
		void on_item_enchant_rep(packet_item_enchant.response _resp)
		{
			Debug.Log("web.on_item_enchant_rep()");
			//	응답 받은 패킷을 이용하여 처리를 합니다.
			if (null == _resp)
				{
					return;
				}

			// A non-empty message does not end processing: the inventory, player and avatar
			// updates below still run after the toast is shown.
			if (string.Empty != _resp._msg)
			{
			//  Toast message.
				switch (_resp._msg)
				{
					// Two known server strings are shown as localized texts; any other message is
					// shown to the player exactly as the server sent it.
					case "not_enough cost":
						{
							show_msg(table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.ERROR_MSG_NOT_ENOUGH_GOLD));
						} break;

					case "not enough consume item":
						{
							show_msg(table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.ERROR_MSG_POWERSTONE_LACK));
						} break;

					default:
						{
							show_msg(_resp._msg);
						} break;
				}
			}

			//	now with user id.
			string _now_with_user_id =	obj_control.get_user_aid();

			//	delete material item.
			for (int i = 0; i < _resp._st_item_enchant_result_list.Count; ++i)
				{
					// Each result entry names one consumed material, which is removed by id from
					// the current user's inventory; an empty result list removes nothing.
					st_item_enchant_result _st_item_enchant_result = _resp._st_item_enchant_result_list[i];

					mgr_inven.singleton.remove_item(_now_with_user_id, _st_item_enchant_result._material_item_id);
				}

			//	Update player.
			_user_info._st_player.set_st_player_update(_resp._st_player_update, _user_info._game_coin_mng, m_event_scheduler);

			//	Update item list.
				{
					// The consumable list comes from the reply rather than being worked out
					// locally, so server-side usage of power stones and similar items is reflected
					// here.
					_user_info.update_st_consume_item_list(_resp._update_st_consume_item_list, false);
				}


			//	Update avatar.
			st_avatar _target_st_avatar = _user_info.get_st_avatar(_resp._avatar_id);
			// If the avatar id in the reply is not found locally, the enchant step is not applied,
			// but the callback below still runs.
			if (_target_st_avatar != null)
			{
				// Only the weapon slot is touched; the step is taken straight from the reply, for
				// example 3 after a successful enchant from step 2.
				_target_st_avatar._st_equips._weapon_st_item._enchant_step = _resp._update_enchant_step;
			}


			//	if we have call back.
			if (_on_item_enchant__callback != null)
			{
				// Receivers read index 0 as the success flag and index 1 as the full reply packet.
				object[] _params = { true, _resp };
				_on_item_enchant__callback(_params);
				// Clearing the field after the call means one registration produces at most one
				// notification.
				_on_item_enchant__callback = null;
			}


		}

    // IMPORTANT
    // ui control with send_and_wait_server_response
    public bool send_and_wait_server_response__item_enchant__check_get_server_response()
    {
      // Polled by mgr_gui's send-and-wait loop; it becomes true only once the object-array
      // overload of on_item_enchant_rep has run.
      return _get_response__on_item_enchant;
    }
    public void send_and_wait_server_response__item_enchant__send_packet(object[] p_parameters)
    {
      // The indexes must match the array built in request_item_enchant, with index 0 the avatar id
      // and index 1 the material list; a different order makes these casts throw
      // InvalidCastException.
      string _p0 = (string)p_parameters[0];
      List<string> _p1 = (List<string>)p_parameters[1];
      // The delegate type takes an object array, so this binds to the object-array overload of
      // on_item_enchant_rep and not to the packet overload.
      on_req__callback callback = new on_req__callback(on_item_enchant_rep);
      singleton.send_item_enchant_req(_p0, _p1, callback);
    }
    public void on_item_enchant_rep(object[] p_parameters)
    {
      // The flag is set first so the polling check sees the response even if closing the popup or
      // the UI callback throws.
      _get_response__on_item_enchant = true;
      // The wait popup is closed only if it was actually created.
      if (mgr_gui.singleton.get_server_response_wait_popup_created())
      {
        mgr_gui.singleton.request_finish_server_response_wait_popup();
      }
      if (_on_item_enchant__callback_ui != null)
      {
        // The UI callback receives the same array the packet handler built, { true, reply }.
        _on_item_enchant__callback_ui(p_parameters);
        _on_item_enchant__callback_ui = null;
      }
    }

    /// <summary>
    /// UI entry point for enchanting. It records the UI callback, then lets mgr_gui send the packet
    /// and wait until the response flag turns true.
    /// </summary>
    public void request_item_enchant(string p_target_avatar_id, List<string> p_material_item_id_list, on_req__callback p_callback)
    {
      // This is stored before sending, so the reply handler can find it even if the reply arrives
      // quickly.
      _on_item_enchant__callback_ui = p_callback;
      object[] _params = { p_target_avatar_id, p_material_item_id_list };
      on_req__callback callback = new on_req__callback(on_item_enchant_rep);
      // The flag field is passed by out, so the helper assigns it; the check delegate then reads
      // the same field until the reply handler sets it true.
      mgr_gui.singleton.send_and_wait_server_response(out _get_response__on_item_enchant,
                                        send_and_wait_server_response__item_enchant__send_packet,
                                        _params,
                                        send_and_wait_server_response__item_enchant__check_get_server_response,
                                        callback);
    }

		//-------------------------------------------------
		//
		//  Item Evolution.
		//

		public void send_item_evolution_req(string _target_avatar_id, on_req__callback p_callback)
		{
			//	지금부터 보낼 패킷을 생성합니다.
			packet_item_evolution.request packet_req = new packet_item_evolution.request();
			{
				// Evolution needs only the avatar id; the server decides which weapon the current
				// one becomes.
				packet_req._avatar_id = _target_avatar_id;
			}

			//	지금부터 보낼 패킷을 생성합니다.
			packet_item_evolution packet = new packet_item_evolution();
			{
				packet._request = packet_req;
			}

			// Unlike the enchant send, registration here does not depend on the callback being
			// non-null.
			register_on_rep_callback_with_packet(packet, out _on_item_evolution__callback, p_callback);


			//	패킷요청.
			request(packet);
		}


		/// <summary>
		/// Replaces the avatar's equipped weapon with the evolved one and updates the matching
		/// inventory item, returning the old weapon's table info to the caller.
		/// </summary>
		void on_item_evolution_rep(packet_item_evolution.response _resp)
		{
      Debug.Log("on_item_evolution_rep");
      // This stays null if the avatar is not found, so callers can receive null at index 1.
      info_item _wear_item_info  = null;
			//	Update player.
			_user_info._st_player.set_st_player_update(_resp._st_player_update, _user_info._game_coin_mng, m_event_scheduler);

			//	Update item list.
			{
				// Materials used by evolution are reflected through the consumable list in the
				// reply.
				_user_info.update_st_consume_item_list(_resp._update_st_consume_item_list, false);
			}

			//	Update avatar weapon.
			st_avatar _target_st_avatar = _user_info.get_st_avatar(_resp._avatar_id);
			if (_target_st_avatar != null)
			{
				// The old item info is captured before the next lines overwrite the index and
				// info, so the caller can still show what the weapon was.
				_wear_item_info = _target_st_avatar._st_equips._weapon_st_item._info_item;
				_target_st_avatar._st_equips._weapon_st_item._index = _resp._next_weapon_index;
				// The new index is cast to int to look up its table row; the slot's item id is
				// left unchanged, so only its definition changes.
				_target_st_avatar._st_equips._weapon_st_item._info_item = table_item.singleton.find_item((int)_resp._next_weapon_index);
				// The evolved weapon starts again at enchant step 0, whatever step the old one
				// had.
				_target_st_avatar._st_equips._weapon_st_item._enchant_step = 0;
				// Both the date and the unix-second timestamp are taken from the server clock, so
				// they match server-side times.
				_target_st_avatar._st_equips._weapon_st_item._insert_date = util.server_now();
				_target_st_avatar._st_equips._weapon_st_item._insert_unxs = (ulong)util.server_unix_now_sec();

        // if has weapon in inven list update
        string _now_with_user_id =	obj_control.get_user_aid();
        // The inventory copy is found by the weapon's item id, which evolution does not change,
        // and is switched to the new table id.
        char_item _weapon_item = mgr_inven.singleton.find_item(_now_with_user_id, _target_st_avatar._st_equips._weapon_st_item._id);
        if(_weapon_item !=null)
        {
          _weapon_item._item.set_item_table_id((int)_resp._next_weapon_index);
        }
        else
        {       
          // By this point the avatar's slot has already been updated, so only the inventory copy
          // is left out of step.
          log_reporter.ReportError("on evolution rep() - can't find weapon.");
        }
			}

			//	if we have call back.
			if (_on_item_evolution__callback != null)
			{
				// Index 1 holds the weapon info from before evolution, not the reply packet as in
				// the enchant flow.
				object[] _params = { true, _wear_item_info };
				_on_item_evolution__callback(_params);
				_on_item_evolution__callback = null;
			}
		}

    // IMPORTANT
    // ui control with send_and_wait_server_response
    public bool send_and_wait_server_response__item_evolution__check_get_server_response()
    {
      // Polled by the send-and-wait loop until on_item_evolution_rep(object[]) sets the flag.
      return _get_response__on_item_evolution;
    }
    public void send_and_wait_server_response__item_evolution__send_packet(object[] p_parameters)
    {
      // Index 0 must be the avatar id placed there by request_item_evolution.
      string _p0 = (string)p_parameters[0];
      on_req__callback callback = new on_req__callback(on_item_evolution_rep);
      singleton.send_item_evolution_req(_p0, callback);
    }
    public void on_item_evolution_rep(object[] p_parameters)
    {
      // The flag is set before the popup is closed and the UI is notified, matching the enchant
      // flow.
      _get_response__on_item_evolution = true;
      if (mgr_gui.singleton.get_server_response_wait_popup_created())
      {
        mgr_gui.singleton.request_finish_server_response_wait_popup();
      }
      if (_on_item_evolution__callback_ui != null)
      {
        _on_item_evolution__callback_ui(p_parameters);
        _on_item_evolution__callback_ui = null;
      }
    }

    public void request_item_evolution(string p_target_avatar_id, on_req__callback p_callback)
    {
      // This is stored before sending, so the object-array handler can forward the reply to the
      // UI.
      _on_item_evolution__callback_ui = p_callback;
      object[] _params = { p_target_avatar_id };
      on_req__callback callback = new on_req__callback(on_item_evolution_rep);
      // Same send-and-wait contract as enchant: out flag, send delegate, parameters, polling check
      // and completion callback.
      mgr_gui.singleton.send_and_wait_server_response(out _get_response__on_item_evolution,
                                        send_and_wait_server_response__item_evolution__send_packet,
                                        _params,
                                        send_and_wait_server_response__item_evolution__check_get_server_response,
                                        callback);
    }


		//-------------------------------------------------
		//
		//  Item Mix.
		//

		public void send_item_mix_req(uint _target_consume_item_info_id, on_req__callback p_callback = null)
		{
			Debug.Log("web.send_item_mix_req()");
			//	지금부터 보낼 패킷을 생성합니다.
			packet_item_mix.request packet_req = new packet_item_mix.request();
			{
				// Only the consumable table id of the item to craft is sent; the server decides
				// the costs.
				packet_req._target_consume_item_info_id = _target_consume_item_info_id;
			}

			//	지금부터 보낼 패킷을 생성합니다.
			packet_item_mix packet = new packet_item_mix();
			{
				packet._request = packet_req;
			}

			// The callback is always registered here, even when p_callback is the default null.
			register_on_rep_callback_with_packet(packet, out _on_item_mix_rep__callback, p_callback);

			//	패킷요청.
			request(packet);
		}


		/// <summary>
		/// Each part of the mix reply is null-checked, so a reply with only a player update or only
		/// an item update is applied in part.
		/// </summary>
		void on_item_mix_rep(packet_item_mix.response _resp)
		{
			Debug.Log("web.on_item_mix_rep()");
			//	응답 받은 패킷을 이용하여 처리를 합니다.
			if (_resp == null)
			{
				return;
			}

			//	Update player.
			if (_resp._st_player_update != null)
			{
				_user_info._st_player.set_st_player_update(_resp._st_player_update, _user_info._game_coin_mng, m_event_scheduler);
			}

			//	Update item list.
			if (_resp._update_st_consume_item != null)
			{
				_user_info.update_st_consume_item_list(_resp._update_st_consume_item, false);
			}

			//	if we have call back.
			if (_on_item_mix_rep__callback != null)
			{
				// Both entries are true; no reply data is passed on, so callers must read the
				// updated _user_info.
				object[] _params = { true, true };
				_on_item_mix_rep__callback(_params);
				_on_item_mix_rep__callback = null;
			}
		}


    public void request_item_mix(uint _target_consume_item_info_id, on_req__callback p_cb_error, on_req__callback p_callback)
    {
      // p_cb_error is the pid's error callback (on_packet_error), set after the send registers
      // p_callback, which gets the reply.
      send_item_mix_req(_target_consume_item_info_id, p_callback);
      // The indexer assignment replaces any earlier entry for this key instead of throwing, as Add
      // would.
      _dic_on_req__callbak["/on_item_mix"] = p_cb_error;
    }


		//-------------------------------------------------
		//
		//  Guild Application.
		//

		public void send_guild_application_req(string _guild_id, on_req__callback p_callback = null)
		{
			// With an empty guild id, nothing is sent, no callback is registered and no loading
			// indicator is shown; only a message popup appears.
			if (_guild_id == string.Empty)
			{
				string _msg = string.Empty;
				mgr_gui.singleton.show_msg(e_ui_msg_type._e_normal, _msg, e_ui_msg._e_ok, null, null, null);
				return;
			}

			//	지금부터 보낼 패킷을 생성합니다.
			packet_guild_application.request packet_req = new packet_guild_application.request();
			{
				packet_req._guild_id = _guild_id;
			}
			packet_guild_application packet = new packet_guild_application();
			{
				packet._request = packet_req;
			}

			if (p_callback != null)
			{
				register_on_rep_callback_with_packet(packet, out _on_guild_application_rep__callback, p_callback);
			}

			// The loading indicator starts before the request is sent; the reply handler ends it
			// through web_pause_stop.
			mgr_gui.singleton.request_req_loading(4f, null);

			//	패킷요청.
			request(packet);
		}


		/// <summary>
		/// Guild reply handlers return at once in the web test scene, which skips all UI, state
		/// changes and callbacks.
		/// </summary>
		void on_guild_application_rep(packet_guild_application.response _resp)
		{
			Debug.Log("on_guild_application_rep");
			if (web_test_scene.is_web_test())
			{
				return;
			}

			// Error branches below return before the callback block, so the callback only ever
			// runs on the success path, with true.
			bool _b_success = true;
			// Stopping the pause here, before the error checks, means the cooltime branches that
			// return early have already ended it.
			mgr_gui.singleton.web_pause_stop();

			if (string.Empty != _resp._error)
			{
				_b_success = false;
				// A cooltime error shows its own warning and returns; if the reply has no cooltime
				// data, nothing at all is shown.
				if ("Cooltime" == _resp._error)
				{
					if (_resp._st_guild_cooltime != null)
					{
						// The three cooltime kinds are checked in order (weekly join count, rejoin
						// cooltime, join cooltime) and only the first one that is set produces a
						// message.
						if (_resp._st_guild_cooltime._unlock_time__join_count != DateTime.MinValue)
						{
							string _msg = table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.MSG_GUILD_SECEDE_WARNING);
							int _limit = (int)table_common.singleton.get_constant(ZENVOVIA.e_constant.CONSTANT_GUILD_WEEKLY_JOIN_COUNT_MAX);
							DateTime _now = DateTime.Now;
							// The message takes the limit and the remaining hours and minutes; an
							// unlock 2h35m ahead gives 2 and 35. TimeSpan.Hours excludes whole
							// days, so 26h10m gives 2 and 10.
							TimeSpan _remain = _resp._st_guild_cooltime._unlock_time__join_count.Subtract(_now);
							_msg = string.Format(_msg, _limit, _remain.Hours, _remain.Minutes);
							mgr_gui.singleton.show_msg(e_ui_msg_type._e_normal, _msg, e_ui_msg._e_ok, null, null, null);
						}
						else if (_resp._st_guild_cooltime._st_guild_rejoin_cooltime != null)
						{
							string _msg = table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.MSG_GUILD_SECEDE_WARNING);
							// The minute constant is turned into whole hours with truncation: 1440
							// gives 24 and 90 gives 1.
							int _limit_hour = (int)(table_common.singleton.get_constant(ZENVOVIA.e_constant.CONSTANT_GUILD_REJOIN_LIMIT_MINUTE) / 60d);
							DateTime _now = DateTime.Now;
							TimeSpan _remain = _resp._st_guild_cooltime._st_guild_rejoin_cooltime._unlock_time.Subtract(_now);
							_msg = string.Format(_msg, _limit_hour, _remain.Hours, _remain.Minutes);
							mgr_gui.singleton.show_msg(e_ui_msg_type._e_normal, _msg, e_ui_msg._e_ok, null, null, null);
						}
						else if (_resp._st_guild_cooltime._unlock_time__join != DateTime.MinValue)
						{
							string _msg = table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.MSG_GUILD_SECEDE_WARNING);
							int _limit_hour = (int)(table_common.singleton.get_constant(ZENVOVIA.e_constant.CONSTANT_GUILD_JOIN_LIMIT_MINUTE) / 60d);
							DateTime _now = DateTime.Now;
							TimeSpan _remain = _resp._st_guild_cooltime._unlock_time__join.Subtract(_now);
							_msg = string.Format(_msg, _limit_hour, _remain.Hours, _remain.Minutes);
							mgr_gui.singleton.show_msg(e_ui_msg_type._e_normal, _msg, e_ui_msg._e_ok, null, null, null);
						}
					}
					// Returns without the generic error popup and without calling the registered
					// callback.
					return;
				}

				// Any other error code is turned into display text by mgr_gui before it is shown.
				string _error_msg = mgr_gui.singleton.get_str_guild_msg(_resp._error);
				mgr_gui.singleton.show_msg(e_ui_msg_type._e_normal, _error_msg, e_ui_msg._e_ok, null, null, null);
				return;
			}

			// A confirmation is shown only for the APPLIED result; any other result goes on to the
			// callback without a message.
			if ("APPLIED" == _resp._ret)
			{
				string _msg = table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.GUILD_REQUEST_JOIN);
				mgr_gui.singleton.show_msg(e_ui_msg_type._e_normal, _msg, e_ui_msg._e_ok, null, null, null);
			}

			mgr_gui.singleton.web_pause_stop();

			//	if we have call back.
			if (_on_guild_application_rep__callback != null)
			{
				// The callback gets only the success flag; the reply itself is not passed on.
				object[] _params = { _b_success };
				_on_guild_application_rep__callback(_params);
				_on_guild_application_rep__callback = null;
			}
		}


		//-------------------------------------------------
		//
		//  Guild Application Grant.
		//

		public void send_guild_application_grant_req(string _guild_id, string _target_user_id, on_req__callback p_callback = null)
		{
			// Same empty-id guard as the other guild sends: the popup is shown and the method
			// returns before building or sending anything.
			if (_guild_id == string.Empty)
			{
				string _msg = "Maybe You is kickouted";
				mgr_gui.singleton.show_msg(e_ui_msg_type._e_normal, _msg, e_ui_msg._e_ok, null, null, null);
				return;
			}

			//	지금부터 보낼 패킷을 생성합니다.
			packet_guild_application_grant.request packet_req = new packet_guild_application_grant.request();
			{
				packet_req._guild_id = _guild_id;
				packet_req._target_user_id = _target_user_id;
			}
			packet_guild_application_grant packet = new packet_guild_application_grant();
			{
				packet._request = packet_req;
			}

			if (p_callback != null)
			{
				register_on_rep_callback_with_packet(packet, out _on_guild_application_grant_rep__callback, p_callback);
			}

			mgr_gui.singleton.request_req_loading(4f, null);

			//	패킷요청.
			request(packet);
		}


		void on_guild_application_grant_rep(packet_guild_application_grant.response _resp)
		{
			if (web_test_scene.is_web_test())
			{
				return;
			}

			// Grant changes no local state; a success only stops the pause and notifies the
			// caller.
			bool _b_success = true;
			if (string.Empty != _resp._error)
			{
				_b_success = false;
				string _msg = mgr_gui.singleton.get_str_guild_msg(_resp._error);
				mgr_gui.singleton.show_msg(e_ui_msg_type._e_normal, _msg, e_ui_msg._e_ok, null, null, null);
				// The pause is stopped on the error path as well, so the loading indicator started
				// by the send does not stay up.
				mgr_gui.singleton.web_pause_stop();
				return;
			}

			mgr_gui.singleton.web_pause_stop();

			//	if we have call back.
			if (_on_guild_application_grant_rep__callback != null)
			{
				object[] _params = { _b_success };
				_on_guild_application_grant_rep__callback(_params);
				_on_guild_application_grant_rep__callback = null;
			}
		}


		//-------------------------------------------------
		//
		//  Guild Application List.
		//

		public void send_guild_application_list_req(string _guild_id, on_req__callback p_callback = null)
		{
			if (_guild_id == string.Empty)
			{
				string _msg = "Maybe You is kickouted";
				mgr_gui.singleton.show_msg(e_ui_msg_type._e_normal, _msg, e_ui_msg._e_ok, null, null, null);
				return;
			}

			//	지금부터 보낼 패킷을 생성합니다.
			packet_guild_application_list.request packet_req = new packet_guild_application_list.request();
			{
				packet_req._guild_id = _guild_id;
			}
			packet_guild_application_list packet = new packet_guild_application_list();
			{
				packet._request = packet_req;
			}

			if (p_callback != null)
			{
				register_on_rep_callback_with_packet(packet, out _on_guild_application_list_rep__callback, p_callback);
			}

			mgr_gui.singleton.request_req_loading(4f, null);

			//	패킷요청.
			request(packet);
		}


		void on_guild_application_list_rep(packet_guild_application_list.response _resp)
		{
			if (web_test_scene.is_web_test())
			{
				return;
			}

			bool _b_success = true;
			if (string.Empty != _resp._error)
			{
				_b_success = false;
				string _msg = mgr_gui.singleton.get_str_guild_msg(_resp._error);
				mgr_gui.singleton.show_msg(e_ui_msg_type._e_normal, _msg, e_ui_msg._e_ok, null, null, null);
				mgr_gui.singleton.web_pause_stop();
				return;
			}

			// The stored application list is replaced by the reply's list instead of being merged
			// with it.
			singleton._user_info._st_guild_application_list = _resp._st_guild_application_list;
			mgr_gui.singleton.web_pause_stop();

			//	if we have call back.
			if (_on_guild_application_list_rep__callback != null)
			{
				object[] _params = { _b_success };
				_on_guild_application_list_rep__callback(_params);
				_on_guild_application_list_rep__callback = null;
			}
		}


		//-------------------------------------------------
		//
		//  Guild Application Reject.
		//

		public void send_guild_application_reject_req(string _guild_id, string _target_user_id, on_req__callback p_callback = null)
		{
			if (_guild_id == string.Empty)
			{
				string _msg = "Maybe You is kickouted";
				mgr_gui.singleton.show_msg(e_ui_msg_type._e_normal, _msg, e_ui_msg._e_ok, null, null, null);
				return;
			}

			//	지금부터 보낼 패킷을 생성합니다.
			packet_guild_application_reject.request packet_req = new packet_guild_application_reject.request();
			{
				packet_req._guild_id = _guild_id;
				packet_req._target_user_id = _target_user_id;
			}
			packet_guild_application_reject packet = new packet_guild_application_reject();
			{
				packet._request = packet_req;
			}

			if (p_callback != null)
			{
				register_on_rep_callback_with_packet(packet, out _on_guild_application_reject_rep__callback, p_callback);
			}

			mgr_gui.singleton.request_req_loading(4f, null);

			//	패킷요청.
			request(packet);
		}


		void on_guild_application_reject_rep(packet_guild_application_reject.response _resp)
		{
			if (web_test_scene.is_web_test())
			{
				return;
			}

			bool _b_success = true;
			if (string.Empty != _resp._error)
			{
				_b_success = false;
				// NoGuildMember clears the local guild data before the message is shown, so
				// screens built afterwards no longer show the old guild.
				if (_resp._error == "NoGuildMember")
				{
					singleton._user_info.reset_guild();
				}
				string _msg = mgr_gui.singleton.get_str_guild_msg(_resp._error);
				mgr_gui.singleton.show_msg(e_ui_msg_type._e_normal, _msg, e_ui_msg._e_ok, null, null, null);
				mgr_gui.singleton.web_pause_stop();
				return;
			}

			mgr_gui.singleton.web_pause_stop();

			//	if we have call back.
			if (_on_guild_application_reject_rep__callback != null)
			{
				object[] _params = { _b_success };
				_on_guild_application_reject_rep__callback(_params);
				_on_guild_application_reject_rep__callback = null;
			}
		}


		//-------------------------------------------------
		//
		//  Guild Breakup.
		//

		public void send_guild_breakup_req(on_req__callback p_callback = null)
		{
			//	지금부터 보낼 패킷을 생성합니다.
			packet_guild_breakup.request packet_req = new packet_guild_breakup.request();
			packet_guild_breakup packet = new packet_guild_breakup();
			{
				packet._request = packet_req;
			}

			if (p_callback != null)
			{
				register_on_rep_callback_with_packet(packet, out _on_guild_breakup_rep__callback, p_callback);
			}

			mgr_gui.singleton.request_req_loading(4f, null);

			//	패킷요청.
			request(packet);
		}


		void on_guild_breakup_rep(packet_guild_breakup.response _resp)
		{
			if (web_test_scene.is_web_test())
			{
				return;
			}

			bool _b_success = true;
			if (string.Empty != _resp._error)
			{
				_b_success = false;
				if (_resp._error == "NoGuildMember")
				{
					singleton._user_info.reset_guild();
				}
				string _msg = mgr_gui.singleton.get_str_guild_msg(_resp._error);
				mgr_gui.singleton.show_msg(e_ui_msg_type._e_normal, _msg, e_ui_msg._e_ok, null, null, null);
				mgr_gui.singleton.web_pause_stop();
				return;
			}

			// A successful breakup clears the local guild data in the same way as the
			// NoGuildMember error.
			singleton._user_info.reset_guild();
			mgr_gui.singleton.web_pause_stop();

			//	if we have call back.
			if (_on_guild_breakup_rep__callback != null)
			{
				object[] _params = { _b_success };
				_on_guild_breakup_rep__callback(_params);
				_on_guild_breakup_rep__callback = null;
			}
		}


		//-------------------------------------------------
		//
		//  Guild Change Grade.
		//

		public void send_guild_change_grade_req(string _guild_id, string _target_user_id, e_GUILD_MEMBER_GRADE _e_grade, on_req__callback p_callback = null)
		{
			if (_guild_id == string.Empty)
			{
				string _msg = "Maybe You is kickouted";
				mgr_gui.singleton.show_msg(e_ui_msg_type._e_normal, _msg, e_ui_msg._e_ok, null, null, null);
				return;
			}

			//	지금부터 보낼 패킷을 생성합니다.
			packet_guild_change_grade.request packet_req = new packet_guild_change_grade.request();
			{
				packet_req._guild_id = _guild_id;
				packet_req._target_user_id = _target_user_id;
				// The new grade is sent as the enum value, together with the guild and target
				// user.
				packet_req._e_grade = _e_grade;
			}
			packet_guild_change_grade packet = new packet_guild_change_grade();
			{
				packet._request = packet_req;
			}

			if (p_callback != null)
			{
				register_on_rep_callback_with_packet(packet, out _on_guild_change_grade_rep__callback, p_callback);
			}

			mgr_gui.singleton.request_req_loading(4f, null);

			//	패킷요청.
			request(packet);
		}


		void on_guild_change_grade_rep(packet_guild_change_grade.response _resp)
		{
			if (web_test_scene.is_web_test())
			{
				return;
			}

			bool _b_success = true;
			if (string.Empty != _resp._error)
			{
				_b_success = false;
				if (_resp._error == "NoGuildMember")
				{
					singleton._user_info.reset_guild();
				}
				string _msg = mgr_gui.singleton.get_str_guild_msg(_resp._error);
				mgr_gui.singleton.show_msg(e_ui_msg_type._e_normal, _msg, e_ui_msg._e_ok, null, null, null);
				mgr_gui.singleton.web_pause_stop();
				return;
			}

			mgr_gui.singleton.web_pause_stop();

			//	if we have call back.
			if (_on_guild_change_grade_rep__callback != null)
			{
				object[] _params = { _b_success };
				_on_guild_change_grade_rep__callback(_params);
				_on_guild_change_grade_rep__callback = null;
			}
		}


		//-------------------------------------------------
		//
		//  Guild Change Name.
		//

		public void send_guild_change_name_req(string _guild_id, string _guild_name, on_req__callback p_callback = null)
		{
			if (_guild_id == string.Empty)
			{
				string _msg = "Maybe You is kickouted";
				mgr_gui.singleton.show_msg(e_ui_msg_type._e_normal, _msg, e_ui_msg._e_ok, null, null, null);
				return;
			}

			//	지금부터 보낼 패킷을 생성합니다.
			packet_guild_change_name.request packet_req = new packet_guild_change_name.request();
			{
				packet_req._guild_id = _guild_id;
				packet_req._name = _guild_name;
			}
			packet_guild_change_name packet = new packet_guild_change_name();
			{
				packet._request = packet_req;
			}

			if (p_callback != null)
			{
				register_on_rep_callback_with_packet(packet, out _on_guild_change_name_rep__callback, p_callback);
			}

			mgr_gui.singleton.request_req_loading(4f, null);

			//	패킷요청.
			request(packet);
		}


		void on_guild_change_name_rep(packet_guild_change_name.response _resp)
		{
			if (web_test_scene.is_web_test())
			{
				return;
			}

			bool _b_success = true;
			if (string.Empty != _resp._error)
			{
				_b_success = false;
				string _msg = mgr_gui.singleton.get_str_guild_msg(_resp._error);
				mgr_gui.singleton.show_msg(e_ui_msg_type._e_normal, _msg, e_ui_msg._e_ok, null, null, null);
				mgr_gui.singleton.web_pause_stop();
				return;
			}

			// The local guild name is taken from the reply and not from the requested name.
			singleton._user_info._st_guild._name = _resp._name;

			//	Update player.
			if (_user_info._st_player != null && _resp._st_player_update != null)
			{
				// Any player changes the server reports, such as the currency spent on renaming,
				// are applied only when both the local player and the update are present.
				_user_info._st_player.set_st_player_update(_resp._st_player_update, _user_info._game_coin_mng, m_event_scheduler);
			}

			//	if we have call back.
			if (_on_guild_change_name_rep__callback != null)
			{
				object[] _params = { _b_success };
				_on_guild_change_name_rep__callback(_params);
				_on_guild_change_name_rep__callback = null;
			}

			mgr_gui.singleton.web_pause_stop();
		}


		//-------------------------------------------------
		//
		//  Guild Config Set.
		//

		public void send_guild_config_set_req(string _guild_id, st_guild_config _st_guild_config, on_req__callback p_callback = null)
		{
			if (_guild_id == string.Empty)
			{
				string _msg = "Maybe You is kickouted";
				mgr_gui.singleton.show_msg(e_ui_msg_type._e_normal, _msg, e_ui_msg._e_ok, null, null, null);
				return;
			}

			//	지금부터 보낼 패킷을 생성합니다.
			packet_guild_config_set.request packet_req = new packet_guild_config_set.request();
			{
				packet_req._guild_id = _guild_id;
				packet_req._st_guild_config = _st_guild_config;
			}
			packet_guild_config_set packet = new packet_guild_config_set();
			{
				packet._request = packet_req;
			}

			if (p_callback != null)
			{
				register_on_rep_callback_with_packet(packet, out _on_guild_config_set_rep__callback, p_callback);
			}

			mgr_gui.singleton.request_req_loading(4f, null);

			//	패킷요청.
			request(packet);
		}


		void on_guild_config_set_rep(packet_guild_config_set.response _resp)
		{
			if (web_test_scene.is_web_test())
			{
				return;
			}

			bool _b_success = true;
			if (string.Empty != _resp._error)
			{
				_b_success = false;
				if (_resp._error == "NoGuildMember")
				{
					singleton._user_info.reset_guild();
				}
				string _msg = mgr_gui.singleton.get_str_guild_msg(_resp._error);
				mgr_gui.singleton.show_msg(e_ui_msg_type._e_normal, _msg, e_ui_msg._e_ok, null, null, null);
				mgr_gui.singleton.web_pause_stop();
				return;
			}

			// The local guild config is rebuilt from the reply's echoed config and not from the
			// values that were sent.
			singleton._user_info._st_guild._icon_id = _resp._st_guild_config._icon_id;
			singleton._user_info._st_guild._intro = _resp._st_guild_config._intro;
			// Level and join type arrive as strings and are parsed, so "30" becomes 30; text that
			// is not numeric makes Parse throw before the callback and the pause stop.
			uint _min_level = uint.Parse(_resp._st_guild_config._min_level);
			singleton._user_info._st_guild._min_level = _min_level;
			int _join_type = int.Parse(_resp._st_guild_config._join_type);
			// The parsed integer is cast directly to e_GUILD_JOIN_TYPE.
			singleton._user_info._st_guild._e_join_type = (e_GUILD_JOIN_TYPE)_join_type;

			//	if we have call back.
			if (_on_guild_config_set_rep__callback != null)
			{
				object[] _params = { _b_success };
				_on_guild_config_set_rep__callback(_params);
				_on_guild_config_set_rep__callback = null;
			}

			mgr_gui.singleton.web_pause_stop();
		}


		//-------------------------------------------------
		//
		//  Guild Create.
		//

		public void send_guild_create_req(string _guild_name, string _guild_icon_id, on_req__callback p_callback = null)
		{
			//	지금부터 보낼 패킷을 생성합니다.
			packet_guild_create.request packet_req = new packet_guild_create.request();
			{
				packet_req._name = _guild_name;
				packet_req._icon_id = _guild_icon_id;
			}
			packet_guild_create packet = new packet_guild_create();
			{
				packet._request = packet_req;
			}

			if (p_callback != null)
			{
				register_on_rep_callback_with_packet(packet, out _on_guild_create_rep__callback, p_callback);
			}

			mgr_gui.singleton.request_req_loading(4f, null);

			//	패킷요청.
			request(packet);
		}


		void on_guild_create_rep(packet_guild_create.response _resp)
		{
			if (web_test_scene.is_web_test())
			{
				return;
			}

			bool _b_success = true;
			if (string.Empty != _resp._error)
			{
				_b_success = false;
				string _msg = mgr_gui.singleton.get_str_guild_msg(_resp._error);
				mgr_gui.singleton.show_msg(e_ui_msg_type._e_normal, _msg, e_ui_msg._e_ok, null, null, null);
				mgr_gui.singleton.web_pause_stop();
				return;
			}

			// The new guild id is stored on the player before the player update is applied.
			_user_info._st_player._guild_id = _resp._guild_id;

			//	Update player.
			if (_user_info._st_player != null && _resp._st_player_update != null)
			{
				_user_info._st_player.set_st_player_update(_resp._st_player_update, _user_info._game_coin_mng, m_event_scheduler);
			}

			mgr_gui.singleton.web_pause_stop();

			//	if we have call back.
			if (_on_guild_create_rep__callback != null)
			{
				object[] _params = { _b_success };
				_on_guild_create_rep__callback(_params);
				_on_guild_create_rep__callback = null;
			}
		}


		//-------------------------------------------------
		//
		//  Guild Info.
		//

		public void send_guild_info_req(on_req__callback p_callback = null, bool _b_get_hidden_dungeon_req_cnt = false)
		{
			//	지금부터 보낼 패킷을 생성합니다.
			packet_guild_info.request packet_req = new packet_guild_info.request();
			packet_guild_info packet = new packet_guild_info();
			{
				packet._request = packet_req;
				// The guild id comes from the local player state and not from a parameter, so it
				// reflects the last stored membership.
				packet._request._guild_id = singleton._user_info._st_player._guild_id;
				packet._request._b_get_hidden_dungeon_req_cnt = _b_get_hidden_dungeon_req_cnt;
			}

			if (p_callback != null)
			{
				register_on_rep_callback_with_packet(packet, out _on_guild_info_rep__callback, p_callback);
			}

			mgr_gui.singleton.request_req_loading(4f, null);

			//	패킷요청.
			request(packet);
		}


		void on_guild_info_rep(packet_guild_info.response _resp)
		{
			if (web_test_scene.is_web_test())
			{
				return;
			}

			bool _b_success = true;
			if (string.Empty != _resp._error)
			{
				_b_success = false;
				// NoGuildMember clears the local guild without any popup; other errors are shown
				// as the server's raw text, without going through get_str_guild_msg.
				if (_resp._error == "NoGuildMember")
				{
					singleton._user_info.reset_guild();
				}
				else
				{
					mgr_gui.singleton.show_msg(e_ui_msg_type._e_normal, _resp._error, e_ui_msg._e_ok, null, null, null);
				}
				mgr_gui.singleton.web_pause_stop();
				return;
			}

			// The full guild info in the reply replaces the local guild data through
			// set_guild_info.
			singleton._user_info.set_guild_info(_resp._st_guild);
			mgr_gui.singleton.web_pause_stop();

			//	if we have call back.
			if (_on_guild_info_rep__callback != null)
			{
				object[] _params = { _b_success };
				_on_guild_info_rep__callback(_params);
				_on_guild_info_rep__callback = null;
			}
		}


		//-------------------------------------------------
		//
		//  Guild Joinable List.
		//

		public void send_guild_joinable_list_req(on_req__callback p_callback = null)
		{
			//	지금부터 보낼 패킷을 생성합니다.
			packet_guild_joinable_list.request packet_req = new packet_guild_joinable_list.request();
			packet_guild_joinable_list packet = new packet_guild_joinable_list();
			{
				packet._request = packet_req;
			}

			if (p_callback != null)
			{
				register_on_rep_callback_with_packet(packet, out _on_guild_joinable_list_rep__callback, p_callback);
			}

			mgr_gui.singleton.request_req_loading(4f, null);

			//	패킷요청.
			request(packet);
		}


		void on_guild_joinable_list_rep(packet_guild_joinable_list.response _resp)
		{
			Debug.Log("on_guild_joinable_list_rep");
			if (web_test_scene.is_web_test())
			{
				return;
			}

			bool _b_success = true;
			if (string.Empty != _resp._error)
			{
				_b_success = false;
				// The raw error text is shown directly, without being mapped through
				// get_str_guild_msg.
				mgr_gui.singleton.show_msg(e_ui_msg_type._e_normal, _resp._error, e_ui_msg._e_ok, null, null, null);
				mgr_gui.singleton.web_pause_stop();
				return;
			}

			// The search results replace the stored list by reference.
			singleton._user_info._st_guild_search_info_list = _resp._st_guild_search_info_list;
			mgr_gui.singleton.web_pause_stop();

			//	if we have call back.
			if (_on_guild_joinable_list_rep__callback != null)
			{
				object[] _params = { _b_success };
				_on_guild_joinable_list_rep__callback(_params);
				_on_guild_joinable_list_rep__callback = null;
			}
		}


		//-------------------------------------------------
		//
		//  Guild Kickout.
		//

		public void send_guild_kickout_req(string _guild_id, string _target_user_id, on_req__callback p_callback = null)
		{
			// The empty-id guard stops the kickout before any packet, callback registration or
			// loading indicator.
			if (_guild_id == string.Empty)
			{
				string _msg = "Maybe You is kickouted";
				mgr_gui.singleton.show_msg(e_ui_msg_type._e_normal, _msg, e_ui_msg._e_ok, null, null, null);
				return;
			}

			//	지금부터 보낼 패킷을 생성합니다.
			packet_guild_kickout.request packet_req = new packet_guild_kickout.request();
			{
				packet_req._guild_id = _guild_id;
				packet_req._target_user_id = _target_user_id;
			}
			packet_guild_kickout packet = new packet_guild_kickout();
			{
				packet._request = packet_req;
			}

			if (p_callback != null)
			{
				// The callback is registered only when one is given, like the other guild sends,
				// and the loading indicator starts just before the request.
				register_on_rep_callback_with_packet(packet, out _on_guild_kickout_rep__callback, p_callback);
			}

			mgr_gui.singleton.request_req_loading(4f, null);

			//	패킷요청.
			request(packet);
		}

	}
}
