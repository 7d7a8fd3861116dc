/*
 * Sends guild and hidden-dungeon requests to the server and handles their replies for the web
 * component. Each send method builds a request packet, may register a one-shot reply callback into
 * a matching _on_..._rep__callback field through register_on_rep_callback_with_packet, often opens
 * a loading state through mgr_gui, and calls request. Most reply handlers return at once in the
 * web test scene and check the reply's error. On failure they show a message and stop loading. On
 * success they copy the reply into _user_info or hand it to mgr_quest, then call the stored
 * callback with an object array and clear the field. The state these methods share is the
 * singleton's _user_info and one callback field per request kind.
 */
using System.Collections.Generic;
using Lidgren.Network;
using schedule;
using UnityEngine;




namespace FenteRio
{
    public partial class web : MonoBehaviour
    {
		/// <summary>
		/// Handles the kickout reply. On error it shows the guild message for the code and stops
		/// loading without calling the callback. On success it only stops loading and passes [true]
		/// to the callback.
		/// </summary>
		private void on_guild_kickout_rep        (packet_guild_kickout.response            _resp)
        {
            // In the web test scene the reply is ignored entirely, so no UI, cached state or
            // callback changes.
            if (web_test_scene.is_web_test()) return;


            bool is_success = true;
            // The error is a string and only string.Empty means success, so any other value, null
            // included, takes the failure path.
            if (string.Empty != _resp._error)
            {
				is_success = false;
				// On the "NoGuildMember" code the cached guild data in _user_info is reset in
				// addition to showing the message.
				if ( _resp._error == "NoGuildMember" ){
					web.singleton._user_info.reset_guild ();

				}

                // get_str_guild_msg turns the error code into display text. The callback is not
                // called on this path.
                var message = mgr_gui.singleton.get_str_guild_msg( _resp._error );
                mgr_gui.singleton.show_msg(e_ui_msg_type._e_normal , message, e_ui_msg._e_ok);
				mgr_gui.singleton.web_pause_stop ();
                /// 에러 코드
                return;
            }

            mgr_gui.singleton.web_pause_stop ();

            // The callback is invoked once with [is_success] and then cleared, so each
            // registration serves one reply. is_success is always true at this point.
            if ( _on_guild_kickout_rep__callback != null ) {
				var parameter = new object[]{
					is_success
				};
				_on_guild_kickout_rep__callback (parameter);
				_on_guild_kickout_rep__callback = null;
			}
        }

		/// <summary>
		/// Asks the server to remove the player from their guild. The guild id is read from the
		/// cached player record rather than passed in, so _st_player must already be loaded. A
		/// reply callback is registered only when one is given.
		/// </summary>
		public void send_guild_leave_req (on_req__callback p_callback = null)
		{
			var req_packet = new packet_guild_leave.request ();

			var packet = new packet_guild_leave ();
			packet._request = req_packet;
			packet._request._guild_id = FenteRio.web.singleton._user_info._st_player._guild_id ;

			if (p_callback != null) {
				register_on_rep_callback_with_packet (packet, out _on_guild_leave_rep__callback, p_callback);
			}
			// The loading state is opened with 4f before the packet goes out. on_guild_leave_rep
			// calls web_pause_stop on both its paths.
			mgr_gui.singleton.request_req_loading( 4f );
			request (packet);
		}

		/// <summary>
		/// Handles the leave reply. The error codes "Master" and "NoGuildMember" each show a coded
		/// string from table_coding_string. Any other error code only stops loading, with no
		/// message. On success the cached guild is reset, loading stops, and the callback gets
		/// [true].
		/// </summary>
		private void on_guild_leave_rep        (packet_guild_leave.response            _resp)
		{
            if (web_test_scene.is_web_test()) return;


            bool is_success = true;
			if(string.Empty != _resp._error)
			{
				is_success = false;

                // "Master" shows the leader-cannot-secede coded string.
                if ( "Master" == _resp._error ) {
                    Debug.LogError("Master");
                    var str = table_coding_string.singleton.get_coding_string( ZENVOVIA.e_coding_string.MSG_GUILD_LEADER_CANT_GUILD_SECEDE );
                    mgr_gui.singleton.show_msg(e_ui_msg_type._e_normal, str, e_ui_msg._e_ok);
                }

				if ( _resp._error == "NoGuildMember" ){
					var message = table_coding_string.singleton.get_coding_string( ZENVOVIA.e_coding_string.ERR_MSG_NO_JOIN_GUILD_MEMBER );
					mgr_gui.singleton.show_msg(e_ui_msg_type._e_normal, message, e_ui_msg._e_ok);
					web.singleton._user_info.reset_guild ();
				}

				mgr_gui.singleton.web_pause_stop ();
				return;
			}

			// This reset runs only after a successful reply, so a failed leave keeps the local
			// guild data, except in the "NoGuildMember" case handled above.
			web.singleton._user_info.reset_guild ();

			mgr_gui.singleton.web_pause_stop ();

			if ( _on_guild_leave_rep__callback != null ) {
				var parameter = new object[]{
					is_success
				};
				_on_guild_leave_rep__callback (parameter);
				_on_guild_leave_rep__callback = null;
			}
		}

		/// <summary>
		/// Requests the guild's mercenary list, sending the given version along with the guild id.
		/// An empty guild id returns at once with no message, no loading and no callback
		/// registration. Only the empty string is rejected, so null passes this check.
		/// </summary>
		public void send_guild_mercenary_list_req        (string _guild_id, st_guild_mercenary_version _st_guild_mercenary_version,on_req__callback p_callback=null)
		{
			if (_guild_id == string.Empty) {
				return;
			}
			var req_packet = new packet_guild_mercenary_list.request ();
			req_packet._guild_id = _guild_id;
			req_packet._st_guild_mercenary_version = _st_guild_mercenary_version;

			var packet = new packet_guild_mercenary_list ();
			packet._request = req_packet;

			if (p_callback != null) {
				register_on_rep_callback_with_packet (packet, out _on_guild_mercenary_list_rep__callback, p_callback);
			}
			mgr_gui.singleton.request_req_loading( 4f );
			request (packet);
        }
        /// <summary>
        /// Handles the mercenary list reply. On error it shows the guild message and stops loading.
        /// On success it stops loading and passes [true] to the callback.
        /// </summary>
        private void on_guild_mercenary_list_rep        (packet_guild_mercenary_list.response            _resp)
        {

			bool is_success = true;
			// The cached list and version are replaced only when the response carries a version.
			// The error check below applies whether or not a version is present.
			if (_resp._st_guild_mercenary_version != null) {
				web.singleton._user_info._st_player._st_guild_mercenary_list = _resp._st_guild_mercenary_list;
				web.singleton._user_info._st_player._st_guild_mercenary_version = _resp._st_guild_mercenary_version;
                // The web test return sits inside the version branch, so in the test scene the
                // reply stops only after the cache is written. A reply with no version continues
                // to the error and callback handling.
                if (web_test_scene.is_web_test()) return;
			}

			if (string.Empty != _resp._error) {
				is_success = false;

				// The guild message is shown, the loading state is closed and the callback is
				// skipped.
				var message = mgr_gui.singleton.get_str_guild_msg (_resp._error);
				mgr_gui.singleton.show_msg(e_ui_msg_type._e_normal , message, e_ui_msg._e_ok);

				mgr_gui.singleton.web_pause_stop ();
				return;
			}

			mgr_gui.singleton.web_pause_stop ();

			if ( _on_guild_mercenary_list_rep__callback != null ) {
				var parameter = new object[]{
					is_success
				};
				_on_guild_mercenary_list_rep__callback (parameter);
				_on_guild_mercenary_list_rep__callback = null;
			}
        }

		/// <summary>
		/// Registers one of the player's avatars into a guild mercenary slot. _slot_number is
		/// 1-based and is sent as a 0-based index, so slot 3 goes out as _slot_index 2. An empty
		/// guild id shows a fixed message and returns without sending.
		/// </summary>
		public void send_guild_mercenary_register_req (string _guild_id, int _slot_number, string _target_avatar_id, on_req__callback p_callback = null)
		{
			if (_guild_id == string.Empty) {
				string str = "Maybe You is kickouted";
				mgr_gui.singleton.show_msg (e_ui_msg_type._e_normal, str, e_ui_msg._e_ok);
				return;
			}

			var req_packet = new packet_guild_mercenary_register.request ();
			req_packet._guild_id = _guild_id;
			req_packet._slot_index = _slot_number - 1;
			req_packet._avatar_id = _target_avatar_id;

			var packet = new packet_guild_mercenary_register();
			packet._request = req_packet;

			if (p_callback != null) {
				register_on_rep_callback_with_packet (packet, out _on_guild_mercenary_register_rep__callback, p_callback);
			}
			mgr_gui.singleton.request_req_loading (4f);
			request (packet);
		}

		/// <summary>
		/// Handles the register reply. On success the guild avatar list in _user_info is replaced
		/// by the server's list, and the callback runs before loading is stopped.
		/// </summary>
		private void on_guild_mercenary_register_rep (packet_guild_mercenary_register.response _resp)
		{
            if (web_test_scene.is_web_test()) return;


            bool is_success = true;
			if(string.Empty != _resp._error)
			{
				is_success = false;

				if ( _resp._error == "NoGuildMember" ){
					web.singleton._user_info.reset_guild ();
				}

				var message = mgr_gui.singleton.get_str_guild_msg( _resp._error );
				mgr_gui.singleton.show_msg(e_ui_msg_type._e_normal , message, e_ui_msg._e_ok);

				mgr_gui.singleton.web_pause_stop ();
				/// 에러 코드
				return;
			}

			// The list reference is replaced, not merged, so anything still holding the old list
			// object does not see the new entries.
			web.singleton._user_info._st_guild_avatar_list = _resp._st_guild_avatar_list;

			if ( _on_guild_mercenary_register_rep__callback != null ) {
				var parameter = new object[]{
					is_success
				};
				_on_guild_mercenary_register_rep__callback (parameter);
				_on_guild_mercenary_register_rep__callback = null;
			}

			mgr_gui.singleton.web_pause_stop ();
		}

		/// <summary>
		/// Asks to summon a guild mercenary. Unlike register and unregister, _slot_number is sent
		/// unchanged as _slot_index, so slot 3 goes out as 3. An empty guild id shows the fixed
		/// message and sends nothing.
		/// </summary>
		public void send_guild_mercenary_summon_req (string _guild_id, string _summon_aid, int _slot_number, string _target_avatar_id, on_req__callback p_callback = null)
		{
			if (_guild_id == string.Empty) {
				string str = "Maybe You is kickouted";
				mgr_gui.singleton.show_msg (e_ui_msg_type._e_normal, str, e_ui_msg._e_ok);
				return;
			}

			var req_packet = new packet_guild_mercenary_summon.request ();
			req_packet._guild_id = _guild_id;
			req_packet._slot_index = _slot_number ;
			req_packet._avatar_id = _target_avatar_id;
			req_packet._summon_aid = _summon_aid;

			var packet = new packet_guild_mercenary_summon();
			packet._request = req_packet;

			if (p_callback != null) {
				register_on_rep_callback_with_packet (packet, out _on_guild_mercenary_summon_rep__callback, p_callback);
			}
			mgr_gui.singleton.request_req_loading (4f);
			request (packet);
		}

		/// <summary>
		/// Handles the summon reply. On success it applies any player update and records the summon
		/// against the summoned user's _aid. It then calls the callback with [true,
		/// _summon_user_info], so the caller learns who was summoned.
		/// </summary>
		private void on_guild_mercenary_summon_rep(packet_guild_mercenary_summon.response resp)
		{
			if(web_test_scene.is_web_test()) return;

			bool is_success = true;
			if(string.Empty != resp._error)
			{
				is_success = false;

                if (resp._error == "NoGuildMember")
                    web.singleton._user_info.reset_guild();

				var message = mgr_gui.singleton.get_str_guild_msg (resp._error );
				mgr_gui.singleton.show_msg(e_ui_msg_type._e_normal , message, e_ui_msg._e_ok);

				mgr_gui.singleton.web_pause_stop ();    
				/// 에러 코드
				return;
			}

            // The player update is optional in the reply. When it is absent, the player's
            // currencies are left as they are.
            if (resp._st_player_update != null)
                _user_info._st_player.set_st_player_update(resp._st_player_update, _user_info._game_coin_mng, m_event_scheduler);        // (공통 재화) 길드 용병 일 때 코인 받아와서 지급 하도록

			// The summon record is keyed by _summon_user_info._aid, so every successful reply
			// needs _summon_user_info present.
			singleton._user_info._st_player.update_guild_summon_record (resp._summon_user_info._aid, resp._st_guild_mercenary_summon_record);

			if ( _on_guild_mercenary_summon_rep__callback != null ) {
				var parameter = new object[]{
					true ,
					resp._summon_user_info
				};
				_on_guild_mercenary_summon_rep__callback (parameter);
				_on_guild_mercenary_summon_rep__callback = null;
			}

			mgr_gui.singleton.web_pause_stop ();
		}

		/// <summary>
		/// Removes the avatar from a guild mercenary slot. As in register, the 1-based _slot_number
		/// is sent as a 0-based index, so slot 1 becomes 0.
		/// </summary>
		public void send_guild_mercenary_unregister_req (string _guild_id, int _slot_number , on_req__callback p_callback = null)
		{
			if (_guild_id == string.Empty) {
				string str = "Maybe You is kickouted";
				mgr_gui.singleton.show_msg (e_ui_msg_type._e_normal, str, e_ui_msg._e_ok);
				return;
			}

			var req_packet = new packet_guild_mercenary_unregister.request ();
			req_packet._guild_id = _guild_id;
			req_packet._slot_index = _slot_number - 1;

			var packet = new packet_guild_mercenary_unregister();
			packet._request = req_packet;

			if (p_callback != null) {
				register_on_rep_callback_with_packet (packet, out _on_guild_mercenary_unregister_rep__callback, p_callback);
			}
			mgr_gui.singleton.request_req_loading ( 4f );
			request (packet);
		}



		/// <summary>
		/// Handles the unregister reply. It applies the optional player update when _st_player
		/// exists, blanks the matching entry in the cached guild avatar list, calls the callback
		/// with [true], then stops loading.
		/// </summary>
		private void on_guild_mercenary_unregister_rep        (packet_guild_mercenary_unregister.response            _resp)
		{

			if(web_test_scene.is_web_test())	return;

			bool is_success = true;
			if(string.Empty != _resp._error)
			{
				is_success = false;
				if ( _resp._error == "NoGuildMember" ){
					web.singleton._user_info.reset_guild ();
				}

				var message = mgr_gui.singleton.get_str_guild_msg( _resp._error );
				mgr_gui.singleton.show_msg(e_ui_msg_type._e_normal , message, e_ui_msg._e_ok);

				mgr_gui.singleton.web_pause_stop ();
				/// 에러 코드
				return;
			}

            if (_user_info._st_player != null && _resp._st_player_update != null)
                _user_info._st_player.set_st_player_update(_resp._st_player_update, _user_info._game_coin_mng, m_event_scheduler);    // (공통 재화) 길드 용병 복구 할 때 코인 받아와서 지급 하도록

			// The entry is not removed. Its _id is set to string.Empty, so the list keeps its
			// length and order. Only the first entry whose _id equals the returned avatar id
			// changes, and with no match the list is left as is.
			System.Collections.Generic.List<st_guild_avatar> g_list =  singleton._user_info._st_guild_avatar_list;
			st_guild_avatar found = null ;
			foreach (var data in g_list) {
				if (_resp._avatar_id == data._id) {
					data._id = string.Empty;
						break;
				}

			}
			if ( _on_guild_mercenary_unregister_rep__callback != null ) {
				var parameter = new object[]{
					is_success
				};
				_on_guild_mercenary_unregister_rep__callback (parameter);
				_on_guild_mercenary_unregister_rep__callback = null;
			}
			mgr_gui.singleton.web_pause_stop ();
		}

        /// <summary>
        /// Requests the list of other guilds. The request carries no fields.
        /// </summary>
        public void send_guild_other_guild_list_req(on_req__callback p_callback = null)
        {
          
            packet_guild_other_guild_list.request req_packet = new packet_guild_other_guild_list.request();

            var packet = new packet_guild_other_guild_list();
            packet._request = req_packet;

            if (p_callback != null)
            {
                register_on_rep_callback_with_packet( packet, out _on_guild_other_guild_list_rep__callback, p_callback);
            }
            mgr_gui.singleton.request_req_loading(4f);
            request(packet);

        }
        /// <summary>
        /// Handles the other-guild list reply. On success the reply's search info list replaces
        /// _st_guild_other_info_list in _user_info, then loading stops and the callback gets
        /// [true].
        /// </summary>
        private void on_guild_other_guild_list_rep(packet_guild_other_guild_list.response _resp)
        {
            UnityEngine.Debug.Log("on_guild_other_guild_list_rep");

			if (web_test_scene.is_web_test()) return;


            bool is_success = true;
			if(string.Empty != _resp._error)
			{
				is_success = false;


				var str = mgr_gui.singleton.get_str_guild_msg (_resp._error);
				mgr_gui.singleton.show_msg(e_ui_msg_type._e_normal , str, e_ui_msg._e_ok);

				mgr_gui.singleton.web_pause_stop ();
				/// 에러 코드
				return;
            }
            web.singleton._user_info._st_guild_other_info_list = _resp._st_guild_search_info_list;

            mgr_gui.singleton.web_pause_stop();

            if (_on_guild_other_guild_list_rep__callback != null)
            {
                var parameter = new object[]{
					is_success
				};
                _on_guild_other_guild_list_rep__callback(parameter);
                _on_guild_other_guild_list_rep__callback = null;
            }
        }

        /// <summary>
        /// Searches for a guild by id, sending the id as given with no empty check. No loading
        /// state is opened here. The result is not cached and reaches the caller only through the
        /// callback.
        /// </summary>
        public void send_guild_search_req(string _guild_id , on_req__callback p_callback = null)
        {

			packet_guild_search.request req_packet = new packet_guild_search.request();
            req_packet._guild_id = _guild_id;
			var packet = new packet_guild_search();
			packet._request = req_packet;
            
			if (p_callback != null) {
				register_on_rep_callback_with_packet (packet, out _on_guild_search_rep__callback, p_callback);
			}


			request (packet);


        }
        /// <summary>
        /// Handles the search reply. The callback gets [is_success, _resp], so the caller reads the
        /// result from the response itself. On success this handler does not call web_pause_stop.
        /// </summary>
        private void on_guild_search_rep(packet_guild_search.response _resp)
        {
            UnityEngine.Debug.Log("on_guild_search_rep");
			if (web_test_scene.is_web_test()) return;


            bool is_success = true;
			if(string.Empty != _resp._error)
			{
				is_success = false;

				var str = mgr_gui.singleton.get_str_guild_msg (_resp._error);
				mgr_gui.singleton.show_msg(e_ui_msg_type._e_normal , str, e_ui_msg._e_ok);

				mgr_gui.singleton.web_pause_stop ();
				/// 에러 코드
				return;
            }

            if (_on_guild_search_rep__callback != null)
            {
                var parameter = new object[]{
					is_success,
                    _resp
				};
                _on_guild_search_rep__callback(parameter);
                _on_guild_search_rep__callback = null;
            }
        }

		/// <summary>
		/// Claims the guild top-player reward for the target avatar. An empty guild id shows the
		/// fixed message and sends nothing.
		/// </summary>
		public void send_guild_top_player_reward_req (string _guild_id, string _target_avatar_id, on_req__callback p_callback = null)
		{
			if (_guild_id == string.Empty) {
				string str = "Maybe You is kickouted";
				mgr_gui.singleton.show_msg (e_ui_msg_type._e_normal, str, e_ui_msg._e_ok);
				return;
			}

			var req_packet = new packet_guild_top_player_reward.request ();
			req_packet._guild_id = _guild_id;
			req_packet._avatar_id = _target_avatar_id;

			var packet = new packet_guild_top_player_reward();
			packet._request = req_packet;

			if (p_callback != null) {
				register_on_rep_callback_with_packet (packet, out _on_guild_top_player_reward_rep__callback, p_callback);
			}
			mgr_gui.singleton.request_req_loading (4f);
			request (packet);
		}

		/// <summary>
		/// Handles the top-player reward reply. On success it applies the optional player update,
		/// then passes _st_content_create_list first to _user_info.sync_st_content_create_list and
		/// then to create_st_content_create_list. After that the callback gets [true] and loading
		/// stops.
		/// </summary>
		private void on_guild_top_player_reward_rep        (packet_guild_top_player_reward.response            _resp)
		{
            if (web_test_scene.is_web_test()) return;


            bool is_success = true;
			if(string.Empty != _resp._error)
			{
				is_success = false;

				if ( _resp._error == "NoGuildMember" ){
					web.singleton._user_info.reset_guild ();
				}
					
				var message = mgr_gui.singleton.get_str_guild_msg( _resp._error );
				mgr_gui.singleton.show_msg(e_ui_msg_type._e_normal , message, e_ui_msg._e_ok);

				mgr_gui.singleton.web_pause_stop ();
				/// 에러 코드
				return;
			}

            if (_user_info._st_player != null && _resp._st_player_update != null)
                _user_info._st_player.set_st_player_update(_resp._st_player_update, _user_info._game_coin_mng, m_event_scheduler);    // (공통 재화) 길드 상위 유저 보상 받을 때 코인 받아와서 지급 하도록
            _user_info.sync_st_content_create_list(_resp._st_content_create_list);
            create_st_content_create_list(_resp._st_content_create_list);
			
			if ( _on_guild_top_player_reward_rep__callback != null ) {
				var parameter = new object[]{
					is_success
				};
				_on_guild_top_player_reward_rep__callback (parameter);
				_on_guild_top_player_reward_rep__callback = null;
			}
			mgr_gui.singleton.web_pause_stop ();
		}


        /// <summary>
        /// Requests the top-player reward info. The request has no fields.
        /// </summary>
        public void send_guild_top_player_reward_list_req(on_req__callback p_callback = null)
        {
          
            packet_guild_top_player_reward_list.request req_packet = new packet_guild_top_player_reward_list.request();

            var packet = new packet_guild_top_player_reward_list();
            packet._request = req_packet;

            if (p_callback != null)
            {
                register_on_rep_callback_with_packet( packet, out _on_guild_top_player_reward_list_rep__callback, p_callback);
            }
            mgr_gui.singleton.request_req_loading(4f);
            request(packet);


        }
        /// <summary>
        /// Handles that reply. On success the cached player's _st_guild_top_player_reward is
        /// replaced by the reply's value, the callback gets [true], and then loading stops.
        /// </summary>
        private void on_guild_top_player_reward_list_rep(packet_guild_top_player_reward_list.response _resp)
        {
			if (web_test_scene.is_web_test()) return;

			bool is_success = true;
			if(string.Empty != _resp._error)
			{
				is_success = false;

				var str = mgr_gui.singleton.get_str_guild_msg (_resp._error);
				mgr_gui.singleton.show_msg(e_ui_msg_type._e_normal , str, e_ui_msg._e_ok);

				mgr_gui.singleton.web_pause_stop ();
				/// 에러 코드
				return;
			}

			web.singleton._user_info._st_player._st_guild_top_player_reward = _resp._st_guild_top_player_reward;

            if (_on_guild_top_player_reward_list_rep__callback != null)
            {
                var parameter = new object[]{
					is_success
				};
                _on_guild_top_player_reward_list_rep__callback(parameter);
                _on_guild_top_player_reward_list_rep__callback = null;
            }

            mgr_gui.singleton.web_pause_stop();
        }

		/// <summary>
		/// Passes the guild master role to the target user. An empty guild id shows the fixed
		/// message and sends nothing.
		/// </summary>
		public void send_guild_transfer_master_req (string _guild_id, string _target_user_id, on_req__callback p_callback = null)
		{
			if (_guild_id == string.Empty) {
				string str = "Maybe You is kickouted";
				mgr_gui.singleton.show_msg (e_ui_msg_type._e_normal, str, e_ui_msg._e_ok);
				return;
			}

			var req_packet = new packet_guild_transfer_master.request ();
			req_packet._guild_id = _guild_id;
			req_packet._target_user_id = _target_user_id;

			var packet = new packet_guild_transfer_master ();
			packet._request = req_packet;

			if (p_callback != null) {
				register_on_rep_callback_with_packet (packet, out _on_guild_transfer_master_rep__callback, p_callback);
			}
			mgr_gui.singleton.request_req_loading (4f);
			request (packet);
		}

		/// <summary>
		/// Handles the transfer reply. No cached state changes on success. The callback gets
		/// [is_success, _resp], so the caller applies anything it needs from the response.
		/// </summary>
		private void on_guild_transfer_master_rep(packet_guild_transfer_master.response _resp)
		{

			if (web_test_scene.is_web_test ()) return;

			bool is_success = true;
			if (string.Empty != _resp._error) {
				is_success = false;

				if (_resp._error == "NoGuildMember") {
					web.singleton._user_info.reset_guild ();
				}

				var str = mgr_gui.singleton.get_str_guild_msg (_resp._error);
				mgr_gui.singleton.show_msg (e_ui_msg_type._e_normal, str, e_ui_msg._e_ok);

				mgr_gui.singleton.web_pause_stop ();
				/// 에러 코드
				return;
			}

			if (_on_guild_transfer_master_rep__callback != null) {
				var parameter = new object[]{
					is_success,
					_resp
				};
				_on_guild_transfer_master_rep__callback (parameter);
				_on_guild_transfer_master_rep__callback = null;
			}
			mgr_gui.singleton.web_pause_stop ();
		}


		/// <summary>
		/// Sends a worship for the target user together with a reward id. An empty guild id shows
		/// the fixed message and sends nothing.
		/// </summary>
		public void send_guild_worship_req (string _guild_id, string _target_user_id, string _reward_id, on_req__callback p_callback = null)
		{
			if (_guild_id == string.Empty) {
				string str = "Maybe You is kickouted";
				mgr_gui.singleton.show_msg (e_ui_msg_type._e_normal, str, e_ui_msg._e_ok);
				return;
			}

			var req_packet = new packet_guild_worship.request ();
			req_packet._guild_id = _guild_id;
			req_packet._target_user_id = _target_user_id;
			req_packet._reward_id = _reward_id;

			var packet = new packet_guild_worship();
			packet._request = req_packet;

			if (p_callback != null) {
				register_on_rep_callback_with_packet (packet, out _on_guild_worship_rep__callback, p_callback);
			}
			mgr_gui.singleton.request_req_loading (4f);
			request (packet);
		}

		/// <summary>
		/// Handles the worship reply. On success it replaces _st_guild_worship on the cached
		/// player, applies the optional player update, gives the callback [true], and stops
		/// loading.
		/// </summary>
		private void on_guild_worship_rep        (packet_guild_worship.response            _resp)
		{
			if(web_test_scene.is_web_test()) return;

			bool is_success = true;
			if(string.Empty != _resp._error)
			{
				is_success = false;

				if ( _resp._error == "NoGuildMember" ){
					web.singleton._user_info.reset_guild ();
				}

				var str = mgr_gui.singleton.get_str_guild_msg( _resp._error );
				mgr_gui.singleton.show_msg(e_ui_msg_type._e_normal , str, e_ui_msg._e_ok);

				mgr_gui.singleton.web_pause_stop ();
				/// 에러 코드
				return;
			}

			FenteRio.web.singleton._user_info._st_player._st_guild_worship = _resp._st_guild_worship;
            if (_user_info._st_player != null && _resp._st_player_update != null)
                _user_info._st_player.set_st_player_update(_resp._st_player_update, _user_info._game_coin_mng, m_event_scheduler);

			if ( _on_guild_worship_rep__callback != null ) {
				var parameter = new object[]{
					is_success
				};
				_on_guild_worship_rep__callback (parameter);
				_on_guild_worship_rep__callback = null;
            }

			mgr_gui.singleton.web_pause_stop ();
		}


        /// <summary>
        /// Reports the end of a hidden dungeon run with the quest index, ids and damage. The
        /// callback is registered even when none is given, and no loading state is opened.
        /// </summary>
        public void send_hidden_dungeon_end_req(uint _quest_index, string _quest_id, string _quest_uuid, uint _damage, on_req__callback p_callback , st_mission_prog_info _st_mission_prog_info = null)
        {
            packet_hidden_dungeon_end.request req_packet = new packet_hidden_dungeon_end.request();
            req_packet._quest_index = _quest_index;
            req_packet._quest_id = _quest_id;
            req_packet._quest_uuid = _quest_uuid;
            req_packet._damage = _damage;

            packet_hidden_dungeon_end packet = new packet_hidden_dungeon_end();
            packet._request = req_packet;
            register_on_rep_callback_with_packet( packet, out _on_hidden_dungeon_end_rep__callback, p_callback);

          
            request(packet);
        }
        /// <summary>
        /// Handles the end reply without an error check or a web test return.
        /// mgr_quest.apply_hidden_dungeon_end consumes the reply under PID.DUNGEON_END, and the
        /// callback always gets [true].
        /// </summary>
        private void on_hidden_dungeon_end_rep(packet_hidden_dungeon_end.response _resp)
        {
			// 퀘스트 결과창에서 클리어 연출을 보여주기 위한 백업. apply 전에 실행되어야한다.
			mgr_quest.singleton._prev_data_for_result._coin = _user_info._coin;
			mgr_quest.singleton._prev_data_for_result._exp = _user_info._exp;

            mgr_quest.singleton.apply_hidden_dungeon_end(0, ws_packet.PID.DUNGEON_END, _resp);


            if (_on_hidden_dungeon_end_rep__callback != null)
            {
                var parameter = new object[]{
                    true
                };
                _on_hidden_dungeon_end_rep__callback(parameter);
                _on_hidden_dungeon_end_rep__callback = null;
            }
        }

        /// <summary>
        /// Asks for the enemies of a hidden dungeon quest identified by id and uuid. The callback
        /// is registered even when none is given.
        /// </summary>
        public void send_hidden_dungeon_enemies_info_req(string _quest_id, string _quest_uuid, on_req__callback p_callback = null)
        {
            var req_packet = new packet_hidden_dungeon_enemies_info.request();
            req_packet._quest_id = _quest_id;
            req_packet._quest_uuid = _quest_uuid;

            var packet = new packet_hidden_dungeon_enemies_info();
            packet._request = req_packet;
            register_on_rep_callback_with_packet( packet, out _on_hidden_dungeon_enemies_info_rep__callback, p_callback);

            request(packet);
        }
        /// <summary>
        /// Handles the enemies reply without an error check. The callback gets [true, quest_index,
        /// _resp._enemies].
        /// </summary>
        private void on_hidden_dungeon_enemies_info_rep(packet_hidden_dungeon_enemies_info.response _resp)
        {
            UnityEngine.Debug.Log("on_hidden_dungeon_enemies_info_rep");

            // The uint index is cast to int. In an unchecked context a value above int.MaxValue
            // becomes negative, so 4294967295 becomes -1. The boxed value is an int, so callers
            // must unbox parameter[1] as int; unboxing it as uint throws InvalidCastException.
            int quest_index = (int)_resp._quest_index;
            
            if (_on_hidden_dungeon_enemies_info_rep__callback != null)
            {
                var parameter = new object[]{
                    true,
                    quest_index,
                    _resp._enemies
                };
                _on_hidden_dungeon_enemies_info_rep__callback(parameter);
                _on_hidden_dungeon_enemies_info_rep__callback = null;
            }
        }

        /// <summary>
        /// Requests the detail of a hidden dungeon quest by id and uuid. The callback is registered
        /// even when none is given.
        /// </summary>
        public void send_hidden_dungeon_get_detail_req(string _quest_id, string _quest_uuid, on_req__callback p_callback = null)
        {
            var req_packet = new packet_hidden_dungeon_get_detail.request();
            req_packet._quest_id = _quest_id;
            req_packet._quest_uuid = _quest_uuid;

            var packet = new packet_hidden_dungeon_get_detail();
            packet._request = req_packet;
            register_on_rep_callback_with_packet( packet, out _on_hidden_dungeon_get_detail_rep__callback, p_callback);

            request(packet);
        }
        /// <summary>
        /// Handles the detail reply without an error check. The callback gets [true,
        /// _st_hidden_dungeon_detail] and nothing is cached.
        /// </summary>
        private void on_hidden_dungeon_get_detail_rep(packet_hidden_dungeon_get_detail.response _resp)
        {
            UnityEngine.Debug.Log("on_hidden_dungeon_get_detail_rep");
            
            if (_on_hidden_dungeon_get_detail_rep__callback != null)
            {

                var parameter = new object[]{
                    true,
                    _resp._st_hidden_dungeon_detail
                     
                };
                _on_hidden_dungeon_get_detail_rep__callback(parameter);
                _on_hidden_dungeon_get_detail_rep__callback = null;
            }
        }
        
        /// <summary>
        /// Requests the hidden dungeon list. The packet is sent with no request fields set.
        /// </summary>
        public void send_hidden_dungeon_get_list_req(on_req__callback p_callback = null)
        {
            packet_hidden_dungeon_get_list packet = new packet_hidden_dungeon_get_list();
            register_on_rep_callback_with_packet( packet, out _on_hidden_dungeon_get_list_rep__callback, p_callback);

            request(packet);
        }
        /// <summary>
        /// Handles the list reply by appending each returned info to
        /// _user_info._st_hidden_dungeon_list, which should be empty beforehand. If it is not
        /// empty, an error is reported but the append still happens, so older entries remain beside
        /// the new ones. A null _hd_info_list leaves the list unchanged.
        /// </summary>
        private void on_hidden_dungeon_get_list_rep(packet_hidden_dungeon_get_list.response _resp)
        {
            if (this._user_info._st_hidden_dungeon_list.Count > 0)
            {
                log_reporter.ReportError("user info's hidden dungeon list is not cleared.");
            }

            if (_resp._hd_info_list != null)
            {
                foreach (var info in _resp._hd_info_list)
                {
                    this._user_info._st_hidden_dungeon_list.Add(info);
                }
            }

            if (_on_hidden_dungeon_get_list_rep__callback != null)
            {
                var parameter = new object[]{
                    true
                };
                _on_hidden_dungeon_get_list_rep__callback(parameter);
                _on_hidden_dungeon_get_list_rep__callback = null;
            }
        }

        /// <summary>
        /// Claims the reward of a hidden dungeon quest. The callback is registered even when none
        /// is given, and no loading state is opened.
        /// </summary>
        public void send_hidden_dungeon_get_reward_req(uint _quest_index, string _quest_id, string _quest_uuid, on_req__callback p_callback = null)
        {
            var req_packet = new packet_hidden_dungeon_get_reward.request();
            req_packet._quest_index = _quest_index;
            req_packet._quest_id = _quest_id;
            req_packet._quest_uuid = _quest_uuid;

            var packet = new packet_hidden_dungeon_get_reward();
            packet._request = req_packet;
            register_on_rep_callback_with_packet( packet, out _on_hidden_dungeon_get_reward_rep__callback, p_callback);

            request(packet);
        }
        /// <summary>
        /// Makes no error check and no web test return before syncing the reward.
        /// </summary>
        private void on_hidden_dungeon_get_reward_rep(packet_hidden_dungeon_get_reward.response _resp)
        {
            UnityEngine.Debug.Log("on_hidden_dungeon_get_reward_rep");

			// The reward sync is skipped when the response has no reward. The registered callback
			// is invoked and cleared in either case.
			if ( _resp._st_dungeon_reward != null ) {
				_user_info.sync_st_dungeon_reward( _resp._st_dungeon_reward , m_event_scheduler );
			}

            if (_on_hidden_dungeon_get_reward_rep__callback != null)
            {
                var parameter = new object[]{
                    true
                };
                _on_hidden_dungeon_get_reward_rep__callback(parameter);
                _on_hidden_dungeon_get_reward_rep__callback = null;
            }
        }







		/// <summary>
		/// Asks to continue a hidden dungeon, identified by id and creation type, and opens a
		/// loading state with 4f.
		/// </summary>
		public void send_hd_continue_req(string _hidden_dungeon_id,e_HIDDEN_DUNGEON_CREATION_TYPE _e_HIDDEN_DUNGEON_CREATION_TYPE	, on_req__callback p_callback = null)
		{
			var req_packet = new packet_hd_continue.request ();

			var packet = new packet_hd_continue ();
			packet._request = req_packet;
            packet._request._hidden_dungeon_id = _hidden_dungeon_id;
			packet._request._e_HIDDEN_DUNGEON_CREATION_TYPE = _e_HIDDEN_DUNGEON_CREATION_TYPE;

			if (p_callback != null) {
				register_on_rep_callback_with_packet (packet, out _on_hd_continue_rep__callback, p_callback);
			}
			mgr_gui.singleton.request_req_loading (4f);
			request (packet);
		}
		/// <summary>
		/// Handles the continue reply by handing both outcomes to mgr_quest. Failure shows the
		/// guild message, stops loading and calls fail_hd_continue. Success calls
		/// apply_hd_continue. _on_hd_continue_rep__callback is not invoked by this handler.
		/// </summary>
		private void on_hd_continue_rep(packet_hd_continue.response _resp)
		{
			UnityEngine.Debug.Log("on_hd_continue_rep");
			if(web_test_scene.is_web_test())	return;


			bool is_success = true;
			if(string.Empty != _resp._error)
			{
				is_success = false;

				var str = mgr_gui.singleton.get_str_guild_msg (_resp._error);
				mgr_gui.singleton.show_msg(e_ui_msg_type._e_normal , str, e_ui_msg._e_ok);
			
				mgr_gui.singleton.web_pause_stop ();
				mgr_quest.singleton.fail_hd_continue ();
				return;
			}


			mgr_quest.singleton.apply_hd_continue ();

		}
		/// <summary>
		/// Reports a death in the hidden dungeon, by id and creation type. No loading state is
		/// opened.
		/// </summary>
		public void send_hd_die_req(string _hidden_dungeon_id,e_HIDDEN_DUNGEON_CREATION_TYPE _e_HIDDEN_DUNGEON_CREATION_TYPE	, on_req__callback p_callback = null)
		{
			var req_packet = new packet_hd_die.request ();

			var packet = new packet_hd_die();
			packet._request = req_packet;
			packet._request._hidden_dungeon_id = _hidden_dungeon_id;
			packet._request._e_HIDDEN_DUNGEON_CREATION_TYPE = _e_HIDDEN_DUNGEON_CREATION_TYPE;

			if (p_callback != null) {
				register_on_rep_callback_with_packet (packet, out _on_hd_die_rep__callback, p_callback);
			}
			request (packet);
		}
		/// <summary>
		/// Handles the die reply the same way as continue. Errors go to fail_hd_die after the
		/// message and the loading stop, and success goes to apply_hd_die. The stored callback is
		/// not invoked here.
		/// </summary>
		private void on_hd_die_rep(packet_hd_die.response _resp)
		{
			UnityEngine.Debug.Log("on_hd_die_rep");
			if(web_test_scene.is_web_test())	return;


			bool is_success = true;
			if(string.Empty != _resp._error)
			{
				is_success = false;

				var str = mgr_gui.singleton.get_str_guild_msg (_resp._error);
				mgr_gui.singleton.show_msg(e_ui_msg_type._e_normal , str, e_ui_msg._e_ok);

				mgr_gui.singleton.web_pause_stop ();
				mgr_quest.singleton.fail_hd_die ();
				return;
			}

				
			mgr_quest.singleton.apply_hd_die ();

		}

		/// <summary>
		/// Ends the hidden dungeon. The request is sent with no fields set, and loading is opened
		/// with 4f.
		/// </summary>
		public void send_hd_end_req( string _guild_id , on_req__callback p_callback = null)
		{
			var req_packet = new packet_hd_end.request ();

			var packet = new packet_hd_end();
			packet._request = req_packet;
			
			if (p_callback != null) {
				register_on_rep_callback_with_packet (packet, out _on_hd_end_rep__callback, p_callback);
			}
			mgr_gui.singleton.request_req_loading (4f);
			request (packet);
		}
		private void on_hd_end_rep(packet_hd_end.response _resp)
		{
			UnityEngine.Debug.Log("on_hd_end_rep");
			if(web_test_scene.is_web_test())	return;


			bool is_success = true;
			// On error the message is shown and the method returns before the callback. On
			// success nothing is applied and the registered callback gets [is_success].
			if(string.Empty != _resp._error)
			{
				is_success = false;

				var str = mgr_gui.singleton.get_str_guild_msg (_resp._error);
				mgr_gui.singleton.show_msg(e_ui_msg_type._e_normal , str, e_ui_msg._e_ok);

				mgr_gui.singleton.web_pause_stop ();

				return;
			}

			if ( _on_hd_end_rep__callback != null ) {
				_on_hd_end_rep__callback (new object[]{ is_success });
				_on_hd_end_rep__callback = null;
			}
		}

		/// <summary>
		/// Requests info on a hidden dungeon by id and creation type. The id is set on req_packet
		/// before it is attached and the type after, but both write the same object, so the order
		/// has no effect. No loading state is opened.
		/// </summary>
		public void send_hd_info_req(string _hidden_dungeon_id, e_HIDDEN_DUNGEON_CREATION_TYPE _e_HIDDEN_DUNGEON_CREATION_TYPE, on_req__callback p_callback = null)
		{
			var req_packet = new packet_hd_info.request ();

			var packet = new packet_hd_info();
			req_packet._hidden_dungeon_id = _hidden_dungeon_id;
			packet._request = req_packet;
			packet._request._e_HIDDEN_DUNGEON_CREATION_TYPE = _e_HIDDEN_DUNGEON_CREATION_TYPE;

			if (p_callback != null) {
				register_on_rep_callback_with_packet (packet, out _on_hd_info_rep__callback, p_callback);
			}
			request (packet);

		}

		/// <summary>
		/// Handles the info reply. Unlike the string errors above, _error here is an object: it is
		/// checked against null and supplies an action type and a message for the caller.
		/// </summary>
		private void on_hd_info_rep        (packet_hd_info.response            _resp)
		{
			if(web_test_scene.is_web_test())	return;

			bool is_success = true;
			e_ui_action_from_server_request action_type = e_ui_action_from_server_request.none;
			string action_msg = string.Empty;

            // Without an error, action_type stays none and action_msg stays string.Empty when they
            // reach the callback.
            if (_resp._error != null)
            {
                action_type = _resp._error.get_action_type();
                action_msg = _resp._error.get_message();

                is_success = false;
                mgr_gui.singleton.web_pause_stop();
            }

			// The callback runs on failure too, with is_success false, so the caller decides how
			// to react using action_type and action_msg. The dungeon and its info may be absent in
			// that case.
			if ( _on_hd_info_rep__callback != null ) {
				var parameter = new object[]{
					is_success,
					_resp._st_hidden_dungeon2_info,
					action_type,
					action_msg,
					_resp._st_hidden_dungeon2
				};
				_on_hd_info_rep__callback (parameter);
				_on_hd_info_rep__callback = null;
			}
		}
	}
}
