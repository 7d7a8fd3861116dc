/*
 * Handles client requests and server replies for buddy summons, SNS buddy sync, buddy visits, the
 * crusader mode (info, matching, battle update, reward, difficulty reset), event basis info, and
 * avatar enchant, evolution and socket enchant. Most features come in two layers: a send_*_req
 * method builds a packet, stores a reply callback through register_on_rep_callback_with_packet and
 * calls request. A matching on_*_rep handler applies the reply to _user_info, then fires and
 * clears that stored callback. A request_* method wraps the same send in
 * mgr_gui.send_and_wait_server_response with a send delegate, an object[] parameter pack, a check
 * delegate reading a per-feature _get_response__ flag, and an on_*_req relay that sets the flag,
 * closes the wait popup and passes the reply array to the saved UI callback. The SNS upsert reply
 * and the event info reply each continue the login sequence, but only while _e_login_result is
 * e_not_process.
 */
using System.Collections.Generic;
using UnityEngine;

namespace FenteRio/*네임 스페이스*/
{
    public partial class web /*web 클래스의 partial 구현부분*/
    {
        // 버디 소환
        public void send_and_wait_server_response__buddy_summon__send_packet(object[] p_parameters) /*요청 패킷 생성*/
        {
            // The pack holds one string at index 0, the friend account id that
            // request_buddy_summon placed there; a pack of any other shape fails this cast or
            // index.
            string _friend_aid = (string)p_parameters[0]; /*인자 값 디스패칭 및 캐스팅*/

            // on_buddy_summon_req is handed over as the reply callback, so the server reply sets
            // _get_response__on_buddy_summon_req and reaches the UI callback that
            // request_buddy_summon saved.
            web.on_req__callback _callback = new web.on_req__callback(on_buddy_summon_req); /*미리 콜백함수 박아두기*/

            singleton.send_buddy_summon_req(_friend_aid, _callback); /*요청 패킷 날리기*/
            return;
        }
        /// <summary>
        /// Relay between the reply and the UI: it gets whatever object[] the reply side built,
        /// marks the reply as received for the check delegate, dismisses the wait popup, and calls
        /// the saved UI callback once.
        /// </summary>
        public void on_buddy_summon_req(object[] p_parameters) /*패킷 수신 결과*/
        {
            // Set before any UI code runs, so the check delegate handed to mgr_gui returns true
            // from this point on even if the UI callback does more work.
            _get_response__on_buddy_summon_req = true;
                
            // A close is requested only when mgr_gui reports a popup, so a reply that arrives with
            // no popup shown asks for nothing.
            if (mgr_gui.singleton.get_server_response_wait_popup_created())
            {
                mgr_gui.singleton.request_finish_server_response_wait_popup();
            }

            // 콜백이 박혀있으면 실행
            if (_on_buddy_summon_rep__callback__ui != null)
            {
                _on_buddy_summon_rep__callback__ui(p_parameters);
                // Cleared after the call, so one request gives one UI notification; a later reply
                // without a new request_buddy_summon finds null and skips the UI.
                _on_buddy_summon_rep__callback__ui = null;
            }
            return;
        }
        /// <summary>
        /// Entry point for UI code: it saves p_callback, packs the friend id and starts the wait
        /// flow; the summon itself is sent later by the send delegate, not here.
        /// </summary>
        public void request_buddy_summon(string p_friend_aid, on_req__callback p_callback) /*호출 해주는 외부함수*/
        {
            // Stored before the mgr_gui call because on_buddy_summon_req reads this slot; there is
            // one slot per feature, so a second request before the reply replaces the first
            // caller's callback.
            _on_buddy_summon_rep__callback__ui = p_callback; /*콜백을 박아줌*/
            _on_buddy_summon__friend_aid = p_friend_aid; /*수신함수 내에서 캐스팅 없애주려고 만든변수인데 별로 사실 필요 없음 ㅋㅋㅋ*/

            // 파라미터 팩
            object[] _parameters = { _on_buddy_summon__friend_aid }; /*서버로 보내는 함수의 파라미터 팩*/

            // 수신 함수
            web.on_req__callback _on_rep__callback = new web.on_req__callback(on_buddy_summon_req); /*응답 패킷 수신 시 실행될 함수 등록*/

            // 요청
            mgr_gui.singleton.send_and_wait_server_response /*매니저에서 요청*/
                (
                out _get_response__on_buddy_summon_req,
                new mgr_gui.send_and_wait_server_response__send_packet(send_and_wait_server_response__buddy_summon__send_packet),
                _parameters,
                new mgr_gui.send_and_wait_server_response__check_get_server_response(send_and_wait_server_response__buddy_summon__check_get_server_response),
                _on_rep__callback
                );
            return;
        }
        /// <summary>
        /// 버디 소환 응답
        /// </summary>
        /// <param name="_resp">버디 소환시 반환되는 구조체</param>
        private void on_buddy_summon_apply_rep(packet_buddy_summon_apply.response _resp)
        {
            // 버디 소록 신청 성공
            _user_info._st_buddy_infos.insert_summon_record(_resp._summon_aid);
        }
        /// <summary>
        /// 버디 소환 신청
        /// </summary>
        /// <param name="_summon_player_id">지인 정보</param>
        public void send_buddy_summon_apply_req(string _summon_player_id)
        {
            // 인자 검사
            if (string.IsNullOrEmpty(_summon_player_id))
            {
                // A null or empty id is logged and dropped, and no packet is built or sent.
                Debug.Log("Argument is null or empty !!!!");
                return;
            }

            // 지인 소환 신청
            packet_buddy_summon_apply.request _req = new packet_buddy_summon_apply.request();
            // The id goes out as _summon_aid; on_buddy_summon_apply_rep adds the _summon_aid
            // carried by the reply to the buddy summon records with insert_summon_record.
            _req._summon_aid = _summon_player_id;
            // packet
            packet_buddy_summon_apply _packet = new packet_buddy_summon_apply();
            // No reply callback is registered on this path, so the caller is told nothing about
            // the result.
            _packet._request = _req;
            // packet 등록
            request(_packet);
        }
        /// <summary>
        /// 버디 용병 소환 응답
        /// </summary>
        /// <param name="_resp"></param>
        private void on_buddy_summon_crusader_rep(packet_buddy_summon_crusader.response _resp)
        {
            // A null reply is only logged: summon records, player data and mercenary info stay as
            // they were.
            if (_resp == null)
            {
                Debug.Log("on_buddy_summon_crusader_rep : null");
                return;
            }

            // 버디 대표 아바타 마지막 소환 기록 갱신
            _user_info._st_buddy_infos.insert_summon_record(_resp._summon_aid);
            // st_player update
            if (_user_info._st_player != null && _resp._st_player_update != null)
            {
                // The player delta is applied with the coin manager and event scheduler, and
                // skipped when either the local player or the delta is missing.
                _user_info._st_player.set_st_player_update(_resp._st_player_update, _user_info._game_coin_mng, m_event_scheduler);
            }
            // 용병 유저 정보 갱신
            if (_resp._summon_user_info != null)
            {
                // The summoned user's info becomes the crusader mercenary; a null value in the
                // reply keeps the previous mercenary.
                _user_info._st_crusader._mercenary_user_info = _resp._summon_user_info;
            }

            // UI 갱신
            if (_on_buddy_summon_crusader_rep__callback != null)
            {
                // Slot 0 is true on this path since null replies returned above; slot 1 carries
                // the summoned user's info, which may be null.
                object[] _param = { true, _resp._summon_user_info };
                _on_buddy_summon_crusader_rep__callback(_param);
                _on_buddy_summon_crusader_rep__callback = null;
            }
        }
        /// <summary>
        /// 버디 용병 소환
        /// </summary>
        /// <param name="_summon_player_id">소환대상 ID</param>
        /// <param name="p_callback">소환 응답으로 받은 데이터 전달</param>
        public void send_buddy_summon_crusader_req(string _summon_player_id, on_req__callback p_callback)
        {
            // 파라미터 검사
            if (string.IsNullOrEmpty(_summon_player_id))
            {
                // An empty id is rejected before the packet is built or p_callback registered.
                Debug.Log("Argument is null or empty !!!!");
                return;
            }

            // Requset 용병정보 선택
            packet_buddy_summon_crusader.request _req = new packet_buddy_summon_crusader.request();
            _req._summon_aid = _summon_player_id;

            // 용병 소환
            packet_buddy_summon_crusader _packet = new packet_buddy_summon_crusader();
            // register_on_rep_callback_with_packet assigns _on_buddy_summon_crusader_rep__callback
            // through its out parameter, and on_buddy_summon_crusader_rep later calls and clears
            // that field.
            _packet._request = _req;

            // 패킷 수신시 처리 핸들러 등록
            register_on_rep_callback_with_packet(_packet, out _on_buddy_summon_crusader_rep__callback, p_callback);

            // 패킷 요청 전송
            request(_packet);
        }

        #region send_and_wait_server_response__buddy_summon_crusader
        // 버디 소환 ------------------------------------------------------
        public bool send_and_wait_server_response__buddy_summon_crusader__check_get_server_response()
        {
            // mgr_gui assigns this flag through the out parameter when the wait starts, and
            // on_buddy_summon_crusader_req sets it to true once the reply has been relayed.
            return _get_response__on_buddy_summon_crusader_req;
        }
        public void send_and_wait_server_response__buddy_summon_crusader__send_packet(object[] p_parameters)
        {
            // Index 0 holds the friend account id packed by request_buddy_summon_crusader.
            string _friend_aid = (string)p_parameters[0];

            // 수신 함수
            web.on_req__callback _on_rep__callback = new web.on_req__callback(on_buddy_summon_crusader_req);

            // 지인 아바타 소환
            singleton.send_buddy_summon_crusader_req(_friend_aid, _on_rep__callback);

            return;
        }
        /// <summary>
        /// Runs as the packet callback, receiving the {true, summoned user info} array built by
        /// on_buddy_summon_crusader_rep, and forwards it unchanged to the UI.
        /// </summary>
        public void on_buddy_summon_crusader_req(object[] p_parameters)
        {
            _get_response__on_buddy_summon_crusader_req = true;

            if (mgr_gui.singleton.get_server_response_wait_popup_created())
            {
                mgr_gui.singleton.request_finish_server_response_wait_popup();
            }

            if (_on_buddy_summon_crusader_rep__callback__ui != null)
            {
                _on_buddy_summon_crusader_rep__callback__ui(p_parameters);
                _on_buddy_summon_crusader_rep__callback__ui = null;
            }
        }
        /// <summary>
        /// Saves the UI callback and friend id, then starts the wait flow whose send delegate
        /// issues send_buddy_summon_crusader_req with on_buddy_summon_crusader_req as the reply
        /// callback.
        /// </summary>
        public void request_buddy_summon_crusader(string p_friend_aid, on_req__callback p_callback)
        {
            // UI로 Callback 등록
            _on_buddy_summon_crusader_rep__callback__ui = p_callback;

            // The id kept here is copied into the parameter pack, and the send delegate reads it
            // back from index 0.
            _on_buddy_summon_crusader__friend_aid = p_friend_aid;

            // parameter 팩
            object[] _parameters = { _on_buddy_summon_crusader__friend_aid };

            // 수신 함수
            web.on_req__callback _on_rep__callback = new web.on_req__callback(on_buddy_summon_crusader_req);

            // 요청 처리
            mgr_gui.singleton.send_and_wait_server_response
                (
                out _get_response__on_buddy_summon_crusader_req,
                new mgr_gui.send_and_wait_server_response__send_packet(send_and_wait_server_response__buddy_summon_crusader__send_packet),
                _parameters,
                new mgr_gui.send_and_wait_server_response__check_get_server_response(send_and_wait_server_response__buddy_summon_crusader__check_get_server_response),
                _on_rep__callback
                );
            return;
        }
        #endregion


        /// <summary>
        /// SNS 지인 목록 동기화
        /// </summary>
        /// <param name="_hash_code"></param>
        /// <param name="_account_id_list"></param>
        private void send_buddy_upsert_sns_req(int _hash_code, List<string> _account_id_list)
        {
            // SNS 지인 동기화
            packet_buddy_upsert_sns.request _req = new packet_buddy_upsert_sns.request();
            // The hash code and the account id list are sent as given; this method checks neither
            // value.
            _req._hash_code = _hash_code;
            _req._account_id_list = _account_id_list;
            // packet
            packet_buddy_upsert_sns _packet = new packet_buddy_upsert_sns();
            _packet._request = _req;
            // packet 등록
            request(_packet);
        }
        /// <summary>
        /// During login (e_not_process) the SNS sync reply chains straight into
        /// send_buddy_select_req(false, null); outside login it only logs, and the reply fields are
        /// never read.
        /// </summary>
        private void on_buddy_upsert_sns_rep(packet_buddy_upsert_sns.response _resp)
        {
            Debug.Log("on_buddy_upsert_sns_rep");

            // 로그인시
            if (e_login_result.e_not_process == _e_login_result)
            {
                // 버디 정보 요청
                send_buddy_select_req(false, null);
            }
        }
        /// <summary>
        /// 버디 방문 ( 대표 아바타 방문 및 업적 갱신 ) 
        /// </summary>
        /// <param name="_visit_player_id">방문 대상 ID</param>
        public void send_buddy_visit_req(string _visit_player_id)
        {
            // 인자 검사
            if (string.IsNullOrEmpty(_visit_player_id))
            {
                // A null or empty id is logged and nothing is sent.
                Debug.Log("Argument is null or empty !!!!");
                return;
            }

            // Request
            packet_buddy_visit.request _req = new packet_buddy_visit.request();
            _req._visit_player_id = _visit_player_id;

            // 버디 방문 패킷
            packet_buddy_visit _packet = new packet_buddy_visit();
            _packet._request = _req;
            // 패킷 요청 전송
            request(_packet);
        }
        /// <summary>
        /// The visit reply is only logged; no user data changes and no callback runs.
        /// </summary>
        private void on_buddy_visit_rep(packet_buddy_visit.response _resp)
        {
            // 버디 방문 성공
            Debug.Log("on_buddy_visit_rep");
        }

        ////////////////////////////////////////////////////////////////////////////////////////////////////////////////
        public void send_crusader_degrade_req(on_req__callback p_callback)
        {
            // Degrade needs crusader info already loaded and a nonzero difficulty; if either test
            // fails, the method returns before building the packet.
            if (null == _user_info._st_crusader)
            {
                return;
            }
            // 0 is the value on_crusader_degrade_rep writes, so a packet goes out only when there
            // is a difficulty to reset.
            if (0 == _user_info._st_crusader._level_of_difficulty)
            {
                return;
            }

            packet_crusader_degrade _packet = new packet_crusader_degrade();

            // The reply callback is registered only when one is given; with null,
            // on_crusader_degrade_rep still resets the difficulty but calls nothing.
            if (null != p_callback)
            {
                register_on_rep_callback_with_packet(_packet, out _on_crusader_degrade__callback, p_callback);
            }

            request(_packet);
        }
        /// <summary>
        /// Takes no reply data: any reply resets the local difficulty to 0 and reports success.
        /// </summary>
        public void on_crusader_degrade_rep()
        {
            if (null != _user_info._st_crusader)
            {
                _user_info._st_crusader._level_of_difficulty = 0;
            }

            if (null != _on_crusader_degrade__callback)
            {
                // The result always has a single slot holding true, which on_crusader_degrade_req
                // passes on to the UI.
                object[] _response = new object[1];
                _response[0] = true;

                _on_crusader_degrade__callback(_response);
                _on_crusader_degrade__callback = null;
            }
        }

        public bool send_and_wait_server_response__crusader_degrade__check_get_server_response()
        {
            return _get_response__on_crusader_degrade;
        }
        /// <summary>
        /// Degrade carries no request fields, and request_crusader_degrade passes a null pack, so
        /// only the reply callback is set up here.
        /// </summary>
        public void send_and_wait_server_response__crusader_degrade__send_packet(object[] p_parameters)
        {
            // 수신 함수
            web.on_req__callback _on_rep__callback = new web.on_req__callback(on_crusader_degrade_req);

            // 요청
            singleton.send_crusader_degrade_req(_on_rep__callback);

            return;
        }
        /// <summary>
        /// Relay for the degrade wait flow; it forwards the {true} array from
        /// on_crusader_degrade_rep to the UI callback saved by request_crusader_degrade.
        /// </summary>
        public void on_crusader_degrade_req(object[] p_parameters)
        {
            _get_response__on_crusader_degrade = true;

            if (mgr_gui.singleton.get_server_response_wait_popup_created())
            {
                mgr_gui.singleton.request_finish_server_response_wait_popup();
            }

            if (null != _on_crusader_degrade__callback_ui)
            {
                _on_crusader_degrade__callback_ui(p_parameters);
                _on_crusader_degrade__callback_ui = null;
            }
        }
        /// <summary>
        /// Starts the degrade wait flow with a null pack; the saved UI callback later gets the
        /// single-slot {true} array.
        /// </summary>
        public void request_crusader_degrade(on_req__callback p_callback)
        {
            _on_crusader_degrade__callback_ui = p_callback;

            // 파라미터 팩
            object[] _parameters = null;

            // 수신 함수
            web.on_req__callback _on_rep__callback = new web.on_req__callback(on_crusader_degrade_req);

            // 요청
            mgr_gui.singleton.send_and_wait_server_response
                (
                out _get_response__on_crusader_degrade,
                new mgr_gui.send_and_wait_server_response__send_packet(send_and_wait_server_response__crusader_degrade__send_packet),
                _parameters,
                new mgr_gui.send_and_wait_server_response__check_get_server_response(send_and_wait_server_response__crusader_degrade__check_get_server_response),
                _on_rep__callback
                );
            return;
        }

        /// <summary>
        /// p_callback defaults to null, in which case the reward is still requested and applied but
        /// nobody is notified.
        /// </summary>
        public void send_crusader_get_reward_req(on_req__callback p_callback = null)
        {
            if (null == _user_info._st_crusader)
            {
                Debug.LogError("Crusader : _user_info._st_crusader is Null !!");
                return;
            }

            // The reward is requested only for a current stage that is_current_stage_cleared
            // reports as cleared; otherwise an error is logged and nothing is sent.
            if (false == _user_info._st_crusader.is_current_stage_cleared())
            {
                Debug.LogError("Crusader : current_stage is not clear !!");
                return;
            }

            packet_crusader_get_reward _packet = new packet_crusader_get_reward();

            if (null != p_callback)
            {
                register_on_rep_callback_with_packet(_packet, out _on_crusader_get_reward__callback, p_callback);
            }

            request(_packet);
        }
        /// <summary>
        /// Example: a reply with a reward syncs it, moves _cur_mi_index from 3 to 4 and answers
        /// {true, reward}; a reply whose _st_reward is null answers {true, null} and leaves the
        /// index at 3.
        /// </summary>
        public void on_crusader_get_reward_rep(packet_crusader_get_reward.response _resp)
        {
            Debug.Log("on_crusader_get_reward_rep");

            // 리워드 수령
            if ((_resp != null) && (_resp._st_reward != null))
            {
                // The reward is merged into user data with the event scheduler before the stage
                // index moves.
                _user_info.sync_st_reward(_resp._st_reward, m_event_scheduler);
                // The stage index advances only on a reward received.
                _user_info._st_crusader._cur_mi_index++;
            }

            if (null != _on_crusader_get_reward__callback)
            {
                // A null reply answers false with no reward.
                object[] _response = new object[2];
                _response[0] = (null != _resp);
                _response[1] = (null != _resp) ? _resp._st_reward : null;

                _on_crusader_get_reward__callback(_response);
                _on_crusader_get_reward__callback = null;
            }
        }

        /// <summary>
        /// Read through the check delegate; on_crusader_get_reward_req sets it to true when the
        /// reply has been relayed.
        /// </summary>
        public bool send_and_wait_server_response__crusader_get_reward__check_get_server_response()
        {
            return _get_response__on_crusader_get_reward;
        }
        /// <summary>
        /// No values are read from the pack; the reward request needs none, and
        /// on_crusader_get_reward_req becomes the reply callback.
        /// </summary>
        public void send_and_wait_server_response__crusader_get_reward__send_packet(object[] p_parameters)
        {
            // 수신 함수
            web.on_req__callback _on_rep__callback = new web.on_req__callback(on_crusader_get_reward_req);

            // 요청
            singleton.send_crusader_get_reward_req(_on_rep__callback);

            return;
        }
        /// <summary>
        /// Forwards the {success, reward} array from on_crusader_get_reward_rep to the UI callback
        /// saved by request_crusader_get_reward.
        /// </summary>
        public void on_crusader_get_reward_req(object[] p_parameters)
        {
            _get_response__on_crusader_get_reward = true;

            if (mgr_gui.singleton.get_server_response_wait_popup_created())
            {
                mgr_gui.singleton.request_finish_server_response_wait_popup();
            }

            if (null != _on_crusader_get_reward__callback_ui)
            {
                _on_crusader_get_reward__callback_ui(p_parameters);
                _on_crusader_get_reward__callback_ui = null;
            }
        }
        /// <summary>
        /// Saves the UI callback and starts the reward wait flow with a null pack; the local
        /// cleared-stage check runs later inside send_crusader_get_reward_req.
        /// </summary>
        public void request_crusader_get_reward(on_req__callback p_callback)
        {
            _on_crusader_get_reward__callback_ui = p_callback;

            // 파라미터 팩
            object[] _parameters = null;

            // 수신 함수
            web.on_req__callback _on_rep__callback = new web.on_req__callback(on_crusader_get_reward_req);

            // 요청
            mgr_gui.singleton.send_and_wait_server_response
                (
                out _get_response__on_crusader_get_reward,
                new mgr_gui.send_and_wait_server_response__send_packet(send_and_wait_server_response__crusader_get_reward__send_packet),
                _parameters,
                new mgr_gui.send_and_wait_server_response__check_get_server_response(send_and_wait_server_response__crusader_get_reward__check_get_server_response),
                _on_rep__callback
                );
            return;
        }


        /// <summary>
        /// 대정령 강습 기본정보 요청
        /// </summary>
        public void send_crusader_info_select_req(on_req__callback p_callback)
        {
            // 이미 가져온 정보 일때
            if (null != _user_info._st_crusader)
            {
                // Already loaded: the method returns without sending or registering p_callback,
                // and request_crusader_info_select answers that case itself.
                return;
            }

            // 대정령 강습 정보 선택
            packet_crusader_info_select _packet = new packet_crusader_info_select();

            // With no callback the info is still requested and stored, but nothing is notified.
            if (null != p_callback)
            {
                register_on_rep_callback_with_packet(_packet, out _on_crusader_info_select__callback, p_callback);
            }

            // packet 등록
            request(_packet);
        }
        public void on_crusader_info_select_rep(packet_crusader_info_select.response _resp)
        {
            Debug.Log("on_crusader_info_select_rep");

            // A reply without crusader data keeps the current _st_crusader, which may still be
            // null.
            if ((_resp != null) && (_resp._st_crusader != null))
            {
                _user_info._st_crusader = _resp._st_crusader;
            }

            if (null != _on_crusader_info_select__callback)
            {
                object[] _response = new object[1];
                // Reports true whether or not the reply carried data, so a caller learns whether
                // info arrived only by checking _user_info._st_crusader.
                _response[0] = true;

                _on_crusader_info_select__callback(_response);
                _on_crusader_info_select__callback = null;
            }
        }

        public bool send_and_wait_server_response__crusader_info_select__check_get_server_response()
        {
            return _get_response__on_crusader_info_select;
        }
        /// <summary>
        /// No values are read from the pack; on_crusader_info_select_req is registered as the reply
        /// callback.
        /// </summary>
        public void send_and_wait_server_response__crusader_info_select__send_packet(object[] p_parameters)
        {
            // 수신 함수
            web.on_req__callback _on_rep__callback = new web.on_req__callback(on_crusader_info_select_req);

            // 요청
            singleton.send_crusader_info_select_req(_on_rep__callback);

            return;
        }
        /// <summary>
        /// Relay that forwards the {true} array from on_crusader_info_select_rep to the UI callback
        /// saved by request_crusader_info_select.
        /// </summary>
        public void on_crusader_info_select_req(object[] p_parameters)
        {
            _get_response__on_crusader_info_select = true;

            if (mgr_gui.singleton.get_server_response_wait_popup_created())
            {
                mgr_gui.singleton.request_finish_server_response_wait_popup();
            }

            if (null != _on_crusader_info_select__callback_ui)
            {
                _on_crusader_info_select__callback_ui(p_parameters);
                _on_crusader_info_select__callback_ui = null;
            }
        }
        /// <summary>
        /// If crusader info is cached, p_callback gets {true} at once with no popup and no packet;
        /// otherwise the wait flow runs with a null pack.
        /// </summary>
        public void request_crusader_info_select(on_req__callback p_callback)
        {
            // 이미 가져온 정보 일때
            if (null != _user_info._st_crusader)
            {
                // A null check is needed here because this branch calls p_callback directly
                // instead of through the relay.
                if (null != p_callback)
                {
                    object[] _response = new object[1];
                    _response[0] = true;

                    p_callback(_response);
                }

                return;
            }

            // UI로 Callback 등록
            _on_crusader_info_select__callback_ui = p_callback;

            // 수신 함수
            web.on_req__callback _on_rep__callback = new web.on_req__callback(on_crusader_info_select_req);

            // 요청
            mgr_gui.singleton.send_and_wait_server_response
                (
                out _get_response__on_crusader_info_select,
                new mgr_gui.send_and_wait_server_response__send_packet(send_and_wait_server_response__crusader_info_select__send_packet),
                null,
                new mgr_gui.send_and_wait_server_response__check_get_server_response(send_and_wait_server_response__crusader_info_select__check_get_server_response),
                _on_rep__callback
                );
            return;
        }

        /// <summary>
        /// The matching count is checked first; _level_of_diffculty goes into the request
        /// unchanged.
        /// </summary>
        public void send_crusader_matching_req(int _level_of_diffculty, on_req__callback p_callback)
        {
            // 대전 가능 잔여 횟수 검사
            st_crusader_ui_info _cr_ui_info = _db_basis_info._shop_basis_info.get_current_crusader_matching_ui_info();
            // The limit comes from the shop basis info's current crusader matching UI info.
            // Example: _usable_count 5 with _used_count 5 blocks the match and answers {false,
            // exceed_available_matching_count}; with _used_count 4 the packet is sent.
            if (_cr_ui_info._usable_count <= _cr_ui_info._used_count)
            {
                object[] _response = new object[2];
                _response[0] = false;
                _response[1] = e_crusader_select_difficulty_error.exceed_available_matching_count;

                // On the wait path this callback is on_crusader_matching_req, so even a blocked
                // match sets the flag and reaches the UI.
                if (null != p_callback)
                {
                    p_callback(_response);
                }

                return;
            }

            // 상대 검색
            packet_crusader_matching _packet = new packet_crusader_matching();

            _packet._request = new packet_crusader_matching.request();
            // Only the difficulty is sent; opponent choice is left to the reply.
            _packet._request._level_of_difficulty = _level_of_diffculty;

            if (null != p_callback)
            {
                register_on_rep_callback_with_packet(_packet, out _on_crusader_matching__callback, p_callback);
            }

            // packet 등록
            request(_packet);
        }
        public void on_crusader_matching_rep(packet_crusader_matching.response _resp)
        {
            // The defaults describe success, and only a null reply changes them.
            e_crusader_select_difficulty_error _error = e_crusader_select_difficulty_error.none;
            bool _is_matching = true;

            // 매칭 응답
            if (_resp != null)
            {
                // 코인 정보 갱신
                if (_resp._st_player_update != null)
                {
                    // Refreshes player values such as coins from the reply's update, using the
                    // coin manager and event scheduler.
                    _user_info._st_player.set_st_player_update(_resp._st_player_update, _user_info._game_coin_mng, m_event_scheduler);
                }

                // Only a reply carrying crusader data replaces _st_crusader and starts the quest;
                // without it the result still reports a match.
                if (_resp._st_crusader != null)
                {
                    _user_info._st_crusader = _resp._st_crusader;

                    // 매칭 상대와 전투: the crusader quest starts against the current opponent.
                    if (null != mgr_quest.singleton)
                    {
                        // The quest manager is given the crusader data just stored, and is skipped
                        // when no quest manager exists.
                        mgr_quest.singleton.query_crusader_matching(_user_info._st_crusader);
                    }
                }
            }
            else
            {
                _is_matching = false;
                // A null reply is read as no opponent found.
                _error = e_crusader_select_difficulty_error.no_opponent;
            }

            if (null != _on_crusader_matching__callback)
            {
                // Slot 0 is the match flag and slot 1 the e_crusader_select_difficulty_error, the
                // same shape as the count-limit answer, so callers can handle both in one place.
                object[] _response = new object[2];
                _response[0] = _is_matching;
                _response[1] = _error;

                _on_crusader_matching__callback(_response);
                _on_crusader_matching__callback = null;
            }
        }

        public bool send_and_wait_server_response__crusader_matching__check_get_server_response()
        {
            return _get_response__on_crusader_matching;
        }
        public void send_and_wait_server_response__crusader_matching__send_packet(object[] p_parameters)
        {
            // The pack holds a boxed int; request_crusader_matching packs an int difficulty, so
            // this unboxing cast matches it.
            int _level_of_diffculty = (int)p_parameters[0];

            // 수신 함수
            web.on_req__callback _on_rep__callback = new web.on_req__callback(on_crusader_matching_req);

            // 요청
            singleton.send_crusader_matching_req(_level_of_diffculty, _on_rep__callback);

            return;
        }
        /// <summary>
        /// Relay that forwards the {matched, error} array to the UI callback saved by
        /// request_crusader_matching.
        /// </summary>
        public void on_crusader_matching_req(object[] p_parameters)
        {
            _get_response__on_crusader_matching = true;

            if (mgr_gui.singleton.get_server_response_wait_popup_created())
            {
                mgr_gui.singleton.request_finish_server_response_wait_popup();
            }

            if (null != _on_crusader_matching__callback_ui)
            {
                _on_crusader_matching__callback_ui(p_parameters);
                _on_crusader_matching__callback_ui = null;
            }
        }
        /// <summary>
        /// Repeats the count check before any popup opens; send_crusader_matching_req checks again
        /// when the send delegate runs.
        /// </summary>
        public void request_crusader_matching(int p_difficulty, on_req__callback p_callback)
        {
            // 대전 가능 잔여 횟수 검사
            st_crusader_ui_info _cr_ui_info = _db_basis_info._shop_basis_info.get_current_crusader_matching_ui_info();
            if (_cr_ui_info._usable_count <= _cr_ui_info._used_count)
            {
                object[] _response = new object[2];
                _response[0] = false;
                _response[1] = e_crusader_select_difficulty_error.exceed_available_matching_count;

                // p_callback is called here without a null check, so callers must pass one.
                p_callback(_response);

                return;
            }

            // UI로 Callback 등록
            _on_crusader_matching__callback_ui = p_callback;

            // parameter 팩
            object[] _parameters = { p_difficulty };

            // 수신 함수
            web.on_req__callback _on_rep__callback = new web.on_req__callback(on_crusader_matching_req);

            // 요청
            mgr_gui.singleton.send_and_wait_server_response
                (
                out _get_response__on_crusader_matching,
                new mgr_gui.send_and_wait_server_response__send_packet(send_and_wait_server_response__crusader_matching__send_packet),
                _parameters,
                new mgr_gui.send_and_wait_server_response__check_get_server_response(send_and_wait_server_response__crusader_matching__check_get_server_response),
                _on_rep__callback
                );
            return;
        }
        public void send_crusader_update_req(st_avatar_status_list _st_avatar_status_list, Dictionary<string, string> p_avatar_name_list_for_debuging)
        {
            // A null or empty status list is logged as an error, and nothing is sent or paused.
            if ((null == _st_avatar_status_list) || (_st_avatar_status_list.get_container().Count <= 0))
            {
                Debug.LogError("_st_avatar_status_list is null or empty !!");
                return;
            }

            // After request, mgr_gui.web_pause_start is given this packet's _pid, 10f and
            // on_web_pause_time_out; on_crusader_update_rep ends that pause with web_pause_stop.
            packet_crusader_update _packet = new packet_crusader_update();

            // request
            _packet._request = new packet_crusader_update.request();
            _packet._request._st_avatar_status_list = _st_avatar_status_list;

            // packet 등록
            request(_packet);

            // 웹 통신 멈춤 방지.
            if (null != mgr_gui.singleton) mgr_gui.singleton.web_pause_start(_packet._pid, 10f, on_web_pause_time_out);
        }

        /// <summary>
        /// Runs for a null reply as well: the status sync is skipped, but apply_crusader_quest_end
        /// still receives the reply as is, and the web pause is stopped.
        /// </summary>
        public void on_crusader_update_rep(packet_crusader_update.response _resp)
        {
            Debug.Log("on_crusader_update_rep");

            // 용병 결투 진행결과 동기화.
            if (null != _resp && null != _resp._st_avatar_status_list)
            {
                // The battle results from the server are merged into the local crusader data
                // before the quest is ended with them.
                _user_info._st_crusader.sync_st_avatar_status_list(_resp._st_avatar_status_list);
            }
            // 시작한 퀘스트, 매칭 상대(퀘스트가 아님)와 진행한 전투 정보를 계산해서 퀘스트를 종료함.
            if (null != mgr_quest.singleton) mgr_quest.singleton.apply_crusader_quest_end(_resp);

            // 웹 통신 멈춤 방지.
            if (null != mgr_gui.singleton) mgr_gui.singleton.web_pause_stop();
        }
        /// <summary>
        /// Sends the locally stored event basis version; on_event_info_select_rep treats a null
        /// reply as meaning that version is current.
        /// </summary>
        public void send_event_info_select_req()
        {
            // parameter
            packet_event_info_select.request _req = new packet_event_info_select.request();
            _req._version = _db_basis_info._event_basis_info._version;

            // 이벤트 정보 패킷
            packet_event_info_select _packet = new packet_event_info_select();
            _packet._request = _req;

            // packet 등록
            request(_packet);
        }
        /// <summary>
        ///  @@ 이벤트 기준 정보 응답
        /// </summary>
        /// <param name="_resp"></param>
        public void on_event_info_select_rep(packet_event_info_select.response _resp)
        {
            Debug.Log("on_event_info_select_rep");

            if (null != _resp)
            {
                // The JSON is saved, then load is called, and only then is the basis info object
                // passed to the player's event info.
                _db_basis_info._event_basis_info.save(_resp._event_basis_info_json_str);
                _db_basis_info._event_basis_info.load();
                _user_info._st_player._event_info.set_event_basis_info(_db_basis_info._event_basis_info);
            }
            else
            { // 이벤트 기준정보가 같을 경우
                Debug.Log("현재 이벤트 기준정보 가 최신 데이터임 : version : " + _db_basis_info._event_basis_info._version);
            }

            // 로그인시
            if (_e_login_result == e_login_result.e_not_process)
            {
                // 로그인 처리 완료
                on_login_result(e_login_result.e_succeed, null);
            }
        }

        ///////////////////////////////////////////////////////////////////////////////////////////////////
        // 영웅 인챈트
        public void send_avatar_enchant_req(string _avatar_id_target, on_req__callback p_callback = null)
        {
            // Local checks run only when mgr_obj exists; without it the request is sent unchecked.
            if (null != mgr_obj.singleton)
            {
                obj_container _oc_target = mgr_obj.singleton.find_obj_container_with_db_id(_avatar_id_target);
                // Each failed check shows a message and returns before the callback is registered
                // or the packet sent.
                if (null == _oc_target)
                {
                    show_ui_local_system_fail_msg(get_coding_string.common.msg_cannot_request_there_is_no_target_avatar_info());
                    return;
                }

                _oc_target.get_avatar_enchant_step();

                info_avatar _info_avatar = _oc_target.get_info_avatar();
                if (null == _info_avatar)
                {
                    show_ui_local_system_fail_msg(get_coding_string.common.msg_cannot_request_there_is_no_base_info_of_target_avatar());
                    return;
                }
                else
                {
                    // Example: with info_max_enchant 5, a target at step 5 shows the already-max
                    // message and nothing is sent; at step 4 the request proceeds.
                    if (_info_avatar.info_max_enchant <= _oc_target.get_avatar_enchant_step())
                    {
                        mgr_gui.singleton.show_msg(e_ui_msg_type._e_normal, get_coding_string.common.msg_already_max_enchant_step());
                        return;
                    }
                }
            }

            Debug.Log("web.send_avatar_enchant_req()");

            packet_avatar_enchant.request _req = new packet_avatar_enchant.request();
            _req._avatar_id = _avatar_id_target;
            packet_avatar_enchant _packet = new packet_avatar_enchant();
            _packet._request = _req;

            // p_callback may be null; it is registered as given, so the reply handler then has
            // nothing to call.
            register_on_rep_callback_with_packet(_packet, out _on_avatar_enchant_res__callback, p_callback);

            request(_packet);
        }
        private void on_avatar_enchant_rep(packet_avatar_enchant.response _resp)
        {
            Debug.Log("web.on_avatar_enchant_rep()");

            // A null reply returns at once, before any state is updated.
            if (null == _resp)
            {
                return;
            }

            // 서버 목표 엔챈트 단계로 클라이언트의 해당 객체를 businuess update
            if (null != mgr_obj.singleton)
            {
                obj_container _oc_target = mgr_obj.singleton.find_obj_container_with_db_id(_resp._avatar_id);
                // The container's step is set to the server's _target_enchant_step, not raised
                // locally.
                _oc_target.set_avatar_enchant_step(_resp._target_enchant_step);
            }

            // player 정보 갱신
            if (null != _resp._st_player_update)
            {
                _user_info._st_player.set_st_player_update(_resp._st_player_update, _user_info._game_coin_mng, m_event_scheduler);
            }

            // 소모 아이템 정보 갱신
            if (null != _resp._update_st_consume_item)
            {
                _user_info.update_st_consume_item_list(_resp._update_st_consume_item);
            }

            // user_info 해당 애 값 갱신
            st_avatar _st_avatar = singleton._user_info.get_st_avatar(_resp._avatar_id);
            // Enchanting empties every socket slot of the avatar, creating the socket holder first
            // if it is missing, so each entry ends as 0.
            if (null != _st_avatar)
            {
                // 애가 this 소켓을 갖지 못하고 있으면 갖게함.
                if(null == _st_avatar._st_avatar_sock)
                {
                    _st_avatar._st_avatar_sock = new st_avatar_sock();
                }

                // 해당 애 소켓을 모두 비움.
                for (int _idx = 0; _idx < _st_avatar._st_avatar_sock._list.Length; _idx++)
                {
                    _st_avatar._st_avatar_sock._list[_idx] = 0;
                }
            }

            if(null != _on_avatar_enchant_res__callback)
            {
                // Both slots hold true, so the UI reads success from either one.
                object[] _rep_response = new object[2];
                _rep_response[0] = true;
                _rep_response[1] = true; // ......... res 받았을 때 처리하려면, 이렇게라도.

                _on_avatar_enchant_res__callback(_rep_response);
                _on_avatar_enchant_res__callback = null;
            }
        }
        #region send_and_wait_server_response__avatar_enchant
        bool send_and_wait_server_response__avatar_enchant__check_get_server_response()
        {
            return _get_response__on_avatar_enchant_res;
        }
        void send_and_wait_server_response__avatar_enchant__send_packet(object[] p_parameters)
        {
            // 전개
            string _avatar_id_target = (string)p_parameters[0];

            // The enchant send path registers on_avatar_enchant_response as the packet callback,
            // so the {true, true} array from on_avatar_enchant_rep reaches it.
            on_req__callback _on_main_request__callback = on_avatar_enchant_response;

            singleton.send_avatar_enchant_req(_avatar_id_target, _on_main_request__callback);
        }
        /// <summary>
        /// Relay that marks the enchant reply as received, closes the wait popup, and hands the
        /// array to the callback saved by request_avatar_enchant.
        /// </summary>
        public void on_avatar_enchant_response(object[] p_parameters)
        {
            _get_response__on_avatar_enchant_res = true;

            if (mgr_gui.singleton.get_server_response_wait_popup_created())
            {
                mgr_gui.singleton.request_finish_server_response_wait_popup();
            }

            if (null != _on_avatar_enchant_res__callback__ui)
            {
                _on_avatar_enchant_res__callback__ui(p_parameters);
                _on_avatar_enchant_res__callback__ui = null;
            }
        }
        private void request_avatar_enchant__inner()
        {
            // The pack is built from _on_avatar_enchant__p_avatar_aid, so request_avatar_enchant
            // must set that field first.
            object[] _parameters = new object[] { _on_avatar_enchant__p_avatar_aid };

            web.on_req__callback _on_final_rep__callback = on_avatar_enchant_response;

            mgr_gui.singleton.send_and_wait_server_response
                (
                out _get_response__on_avatar_enchant_res,
                new mgr_gui.send_and_wait_server_response__send_packet(send_and_wait_server_response__avatar_enchant__send_packet),
                _parameters,
                new mgr_gui.send_and_wait_server_response__check_get_server_response(send_and_wait_server_response__avatar_enchant__check_get_server_response),
                _on_final_rep__callback
                );
            return;
        }
        public void request_avatar_enchant(string p_avatar_aid, on_req__callback p_callback)
        {
            // Order matters: the callback and id fields are set before
            // request_avatar_enchant__inner reads the id into the pack.
            _on_avatar_enchant_res__callback__ui = p_callback;

            _on_avatar_enchant__p_avatar_aid = p_avatar_aid;

            request_avatar_enchant__inner();
        }
        #endregion

        ///////////////////////////////////////////////////////////////////////////////////////////////////
        // 영웅 진화
        public void send_avatar_evolution_req(string _avatar_id_target, on_req__callback p_callback = null)
        {
            // The player's delegate avatar cannot be evolved; that id is rejected locally and
            // logged, and nothing is registered or sent.
            if(_avatar_id_target == _user_info._st_player._delegate_avatar_id)
            {
                Debug.LogError("대표 아바타는 진화할 수 없습니다.");

                return;
            }

            packet_avatar_evolution.request _req = new packet_avatar_evolution.request();
            _req._avatar_id_target = _avatar_id_target;
            packet_avatar_evolution _packet = new packet_avatar_evolution();
            _packet._request = _req;

            register_on_rep_callback_with_packet(_packet, out _on_avatar_evolution_rep__callback, p_callback);

            request(_packet);
        }
        private void on_avatar_evolution_rep(packet_avatar_evolution.response _resp)
        {
            Debug.Log("on_buddy_select_rep");

            // A null reply answers false with an empty id and changes nothing.
            bool _is_evolutionable = (null != _resp);

            // Looks the avatar up by the reply's target id; if it is missing from _user_info, all
            // object work is skipped while the reply still counts as success.
            st_avatar _st_avatar = _is_evolutionable ? _user_info.get_st_avatar(_resp._avatar_id_target) : null;
            if (null != _st_avatar)
            {
                // The avatar's table info and index switch to the evolved entry, and enchant
                // point, transcend step, soul and the socket item list are reset.
                _st_avatar._info_avatar = table_avatar.singleton.find_avatar((int)_resp._evo_ava_idx);
                _st_avatar._index = _resp._evo_ava_idx;
                _st_avatar._enchant_point = 0;
                _st_avatar._transcend_step = 0;
                _st_avatar._soul = 0;
                if (null != _st_avatar._st_equips._sock_item_id_lst)
                {
                    _st_avatar._st_equips._sock_item_id_lst.Clear();
                }

                // The live object is rebuilt; if none exists for the avatar id, an error is
                // reported and only the data changes above remain.
                obj_container _oc = mgr_obj.singleton.find_obj_container_with_db_id(_st_avatar._id);
                if (null == _oc)
                {
                    log_reporter.ReportError("failed to avatar evolution. there is no avatar in inven.");
                }
                else
                {
                    // 지팡이 정보 저장
                    #region 지팡이 저장
                    char_item _back_up_weapon = _oc.get_equip_weapon();
                    // 해당 캐릭터 제거.
                    mgr_obj.singleton.remove_container_obj_with_inven_by_cid(_oc.get_cid(), true);
                    #endregion

                    // 새 아바타 객체 생성.
                    #region 새 아바타 객체 생성.
                    storage_char _storage_char = new storage_char();
                    // The weapon was taken from the old container before its removal; the new
                    // character is built from a fresh storage_char with _id 0 and the evolved info
                    // id, under the user's aid and the game root.
                    _storage_char._id = 0;
                    _storage_char.set_info(_st_avatar._info_avatar.info_id);
                    obj_container _new_oc = mgr_obj.singleton.create_char(singleton._user_info._aid, _storage_char, mgr_obj.singleton._root_game, true);
                    // The updated st_avatar and server data from the current user info are
                    // attached before the weapon is equipped again.
                    _new_oc.set_st_avatar_in_user_info(_st_avatar);
                    util_server_data_avatar _avatar_server_data = new util_server_data_avatar();
                    _avatar_server_data.set_data__user_info(singleton._user_info);
                    _new_oc.set_avatar_server_data(_avatar_server_data);

                    // Equips the weapon saved from the removed container, then rebuild_buff
                    // recomputes buffs for the new avatar and weapon.
                    _new_oc.change_weapon(_back_up_weapon);
                    _new_oc.rebuild_buff();
                    #endregion
                }
            }

            // player 정보 갱신
            if (_is_evolutionable && null != _resp._st_player_update)
            {
                // Both updates need a non-null reply, which _is_evolutionable stands for.
                _user_info._st_player.set_st_player_update(_resp._st_player_update, _user_info._game_coin_mng, m_event_scheduler);
            }

            // 소모 아이템 정보 갱신
            if (_is_evolutionable && null != _resp._update_st_consume_item)
            {
                _user_info.update_st_consume_item_list(_resp._update_st_consume_item);
            }

            // 등록된 Callback
            if (null != _on_avatar_evolution_rep__callback)
            {
                // Example: a reply for a found avatar answers {true, that avatar's _id}; a reply
                // whose target id is not in _user_info answers {true, empty string}.
                string _generated_avatar_aid = string.Empty;

                if (null != _st_avatar)
                {
                    _generated_avatar_aid = _st_avatar._id;
                }

                object[] _response = new object[2];
                _response[0] = _is_evolutionable;
                _response[1] = _generated_avatar_aid;
                _on_avatar_evolution_rep__callback(_response);
                _on_avatar_evolution_rep__callback = null;
            }
        }
        #region send_and_wait_server_response__avatar_evolution
        public bool send_and_wait_server_response__avatar_evolution__check_get_server_response()
        {
            return _get_response__on_avatar_evolution_rep;
        }
        public void send_and_wait_server_response__avatar_evolution__send_packet(object[] p_parameters)
        {
            // Index 0 holds the target avatar id packed by request_avatar_evolution.
            string _avatar_id_target = (string)p_parameters[0];

            // 수신 함수
            web.on_req__callback _on_rep__callback = new web.on_req__callback(on_avatar_evolution_req);

            // 진화
            singleton.send_avatar_evolution_req(_avatar_id_target, _on_rep__callback);

            return;
        }
        /// <summary>
        /// Relay that forwards the {evolved, avatar id} array from on_avatar_evolution_rep to the
        /// UI callback saved by request_avatar_evolution.
        /// </summary>
        public void on_avatar_evolution_req(object[] p_parameters)
        {
            _get_response__on_avatar_evolution_rep = true;

            if (mgr_gui.singleton.get_server_response_wait_popup_created())
            {
                mgr_gui.singleton.request_finish_server_response_wait_popup();
            }

            if (null != _on_avatar_evolution_rep__callback_ui)
            {
                _on_avatar_evolution_rep__callback_ui(p_parameters);
                _on_avatar_evolution_rep__callback_ui = null;
            }
        }
        public void request_avatar_evolution(string p_avatar_id_target, on_req__callback p_callback)
        {
            // Saved before the wait flow starts, because on_avatar_evolution_req reads this slot
            // when the reply arrives.
            _on_avatar_evolution_rep__callback_ui = p_callback;

            // 파라미터 팩
            object[] _parameters = { p_avatar_id_target };

            // 수신 함수
            web.on_req__callback _on_rep__callback = new web.on_req__callback(on_avatar_evolution_req);

            // 진화
            mgr_gui.singleton.send_and_wait_server_response
                (
                out _get_response__on_avatar_evolution_rep,
                new mgr_gui.send_and_wait_server_response__send_packet(send_and_wait_server_response__avatar_evolution__send_packet),
                _parameters,
                new mgr_gui.send_and_wait_server_response__check_get_server_response(send_and_wait_server_response__avatar_evolution__check_get_server_response),
                _on_rep__callback
                );
            return;
        }
        #endregion

        ///////////////////////////////////////////////////////////////////////////////////////////////////
        public void send_avatar_sock_enchant_req(string _avatar_id_target, uint _consume_item_index, uint _sock_idx, on_req__callback p_callback)
        {
            // No local checks are made; the avatar id, consumable index and socket index go out as
            // given.
            packet_avatar_sock_enchant.request _req = new packet_avatar_sock_enchant.request();
            _req._avatar_id = _avatar_id_target;
            _req._consume_item_index = _consume_item_index;
            _req._sock_idx = _sock_idx;
            packet_avatar_sock_enchant _packet = new packet_avatar_sock_enchant();
            _packet._request = _req;

            register_on_rep_callback_with_packet(_packet, out _on_avatar_sock_enchant_rep__callback, p_callback);

            request(_packet);
        }
        private void on_avatar_sock_enchant_rep(packet_avatar_sock_enchant.response _resp)
        {
            // 소모되어진 인챈트재의 갯수 갱신
            {
                // The consumable's count is replaced by the server's count, looked up by the
                // returned item's _index; an index not held locally is ignored.
                st_consume_item _st_consume_item = singleton._user_info.get_st_consume_item(_resp._updated_st_consume_item._index);
                if (null != _st_consume_item)
                {
                    _st_consume_item._count = _resp._updated_st_consume_item._count;
                }
            }

            // 소켓 베젤 정보 갱신
            {
                st_avatar _st_avatar = singleton._user_info.get_st_avatar(_resp._avatar_id);
                if (null != _st_avatar)
                {
                    // 애가 sock 를 갖고 있지 않으면 만들어 줌. 
                    if (null == _st_avatar._st_avatar_sock)
                    {
                        // The socket holder is created when missing, so the copy below always has
                        // a target list.
                        _st_avatar._st_avatar_sock = new st_avatar_sock();
                    }

                    // 해당 부위만 갱신
                    for (int _sock_slot_index = 0; _sock_slot_index < _resp._st_avatar_sock._list.Length; _sock_slot_index++)
                    {
                        uint _item_index = _resp._st_avatar_sock._list[_sock_slot_index];
                        // Only nonzero slots in the reply are copied. Example: a reply list {0,
                        // 12, 0} sets slot 1 to 12 and leaves slots 0 and 2 as they were locally.
                        if (0 == _item_index)
                        {
                            continue;
                        }

                        _st_avatar._st_avatar_sock._list[_sock_slot_index] = _item_index;
                    }
                }
            }

            if (null != _on_avatar_sock_enchant_rep__callback)
            {
                // The result array has a single slot holding true.
                object[] _rep_response = new object[] { true };
                _on_avatar_sock_enchant_rep__callback(_rep_response);
                _on_avatar_sock_enchant_rep__callback = null;
            }
        }
        #region send_and_wait_server_response__avatar_sock_enchant
        private bool send_and_wait_server_response__avatar_sock_enchant__check_get_server_response()
        {
            return _get_response__on_avatar_sock_enchant_rep;
        }
        private void send_and_wait_server_response__avatar_sock_enchant__send_packet(object[] p_parameters)
        {
            // 전개
            string _avatar_id_target = (string)p_parameters[0];
            // Unboxed as uint, so request_avatar_sock_enchant casts its int arguments before
            // packing; a boxed int would fail this cast.
            uint _consume_item_index = (uint)p_parameters[1];
            uint _sock_idx = (uint)p_parameters[2];

            on_req__callback _on_main_request__callback = on_avatar_sock_enchant_req;

            singleton.send_avatar_sock_enchant_req(_avatar_id_target, _consume_item_index, _sock_idx, _on_main_request__callback);
        }
        /// <summary>
        /// Relay that marks the socket enchant reply as received, closes the wait popup, and passes
        /// the array to the saved UI callback.
        /// </summary>
        public void on_avatar_sock_enchant_req(object[] p_parameters)
        {
            _get_response__on_avatar_sock_enchant_rep = true;

            if (mgr_gui.singleton.get_server_response_wait_popup_created())
            {
                mgr_gui.singleton.request_finish_server_response_wait_popup();
            }

            if (null != _on_avatar_sock_enchant_rep__callback__ui)
            {
                _on_avatar_sock_enchant_rep__callback__ui(p_parameters);
                _on_avatar_sock_enchant_rep__callback__ui = null;
            }
        }
        public void request_avatar_sock_enchant(string p_avatar_id_target, int p_consume_item_index, int p_slot_index, on_req__callback p_callback)
        {
            _on_avatar_sock_enchant_rep__callback__ui = p_callback;

            // Packs the target id and both indexes as uint, in the order the send delegate unpacks
            // them.
            object[] _parameters = { p_avatar_id_target, (uint)p_consume_item_index, (uint)p_slot_index };

            web.on_req__callback _on_final_rep__callback = on_avatar_sock_enchant_req;

            mgr_gui.singleton.send_and_wait_server_response
                (
                out _get_response__on_avatar_sock_enchant_rep,
                new mgr_gui.send_and_wait_server_response__send_packet(send_and_wait_server_response__avatar_sock_enchant__send_packet),
                _parameters,
                new mgr_gui.send_and_wait_server_response__check_get_server_response(send_and_wait_server_response__avatar_sock_enchant__check_get_server_response),
                _on_final_rep__callback
                );
            return;
        }
        #endregion
    }
}
