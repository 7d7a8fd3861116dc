/*
 * Client side of request and reply handling with the game server for invasion party deployment,
 * avatar locking, item equipping, lobby refresh, mission rewards and lists, avatar level-up,
 * mixing and transcendence, cooltime clearing, game coin use and developer commands. Each
 * send_*_req method here except send_dev_cmd_req checks local state, builds a packet, stores its
 * caller's callback in that operation's single field through register_on_rep_callback_with_packet,
 * and calls request. The matching on_*_rep handler applies the reply to _user_info, object
 * containers or the inventory, then calls the stored callback once and nulls it. Four operations
 * also have a blocking path: request_* stores a UI callback and hands a send function, packed
 * parameters, a check function and a reply callback to mgr_gui.send_and_wait_server_response. The
 * *_req reply callback then raises the wait flag, closes the wait popup and forwards the result to
 * the UI callback.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace FenteRio
{
    public partial class web : MonoBehaviour
    {
        // 침공 파티편성 서버 요청
        public void send_and_wait_server_response__invasion_party_deploy__send_packet(object[] p_parameters)
        {
            // The slot order and boxed types must match the array built in
            // request_invasion_party_deploy: mine id, party index as int, avatar id list, leader
            // index as int. A value boxed as another type, such as a uint in slot 1, makes these
            // unboxing casts throw InvalidCastException.
            string p_mine_id = (string)p_parameters[0];
            int p_party_index = (int)p_parameters[1];
            List<string> p_avatar_id_list = (List<string>)p_parameters[2];
            int p_leader_index = (int)p_parameters[3];

            // The reply is routed to on_invasion_party_deploy_req so the wait flag gets raised.
            // The party index is converted to uint only at this call.
            web.on_req__callback p_reply_callback = on_invasion_party_deploy_req;
            singleton.send_invasion_party_deploy_req(p_mine_id, (uint)p_party_index, p_avatar_id_list, p_leader_index, p_reply_callback);
        }

        /// <summary>
        /// Sets the wait flag first, closes the wait popup only if one was created, then passes the
        /// reply parameters unchanged to the UI callback. The callback is cleared after one use, so
        /// a later reply cannot reach a caller that is already finished.
        /// </summary>
        public void on_invasion_party_deploy_req(object[] p_parameters)
        {
            _get_response__on_invasion_party_deploy_req = true;
            if (mgr_gui.singleton.get_server_response_wait_popup_created())
            {
                mgr_gui.singleton.request_finish_server_response_wait_popup();
            }

            if (null != _on_invasion_party_deploy_req__callback_ui)
            {
                _on_invasion_party_deploy_req__callback_ui(p_parameters);
                _on_invasion_party_deploy_req__callback_ui = null;
            }
        }

        /// <summary>
        /// Entry point for the UI. The argument order packed below is the order the send_packet
        /// method unpacks. Because the flag is passed as out, send_and_wait_server_response is
        /// bound by the language to assign it before returning, which resets the wait state for
        /// this request.
        /// </summary>
        public void request_invasion_party_deploy(string p_mine_id, int p_party_index, List<string> p_avatar_id_list, int p_leader_index, web.on_req__callback p_callback)
        {
            // The UI callback is stored before the send starts, so on_invasion_party_deploy_req
            // finds it as soon as the reply comes back. A second call made before the reply
            // arrives replaces the first caller's callback.
            _on_invasion_party_deploy_req__callback_ui = p_callback;

            object[] parameters = new object[]
            {
                p_mine_id,
                p_party_index,
                p_avatar_id_list,
                p_leader_index,
            };

            web.on_req__callback req_callback = on_invasion_party_deploy_req;
            mgr_gui.singleton.send_and_wait_server_response(out _get_response__on_invasion_party_deploy_req,
                                                            this.send_and_wait_server_response__invasion_party_deploy__send_packet,
                                                            parameters,
                                                            this.send_and_wait_server_response__invasion_party_deploy__check_get_server_response,
                                                            req_callback);
        }
        //########################
        //AVATAR_LOCK
        //########################
        public void send_avatar_lock_req(string _avatar_id, bool _b_lock, on_req__callback p_callback = null)
        {
            // The avatar must be known to _user_info and carry its _info_avatar. On either miss
            // the method reports and returns without sending, and p_callback is never called.
            st_avatar st_avatar = _user_info.get_st_avatar(_avatar_id);
            if(null == st_avatar)
            {
                log_reporter.ReportError("send avatar lock req faild. There is no st_avatar in user_info.");
                return;
            }
            if(null == st_avatar._info_avatar)
            {
                log_reporter.ReportError("send avatar lock req faild. There is no info_avatar in st_avatar.");
                return;
            }

            // The request carries only the avatar id and the wanted lock state. The stored lock
            // state changes only when the reply arrives.
            packet_avatar_lock.request request = new packet_avatar_lock.request();
            request._avatar_id     = _avatar_id;
            request._b_lock        = _b_lock;
            packet_avatar_lock p = new packet_avatar_lock();
            p._request = request;

            // The callback is registered into _on_avatar_lock_rep__callback before request is
            // called, so the reply handler can find it.
            register_on_rep_callback_with_packet(p, out _on_avatar_lock_rep__callback, p_callback);
            this.request(p);
        }

        public void on_avatar_lock_rep(packet_avatar_lock.response _resp)
        {
            // The avatar is looked up by the id echoed in the reply. If it is not in _user_info,
            // neither the lock state nor the callback is touched, and the callback stays stored.
            st_avatar st_avatar = _user_info.get_st_avatar(_resp._avatar_id);
            if(null != st_avatar)
            {
                // The lock flag is written before the callback runs, so the callback can read the
                // new value from st_avatar._b_lock.
                st_avatar._b_lock = _resp._b_lock;

                if(null != _on_avatar_lock_rep__callback)
                {
                    // The callback always receives { true }. The actual lock value must be read
                    // from the avatar state.
                    object[] parameters = new object[] { true };
                    _on_avatar_lock_rep__callback(parameters);

                    _on_avatar_lock_rep__callback = null;
                }
            }
        }

        //########################
        //ITEM_EQUIP
        //########################
        public void send_item_equip_req(string _avatar_id, string _item_id, uint _socket_index, on_req__callback p_callback)
        {
            // 스테이지 이벤트 파밍 등으로 스토리지에 있는 아이템이 아닐수도 있주
            string aid = obj_control.get_user_aid();

            //인벤토리에 해당 아이템이 존재하고 어떤 아바타도 장착하고 있지 않은 상태에서만 request 보낸다.
            char_item item = mgr_inven.singleton.find_item(aid, _item_id);
            // The item is searched in the inventory of the current user's aid. A null result means
            // that user holds no such item.
            if(null == item)
            {
                log_reporter.ReportError("send item equip req faild. There is no item in inven.");
                return;
            }
            // An item that is already equipped is refused even when it sits on the same avatar. A
            // move between sockets therefore needs an unequip first.
            if(true == item.is_equipped())
            {
                log_reporter.ReportError("send item equip req faild. item must be not equipped.");
                return;
            }
           
            //user_info에 있는 아이템 정보를 가져온다
            st_item st_item = _user_info.get_st_item(_item_id);
            // Besides the inventory entry, the item also needs an st_item record in _user_info
            // with base info filled in. Its info_equipment decides below whether the socket index
            // is checked.
            if (null == st_item)
            {
                log_reporter.ReportError("send item equip req faild. There is no st_item in user_info.");
                return;
            }
            if (null == st_item._info_item)
            {
                log_reporter.ReportError("send item equip req faild. There is no info_item in st_item.");
                return;
            }

            //유저 정보에 있는 아바타 정보를 가져온다.
            st_avatar st_avatar = _user_info.get_st_avatar(_avatar_id);
            // The target avatar must exist in _user_info, because its _st_equips._sock_count
            // bounds the socket index.
            if (null == st_avatar)
            {
                log_reporter.ReportError("send item equip req faild. There is no st_avatar in user_info.");
                return;
            }

            // Only non-weapon equipment gets its socket index checked. A weapon passes any index
            // through to the server.
            if (ZENVOVIA.e_item_equip.WEAPON != st_item._info_item.info_equipment)
            {
                // Valid sockets run from 0 to _sock_count - 1. With _sock_count 3, indices 0, 1
                // and 2 pass and 3 is rejected with no request sent.
                if (_socket_index < 0 || st_avatar._st_equips._sock_count <= _socket_index)
                {
                    log_reporter.ReportError("send item equip req faild. Argument(_socket_index) range is not valid.");
                    return;
                }
            }


            // The packet carries avatar id, item id and socket index unchanged. Local equip state
            // changes only in on_item_equip_rep.
            packet_item_equip.request _req = new packet_item_equip.request();
            _req._avatar_id = _avatar_id;
            _req._item_id   = _item_id;
            _req._sock_idx  = _socket_index;

            packet_item_equip packet = new packet_item_equip();
            packet._request = _req;

            // The callback is registered before the request goes out. When reached from
            // request_item_equip, this callback is on_item_equip_req.
            register_on_rep_callback_with_packet(packet, out _on_item_equip_rep__callback, p_callback);
            request(packet);
        }
        void on_item_equip_rep(packet_item_equip.response _resp)
        {
            // Both the avatar and the item must be found in _user_info. If either is missing,
            // nothing is equipped locally and the stored callback is neither called nor cleared.
            st_avatar st_avatar = _user_info.get_st_avatar(_resp._avatar_id);
            st_item st_item = _user_info.get_st_item(_resp._item_id);

            //서버에 있는 해당하는 아바타, 해당하는 아이템이 있는 경우
            if (null != st_avatar && null != st_item)
            {

                string aid = obj_control.get_user_aid();
                obj_control user_object = mgr_obj.singleton.get_self_control();

                // The avatar's container is found on the local player's control object by database
                // id. Its equip_item performs the local equip using the socket from the reply.
                obj_container container = user_object.find_obj_container_with_db_id(_resp._avatar_id);
                bool result = container.equip_item(_resp._item_id, _resp._sock_idx);
                if (null != _on_item_equip_rep__callback)
                {
                    //소켓 ui 처리
                    object[] parameters = new object[] { result };
                    // The callback receives { result }, the bool from the local equip_item, so the
                    // UI sees whether the client-side equip succeeded.
                    _on_item_equip_rep__callback(parameters);
                    this._on_item_equip_rep__callback = null;
                }
            }
            return;
        }                           

        /// <summary>
        /// Serves as the completion check handed to mgr_gui. It reports true once on_item_equip_req
        /// has run for the reply.
        /// </summary>
        public bool send_and_wait_server_response__item_equip__check_get_server_response()
        {
            return this._get_response__on_item_equip_rep;
        }

        public void send_and_wait_server_response__item_equip__send_packet(object[] p_parameters)
        {
            string p_avatar_id = (string)p_parameters[0];
            string p_item_id = (string)p_parameters[1];
            // The socket index is unboxed as uint, which matches the uint boxed by
            // request_item_equip. Boxing an int in that slot would throw here.
            uint p_socket_index = (uint)p_parameters[2];

            // Passing on_item_equip_req makes it the rep callback. If send_item_equip_req returns
            // early on a failed check, no packet is sent and nothing here raises the wait flag.
            singleton.send_item_equip_req(p_avatar_id, p_item_id, p_socket_index, on_item_equip_req);
        }

        /// <summary>
        /// Runs from on_item_equip_rep with { result }. It raises the wait flag, closes the wait
        /// popup if shown, and forwards the same array once to the UI callback.
        /// </summary>
        public void on_item_equip_req(object[] p_parameters)
        {
            _get_response__on_item_equip_rep = true;
            if (mgr_gui.singleton.get_server_response_wait_popup_created())
            {
                mgr_gui.singleton.request_finish_server_response_wait_popup();
            }

            if (null != _on_item_equip_rep__callback_ui)
            {
                _on_item_equip_rep__callback_ui(p_parameters);
                _on_item_equip_rep__callback_ui = null;
            }
        }

        /// <summary>
        /// UI entry point for a blocking item equip. Parameters are packed in the order avatar id,
        /// item id, socket index, which is the order the send_packet method reads.
        /// </summary>
        public void request_item_equip(string p_avatar_id, string p_item_id, uint p_socket_index, on_req__callback p_callback)
        {
            // A second call made before the reply arrives replaces this UI callback, so only the
            // latest caller is notified.
            _on_item_equip_rep__callback_ui = p_callback;

            object[] parameters = new object[]
            {
                p_avatar_id,
                p_item_id,
                p_socket_index,
            };


            web.on_req__callback req_callback = on_item_equip_req;
            //ui 처리
            mgr_gui.singleton.send_and_wait_server_response(out _get_response__on_item_equip_rep,
                                                            this.send_and_wait_server_response__item_equip__send_packet,
                                                            parameters,
                                                            //서버에서 처리가 되었는지 기다리는 함수(디스팩 될때 까지 기다림)
                                                            this.send_and_wait_server_response__item_equip__check_get_server_response,
                                                            //서버에서 처리가 되고 난 이후에 처리해야할 콜백 내용
                                                            req_callback);
        }

        //########################
        //lobby_refresh
        //########################
        public void send_lobby_refresh_req(bool b_check_mail, on_req__callback p_callback, bool b_check_pvp = false, bool b_check_tpvp = false)
        {
            // The main panel's refresh flag is lowered for the length of the round trip.
            // on_lobby_refresh_rep raises it again after the callback has run.
            if (null != mgr_gui.singleton._pl_main)
            {
                mgr_gui.singleton._pl_main._b_refresh = false;
            }

            packet_lobby_refresh.request _req = new packet_lobby_refresh.request();
            // The request reports the shop basis version held locally. The reply's shop JSON is
            // stored by on_lobby_refresh_rep only when it is non-empty.
            _req._shop_v = _db_basis_info._shop_basis_info._version;
            _req._b_check_mail = b_check_mail;
            _req._b_check_pvp  = b_check_pvp;
            _req._b_check_tpvp = b_check_tpvp;
            // The last read GM mail id is sent only when a mail check is asked for. Otherwise the
            // field stays at its default value.
            if(b_check_mail == true)
            {
                _req._last_read_gm_mail_id = _user_info._st_player._last_read_gm_mail_id;
            }

            //침공정보가 없으면 채크를 요청한다.
            if (null == _user_info._st_invasion)
            {
                // The invasion gain check is requested only while no invasion info is held. Once
                // _st_invasion is set, later refreshes leave the flag unset.
                _req._b_check_invasion_gain = true;
            }
            
            packet_lobby_refresh p = new packet_lobby_refresh();
            p._request = _req;

            register_on_rep_callback_with_packet(p, out _on_lobby_refresh_rep_callback, p_callback);
            request(p);

            // The render object is activated and quest ending is locked only after the request has
            // been issued. on_lobby_refresh_rep releases the quest lock as its first step after
            // the VIP refresh.
            mgr_loader.singleton._db_scene.set_active_render_obj(true);
            mgr_quest.singleton._lock_quest_end = true;
        }

        /// <summary>
        /// The order of steps is: refresh VIP purchase data, unlock quest end, apply reply fields
        /// if the reply is present, call the callback, restore the refresh flags, then the
        /// once-only attendance check. The callback runs even when _resp is null.
        /// </summary>
        void on_lobby_refresh_rep(packet_lobby_refresh.response _resp)
        {            
            _user_info.refresh_vip_purchase();

            mgr_quest.singleton._lock_quest_end = false;

            if (null != _resp)
            {
                // Save, load and hand-over run in this order, so _shop_info receives the shop
                // basis object only after load() has run on the newly saved JSON.
                if (string.Empty != _resp._shop_basis_info_json_str)
                {
                    //서버의 데이타를 저장 합니다.
                    _db_basis_info._shop_basis_info.save(_resp._shop_basis_info_json_str);
                    //load 합니다.
                    _db_basis_info._shop_basis_info.load();
                    //user_info에도 새로 불러온 버젼으로 바꿔줍니다.
                    _user_info._shop_info.set_shop_basis_info(_db_basis_info._shop_basis_info);
                }

                // _st_player_update가 null인 경우에 대해서 처리.
                if (_resp._st_player_update != null)
                {
                    // A player update is applied only when the reply carries one. It goes through
                    // the player object together with the coin manager and event scheduler.
                    _user_info._st_player.set_st_player_update(_resp._st_player_update, _user_info._game_coin_mng, m_event_scheduler);
                }

                // 우편함 조회
                if( string.Empty != _resp._last_read_gm_mail_id )
                {
                    // The last read mail id is overwritten only by a non-empty value, so an empty
                    // reply field keeps the stored id.
                    _user_info._st_player._last_read_gm_mail_id = _resp._last_read_gm_mail_id;
                }

                // b_has_mail is nullable. When it is absent the new-mail flag keeps its value, and
                // when present, true or false is copied as is.
                if(null != _resp.b_has_mail)
                {
                    _user_info._lobby_ui_new_info._b_Newmail = _resp.b_has_mail.Value;
                }

                //VIP 결제경고
                if (null != _resp.b_has_vip_pay)
                {
                    // Only the presence of b_has_vip_pay matters: its value is not read, and any
                    // present value stamps the current server time into the VIP level-up pay
                    // record.
                    _user_info._st_player._st_vip._level_up_pay_st_event_record._latest_unxs = util.server_unix_now_sec();
                }
            }

            if (null != _on_lobby_refresh_rep_callback)
            {
                // The callback gets { true, _resp }, and _resp may be null here, so the callback
                // must check it before reading reply fields.
                object[] parameters = new object[] { true , _resp };
                _on_lobby_refresh_rep_callback(parameters);
                _on_lobby_refresh_rep_callback = null;
            }

            if (null != mgr_gui.singleton._pl_main)
            {
                mgr_gui.singleton._pl_main._b_refresh = true;
            }
            // Both the main panel flag and the GUI manager's own refresh flag are raised after the
            // callback, so code watching them sees state the callback has already updated.
            mgr_gui.singleton.bRefresh = true;

            // 로비 입장시 1회, 출석보상 체크.
            if (singleton._user_info._lobby_ui_new_info._b_NewAttend && singleton._user_info._lobby_ui_new_info._b_first_ui_open)
            {
                // The first-open flag is cleared before the attendance request, so later refreshes
                // skip this block until something sets the flag again.
                singleton._user_info._lobby_ui_new_info._b_first_ui_open = false;
                mgr_gui.singleton.request_lobby_attendance(true);
            }
        }

        //########################
        //mission_get_reward
        //########################
        public void send_mission_get_reward_req(uint _mission_index, on_req__callback p_callback)
        {
            // The GUI loading request is made before the packet is built. The reply handler calls
            // web_pause_stop as its first step.
            mgr_gui.singleton.request_req_loading(4f, null);
            packet_mission_get_reward.request _req = new packet_mission_get_reward.request();
            // Only the mission index is sent. Marking the reward time and granting the reward wait
            // for the reply.
            _req._mission_index = _mission_index;

            packet_mission_get_reward p = new packet_mission_get_reward();
            p._request = _req;

            register_on_rep_callback_with_packet(p, out _on_mission_get_reward_rep__callback, p_callback);
            request(p);
        }
        /// <summary>
        /// The mission is marked rewarded and its reward lands in user_info, its avatars and items
        /// in containers and the inventory, before the callback gets { true, reply }.
        /// </summary>
        void on_mission_get_reward_rep(packet_mission_get_reward.response _resp)
        {
            // Runs first, before any state is updated or the callback is called.
            mgr_gui.singleton.web_pause_stop();

            // The mission index is cast to int for the achievement table. If the table has no
            // entry, no mission record is looked up and the reward time is not stored, but the
            // reward is still synced below.
            info_achieve _info_achieve = table_achieve.singleton.find_info((int)_resp._mission_index);
            st_mission_info _st_mission_info = (null == _info_achieve) ? null : _user_info.find_mission_type(_info_achieve.info_type, (int)_resp._mission_index);
            if (null != _st_mission_info)
            {
                _st_mission_info._reward_time = _resp._reward_time;
            }
            // sync_st_reward is called even when _st_reward is null. Its content create list is
            // only read after that null check.
            _user_info.sync_st_reward(_resp._st_reward, m_event_scheduler);
            if (null != _resp._st_reward)
                create_st_content_create_list(_resp._st_reward._st_content_create_list);

            if (null != _on_mission_get_reward_rep__callback)
            {
                // The callback receives { true, _resp } after all state updates, so it sees the
                // mission already marked and the reward applied.
                object[] parameters = new object[] { true, _resp };
                _on_mission_get_reward_rep__callback(parameters);
                _on_mission_get_reward_rep__callback = null;
            }
        }

        //########################
        //mission_select
        //########################
        public void send_mission_select_req(on_req__callback p_callback, bool b_req_login = false)
        {

            // The mission select packet carries no request fields. The callback is registered
            // before request is called.
            packet_mission_select _p = new packet_mission_select();
            register_on_rep_callback_with_packet(_p, out _on_mission_select_rep__callback, p_callback);

            request(_p);
            // The loading request is skipped when called as part of login, so only the non-login
            // path shows it.
            if(false == b_req_login)
            {
                mgr_gui.singleton.request_req_loading(4f, null);
            }
            Debug.Log("send_mission_select_req");
        }
        void on_mission_select_rep(packet_mission_select.response _resp)
        {
            if (null != _resp)
            {
                // The mission list in _user_info is rebuilt only when a reply is present. A null
                // reply leaves the previous list in place.
                singleton._user_info.init_mission_info(_resp._mission_info_list);
            }
            if (false == web_test_scene.is_web_test())
            {
                Debug.Log("request_lobby_achieve call");
            }

            if(null != _on_mission_select_rep__callback)
            {
                // The callback receives null instead of an array, so callbacks used here must not
                // index their parameter.
                _on_mission_select_rep__callback(null);
                _on_mission_select_rep__callback = null;
            }

            // Runs on every reply, after the callback, whether or not the reply was null.
            mgr_charge.singleton.Req_Consume();
            // Reads the mission list count from the reply only when a reply is present, like the
            // guarded init above.
            if (null != _resp)
            {
                UnityEngine.Debug.Log("on_mission_select_rep : ok - " + _resp._mission_info_list.Count);
            }
        }

        //########################
        //avatar_levelup
        //########################
        public void send_avatar_levelup_req(string _avatar_id_target, List<string> _avatar_ids_sacrifice, ulong _target_curr_exp, on_req__callback p_callback)
        {
            //재료 아바타들 중엔 대표 아바타가 없어야 합니다.
            foreach (string _avatar_id in _avatar_ids_sacrifice)
            {
                // Any material equal to the delegate avatar aborts the whole request with a local
                // message. No packet is sent and p_callback is not called.
                if(_avatar_id == this._user_info._st_player._delegate_avatar_id)
                {
                    this.show_ui_local_system_fail_msg(get_coding_string.common.msg_cannot_use_delegate_avatar_as_material());
                    return;
                }
            }

            packet_avatar_levelup.request _req = new packet_avatar_levelup.request();
            _req._avatar_id_target = _avatar_id_target;
            _req._avatar_ids_sacrifice = _avatar_ids_sacrifice;
            // The target's current exp is sent with the request together with the material ids.
            // The new exp and steps come back in the reply.
            _req._target_curr_exp = _target_curr_exp;

            packet_avatar_levelup packet = new packet_avatar_levelup();
            packet._request = _req;
            register_on_rep_callback_with_packet(packet, out _on_avatar_levelup_rep__callback, p_callback);
            request(packet);
        }
        void on_avatar_levelup_rep(packet_avatar_levelup.response _resp)
        {
            // A null reply returns early without calling the callback, which stays stored.
            if (null == _resp)
            {
                return;
            }

            if (null == _resp._avatar_ids_sacrifice)
            {
                // A null material list takes this path: only a log line is written and no
                // container is deleted.
                Debug.Log("[cheat] : avatar levelup.");
            }
            else
            {
                // 재료로 사용된 아바타 정보 제거
                obj_control self_control = mgr_obj.singleton.get_self_control();
                foreach (string _avatar_id in _resp._avatar_ids_sacrifice)
                {
                    // Each material is removed from the local player's containers by database id,
                    // before the target's values are updated.
                    self_control.delete_avatar_container__used_for_material__with_db_id(_avatar_id);
                }
            }

            // levelup 된 아바타 정보 갱신
            obj_container container = mgr_obj.singleton.find_obj_container_with_db_id(_resp._avatar_id_target);
            // For transcend step, exp and soul, -1 means unchanged and is skipped. Only those
            // fields that differ from -1 are written to the target container.
            if (_resp._transcend_step != -1)
            {
                container.set_avatar_transcend_step((uint)_resp._transcend_step);
            }

            if (_resp._exp != -1)
            {
                // The exp is passed as an absolute total, and the container recalculates level
                // from it rather than adding to it.
                container.calc_level_by_exp_absolute_value((int)_resp._exp);
            }

            if(-1 != _resp._soul)
            {
                container.set_current_soul((int) _resp._soul);
            }
            // The enchant step is applied only when it is 0 or more.
            if (-1 < _resp._enchant_step)
            {
                container.set_avatar_enchant_step((uint)_resp._enchant_step);
            }
            if( null != _on_avatar_levelup_rep__callback )
            {
                // The callback gets { true, exp, transcend step, is_lucky }, with exp and step
                // cast to int. Fields left at -1 reach the callback as -1.
                object[] parameters = new object[] { true, (int)_resp._exp , (int) _resp._transcend_step, _resp._is_lucky };
                _on_avatar_levelup_rep__callback(parameters);

                _on_avatar_levelup_rep__callback = null;
            }
        }

        //########################
        //avatar_mix
        //########################
        public void send_avatar_mix_req(List<string> _avatar_id_sacrifice_list, on_req__callback p_callback)
        {
            // Each material is checked in turn, and the first that is the delegate avatar or
            // belongs to a party stops the request. Only an error log is written and p_callback is
            // not called.
            foreach (string _avatar_id in _avatar_id_sacrifice_list)
            {
                if (_avatar_id == this._user_info._st_player._delegate_avatar_id)
                {
                    UnityEngine.Debug.LogError("대표 아바타는 합성할 수 없습니다.");
                    return;
                }

                if (true == this._user_info.is_in_party(_avatar_id))
                {
                    UnityEngine.Debug.LogError("팀에 속해있는 아바타는 합성할 수 없습니다 !!");
                    return;
                }
            }

            packet_avatar_mix.request _req = new packet_avatar_mix.request();
            _req._avatar_id_sacrifice_list = _avatar_id_sacrifice_list;

            packet_avatar_mix packet = new packet_avatar_mix();
            packet._request = _req;
            register_on_rep_callback_with_packet(packet, out _on_avatar_mix_rep__callback, p_callback);
            request(packet);
        }
        void on_avatar_mix_rep(packet_avatar_mix.response _resp)
        {
            if (null == _resp)
            {
                // A null reply returns without calling the callback, which stays stored.
                return;
            }

            // 재료로 사용된 아바타 정보 제거
            obj_control self_control = mgr_obj.singleton.get_self_control();
            // Exactly the first two entries of the reply's material list are deleted. The list
            // must hold at least two ids or indexing throws ArgumentOutOfRangeException, and
            // entries beyond two are not deleted here.
            self_control.delete_avatar_container_not_belong_to_any_team_with_db_id(_resp._avatar_id_sacrifice_list[0]);
            self_control.delete_avatar_container_not_belong_to_any_team_with_db_id(_resp._avatar_id_sacrifice_list[1]);

            // 합성된 아바타 컨테이너 생성
            _user_info.sync_st_content_create_list(_resp._st_content_create_list);
            obj_control.create_avatar_container_with_st_content_create(_resp._st_content_create_list[0]);

            if(null != _on_avatar_mix_rep__callback)
            {
                // The callback receives { true } only after the materials are removed and the new
                // avatar container exists.
                object[] parameters = new object[] { true };
                _on_avatar_mix_rep__callback(parameters);
                _on_avatar_mix_rep__callback = null;
            }
        }

        //########################
        //AVATAR_TRANSCEND
        //########################
        public void send_avatar_transcend_req(string _avatar_id_target, ulong _coin_balance, on_req__callback p_callback)
        {
            // The target avatar's container must be present locally. Otherwise a local failure
            // message is shown, no packet is sent and the callback is not called.
            obj_container container = mgr_obj.singleton.find_obj_container_with_db_id(_avatar_id_target);
            if (null == container)
            {
                this.show_ui_local_system_fail_msg(get_coding_string.common.msg_no_target_avatar_info());
                return;
            }

            container.get_avatar_transcend_step();

            // The container must have its avatar base info, otherwise the request is refused the
            // same way.
            info_avatar info_avatar = container.get_info_avatar();
            if (null == info_avatar)
            {
                this.show_ui_local_system_fail_msg(get_coding_string.common.msg_no_base_info_for_target_avatar());
                return;
            }

            packet_avatar_transcend.request _req = new packet_avatar_transcend.request();
            _req._avatar_id_target = _avatar_id_target;
            // The coin balance passed by the caller is sent unchanged.
            _req._coin_balance = _coin_balance;

            packet_avatar_transcend packet = new packet_avatar_transcend();
            packet._request = _req;
            register_on_rep_callback_with_packet(packet, out _on_avatar_transcend__callback, p_callback);
            request(packet);
        }

        void on_avatar_transcend_rep(packet_avatar_transcend.response _resp)
        {
            // A null reply returns without calling the callback, which stays stored.
            if (null == _resp)
            {
                return;
            }

            obj_container container = mgr_obj.singleton.find_obj_container_with_db_id(_resp._avatar_id_target);
            // The container takes the transcend step from the reply and its current soul is reset
            // to 0.
            container.set_avatar_transcend_step(_resp._target_transcend_step);
            container.set_current_soul(0);
            if (null != _resp._st_player_update)
            {
                // The player update is applied only when present, which covers any currency the
                // server reports after the transcend.
                _user_info._st_player.set_st_player_update(_resp._st_player_update, _user_info._game_coin_mng, m_event_scheduler);
            }



            if (null != _on_avatar_transcend__callback)
            {
                // The callback receives { true } after the container and player state are updated.
                // When reached from request_avatar_transcend, this callback is
                // on_avatar_transcend_req.
                object[] parameters = new object[] {true};
                _on_avatar_transcend__callback(parameters);
                _on_avatar_transcend__callback = null;
            }
        }

        /// <summary>
        /// Serves as the completion check handed to mgr_gui. It reports true once
        /// on_avatar_transcend_req has run.
        /// </summary>
        public bool send_and_wait_server_response__avatar_transcend__check_get_server_response()
        {
            return this._get_response__on_avatar_transcend;
        }

        public void send_and_wait_server_response__avatar_transcend__send_packet(object[] p_parameters)
        {
            string p_avatar_id_target = (string)p_parameters[0];
            // The coin balance is unboxed as ulong, which matches the ulong boxed by
            // request_avatar_transcend. Any other boxed numeric type would throw.
            ulong p_coin_balance = (ulong)p_parameters[1];

            // If send_avatar_transcend_req refuses locally, nothing is sent and nothing here
            // raises the wait flag.
            singleton.send_avatar_transcend_req(p_avatar_id_target, p_coin_balance, on_avatar_transcend_req);
        }

        public void on_avatar_transcend_req(object[] p_parameters)
        {
            // The flag is set before the popup closes and before the UI callback runs. The
            // parameters forwarded are the { true } array from on_avatar_transcend_rep.
            _get_response__on_avatar_transcend = true;
            if (mgr_gui.singleton.get_server_response_wait_popup_created())
            {
                mgr_gui.singleton.request_finish_server_response_wait_popup();
            }

            if (null != _on_avatar_transcend__callback_ui)
            {
                _on_avatar_transcend__callback_ui(p_parameters);
                _on_avatar_transcend__callback_ui = null;
            }
        }

        public void request_avatar_transcend(string _avatar_id_target, ulong _coin_balance, on_req__callback p_callback)
        {
            // Stored before the wait call. A second call made before the reply arrives replaces
            // the earlier UI callback.
            _on_avatar_transcend__callback_ui = p_callback;

            object[] parameters = new object[]
            {
                _avatar_id_target,
                _coin_balance,
            };

            web.on_req__callback req_callback = on_avatar_transcend_req;
            mgr_gui.singleton.send_and_wait_server_response(out _get_response__on_avatar_transcend,
                                                            this.send_and_wait_server_response__avatar_transcend__send_packet,
                                                            parameters,
                                                            this.send_and_wait_server_response__avatar_transcend__check_get_server_response,
                                                            req_callback);
        }

        //########################
        //clear_cooltime
        //########################
        public void send_clear_cooltime_req(e_clear_cooltime_type _e_clear_cooltime_type, on_req__callback p_callback)
        {
            packet_clear_cooltime.request _req = new packet_clear_cooltime.request();
            // Only the cooltime type is sent. Clearing the matching next play time waits for a
            // reply without an error.
            _req._e_clear_cooltime_type = _e_clear_cooltime_type;

            packet_clear_cooltime packet = new packet_clear_cooltime();
            packet._request = _req;
            register_on_rep_callback_with_packet(packet, out _on_clear_cooltime_rep__callback, p_callback);
            request(packet);
        }
        /// <summary>
        /// A non-empty error ends handling after calling the callback with false and clearing it, so
        /// the wait flag set by on_clear_cooltime_req is still raised in that case.
        /// </summary>
        void on_clear_cooltime_rep(packet_clear_cooltime.response _resp)
        {
            if( null == _resp )
            {
                // A null reply is logged and handling ends without calling the callback, so the
                // wait flag set by on_clear_cooltime_req stays unraised.
                Debug.LogError("_resp is null !!");
                return;
            }

            if(_resp._error != string.Empty)
            {
                if (null != _on_clear_cooltime_rep__callback)
                {
                    object[] error_parameters = new object[] {false};
                    _on_clear_cooltime_rep__callback(error_parameters);
                    _on_clear_cooltime_rep__callback = null;
                }
                return;
            }

            // PVP clears the PVP2 next play time and TPVP clears the TPVP one. Any other type
            // passes the switch without changing either.
            switch (_resp._e_clear_cooltime_type)
            {
                case e_clear_cooltime_type.PVP:
                    {
                        _user_info._st_pvp2_info._next_play_tm = null;
                    }
                    break;
                case e_clear_cooltime_type.TPVP:
                    {
                        _user_info._st_tpvp_info._next_play_tm = null;
                    }
                    break;
            }

            // The player update is applied only when both the local player and the reply's update
            // exist.
            if ((null != _user_info._st_player) && (null != _resp._st_player_update))
            {
                _user_info._st_player.set_st_player_update(_resp._st_player_update, _user_info._game_coin_mng, m_event_scheduler);
            }

            if (null != _on_clear_cooltime_rep__callback)
            {
                // Success calls the callback with { true }, after the cooltime and player state
                // are updated.
                object[] parameters = new object[] {true};
                _on_clear_cooltime_rep__callback(parameters);
                _on_clear_cooltime_rep__callback = null;
            }
        }
        /// <summary>
        /// Serves as the completion check handed to mgr_gui. It reports true once
        /// on_clear_cooltime_req has run.
        /// </summary>
        public bool send_and_wait_server_response__clear_cooltime__check_get_server_response()
        {
            return this._get_response__on_clear_cooltime_rep;
        }

        public void send_and_wait_server_response__clear_cooltime__send_packet(object[] p_parameters)
        {
            // The enum is unboxed from the single-slot array built by request_clear_cooltime.
            e_clear_cooltime_type p_clear_cooltime_type = (e_clear_cooltime_type)p_parameters[0];

            singleton.send_clear_cooltime_req(p_clear_cooltime_type, on_clear_cooltime_req);
        }

        public void on_clear_cooltime_req(object[] p_parameters)
        {
            // Raised by both success and error replies, since on_clear_cooltime_rep calls its
            // callback in both cases. The array forwarded is { true } or { false }.
            this._get_response__on_clear_cooltime_rep = true;
            if (mgr_gui.singleton.get_server_response_wait_popup_created())
            {
                mgr_gui.singleton.request_finish_server_response_wait_popup();
            }

            if (null != _on_clear_cooltime_rep__callback_ui)
            {
                _on_clear_cooltime_rep__callback_ui(p_parameters);
                _on_clear_cooltime_rep__callback_ui = null;
            }
        }

        public void request_clear_cooltime(e_clear_cooltime_type p_type, on_req__callback p_callback)
        {
            // Stored before the wait call. A second call made before the reply arrives replaces
            // the earlier UI callback.
            this._on_clear_cooltime_rep__callback_ui = p_callback;

            object[] parameters = new object[]
            {
                p_type,
            };

            web.on_req__callback req_callback = on_clear_cooltime_req;
            mgr_gui.singleton.send_and_wait_server_response(out this._get_response__on_clear_cooltime_rep,
                                                            this.send_and_wait_server_response__clear_cooltime__send_packet,
                                                            parameters,
                                                            this.send_and_wait_server_response__clear_cooltime__check_get_server_response,
                                                            req_callback);
        }

        #region _List_(_consume_game_coin)
        //########################
        //consume_game_coin
        //########################
        public void send_consume_game_coin_req( uint _quest_info_id, on_req__callback p_callback)
        {
            // A missing quest entry is only reported. The request is still sent with the given id.
            info_quest info_quest = table_quest.singleton.find_quest((int)_quest_info_id);
            if(null == info_quest)
            {
                log_reporter.ReportError(string.Format("can't find info_quest. id:{0}.", _quest_info_id));
            }

            Debug.Log(_user_info._aid);
            packet_consume_game_coin.request _req = new packet_consume_game_coin.request();
            _req._quest_info_id = _quest_info_id;


            packet_consume_game_coin p = new packet_consume_game_coin();
            p._request = _req;


            // This request and the hidden dungeon variant share
            // _on_consume_game_coin_rep__callback. Their replies are handled by the same
            // on_consume_game_coin_rep.
            register_on_rep_callback_with_packet(p, out _on_consume_game_coin_rep__callback, p_callback);
            request(p);
        }

        public void send_hidden_dungeon_consume_game_coin_req(string _hidden_dungeon_id, string _hidden_dungeon_uuid, on_req__callback p_callback)
        {
            Debug.Log(_user_info._aid);
            packet_consume_game_coin.request _req = new packet_consume_game_coin.request();
            // Only the hidden dungeon id and uuid are set, so _quest_info_id keeps the request
            // type's default value.
            _req._hidden_dungeon_id = _hidden_dungeon_id;
            _req._hidden_dungeon_uuid = _hidden_dungeon_uuid;


            packet_consume_game_coin p = new packet_consume_game_coin();
            p._request = _req;


            register_on_rep_callback_with_packet(p, out _on_consume_game_coin_rep__callback, p_callback);
            request(p);
        }

        public void on_consume_game_coin_rep(packet_consume_game_coin.response _resp)
        {
            Debug.Log("on_update_game_result_rep");
            // Stays false unless the reply says the content can be entered. The false value
            // reaches the callback after the stamina message.
            bool result = false;

            //스테미나가 부족 합니다.
            if (false == _resp._b_enterable)
            {
                show_ui_local_system_fail_msg(get_coding_string.common.msg_cannot_start_quest_due_to_lack_of_stamina());
            }
            else
            {
                Debug.Log(string.Format(_resp._type + "update_count : {0} ", _resp._update_count) );

                //에너지 사용 받은 정보를 매니저에 전송 합니다.
                if ("HONOR" == _resp._type)
                {
                    _user_info._honor = _resp._update_count;
                }
                else
                {
                    game_coin gc = _user_info._game_coin_mng.get_game_coin(_resp._type);
                    if (null != gc)
                    {
                        // The coin's count and next charge time are reset together through the
                        // event scheduler, with values taken from the reply.
                        gc.reset_schedule(_resp._update_count, _resp._next_charge_time, m_event_scheduler);
                    }
                }

                // Reset only on the enterable path, before the callback runs.
                mgr_quest.singleton._prev_data_for_result._start_time = DateTime.MinValue;
                result = true;
            }

            if (null != _on_consume_game_coin_rep__callback)
            {
                // The callback gets { result, quest id from the reply }. For the hidden dungeon
                // request the quest id is whatever the reply carries.
                object[] parameters = new object[] { result , _resp._quest_info_id};
                _on_consume_game_coin_rep__callback(parameters);
                _on_consume_game_coin_rep__callback = null;

            }
        }
        #endregion

        #region _List_(_dev_cmd)
        //########################
        //dev_cmd
        //########################
        public void send_dev_cmd_req(string _cmd, string _values)
        {
            // No callback is registered for dev commands. All handling happens in on_dev_cmd_rep,
            // keyed on the command string echoed by the server.
            packet_dev_cmd.request _req = new packet_dev_cmd.request();
            _req._cmd = _cmd;
            _req._values = _values;

            packet_dev_cmd packet = new packet_dev_cmd();
            packet._request = _req;
            request(packet);
        }

        public void on_dev_cmd_rep(packet_dev_cmd.response _resp)
        {
            Debug.Log("on_dev_cmd_rep : " + _resp._cmd + " : " + _resp._values);
            // The command name picks which reply field is read. Command names not listed here are
            // only logged.
            switch (_resp._cmd)
            {
                case ("SET_PLAYER_LEVEL"):
                case ("SET_PLAYER_EXP"):
                {
                        if (_resp._st_reward != null)
                        {
                            // Both the level and the exp command resync the player reward data,
                            // and only when the reply carries it.
                            _user_info.sync_st_reward(_resp._st_reward, m_event_scheduler);
                        }
                    }
                    break;
                case ("CREATE_AVATAR"):
                case ("CREATE_ITEM"):
                    {
                        if (_resp._st_content_create != null)
                        {
                            // The created content is synced into _user_info first, then turned
                            // into a local avatar container or inventory item depending on its
                            // content type.
                            _user_info.sync_st_content_create(_resp._st_content_create);

                            obj_control self_control = mgr_obj.singleton.get_self_control();

                            switch (_resp._st_content_create._e_content_type)
                            {
                                case e_content_type.e_avatar:
                                    {

                                        obj_control.create_avatar_container_with_st_content_create(_resp._st_content_create);

                                    }
                                    break;
                                case e_content_type.e_item:
                                    {
                                        info_item info_item = table_item.singleton.find_item((int)_resp._st_content_create._code);
                                        storage_item storage_item = new storage_item();
                                        // The inventory item gets a local id from the item id
                                        // generator, the server's database id and the table id
                                        // from _code. It is then added to the current user's
                                        // inventory.
                                        storage_item._id = mgr_inven.singleton._gen_id_item.get_id();
                                        storage_item._db_id = _resp._st_content_create._id;
                                        storage_item.set_item_table_id((int)_resp._st_content_create._code);
                                        char_item char_item = mgr_inven.singleton.create_and_add_item_from_storage_item(obj_control.get_user_aid(), storage_item);
                                    }
                                    break;
                            }
                        }
                    }
                    break;
                case ("CREATE_AVATARS"):
                case ("CREATE_ITEMS"):
                    {
                        if (null != _resp._st_content_create_list)
                        {
                            // Each list entry is handled like the single-create case: synced into
                            // _user_info, then made into an avatar container or an inventory item
                            // by type.
                            foreach (var item in _resp._st_content_create_list)
                            {
                                _user_info.sync_st_content_create(item);

                                obj_control self_control = mgr_obj.singleton.get_self_control();

                                switch (item._e_content_type)
                                {
                                    case e_content_type.e_avatar:
                                        {
                                            obj_control.create_avatar_container_with_st_content_create(item);
                                        }
                                        break;
                                    case e_content_type.e_item:
                                        {
                                            info_item info_item = table_item.singleton.find_item((int)item._code);
                                            storage_item storage_item = new storage_item();
                                            storage_item._id = mgr_inven.singleton._gen_id_item.get_id();
                                            storage_item._db_id = item._id;
                                            storage_item.set_item_table_id((int)item._code);
                                            char_item char_item = mgr_inven.singleton.create_and_add_item_from_storage_item(obj_control.get_user_aid(), storage_item);
                                        }
                                        break;
                                }
                            }
                        }
                    }
                    break;
                case ("UPDATE_PLAYER"):
                    {
                        Debug.Log(_resp._st_player_update.json_stringfy());

                        // The player update is applied without a null check, unlike the
                        // UPDATE_VIP_LV case.
                        _user_info._st_player.set_st_player_update(_resp._st_player_update, _user_info._game_coin_mng, m_event_scheduler);
                    }
                    break;
                case ("SCENARIO_QUEST_OPEN"):
                    {
                        // _values is parsed as a JSON object. A null or empty dictionary leaves
                        // through break, which exits the switch.
                        var serializeded_data = MiniJSON.Json.Deserialize_custom(_resp._values);
                        var dic_data = (System.Collections.Generic.Dictionary<string, object>)serializeded_data;

                        if ((dic_data == null) || (0 >= dic_data.Count))
                        {
                            break;
                        }

                        // The quest index is stored only when the quest table has that entry, so
                        // an unknown index keeps the current epic quest.
                        uint quest_idx = json_dic_parse.parse_uint("quest_idx", dic_data);

                        // quest_idx 가 있는 지 확인합니다.
                        if(null != table_quest.singleton.find_quest((int)quest_idx))
                        {
                            _user_info._epic_quest_idx = quest_idx;
                        }
                    }
                    break;
                case ("UPDATE_MODE_COIN"):
                    {
                        // The mode coin state is read straight from the reply's dictionary.
                        _user_info._st_player._st_mode_coin.read(_resp._dic);
                    }
                    break;
                case ("UPDATE_CONSUME_ITEM"):
                    {
                        _user_info.update_st_consume_item_list(_resp._update_st_consume_item_list);
                    }
                    break;
                // vip 구간별 상품 구매 횟수 리셋
                case ("VIP_INFO_CLEAR"):
                    {
                        // Count and latest time are both zeroed in each of the four VIP event
                        // records: exchange, charge, sp charge and crusader.
                        _user_info._st_player._st_vip._exchange_st_event_record._cnt = 0;
                        _user_info._st_player._st_vip._exchange_st_event_record._latest_unxs = 0;
                        _user_info._st_player._st_vip._charge_st_event_record._cnt = 0;
                        _user_info._st_player._st_vip._charge_st_event_record._latest_unxs = 0;
                        _user_info._st_player._st_vip._sp_charge_st_event_record._cnt = 0;
                        _user_info._st_player._st_vip._sp_charge_st_event_record._latest_unxs = 0;
                        _user_info._st_player._st_vip._crusader_st_event_record._cnt = 0;
                        _user_info._st_player._st_vip._crusader_st_event_record._latest_unxs = 0;
                    }
                break;
                case ("ATTENDANCE_SET_COUNT"):
                case ("ATTENDANCE_SET_LAST"):
                case ("ATTENDANCE_CLEAR"):
                    {
                        // 서버에서 player 데이터에 출석일수가 변경됨. 보정.
                        _user_info._st_player.set_st_player_update(_resp._st_player_update, _user_info._game_coin_mng, m_event_scheduler);
                    }
                    break;
                case ("UPDATE_SP"):
                    {
                        var serializeded_data = MiniJSON.Json.Deserialize_custom(_resp._values);
                        var dic_data = (System.Collections.Generic.Dictionary<string, object>)serializeded_data;
                        if ((dic_data == null) || (0 >= dic_data.Count))
                        {
                            break;
                        }

                        // The player update is built from the JSON in _values rather than from a
                        // reply field, then applied like a normal update.
                        st_player_update st_update = new st_player_update();
                        st_update.read(dic_data);

                        _user_info._st_player.set_st_player_update(st_update, _user_info._game_coin_mng, m_event_scheduler);
                    }
                    break;
                // 코인 생성/초기화
                case ("UPDATE_GAME_COIN"):
                    {
                        // The coin entry is read under the "ugc" key. Its count string goes
                        // through UInt32.Parse, which throws FormatException on non-numeric text.
                        st_game_coin st_gc = json_dic_parse.parse_st_game_coin("ugc", _resp._dic);
                        if (null != st_gc)
                        {
                            game_coin gc = _user_info._game_coin_mng.get_game_coin(st_gc._type);
                            if (null != gc)
                            {
                                gc.reset_schedule(UInt32.Parse(st_gc._count), st_gc._next_charge_time, m_event_scheduler);
                            }
                        }

                    }
                    break;
                case ("GUILD_WORHIP_CLEAR"):
                    {
                        // 길드 무료 이용권 사용횟수 초기화
                        if( null != _resp._dic)
                        {
                            // The guild worship state is read only when the reply dictionary
                            // exists.
                            _user_info._st_player._st_guild_worship.read(_resp._dic);
                        } 
                    }
                break;    
                case ("UPDATE_VIP_LV"):
                {
                        if(null != _resp._st_player_update)
                            _user_info._st_player.set_st_player_update(_resp._st_player_update, _user_info._game_coin_mng, m_event_scheduler);
                }
                break;
                case ("GUILD_MERCERNARY_BACK_REGISTER_TIME"):
                    {
                        // The list is rebuilt with exactly maxCount entries under keys "0" to
                        // maxCount-1, and a missing key yields a default st_guild_avatar. With
                        // maxCount 3 and keys "0" and "2" present, the list holds 3 entries and
                        // index 1 is default.
                        var guild = json_dic_parse.parse_dic("guild", _resp._dic);
                        if (null != guild)
                        {
                            var guild_avatar_list = new List<st_guild_avatar>();
                            int maxCount = (int)table_common.singleton.get_constant(ZENVOVIA.e_constant.CONSTANT_GUILD_HIRED_DEFAULT_MAX_MEMBER);
                            for (int i = 0; i < maxCount; i++)
                            {
                                var stGuildAvatar = new st_guild_avatar();

                                var regdic = json_dic_parse.parse_dic(i.ToString(), guild);
                                if(null != regdic)
                                {
                                    stGuildAvatar.read(regdic);
                                }

                                guild_avatar_list.Add(stGuildAvatar);
                            }

                            // The whole mercenary list in _user_info is replaced. It is left
                            // untouched when the "guild" dictionary is absent.
                            singleton._user_info._st_guild_avatar_list = guild_avatar_list;
                        }
                    }
                    break;
            }
        }
        #endregion
    }
}
