/*
 * Sends shop, SP charge, stamina charge, skill level-up and team PVP requests to the game server,
 * and applies the responses to the cached user and basis data. Most actions have two layers. A
 * request_ method stores a UI callback, packs its arguments into an object array and passes a send
 * delegate, a check delegate and an on_..._req handler to mgr_gui's send-and-wait helper. The send
 * delegate unpacks the array and calls the matching send_..._req, registering on_..._req as the
 * packet callback. When the response arrives, on_..._rep updates state and calls that packet
 * callback, which sets the response flag, closes the wait popup and forwards the same array to the
 * UI callback. Each stored callback is cleared after one use, so a second request made before the
 * first response replaces the pending callback.
 */
using System;
using System.Collections.Generic;
using ZENVOVIA;
using UnityEngine;



namespace FenteRio
{
    public partial class web : MonoBehaviour
    {
        /// <summary>
        /// Values are pinned to 0 and 1, so each member's numeric form stays fixed even if the
        /// members are reordered.
        /// </summary>
        public enum e_login_button_type
        {
            one_button = 0,
            two_button = 1,
        }
        /// <summary>
        /// This is the shape of every packet callback and UI callback here, and the array layout
        /// depends on the response. SP charge and skill level-up pass [true, response]. TPVP start,
        /// end and ranking pass only [success]. Reward passes [success, reward time, reward].
        /// History and info pass [success, response]. Search passes [success, opponents]. The shop
        /// path forwards whatever send_shop_act_req's response handling supplies.
        /// </summary>
        public delegate void on_req__callback(object[] p_parameters);

        ///////////////////////////////////////////////////////////////////////////////////
        // shop 구매
        bool check_balance(info_shop _info_shop)
        {
            // Decides whether the user can pay for a shop item by comparing its cost with the
            // balance that matches its cost type. A null item is never affordable.
            if (_info_shop == null)
            {
                return false;
            }

            int _cost = _info_shop.info_cost;
            string _type = _info_shop.info_cost_type;

            ulong current_cost = 0;

            // Only HONOR, CASH and COIN are checked. Any other cost type skips the balance
            // comparison and counts as affordable.
            switch (_type)
            {
                case "HONOR":
                    current_cost = _user_info._honor;
                    break;
                case "CASH":
                    current_cost = _user_info._cash;
                    break;
                case "COIN":
                    current_cost = _user_info._coin;
                    break;
                default:
                    return true;
            }

            // Equal counts as enough. A COIN cost of 300 with 300 coins returns true; with 250
            // coins it returns false.
            if ((ulong)_cost <= current_cost)
            {
                return true;
            }

            return false;
        }
        /// <summary>
        /// 서버에서 응답을 받았는지 확인합니다.
        /// </summary>
        public bool send_and_wait_server_response__shop_act__check_get_server_response()
        {
            // mgr_gui polls this through the check delegate. Within this class, only
            // on_shop_act_req sets the flag to true.
            return _get_response__on_shop_act_rep;
        }
        /// <summary>
        /// "구매" 요청 패킷을 전송합니다.
        /// </summary>
        public void send_and_wait_server_response__shop_act__send_packet(object[] p_parameters)
        {
            // Slot order and types must match what request_shop_act packs: [0] a bool and [1] a
            // boxed uint. Unboxing a value of any other boxed type throws InvalidCastException.
            bool _b_is__repurchase = (bool)p_parameters[0];
            uint _shop_info_id = (uint)p_parameters[1];

            // on_shop_act_req becomes the packet callback, so the server's reply ends up in that
            // method, which sets the flag this path waits on.
            web.on_req__callback _on_rep_cb = on_shop_act_req;

            singleton.send_shop_act_req(_b_is__repurchase, _shop_info_id, 0, _on_rep_cb);
        }
        /// <summary>
        /// web 에서 GameServer 에 "구매" 응답을 받았을 떄 실행됩니다.
        /// </summary>
        /// <param name="p_parameters"></param>
        public void on_shop_act_req(object[] p_parameters)
        {
            // The flag is set before anything else, so a poll through the check delegate sees the
            // response even while the popup and UI steps below are still running.
            _get_response__on_shop_act_rep = true;

            // The wait popup is closed only if one exists. A response that arrives after the popup
            // is gone skips this step.
            if (mgr_gui.singleton.get_server_response_wait_popup_created())
            {
                mgr_gui.singleton.request_finish_server_response_wait_popup();
            }


            // ui callback 이 있으면 호출합니다.
            if (_on_shop_act_rep__callback_ui != null)
            {
                // The UI callback receives the same array the packet callback got and is then
                // cleared, so it fires once. A later response will not reach it unless
                // request_shop_act is called again.
                _on_shop_act_rep__callback_ui(p_parameters);
                _on_shop_act_rep__callback_ui = null;
            }


        }
        /// <summary>
        /// 구매 요청 : "구매" 요청 패킷을 전송합니다.
        /// "구매" 패킷을 보낸후, 서버에서 패킷을 제대로 받을 때까지 대기하도록 합니다.
        /// </summary>
        public void request_shop_act(bool p_b_repurchase, int p_shop_info_id, on_req__callback p_callback)
        {
            // ui callback 설정합니다.
            _on_shop_act_rep__callback_ui = p_callback;
            // The id is cast to uint before boxing because the send delegate unboxes slot 1 as
            // uint. A boxed int would fail that cast.
            object[] _parameters = new object[2];
            _parameters[0] = p_b_repurchase;
            _parameters[1] = (uint)p_shop_info_id;
            on_req__callback _on_rep_cb = on_shop_act_req;
            // The out argument hands the response flag to mgr_gui, which must assign it before
            // returning. With the send delegate, the packed array, the check delegate and
            // on_shop_act_req, mgr_gui can send the packet and wait until the flag turns true.
            mgr_gui.singleton.send_and_wait_server_response(out _get_response__on_shop_act_rep, send_and_wait_server_response__shop_act__send_packet, _parameters, send_and_wait_server_response__shop_act__check_get_server_response, _on_rep_cb);
        }
        /// <summary>
        /// 상점 기준정보 요청 패킷을 전송합니다.
        /// </summary>
        public void send_shop_info_select_req()
        {
            // The request carries the cached shop basis version. on_shop_info_select_rep treats a
            // null response as meaning that version is already the latest.
            packet_shop_info_select.request _request = new packet_shop_info_select.request();
            _request._version = _db_basis_info._shop_basis_info._version;

            packet_shop_info_select _packet = new packet_shop_info_select();
            _packet._request = _request;

            request(_packet);
        }
        /// <summary>
        /// 상점 기준정보 응답을 받았을 때 호출됩니다.
        /// </summary>
        public void on_shop_info_select_rep(packet_shop_info_select.response _resp)
        {
            Debug.Log("on_shop_info_select_rep");

            if (_resp != null)
            {
                // The JSON is saved before load so the reload picks it up. Only then is the
                // reloaded basis handed to the user's shop info.
                _db_basis_info._shop_basis_info.save(_resp._shop_basis_info_json_str);
                _db_basis_info._shop_basis_info.load();
                _user_info._shop_info.set_shop_basis_info(_db_basis_info._shop_basis_info);
            }
            else
            {
                Debug.Log("현재 상점 기준정보 가 최신 데이터임 : version : " + _db_basis_info._shop_basis_info._version.ToString());
            }

            // The event info request goes out only while _e_login_result still holds its default
            // value. The mission request below is sent in either case, so every shop basis
            // response, fresh or unchanged, moves on to missions.
            if (_e_login_result == default(e_login_result))
            {
                send_event_info_select_req();
            }

            send_mission_select_req(null, true);
        }
        ///////////////////////////////////////////////////////////////////////////////////

        #region send request and check response

        /// <summary>
        /// "SP 충전" 요청 패킷을 전송합니다.
        /// SP 가 남아 있거나 충전 가능 횟수를 초과한 경우에는 전송하지 않습니다.
        /// </summary>
        public void send_sp_charge_req(web.on_req__callback p_callback = null)
        {
            // A charge is attempted only when an SP coin record exists and its count is zero. With
            // SP left, or with no record, nothing is sent and p_callback is never called.
            game_coin _game_coin = _user_info._game_coin_mng.get_game_coin("SP");
            if (_game_coin == null)
            {
                return;
            }
            if (0 < _game_coin._count)
            {
                return;
            }

            st_sp_charge_ui_info _current_sp_charge = _db_basis_info._shop_basis_info.get_current_sp_charge_ui_info();

            // 충전 가능 횟수가 최대치인 경우
            if (_current_sp_charge != null && _current_sp_charge._usable_count <= _current_sp_charge._used_count)
            {
                // For example, usable 3 and used 3 returns here. When the charge info is null,
                // this limit is skipped and the request goes out.
                return;
            }

            packet_sp_charge _packet = new packet_sp_charge();

            if (p_callback != null)
            {
                // The out parameter lets the helper assign _on_sp_charge_rep__callback, the field
                // that on_sp_charge_rep later invokes and clears.
                register_on_rep_callback_with_packet(_packet, out _on_sp_charge_rep__callback, p_callback);
            }

            request(_packet);
        }
        /// <summary>
        /// "SP 충전" 응답을 받았을 때 호출됩니다.
        /// </summary>
        public void on_sp_charge_rep(packet_sp_charge.response _resp)
        {
            // 플레이어 정보 갱신
            if (_resp._st_player_update != null)
            {
                _user_info._st_player.set_st_player_update(_resp._st_player_update, _user_info._game_coin_mng, m_event_scheduler);
            }
            if (_resp._sp_charge_st_event_record != null)
            {
                _user_info._st_player._st_vip._sp_charge_st_event_record.update(_resp._sp_charge_st_event_record);
            }

            // packet callback일 경우.
            if (_on_sp_charge_rep__callback != null)
            {
                // Success is always reported as true here. Slot 1 carries the whole response for
                // the caller to inspect.
                object[] _param = new object[2];
                _param[0] = true;
                _param[1] = _resp;
                _on_sp_charge_rep__callback(_param);
                _on_sp_charge_rep__callback = null;
            }
        }
        /// <summary>
        /// 서버에서 응답을 받았는지 확인합니다.
        /// </summary>
        public bool send_and_wait_server_response__sp_charge__check_get_server_response()
        {
            // mgr_gui reads this through the check delegate, and on_sp_charge_req sets it to true.
            return _get_response__on_sp_charge_rep;
        }
        /// <summary>
        /// "SP 충전" 요청 패킷을 전송합니다.
        /// </summary>
        public void send_and_wait_server_response__sp_charge__send_packet(object[] p_parameters)
        {
            // The SP path takes no arguments, so p_parameters is ignored. If send_sp_charge_req
            // returns early because SP remains, the record is missing or the charges are used up,
            // on_sp_charge_req never runs and the flag keeps whatever value mgr_gui gave it.
            web.on_req__callback _on_req__callback = on_sp_charge_req;
            singleton.send_sp_charge_req(_on_req__callback);

        }
        /// <summary>
        /// web 에서 GameServer 에 "SP 충전" 응답을 받았을 떄 실행됩니다.
        /// 서버에서 응답을 받았는지 flag 값을 설정하고, 응답 대기 팝업을 종료합니다.
        /// </summary>
        /// <param name="p_parameters"></param>
        public void on_sp_charge_req(object[] p_parameters)
        {
            // This follows the same order as the shop handler: set the flag, close the popup if
            // present, then call the UI callback once.
            _get_response__on_sp_charge_rep = true;
            if (mgr_gui.singleton.get_server_response_wait_popup_created())
            {
                mgr_gui.singleton.request_finish_server_response_wait_popup();
            }

            // ui callback 이 있으면 호출합니다.
            if (_on_sp_charge_rep__callback_ui != null)
            {
                _on_sp_charge_rep__callback_ui(p_parameters);
                _on_sp_charge_rep__callback_ui = null;
            }


            return;
        }
        /// <summary>
        /// "SP 충전" 요청 패킷을 전송하고,
        /// "SP 충전" 요청 패킷을 보낸후, 서버에서 패킷을 제대로 받을 때까지 대기하도록 유니티 ui 에서 플래그 값을 세팅합니다.
        /// </summary>
        public void request_sp_charge(on_req__callback p_callback)
        {
            // ui callback 설정합니다.
            _on_sp_charge_rep__callback_ui = p_callback;
            // No arguments are needed, so a null array is passed, and the send delegate never
            // reads it.
            object[] _parameters = null;
            on_req__callback _on_rep_cb = on_sp_charge_req;
            mgr_gui.singleton.send_and_wait_server_response(out _get_response__on_sp_charge_rep, send_and_wait_server_response__sp_charge__send_packet, _parameters, send_and_wait_server_response__sp_charge__check_get_server_response, _on_rep_cb);
        }

        // "스테미나 충전" 요청 패킷을 전송합니다.
        public void send_stamina_charge_req()
        {
            // Unlike the SP path, there is no coin check here. Only the charge count limit can
            // block the request, and null charge info lets it through.
            st_stamina_charge_ui_info _current_stamina_charge = _db_basis_info._shop_basis_info.get_current_stamina_charge_ui_info();

            // 충전 가능 횟수가 최대치인 경우
            if (_current_stamina_charge != null && _current_stamina_charge._usable_count <= _current_stamina_charge._used_count)
            {
                Debug.LogError("스테미너 충전 가능횟수를 초과하였습니다.");
                return;
            }

            packet_stamina_charge _packet = new packet_stamina_charge();

            // 응답 대기를 위한 pause 설정. (성공, 실패가 무조건 응답이 옴.)
            if (null != mgr_gui.singleton)
            {
                // The pause is keyed by the packet's _pid and given on_web_pause_time_out.
                // on_stamina_charge_rep calls web_pause_stop, so the start and the stop must stay
                // paired.
                mgr_gui.singleton.web_pause_start(_packet._pid, 10, on_web_pause_time_out);
            }
            request(_packet);
        }
        // "스테미나 충전" 응답을 받았을 때 호출됩니다.
        public void on_stamina_charge_rep(packet_stamina_charge.response _resp)
        {
            Debug.Log("on_stamina_charge_rep");

            // 플레이어 정보 갱신
            if (_resp._st_player_update != null)
            {
                _user_info._st_player.set_st_player_update(_resp._st_player_update, _user_info._game_coin_mng, m_event_scheduler);
            }
            if (_resp._charge_st_event_record != null)
            {
                // The refresh flag set after this update is raised only when a charge record
                // arrives. A response that updates only the player does not request a UI refresh.
                _user_info._st_player._st_vip._charge_st_event_record.update(_resp._charge_st_event_record);

                // 서버응답을 UI에 반영되도록 UI Refresh 요청
                mgr_gui.singleton.bRefresh = true;
            }

            // 컨트롤 잠금 해제
            if (null != mgr_gui.singleton)
            {
                // The pause is stopped after the updates, so controls unlock only once the new
                // values are in place.
                mgr_gui.singleton.web_pause_stop();
            }
        }
        #endregion

        #region Skill Lv Up
        /// <summary>
        /// 스킬레벨업 req 를 요청합니다.
        /// </summary>
        public void send_skill_lv_up_req(uint _ava_info_id, uint _skill_info_id, on_req__callback p_callback)
        {
            // Each early return below logs and sends nothing, so neither the pause nor p_callback
            // is started. Reached through request_skill_lv_up, this leaves on_skill_lv_up_req
            // uncalled.
            game_coin _game_coin = _user_info._game_coin_mng.get_game_coin("SP");
            if (_game_coin == null)
            {
                Debug.LogError("SkillPoint(SP) game_coin 정보가 null 입니다.");

                return;
            }
            if (_game_coin._count <= 0)
            {
                Debug.LogError("SkillPoint(SP) 가 부족합니다.");

                return;
            }

            //스킬 COST 체크            
            var _info_skill = table_skill.singleton.find_data((int)_skill_info_id);

            if (_info_skill == null)
            {                
                Debug.LogError(_skill_info_id.ToString() + " 는 존재하지 않는 스킬코드 값입니다.");

                return;
            }

            // A skill the player has no record for counts as level 1, so its first upgrade looks
            // up the price row for level 2.
            int _skill_level = 1;

            var _skill = _user_info.get_st_skill(_skill_info_id);

            if (_skill != null)
            {
                _skill_level = (int)_skill._level;
            }

            // The price table is indexed by the target level, so a skill at level 3 reads row 4.
            // If no row exists for that level, the method returns without logging anything.
            var _info_skill_cost = table_skill_price.singleton.find_data(_skill_level + 1);

            if (_info_skill_cost == null)
            {
                return;
            }


            //스킬 레벨 제한
            int _prev_level = 1;

            // The initial 1 is always overwritten here. The row's info_player_level becomes the
            // minimum rank checked below.
            _prev_level = _info_skill_cost.info_player_level;

            // mgr_obj derives the rank from the player's exp. For example, if the row requires 10
            // and the exp gives rank 8, then 8 < 10 and the request is refused with an error log.
            int _face_rank = mgr_obj.singleton.getRank(singleton._user_info._exp);            

            if (_face_rank < _prev_level)
            {
                Debug.LogError("현재 player_level 로는 스킬을 렙업할 수 없습니다.");

                return;
            }


            packet_skill_lv_up.request _request = new packet_skill_lv_up.request();
            _request._skill_index = _skill_info_id;
            _request._avatar_index = _ava_info_id;
            packet_skill_lv_up _packet = new packet_skill_lv_up();
            _packet._request = _request;

            if (null != mgr_gui.singleton)
            {
                // This uses the same pause as the stamina request, and on_skill_lv_up_rep stops
                // it.
                mgr_gui.singleton.web_pause_start(_packet._pid, 10, on_web_pause_time_out);
            }

            
            // The callback is registered unconditionally here, whereas the SP and TPVP senders
            // skip registration when the callback is null.
            register_on_rep_callback_with_packet(_packet, out _on_skill_lv_up_rep__callback, p_callback);
            request(_packet);
        }
        /// <summary>
        /// 스킬 강화 패킷을 받았습니다. 받은 값으로 업데이트 합니다.
        /// </summary>
        public void on_skill_lv_up_rep(packet_skill_lv_up.response _resp)
        {
            Debug.Log("on_skill_lv_up_rep");
            {
                if (_resp._update_st_game_coin != null)
                {
                    // Coins are applied before the player update because set_st_player_update also
                    // receives _game_coin_mng.
                    _user_info._game_coin_mng.set_update_st_game_coin(_resp._update_st_game_coin, m_event_scheduler);
                }
                if (_resp._update_st_player_update != null)
                {
                    _user_info._st_player.set_st_player_update(_resp._update_st_player_update, _user_info._game_coin_mng, m_event_scheduler);
                }
            }

            if (null != mgr_gui.singleton)
            {
                mgr_gui.singleton.web_pause_stop();
            }

            // This handler has no failure path, so slot 0 is always true and callers read the
            // details from the response in slot 1.
            bool _b_success = true;

            // packet callback일 경우.
            if (_on_skill_lv_up_rep__callback != null)
            {
                object[] _param = new object[2];                
                _param[0] = _b_success;
                _param[1] = _resp;

                _on_skill_lv_up_rep__callback(_param);
                _on_skill_lv_up_rep__callback = null;
            }
        }
        #endregion
        /// <summary>
        /// This is private, unlike the other check delegates, but request_skill_lv_up still reaches
        /// it by passing it to mgr_gui as a delegate.
        /// </summary>
        private bool send_and_wait_server_response__skill_lv_up__check_get_server_response()
        {
            return _get_response__on_skill_lv_up_rep;
        }
        private void send_and_wait_server_response__skill_lv_up__send_packet(object[] p_parameters)
        {
            // Order follows request_skill_lv_up: avatar id in slot 0 and skill id in slot 1, both
            // boxed as uint.
            uint _avatar_info_id = (uint)p_parameters[0];//아바타
            uint _skill_info_id = (uint)p_parameters[1];//스킬 코드
            web.on_req__callback _on_rep_cb = on_skill_lv_up_req;

            singleton.send_skill_lv_up_req(_avatar_info_id, _skill_info_id, _on_rep_cb);
        }
        /// <summary>
        /// web 에서 GameServer 에 "스킬레벨업" 응답을 받았을 떄 실행됩니다.
        /// 서버에서 응답을 받았는지 flag 값을 설정하고, 응답 대기 팝업을 종료합니다.
        /// </summary>
        /// <param name="p_parameters"></param>
        public void on_skill_lv_up_req(object[] p_parameters)
        {
            _get_response__on_skill_lv_up_rep = true;
            if (mgr_gui.singleton.get_server_response_wait_popup_created())
            {
                mgr_gui.singleton.request_finish_server_response_wait_popup();
            }

            // ui callback 이 있으면 호출합니다.
            if (_on_skill_lv_up_rep__callback__ui != null)
            {
                _on_skill_lv_up_rep__callback__ui(p_parameters);
                _on_skill_lv_up_rep__callback__ui = null;
            }


            return;
        }
        /// <summary>
        /// "스킬레벨업" 요청 패킷을 전송하고,
        /// "스킬레벨업" 요청 패킷을 보낸후, 서버에서 패킷을 제대로 받을 때까지 대기하도록 유니티 ui 에서 플래그 값을 세팅합니다.
        /// </summary>
        public void request_skill_lv_up(int p_avatar_info_id, int p_skill_info_id, on_req__callback p_callback)
        {
            // ui callback 설정합니다.
            _on_skill_lv_up_rep__callback__ui = p_callback;
            object[] _parameters = new object[2];
            // Both ids are cast to uint before boxing so that the unboxing casts in the send
            // delegate succeed.
            _parameters[0] = (uint)p_avatar_info_id;//아바타
            _parameters[1] = (uint)p_skill_info_id;//스킬 코드
            on_req__callback _on_rep_cb = on_skill_lv_up_req;
            mgr_gui.singleton.send_and_wait_server_response(out _get_response__on_skill_lv_up_rep, send_and_wait_server_response__skill_lv_up__send_packet, _parameters, send_and_wait_server_response__skill_lv_up__check_get_server_response, _on_rep_cb);
        }
        // 0. TPVP 시작(반격전) - req/rep
        public void send_tpvp_start_req(user_info _opponent_user_info, string _oppoent_id, string _opponent_name, uint _opponent_level, uint _opponent_delegate_avatar_index, uint _opponent_power, web.on_req__callback p_callback = null)
        {
            // All opponent fields are copied straight into the request, and none are checked here.
            packet_tpvp_start.request _request = new packet_tpvp_start.request();
            _request._opponent_id = _oppoent_id;
            _request._opponent_name = _opponent_name;
            _request._opponent_level = _opponent_level;
            _request._opponent_power = _opponent_power;
            _request._opponent_user_info = _opponent_user_info;
            _request._opponent_delegate_avatar_index = _opponent_delegate_avatar_index;

            packet_tpvp_start _packet = new packet_tpvp_start();
            _packet._request = _request;

            if (p_callback != null)
            {
                register_on_rep_callback_with_packet(_packet, out _on_tpvp_start_rep__callback, p_callback);
            }
            request(_packet);
        }
        private void on_tpvp_start_rep(packet_tpvp_start.response _resp)
        {
            Debug.Log("on_tpvp_start_rep");

            // In the web test scene the handler stops here, before quest state or the callback, so
            // a caller waiting on the callback is not notified. The same early return appears in
            // every TPVP response handler in this class.
            if (web_test_scene.is_web_test()) return;

            bool b_success = true;
            // Only an empty error string counts as success, and any other value, null included,
            // marks failure. Only AleadyMatching shows a message box; other errors surface only
            // through the success flag.
            if (string.Empty != _resp._error)
            {
                b_success = false;
                if (_resp._error == "AleadyMatching")
                {
                    string _message = table_coding_string.singleton.get_coding_string(e_coding_string.ERROR_MSG_PVP_BATTLE);
                    int _depth = mgr_gui.singleton.get_popup_depth_front(20);
                    mgr_gui.singleton.request_message_box(_message, e_ui_msg._e_ok, _depth, null, null, null);
                }
            }

            if (b_success && null != mgr_quest.singleton)
            {
                // The start response and the opponent are kept for mgr_quest only on success; the
                // team pvp quest then starts against the opponent's parties.
                mgr_quest.singleton._tpvp_start_resp = _resp;
                mgr_quest.singleton._opponent_user_info = _resp._opponent_user_info;
                mgr_quest.singleton.query_team_pvp_matching(_resp._opponent_user_info);
            }

            // The callback receives only [success]. The response itself is reached through the
            // fields stored on mgr_quest.
            if (_on_tpvp_start_rep__callback != null)
            {
                object[] _param = new object[1];
                _param[0] = b_success;
                _on_tpvp_start_rep__callback(_param);
                _on_tpvp_start_rep__callback = null;
            }
        }
        public bool send_and_wait_server_response__tpvp_start__check_get_server_response()
        {
            return _get_response__on_tpvp_start_rep;
        }
        public void send_and_wait_server_response__tpvp_start__send_packet(object[] p_parameters)
        {
            // Slot order and types must match request_tpvp_start's packing: a user_info, two
            // strings, then three uints.
            user_info _opponent_user_info = (user_info)p_parameters[0];
            string _oppoent_id = (string)p_parameters[1];
            string _opponent_name = (string)p_parameters[2];
            uint _opponent_level = (uint)p_parameters[3];
            uint _opponent_avater_delegate_index = (uint)p_parameters[4];
            uint _opponent_power = (uint)p_parameters[5];
            web.on_req__callback _on_rep_cb = on_tpvp_start_req;
            singleton.send_tpvp_start_req(_opponent_user_info, _oppoent_id, _opponent_name, _opponent_level, _opponent_avater_delegate_index, _opponent_power, _on_rep_cb);
        }
        /// <summary>
        /// web 에서 GameServer 에 "TPVP 시작" 응답을 받았을 떄 실행됩니다.
        /// </summary>
        /// <param name="p_parameters"></param>
        public void on_tpvp_start_req(object[] p_parameters)
        {
            _get_response__on_tpvp_start_rep = true;
            if (mgr_gui.singleton.get_server_response_wait_popup_created())
            {
                mgr_gui.singleton.request_finish_server_response_wait_popup();
            }


            // ui callback 이 있으면 호출합니다.
            if (_on_tpvp_start_rep__callback_ui != null)
            {
                _on_tpvp_start_rep__callback_ui(p_parameters);
                _on_tpvp_start_rep__callback_ui = null;
            }


        }
        public void request_tpvp_start(user_info p_opponent_user_info, string p_oppoent_id, string p_opponent_name, uint p_opponent_level, uint p_opponent_delegate_avatar_index, uint p_opponent_power, on_req__callback p_callback)
        {
            // ui callback 설정합니다.
            _on_tpvp_start_rep__callback_ui = p_callback;
            object[] _parameters = new object[6];
            _parameters[0] = p_opponent_user_info;
            _parameters[1] = p_oppoent_id;
            _parameters[2] = p_opponent_name;
            // These parameters are already uint, so they box as uint and unbox cleanly in the send
            // delegate.
            _parameters[3] = p_opponent_level;
            _parameters[4] = p_opponent_delegate_avatar_index;
            _parameters[5] = p_opponent_power;
            on_req__callback _on_rep_cb = on_tpvp_start_req;
            mgr_gui.singleton.send_and_wait_server_response(out _get_response__on_tpvp_start_rep, send_and_wait_server_response__tpvp_start__send_packet, _parameters, send_and_wait_server_response__tpvp_start__check_get_server_response, _on_rep_cb);
        }
        // 1. TPVP 종료 - req/rep
        public void send_tpvp_end_req(string oppent_id, string result_value, uint _my_power, List<uint> _ava_idx_list, web.on_req__callback p_callback = null)
        {
            packet_tpvp_end.request _request = new packet_tpvp_end.request();
            _request._opponent_id = oppent_id;
            _request._result_value = result_value;
            _request._my_power = _my_power;
            _request._ava_idx_list = _ava_idx_list;
            packet_tpvp_end _packet = new packet_tpvp_end();
            _packet._request = _request;

            if (p_callback != null)
            {
                register_on_rep_callback_with_packet(_packet, out _on_tpvp_end_rep__callback, p_callback);
            }
            request(_packet);
        }
        private void on_tpvp_end_rep(packet_tpvp_end.response _resp)
        {
            Debug.Log("on_tpvp_end_rep");

            if (web_test_scene.is_web_test()) return;

            bool b_success = true;
            // The same error rule applies as in on_tpvp_start_rep. InvalidOpponent is only logged.
            if (string.Empty != _resp._error)
            {
                b_success = false;
                if (_resp._error == "InvalidOpponent")
                {
                    Debug.LogError("상대방 정보가 잘못되었습니다.");
                }
            }
            //퀘스트
            if (mgr_quest.singleton != null)
            {
                // The quest end is applied whether or not the server reported an error.
                mgr_quest.singleton.apply_tpvp_quest_end(_resp);
            }


            // A best rank queues a check popup. If the popup data cannot be created, the result
            // becomes a failure even when the server reported none, and nothing is pushed.
            if (_resp._is_best_rank)
            {
                check_popup_data__team_pvp_new_best_record _check_popup_data = (check_popup_data__team_pvp_new_best_record)mgr_gui.singleton.create_check_popup_data(e_check_popup_type.team_pvp_new_best_record);
                if (_check_popup_data == null)
                {
                    log_reporter.ReportError("failed to create check_popup_data.");
                    b_success = false;
                }


                if (b_success)
                {
                    // Each nullable field is copied only when present, so a missing rank or reward
                    // leaves the popup data's own value unchanged.
                    if (_resp._after_rank != null)
                    {
                        _check_popup_data._new_best_record = (int)_resp._after_rank;
                    }
                    if (_resp._before_best_rank != null)
                    {
                        _check_popup_data._prev_best_record = (int)_resp._before_best_rank;
                    }
                    if (_resp._st_tpvp_reward != null)
                    {
                        _check_popup_data._st_tpvp_reward = _resp._st_tpvp_reward;
                    }
                    mgr_gui.singleton.push_check_popup_data(_check_popup_data);
                }
            }


            // Callers receive only [success], while the popup data and quest state carry the
            // details.
            if (_on_tpvp_end_rep__callback != null)
            {
                object[] _param = new object[1];
                _param[0] = b_success;
                _on_tpvp_end_rep__callback(_param);
                _on_tpvp_end_rep__callback = null;
            }
        }
        // 2. TPVP 보상 수령 - req/rep
        public void send_tpvp_get_reward_req(web.on_req__callback p_callback)
        {
            // Request를 생성합니다.
            packet_tpvp_get_reward _packet = new packet_tpvp_get_reward();

            // 콜백함수를 등록합니다
            register_on_rep_callback_with_packet(_packet, out _on_tpvp_get_reward_rep__callback, p_callback);

            // Request를 전송합니다.
            request(new packet_tpvp_get_reward());
        }
        private void on_tpvp_get_reward_rep(packet_tpvp_get_reward.response _resp)
        {
            Debug.Log("on_tpvp_get_reward_rep");

            if (web_test_scene.is_web_test()) return;

            // Success is always true, because no field of the response is checked for an error.
            bool b_success = true;


            if (_user_info._st_player != null && _resp._st_player_update != null)
            {
                _user_info._st_player.set_st_player_update(_resp._st_player_update, _user_info._game_coin_mng, m_event_scheduler);
            }



            //ResetTPvPReward
            if (singleton._user_info._st_tpvp_info != null)
            {
                // The reward time is copied only when TPVP info already exists. Unlike
                // on_tpvp_info_rep, this handler does not create the record.
                singleton._user_info._st_tpvp_info._rwd_tm = _resp._reward_time;
            }

            if (_on_tpvp_get_reward_rep__callback != null)
            {
                // The layout is [success, reward time, reward], and on_tpvp_get_reward_req
                // forwards it unchanged to the UI callback.
                object[] _param = new object[3];
                _param[0] = b_success;
                _param[1] = _resp._reward_time;
                _param[2] = _resp._st_tpvp_reward;
                _on_tpvp_get_reward_rep__callback(_param);
                _on_tpvp_get_reward_rep__callback = null;
            }
        }
        // 2. TPVP 보상 수령 - req/rep

        public bool send_and_wait_server_response__tpvp_get_reward__check_get_server_response()
        {
            return _get_response__on_tpvp_get_reward_rep;
        }
        public void send_and_wait_server_response__tpvp_get_reward__send_packet(object[] p_parameters)
        {
            // p_parameters is null on this path and is ignored.
            web.on_req__callback _on_rep_cb = on_tpvp_get_reward_req;

            singleton.send_tpvp_get_reward_req(_on_rep_cb);

        }
        /// <summary>
        /// web 에서 GameServer 에 "TPVP 보상 수령" 응답을 받았을 떄 실행됩니다.
        /// </summary>
        /// <param name="p_parameters"></param>
        public void on_tpvp_get_reward_req(object[] p_parameters)
        {
            _get_response__on_tpvp_get_reward_rep = true;
            if (mgr_gui.singleton.get_server_response_wait_popup_created())
            {
                mgr_gui.singleton.request_finish_server_response_wait_popup();
            }


            // ui callback 이 있으면 호출합니다.
            if (_on_tpvp_get_reward_rep__callback_ui != null)
            {
                _on_tpvp_get_reward_rep__callback_ui(p_parameters);
                _on_tpvp_get_reward_rep__callback_ui = null;
            }


        }
        public void request_tpvp_get_reward(on_req__callback p_callback)
        {
            // ui callback 설정합니다.
            _on_tpvp_get_reward_rep__callback_ui = p_callback;
            object[] _parameters = null;
            on_req__callback _on_rep_cb = on_tpvp_get_reward_req;
            mgr_gui.singleton.send_and_wait_server_response(out _get_response__on_tpvp_get_reward_rep, send_and_wait_server_response__tpvp_get_reward__send_packet, _parameters, send_and_wait_server_response__tpvp_get_reward__check_get_server_response, _on_rep_cb);
        }
        // 3. TPVP 전적 - req/rep
        public void send_tpvp_history_req(string _gt_history_id, uint _count, web.on_req__callback p_callback)
        {
            // The count is always sent. The history id is set only when non-empty, so null or
            // empty leaves _gt_id at the request's default.
            packet_tpvp_history _packet = new packet_tpvp_history();
            _packet._request = new packet_tpvp_history.request();
            _packet._request._count = _count;

            if (!string.IsNullOrEmpty(_gt_history_id))
            {
                _packet._request._gt_id = _gt_history_id;
            }

            if (p_callback != null)
            {
                register_on_rep_callback_with_packet(_packet, out _on_tpvp_history_rep__callback, p_callback);
            }
            request(_packet);
        }
        private void on_tpvp_history_rep(packet_tpvp_history.response _resp)
        {
            Debug.Log("on_tpvp_history_rep");

            if (web_test_scene.is_web_test()) return;

            bool b_success = true;


            if (_on_tpvp_history_rep__callback != null)
            {
                // The whole response goes in slot 1. Nothing from it is cached on _user_info,
                // unlike the info and ranking handlers.
                object[] _param = new object[2];
                _param[0] = b_success;
                _param[1] = _resp;
                _on_tpvp_history_rep__callback(_param);
                _on_tpvp_history_rep__callback = null;
            }
        }

        public bool send_and_wait_server_response__tpvp_history__check_get_server_response()
        {
            return _get_response__on_tpvp_history_rep;
        }
        public void send_and_wait_server_response__tpvp_history__send_packet(object[] p_parameters)
        {
            // Slot 0 may hold null, which the string cast accepts. send_tpvp_history_req then
            // leaves the id unset.
            string _gt_history_id = (string)p_parameters[0];
            uint _count = (uint)p_parameters[1];
            web.on_req__callback _on_rep_cb = on_tpvp_history_req;
            singleton.send_tpvp_history_req(_gt_history_id, _count, _on_rep_cb);

        }
        /// <summary>
        /// web 에서 GameServer 에 "TPVP 전적" 응답을 받았을 떄 실행됩니다.
        /// </summary>
        /// <param name="p_parameters"></param>
        public void on_tpvp_history_req(object[] p_parameters)
        {
            _get_response__on_tpvp_history_rep = true;
            if (mgr_gui.singleton.get_server_response_wait_popup_created())
            {
                mgr_gui.singleton.request_finish_server_response_wait_popup();
            }


            // ui callback 이 있으면 호출합니다.
            if (_on_tpvp_history_rep__callback_ui != null)
            {
                _on_tpvp_history_rep__callback_ui(p_parameters);
                _on_tpvp_history_rep__callback_ui = null;
            }


        }
        public void request_tpvp_history(string p_gt_history_id, uint p_count, on_req__callback p_callback)
        {
            // ui callback 설정합니다.
            _on_tpvp_history_rep__callback_ui = p_callback;
            object[] _parameters = new object[2];
            _parameters[0] = p_gt_history_id;
            _parameters[1] = p_count;
            on_req__callback _on_rep_cb = on_tpvp_history_req;
            mgr_gui.singleton.send_and_wait_server_response(out _get_response__on_tpvp_history_rep, send_and_wait_server_response__tpvp_history__send_packet, _parameters, send_and_wait_server_response__tpvp_history__check_get_server_response, _on_rep_cb);
        }
        // 4. TPVP 정보
        public void send_tpvp_info_req(bool _b_request_party_info, web.on_req__callback p_callback = null)
        {
            packet_tpvp_info _packet = new packet_tpvp_info();
            _packet._request = new packet_tpvp_info.request();
            _packet._request._b_party_info_request = _b_request_party_info;

            if (p_callback != null)
            {
                register_on_rep_callback_with_packet(_packet, out _on_tpvp_info_rep__callback, p_callback);
            }
            request(_packet);
        }
        // 4. TPVP 정보
        private void on_tpvp_info_rep(packet_tpvp_info.response _resp)
        {
            if (web_test_scene.is_web_test()) return;

            bool b_success = true;

            // st_tpvp_info 가 없으면 생성합니다.
            {
                // 계정별 TPVP 시스템을 위해 다음 코드를 추가합니다.
                if(singleton._user_info._st_tpvp_info == null)
                {
                    // The record is created before the copy so that copy_from always has a target.
                    // A response without st_tpvp_info still leaves a freshly constructed record on
                    // the user.
                    singleton._user_info._st_tpvp_info = new st_tpvp_info();
                }
            }

            // st_tpvp_info copy.
            if (_resp._st_tpvp_info != null)
            {
                singleton._user_info._st_tpvp_info.copy_from(_resp._st_tpvp_info);
            }
            // _b_not_joined copy
            {
                bool _b_not_joined = false;
                // A missing flag reads as false, so the user counts as joined. Null gives joined
                // true, a true flag gives joined false, and a false flag gives joined true.
                if (_resp._b_not_joined != null)
                {
                    _b_not_joined = _resp._b_not_joined.Value;
                }

                singleton._user_info._is_joined_tpvp_from_panel_team_pvp = !_b_not_joined;
            }


            // packet callback일 경우.
            if (_on_tpvp_info_rep__callback != null)
            {
                object[] _param = new object[2];
                _param[0] = b_success;
                _param[1] = _resp;
                _on_tpvp_info_rep__callback(_param);
                _on_tpvp_info_rep__callback = null;
            }
            else
            {
                // The state above is applied even when no callback is waiting. Only this log marks
                // that case.
                Debug.LogError("_on_tpvp_info_rep__callback is null");
            }


        }        

        public bool send_and_wait_server_response__tpvp_info__check_get_server_response()
        {
            return _get_response__on_tpvp_info_rep;
        }
        public void send_and_wait_server_response__tpvp_info__send_packet(object[] p_parameters)
        {
            // This is the single slot packed by request_tpvp_info, read back as the bool it was
            // boxed as.
            bool _b_request_party_info = (bool)p_parameters[0];
            web.on_req__callback _on_rep_cb = on_tpvp_info_req;
            singleton.send_tpvp_info_req(_b_request_party_info, _on_rep_cb);

        }
        /// <summary>
        /// web 에서 GameServer 에 "TPVP 정보" 응답을 받았을 떄 실행됩니다.
        /// </summary>
        /// <param name="p_parameters"></param>
        public void on_tpvp_info_req(object[] p_parameters)
        {
            _get_response__on_tpvp_info_rep = true;
            if (mgr_gui.singleton.get_server_response_wait_popup_created())
            {
                mgr_gui.singleton.request_finish_server_response_wait_popup();
            }


            // ui callback 이 있으면 호출합니다.
            if (_on_tpvp_info_rep__callback_ui != null)
            {
                _on_tpvp_info_rep__callback_ui(p_parameters);
                _on_tpvp_info_rep__callback_ui = null;
            }


        }
        public void request_tpvp_info(bool p_request_party_info, on_req__callback p_callback)
        {
            // ui callback 설정합니다.
            _on_tpvp_info_rep__callback_ui = p_callback;
            object[] _parameters = new object[1];
            _parameters[0] = p_request_party_info;
            on_req__callback _on_rep_cb = on_tpvp_info_req;
            mgr_gui.singleton.send_and_wait_server_response(out _get_response__on_tpvp_info_rep, send_and_wait_server_response__tpvp_info__send_packet, _parameters, send_and_wait_server_response__tpvp_info__check_get_server_response, _on_rep_cb);
        }
        // 5. TPVP 랭킹리스트
        public void send_tpvp_ranking_req(uint _from_rank, uint _request_count, web.on_req__callback p_callback = null)
        {
            packet_tpvp_ranking _packet = new packet_tpvp_ranking();
            _packet._request = new packet_tpvp_ranking.request();
            _packet._request._from_rank = _from_rank;
            _packet._request._request_count = _request_count;

            if (p_callback != null)
            {
                register_on_rep_callback_with_packet(_packet, out _on_tpvp_ranking_rep__callback, p_callback);
            }
            request(_packet);
        }
        private void on_tpvp_ranking_rep(packet_tpvp_ranking.response _resp)
        {
            Debug.Log("on_tpvp_ranking_rep");

            if (web_test_scene.is_web_test()) return;

            bool b_success = true;


            // The ranking list is replaced as a whole and stamped to expire 40 seconds from now.
            // The stamp uses DateTime.Now, so anything comparing against it must use local time as
            // well.
            singleton._user_info._ranking_list__tpvp = _resp._rank_user_info_list;
            singleton._user_info._ranking_list_expire_time__tpvp = DateTime.Now.AddSeconds(40);

            // packet callback일 경우.
            if (_on_tpvp_ranking_rep__callback != null)
            {
                // Only [success] is passed, so callers read the list from _user_info instead.
                object[] _param = new object[1];
                _param[0] = b_success;
                _on_tpvp_ranking_rep__callback(_param);
                _on_tpvp_ranking_rep__callback = null;
            }


        }

        public bool send_and_wait_server_response__tpvp_ranking__check_get_server_response()
        {
            return _get_response__on_tpvp_ranking_rep;
        }
        public void send_and_wait_server_response__tpvp_ranking__send_packet(object[] p_parameters)
        {
            uint _from_rank = (uint)p_parameters[0];
            uint _request_count = (uint)p_parameters[1];
            web.on_req__callback _on_rep_cb = on_tpvp_ranking_req;
            singleton.send_tpvp_ranking_req(_from_rank, _request_count, _on_rep_cb);

        }
        /// <summary>
        /// web 에서 GameServer 에 "TPVP 랭킹리스트" 응답을 받았을 떄 실행됩니다.
        /// </summary>
        /// <param name="p_parameters"></param>
        public void on_tpvp_ranking_req(object[] p_parameters)
        {
            _get_response__on_tpvp_ranking_rep = true;
            if (mgr_gui.singleton.get_server_response_wait_popup_created())
            {
                mgr_gui.singleton.request_finish_server_response_wait_popup();
            }


            // ui callback 이 있으면 호출합니다.
            if (_on_tpvp_ranking_rep__callback_ui != null)
            {
                _on_tpvp_ranking_rep__callback_ui(p_parameters);
                _on_tpvp_ranking_rep__callback_ui = null;
            }


        }
        public void request_tpvp_ranking(int p_from_rank, int p_request_count, on_req__callback p_callback)
        {
            // ui callback 설정합니다.
            _on_tpvp_ranking_rep__callback_ui = p_callback;
            object[] _parameters = new object[2];
            // Both values are cast from int before boxing because the send delegate unboxes them
            // as uint.
            _parameters[0] = (uint)p_from_rank;
            _parameters[1] = (uint)p_request_count;
            on_req__callback _on_rep_cb = on_tpvp_ranking_req;
            mgr_gui.singleton.send_and_wait_server_response(out _get_response__on_tpvp_ranking_rep, send_and_wait_server_response__tpvp_ranking__send_packet, _parameters, send_and_wait_server_response__tpvp_ranking__check_get_server_response, _on_rep_cb);
        }
        // TPVP 탐색 - req/rep
        public void send_tpvp_search_req(web.on_req__callback p_callback)
        {
            packet_tpvp_search _packet = new packet_tpvp_search();

            if (p_callback != null)
            {
                register_on_rep_callback_with_packet(_packet, out _on_tpvp_search_rep__callback, p_callback);
            }
            request(new packet_tpvp_search());
        }
        private void on_tpvp_search_rep(packet_tpvp_search.response _resp)
        {
            Debug.Log("on_tpvp_search_rep");

            if (web_test_scene.is_web_test()) return;

            bool b_success = true;

            // Null opponents, a null list or an empty list all mark failure. The opponents object
            // still goes to the callback, so slot 1 may be null when slot 0 is false.
            if (_resp._opponents == null || _resp._opponents._opponent_list == null || _resp._opponents._opponent_list.Count <= 0)
            {
                Debug.LogError("_resp._matched_user_info_list is null or empty");
                b_success = false;
            }


            if (b_success && _resp._opponents._opponent_list == null)
            {
                log_reporter.ReportError("on_tpvp_search_rep : user list is null.");
                b_success = false;
            }


            if (_on_tpvp_search_rep__callback != null)
            {
                object[] _param = new object[2];
                _param[0] = b_success;
                _param[1] = _resp._opponents;
                _on_tpvp_search_rep__callback(_param);
                _on_tpvp_search_rep__callback = null;
            }


        }

        public bool send_and_wait_server_response__tpvp_search__check_get_server_response()
        {
            return _get_response__on_tpvp_search_rep;
        }
        public void send_and_wait_server_response__tpvp_search__send_packet(object[] p_parameters)
        {
            // p_parameters is null here and is ignored, since the search request carries no
            // fields.
            web.on_req__callback _on_rep_cb = on_tpvp_search_req;
            singleton.send_tpvp_search_req(_on_rep_cb);

        }
        /// <summary>
        /// web 에서 GameServer 에 "TPVP 탐색" 응답을 받았을 떄 실행됩니다.
        /// </summary>
        /// <param name="p_parameters"></param>
        public void on_tpvp_search_req(object[] p_parameters)
        {

            // This follows the same sequence as the other on_..._req handlers: set the flag, close
            // any wait popup, then call the UI callback once and clear it.
            _get_response__on_tpvp_search_rep = true;
            if (mgr_gui.singleton.get_server_response_wait_popup_created())
            {
                mgr_gui.singleton.request_finish_server_response_wait_popup();
            }


            // ui callback 이 있으면 호출합니다.
            if (_on_tpvp_search_rep__callback_ui != null)
            {
                _on_tpvp_search_rep__callback_ui(p_parameters);
                _on_tpvp_search_rep__callback_ui = null;
            }


        }
        public void request_tpvp_search(on_req__callback p_callback)
        {
            // ui callback 설정합니다.
            _on_tpvp_search_rep__callback_ui = p_callback;
            // Search needs no arguments, so a null array is passed through mgr_gui untouched.
            object[] _parameters = null;
            on_req__callback _on_rep_cb = on_tpvp_search_req;
            mgr_gui.singleton.send_and_wait_server_response(out _get_response__on_tpvp_search_rep, send_and_wait_server_response__tpvp_search__send_packet, _parameters, send_and_wait_server_response__tpvp_search__check_get_server_response, _on_rep_cb);
        }
    }

}
