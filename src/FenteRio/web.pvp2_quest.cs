/*
 * Sends PvP2 (info, ranking, opponent search, battle start) and quest (episode open, start, end,
 * reward select) requests and applies the server replies to the local user, quest and GUI state.
 * Each send builds a packet and usually stores a one-shot reply callback in a field through
 * register_on_rep_callback_with_packet; the matching private on_*_rep handler updates state,
 * invokes that field and clears it. For UI use, most features also have a request_* method that
 * stores a separate UI callback and hands mgr_gui.send_and_wait_server_response a send delegate, a
 * parameter array and a check delegate that reads a per-feature response flag. The send delegate
 * passes on_*_req as the reply callback, so a reply runs on_*_rep and then on_*_req, which sets
 * that flag, closes the wait popup if it is shown and runs the UI callback once.
 */
using System;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Collections.Generic;
using ZENVOVIA;

using UnityEngine;

using Lidgren.Network;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;



namespace FenteRio
{
  public partial class web : MonoBehaviour
	{
		//////////////////////////////////////////////////////
		// PVP2
		//////////////////////////////////////////////////////
		// info
		public void send_pvp2_info_req( bool _b_request_party_info, bool _b_opp_list_request,
																	on_req__callback p_callback = null )
		{
			// The reply callback field is assigned only when a callback is given; with none, the
			// field is left as it was, and on_pvp2_info_rep logs an error if it finds the field
			// null.
			packet_pvp2_info p = new packet_pvp2_info();
			p._request = new packet_pvp2_info.request();
			p._request._b_party_info_request = _b_request_party_info;
			p._request._b_opp_list_request = _b_opp_list_request;

			if( null != p_callback ) {
				register_on_rep_callback_with_packet( p, out _on_pvp2_info_rep__callback, p_callback );
			}

			request( p );
		}

		private void on_pvp2_info_rep( packet_pvp2_info.response _resp )
		{
			// In web test mode the handler returns before user info is touched and before the
			// callback is invoked, so a registered callback stays set.
			if( web_test_scene.is_web_test() ) return;

			bool b_success = true;
			// Creates the holder on first use so copy_from has a target; a response without
			// _st_pvp2_info keeps the previously stored values.
			if( null == singleton._user_info._st_pvp2_info ) singleton._user_info._st_pvp2_info = new st_pvp2_info();
			if( null != _resp._st_pvp2_info ) singleton._user_info._st_pvp2_info.copy_from( _resp._st_pvp2_info );
			bool not_joined = false;
			// A missing _b_not_joined counts as joined: not_joined stays false and the flag below
			// becomes true.
			if( _resp._b_not_joined.HasValue ) not_joined = _resp._b_not_joined.Value;
			singleton._user_info._is_joined_pvp_from_panel_arena = !not_joined;

			if( this._on_pvp2_info_rep__callback != null )
			{
				// b_success is never set false here, so the callback always gets {true, response};
				// clearing the field afterwards makes each registration fire once.
				this._on_pvp2_info_rep__callback( new object[] {
           b_success, _resp
       });

				this._on_pvp2_info_rep__callback = null;
			}
			else UnityEngine.Debug.LogError( "_on_pvp2_info_rep__callback is null" );
		}

		/// <summary>
		/// Given to mgr_gui as the check delegate; it reports the flag that on_pvp2_info_req sets
		/// when the reply arrives.
		/// </summary>
		public bool send_and_wait_server_response__pvp2_info__check_get_server_response()
		{ return _get_response__on_pvp2_info_rep; }
		public void send_and_wait_server_response__pvp2_info__send_packet( object[] p_parameters ) 
		{
			// Unboxing needs the exact bool type, and the order must match the array built in
			// request_pvp2_info: party info flag first, opponent list flag second.
			bool b_rq_info = (bool)p_parameters[ 0 ];
			bool b_opp_list_rq = (bool)p_parameters[ 1 ];
			// on_pvp2_info_req becomes the packet's reply callback, so a reply runs
			// on_pvp2_info_rep first and then on_pvp2_info_req with the same array.
			web.on_req__callback callback = new on_req__callback( on_pvp2_info_req );
			singleton.send_pvp2_info_req( b_rq_info, b_opp_list_rq, callback );
		}
		public void on_pvp2_info_req( object[] p_parameters )
		{
			//////////////////////////////////////////////////////
			// 서버응답을 받았다.
			_get_response__on_pvp2_info_rep = true;
			//////////////////////////////////////////////////////
			// UI Popup에 메시지 표시되고 있으면
			if( mgr_gui.singleton.get_server_response_wait_popup_created() ) mgr_gui.singleton.request_finish_server_response_wait_popup();
			//////////////////////////////////////////////////////
			if( this._on_pvp2_info_rep__callback_ui != null )
			{
				// The UI callback gets the array built by on_pvp2_info_rep, {b_success, response},
				// and is cleared so it runs once per request.
				this._on_pvp2_info_rep__callback_ui( p_parameters );
				this._on_pvp2_info_rep__callback_ui = null;
			}
		}
		// request function
		public void request_pvp2_info( bool p_request_party_info, bool p_request_opponent_list,
																	 on_req__callback p_callback )
		{
			// There is one UI callback field per feature, so a second request made before the
			// first reply replaces the first caller's callback.
			this._on_pvp2_info_rep__callback_ui = p_callback;

			// Element order must match the unboxing in
			// send_and_wait_server_response__pvp2_info__send_packet.
			object[] parameters = { p_request_party_info, p_request_opponent_list };
			web.on_req__callback callback = new on_req__callback( on_pvp2_info_req );
			// The flag is passed by out, so mgr_gui must assign it before returning; from then on
			// the check delegate reports it and on_pvp2_info_req sets it true.
			mgr_gui.singleton.send_and_wait_server_response( out _get_response__on_pvp2_info_rep,
															  new mgr_gui.send_and_wait_server_response__send_packet( send_and_wait_server_response__pvp2_info__send_packet ),
															  parameters,
															  new mgr_gui.send_and_wait_server_response__check_get_server_response( send_and_wait_server_response__pvp2_info__check_get_server_response ),
															  callback );
		}


		////////////////////////////////////////////////////////////////
		// 랭킹 목록 요청
		////////////////////////////////////////////////////////////////
		public void send_pvp2_ranking_req( uint _from_rank, uint _request_count,
																			 on_req__callback p_callback = null )
		{
			// Asks for _request_count ranking entries starting at _from_rank; both are sent as
			// given, with no range check.
			packet_pvp2_ranking p = new packet_pvp2_ranking();
			p._request = new packet_pvp2_ranking.request();
			p._request._from_rank = _from_rank;
			p._request._request_count = _request_count;
			if( null != p_callback ) register_on_rep_callback_with_packet( p, out this._on_pvp2_ranking_rep__callback, p_callback );
			request( p );
		}
		private void on_pvp2_ranking_rep( packet_pvp2_ranking.response _resp )
		{
			Debug.Log( "on_pvp2_ranking_rep" );
			// In web test mode the callback is neither invoked nor cleared.
			if( web_test_scene.is_web_test() ) return;
			bool b_success = true;

			if( null != this._on_pvp2_ranking_rep__callback ) {
				// The response is passed through unchanged and nothing is stored locally, unlike
				// the ranking2 handler.
				this._on_pvp2_ranking_rep__callback( new object[] {
						b_success,
						_resp
				} );
				this._on_pvp2_ranking_rep__callback = null;
			}
		}
		public bool send_and_wait_server_response__pvp2_ranking__check_get_server_response()
		{ return _get_response__on_pvp2_ranking_rep; }
		public void send_and_wait_server_response__pvp2_ranking__send_packet( object[] p_parameters )
		{
			// Unboxing requires boxed uint values; request_pvp2_ranking casts to uint before
			// boxing, and a boxed int here would throw InvalidCastException.
			uint from_rank = (uint)p_parameters[ 0 ];
			uint request_count = (uint)p_parameters[ 1 ];
			// The reply then flows on_pvp2_ranking_rep to on_pvp2_ranking_req, which sets the flag
			// polled through the check delegate.
			web.on_req__callback callback = new on_req__callback( on_pvp2_ranking_req );
			singleton.send_pvp2_ranking_req( from_rank, request_count, callback );
		}
		public void on_pvp2_ranking_req( object[] p_parameters )
		{
			//////////////////////////////////////////////////////
			// 서버응답을 받았다.
			_get_response__on_pvp2_ranking_rep = true;
			//////////////////////////////////////////////////////
			// UI Popup에 메시지 표시되고 있으면
			if( mgr_gui.singleton.get_server_response_wait_popup_created() ) mgr_gui.singleton.request_finish_server_response_wait_popup();
			//////////////////////////////////////////////////////
			if( this._on_pvp2_ranking_rep__callback_ui != null ) {
				// The UI callback gets {b_success, response} and is cleared after one call.
				this._on_pvp2_ranking_rep__callback_ui( p_parameters );
				this._on_pvp2_ranking_rep__callback_ui = null;
			}
		}
		public void request_pvp2_ranking( int p_from_rank, int p_request_count,
																			on_req__callback p_callback )
		{
			// Replaces any UI callback still pending from an earlier ranking request.
			this._on_pvp2_ranking_rep__callback_ui = p_callback;
			// The int to uint casts are unchecked by default: a from rank of 5 stays 5, but -1
			// becomes 4294967295.
			object[] parameters = { (uint)p_from_rank, (uint)p_request_count };
			web.on_req__callback callback = new on_req__callback( on_pvp2_ranking_req );
			// Same wait pattern as the info request, using the ranking send delegate and ranking
			// flag.
			mgr_gui.singleton.send_and_wait_server_response( out _get_response__on_pvp2_ranking_rep,
															  new mgr_gui.send_and_wait_server_response__send_packet( send_and_wait_server_response__pvp2_ranking__send_packet ),
															  parameters,
															  new mgr_gui.send_and_wait_server_response__check_get_server_response( send_and_wait_server_response__pvp2_ranking__check_get_server_response ),
															  callback );
		}


		////////////////////////////////////////////////////////////////
		// 랭킹 목록 요청2
		////////////////////////////////////////////////////////////////
		public void send_pvp2_ranking2_req( uint _from_rank, uint _request_count,
																			  on_req__callback p_callback = null )
		{
			// Same request fields as the first ranking packet; the reply handling differs, in that
			// ranking2 caches the list locally.
			packet_pvp2_ranking2 p = new packet_pvp2_ranking2();
			p._request = new packet_pvp2_ranking2.request();
			p._request._from_rank = _from_rank;
			p._request._request_count = _request_count;
			if( null != p_callback ) register_on_rep_callback_with_packet( p, out this._on_pvp2_ranking2_rep__callback, p_callback );
			request( p );
		}
		private void on_pvp2_ranking2_rep( packet_pvp2_ranking2.response _resp )
		{
			if( web_test_scene.is_web_test() ) return;
			bool b_success = true;

			// The list is stored in user_info, replacing any earlier list, and marked to expire 40
			// seconds after this reply in local time (a reply handled at time T expires at T plus
			// 40 s).
			singleton._user_info._ranking_list__pvp = _resp._rank_user_info_list;
			singleton._user_info._ranking_list_expire_time__pvp= DateTime.Now.AddSeconds( 40.0d );

			if( null != this._on_pvp2_ranking2_rep__callback ) {
				// Only {b_success} is passed, not the response, so callers read the list from
				// _user_info._ranking_list__pvp.
				this._on_pvp2_ranking2_rep__callback( new object[] {
           b_success
       });
				this._on_pvp2_ranking2_rep__callback = null;
			}
		}
		public bool send_and_wait_server_response__pvp2_ranking2__check_get_server_response()
		{ return _get_response__on_pvp2_ranking2_rep; }
		public void send_and_wait_server_response__pvp2_ranking2__send_packet( object[] p_parameters )
		{
			// Unboxing requires the uint values that request_pvp2_ranking2 boxes.
			uint from_rank = (uint)p_parameters[ 0 ];
			uint request_count = (uint)p_parameters[ 1 ];
			// Routes the reply through on_pvp2_ranking2_rep, which caches the list before
			// on_pvp2_ranking2_req runs.
			web.on_req__callback callback = new on_req__callback( on_pvp2_ranking2_req );
			singleton.send_pvp2_ranking2_req( from_rank, request_count, callback );
		}
		public void on_pvp2_ranking2_req( object[] p_parameters )
		{
			//////////////////////////////////////////////////////
			// 서버응답을 받았다.
			_get_response__on_pvp2_ranking2_rep = true;
			//////////////////////////////////////////////////////
			// UI Popup에 메시지 표시되고 있으면
			if( mgr_gui.singleton.get_server_response_wait_popup_created() ) mgr_gui.singleton.request_finish_server_response_wait_popup();
			//////////////////////////////////////////////////////
			if( this._on_pvp2_ranking2_rep__callback_ui != null ) {
				// By this point the ranking list is already stored in user_info, so the UI
				// callback can read it.
				this._on_pvp2_ranking2_rep__callback_ui( p_parameters );
				this._on_pvp2_ranking2_rep__callback_ui = null;
			}
		}
		public void request_pvp2_ranking2( int p_from_rank, int p_request_count,
																			 on_req__callback p_callback )
		{
			// Replaces any UI callback still pending from an earlier ranking2 request.
			this._on_pvp2_ranking2_rep__callback_ui = p_callback;
			// Negative ints wrap on the unchecked cast: -1 becomes 4294967295.
			object[] parameters = { (uint)p_from_rank, (uint)p_request_count };
			web.on_req__callback callback = new on_req__callback( on_pvp2_ranking2_req );
			// Same wait pattern, using the ranking2 send delegate and flag.
			mgr_gui.singleton.send_and_wait_server_response( out _get_response__on_pvp2_ranking2_rep,
															  new mgr_gui.send_and_wait_server_response__send_packet( send_and_wait_server_response__pvp2_ranking2__send_packet ),
															  parameters,
															  new mgr_gui.send_and_wait_server_response__check_get_server_response( send_and_wait_server_response__pvp2_ranking2__check_get_server_response ),
															  callback );
		}


		// search
		public void send_pvp2_search_req( FenteRio.web.on_req__callback p_callback )
		{
			packet_pvp2_search p = new packet_pvp2_search();
			register_on_rep_callback_with_packet( p, out _on_pvp2_search_rep__callback, p_callback );
			request( new packet_pvp2_search() );
		}
		private void on_pvp2_search_rep( packet_pvp2_search.response _resp )
		{
			Debug.Log( "on_pvp2_search_rep" );
			// In web test mode the callback is neither invoked nor cleared.
			if( web_test_scene.is_web_test() ) return;

			bool b_success = true;
			// The search fails when the opponents container or its list is null, or the list has
			// no entries; the callback still runs, with b_success false.
			if( _resp._opponents == null || _resp._opponents._opponent_list == null || _resp._opponents._opponent_list.Count <= 0 ) {
				UnityEngine.Debug.LogError( "_resp._matched_user_info_list is null or empty" );
				b_success = false;
			}
			if( b_success && _resp._opponents._opponent_list == null ) {
				log_reporter.ReportError( "on_pvp2_search_rep : user list is null." );
				b_success = false;
			}
			if( null != this._on_pvp2_search_rep__callback ) {
				// The callback gets the opponents object rather than the whole response, and that
				// object may be null on failure.
				this._on_pvp2_search_rep__callback( new object[] {
						b_success,
						_resp._opponents
				} );
				this._on_pvp2_search_rep__callback = null;
			}
		}
		public bool send_and_wait_server_response__pvp2_search__check_get_server_response()
		{ return _get_response__on_pvp2_search_rep; }
		public void send_and_wait_server_response__pvp2_search__send_packet( object[] p_parameters ) 
		{
			// The search request has no parameters, so the array passed by mgr_gui is ignored.
			web.on_req__callback callback = new on_req__callback( on_pvp2_search_req );
			singleton.send_pvp2_search_req( callback );
		}
		public void on_pvp2_search_req( object[] p_parameters )
		{
			//////////////////////////////////////////////////////
			// 서버응답을 받았다.
			_get_response__on_pvp2_search_rep = true;
			//////////////////////////////////////////////////////
			// UI Popup에 메시지 표시되고 있으면
			if( mgr_gui.singleton.get_server_response_wait_popup_created() ) mgr_gui.singleton.request_finish_server_response_wait_popup();
			//////////////////////////////////////////////////////
			if( this._on_pvp2_search_rep__callback_ui != null ) {
				// The UI callback gets {b_success, opponents} and is cleared after one call.
				this._on_pvp2_search_rep__callback_ui( p_parameters );
				this._on_pvp2_search_rep__callback_ui = null;
			}
		}
		public void request_pvp2_search( on_req__callback p_callback )
		{
			this._on_pvp2_search_rep__callback_ui = p_callback;
			// A null array is fine because the search send delegate never reads it.
			object[] parameters = null;
			web.on_req__callback callback = new on_req__callback( on_pvp2_search_req );
			mgr_gui.singleton.send_and_wait_server_response( out _get_response__on_pvp2_search_rep, 
															  new mgr_gui.send_and_wait_server_response__send_packet( send_and_wait_server_response__pvp2_search__send_packet ), 
															  parameters,
															  new mgr_gui.send_and_wait_server_response__check_get_server_response( send_and_wait_server_response__pvp2_search__check_get_server_response ), 
															  callback );
		}


		// battle start
		public void send_pvp2_start_req( user_info _opponent_user_info, string _oppoent_id, string _opponent_name,
																		 uint _opponent_level, uint _opponent_delegate_avatar_index, uint _opponent_power,
																		 on_req__callback p_callback = null )
		{
			// Copies the chosen opponent's data into the start request; the id, name, level, power
			// and avatar index are sent alongside the full user_info.
			packet_pvp2_start.request _request = new packet_pvp2_start.request();
			_request._opponent_id = _oppoent_id;
			_request._opponent_name = _opponent_name;
			_request._opponent_level = _opponent_level;
			_request._opponent_power = _opponent_power;
			_request._opponent_user_info = _opponent_user_info;
			_request._opponent_delegate_avatar_index = _opponent_delegate_avatar_index;

			packet_pvp2_start p = new packet_pvp2_start();
			p._request = _request;	

			// The callback field is assigned only when a callback is given.
			if( null != p_callback ) register_on_rep_callback_with_packet( p, out this._on_pvp2_start_rep__callback, p_callback );
			request( p );
		}
		private void on_pvp2_start_rep( packet_pvp2_start.response _resp )
		{
			Debug.Log( "on_pvp2_start_rep" );
			if( web_test_scene.is_web_test() ) return;

			bool b_success =  true;
			// b_success stays true only when _error equals the empty string; any other value, null
			// included, marks failure, and only the "AleadyMatching" error shows a message box.
			if( string.Empty != _resp._error ) {
				b_success = false;
				if(_resp._error == "AleadyMatching" )
				{
					// The message text comes from the coding string table, and the box is placed
					// at the front popup depth that mgr_gui computes from 20.
					string msg_coding_string		= table_coding_string.singleton.get_coding_string( ZENVOVIA.e_coding_string.ERROR_MSG_PVP_BATTLE );
					int popup_depth = mgr_gui.singleton.get_popup_depth_front( 20 );
					mgr_gui.singleton.request_message_box( msg_coding_string, e_ui_msg._e_ok, popup_depth, null, null, null );
				}
			}
			// The start response and the opponent are handed to mgr_quest only on success, and
			// only if that manager exists in the current scene; the pvp quest then starts against
			// the opponent, whose account the end request names.
			if( b_success && null != mgr_quest.singleton ) {
				mgr_quest.singleton._pvp2_start_resp = _resp;
				mgr_quest.singleton._opponent_user_info = _resp._opponent_user_info;
				mgr_quest.singleton.query_pvp_matching( _resp._opponent_user_info );
			}
			if( null != this._on_pvp2_start_rep__callback ) {
				// Runs on success and failure alike, after the mgr_quest handoff, passing
				// {b_success, error string}.
				this._on_pvp2_start_rep__callback( new object[] {
						b_success, _resp._error
				} );
				this._on_pvp2_start_rep__callback = null;
			}
		}
		public bool send_and_wait_server_response__pvp2_start__check_get_server_response()
		{ return _get_response__on_pvp2_start_rep; }
		public void send_and_wait_server_response__pvp2_start__send_packet( object[] p_parameters ) 
		{
			// Unboxing order and types must match request_pvp2_start's array: user_info, id, name,
			// then level, avatar index and power as uint.
			user_info _opponent_user_info = (user_info)p_parameters[ 0 ];
			string _oppoent_id = (string)p_parameters[ 1 ];
			string _opponent_name = (string)p_parameters[ 2 ];
			uint _opponent_level = (uint)p_parameters[ 3 ];
			uint _opponent_delegate_avatar_index = (uint)p_parameters[ 4 ];
			uint _opponent_power = (uint)p_parameters[ 5 ];
			// Routes the reply through on_pvp2_start_rep, so the mgr_quest handoff happens before
			// on_pvp2_start_req runs the UI callback.
			web.on_req__callback callback = new on_req__callback( on_pvp2_start_req );
			singleton.send_pvp2_start_req(_opponent_user_info, _oppoent_id, _opponent_name, _opponent_level, _opponent_delegate_avatar_index, _opponent_power, callback );
		}
		public void on_pvp2_start_req( object[] p_parameters )
		{
			//////////////////////////////////////////////////////
			// 서버응답을 받았다.
			_get_response__on_pvp2_start_rep = true;
			//////////////////////////////////////////////////////
			// UI Popup에 메시지 표시되고 있으면
			if( mgr_gui.singleton.get_server_response_wait_popup_created() ) mgr_gui.singleton.request_finish_server_response_wait_popup();
			//////////////////////////////////////////////////////
			if( this._on_pvp2_start_rep__callback_ui != null ) {
				// The UI callback gets {b_success, error} and is cleared after one call.
				this._on_pvp2_start_rep__callback_ui( p_parameters );
				this._on_pvp2_start_rep__callback_ui = null;
			}
		}
		public void request_pvp2_start( user_info p_opponent_user_info, string p_oppoent_id, string p_opponent_name,
																		uint p_opponent_level, uint p_opponent_delegate_avatar_index, uint p_opponent_power,
																		on_req__callback p_callback )
		{
			this._on_pvp2_start_rep__callback_ui = p_callback;
			// Level, avatar index and power arrive as uint, so they box as uint and unbox cleanly
			// in the send delegate.
			object[] parameters = { p_opponent_user_info, p_oppoent_id, p_opponent_name, p_opponent_level, p_opponent_delegate_avatar_index, p_opponent_power };
			web.on_req__callback callback = new on_req__callback( on_pvp2_start_req );
			mgr_gui.singleton.send_and_wait_server_response( out _get_response__on_pvp2_start_rep,
															  new mgr_gui.send_and_wait_server_response__send_packet( send_and_wait_server_response__pvp2_start__send_packet ),
															  parameters,
															  new mgr_gui.send_and_wait_server_response__check_get_server_response( send_and_wait_server_response__pvp2_start__check_get_server_response ),
															  callback );
		}



		///////////////////////////////////////////////////////////////////////////////////////
		// 미션 011 - 에피소드 리스트 오픈.
		///////////////////////////////////////////////////////////////////////////////////////
		public void send_episode_quest_open_req( uint _episode_list_info_id, FenteRio.web.on_req__callback p_callback = null )
		{
			// Without quest info, or when the episode list id is already open, this logs and
			// returns before a packet is built or a callback is registered, so no reply and no
			// callback follow.
			quest_info _quest_info = this._user_info.get_quest_info();
			if( _quest_info == null ) {
				UnityEngine.Debug.LogError( "_quest_info is null !!" );
				return;
			}
			if( _quest_info.is_opend_episode_list_id( _episode_list_info_id ) ) {
				UnityEngine.Debug.LogError( "이미 열려있는 episode_list_info_id 입니다." );
				return;
			}
			// 서버에 보냄.
			packet_episode_quest_open.request _request = new packet_episode_quest_open.request();
			_request._episode_list_info_id = _episode_list_info_id;

			packet_episode_quest_open p = new packet_episode_quest_open();
			p._request = _request;
			// Unlike the PvP2 sends, this registers even a null callback.
			register_on_rep_callback_with_packet( p, out this._on_episode_quest_open_rep__callback, p_callback );
			request( p );
		}
		private void on_episode_quest_open_rep( packet_episode_quest_open.response _resp )
		{
			// There is no web test check here, so the local sync below also runs in test mode.
			Debug.Log( "on_episode_quest_open_rep" );
			// local sync
			if( _resp != null ) {
				this._user_info.update_st_consume_item_list( _resp._update_st_consume_item_list, false );

				quest_info _quest_info = this._user_info.get_quest_info();
				if( _quest_info != null ) {
					// The episode list id is appended without a duplicate check; the quest index
					// is added only when it is above 0 and not yet listed (0 is skipped, and 7 is
					// skipped if 7 is already present).
					_quest_info._open_episode_list_id_list.Add( _resp._open_list_id );
					if( 0 < _resp._open_quest_idx ) {
						if( !_quest_info._open_idx_list.Exists( delegate ( uint _idx ) {
							return ( _idx == _resp._open_quest_idx );
						} ) ) {
							_quest_info._open_idx_list.Add( _resp._open_quest_idx );
						}
					}
				}
			}
			// 종료 처리
			if( this._on_episode_quest_open_rep__callback != null ) {
				// The callback gets {true} even when the response was null and nothing was synced.
				this._on_episode_quest_open_rep__callback( new object[] {
					true
        });
				this._on_episode_quest_open_rep__callback = null;
			}
		}
		public bool send_and_wait_server_response__episode_quest_open__check_get_server_response()
		{ return _get_response__on_episode_quest_open_rep; }
		public void send_and_wait_server_response__episode_quest_open__send_packet( object[] p_parameters )
		{
			// Unboxing requires the uint that request_episode_quest_open boxes.
			uint _episode_list_info_id = (uint)p_parameters[ 0 ];
			web.on_req__callback callback = new on_req__callback( on_episode_quest_open_req );
			singleton.send_episode_quest_open_req( _episode_list_info_id, callback );
		}
		public void on_episode_quest_open_req( object[] p_parameters )
		{
			//////////////////////////////////////////////////////
			// 서버응답을 받았다.
			_get_response__on_episode_quest_open_rep = true;
			//////////////////////////////////////////////////////
			// UI Popup에 메시지 표시되고 있으면
			if( mgr_gui.singleton.get_server_response_wait_popup_created() ) mgr_gui.singleton.request_finish_server_response_wait_popup();
			//////////////////////////////////////////////////////
			if( null != this._on_episode_quest_open_rep__callback_ui ) {
				// The UI callback gets {true} and is cleared after one call.
				this._on_episode_quest_open_rep__callback_ui( p_parameters );
				this._on_episode_quest_open_rep__callback_ui = null;
			}
		}
		public void request_episode_quest_open( int p_episode_list_info_id, FenteRio.web.on_req__callback p_callback )
		{
			this._on_episode_quest_open_rep__callback_ui = p_callback;
			// Casts before boxing so the send delegate can unbox a uint; a negative id wraps to a
			// large uint.
			object[] parameters = { (uint)p_episode_list_info_id };
			web.on_req__callback callback = new on_req__callback( on_episode_quest_open_req );
			mgr_gui.singleton.send_and_wait_server_response( out _get_response__on_episode_quest_open_rep, 
															  new mgr_gui.send_and_wait_server_response__send_packet( send_and_wait_server_response__episode_quest_open__send_packet ), 
															  parameters,
															  new mgr_gui.send_and_wait_server_response__check_get_server_response( send_and_wait_server_response__episode_quest_open__check_get_server_response ),
															  callback );
		}

		///////////////////////////////////////////////////////////////////////////////////////
		// 퀘스트 종료
		///////////////////////////////////////////////////////////////////////////////////////
		public void send_quest_end_req( uint _quest_index, e_quest_end_type _e_quest_end_type,
																		on_req__callback p_callback = null,
                                    List<string> _ava_id_list = null, st_mission_prog_info _st_mission_prog_info = null )
		{
			// Clears any hidden dungeon end callback, so only one assigned after this call runs
			// when on_quest_end_rep handles the reply.
			_callback__on_quest_end_for_hidden_dungeon = null;
			// Crusader quests are refused here: the method logs and returns without sending.
			info_quest _info_quest = table_quest.singleton.find_quest( (int)_quest_index );
			if( null != _info_quest && _info_quest.info_quest_type == ZENVOVIA.e_quest_type.CRUSADER_QUEST ) {
				Debug.LogError( "크루세이더 퀘스트는 send_quest_end_req() 하지 않는다." );
				return;
			}
			packet_quest_end.request _request = new packet_quest_end.request();
			_request._quest_index = _quest_index;
			_request._end_type = _e_quest_end_type;
			_request._st_mission_prog_info = _st_mission_prog_info;
			_request._ava_id_list = _ava_id_list;
			// Turns avatar ids into avatar indexes, skipping ids that get_st_avatar does not find;
			// ids {"a","b"} with only "a" known give a one-element index list.
			if( null != _ava_id_list && 0 < _ava_id_list.Count ) {
				List<uint> _ava_idx_list = new List<uint>();
				foreach( var _ava_id in _ava_id_list ) {
					var _st_avatar = this._user_info.get_st_avatar( _ava_id );
					if( null != _st_avatar ) {
						_ava_idx_list.Add( (uint)_st_avatar._index );
					}
				}
				// The index list is set only when at least one avatar was found; otherwise the
				// request keeps its default for that field.
				if( null != _ava_idx_list && 0 < _ava_idx_list.Count ) {
					_request._ava_idx_list = _ava_idx_list;
				}
			}
			packet_quest_end p = new packet_quest_end();
			p._request = _request;
			// The quest end callback is registered even when p_callback is null.
			register_on_rep_callback_with_packet( p, out this._on_send_quest_end_rep__callback, p_callback );
			request( p );
		}
		public void send_hd_quest_end_req( string _hidden_dungeon_id, e_HIDDEN_DUNGEON_CREATION_TYPE _e_HIDDEN_DUNGEON_CREATION_TYPE, e_quest_end_type _e_quest_end_type,
											List<string> _ava_id_list = null )
		{
			// The hidden dungeon end names the dungeon by id and creation type instead of a quest
			// index, skips the crusader check and registers no callback.
			_callback__on_quest_end_for_hidden_dungeon = null;
			packet_quest_end.request _request = new packet_quest_end.request();
			_request._hidden_dungeon_id = _hidden_dungeon_id;
			_request._e_HIDDEN_DUNGEON_CREATION_TYPE = _e_HIDDEN_DUNGEON_CREATION_TYPE;
			_request._end_type = _e_quest_end_type;
			_request._ava_id_list = _ava_id_list;
			if( null != _ava_id_list && 0 < _ava_id_list.Count )
			{
				List<uint> _ava_idx_list = new List<uint>();
				foreach( var _ava_id in _ava_id_list ) 
				{
					var _st_avatar = this._user_info.get_st_avatar( _ava_id );
					if( null != _st_avatar )
					{
						_ava_idx_list.Add( (uint)_st_avatar._index );
					}
				}
				if( null != _ava_idx_list && 0 < _ava_idx_list.Count )
				{
					_request._ava_idx_list = _ava_idx_list;
				}
			}
			packet_quest_end p = new packet_quest_end();
			p._request = _request;
			request( p );
		}
				
		/// <summary>
		/// The mission progress argument is forwarded here, as it is in the other overload with
		/// the callback.
		/// </summary>
		public void send_quest_end_req( uint _quest_index, e_pvp_result _e_pvp_result, st_mission_prog_info _st_mission_prog_info = null )
		{
			// This PvP result overload registers no callback, so on_quest_end_rep only invokes
			// whatever the quest end callback field already holds.
			_callback__on_quest_end_for_hidden_dungeon = null;
			info_quest _info_quest = table_quest.singleton.find_quest( (int)_quest_index );
			if( null != _info_quest && _info_quest.info_quest_type == ZENVOVIA.e_quest_type.CRUSADER_QUEST ) {
				Debug.LogError( "크루세이더 퀘스트는 send_quest_end_req() 하지 않는다." );
				return;
			}
			packet_quest_end.request _request = new packet_quest_end.request();
			_request._quest_index = _quest_index;
			_request._e_pvp_result = _e_pvp_result;
			_request._st_mission_prog_info = _st_mission_prog_info;
			packet_quest_end p = new packet_quest_end();
			p._request = _request;
			request( p );
		}
		public void send_quest_end_req( uint _quest_index, st_rvr_attack_result _st_rvr_attack_result )
		{
			_callback__on_quest_end_for_hidden_dungeon = null;
			info_quest _info_quest = table_quest.singleton.find_quest( (int)_quest_index );
			if( null != _info_quest && _info_quest.info_quest_type == ZENVOVIA.e_quest_type.CRUSADER_QUEST ) {
				Debug.LogError( "크루세이더 퀘스트는 send_quest_end_req() 하지 않는다." );
				return;
			}
			// An rvr end without an attack result is refused before any packet is built.
			if( null == _st_rvr_attack_result ) {
				Debug.LogError( "_st_rvr_attack_result is Null !!!" );
				return;
			}
			packet_quest_end.request _request = new packet_quest_end.request();
			_request._quest_index = _quest_index;
			_request._st_rvr_attack_result = _st_rvr_attack_result;
			packet_quest_end p = new packet_quest_end();
			p._request = _request;
			request( p );
		}
		private void on_quest_end_rep( packet_quest_end.response _resp )
		{
			// A null response returns before any callback runs, so pending callbacks stay set.
			if( _resp == null ) return;
			// Set before the test mode check, and set even when the response carries no hidden
			// dungeon.
			mgr_quest.singleton._hidden_dungeon2 = _resp._st_hidden_dungeon2;
			if( !web_test_scene.is_web_test() ) {
				// Records coin and exp before sync_st_reward and apply_quest_end run below, so
				// these hold the values from before this quest's reward.
				mgr_quest.singleton._prev_data_for_result._coin = singleton._user_info._coin;
				mgr_quest.singleton._prev_data_for_result._exp = singleton._user_info._exp;
			}
			quest_info _quest_info = this._user_info.get_quest_info();
			// Forced and failed ends leave the quest progress lists unchanged; rewards, pvp, rvr
			// and event syncs below still run.
			if( _quest_info != null
				  && _resp._end_type != e_quest_end_type.e_forced
				  && _resp._end_type != e_quest_end_type.e_fail )  {
				// 다음 퀘스트 타입 검사
				switch( _resp._next_quest_type ) {
					// The next quest type string selects which progress index to advance; other
					// type strings leave both unchanged.
					case "EVENT_SCENE":
						_quest_info._epic_idx = _resp._next_quest_index;
						break;
					case "TUTORIAL_QUEST":
						_quest_info._tutorial_idx = _resp._next_quest_index;
						break;
				}
				// 오픈상태로
				if( 0 < _resp._open_quest_index
					 && _quest_info._open_idx_list.IndexOf( _resp._open_quest_index ) < 0 ) {
					// Added only when the index is above 0 and not already in the open list.
					_quest_info._open_idx_list.Add( _resp._open_quest_index );
				}
				// 종료상태로
				int comp_idx = _quest_info._completed_idx_list.IndexOf( _resp._cmpl_quest_index );
				if( comp_idx < 0 ) {
					_quest_info._completed_idx_list.Add( _resp._cmpl_quest_index );
					_quest_info._quest_end_type_list.Add( _resp._end_type );
				} else {
					if( (int)_quest_info._quest_end_type_list[ comp_idx ] < (int)_resp._end_type ) {
						_quest_info._quest_end_type_list[ comp_idx ] = _resp._end_type;
					}
				}
				// 연계 퀘스트종료 진행
				comp_idx = _quest_info._completed_idx_list.IndexOf( _resp._linked_quest_index );
				if( comp_idx < 0 ) {
					_quest_info._completed_idx_list.Add( _resp._linked_quest_index );
					_quest_info._quest_end_type_list.Add( _resp._end_type );
				}
				else
				{
					if( (int)_quest_info._quest_end_type_list[ comp_idx ] < (int)_resp._end_type )
					{
						_quest_info._quest_end_type_list[ comp_idx ] = _resp._end_type;
					}
				}
			}

			if( null != _resp._st_reward ) {
				log_reporter.ReportLog_CurrentDepth( 100, "on_quest_end_rep() : sync_st_reward()" );
				// Reward sync runs after the previous coin and exp were recorded above.
				this._user_info.sync_st_reward( _resp._st_reward, m_event_scheduler );
			}

			// pvp
			if( null != _resp._st_pvp_calc_result ) _user_info._st_pvp.sync_st_pvp_calc_result( _resp._st_pvp_calc_result );

			// rvr
			if( null != _resp._st_rvr_calc_result )
				_user_info._st_rvr.sync_st_rvr_calc_result( _resp._st_rvr_attack_result, _resp._st_rvr_calc_result );

			// update event
			if( null != _resp._update_st_event_dic ) {
				// Finds the event by its "idx" field; a known event is updated in place, and an
				// unknown one is read, linked to its basis info and added.
				uint event_idx = json_dic_parse.parse_uint( "idx", _resp._update_st_event_dic );
				st_event _event = this._user_info.get_st_event( event_idx );
				if( null != _event ) {
					_event.update( _resp._update_st_event_dic );
				} else {
					_event = new st_event();
					_event.read( _resp._update_st_event_dic );
					_event._info_event = this._db_basis_info._event_basis_info.get_event_info( _event._idx );
					this._user_info.add_st_event( _event );
				}
			}

      if( _resp._update_st_event_list != null &&
          _resp._update_st_event_list.Count > 0 ) {
        foreach ( object obUp_event in _resp._update_st_event_list ) {
					// Each element must be a string-keyed dictionary; any other element type makes
					// this cast throw InvalidCastException.
					Dictionary<string, object> _up_dic_event_element = (Dictionary<string, object>)obUp_event;
					string t = json_dic_parse.parse_str( "t", _up_dic_event_element, "events" );
					// Only elements whose "t" value is "events" are applied; others are skipped.
					if( "events" == t ) {
						uint idx = json_dic_parse.parse_uint( "idx", _up_dic_event_element );
						st_event _event = this._user_info.get_st_event( idx );
						if( null != _event ) {
							_event.update( _up_dic_event_element );
						} else {
							_event = new st_event();
							_event.read( _up_dic_event_element );
							_event._info_event = this._db_basis_info._event_basis_info.get_event_info( _event._idx );
							this._user_info.add_st_event( _event );
						}
					}
				}	// for count of _resp._update_st_event_list
			}	// _resp._update_st_event_list

			if( null != _resp._update_st_game_coin ) {
				game_coin _gc = _user_info._game_coin_mng.get_game_coin( (string)_resp._update_st_game_coin._type );
				if( null != _gc ) {
					// The count arrives as text; UInt32.Parse throws FormatException or
					// OverflowException on non-numeric or negative values.
					uint count = UInt32.Parse( (string)_resp._update_st_game_coin._count );
					_gc.reset_schedule( count, _resp._update_st_game_coin._next_charge_time, m_event_scheduler );
				}
			}

			// mgr_quest applies the end only after all local syncs above, and not in web test
			// mode.
			if( !web_test_scene.is_web_test() ) mgr_quest.singleton.apply_quest_end( _resp );

			if( this._on_send_quest_end_rep__callback != null ) {
				// The quest end callback always gets {true} and is cleared after one call.
				this._on_send_quest_end_rep__callback( new object[] { true } );
				this._on_send_quest_end_rep__callback = null;
			}
			if( this._callback__on_quest_end_for_hidden_dungeon != null ) {
				// The hidden dungeon callback runs after the regular one and is cleared after one
				// call.
				this._callback__on_quest_end_for_hidden_dungeon();
				this._callback__on_quest_end_for_hidden_dungeon = null;
			}
			// Every reply that gets past the null check ends with a recommended shop request.
			mgr_gui.singleton.send_reccomand_shop_req();
		}


		///////////////////////////////////////////////////////////////////////////////////////
		// 퀘스트 보상 상자 선택.
		///////////////////////////////////////////////////////////////////////////////////////
		public void send_quest_reward_select_req()
		{
			// The request carries no fields; the packet is sent as constructed.
			packet_quest_reward_select p = new packet_quest_reward_select();
			request( p );
		}
		private void on_quest_reward_select_rep( packet_quest_reward_select.response _resp )
		{
			UnityEngine.Debug.Log( "on_quest_reward_select_rep" );
			// The cost is taken from cash or coin by cost type; any other cost type changes
			// neither.
			switch( _resp._e_cost_type ) {
				case e_cost_type.CASH: this._user_info._cash -= _resp._cost; break;
				case e_cost_type.COIN: this._user_info._coin -= _resp._cost; break;
			}
			if( null != _resp._st_content_create_list ) this._user_info.sync_st_content_create_list( _resp._st_content_create_list );
			if( null != this._user_info._st_player && null != _resp._st_player_update ) 
				this._user_info._st_player.set_st_player_update( _resp._st_player_update, _user_info._game_coin_mng, m_event_scheduler );

			// mgr_quest applies the selection after the local currency, content and player
			// updates.
			mgr_quest.singleton.apply_qt_rw_select( _resp );
		}


		///////////////////////////////////////////////////////////////////////////////////////
		// 퀘스트 시작
		///////////////////////////////////////////////////////////////////////////////////////
		public void send_quest_start_req( uint _quest_info_id, on_req__callback p_callback = null )
		{
			log_reporter.ReportLog_CurrentDepth( 100, "send_quest_start_req()" );
			info_quest _quest_info = table_quest.singleton.find_quest( (int)_quest_info_id );
			// An unknown quest id is reported and nothing is sent, so the callback is never
			// registered.
			if( null == _quest_info ) {
				log_reporter.ReportError( string.Format( "can't find info_quest. id:{0}.", _quest_info_id ) );
				return;
			}
			UnityEngine.Debug.Log( _user_info._aid );
			packet_quest_start.request _request = new packet_quest_start.request();
			_request._quest_info_id = _quest_info_id;
			packet_quest_start p = new packet_quest_start();
			p._request = _request;
			// The callback is registered even when p_callback is null.
			register_on_rep_callback_with_packet( p, out this._on_quest_start_rep__callback, p_callback );
			request( p );
		}

		public void send_hidden_dungeon_quest_start_req( string _hidden_dungeon_id, e_HIDDEN_DUNGEON_CREATION_TYPE _e_HIDDEN_DUNGEON_CREATION_TYPE, on_req__callback p_callback)
		{
			// The hidden dungeon start is not checked against the quest table; it names the
			// dungeon by id and creation type.
			packet_quest_start.request _request = new packet_quest_start.request();
			_request._hidden_dungeon_id = _hidden_dungeon_id;
			_request._e_HIDDEN_DUNGEON_CREATION_TYPE = _e_HIDDEN_DUNGEON_CREATION_TYPE;
			packet_quest_start p = new packet_quest_start();
			p._request = _request;
			register_on_rep_callback_with_packet( p, out this._on_quest_start_rep__callback, p_callback );
			request( p );
		}


		public void on_quest_start_rep( packet_quest_start.response _resp )
		{
			log_reporter.ReportLog_CurrentDepth( 100, "on_quest_start_rep()" );
			bool b_success = false;
			string _error_msg = string.Empty;
			UnityEngine.Debug.Log( _resp._type + "update_count : " + _resp._update_count + " " );
			// The response type picks which counter to overwrite: "PT" sets the pass ticket count
			// (cast to int), "HONOR" sets honor, and any other value is looked up as a game coin
			// type, with unknown types ignored.
			switch( _resp._type ) {
				case "PT": { // 패스 티켓.
					_user_info._st_player._st_ticket._pass_ticket_left_count = (int)_resp._update_count;
				} break;
				case "HONOR": { // 명예.
					_user_info._honor = _resp._update_count;
				} break;
				default: {
					game_coin _game_coin = _user_info._game_coin_mng.get_game_coin( _resp._type );
					if( null != _game_coin ) {
						_game_coin.reset_schedule( _resp._update_count, _resp._next_charge_time, m_event_scheduler );
					}
				} break;
			}
			_user_info.update_st_consume_item_list( _resp._update_st_consume_item_list, false );
			// Stored on every start reply, hidden dungeon or not.
			mgr_quest.singleton._hidd_occur_grade = _resp._hidden_dungeon_occur_grade;
			// A hidden dungeon's start: the active quest runs it, and its end, die and continue
			// requests name the dungeon by the id and creation type it was started with.
			if( string.Empty != _resp._hidden_dungeon_id && null == _resp._hd_error && null != mgr_quest.singleton._active_quest ) {
				mgr_quest.singleton._active_quest.build_external_info_for_evt_hidden( _resp._hidden_dungeon_id, _resp._e_HIDDEN_DUNGEON_CREATION_TYPE );
			}
			b_success = true;
			// The quest start callback is cleared after one call.
			if( null != this._on_quest_start_rep__callback ) {
				object[] parameters = null;
				if( !b_success ) {
					parameters = new object[] { b_success, "not_enough_stamina" };
				}
				this._on_quest_start_rep__callback( parameters );
				this._on_quest_start_rep__callback = null;
			}
		}


		/// <summary>
		/// Reports the _get_response__on_quest_start_req flag, which follows a different naming
		/// from the other check delegates.
		/// </summary>
		private bool send_and_wait_server_response__quest_start__check_get_server_response()
		{ return _get_response__on_quest_start_req; }
		private void send_and_wait_server_response__quest_start__send_packet( object[] p_parameters )
		{
			// Unboxing needs a boxed int here; a boxed uint would throw InvalidCastException. The
			// int is then cast to uint, so a negative id wraps.
			int n_quest_info_id	= (int)p_parameters[ 0 ];

			web.on_req__callback callback = new on_req__callback( on_quest_start_req );  
			web.singleton.send_quest_start_req( (uint)n_quest_info_id, callback );           
		}


		private void send_and_wait_server_response__quest_start_hidden__send_packet( object[] p_parameters )
		{
			string _hidden_dungeon_id = (string)p_parameters[ 0 ];
			// The second element must be a boxed creation type, in the order id, then type.
			e_HIDDEN_DUNGEON_CREATION_TYPE _e_HIDDEN_DUNGEON_CREATION_TYPE = (e_HIDDEN_DUNGEON_CREATION_TYPE)p_parameters[ 1 ];
			web.on_req__callback callback = new on_req__callback( on_quest_start_req );
			// The hidden dungeon start uses on_quest_start_req as its callback, the same as the
			// regular start.
			web.singleton.send_hidden_dungeon_quest_start_req( _hidden_dungeon_id, _e_HIDDEN_DUNGEON_CREATION_TYPE, callback );
		}
  } // class web
} // namespace FenteRio
