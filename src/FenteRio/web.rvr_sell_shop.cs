/*
 * Sends quest-start, RvR, selling, gold exchange, package purchase and shop requests to the
 * server, and applies each response to the cached _user_info, inventory and GUI state. Each send_*
 * method builds a packet's request object, may store a caller callback in a per-packet field
 * through register_on_rep_callback_with_packet, and hands the packet to request. The matching
 * on_*_rep handler updates local state, then calls that field's callback once and nulls it. The
 * request_* methods add a UI layer: they store a UI callback in a separate field and call
 * mgr_gui.singleton.send_and_wait_server_response with a send function, its parameters, a check
 * function and a handler. The handler (on_*_req) sets the _get_response flag that the check
 * function reads, closes the wait popup if one exists, and forwards the parameters to the stored
 * UI callback.
 */
using System;
using System.Collections.Generic;
using ZENVOVIA;
using FenteRio;
using schedule;
using UnityEngine;

namespace FenteRio
{
public partial class web : MonoBehaviour
{
    //server response check in just here.
    public void on_quest_start_req(object[] p_parameters)
    {
        // This flag was passed as an out argument to send_and_wait_server_response, and the
        // quest-start check function returns it, so setting it here marks the pending request as
        // answered. It is set before anything else in the method, so the flag is updated even if
        // the UI callback throws.
        this._get_response__on_quest_start_req = true;

        if (mgr_gui.singleton.get_server_response_wait_popup_created())
        {
            mgr_gui.singleton.request_finish_server_response_wait_popup();
        }

        // Index 0 must hold a boxed bool; any other type makes this cast throw. A failure is only
        // logged, and the same array still goes to the UI callback, so the UI code must read index
        // 0 itself to tell success from failure.
        bool is_success = (bool)p_parameters[0];
        if (is_success == false)
        {
            log_reporter.ReportWarning_server_res("on_quest_start_req. faild.");
        }

        // The UI callback is one-shot: it is cleared right after it runs, so a later response for
        // another start cannot reach the earlier caller.
        if (this._on_quest_start_rep__callback__ui != null)
        {
            this._on_quest_start_rep__callback__ui(p_parameters);
            this._on_quest_start_rep__callback__ui = null;
        }
    }

    /// <summary>
    /// Reads the quest id that request_quest_start stored in a field and packs it as the only
    /// element of the parameter array given to the send function.
    /// </summary>
    void request_quest_start__inner()
    {
        object[] parameters = new object[1];
        parameters[0] = this._on_start_quest__quest_id;

        web.on_req__callback handler = new web.on_req__callback(this.on_quest_start_req);

        // The send function receives parameters, the check function polls the response flag, and
        // on_quest_start_req is the handler, so the response returns through that method to the
        // stored UI callback.
        mgr_gui.singleton.send_and_wait_server_response(out this._get_response__on_quest_start_req, this.send_and_wait_server_response__quest_start__send_packet, parameters, this.send_and_wait_server_response__quest_start__check_get_server_response, handler);
    }

    /// <summary>
    /// Hidden-dungeon variant: it packs two elements, the hidden dungeon id string at index 0 and
    /// the creation type at index 1, for a different send function. It shares the check function
    /// and response handler with the normal quest start.
    /// </summary>
    void request_quest_start__hidden__inner(e_HIDDEN_DUNGEON_CREATION_TYPE p_hidden_dungeon_creation_type)
    {
        object[] parameters = new object[2];
        parameters[0] = this._on_start_quest__hidden_dungeon_id;
        parameters[1] = p_hidden_dungeon_creation_type;

        web.on_req__callback handler = new web.on_req__callback(this.on_quest_start_req);

        mgr_gui.singleton.send_and_wait_server_response(out this._get_response__on_quest_start_req, this.send_and_wait_server_response__quest_start_hidden__send_packet, parameters, this.send_and_wait_server_response__quest_start__check_get_server_response, handler);
    }

    /// <summary>
    /// Both target fields are reset first, so only the field for this kind of start holds a value.
    /// For example, request_quest_start(5, cb) leaves quest id 5 and an empty hidden dungeon id.
    /// </summary>
    public void request_quest_start(int p_quest_id, web.on_req__callback p_callback)
    {
        this._on_start_quest__quest_id = 0;
        this._on_start_quest__hidden_dungeon_id = String.Empty;
        this._on_quest_start_rep__callback__ui = p_callback;
        this._on_start_quest__quest_id = p_quest_id;

        this.request_quest_start__inner();
    }

    /// <summary>
    /// Same field setup as request_quest_start, but it builds the one-element parameter array
    /// inline and passes p_wait_time to send_and_wait_server_response_with_wait_time instead of
    /// using request_quest_start__inner.
    /// </summary>
    public void request_quest_start_with_wait_time(int p_quest_id, float p_wait_time, web.on_req__callback p_callback)
    {
        this._on_start_quest__quest_id = 0;
        this._on_start_quest__hidden_dungeon_id = String.Empty;
        this._on_quest_start_rep__callback__ui = p_callback;
        this._on_start_quest__quest_id = p_quest_id;

        object[] parameters = new object[1];
        parameters[0] = this._on_start_quest__quest_id;

        web.on_req__callback handler = new web.on_req__callback(this.on_quest_start_req);

        mgr_gui.singleton.send_and_wait_server_response_with_wait_time(out this._get_response__on_quest_start_req, this.send_and_wait_server_response__quest_start__send_packet,
                                                            parameters,
                                                            this.send_and_wait_server_response__quest_start__check_get_server_response,
                                                            handler, p_wait_time);
    }

    /// <summary>
    /// Here the quest id stays 0 and only the hidden dungeon id is set; the creation type is not
    /// stored in a field and goes straight to the inner method.
    /// </summary>
    public void request_quest_start__hidden(e_HIDDEN_DUNGEON_CREATION_TYPE p_hidden_dungeon_creation_type, string p_hidden_dungeon_id, web.on_req__callback p_callback)
    {
        this._on_start_quest__quest_id = 0;
        this._on_start_quest__hidden_dungeon_id = String.Empty;
        this._on_quest_start_rep__callback__ui = p_callback;
        this._on_start_quest__hidden_dungeon_id = p_hidden_dungeon_id;

        this.request_quest_start__hidden__inner(p_hidden_dungeon_creation_type);
    }

    /// <summary>
    /// A null or empty list is rejected with an error log and no packet is sent. No callback is
    /// registered, so the response is handled only by on_rvr_attack_avatar_deploy_rep.
    /// </summary>
    public void send_rvr_attack_avatar_deploy_req(	
			bool _b_update,		//all update : true, update only request : false
			List<st_rvr_avatar_deploy>	_att_st_rvr_avatar_deploy_list)	//attack 
		{
			if(_att_st_rvr_avatar_deploy_list == null || _att_st_rvr_avatar_deploy_list.Count <= 0)
			{
				Debug.LogError("_att_st_rvr_avatar_deploy_list is null or empty !!!");
				return;
			}
			
			packet_rvr_attack_avatar_deploy.request _request = new packet_rvr_attack_avatar_deploy.request();
			_request._b_update							= _b_update;
			_request._att_st_rvr_avatar_deploy_list		= _att_st_rvr_avatar_deploy_list;
			
			packet_rvr_attack_avatar_deploy _packet = new packet_rvr_attack_avatar_deploy();
			_packet._request = _request;
			request(_packet);
		}

		/// <summary>
		/// When _b_update is true, the cached attack deploy list is replaced by the response list
		/// object. Otherwise the entries are merged by _pos: a matching slot gets the new
		/// _avatar_id, and an unmatched slot is appended. For example, cached {pos1:A, pos2:B} plus
		/// response {pos2:C, pos3:D} gives {pos1:A, pos2:C, pos3:D}.
		/// </summary>
		void on_rvr_attack_avatar_deploy_rep(packet_rvr_attack_avatar_deploy.response _resp)
		{
			Debug.Log("on_rvr_attack_avatar_deploy_rep");
			
			if(_resp._b_update == true)
			{
				_user_info._st_rvr._att_st_rvr_avatar_deploy_list = _resp._att_st_rvr_avatar_deploy_list;
			}
			else
			{
				foreach(st_rvr_avatar_deploy _info in _resp._att_st_rvr_avatar_deploy_list)
				{
					// Find returns the first cached entry with the same _pos, or null. Only
					// _avatar_id is copied onto the found entry, so its other fields keep their
					// cached values.
					st_rvr_avatar_deploy _rvr_avatar_deploy = _user_info._st_rvr._att_st_rvr_avatar_deploy_list.Find( (st_rvr_avatar_deploy __info) =>
					{
						return _info._pos == __info._pos;
					});
					
					if(_rvr_avatar_deploy != null)
					{
						_rvr_avatar_deploy._avatar_id = _info._avatar_id;
					}
					else
					{
						// The appended entry is the response's own object, not a copy.
						_user_info._st_rvr._att_st_rvr_avatar_deploy_list.Add(_info);
					}
				}
			}
		}
		
		/// <summary>
		/// Same rules as the attack deploy request: a null or empty list is logged and nothing is
		/// sent. Also, p_callback is not called in that case, so a caller waiting on it gets no
		/// answer.
		/// </summary>
		public void send_rvr_defence_team_deploy_req(
			bool _b_update,		//all update : true, update only request : false
			List<st_rvr_team_deploy>	_def_st_rvr_team_deploy_list,	//defence
			web.on_req__callback p_callback = null)
		{
			if(_def_st_rvr_team_deploy_list == null || _def_st_rvr_team_deploy_list.Count <= 0)
			{
				Debug.LogError("_def_st_rvr_team_deploy_list is null or empty !!!");
				return;
			}
			
			packet_rvr_defence_team_deploy.request _request = new packet_rvr_defence_team_deploy.request();
			_request._b_update							= _b_update;
			_request._def_st_rvr_team_deploy_list		= _def_st_rvr_team_deploy_list;
			
			packet_rvr_defence_team_deploy		_packet = new packet_rvr_defence_team_deploy();
			_packet._request = _request;

            // The callback is registered before request is called, so the field is already filled
            // when on_rvr_defence_team_deploy_rep runs.
            register_on_rep_callback_with_packet(_packet, out _on_rvr_defence_team_deploy_rep__callback, p_callback);

            request(_packet);
		}

		/// <summary>
		/// Same replace-or-merge rule as the attack handler, keyed by _pos, but on defence teams:
		/// matching slots get the new _team and unmatched slots are appended.
		/// </summary>
		void on_rvr_defence_team_deploy_rep(packet_rvr_defence_team_deploy.response _resp)
		{
			Debug.Log("on_rvr_defence_team_deploy_rep");
			
			if(_resp._b_update == true)
			{
				_user_info._st_rvr._def_st_rvr_team_deploy_list = _resp._def_st_rvr_team_deploy_list;
			}
			else
			{
				foreach(st_rvr_team_deploy _info in _resp._def_st_rvr_team_deploy_list)
				{
					st_rvr_team_deploy _rvr_team_deploy = _user_info._st_rvr._def_st_rvr_team_deploy_list.Find( (st_rvr_team_deploy __info) =>
					{
						return _info._pos == __info._pos;
					});
					
					if(_rvr_team_deploy != null)
					{
						_rvr_team_deploy._team = _info._team;
					}
					else
					{
						_user_info._st_rvr._def_st_rvr_team_deploy_list.Add(_info);
					}
				}
			}

            // This handler has no failure path, so the registered callback receives a single true.
            if (_on_rvr_defence_team_deploy_rep__callback != null)
            {
                object[] p_parameters = new object[1];
                p_parameters[0] = true;
                _on_rvr_defence_team_deploy_rep__callback(p_parameters);

                _on_rvr_defence_team_deploy_rep__callback = null;
            }
		}
		
		// 매칭 요청 Query ==============================
		public void send_rvr_matching_req(web.on_req__callback p_callback = null)
		{
			// The matching packet has no request fields to fill; only the reply callback is
			// registered before sending.
			packet_rvr_matching _packet = new packet_rvr_matching();

            register_on_rep_callback_with_packet(_packet, out _on_rvr_matching_rep__callback, p_callback);

			request(_packet);
		}

		// 매칭 수행 Req ==============================
		void on_rvr_matching_rep(packet_rvr_matching.response _resp)
		{
			Debug.Log("on_rvr_matching_rep");
			
			// In the web test scene only the first matched user is kept for display, and the
			// method returns before the callback block, so the registered callback is not called
			// in that mode.
			if(web_test_scene.is_web_test() == true)
			{
				//일단 첫번째 전적만 보여준다.
				if(0 < _resp._matched_user_info_list.Count)
				{
					web_test_scene._rvr_matched_user_info = _resp._matched_user_info_list[0];
				}
				
				return;
			}

            // Success means the response carries at least one matched user; a null or empty list
            // makes it false.
            bool b_is_callback_return_param__success = true;

            if (_resp._matched_user_info_list == null || _resp._matched_user_info_list.Count <= 0)
            {
                b_is_callback_return_param__success = false;
            }

            if (b_is_callback_return_param__success == true && _resp._matched_user_info_list == null)
            {
                log_reporter.ReportError("on_rvr_matching_rep : user list is null.");
                b_is_callback_return_param__success = false;
            }

            // The callback gets [success, list]. Index 1 is the raw response list, which may be
            // null or empty when index 0 is false.
            if (_on_rvr_matching_rep__callback != null)
            {
                object[] p_parameters = new object[2];
                p_parameters[0] = b_is_callback_return_param__success;
                p_parameters[1] = _resp._matched_user_info_list;
                _on_rvr_matching_rep__callback(p_parameters);

                _on_rvr_matching_rep__callback = null;
            }
		}

		// 전투 결과 적용 Req ==============================
		public void send_rvr_refresh_req()
		{
			// The request carries the client's cached timestamps: the top-rank info's _unix_sec
			// and the record update time. Each is copied only when its containing object exists,
			// and otherwise the request keeps its default.
			packet_rvr_refresh.request _request = new packet_rvr_refresh.request();
			
			if(_user_info._st_rvr_top_rank_info != null)
			{
				_request._rank_aggr_unxs = _user_info._st_rvr_top_rank_info._unix_sec;
			}

			if(_user_info._st_rvr != null)
			{
				_request._rec_upd_unxs = _user_info._st_rvr._record_update_unix_sec;
			}
			
			packet_rvr_refresh _packet	= new packet_rvr_refresh();
			_packet._request			= _request;
			request(_packet);
		}

		// 전투 결과 요청 Rep ==============================
		void on_rvr_refresh_rep(packet_rvr_refresh.response _resp)
		{
			Debug.Log("on_rvr_refresh_rep");
			
			// -1 marks that no new rank was sent. Only a real rank replaces both the cached rank
			// and the top-rank info together, so the two stay in step.
			if(_resp._new_rank != -1) 
			{
				_user_info._st_rvr._rank = _resp._new_rank;
				_user_info._st_rvr_top_rank_info = _resp._st_rvr_top_rank_info;
			}
			if(_resp._st_rvr_rank_record != null)
			{
				//기존에 주간 정보가 있었는지 확인 
				//있으면 pass, 없으면 추가
				st_rvr_rank_record _exist_week = _user_info._st_rvr._st_rvr_rank_record_list.Find(
					(st_rvr_rank_record _st_rvr_rank_record) => { return _resp._st_rvr_rank_record._week == _st_rvr_rank_record._week; });
					
				// Example: with cached records for weeks 10 and 11, a response record for week 11
				// leaves the list unchanged, while one for week 12 is appended as the response's
				// object.
				if(_exist_week == null)
				{
					_user_info._st_rvr._st_rvr_rank_record_list.Add(_resp._st_rvr_rank_record);
				}
			}
			
			if(_resp != null && _resp._update_st_rvr != null)
			{
				// The generic _update_st_rvr block is applied last, after the rank and weekly
				// record handling.
				_user_info._st_rvr.update_st_rvr(_resp._update_st_rvr);
			}
		}
		
		
		
		/// <summary>
		/// Two local guards come first: the delegate avatar and any avatar in a party cannot be
		/// sold. Either guard logs an error and returns before the callback is registered, so
		/// p_callback is never called for a rejected sale.
		/// </summary>
		public void send_avatar_sell_req(string _avatar_id, web.on_req__callback p_callback)
		{
			if(_avatar_id == _user_info._st_player._delegate_avatar_id)
			{
				Debug.LogError("대표 아바타는 판매할 수 없습니다.");
				return;
			}
			if(_user_info.is_in_party(_avatar_id) == true)
			{
				Debug.LogError("팀에 속해있는 아바타는 판매할 수 없습니다.");
				return;
			}
			
			packet_avatar_sell.request _request = new packet_avatar_sell.request();
			_request._avatar_id	= _avatar_id;
			
			packet_avatar_sell _packet 	= new packet_avatar_sell();
			_packet._request 			= _request;

            register_on_rep_callback_with_packet(_packet, out _on_avatar_sell_rep__callback, p_callback);

            // The order is: register the callback, start a 10-second web pause tied to this
            // packet's _pid with on_web_pause_time_out as the timeout handler, then send.
            // on_avatar_sell_rep stops the pause.
            mgr_gui.singleton.web_pause_start(_packet._pid, 10.0f, on_web_pause_time_out);
			
			request(_packet);
		}

		/// <summary>
		/// Removes the sold avatar's container by its db id, using the id echoed in the response.
		/// It then sets _coin to the server's absolute value, not adding a delta.
		/// </summary>
		public void on_avatar_sell_rep(packet_avatar_sell.response _resp)
		{
			obj_control _obj_control = mgr_obj.singleton.get_self_control();
			_obj_control.delete_avatar_container_not_belong_to_any_team_with_db_id(_resp._avatar_id);
			_user_info._coin = _resp._update_coin;
			
			// The pause is stopped before the callback runs, so the callback already sees the GUI
			// unpaused.
			mgr_gui.singleton.web_pause_stop();

            if (_on_avatar_sell_rep__callback != null)
            {
                object[] p_parameters = new object[1];
                p_parameters[0] = true;
                _on_avatar_sell_rep__callback(p_parameters);

                _on_avatar_sell_rep__callback = null;
            }
		}
		
		// 소비 아이템 판매 Req ==============================
		public void send_consume_item_sell_req(List<st_consume_item> _sell_st_consume_item_list, web.on_req__callback p_callback)
		{
			// Only entries with a positive count are sent. For example, counts [3, 0, 1] produce a
			// two-entry request. An all-zero input still sends a packet with an empty list. A null
			// input list makes the foreach throw before anything is sent.
			List<st_consume_item> _list = new List<st_consume_item>();
			foreach(st_consume_item _item in _sell_st_consume_item_list)
			{
				if(0 < _item._count)
				{
					_list.Add(_item);
				}
			}
			
			
			packet_consume_item_sell.request _request	= new packet_consume_item_sell.request();
			_request._sell_st_consume_item_list		= _list;
			
			packet_consume_item_sell	_packet	= new packet_consume_item_sell();
			_packet._request		= _request;

            register_on_rep_callback_with_packet(_packet, out _on_consume_item_sell_rep__callback, p_callback);

			request(_packet);
		}

		public void on_consume_item_sell_rep(packet_consume_item_sell.response _resp)
		{
			// The player update is applied before the consumable item list update, and then the
			// callback gets [true].
			_user_info._st_player.set_st_player_update(_resp._st_player_update, _user_info._game_coin_mng, m_event_scheduler);
			_user_info.update_st_consume_item_list(_resp._update_st_consume_item_list, false);

            if (_on_consume_item_sell_rep__callback != null)
            {
                object[] p_parameters = new object[1];
                p_parameters[0] = true;
                _on_consume_item_sell_rep__callback(p_parameters);

                _on_consume_item_sell_rep__callback = null;
            }
		}
        
        #region 소비 아이템 판매 UI Req
        // 서버에 요청하기 전에, 현재 처리중인 request가 있는지 확인하는 함수
        public bool send_and_wait_server_response__consume_item_sell__check_get_server_response()
        {
            // Check function given to send_and_wait_server_response; it reads the flag that
            // on_consume_item_sell_req sets when the reply arrives.
            return _get_response__on_consume_item_sell_rep;
        }

        // 서버에 요청하는 함수
        public void send_and_wait_server_response__consume_item_sell__send_packet(object[] p_parameters)
        {
            // Index 0 must be the list that request_consume_item_sell packed; the cast throws for
            // any other type.
            List<st_consume_item> p_sell_st_consume_item_list = (List<st_consume_item>)p_parameters[0];

            // This links the two layers: on_consume_item_sell_rep calls this handler with [true],
            // and on_consume_item_sell_req then marks the flag, closes the popup and forwards the
            // result to the UI callback.
            web.on_req__callback handler = new web.on_req__callback(this.on_consume_item_sell_req);

            singleton.send_consume_item_sell_req(p_sell_st_consume_item_list, handler);
        }

        //server response check in just here.
        public void on_consume_item_sell_req(object[] p_parameters)
        {
            this._get_response__on_consume_item_sell_rep = true;

            if (mgr_gui.singleton.get_server_response_wait_popup_created())
            {
                // 서버에 요청하기 전에 server res wait popup을 켜줬으므로, 이 시점에서는 server res wait popup을 꺼준다.
                mgr_gui.singleton.request_finish_server_response_wait_popup();
            }

            if (this._on_consume_item_sell_rep__callback_ui != null)
            {
                this._on_consume_item_sell_rep__callback_ui(p_parameters);
                this._on_consume_item_sell_rep__callback_ui = null;
            }
        }

        /// <summary>
        /// The UI callback must be stored before sending, because on_consume_item_sell_req reads
        /// this field when the response arrives.
        /// </summary>
        public void request_consume_item_sell(List<st_consume_item> p_sell_st_consume_item_list, web.on_req__callback p_callback)
        {
            this._on_consume_item_sell_rep__callback_ui = p_callback;

            object[] parameters = new object[1];
            parameters[0] = p_sell_st_consume_item_list;

            web.on_req__callback handler = new web.on_req__callback(this.on_consume_item_sell_req);

            mgr_gui.singleton.send_and_wait_server_response(out this._get_response__on_consume_item_sell_rep, this.send_and_wait_server_response__consume_item_sell__send_packet, parameters, this.send_and_wait_server_response__consume_item_sell__check_get_server_response, handler);
        }
        #endregion

        #region 골드 충전 소켓용 Req
        public void send_gold_exchange_req(web.on_req__callback p_callback = null)
        {
            // 만약, 골드 충전가능 횟수가 초과했다면 났다면 아무 일도 발생시키지 않는다.
            st_gold_exchange_ui_info _st_gold_exchange_ui_info = _db_basis_info._shop_basis_info.get_current_gold_exchange_ui_info();
            // The limit check runs only when a current gold exchange info exists; with no info the
            // request is sent. Example: usable 3 and used 3 blocks the request, and the caller
            // gets [false] without any packet being sent.
            if (_st_gold_exchange_ui_info != null)
            {
                if (_st_gold_exchange_ui_info._usable_count <= _st_gold_exchange_ui_info._used_count)
                {
                    Debug.LogError("골드 충전 가능횟수를 초과하였습니다.");
                    if (p_callback != null)
                    {
                        p_callback(new object[] { false });
                    }
                    return;
                }
            }

            packet_gold_exchange _packet = new packet_gold_exchange();

            // Unlike the other send methods, registration is skipped for a null callback, so the
            // callback field is not touched in that case.
            if (p_callback != null)
            {
                register_on_rep_callback_with_packet(_packet, out _on_gold_exchange_rep__callback, p_callback);
            }

            request(_packet);
        }

        /// <summary>
        /// Each part of the response is applied only when present, and the callback then gets
        /// [true].
        /// </summary>
        public void on_gold_exchange_rep(packet_gold_exchange.response _resp)
        {
            if (_resp._st_player_update != null)
            {
                _user_info._st_player.set_st_player_update(_resp._st_player_update, _user_info._game_coin_mng, m_event_scheduler);
            }
            if (_resp._exchange_st_event_record != null)
            {
                _user_info._st_player._st_vip._exchange_st_event_record.update(_resp._exchange_st_event_record);
            }

            if (_on_gold_exchange_rep__callback != null)
            {
                object[] p_parameters = new object[1];
                p_parameters[0] = true;
                _on_gold_exchange_rep__callback(p_parameters);

                _on_gold_exchange_rep__callback = null;
            }
        }
        #endregion
        #region 골드 무료 버튼 UI Req
        // 서버에 요청하기 전에, 현재 처리중인 request가 있는지 확인하는 함수
        public bool send_and_wait_server_response__gold_exchange__check_get_server_response()
        {
            // Check function for the gold exchange UI flow; it returns the flag set by
            // on_gold_exchange_req.
            return _get_response__on_gold_exchange_rep;
        }

        // 서버에 요청하는 함수
        public void send_and_wait_server_response__gold_exchange__send_packet(object[] p_parameters)
        {
            // Ignores p_parameters, because request_gold_exchange passes a null array; only the
            // handler is forwarded to send_gold_exchange_req.
            web.on_req__callback handler = new web.on_req__callback(this.on_gold_exchange_req);

            singleton.send_gold_exchange_req(handler);
        }

        //server response check in just here.
        public void on_gold_exchange_req(object[] p_parameters)
        {
            // This also runs when send_gold_exchange_req rejects an over-limit exchange, because
            // that path calls this handler with [false]. The UI callback then receives false at
            // index 0.
            this._get_response__on_gold_exchange_rep = true;

            if (mgr_gui.singleton.get_server_response_wait_popup_created())
            {
                // 서버에 요청하기 전에 server res wait popup을 켜줬으므로, 이 시점에서는 server res wait popup을 꺼준다.
                mgr_gui.singleton.request_finish_server_response_wait_popup();
            }

            if (this._on_gold_exchange_rep__callback_ui != null)
            {
                this._on_gold_exchange_rep__callback_ui(p_parameters);
                this._on_gold_exchange_rep__callback_ui = null;
            }
        }

        /// <summary>
        /// Stores the UI callback before sending, so on_gold_exchange_req can forward the result to
        /// it.
        /// </summary>
        public void request_gold_exchange(web.on_req__callback p_callback)
        {
            this._on_gold_exchange_rep__callback_ui = p_callback;

            object[] parameters = null;

            web.on_req__callback handler = new web.on_req__callback(this.on_gold_exchange_req);

            mgr_gui.singleton.send_and_wait_server_response(out this._get_response__on_gold_exchange_rep, this.send_and_wait_server_response__gold_exchange__send_packet, parameters, this.send_and_wait_server_response__gold_exchange__check_get_server_response, handler);
        }
        #endregion
        

		public void send_growth_package_purchase_req(string _receipt)
        {
            // A 4-second request loading display is shown before the receipt is sent. No reply
            // callback is registered, so the result is seen only through player state updates.
            mgr_gui.singleton.request_req_loading(4.0f, null);
            

            Debug.Log(string.Format("send_growth_package_purchase_req : {0}", _receipt));
			packet_growth_package_purchase.request _request	= new packet_growth_package_purchase.request();
			_request._receipt		= _receipt;
			
			packet_growth_package_purchase	_packet	= new packet_growth_package_purchase();
			_packet._request		= _request;
			request(_packet);
		}

		/// <summary>
		/// The player update is applied only when the response and its update exist, and
		/// web_pause_stop is called in either case.
		/// </summary>
		public void on_growth_package_purchase_rep(packet_growth_package_purchase.response _resp)
		{
			Debug.Log("on_growth_package_purchase_rep");
			if(_resp != null)
			{
				if(_resp._st_player_update != null)
				{
					_user_info._st_player.set_st_player_update(_resp._st_player_update, _user_info._game_coin_mng, this.m_event_scheduler);
				}
			}

            mgr_gui.singleton.web_pause_stop();
		}
        
        
        
        #region 아이템 판매 소켓용 Req
        // 아이템 판매 Req ==============================
        public void send_item_sell_req(List<string> _item_id_list, web.on_req__callback p_callback)
        {
            // The item ids are sent as given, with no local filtering or guard.
            packet_item_sell.request _request = new packet_item_sell.request();
            _request._item_id_list = _item_id_list;

            packet_item_sell _packet = new packet_item_sell();
            _packet._request = _request;

            register_on_rep_callback_with_packet(_packet, out _on_item_sell_rep__callback, p_callback);

            request(_packet);
        }

        public void on_item_sell_rep(packet_item_sell.response _resp)
        {
            Debug.Log("on_item_sell_rep");

            // The player update is applied without a null check, unlike several other handlers.
            _user_info._st_player.set_st_player_update(_resp._st_player_update, _user_info._game_coin_mng, m_event_scheduler);

            string _user_aid = obj_control.get_user_aid();
            // Removes items using the id list echoed by the server, from the inventory of the
            // current user id, rather than using the list the client sent.
            mgr_inven.singleton.remove_item_by_selling(_user_aid, _resp._item_id_list);

            log_reporter.ReportNotImplemented("[Not imeplemented] on_item_sell_rep : update client ui about coin.");

            if (_on_item_sell_rep__callback != null)
            {
                object[] p_parameters = new object[1];
                p_parameters[0] = true;
                _on_item_sell_rep__callback(p_parameters);

                _on_item_sell_rep__callback = null;
            }
        }
        #endregion
        
        #region 아이템 판매 UI Req
        // 서버에 요청하기 전에, 현재 처리중인 request가 있는지 확인하는 함수
        public bool send_and_wait_server_response__item_sell__check_get_server_response()
        {
            // Check function for the item sell UI flow; it returns the flag set by
            // on_item_sell_req.
            return _get_response__on_item_sell_rep;
        }

        // 서버에 요청하는 함수
        public void send_and_wait_server_response__item_sell__send_packet(object[] p_parameters)
        {
            // Index 0 must be the List<string> of item ids that request_item_sell packed.
            List<string> p_item_id_list = (List<string>)p_parameters[0];

            web.on_req__callback handler = new web.on_req__callback(this.on_item_sell_req);

            singleton.send_item_sell_req(p_item_id_list, handler);
        }

        //server response check in just here.
        public void on_item_sell_req(object[] p_parameters)
        {
            // Called with [true] from on_item_sell_rep through the registered handler. It marks
            // the flag, closes the wait popup and forwards the result to the UI callback.
            this._get_response__on_item_sell_rep = true;

            if (mgr_gui.singleton.get_server_response_wait_popup_created())
            {
                // 서버에 요청하기 전에 server res wait popup을 켜줬으므로, 이 시점에서는 server res wait popup을 꺼준다.
                mgr_gui.singleton.request_finish_server_response_wait_popup();
            }

            if (this._on_item_sell_rep__callback_ui != null)
            {
                this._on_item_sell_rep__callback_ui(p_parameters);
                this._on_item_sell_rep__callback_ui = null;
            }
        }

        /// <summary>
        /// Stores the UI callback first, then starts the wait flow with the id list as the only
        /// parameter.
        /// </summary>
        public void request_item_sell(List<string> p_item_id_list, web.on_req__callback p_callback)
        {
            this._on_item_sell_rep__callback_ui = p_callback;

            object[] parameters = new object[1];
            parameters[0] = p_item_id_list;

            web.on_req__callback handler = new web.on_req__callback(this.on_item_sell_req);

            mgr_gui.singleton.send_and_wait_server_response(out this._get_response__on_item_sell_rep, this.send_and_wait_server_response__item_sell__send_packet, parameters, this.send_and_wait_server_response__item_sell__check_get_server_response, handler);
        }
        #endregion
        
        
        
        /// <summary>
        /// Shows a 4-second loading display and sends the ticket count. No callback is registered;
        /// on_pass_ticket_buy_rep handles the reply.
        /// </summary>
        public void send_pass_ticket_buy_req(uint _count)
        {
            mgr_gui.singleton.request_req_loading(4.0f, null);

            packet_pass_ticket_buy.request _request = new packet_pass_ticket_buy.request();
            _request._count = _count;

            packet_pass_ticket_buy _packet = new packet_pass_ticket_buy();
            _packet._request = _request;
            request(_packet);
        }

        public void on_pass_ticket_buy_rep(packet_pass_ticket_buy.response _resp)
        {
            Debug.Log("on_pass_ticket_buy_rep");
            // The pause is stopped before the null check on the response, so it ends even when no
            // update is applied.
            mgr_gui.singleton.web_pause_stop();
            if (_resp != null)
            {
                if (_resp._st_player_update != null)
                {
                    _user_info._st_player.set_st_player_update(_resp._st_player_update, _user_info._game_coin_mng, m_event_scheduler);
                }
            }
        }



        public void send_recommend_package_evaluation_req(List<st_recommend_item> _list)
        {
            Debug.Log("on_recommend_package_evaluation_rep : start ");
            // An empty list returns without sending; a null list would throw on Count.
            if (_list.Count == 0)
            {
                return;
            }

            packet_recommend_package_evaluation.request _request = new packet_recommend_package_evaluation.request();
            _request._st_recommend_item_list = _list;

            packet_recommend_package_evaluation _packet = new packet_recommend_package_evaluation();
            _packet._request = _request;
            
            request(_packet);
        }

        public void on_recommend_package_evaluation_rep(packet_recommend_package_evaluation.response _resp)
        {
            if(_resp == null)
            {
                return;
            }
            // Stores the evaluation on the GUI singleton and rebuilds _list_recommand_product from
            // scratch. on_recommend_package_purchase_rep clears the stored evaluation and the
            // selection after a purchase.
            mgr_gui.singleton._recommand_data = _resp._st_recommend_package_evaluation;
            mgr_gui.singleton._list_recommand_product.Clear();

            // Product order is: cash if positive, coin if positive, each selected item in
            // selection order, then the gacha entry if its id is positive. For example, cash 100,
            // coin 0, two selections and gachapon id 7 give four entries: cash 100, item, item,
            // and gacha code 7 with count 1.
            if (_resp._st_recommend_package_evaluation._cash > 0)
            {
                st_content_create _ = new st_content_create();
                _._count = _resp._st_recommend_package_evaluation._cash;
                _._e_content_type = e_content_type.e_cash;
                mgr_gui.singleton._list_recommand_product.Add(_);
            }
            if (_resp._st_recommend_package_evaluation._coin > 0)
            {
                st_content_create _ = new st_content_create();
                _._count = _resp._st_recommend_package_evaluation._coin;
                _._e_content_type = e_content_type.e_coin;
                mgr_gui.singleton._list_recommand_product.Add(_);
            }

            
            foreach (cs_seleted_item _item in mgr_gui.singleton._list_total_select_item)
            {
                st_content_create _ = new st_content_create();
                _._code = _item._code;
                _._count = _item._count;
                _._e_content_type = _item._e_content_type;
                mgr_gui.singleton._list_recommand_product.Add(_);
            }
            if (_resp._st_recommend_package_evaluation._gachapon_id > 0)
            {
                st_content_create _ = new st_content_create();
                // The gachapon id is cast to uint only after the positive check, so a negative id
                // never becomes a large code.
                _._code = (uint)_resp._st_recommend_package_evaluation._gachapon_id;
                _._count = 1;
                _._e_content_type = e_content_type.e_gacha;
                mgr_gui.singleton._list_recommand_product.Add(_);
            }
            

            Debug.Log(string.Format("on_recommend_package_evaluation_rep : count {0}", mgr_gui.singleton._list_recommand_product.Count));
        }

        /// <summary>
        /// Sends the purchase receipt together with the hidden dungeon id; no callback is
        /// registered.
        /// </summary>
        public void send_recommend_package_purchase_req(string _receipt, string _hidden_dungeon_id)
        {
            
            Debug.Log(string.Format("send_recommend_package_purchase_req : {0} {1}", _receipt, _hidden_dungeon_id));
            packet_recommend_package_purchase.request _request = new packet_recommend_package_purchase.request();
            _request._receipt = _receipt;
            _request._hidden_dungeon_id = _hidden_dungeon_id;
            packet_recommend_package_purchase _packet = new packet_recommend_package_purchase();
            _packet._request = _request;
            request(_packet);
        }

        public void on_recommend_package_purchase_rep(packet_recommend_package_purchase.response _resp)
        {
            Debug.Log("on_recommend_package_purchase_rep");
            // Consume is called before the null check, so it runs for any reply, and the player
            // update follows only when present.
            mgr_charge.singleton.Consume();
            if (_resp != null)
            {
                if (_resp._st_player_update != null)
                {
                    _user_info._st_player.set_st_player_update(_resp._st_player_update, _user_info._game_coin_mng, m_event_scheduler);
                }
            }

            // Clears the stored evaluation and the user's selected items, so the next
            // recommendation starts from an empty selection, then shows the purchase-complete
            // message.
            mgr_gui.singleton._recommand_data = null;
            mgr_gui.singleton._list_total_select_item.Clear();

            string _msg = table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.MSG_NORMAL_PURCHASE_COMPLETE);
            mgr_gui.singleton.request_pl_infomation(_msg);
        }


        // 상점용 Req ====================================== 
        
        // 인터페이스
        public void send_shop_act_req(bool _b_repurchase,
                                      info_shop p_shop_info,
                                      uint p_free,
                                      web.on_req__callback p_callback)
        {
            obj_control _self_control = mgr_obj.singleton.get_self_control();
            
            // Checks inventory room before anything else. AVA_GACHA needs avatar room, and
            // ITEM_GACHA and ITEM need item room; other categories skip the check. When the
            // inventory is full, a message is shown and the method returns without calling
            // p_callback.
            switch (p_shop_info.info_category)
            {
                case "AVA_GACHA":
                    if (_user_info.is_not_enough_avatar_inven() == true)
                    {
                        string message = table_coding_string.singleton.get_coding_string(e_coding_string.ERROR_MSG_SHOP_FULL_INVENTORY_AVATAR);
                        mgr_gui.singleton.show_msg(e_ui_msg_type._e_normal, message, e_ui_msg._e_ok, null, null, null);

                        return;
                    }
                    break;
                case "ITEM_GACHA":
                case "ITEM":
                    if (_user_info.is_not_enough_item_inven() == true)
                    {
                        string message = table_coding_string.singleton.get_coding_string(e_coding_string.ERROR_MSG_SHOP_FULL_INVENTORY_ITEM);
                        mgr_gui.singleton.show_msg(e_ui_msg_type._e_normal, message, e_ui_msg._e_ok, null, null, null);

                        return;
                    }
                    break;
            }

            // Forwards to the full overload with an empty receipt, casting info_id to uint.
            send_shop_act_req(_b_repurchase, (uint)p_shop_info.info_id, string.Empty, p_free, p_callback);
        }

        /// <summary>
        /// Overload without a receipt; it forwards an empty receipt to the full overload.
        /// </summary>
        public void send_shop_act_req(bool _b_repurchase,
                                       uint _shop_info_id,
                                       uint _free,
                                      web.on_req__callback p_callback = null)
        {
            send_shop_act_req(_b_repurchase, _shop_info_id, string.Empty, _free, p_callback);
        }

        //구현
        public void send_shop_act_req(bool _b_repurchase,
                                      uint _shop_info_id,
                                      string _receipt,
                                      uint _free,
                                      web.on_req__callback p_callback)
        {
            info_shop _info_shop;
            // An unknown shop id is reported as a log in the web test scene or as a message box
            // otherwise. Either way the method returns before the callback is registered, so
            // p_callback is not called.
            if (_db_basis_info._shop_basis_info._dic_info_shop.TryGetValue(_shop_info_id, out _info_shop) == false)
            {
                if (web_test_scene.is_web_test())
                {
                    Debug.LogError("상점정보가 존재하지 않아 구매할 수 없습니다. shop_info_id is " + _shop_info_id.ToString());
                }
                else
                {
                    mgr_gui.singleton.show_msg( e_ui_msg_type._e_normal,
                                                string.Format("not exist shopinfo id : {0}", _shop_info_id),
                                                e_ui_msg._e_ok,
                                                null,
                                                null,
                                                null);
                }
                
                return;
            }

            // check_balance decides whether the price can be paid. A shortage is handled like an
            // unknown id: it is reported and the method returns without a callback.
            if (check_balance(_info_shop) == false)
            {
                if (web_test_scene.is_web_test())
                {
                    Debug.LogError("잔액이 부족하여 구매할 수 없습니다.. shop_info_id is " + _shop_info_id.ToString());
                }
                else
                {
                    //잔액 부족할 경우 에러 문구 출력
                    string _message = table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.WARNING_MESSAGE_SHORTAGE_MONEY);

                    mgr_gui.singleton.show_msg( e_ui_msg_type._e_normal, 
                                                _message, 
                                                e_ui_msg._e_ok,
                                                null, 
                                                null, 
                                                null);

                }
                
                return;
            }

            if (web_test_scene.is_web_test() == false)
            {
                // The loading display is shown only outside the web test scene.
                mgr_gui.singleton.request_req_loading(4.0f, null);
            }

            packet_shop_act.request _request = new packet_shop_act.request();
            // The cached shop version is sent so the server can report MISMATCH_SHOP_VERSION,
            // which on_shop_act_rep answers by requesting fresh shop info.
            _request._shop_version = _db_basis_info._shop_basis_info._version;
            _request._b_repurchase = _b_repurchase;
            _request._info_id = _shop_info_id;
            _request._free = _free;
            _request._receipt = _receipt;
            
            packet_shop_act _packet = new packet_shop_act();
            _packet._request = _request;


            register_on_rep_callback_with_packet(_packet, out _on_shop_act_rep__callback, p_callback);

            request(_packet);
        }

        public void on_shop_act_rep(packet_shop_act.response _resp)
        {
            Debug.Log("on_shop_act_rep");
            
            // b_is_msg_close stays true only when _error contains neither MISMATCH_SHOP_VERSION
            // nor NOT_FREE, matched as substrings. On either error no purchase state is applied,
            // and the callback receives false.
            bool b_is_msg_close = true;
            if (_resp._error.Contains("MISMATCH_SHOP_VERSION") == true)
            {
                send_shop_info_select_req();
                b_is_msg_close = false;
            }

            if (_resp._error.Contains("NOT_FREE") == true)
            {
                string _msg = "NOT FREE PRODUCT";
                mgr_gui.singleton.show_msg(e_ui_msg_type._e_normal, _msg, e_ui_msg._e_ok, null, null, null);
                b_is_msg_close = false;
            }

            if (b_is_msg_close == true)
            {
                info_shop _info_shop = null;
                // A missing shop id is logged, but processing continues with _info_shop null,
                // which skips only the purchase consume step.
                if (_db_basis_info._shop_basis_info._dic_info_shop.TryGetValue(_resp._info_id, out _info_shop) == false)
                {
                    log_reporter.ReportError(string.Format("on_shop_act_rep : can't find shop info. id = {0}.", _resp._info_id));
                }

                // Consume is called only for shop entries with a non-empty in-app purchase id.
                if (_info_shop != null && _info_shop.info_iap_id != string.Empty)
                {
                    Debug.Log("mgr_charge : consume " + _info_shop.info_iap_id);
                    mgr_charge.singleton.Consume();
                }
                
                if (_user_info._st_player != null &&
                        _resp._st_player_update != null)
                {
                    // Stamina and energy reach their game coins through set_st_player_update.
                    _user_info._st_player.set_st_player_update(_resp._st_player_update, _user_info._game_coin_mng, m_event_scheduler);
                }
                
                // The sync receives the response list as is, before the null check below, so it
                // also runs when the list is null or empty.
                _user_info.sync_st_content_create_list(_resp._st_content_create_list);
                if (_resp._st_content_create_list != null && 0 < _resp._st_content_create_list.Count)
                {
                    obj_control _self_control = mgr_obj.singleton.get_self_control();
                    // Besides the sync, local objects are created for two content types: avatars
                    // get a container, and items get a storage_item with the server db id and the
                    // code as table id, added to the current user's inventory. Other content types
                    // are handled only by the sync.
                    foreach (st_content_create _content_create in _resp._st_content_create_list)
                    {
                        if (_content_create._e_content_type == e_content_type.e_avatar)
                        {
                            obj_container _container = obj_control.create_avatar_container_with_st_content_create(_content_create);
                        }
                        else
                        if (_content_create._e_content_type == e_content_type.e_item)
                        {
                            storage_item _storage_item = new storage_item();
                            _storage_item._db_id = _content_create._id;
                            _storage_item.set_item_table_id((int)_content_create._code);
                            mgr_inven.singleton.create_and_add_item_from_storage_item(obj_control.get_user_aid(), _storage_item, null);
                        }
                    }
                }

                if (_resp._update_st_event_purchase != null)
                {
                    _user_info._shop_info.update_st_event_purchase(_resp._update_st_event_purchase);
                }

                if (web_test_scene.is_web_test() == false)
                {
                    // Outside the web test scene, bGo is set to false on the loading panel if one
                    // exists, and bRefresh is raised on the GUI singleton.
                    if (mgr_gui.singleton._pl_request_loding != null)
                    {                     
                        mgr_gui.singleton._pl_request_loding.bGo = false;
                    }

                    mgr_gui.singleton.bRefresh = true;
                }
            }

            // The callback gets [b_is_msg_close, player update], so it also runs on the
            // version-mismatch and not-free paths, with false at index 0.
            if (_on_shop_act_rep__callback != null)
            {
                object[] p_parameters = new object[2];
                p_parameters[0] = b_is_msg_close;
                p_parameters[1] = _resp._st_player_update;
                _on_shop_act_rep__callback(p_parameters);

                _on_shop_act_rep__callback = null;
            }
        }
    }
}
