/*
 * Carries the client side of invasion play: matching an opponent, starting and ending a battle,
 * claiming its reward, and creating, deploying parties to and collecting from mines. Send methods
 * check _user_info._st_invasion and return without sending when a step doesn't fit; reply handlers
 * write the server's data back into that same state, and most pass [true, response] to a one-shot
 * callback. The held match moves through one cycle: matching stores _st_match_mine, start and end
 * need it without a gain, the end reply stores _gain_st_content, and the reward reply clears the
 * match. Battle start and end run under mgr_gui's web pause instead of a callback; several
 * requests also have request_*, send_packet, check and on_*_req wrappers around mgr_gui's wait
 * popup.
 */
namespace FenteRio
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public partial class web : MonoBehaviour
    {
        /// <summary>
        /// Sends the battle result for the held match. It returns without sending when no match is
        /// held or the match already has a gain, which on_invasion_battle_end_rep stores, so one
        /// match ends once.
        /// </summary>
        public void send_invasion_battle_end_req(st_avatar_status_list _st_avatar_status_list, web.on_req__callback p_callback = null)
        {
            // check valid
            if (_user_info._st_invasion._st_match_mine == null)
            {
                return;
            }

            if (_user_info._st_invasion._st_match_mine._gain_st_content != null)
            {
                return;
            }

            packet_invasion_battle_end packet = new packet_invasion_battle_end();
            packet._request = new packet_invasion_battle_end.request();
            packet._request._st_avatar_status_list = _st_avatar_status_list;

            request(packet);
            if (null != mgr_gui.singleton)
            {
                // The pause is keyed by the packet's _pid, read after request, with 10.0f and
                // on_web_pause_time_out; on_invasion_battle_end_rep stops it. It is skipped when
                // mgr_gui.singleton is null.
                mgr_gui.singleton.web_pause_start(packet._pid, 10.0f, on_web_pause_time_out);
            }
        }
        /// <summary>
        /// Same send as the first overload plus _end_type. When the held match already has a gain
        /// it still reports the siege end to mgr_quest, with a null response, before returning.
        /// </summary>
        public void send_invasion_battle_end_req(st_avatar_status_list _st_avatar_status_list, string _end_type, web.on_req__callback p_callback = null)
        {
            // check valid
            if (_user_info._st_invasion._st_match_mine == null)
            {
                return;
            }

            if (_user_info._st_invasion._st_match_mine._gain_st_content != null)
            {
                mgr_quest.singleton.apply_personal_siege_quest_end(null);
                return;
            }

            packet_invasion_battle_end packet = new packet_invasion_battle_end();
            packet._request = new packet_invasion_battle_end.request();
            packet._request._st_avatar_status_list = _st_avatar_status_list;
            packet._request._end_type = _end_type;

            request(packet);
            if (null != mgr_gui.singleton)
            {
                mgr_gui.singleton.web_pause_start(packet._pid, 10.0f, on_web_pause_time_out);
            }
        }

        /// <summary>
        /// Updates the held match, then notifies mgr_quest, then stops the web pause. A null _resp
        /// skips the update but still reaches apply_personal_siege_quest_end and still stops the
        /// pause.
        /// </summary>
        public void on_invasion_battle_end_rep(packet_invasion_battle_end.response _resp)
        {
            if (_resp != null)
            {
                if (_resp._st_avatar_status_list != null)
                {
                    // Status sync and gain storage both dereference the held match, so it must
                    // still be set when the reply arrives.
                    _user_info._st_invasion._st_match_mine.sync_st_avatar_status_list(_resp._st_avatar_status_list);
                }
                if (_resp._gain_st_content != null)
                {
                    // Storing the gain makes later battle start and end sends return early and
                    // lets send_invasion_battle_get_reward_req go ahead.
                    _user_info._st_invasion._st_match_mine._gain_st_content = _resp._gain_st_content;
                }          
            }

            if (null != mgr_quest.singleton)
            {
                mgr_quest.singleton.apply_personal_siege_quest_end(_resp);
            }

            if (null != mgr_gui.singleton)
            {
                mgr_gui.singleton.web_pause_stop();
            }
        }

        /// <summary>
        /// Sends only when the held match has a gain, the reverse of the battle start and end
        /// checks. On an early return the callback is neither stored nor called.
        /// </summary>
        public void send_invasion_battle_get_reward_req(web.on_req__callback p_callback)
        {
            // check valid
            if (_user_info._st_invasion._st_match_mine == null)
            {
                return;
            }

            if (_user_info._st_invasion._st_match_mine._gain_st_content == null)
            {
                return;
            }

            packet_invasion_battle_get_reward packet = new packet_invasion_battle_get_reward();
            if (p_callback != null)
            {
                register_on_rep_callback_with_packet(packet, out this._on_invasion_battle_get_reward_req__callback, p_callback);
            }

            request(packet);
        }

        public void on_invasion_battle_get_reward_rep(packet_invasion_battle_get_reward.response _resp)
        {
            if (_resp != null)
            {
                // Dropping the match closes the cycle: matching passes its gain check again, and
                // battle start, end and reward sends return until a new match is stored. This
                // happens for any non-null reply, before the player update is checked.
                _user_info._st_invasion._st_match_mine = null;

                if (_resp._st_player_update != null)
                {
                    _user_info._st_player.set_st_player_update(_resp._st_player_update, _user_info._game_coin_mng, m_event_scheduler);
                }
            }

            if (this._on_invasion_battle_get_reward_req__callback != null)
            {
                // The first element is always true; no error field is read, so the outcome shows
                // only in _resp, which can be null.
                object[] parameter = new object[] { true, _resp };

                this._on_invasion_battle_get_reward_req__callback(parameter);
                this._on_invasion_battle_get_reward_req__callback = null;
            }
        }

        public bool send_and_wait_server_response__invasion_battle_get_reward__check_get_server_response()
        {
            return _get_response__on_invasion_battle_get_reward_req;
        }

        /// <summary>
        /// p_parameters, null from request_invasion_battle_get_reward, is not read.
        /// </summary>
        public void send_and_wait_server_response__invasion_battle_get_reward__send_packet(object[] p_parameters)
        {            
            web.on_req__callback ui_rep_callback = new web.on_req__callback(on_invasion_battle_get_reward_req);
            singleton.send_invasion_battle_get_reward_req(ui_rep_callback);
        }
        public void on_invasion_battle_get_reward_req(object[] p_parameters)
        {
            // Raised before the popup closes so the polling check ends the wait; the UI callback
            // then gets the same [true, response] array.
            _get_response__on_invasion_battle_get_reward_req = true;

            // 로딩 팝업 종료
            if (mgr_gui.singleton.get_server_response_wait_popup_created())
            {
                mgr_gui.singleton.request_finish_server_response_wait_popup();
            }

            if (this._on_invasion_battle_get_reward_req__callback_ui != null)
            {
                this._on_invasion_battle_get_reward_req__callback_ui(p_parameters);
                this._on_invasion_battle_get_reward_req__callback_ui = null;
            }
        }
        public void request_invasion_battle_get_reward(web.on_req__callback p_callback)
        {
            // Stored before the send; if the guards in send_invasion_battle_get_reward_req return
            // early, no packet goes out from this call to bring a reply.
            this._on_invasion_battle_get_reward_req__callback_ui = p_callback;

            // parameters
            object[] parameters = null;
            //

            web.on_req__callback ui_rep_callback = new web.on_req__callback(on_invasion_battle_get_reward_req);
            mgr_gui.singleton.send_and_wait_server_response(out _get_response__on_invasion_battle_get_reward_req
                , new mgr_gui.send_and_wait_server_response__send_packet(send_and_wait_server_response__invasion_battle_get_reward__send_packet)
                , parameters
                , new mgr_gui.send_and_wait_server_response__check_get_server_response(send_and_wait_server_response__invasion_battle_get_reward__check_get_server_response)
                , ui_rep_callback);
        }

        /// <summary>
        /// Same guards as battle end: a held match without a gain. No callback is registered; the
        /// reply is handled by on_invasion_battle_start_rep, which also stops the web pause started
        /// below.
        /// </summary>
        public void start_invasion_battle_start_req(web.on_req__callback p_callback)
        {
            // check valid
            if (_user_info._st_invasion._st_match_mine == null)
            {
                return;
            }

            if (_user_info._st_invasion._st_match_mine._gain_st_content != null)
            {
                return;
            }

            packet_invasion_battle_start packet = new packet_invasion_battle_start();
            
            request(packet);
            if (null != mgr_gui.singleton)
            {
                // Keyed by the packet's _pid with 10.0f and on_web_pause_time_out, as battle end
                // does.
                mgr_gui.singleton.web_pause_start(packet._pid, 10.0f, on_web_pause_time_out);
            }
        }

        public void on_invasion_battle_start_rep(packet_invasion_battle_start.response _resp)
        {
            if (_resp != null)
            {
                // A timed-out start drops the match, which also skips the quest matching call
                // below because that call needs a held match.
                if (_resp._b_time_out == true)
                {
                    _user_info._st_invasion._st_match_mine = null;
                }

                if (_resp._update_st_game_coin != null)
                {
                    // Coins are looked up by type; an unknown type gives null and the charge
                    // schedule is left as it was.
                    game_coin coin = _user_info._game_coin_mng.get_game_coin(_resp._update_st_game_coin._type);

                    if (coin != null)
                    {
                        // _count arrives as text: "12" resets the coin to 12, while "-1" throws
                        // OverflowException and non-numeric text throws FormatException, stopping
                        // the handler before web_pause_stop.
                        coin.reset_schedule(uint.Parse(_resp._update_st_game_coin._count), _resp._update_st_game_coin._next_charge_time, m_event_scheduler);
                    }
                }

                // 전투 시작: the match still held is fought in the personal siege quest.
                if (_user_info._st_invasion._st_match_mine != null && null != mgr_quest.singleton)
                {
                    mgr_quest.singleton.query_personal_siege_matching(_user_info, _user_info._st_invasion._st_match_mine);
                }
            }

            if (null != mgr_gui.singleton)
            {
                // Reached on every path that completes, including a null reply.
                mgr_gui.singleton.web_pause_stop();
            }
        }

        /// <summary>
        /// With no invasion state yet it asks for a full state by setting _init to 1; otherwise it
        /// sends the locally held _def_recs_list_version and leaves _init at its default.
        /// </summary>
        public void send_invasion_info_select_req(web.on_req__callback p_callback = null)
        {
            packet_invasion_info_select packet = new packet_invasion_info_select();
            packet._request = new packet_invasion_info_select.request();

            if (_user_info._st_invasion == null)
            {
                packet._request._init = 1;
            }
            else
            {
                packet._request._def_recs_v = _user_info._st_invasion._def_recs_list_version;
            }
            
            if (p_callback != null)
            {
                register_on_rep_callback_with_packet(packet, out this._on_invasion_info_select_rep__callback, p_callback);
            }

            request(packet);
        }

        /// <summary>
        /// Updates state first and then runs the callback with [true, response]; a null reply skips
        /// the update.
        /// </summary>
        public void on_invasion_info_select_rep(packet_invasion_info_select.response _resp)
        {            
            if (_resp != null)
            {
                if (_resp._st_invasion != null)
                {
                    // A full state replaces the whole object first, so the update below applies to
                    // the new state and not the old one.
                    _user_info._st_invasion = _resp._st_invasion;
                }

                if (_resp._update != null)
                {
                    // The update dereferences _st_invasion, so it needs a state from this reply or
                    // an earlier one.
                    _user_info._st_invasion.update(_resp._update);
                }
            }

            if (this._on_invasion_info_select_rep__callback != null)
            {
                object[] parameter = new object[] { true, _resp };

                this._on_invasion_info_select_rep__callback(parameter);
                this._on_invasion_info_select_rep__callback = null;
            }
        }

        public bool send_and_wait_server_response__invasion_info_select__check_get_server_response()
        {
            return _get_response__on_invasion_info_select_rep;
        }

        public void send_and_wait_server_response__invasion_info_select__send_packet(object[] p_parameters)
        {
            web.on_req__callback ui_rep_callback = new web.on_req__callback(on_invasion_info_select_req);
            // p_parameters is not read; the request decides between _init and the version from
            // _user_info at send time.
            singleton.send_invasion_info_select_req(ui_rep_callback);
        }
        public void on_invasion_info_select_req(object[] p_parameters)
        {
            _get_response__on_invasion_info_select_rep = true;

            // 로딩 팝업 종료
            if (mgr_gui.singleton.get_server_response_wait_popup_created())
            {
                mgr_gui.singleton.request_finish_server_response_wait_popup();
            }

            if (this._on_invasion_info_select_rep__callback_ui != null)
            {
                this._on_invasion_info_select_rep__callback_ui(p_parameters);
                this._on_invasion_info_select_rep__callback_ui = null;
            }
        }
        public void request_invasion_info_select(web.on_req__callback p_callback)
        {
            // Stored before the send; only the latest call's UI callback receives the invasion
            // info.
            this._on_invasion_info_select_rep__callback_ui = p_callback;

            // parameters
            object[] parameters = null;
            //

            web.on_req__callback ui_rep_callback = new web.on_req__callback(on_invasion_info_select_req);
            mgr_gui.singleton.send_and_wait_server_response(out _get_response__on_invasion_info_select_rep
                , new mgr_gui.send_and_wait_server_response__send_packet(send_and_wait_server_response__invasion_info_select__send_packet)
                , parameters
                , new mgr_gui.send_and_wait_server_response__check_get_server_response(send_and_wait_server_response__invasion_info_select__check_get_server_response)
                , ui_rep_callback);
        }

        /// <summary>
        /// Only the "gold" mine type is sent; any other type returns before the callback is stored,
        /// so it never runs.
        /// </summary>
        public void send_invasion_matching_req(
            string _mine_type
            , web.on_req__callback p_callback = null
            )
        {
            if ("gold" != _mine_type)
            {
                return;
            }

            // check valid
            if (_user_info._st_invasion._st_match_mine != null)
            {
                // A held match blocks matching only while it has an unclaimed gain; a held match
                // without one does not stop the send.
                if (_user_info._st_invasion._st_match_mine._gain_st_content != null)
                {
                    return;
                }
            }
            
            packet_invasion_matching packet = new packet_invasion_matching();
            packet._request = new packet_invasion_matching.request();
            packet._request._mine_type = _mine_type;

            if (p_callback != null)
            {
                register_on_rep_callback_with_packet(packet, out this._on_invasion_matching_req__callback, p_callback);
            }

            request(packet);
        }

        public void on_invasion_matching_rep(packet_invasion_matching.response _resp)
        {
            if (_resp != null)
            {
                if (_resp._st_match_mine != null)
                {
                    // Only a non-null match overwrites the held one, so a reply without a match
                    // keeps the current one.
                    _user_info._st_invasion._st_match_mine = _resp._st_match_mine;
                }

                if (_resp._st_player_update != null)
                {
                    _user_info._st_player.set_st_player_update(_resp._st_player_update, _user_info._game_coin_mng, m_event_scheduler);
                }

            }

            if (this._on_invasion_matching_req__callback != null)
            {
                // Always true in the first element; callers read the match from _resp, which can
                // be null.
                object[] parameter = new object[] { true, _resp };

                this._on_invasion_matching_req__callback(parameter);
                this._on_invasion_matching_req__callback = null;
            }
        }

        public bool send_and_wait_server_response__invasion_matching__check_get_server_response()
        {
            return _get_response__on_invasion_matching_req;
        }

        public void send_and_wait_server_response__invasion_matching__send_packet(object[] p_parameters)
        {
            // [0] is the mine type placed by request_invasion_matching; the "gold" check happens
            // inside send_invasion_matching_req.
            string p_mine_type = (string)p_parameters[0];

            web.on_req__callback ui_rep_callback = new web.on_req__callback(on_invasion_matching_req);
            singleton.send_invasion_matching_req(p_mine_type, ui_rep_callback);
        }
        public void on_invasion_matching_req(object[] p_parameters)
        {
            // Raised first so the polling check ends the wait; the popup is closed only if it
            // still exists.
            _get_response__on_invasion_matching_req = true;

            // 로딩 팝업 종료
            if (mgr_gui.singleton.get_server_response_wait_popup_created())
            {
                mgr_gui.singleton.request_finish_server_response_wait_popup();
            }

            if (this._on_invasion_matching_req__callback_ui != null)
            {
                this._on_invasion_matching_req__callback_ui(p_parameters);
                this._on_invasion_matching_req__callback_ui = null;
            }
        }
        public void request_invasion_matching(string p_mine_type, web.on_req__callback p_callback)
        {
            this._on_invasion_matching_req__callback_ui = p_callback;

            // parameters
            object[] parameters = new object[] {
                p_mine_type
            };
            //

            web.on_req__callback ui_rep_callback = new web.on_req__callback(on_invasion_matching_req);
            // The flag goes by out, so send_and_wait_server_response must assign it before it
            // returns; on_invasion_matching_req raises it when the reply arrives.
            mgr_gui.singleton.send_and_wait_server_response(out _get_response__on_invasion_matching_req
                , new mgr_gui.send_and_wait_server_response__send_packet(send_and_wait_server_response__invasion_matching__send_packet)
                , parameters
                , new mgr_gui.send_and_wait_server_response__check_get_server_response(send_and_wait_server_response__invasion_matching__check_get_server_response)
                , ui_rep_callback);
        }

        /// <summary>
        /// Checks in order, each returning without sending or storing the callback: the "gold" mine
        /// type, a spot of "S", "M" or "L", a non-empty avatar list whose every id resolves through
        /// get_st_avatar, a VIP entry for the player's level, and room under that VIP mine limit.
        /// </summary>
        public void send_invasion_mine_create_req(
            string _mine_type
            , string _spot_type
            , List<string> _ava_id_list
            , int _leader_idx
            , web.on_req__callback p_callback
            )
        {
            // check valid
            if ("gold" != _mine_type)
            {
                return;
            }

            if ("S" != _spot_type && "M" != _spot_type && "L" != _spot_type)
            {
                return;
            }

            if (_ava_id_list == null || 0 >= _ava_id_list.Count)
            {
                return;
            }

            foreach (string avatar_id in _ava_id_list)
            {
                // One unknown avatar id anywhere in the list stops the whole request.
                st_avatar _st_avatar = _user_info.get_st_avatar(avatar_id);
                if (_st_avatar == null)
                {
                    return;
                }
            }

            info_vip _vip = _db_basis_info._shop_basis_info.get_info_vip(_user_info._st_player._st_vip._level);
            if (_vip == null)
            {
                return;
            }

            // Missing invasion state or a missing mine list counts as zero mines held.
            int cnt_st_mine_list = 0;
            if (_user_info._st_invasion != null && _user_info._st_invasion._st_mine_list != null)
            {
                cnt_st_mine_list = _user_info._st_invasion._st_mine_list.Count;
            }            

            // Example: with info_invasion_spot 3, holding 3 mines returns here and holding 2
            // sends; a limit of 0 never sends.
            if (_vip.info_invasion_spot <= cnt_st_mine_list)
            {
                return;
            }



            packet_invasion_mine_create packet = new packet_invasion_mine_create();
            packet._request = new packet_invasion_mine_create.request();
            packet._request._mine_type = _mine_type;
            packet._request._spot_type = _spot_type;
            packet._request._ava_id_list = _ava_id_list;
            packet._request._leader_idx = _leader_idx;

            if (p_callback != null)
            {
                register_on_rep_callback_with_packet(packet, out this._on_invasion_mine_create_req__callback, p_callback);
            }

            request(packet);
        }

        public void on_invasion_mine_create_rep(packet_invasion_mine_create.response _resp)
        {
            if (_resp != null)
            {
                if (_resp._st_mine != null)
                {
                    // Appends to the existing mine list; a reply without _st_mine leaves the list
                    // unchanged.
                    _user_info._st_invasion._st_mine_list.Add(_resp._st_mine);
                }
            }

            if (this._on_invasion_mine_create_req__callback != null)
            {
                // The first element is always true even when no mine came back.
                object[] parameter = new object[] { true, _resp };

                this._on_invasion_mine_create_req__callback(parameter);
                this._on_invasion_mine_create_req__callback = null;
            }
        }

        public bool send_and_wait_server_response__invasion_mine_create__check_get_server_response()
        {
            return _get_response__on_invasion_mine_create_req;
        }

        public void send_and_wait_server_response__invasion_mine_create__send_packet(object[] p_parameters)
        {
            // The casts follow request_invasion_mine_create's array order; [3] is unboxed as int,
            // so it must have been boxed as an int and not another numeric type.
            string p_mine_type = (string)p_parameters[0];
            string p_spot_type = (string)p_parameters[1];
            List<string> p_ava_id_list = (List<string>)p_parameters[2];
            int p_leader_idx = (int)p_parameters[3];

            web.on_req__callback ui_rep_callback = new web.on_req__callback(on_invasion_mine_create_req);
            singleton.send_invasion_mine_create_req(p_mine_type, p_spot_type, p_ava_id_list, p_leader_idx, ui_rep_callback);
        }
        public void on_invasion_mine_create_req(object[] p_parameters)
        {
            // Same hand-off as the other wrappers: raise the polled flag, close an open popup, and
            // pass [true, response] to the UI callback once.
            _get_response__on_invasion_mine_create_req = true;

            // 로딩 팝업 종료
            if (mgr_gui.singleton.get_server_response_wait_popup_created())
            {
                mgr_gui.singleton.request_finish_server_response_wait_popup();
            }

            if (this._on_invasion_mine_create_req__callback_ui != null)
            {
                this._on_invasion_mine_create_req__callback_ui(p_parameters);
                this._on_invasion_mine_create_req__callback_ui = null;
            }
        }
        public void request_invasion_mine_create(
            string p_mine_type
            , string p_spot_type
            , List<string> p_ava_id_list
            , int p_leader_idx
            , web.on_req__callback p_callback)
        {
            // Stored before the send; if any check in send_invasion_mine_create_req fails, nothing
            // is sent and this callback stays stored until a later call replaces it.
            this._on_invasion_mine_create_req__callback_ui = p_callback;

            // parameters
            object[] parameters = new object[] {
                p_mine_type
                , p_spot_type
                , p_ava_id_list
                , p_leader_idx
            };
            //

            web.on_req__callback ui_rep_callback = new web.on_req__callback(on_invasion_mine_create_req);
            mgr_gui.singleton.send_and_wait_server_response(out _get_response__on_invasion_mine_create_req
                , new mgr_gui.send_and_wait_server_response__send_packet(send_and_wait_server_response__invasion_mine_create__send_packet)
                , parameters
                , new mgr_gui.send_and_wait_server_response__check_get_server_response(send_and_wait_server_response__invasion_mine_create__check_get_server_response)
                , ui_rep_callback);
        }

        /// <summary>
        /// Sends the mine id with no local check; the reply handler removes the mine named in the
        /// reply.
        /// </summary>
        public void send_invasion_mine_get_reward_req(string _mine_id, web.on_req__callback p_callback)
        {
            packet_invasion_mine_get_reward packet = new packet_invasion_mine_get_reward();
            packet._request = new packet_invasion_mine_get_reward.request();
            packet._request._mine_id = _mine_id;

            if (p_callback != null)
            {
                register_on_rep_callback_with_packet(packet, out this._on_invasion_mine_get_reward_req__callback, p_callback);
            }

            request(packet);
        }

        public void on_invasion_mine_get_reward_rep(packet_invasion_mine_get_reward.response _resp)
        {
            if (_resp != null)
            {
                // Removal uses _resp._mine_id, the id the server returns, not the one sent.
                _user_info._st_invasion.remove_st_mine(_resp._mine_id);

                if (_resp._st_player_update != null)
                {
                    // The player update passes the coin manager and event scheduler along, as the
                    // other invasion reward replies do.
                    _user_info._st_player.set_st_player_update(_resp._st_player_update, _user_info._game_coin_mng, m_event_scheduler);
                }
            }

            if (this._on_invasion_mine_get_reward_req__callback != null)
            {
                object[] parameter = new object[] { true, _resp };

                this._on_invasion_mine_get_reward_req__callback(parameter);
                this._on_invasion_mine_get_reward_req__callback = null;
            }
        }

        public bool send_and_wait_server_response__invasion_mine_get_reward__check_get_server_response()
        {
            return _get_response__on_invasion_mine_get_reward_req;
        }

        public void send_and_wait_server_response__invasion_mine_get_reward__send_packet(object[] p_parameters)
        {
            // [0] is the mine id placed by request_invasion_mine_get_reward.
            string p_mine_id = (string)p_parameters[0];

            web.on_req__callback ui_rep_callback = new web.on_req__callback(on_invasion_mine_get_reward_req);
            singleton.send_invasion_mine_get_reward_req(p_mine_id, ui_rep_callback);
        }
        public void on_invasion_mine_get_reward_req(object[] p_parameters)
        {
            // Raised before the UI callback runs, so the wait ends even when no UI callback is
            // stored.
            _get_response__on_invasion_mine_get_reward_req = true;

            // 로딩 팝업 종료
            if (mgr_gui.singleton.get_server_response_wait_popup_created())
            {
                mgr_gui.singleton.request_finish_server_response_wait_popup();
            }

            if (this._on_invasion_mine_get_reward_req__callback_ui != null)
            {
                this._on_invasion_mine_get_reward_req__callback_ui(p_parameters);
                this._on_invasion_mine_get_reward_req__callback_ui = null;
            }
        }
        public void request_invasion_mine_get_reward(string p_mine_id, web.on_req__callback p_callback)
        {
            this._on_invasion_mine_get_reward_req__callback_ui = p_callback;

            // parameters
            object[] parameters = new object[] {
                p_mine_id
            };
            //

            web.on_req__callback ui_rep_callback = new web.on_req__callback(on_invasion_mine_get_reward_req);
            mgr_gui.singleton.send_and_wait_server_response(out _get_response__on_invasion_mine_get_reward_req
                , new mgr_gui.send_and_wait_server_response__send_packet(send_and_wait_server_response__invasion_mine_get_reward__send_packet)
                , parameters
                , new mgr_gui.send_and_wait_server_response__check_get_server_response(send_and_wait_server_response__invasion_mine_get_reward__check_get_server_response)
                , ui_rep_callback);
        }

        /// <summary>
        /// Returns without sending when the mine isn't held, the avatar list is empty, the party
        /// would be unchanged, the party number is outside 1 to 3, or any avatar id is unknown.
        /// </summary>
        public void send_invasion_party_deploy_req(
            string _mine_id
            , uint _party_number
            , List<string> _ava_id_list
            , int _leader_idx
            , web.on_req__callback p_callback
            )
        {
            // check valid
            st_invasion.st_mine _st_mine = _user_info._st_invasion.get_st_mine(_mine_id);

            if (_st_mine == null)
            {
                return;
            }

            if (_ava_id_list == null || 0 >= _ava_id_list.Count)
            {
                return;
            }

            st_invasion.st_party _st_party;
            // An existing party of the same size whose every current member appears in the new
            // list counts as unchanged. Order is ignored: current [a, b] and new [b, a] match and
            // nothing is sent.
            if (_st_mine._st_party_dic.TryGetValue(_party_number, out _st_party))
            {
                if (_ava_id_list.Count == _st_party._st_avatar_list.Count)
                {
                    bool is_same = true;

                    // One current member missing from the new list makes is_same false for the
                    // rest of the loop, so the request is sent.
                    foreach (st_avatar _st_avatar in _st_party._st_avatar_list)
                    {
                        if (-1 == _ava_id_list.IndexOf(_st_avatar._id))
                        {
                            is_same = false;
                        }
                    }

                    if (is_same == true)
                    {
                        return;
                    }

                }
            }

            // Party numbers 1 to 3 (0b001 to 0b011) pass; the value is unsigned, so the lower
            // bound only rejects 0. Example: 4 returns here. This runs after the unchanged-party
            // check.
            if (_party_number < 0b001 || 0b011 < _party_number)
            {
                return;
            }

            foreach (string avatar_id in _ava_id_list)
            {
                st_avatar _st_avatar = _user_info.get_st_avatar(avatar_id);
                if (_st_avatar == null)
                {
                    return;
                }
            }
                        
            packet_invasion_party_deploy packet = new packet_invasion_party_deploy();
            packet._request = new packet_invasion_party_deploy.request();
            packet._request._mine_id = _mine_id;
            packet._request._party_number = _party_number;
            packet._request._ava_id_list = _ava_id_list;
            packet._request._leader_idx = _leader_idx;

            if (p_callback != null)
            {
                register_on_rep_callback_with_packet(packet, out this._on_invasion_party_deploy_req__callback, p_callback);
            }

            request(packet);
        }

        /// <summary>
        /// Updates the mine's party and rate first, then runs the callback; a null reply only runs
        /// the callback.
        /// </summary>
        public void on_invasion_party_deploy_rep(packet_invasion_party_deploy.response _resp)
        {
            if (_resp != null)
            {
                // A reply for a mine no longer held changes nothing locally but still reaches the
                // callback below.
                st_invasion.st_mine _mine = _user_info._st_invasion.get_st_mine(_resp._mine_id);
                if (_mine != null)
                {
                    // The mine may have no entry for this party number yet.
                    st_invasion.st_party _old_party;
                    // TryGetValue leaves _old_party null when the number is new, which ends the
                    // loop below at once.
                    _mine._st_party_dic.TryGetValue(_resp._party_number, out _old_party);

                    // Before the party is replaced, each old member found in the scene through
                    // mgr_obj has its personal siege defense team data removed; null members and
                    // members with no container are skipped.
                    for (int i = 0; _old_party != null && i < _old_party._st_avatar_list.Count; i++)
                    {
                        st_avatar _avatar = _old_party._st_avatar_list[i];
                        if (_avatar == null)
                        {
                            continue;
                        }

                        obj_container _container = mgr_obj.singleton.find_obj_container_with_db_id(_avatar._id);
                        if (null == _container)
                        {
                            continue;
                        }

                        _container.delete_team_info__personal_siege_defense_team();
                    }

                    // The indexer adds the party when the number is new and replaces it otherwise.
                    _mine._st_party_dic[_resp._party_number] = _resp._st_party;

                    // double.MaxValue in _update_ops marks a reply with no new rate; any other
                    // value, e.g. 2.5, becomes the mine's output per second.
                    if (_resp._update_ops != double.MaxValue)
                    {
                        _mine._st_resource._output_per_second = _resp._update_ops;
                    }
                }
            }

            if (this._on_invasion_party_deploy_req__callback != null)
            {
                // The first element is always true, as in the other invasion replies; the outcome
                // shows only in _resp.
                object[] parameter = new object[] { true, _resp };

                this._on_invasion_party_deploy_req__callback(parameter);
                this._on_invasion_party_deploy_req__callback = null;
            }
        }

        /// <summary>
        /// Read by the wait popup's polling; it reports _get_response__on_invasion_party_deploy_req
        /// as it stands.
        /// </summary>
        public bool send_and_wait_server_response__invasion_party_deploy__check_get_server_response()
        {
            return _get_response__on_invasion_party_deploy_req;
        }
    }
}
