/*
 * Runs the client side of many server request/response pairs on the web singleton. Each send_
 * method builds a packet request from cached user info and passes it to request, and the matching
 * on_..._rep method applies the reply to local state such as user info, inventory, avatar teams
 * and the mail list. Several sends start a loading state with request_req_loading, which the reply
 * ends with web_pause_stop. Callback-based sends store the caller's callback in a per-packet field
 * through register_on_rep_callback_with_packet; the reply calls it once with a result array
 * beginning with true and then clears it. Party deploy and reset count also run a wait flow
 * through mgr_gui, where a polled flag and a UI callback finish the request.
 */
#define LOG_TIME_DIFFERNCE

using System;
using System.Collections.Generic;
using ZENVOVIA;
using UnityEngine;

using MiniJSON;
using Lidgren.Network;
using CodeStage.AntiCheat.ObscuredTypes;

namespace FenteRio
{
	public partial class web : MonoBehaviour
	{
		/// <summary>
		/// Sends a dev command that creates one avatar or one item from a table code, serialized as
		/// a JSON object with a single "code" key; any other content type sends nothing.
		/// </summary>
		public void dev_cheat_create_content(e_content_type _e_content_type, uint _code)
		{
			switch (_e_content_type)
            {
				case e_content_type.e_avatar:
					Dictionary<string, object> _cmd_parameter0 = new Dictionary<string, object>();
					_cmd_parameter0.Add("code", _code);
					send_dev_cmd_req("CREATE_AVATAR", Json.Serialize(_cmd_parameter0));
					break;
				case e_content_type.e_item:
					Dictionary<string, object> _cmd_parameter1 = new Dictionary<string, object>();
					_cmd_parameter1.Add("code", _code);
					send_dev_cmd_req("CREATE_ITEM", Json.Serialize(_cmd_parameter1));
					break;
            }
        }

		/// <summary>
		/// Sends a dev command that writes cash and coin through an st_player_update, using its
		/// json_stringfy output as the command body.
		/// </summary>
		public void dev_cheat_money(uint _cash, uint _coin)
		{
			// Both amounts are unsigned, so this returns only when both are zero; cash 0 with coin
			// 500 still sends, with _cash left at 0.
			if (_cash <= 0 && _coin <= 0) {
				return;
			}
			st_player_update _st_player_update = new st_player_update();
			_st_player_update._cash = _cash;
			_st_player_update._coin = _coin;
			send_dev_cmd_req("UPDATE_PLAYER", _st_player_update.json_stringfy());
		}

		/// <summary>
		/// Sends the gacha's cost type, cost and balance under the player's aid, and starts the
		/// loading state that on_gacha_play_rep stops on its non-null path.
		/// </summary>
		public void send_gacha_play_req(ulong _gacha_id, e_cost_type _e_cost_type, uint _cost, ulong _balance = 0)
		{
			packet_gacha_play.request _request = new packet_gacha_play.request ();
			_request._aid = _user_info._aid;
			_request._gacha_id = _gacha_id;
			_request._e_cost_type = _e_cost_type;
			_request._cost = _cost;
			_request._balance = _balance;
			packet_gacha_play _packet = new packet_gacha_play();
			_packet._request = _request;
			
			mgr_gui.singleton.request_req_loading(4f);
			request(_packet);
		}
		
		/// <summary>
		/// The entries are synced into user_info, then each becomes a local avatar container or an
		/// inventory item keyed by its server id; other content types get neither. A null list
		/// returns before web_pause_stop, so the loading state started by send_gacha_play_req is
		/// not stopped on that path.
		/// </summary>
		void on_gacha_play_rep(List<st_content_create> p_list)
		{
			if (null == p_list)
			{
				Debug.Log("on_gacha_play_rep start : list is  null");
				return;
			}
			
			mgr_gui.singleton.web_pause_stop();

			// Syncs the created contents into user_info before the loop builds local avatar
			// containers and inventory items for them.
			_user_info.sync_st_content_create_list(p_list);
			obj_control _obj_control = mgr_obj.singleton.get_self_control();
			foreach (st_content_create _st_content_create in p_list)
			{
				if (e_content_type.e_avatar == _st_content_create._e_content_type)
				{
					obj_container _obj_container = obj_control.create_avatar_container_with_st_content_create(_st_content_create);
				}
				else if (e_content_type.e_item == _st_content_create._e_content_type)
				{
					storage_item _storage_item = new storage_item();
					_storage_item._db_id = _st_content_create._id;
					_storage_item.set_item_table_id((int)_st_content_create._code);
					bool is_success = null != mgr_inven.singleton.create_and_add_item_from_storage_item(
						obj_control.get_user_aid()	
						, _storage_item, null);
				}
			}
			
			Debug.Log(string.Format("on_gacha_play_rep : count : {0}", p_list.Count));
		}
		
		/// <summary>
		/// Gifting has three steps: look up the buddy by aid, check the gift history, and record
		/// the gift before sending. An unknown aid or a refused gift sends nothing.
		/// </summary>
		public void send_gift_battery_req(string _to_aid)
		{
			st_buddy _st_buddy = _user_info._st_buddy_infos.get_st_buddy(_to_aid);
			if (null == _st_buddy)
			{
				Debug.Log(string.Format("user_id : {0} 에 해당하는 st_buddy 정보를 찾을 수 없습니다.", _to_aid));
				return;
			}
			
			// Eligibility is looked up by the buddy's account id, not by the aid passed in.
			if (false == _user_info._kakao_msg_history_info.is_gift_enable(_st_buddy._account_id))
			{
				Debug.Log(string.Format("{0} 유저에게 에너지를 선물할 수 없습니다. is_gift_enable is false !!", _st_buddy._account_id));
				return;
			}
			
			// The gift is recorded before the request goes out, and on_gift_battery_rep only logs,
			// so nothing removes this entry if the server rejects the gift.
			_user_info._kakao_msg_history_info.add_gift_info(_to_aid);
			
			packet_gift_battery.request _request = new packet_gift_battery.request ();
			_request._aid = _user_info._aid;
			_request._to_aid = _to_aid;
			packet_gift_battery _packet = new packet_gift_battery();
			_packet = new packet_gift_battery();
			_packet._request = _request;
			request(_packet);
		}
		
		/// <summary>
		/// Only logs; the reply changes no local state.
		/// </summary>
		void on_gift_battery_rep(packet_gift_battery.response _resp)
		{
			Debug.Log("on_gift_battery_rep");
		}
		
		/// <summary>
		/// Works like send_gift_battery_req. The invite history is checked and written by account
		/// id, and the entry is added before the request is sent.
		/// </summary>
		public void send_invite_kakao_req(string _invite_account_id)
		{
			if (false == _user_info._kakao_msg_history_info.is_invite_enable(_invite_account_id))
			{
				Debug.Log(string.Format("{0} 유저를 초대할 수 없습니다. is_invite_enable is false !!", _invite_account_id));
				return;
			}

			_user_info._kakao_msg_history_info.add_invite_info(_invite_account_id);
			
			packet_invite_kakao.request _request = new packet_invite_kakao.request ();
			_request._aid = _user_info._aid;
			_request._invite_account_id = _invite_account_id;
			packet_invite_kakao _packet = new packet_invite_kakao();
			_packet = new packet_invite_kakao();
			_packet._request = _request;
			request(_packet);
		}

		public void on_invite_kakao_rep(packet_invite_kakao.response _resp)
		{
			Debug.Log("on_invite_kakao_rep");
		}
		
		/// <summary>
		/// Starts login. It clears the stored login result to e_none and keeps the buddy account id
		/// list so that on_login_rep can compare its hash with the server's.
		/// </summary>
		public void send_login_req(string _device_id, string _account_id, string _nickname, List<string> _kakao_buddy_account_id_list)
		{
			_e_login_result = e_login_result.e_none;
			this._kakao_buddy_account_id_list = _kakao_buddy_account_id_list;
			
			packet_login.request _request = new packet_login.request ();
            // A stored account id that is non-null and non-empty takes precedence over the
            // _account_id argument; the argument is used only when the stored one is null or
            // empty.
            if (string.Empty != this._account_id && false == string.IsNullOrEmpty(this._account_id) && 0 < this._account_id.Length)
            {
				_request._account_id = this._account_id;
			}
            else
            {
				_request._account_id = _account_id;
			}
			// Sends Unity's RuntimePlatform value as a uint.
			_request._app_platform = (uint)Application.platform;
			// When the market is still unset (0), the request reports GOOGLE instead of leaving the
			// field unset. send_relogin_req applies the same rule.
			_request._market_type = (uint)(default(e_market_type) == mgr_charge.singleton._e_market ? e_market_type.GOOGLE : mgr_charge.singleton._e_market);
			_request._device_id = _device_id;
			_request._nickname = _nickname;
			_request._bundle_ver = _player_setting_identification.current.version;
			_request._acc_type = mgr_wrap_native.singleton._login._type;
			// Sends the attendance table group and version held locally; on_login_rep saves a new
			// attendance table only when the reply's _table_attendance_json_str is non-empty.
			_request._attendance_table_group_num = _db_basis_info._attend_reward_basis_info._group_num;
			_request._attendance_table_version = _db_basis_info._attend_reward_basis_info._version;

			packet_login _packet = new packet_login();
			_packet._request = _request;
			request(_packet);
		}
		
		/// <summary>
		/// On any result other than e_succeed, the reply goes to on_login_result and the method
		/// returns before a token is stored or any data is loaded.
		/// </summary>
		void on_login_rep(packet_login.response _resp)
		{
			Debug.Log("on_login_rep");
			if (e_login_result.e_succeed != _resp._e_login_result)
			{
				on_login_result(_resp._e_login_result, _resp);
				return;
			}

			// Both values are kept for later calls: send_relogin_req resends _server_open_unxs,
			// and send_logout_req does nothing while _token is null or empty.
			_token = _resp._token;
			_server_open_unxs = _resp._server_open_unxs;
			
			Debug.Log("TOKEN received");
			
			// Loads in order: basis tables first, then user info, then default weapons, which are
			// built from the user info just loaded.
			_db_basis_info.load(_resp);
			_user_info.load(_resp, m_event_scheduler);
			_user_info.build_avatar_default_weapon();
			singleton._user_info._lobby_ui_new_info._b_Newmail = _resp._has_mail;
            singleton._user_info._lobby_ui_new_info._b_first_ui_open = true;
            Debug.Log("server_unix_now : " + util.server_unix_now_sec());
			
			// With a non-empty buddy list, its hash is compared to the server's _sns_hash. On a
			// mismatch the list is upserted and the method returns early, which skips the buddy
			// select, the attendance table save and the lobby first-action flag.
			if (null != _kakao_buddy_account_id_list && 0 < _kakao_buddy_account_id_list.Count)
			{
				int _sns_hash_list = util.get_string_hash_code(_kakao_buddy_account_id_list);
				if (_resp._sns_hash != _sns_hash_list)
                {
					// 로그인 후 sns 최신화에서 갱신
                    send_buddy_upsert_sns_req(_sns_hash_list, _kakao_buddy_account_id_list);
                    return;
				}
			}
			
			// The buddy list is fetched only when _e_login_result is e_not_process. send_login_req
			// set it to e_none, so this needs another assignment before the reply arrives.
			if (e_login_result.e_not_process == _e_login_result)
			{
				send_buddy_select_req(false);
			}
			
            // 출석 이벤트 테이블이 갱신되었다면.
            if (_resp._table_attendance_json_str != string.Empty)
            {
                // Saves the new attendance table JSON and then reloads it, so the in-memory basis
                // info matches what was saved.
                _db_basis_info._attend_reward_basis_info.save(_resp._table_attendance_json_str);
                _db_basis_info._attend_reward_basis_info.load();
            }

			// Reached only on a successful login whose buddy hash matched or which had no buddy
			// list.
			mgr_gui.singleton._b_lobby_first_action = true;
		}
		
		public void send_logout_req()
		{
			// Without a token, no logout packet is sent, so on_logout_rep never runs and the
			// application does not quit through this path.
			if (string.IsNullOrEmpty(_token)) { return; }
			packet_logout _packet = new packet_logout();
			request(_packet);
		}
		
		/// <summary>
		/// Quits the application whatever the reply contains.
		/// </summary>
		void on_logout_rep(packet_logout.response _resp)
		{
			Application.Quit();
		}
		
		/// <summary>
		/// Claims a mail's attachments. A null id sends nothing, but an empty string is still sent.
		/// It starts the loading state that on_mail_recv_attach_rep stops.
		/// </summary>
		public void send_mail_recv_attached_req(string _mail_id)
		{
			if (null == _mail_id)
			{
				return;
			}
			
			packet_mail_recv_attached.request _request = new packet_mail_recv_attached.request ();
			_request._aid = _user_info._aid;
			_request._mail_id = _mail_id;
			packet_mail_recv_attached _packet = new packet_mail_recv_attached();
			_packet = new packet_mail_recv_attached();
			_packet._request = _request;

			mgr_gui.singleton.request_req_loading(4f);
			request(_packet);
		}
		
		/// <summary>
		/// Contents already synced into user info are materialised as avatars or items: each avatar
		/// gets its container, each item its inventory item keyed by its server id.
		/// </summary>
		void create_st_content_create_list(List<st_content_create> p_list)
		{
			if (null == p_list)
			{
				return;
			}
			foreach (st_content_create _st_content_create in p_list)
			{
				if (e_content_type.e_avatar == _st_content_create._e_content_type)
				{
					obj_control.create_avatar_container_with_st_content_create(_st_content_create);
				}
				else if (e_content_type.e_item == _st_content_create._e_content_type)
				{
					storage_item _storage_item = new storage_item();
					_storage_item._db_id = _st_content_create._id;
					_storage_item.set_item_table_id((int)_st_content_create._code);
					mgr_inven.singleton.create_and_add_item_from_storage_item(obj_control.get_user_aid(), _storage_item, null);
				}
			}
		}

		/// <summary>
		/// The loading state is stopped first, so every return path below ends it. Contents go into
		/// user info and are then materialised; a player update, if present, is applied to cash and
		/// coin state.
		/// </summary>
		void on_mail_recv_attach_rep(packet_mail_recv_attached.response _resp)
		{
			mgr_gui.singleton.web_pause_stop();
			if (null != _resp._st_content_create_list 
				&& 0 != _resp._st_content_create_list.Count)
			{
				_user_info.sync_st_content_create_list(_resp._st_content_create_list);
				create_st_content_create_list(_resp._st_content_create_list);
				
				foreach (st_content_create _st_content_create in _resp._st_content_create_list)
				{
					Debug.Log("on_mail_recv_attached_rep :" + _resp._mail_id + "," +  _st_content_create._e_content_type.ToString());
                }
			}
			
			if (null != _resp._st_player_update)
			{
				_user_info._st_player.set_st_player_update(_resp._st_player_update, _user_info._game_coin_mng, m_event_scheduler);
			}

			// The mail is deleted locally even when the reply carried no contents and no player
			// update. bRefresh then marks the GUI for redraw.
			List<string> _mail_id_list = new List<string>() { _resp._mail_id };
			_user_info._mail_info.delete_st_mail_info(_mail_id_list);
            mgr_gui.singleton.bRefresh = true;
        }
		
		/// <summary>
		/// Asks for mail after _gt_mail_id and sends the last-read GM mail id, so the reply can
		/// carry a newer one.
		/// </summary>
		public void send_mail_select_req(string _gt_mail_id)
		{
			packet_mail_select.request _request = new packet_mail_select.request ();
			_request._aid = _user_info._aid;
			_request._gt_mail_id = _gt_mail_id;
			_request._last_read_gm_mail_id = _user_info._st_player._last_read_gm_mail_id;

			mgr_gui.singleton.request_req_loading(4f);

			// Creates an empty mail container when none exists, so on_mail_select_rep can call
			// get_mail_list on a non-null _mail_info.
			if (null == _user_info._mail_info)
			{
				_user_info._mail_info = new st_mail_infos();
			}
			
			packet_mail_select _packet = new packet_mail_select();
			_packet._request = _request;
			request(_packet);
		}
		
		void on_mail_select_rep(packet_mail_select.response _resp)
		{
			if (null != _resp._st_mail_list)
			{
				Debug.Log("on_mail_select_rep : " + _resp._st_mail_list.Count);
			}

			// An empty id leaves the stored last-read GM mail id unchanged.
			if (string.Empty != _resp._last_read_gm_mail_id)
			{
				_user_info._st_player._last_read_gm_mail_id = _resp._last_read_gm_mail_id;
			}
			
			// Merge rule: when the local list already has mail, the reply is inserted into it;
			// when the local list is null or empty, it is initialised from the reply.
			List<st_mail> _st_mail_list = singleton._user_info._mail_info.get_mail_list();
			if (null != _st_mail_list)
			{
				if (0 < _st_mail_list.Count)
				{
					_user_info._mail_info.insert_st_mail_info(_resp._st_mail_list);
				}
				else
				{
					_user_info._mail_info.init_st_mail_info(_resp._st_mail_list);
				}
			}
			else
			{
				_user_info._mail_info.init_st_mail_info(_resp._st_mail_list);
			}
			
			List<string> _aid_list;
			List<st_mail> _away_team_mail_list = new List<st_mail>();
			
			// The in-game buddy aid list serves only as a gate; when it is null, expired mail is
			// not pruned and no delegate avatar index is copied.
			_aid_list = singleton._user_info._st_buddy_infos.get_aid_list(st_buddy.e_type.e_ingame);
			if (null != _aid_list)
			{
				st_buddy _st_buddy;
				foreach (st_mail _st_mail in _user_info._mail_info.get_mail_list())
				{
					// A mail whose expiry is earlier than server time is collected here and
					// removed after the loop. Removing it from the list while iterating that same
					// list with foreach would throw InvalidOperationException.
					if (_st_mail._expire_date.HasValue && DateTime.Compare(util.server_now(), _st_mail._expire_date.Value) > 0) {
						_away_team_mail_list.Add(_st_mail);
						continue;
					}
					
					// The buddy is matched by sender name, and its delegate avatar index is copied
					// onto the mail; a mail from a sender who is not a buddy keeps its index.
					_st_buddy = singleton._user_info._st_buddy_infos.get_st_buddy_name(_st_mail._sender_name);
					if (null == _st_buddy)
					{
						continue;
					}
					_st_mail._delegate_avatar_index = _st_buddy._delegate_avatar_index;
				}
			}

			foreach (st_mail _st_mail in _away_team_mail_list ) {
				_user_info._mail_info.get_mail_list().Remove(_st_mail);
			}
		}
		
		/// <summary>
		/// Sends party layouts in copies that drop null or empty slot ids; a party with slots ["a",
		/// "", "b"] is sent as ["a", "b"] with its team, leader and name kept. _party_list must be
		/// non-null.
		/// </summary>
		public void send_mode_party_deploy_req(e_mode_party_type _e_party_type, List<st_party> _party_list, on_req__callback p_callback)
		{
			List<st_party> _tmp_party_list = null;
			// 유효성 검사
			_tmp_party_list = new List<st_party>();
			for(int team = 0; team < _party_list.Count; team++)
            {
				st_party _party = _party_list[team];
				st_party _tmp_party = new st_party();
				_tmp_party._array = new List<string>();
				for(int partynum = 0; partynum < _party._array.Count; partynum ++)
                {
					if (string.IsNullOrEmpty(_party._array[partynum]))
						continue;
					_tmp_party._array.Add(_party._array[partynum]);
				}
				_tmp_party._team = _party._team;
				_tmp_party._leader_idx = _party._leader_idx;
				_tmp_party._name = _party._name;
				_tmp_party._leader_id = _party._leader_id;
				_tmp_party_list.Add(_tmp_party);
			}
			// With no parties, the list is sent as null rather than empty.
			if (0 >= _tmp_party_list.Count)
				_tmp_party_list = null;

			packet_mode_party_deploy.request _request = new packet_mode_party_deploy.request();
			_request._e_mode_party_type = _e_party_type;
			_request._party_list = _tmp_party_list;
			packet_mode_party_deploy _packet = new packet_mode_party_deploy();
			_packet._request = _request;

			// The callback is registered into _on_mode_party_deploy_rep__callback before sending,
			// so the reply handler can find it.
			register_on_rep_callback_with_packet(_packet, out _on_mode_party_deploy_rep__callback, p_callback);
			request(_packet);
		}

		/// <summary>
		/// A pvp reply stores the first returned party, and a tpvp reply stores the whole list. An
		/// empty list is reported and leaves parties as they were, and any other type changes
		/// nothing.
		/// </summary>
		void on_mode_party_deploy_rep(packet_mode_party_deploy.response _resp)
		{
			// Returning here, or on a null list just below, leaves the registered callback in
			// place without calling it.
			if (null == _resp)
			{
				Debug.LogError("_resp is null !!");
				return;
			}

			if (null == _resp._party_list)
			{
				Debug.LogError("_resp._party_list is null !!");
				return;
			}
			
			switch (_resp._e_mode_party_type)
            {
				case e_mode_party_type.pvp:
					
					if (0 < _resp._party_list.Count)
                    {
						singleton._user_info._st_party_pvp = _resp._party_list[0];
                    }
                    else
                    {
						log_reporter.ReportError("pvp party : _resp._party_list.Count <= 0");
                    }
					break;
				case e_mode_party_type.tpvp:
					if (0 < _resp._party_list.Count)
					{
						singleton._user_info._st_party_tpvp_list = _resp._party_list;
					}
					else
					{
						log_reporter.ReportError("tpvp party : _resp._party_list.Count <= 0");
					}
					break;
			}

			// The callback is cleared after it is called, so it fires at most once per
			// registration.
			if (_on_mode_party_deploy_rep__callback != null)
			{
				object[] true_result = { true };
				_on_mode_party_deploy_rep__callback(true_result);

				_on_mode_party_deploy_rep__callback = null;
			}

		}
		
		/// <summary>
		/// Polled by mgr_gui's wait flow; it turns true once on_mode_party_deploy_req has run.
		/// </summary>
		public bool send_and_wait_server_response__mode_party_deploy__check_get_server_response()
		{
			return _get_response__on_mode_party_deploy_rep;
		}
		
		/// <summary>
		/// Unpacks the array in the order request_mode_party_deploy built it: [0] is the mode party
		/// type, [1] is the party list.
		/// </summary>
		public void send_and_wait_server_response__mode_party_deploy__send_packet(object[] p_parameters)
		{
			e_mode_party_type _e_mode_party_type = (e_mode_party_type)p_parameters[0];
			List<st_party> _party_list = (List<st_party>)p_parameters[1];

			// Passes on_mode_party_deploy_req as the packet callback, so the reply sets the wait
			// flag the poller checks.
			on_req__callback _callback = on_mode_party_deploy_req;
			singleton.send_mode_party_deploy_req(_e_mode_party_type, _party_list, _callback);
		}
		
		/// <summary>
		/// Runs when the deploy reply arrives. It sets the flag the poller reads, closes the wait
		/// popup if one was created, then calls the stored UI callback once with the reply's result
		/// array and clears it.
		/// </summary>
		public void on_mode_party_deploy_req(object[] p_parameters)
        {
			_get_response__on_mode_party_deploy_rep = true;
			if (mgr_gui.singleton.get_server_response_wait_popup_created()) {
				mgr_gui.singleton.request_finish_server_response_wait_popup();
			}

			if (_on_mode_party_deploy_rep__callback_ui != null) {
				_on_mode_party_deploy_rep__callback_ui(p_parameters);

				_on_mode_party_deploy_rep__callback_ui = null;
			}
		}
		
		/// <summary>
		/// UI entry point for a party deploy that waits for the server. The UI callback is kept in
		/// its own field, apart from the packet callback, and mgr_gui receives the send helper, its
		/// parameters, the polling check and the final callback.
		/// </summary>
		public void request_mode_party_deploy(e_mode_party_type p_mode_part_type, List<st_party> p_party_list, on_req__callback p_callback)
		{
			_on_mode_party_deploy_rep__callback_ui = p_callback;
			
			object[] _parameters = { p_mode_part_type, p_party_list };
			on_req__callback _final_callback = on_mode_party_deploy_req;
			// The flag is passed as out, so the language requires send_and_wait_server_response to
			// assign it before returning.
			mgr_gui.singleton.send_and_wait_server_response(
				out _get_response__on_mode_party_deploy_rep
				, send_and_wait_server_response__mode_party_deploy__send_packet
				, _parameters
				, send_and_wait_server_response__mode_party_deploy__check_get_server_response
				, _final_callback);
		}
		
		
		/// <summary>
		/// Logs in again with data kept from the first login and then resends the packet that was
		/// held back. Only one attempt may be outstanding: a call while _relogin_count is already 1
		/// or more quits the application with a message instead.
		/// </summary>
		public void send_relogin_req(packet _process_delay_packet)
        {
			if (1 <= singleton._relogin_count)
			{
				// 기존 process 를 취소하고 재로그인이 중단 되었다고 알림 후 종료 시킨다. 
				mgr_gui.singleton.request_quit_application("Please access again after a while.");

				return;
			}
			
			// The count goes from 0 to 1 here and is reset to 0 only in on_relogin_rep, so a
			// second call before that reply takes the quit path.
			singleton._relogin_count++;

			packet_relogin.request _request = new packet_relogin.request ();
			
			// 로긴 후 생성 된 값.
			_request._aid = _user_info._st_player._aid;
			_request._app_platform = (uint)Application.platform;
			_request._market_type = (uint)(default(e_market_type) == mgr_charge.singleton._e_market ? e_market_type.GOOGLE : mgr_charge.singleton._e_market);
			_request._bundle_ver = _player_setting_identification.current.version;
			// 로긴 후 받은 값.
			_request._server_open_unxs = _server_open_unxs;
			_request._buddy_version = _user_info._st_buddy_infos._version;

			packet_relogin _packet = new packet_relogin();
			_packet._request = _request;
			// Pauses web traffic for this packet's pid and passes on_web_pause_time_out as the
			// handler for when the pause runs out.
			mgr_gui.singleton.web_pause_start(_packet._pid, 10f, on_web_pause_time_out);
			// The held-back packet is kept so on_relogin_rep can resend it once the new token is
			// in place.
			__process_delay_packet = _process_delay_packet;
			request(_packet);
		}

		void on_relogin_rep(packet_relogin.response _resp)
		{
			Debug.Log("on_relogin_rep");
			
			singleton._relogin_count = 0;
			
			// The token is replaced before the held packet is resent. Its _st_error is cleared so
			// it is sent without the earlier failure attached.
			_token = _resp._token;
			if (null != __process_delay_packet)
            {
				__process_delay_packet._st_error = null;
				request(__process_delay_packet);
			}
			mgr_gui.singleton.web_pause_stop();
		}
		
		
		/// <summary>
		/// Asks the server to reset a play counter and registers p_callback to run when the reply
		/// arrives.
		/// </summary>
		public void send_reset_count_req(e_reset_count_type _e_reset_count_type, on_req__callback p_callback)
		{
			packet_reset_count.request _request = new packet_reset_count.request ();
			_request._e_reset_count_type = _e_reset_count_type;
			packet_reset_count _packet = new packet_reset_count();
			_packet._request = _request;
			
			register_on_rep_callback_with_packet(_packet, out _on_reset_count_rep__callback, p_callback);
			request(_packet);
		}

		void on_reset_count_rep(packet_reset_count.response _resp)
		{
			if (null == _resp)
			{
				Debug.LogError("_resp is null !!");
				return;
			}
			
            // Any _error other than the empty string, null included, returns here without calling
            // the registered callback, which stays set.
            if (String.Empty != _resp._error)
            {
				return;
            }
            // For PVP and TPVP the remaining count is set from the reply and the next play time is
            // cleared. Other types only apply the player update below.
            if (_resp._e_reset_count_type == e_reset_count_type.PVP)
            {
				_user_info._st_pvp2_info._remain_cnt = _resp._set_count;
				_user_info._st_pvp2_info._next_play_tm = null;
			}
            else if (_resp._e_reset_count_type == e_reset_count_type.TPVP)
            {
				_user_info._st_tpvp_info._remain_cnt = _resp._set_count;
				_user_info._st_tpvp_info._next_play_tm = null;
			}
			if (_user_info._st_player != null && _resp._st_player_update != null)
            {
				_user_info._st_player.set_st_player_update(_resp._st_player_update, _user_info._game_coin_mng, m_event_scheduler);
            }

			if (_on_reset_count_rep__callback != null)
            {
				object[] result = { true };
				_on_reset_count_rep__callback(result);

				_on_reset_count_rep__callback = null;
			}
		}

		/// <summary>
		/// Polled by the wait flow; it turns true once on_reset_count_req has run.
		/// </summary>
		public bool send_and_wait_server_response__reset_count__check_get_server_response()
		{
			return _get_response__on_reset_count_rep;
		}

		/// <summary>
		/// Reads the reset type from index 0 of the array built by request_reset_count.
		/// </summary>
		public void send_and_wait_server_response__reset_count__send_packet(object[] p_parameters)
		{
			e_reset_count_type _e_reset_count_type = (e_reset_count_type)p_parameters[0];

			on_req__callback _callback = on_reset_count_req;
			singleton.send_reset_count_req(_e_reset_count_type, _callback);
		}


		// request(_request) 호출하고 기다려야 할 경우 사용.
		public void on_reset_count_req(object[] p_parameters)
		{
			// Works like on_mode_party_deploy_req: it sets the polled flag, closes the wait popup
			// if one exists, and calls the UI callback once.
			_get_response__on_reset_count_rep = true;
			if (mgr_gui.singleton.get_server_response_wait_popup_created()) {
				mgr_gui.singleton.request_finish_server_response_wait_popup();
			}

			if (_on_reset_count_rep__callback_ui != null) {
				_on_reset_count_rep__callback_ui(p_parameters);

				_on_reset_count_rep__callback_ui = null;
			}
		}

		/// <summary>
		/// UI entry point for a count reset that waits for the server. It passes the same five
		/// pieces to send_and_wait_server_response as request_mode_party_deploy does.
		/// </summary>
		public void request_reset_count(e_reset_count_type p_type, on_req__callback p_callback)
		{
			_on_reset_count_rep__callback_ui = p_callback;

			object[] _parameters = { p_type};
			on_req__callback _final_callback = on_reset_count_req;
			mgr_gui.singleton.send_and_wait_server_response(
				out _get_response__on_reset_count_rep
				, send_and_wait_server_response__reset_count__send_packet
				, _parameters
				, send_and_wait_server_response__reset_count__check_get_server_response
				, _final_callback);
		}

		public void send_select_random_helper_req()
		{
			packet_select_random_helper.request _request = new packet_select_random_helper.request ();
			_request._aid = _user_info._aid;
			packet_select_random_helper _packet = new packet_select_random_helper();
			_packet = new packet_select_random_helper();
			_packet._request = _request;
			request(_packet);
		}
		
		void on_select_random_helper_rep(packet_select_random_helper.response _resp)
		{
			Debug.Log("on_select_random_helper_rep");
		}
		
		public void send_select_user_info_by_account_id(List<string> _account_id_list)
		{
			packet_select_user_info_by_account_id.request _request = new packet_select_user_info_by_account_id.request ();
			_request._aid = _user_info._aid;
			_request._account_id_list = _account_id_list;
			packet_select_user_info_by_account_id _packet = new packet_select_user_info_by_account_id();
			_packet = new packet_select_user_info_by_account_id();
			_packet._request = _request;
			request(_packet);
		}
		
		void on_select_user_info_by_account_id_rep(packet_select_user_info_by_account_id.response _resp)
		{
			Debug.Log("on_select_user_info_by_account_id_rep");
		}
		
		public void send_select_user_update_info(List<string> _aid_list)
		{
			// A null or empty aid list sends nothing.
			if (null == _aid_list || 0 >= _aid_list.Count)
			{
				return;
			}
			
			packet_select_user_update_info.request _request = new packet_select_user_update_info.request();
			_request._aid = _user_info._aid;
			_request._aid_list = _aid_list;
			packet_select_user_update_info _packet = new packet_select_user_update_info();
			_packet = new packet_select_user_update_info();
			_packet._request = _request;
			request(_packet);
		}
		
		void on_select_user_update_info_rep(packet_select_user_update_info.response _resp)
		{
			Debug.Log("on_select_user_update_info_rep");
			// Hands the reply's refresh list to the buddy infos to update the stored buddies.
			_user_info._st_buddy_infos.set_update_info(_resp._st_buddy_refresh_list);
		}
		
		public void send_test_req(string _cmd)
		{
			Debug.Log("send_test_req");
			packet_test.request _request = new packet_test.request ();
			packet_test _packet = new packet_test();
			_packet = new packet_test();
			_packet._request = _request;
			_request._aid = _user_info._aid;
			_request._cmd = _cmd;
			request(_packet);
		}
		
		void on_test_rep(packet_test.response _resp)
		{
			if (null == _resp)
			{
				return;
			}
		}
		
		void on_time_charge_game_coin_rep(packet_time_charge_game_coin.response _resp)
		{
		}
		
		/// <summary>
		/// Reports the experience the current team earned; on_update_game_result_rep adds the
		/// amount the server returns.
		/// </summary>
		public void send_update_game_result(uint _avatar_acqu_exp)
		{
			packet_update_game_result.request _request = new packet_update_game_result.request();
			_request._avatar_acqu_exp = _avatar_acqu_exp;
			packet_update_game_result _packet = new packet_update_game_result();
			_packet._request = _request;
			request(_packet);
		}
		
		void on_update_game_result_rep(packet_update_game_result.response _resp)
		{
			Debug.Log("on_update_game_result_rep");

			// Each avatar of the current team gains the returned amount; an avatar at 100 exp with
			// 30 acquired ends at 130. The value is cast through uint because _exp is an
			// ObscuredUInt.
			List<st_avatar> _st_avatar_list = _user_info.get_current_team_st_avatar_list();
			if (null != _st_avatar_list && 0 < _st_avatar_list.Count)
			{
				foreach (st_avatar _st_avatar in _st_avatar_list)
				{
					_st_avatar._exp = (ObscuredUInt)((uint)_st_avatar._exp + _resp._avatar_acqu_exp);
					Debug.Log(string.Format("increase st_avatar({0}) : exp : {1} : current_exp : {2}", _st_avatar._id, _resp._avatar_acqu_exp, _st_avatar._exp));
				}
			}

			// Quest progress is updated only when the quest manager exists.
			if (null != mgr_quest.singleton)
            {
				mgr_quest.singleton.apply_update_game_result(_resp);
			}
		}
		
		/// <summary>
		/// Sends the delete-account packet with no request body.
		/// </summary>
		public void send_delete_account_req()
		{
			packet_delete_account _packet = new packet_delete_account();
			request(_packet);
		}
		
		void on_delete_account_rep()
		{
            Debug.Log("계정이 삭제 되었습니다.");
		}
		
		public void send_idp_change_req(string _change_accont_id, string _select_type = "none") //select_type : 데이터 선택 유형 none | contents | past
		{
			packet_idp_change.request _request = new packet_idp_change.request();
			_request._change_accont_id = _change_accont_id;
			_request._change_account_type = mgr_wrap_native.singleton._login._type;
			_request._select_type = _select_type;
			packet_idp_change _packet = new packet_idp_change();
			_packet._request = _request;
			request(_packet);
		}
		
		/// <summary>
		/// On an error, "Select required" opens the data-selection UI, and any other error is only
		/// logged. Both return before the account id changes.
		/// </summary>
		void on_idp_change_rep(packet_idp_change.response _resp)
		{
			Debug.Log("on_idp_change_rep");
			if (String.Empty != _resp._err)
			{
				switch (_resp._err)
				{
					case "Select required":
						Debug.Log("Select required");
						mgr_gui.singleton.request_sns_select_required();
						break;
					default:
						Debug.LogError("not defined idp_change err RECV " + _resp._err);
						break;
				}
				return;
			}
			Debug.Log("idp_change succeed : select_type is " + _resp._select_type + ", change_account_id is " + _resp._change_accont_id);
			// The account id is changed first. A "past" selection then ends through
			// on_finish_idp_change_past, and any other value through on_finish_idp_change_curr.
			_user_info.change_account_id(_resp._change_accont_id);

			if ("past" == _resp._select_type)
            {
				Debug.Log("idp_change_selected is past data then app restart");
				mgr_gui.singleton.on_finish_idp_change_past();
			}
			else
            {
				mgr_gui.singleton.on_finish_idp_change_curr();
			}
		}

		/// <summary>
		/// Changes the delegate avatar and registers p_callback for the reply.
		/// </summary>
		public void send_delegate_avatar_change_req(string _avatar_id, web.on_req__callback p_callback)
		{
			packet_delegate_avatar_change.request _request = new packet_delegate_avatar_change.request();
			_request._avatar_id = _avatar_id;
			packet_delegate_avatar_change _packet = new packet_delegate_avatar_change();
			_packet._request = _request;

			register_on_rep_callback_with_packet(_packet, out _on_delegate_avatar_change_rep__callback, p_callback);
			request(_packet);

			// Quest end stays locked from this send until on_delegate_avatar_change_rep clears it
			// after running the callback.
			mgr_quest.singleton._lock_quest_end = true;
		}

		void on_delegate_avatar_change_rep(packet_delegate_avatar_change.response _resp)
        {
			Debug.Log("on_delegate_avatar_change_rep");

			// Finds the local avatar container by the server's avatar id and makes it the
			// delegate.
			obj_control _obj_control = mgr_obj.singleton.get_self_control();
			obj_container _obj_container = _obj_control.find_obj_container_with_db_id(_resp._avatar_id);
			_obj_control.set_delegate_avatar(_obj_container);

			if (_on_delegate_avatar_change_rep__callback != null)
            {
				object[] result = { true };
				_on_delegate_avatar_change_rep__callback(result);

				_on_delegate_avatar_change_rep__callback = null;
			}

			mgr_quest.singleton._lock_quest_end = false;
		}
		
		/// <summary>
		/// Places an avatar into a team slot; the team number is sent as given.
		/// </summary>
		public void send_party_avatar_deploy_req(string _avatar_id, int _team, int _array_idx, web.on_req__callback p_callback = null)
        {            
			packet_party_avatar_deploy.request _request = new packet_party_avatar_deploy.request();
			_request._avatar_id = _avatar_id;
			_request._team = _team;
			_request._array_idx = _array_idx;
			packet_party_avatar_deploy _packet = new packet_party_avatar_deploy();
			_packet._request = _request;
			
			register_on_rep_callback_with_packet(_packet, out _on_party_avatar_deploy_rep__callback, p_callback);
			request(_packet);
		}

		/// <summary>
		/// The team number goes to register_avatar_container_to_team unchanged, while the removal
		/// and recommend handlers subtract 1 from theirs.
		/// </summary>
		void on_party_avatar_deploy_rep(packet_party_avatar_deploy.response _resp)
        {
			int _team = _resp._team;
			
			obj_control _obj_control = mgr_obj.singleton.get_self_control();
			obj_container _obj_container = _obj_control.find_obj_container_with_db_id(_resp._avatar_id);
			// With no matching container, an error is reported and the callback stays registered
			// without being called.
			if (null == _obj_container)
            {
				log_reporter.ReportError("fail to get obj container with db id.");
				return;
            }
			mgr_avatar_team.singleton.register_avatar_container_to_team(_obj_container, _team, _resp._array_idx);
			

			if (_on_party_avatar_deploy_rep__callback != null)
			{
				// The result array also carries the team and slot index, so callers get { true,
				// team, index } rather than just { true }.
				object[] result = { true, _team, _resp._array_idx };
				_on_party_avatar_deploy_rep__callback(result);

				_on_party_avatar_deploy_rep__callback = null;
			}
		}
		
		public void send_party_avatar_move_req(int _from_team, int _from_array_idx, int _to_team, int _to_array_idx, web.on_req__callback p_callback = null)
		{
			packet_party_avatar_move.request _request = new packet_party_avatar_move.request();
			_request._from_team = _from_team;
			_request._from_array_idx = _from_array_idx;
			_request._to_team = _to_team;
			_request._to_array_idx = _to_array_idx;
			packet_party_avatar_move _packet = new packet_party_avatar_move();
			_packet._request = _request;

			register_on_rep_callback_with_packet(_packet, out _on_party_avatar_move_rep__callback, p_callback);
			request(_packet);
		}
		
		/// <summary>
		/// The container in the source slot is registered at the target slot; moving slot 0 of team
		/// 1 to slot 2 of team 1 re-registers that container at 2. The team numbers go in
		/// unchanged.
		/// </summary>
		void on_party_avatar_move_rep(packet_party_avatar_move.response _resp)
        {
			int _from_team = _resp._from_team;
			int _from_array_idx = _resp._from_array_idx;
			int _to_team = _resp._to_team;
			int _to_array_idx = _resp._to_array_idx;
			
			obj_avatar_team _obj_avatar_team = mgr_avatar_team.singleton.get_avatar_team(_from_team);
			obj_container _obj_container = _obj_avatar_team.get_avatar_container_from_team_slot(_from_array_idx);
			mgr_avatar_team.singleton.register_avatar_container_to_team(_obj_container, _to_team, _to_array_idx);
			
			if (_on_party_avatar_move_rep__callback != null)
			{
				object[] result = { true };
				_on_party_avatar_move_rep__callback(result);

				_on_party_avatar_move_rep__callback = null;
			}
		}
		
		/// <summary>
		/// Applies a recommended line-up to a team. It returns without sending, and without
		/// registering p_callback, when the team has no party or the line-up equals the current
		/// one, so p_callback never runs on those paths.
		/// </summary>
		public void send_party_avatar_recommend_deploy_req(uint _team, List<string> _avatar_id_list, web.on_req__callback p_callback)
		{
			st_party _st_party = _user_info.get_st_party(_team);
			if (null == _st_party)
			{
				return;
			}

			if (_st_party.is_same_deploy(_avatar_id_list))
			{
				Debug.Log("추천 배치 형태가 기존과 동일하므로 해당요청을 스킵합니다.");
				return;
			}
			
			packet_party_avatar_recommend_deploy.request _request = new packet_party_avatar_recommend_deploy.request();
			_request._team = _team;
			_request._avatar_id_list = _avatar_id_list;
			packet_party_avatar_recommend_deploy _packet = new packet_party_avatar_recommend_deploy();
			_packet._request = _request;

			register_on_rep_callback_with_packet(_packet, out _on_party_avatar_recommend_deploy_rep__callback, p_callback);
			request(_packet);
		}
		
		void on_party_avatar_recommend_deploy_rep(packet_party_avatar_recommend_deploy.response _resp)
		{
			if (null == _resp)
			{
				Debug.LogError("_resp is null !!");
				return;
			}

			if (null == _resp._avatar_id_list)
			{
				Debug.LogError("_resp._avatar_id_list is null !!");
				return;
			}
			
			// The server's team number is turned into a zero-based index: team 1 becomes 0. The
			// team is then cleared and refilled in the order the avatar ids are listed.
			int _team_idx = ((int)_resp._team) - 1;
			mgr_avatar_team.singleton.clear_avatar_team_and_register_avatar(_team_idx, _resp._avatar_id_list);

			if (_on_party_avatar_recommend_deploy_rep__callback != null)
			{
				object[] result = { true };
				_on_party_avatar_recommend_deploy_rep__callback(result);

				_on_party_avatar_recommend_deploy_rep__callback = null;
			}
		}
		
		public void send_party_avatar_removal_req(int _team, int _array_idx, web.on_req__callback p_callback = null)
        {
			packet_party_avatar_removal.request _request = new packet_party_avatar_removal.request();
			_request._team = _team;
			_request._array_idx = _array_idx;
			packet_party_avatar_removal _packet = new packet_party_avatar_removal();
			_packet._request = _request;

			register_on_rep_callback_with_packet(_packet, out _on_party_avatar_removal_rep__callback, p_callback);
			request(_packet);
		}
		
		void on_party_avatar_removal_rep(packet_party_avatar_removal.response _resp)
        {
			// Same conversion as the recommend handler: team 1 becomes index 0, and the slot index
			// is used as received.
			int _team = _resp._team - 1;
			int _array_idx = _resp._array_idx;
			mgr_avatar_team.singleton.unregister_avater_container_from_team(_team, _array_idx);
			

			if (_on_party_avatar_removal_rep__callback != null)
			{
				object[] result = { true };
				_on_party_avatar_removal_rep__callback(result);

				_on_party_avatar_removal_rep__callback = null;
			}
		}
	}
}
