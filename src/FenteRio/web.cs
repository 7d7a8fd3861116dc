using System.Collections.Generic;
using UnityEngine;
using WebSocketSharp;
using System.Collections;
using qualalio;
namespace FenteRio
{
    public partial class web: MonoBehaviour
    {
        /// <summary>
        /// Handles one reply per call. An error short-circuits everything, and a dev_cmd reply may
        /// be swapped for the packet it wraps. The switch then compares _pid by exact,
        /// case-sensitive string equality and runs at most one case. The packet must be non-null,
        /// since get_error is called on it before any other check. The mission-progress check at
        /// the end runs whenever control reaches the switch, including for ids that match no case.
        /// </summary>
        public void route(packet _packet)
        {
            // Errors are checked before anything else, so an error reply never reaches its typed
            // handler and never triggers the achievement notice at the end of this method.
            st_error _st_error = _packet.get_error();
            if (_st_error != null)
            {
                // The error handler receives both the packet and the extracted error, so the pid
                // of the failed request stays available to it alongside the error details.
                on_packet_error(_packet, _st_error);
                return;
            }

            // dev_cmd
            if (_packet._pid == "/on_dev_cmd")
            {
                // Unity's Debug.Assert only logs a failed assertion; execution continues past it
                // either way.
                Debug.Assert(_packet != null);

                // A packet with this pid has to be a packet_dev_cmd, because otherwise the as-cast
                // yields null and reading _response throws a NullReferenceException. The response
                // carries the pid the command targets and that reply's raw text, which the next
                // step consumes.
                packet_dev_cmd.response _pd = (_packet as packet_dev_cmd)._response;

                // The converter, whose prototypes Awake prepares once, tries to build a packet for
                // the target pid from the raw reply text. A null result means it produced no
                // packet for that pid and text pair.
                packet tmp = m_dev_cmd_packet_converter.convert(_pd._route_pid, _pd._resp_text);

                // When nothing could be built, the dev command's own reply goes to on_dev_cmd_rep
                // and routing stops here, so neither the switch nor the achievement check runs for
                // it.
                if (tmp == null)
                {
                    on_dev_cmd_rep(_pd);
                    return;
                }

                // From here on the converted packet replaces the original. The switch dispatches
                // on its _pid and the final mission-progress check reads its
                // _st_mission_prog_info. For example, a dev command whose reply targets
                // "/on_mail_select" is handled exactly like a regular mail-select reply, provided
                // the converted packet carries that pid.
                _packet = tmp;

                // Logged only after a successful conversion, naming the pid the reply is being
                // forwarded to.
                Debug.Log("on_dev_cmd - route to \"" + _pd._route_pid + "\"");
            }

            // 라우팅.
            switch (_packet._pid)
            {
                // Each case below follows one pattern: cast the packet with as to the class for
                // its pid, take its _response and pass it to the matching on_..._rep handler. The
                // pid and the packet's runtime type must agree; if they don't, the cast gives null
                // and reading _response throws. The braces give every case its own scope, which
                // lets each one declare its own _pd or _pc local.
                case "/on_login":
                    {
                        // Nothing in this case touches _user_info or any other field; whatever the
                        // login reply changes is left entirely to on_login_rep.
                        packet_login.response _pd = (_packet as packet_login)._response;
                        on_login_rep(_pd);
                    }
                    break;
                case "/on_logout":
                    {
                        packet_logout.response _pd = (_packet as packet_logout)._response;
                        on_logout_rep(_pd);
                    }
                    break;
                case "/on_update_game_result":
                    {
                        packet_update_game_result.response _pd = (_packet as packet_update_game_result)._response;
                        on_update_game_result_rep(_pd);
                    }
                    break;
                // Coin consumption and the time-based charge arrive under separate pids and
                // classes, and each reaches only its own handler.
                case "/on_consume_game_coin":
                    {
                        packet_consume_game_coin.response _pd = (_packet as packet_consume_game_coin)._response;
                        on_consume_game_coin_rep(_pd);
                    }
                    break;
                case "/on_time_charge_game_coin":
                    {
                        packet_time_charge_game_coin.response _pd = (_packet as packet_time_charge_game_coin)._response;
                        on_time_charge_game_coin_rep(_pd);
                    }
                    break;
                case "/on_select_user_info_by_account_id":
                    {
                        packet_select_user_info_by_account_id.response _pd = (_packet as packet_select_user_info_by_account_id)._response;
                        on_select_user_info_by_account_id_rep(_pd);
                    }
                    break;
                case "/on_select_user_update_info":
                    {
                        packet_select_user_update_info.response _pd = (_packet as packet_select_user_update_info)._response;
                        on_select_user_update_info_rep(_pd);
                    }
                    break;
                case "/on_buddy_invite":
                    {
                        packet_buddy_invite.response _pd = (_packet as packet_buddy_invite)._response;
                        on_buddy_invite_rep(_pd);
                    }
                    break;
                case "/on_buddy_accept":
                    {
                        packet_buddy_accept.response _pd = (_packet as packet_buddy_accept)._response;
                        on_buddy_accept_rep(_pd);
                    }
                    break;
                case "/on_buddy_delete":
                    {
                        packet_buddy_delete.response _pd = (_packet as packet_buddy_delete)._response;
                        on_buddy_delete_rep(_pd);
                    }
                    break;
                case "/on_buddy_reject":
                    {
                        packet_buddy_reject.response _pd = (_packet as packet_buddy_reject)._response;
                        on_buddy_reject_rep(_pd);
                    }
                    break;
                case "/on_mail_select":
                    {
                        packet_mail_select.response _pd = (_packet as packet_mail_select)._response;
                        on_mail_select_rep(_pd);
                    }
                    break;
                case "/on_mail_recv_attached":
                    {
                        packet_mail_recv_attached.response _pd = (_packet as packet_mail_recv_attached)._response;
                        // The pid ends in "attached" while the handler is named
                        // on_mail_recv_attach_rep, so a search by one name won't find the other;
                        // the case label must keep the exact pid string.
                        on_mail_recv_attach_rep(_pd);
                    }
                    break;
                case "/on_gift_battery":
                    {
                        packet_gift_battery.response _pd = (_packet as packet_gift_battery)._response;
                        on_gift_battery_rep(_pd);
                    }
                    break;
                case "/on_invite_kakao":
                    {
                        packet_invite_kakao.response _pd = (_packet as packet_invite_kakao)._response;
                        on_invite_kakao_rep(_pd);
                    }
                    break;
                case "/on_buddy_upsert_sns":
                    {
                        packet_buddy_upsert_sns.response _pd = (_packet as packet_buddy_upsert_sns)._response;
                        on_buddy_upsert_sns_rep(_pd);
                    }
                    break;
                // Three buddy-select replies use separate pids and classes. The plain select and
                // the recommended list pass their _response, while the refresh case below passes
                // its whole packet.
                case "/on_buddy_select":
                    {
                        packet_buddy_select.response _pd = (_packet as packet_buddy_select)._response;
                        on_buddy_select_rep(_pd);
                    }
                    break;
                case "/on_buddy_select_refresh":
                    {
                        // Unlike its neighbours, this case hands over the packet object itself
                        // instead of _response, so its handler takes a
                        // packet_buddy_select_refresh. If this pid arrives on another packet type,
                        // nothing throws here; the handler simply receives null.
                        packet_buddy_select_refresh _pd = (_packet as packet_buddy_select_refresh);
                        on_buddy_select_refresh_rep(_pd);
                    }
                    break;
                case "/on_buddy_select_recommended":
                    {
                        packet_buddy_select_recommended.response _pd = (_packet as packet_buddy_select_recommended)._response;
                        on_buddy_select_recommended_rep(_pd);
                    }
                    break;
                case "/on_party_avatar_deploy":
                    {
                        packet_party_avatar_deploy.response _pd = (_packet as packet_party_avatar_deploy)._response;
                        on_party_avatar_deploy_rep(_pd);
                    }
                    break;
                case "/on_party_avatar_move":
                    {
                        packet_party_avatar_move.response _pd = (_packet as packet_party_avatar_move)._response;
                        on_party_avatar_move_rep(_pd);
                    }
                    break;
                case "/on_party_avatar_removal":
                    {
                        packet_party_avatar_removal.response _pd = (_packet as packet_party_avatar_removal)._response;
                        on_party_avatar_removal_rep(_pd);
                    }
                    break;
                case "/on_party_team_change":
                    {
                        packet_party_team_change.response _pd = (_packet as packet_party_team_change)._response;
                        on_party_team_change_rep(_pd);
                    }
                    break;
                case "/on_delegate_avatar_change":
                    {
                        packet_delegate_avatar_change.response _pd = (_packet as packet_delegate_avatar_change)._response;
                        on_delegate_avatar_change_rep(_pd);
                    }
                    break;
                case "/on_party_avatar_recommend_deploy":
                    {
                        packet_party_avatar_recommend_deploy.response _pd = (_packet as packet_party_avatar_recommend_deploy)._response;
                        on_party_avatar_recommend_deploy_rep(_pd);
                    }
                    break;
                case "/on_mode_party_deploy":
                    {
                        packet_mode_party_deploy.response _pd = (_packet as packet_mode_party_deploy)._response;
                        on_mode_party_deploy_rep(_pd);
                    }
                    break;
                // Quest start and quest end are separate pids. Each reaches only its own handler,
                // and no case here links one to the other.
                case "/on_quest_end":
                    {
                        packet_quest_end.response _pd = (_packet as packet_quest_end)._response;
                        on_quest_end_rep(_pd);
                    }
                    break;
                case "/on_quest_reward_select":
                    {
                        packet_quest_reward_select.response _pd = (_packet as packet_quest_reward_select)._response;
                        on_quest_reward_select_rep(_pd);
                    }
                    break;
                case "/on_item_equip":
                    {
                        packet_item_equip.response _pd = (_packet as packet_item_equip)._response;
                        on_item_equip_rep(_pd);
                    }
                    break;
                // The three sell replies (avatar, item, consumable item) each have their own class
                // and handler. None of them adjusts _user_info in this method, unlike the gacha
                // case.
                case "/on_avatar_sell":
                    {
                        packet_avatar_sell.response _pd = (_packet as packet_avatar_sell)._response;
                        on_avatar_sell_rep(_pd);
                    }
                    break;
                case "/on_item_sell":
                    {
                        packet_item_sell.response _pd = (_packet as packet_item_sell)._response;
                        on_item_sell_rep(_pd);
                    }
                    break;
                case "/on_consume_item_sell":
                    {
                        packet_consume_item_sell.response _pd = (_packet as packet_consume_item_sell)._response;
                        on_consume_item_sell_rep(_pd);
                    }
                    break;
                case "/on_select_random_helper":
                    {
                        packet_select_random_helper.response _pd = (_packet as packet_select_random_helper)._response;
                        on_select_random_helper_rep(_pd);
                    }
                    break;
                case "/on_gacha_play":
                    {
                        // Gacha is the only case that reshapes its reply here. On success the
                        // dropped items become a list of st_content_create records and the stored
                        // balance is updated; on any other result the handler receives null
                        // instead of a list.
                        packet_gacha_play.response _pd = (_packet as packet_gacha_play)._response;
                        // Stays null unless the play succeeded, so on_gacha_play_rep has to accept
                        // null as the failure signal.
                        List<st_content_create> _list = null;
                        if (packet_gacha_play.e_result.e_succeed == _pd._e_result)
                        {
                            _list = new List<st_content_create>();
                            // One record per drop, in the order the response lists them. An empty
                            // drop list on success gives an empty, non-null list, which the
                            // handler can tell apart from the null failure case.
                            foreach (packet_gacha_play.drop_item _drop in _pd._st_drop_list)
                            {
                                st_content_create _st_content_create = new st_content_create();
                                // Every record in one play gets the same type, taken from the
                                // response-wide _drop_type as a string and then turned into the
                                // content enum by util. For example, three drops in one play give
                                // three records that share _type and _e_content_type and differ
                                // only in _id and _code.
                                _st_content_create._type = _pd._drop_type.ToString();
                                _st_content_create._e_content_type = util.trans_content_type_str_to_enum(_st_content_create._type);
                                _st_content_create._id = _drop._id;
                                _st_content_create._code = (uint)_drop._code;
                                // The count is always 1. Two identical drops therefore show up as
                                // two records rather than one record with count 2.
                                _st_content_create._count = 1;
                                _list.Add(_st_content_create);
                            }
                            // The balance for the spent cost type is written before the handler
                            // runs, so the handler already sees the post-play balance. On failure
                            // this step is skipped and the previous balance stays in place.
                            _user_info.setbalance(_pd._e_cost_type, (uint)_pd._balance);
                        }
                        on_gacha_play_rep(_list);
                    }
                    break;
                case "/on_load_avatar_book":
                    {
                        packet_load_avatar_book.response _pd = (_packet as packet_load_avatar_book)._response;
                        on_load_avatar_book_rep(_pd);
                    }
                    break;
                case "/on_avatar_levelup":
                    {
                        packet_avatar_levelup.response _pd = (_packet as packet_avatar_levelup)._response;
                        on_avatar_levelup_rep(_pd);
                    }
                    break;
                case "/on_avatar_transcend":
                    {
                        packet_avatar_transcend.response _pd = (_packet as packet_avatar_transcend)._response;
                        on_avatar_transcend_rep(_pd);
                    }
                    break;
                case "/on_avatar_mix":
                    {
                        packet_avatar_mix.response _pd = (_packet as packet_avatar_mix)._response;
                        on_avatar_mix_rep(_pd);
                    }
                    break;
                case "/on_chat_channel_guide":
                    {
                        // This reply has no on_..._rep handler; its only effect is passing the
                        // access info to cs_connect. The connection attempt happens only when both
                        // the response and its _st_cs_access_info are present. Otherwise the case
                        // does nothing and logs nothing.
                        packet_chat_channel_guide.response _pc = (_packet as packet_chat_channel_guide)._response;
                        if (null != _pc && null != _pc._st_cs_access_info)
                            cs_connect(_pc._st_cs_access_info);
                    }
                    break;
                case "/on_shop_info_select":
                    {
                        packet_shop_info_select.response _pd = (_packet as packet_shop_info_select)._response;
                        on_shop_info_select_rep(_pd);
                    }
                    break;
                // Like the other purchase replies here (point shop buy, stamina charge, gold
                // exchange), the response is forwarded unchanged; no balance is written in this
                // method, unlike gacha.
                case "/on_shop_act":
                    {
                        packet_shop_act.response _pd = (_packet as packet_shop_act)._response;
                        on_shop_act_rep(_pd);
                    }
                    break;
                case "/on_delete_account":
                    {
                        // No response data is read for account deletion. The handler takes no
                        // argument, so the pid alone triggers it.
                        on_delete_account_rep();
                    }
                    break;
                case "/on_pvp_matching":
                    {
                        packet_pvp_matching.response _pd = (_packet as packet_pvp_matching)._response;
                        on_pvp_matching_rep(_pd);
                    }
                    break;
                case "/on_event_info_select":
                    {
                        packet_event_info_select.response _pd = (_packet as packet_event_info_select)._response;
                        on_event_info_select_rep(_pd);
                    }
                    break;
                case "/on_mission_select":
                    {
                        packet_mission_select.response _pd = (_packet as packet_mission_select)._response;
                        on_mission_select_rep(_pd);
                    }
                    break;
                case "/on_mission_get_reward":
                    {
                        packet_mission_get_reward.response _pd = (_packet as packet_mission_get_reward)._response;
                        on_mission_get_reward_rep(_pd);
                    }
                    break;
                case "/on_pvp_refresh":
                    {
                        packet_pvp_refresh.response _pd = (_packet as packet_pvp_refresh)._response;
                        on_pvp_refresh_rep(_pd);
                    }
                    break;
                // The rvr group covers matching, attack and defence deploys, and refresh, each
                // with its own packet class and handler. Attack deploys avatars while defence
                // deploys a team, per their class names.
                case "/on_rvr_matching":
                    {
                        packet_rvr_matching.response _pd = (_packet as packet_rvr_matching)._response;
                        on_rvr_matching_rep(_pd);
                    }
                    break;
                case "/on_rvr_attack_avatar_deploy":
                    {
                        packet_rvr_attack_avatar_deploy.response _pd = (_packet as packet_rvr_attack_avatar_deploy)._response;
                        on_rvr_attack_avatar_deploy_rep(_pd);
                    }
                    break;
                case "/on_rvr_defence_team_deploy":
                    {
                        packet_rvr_defence_team_deploy.response _pd = (_packet as packet_rvr_defence_team_deploy)._response;
                        on_rvr_defence_team_deploy_rep(_pd);
                    }
                    break;
                case "/on_rvr_refresh":
                    {
                        packet_rvr_refresh.response _pd = (_packet as packet_rvr_refresh)._response;
                        on_rvr_refresh_rep(_pd);
                    }
                    break;
                case "/on_hidden_dungeon_end":
                    {
                        packet_hidden_dungeon_end.response _pd = (_packet as packet_hidden_dungeon_end)._response;
                        on_hidden_dungeon_end_rep(_pd);
                    }
                    break;
                case "/on_hidden_dungeon_get_reward":
                    {
                        packet_hidden_dungeon_get_reward.response _pd = (_packet as packet_hidden_dungeon_get_reward)._response;
                        on_hidden_dungeon_get_reward_rep(_pd);
                    }
                    break;
                // These three "/on_hd_" pids map to packet_hidden_dungeon_* classes and handlers.
                // The "/on_hd_list" to "/on_hd_req_help" group further down uses packet_hd_*
                // classes instead, so the two families are distinct and not interchangeable.
                case "/on_hd_enemies_info":
                    {
                        packet_hidden_dungeon_enemies_info.response _pd = (_packet as packet_hidden_dungeon_enemies_info)._response;
                        on_hidden_dungeon_enemies_info_rep(_pd);
                    }
                    break;
                case "/on_hd_get_list":
                    {
                        // The local is named _pc here while most earlier cases use _pd; the name
                        // differs, but each case scope is separate and the pattern is the same.
                        packet_hidden_dungeon_get_list.response _pc = (_packet as packet_hidden_dungeon_get_list)._response;
                        on_hidden_dungeon_get_list_rep(_pc);
                    }
                    break;
                case "/on_hd_get_detail":
                    {
                        packet_hidden_dungeon_get_detail.response _pc = (_packet as packet_hidden_dungeon_get_detail)._response;
                        on_hidden_dungeon_get_detail_rep(_pc);
                    }
                    break;
                case "/on_buddy_visit":
                    {
                        packet_buddy_visit.response _pd = (_packet as packet_buddy_visit)._response;
                        on_buddy_visit_rep(_pd);
                    }
                    break;
                case "/on_party_leader_select":
                    {
                        packet_party_leader_select.response _pd = (_packet as packet_party_leader_select)._response;
                        on_party_leader_select_rep(_pd);
                    }
                    break;
                // Several summon variants exist as separate pids: this buddy summon, the summon
                // apply below, the crusader summon and the guild mercenary summon. Each has its
                // own class and handler.
                case "/on_buddy_summon":
                    {
                        packet_buddy_summon.response _pd = (_packet as packet_buddy_summon)._response;
                        on_buddy_summon_rep(_pd);
                    }
                    break;
                case "/on_quest_start":
                    {
                        packet_quest_start.response _pd = (_packet as packet_quest_start)._response;
                        on_quest_start_rep(_pd);
                    }
                    break;
                case "/on_buddy_summon_apply":
                    {
                        packet_buddy_summon_apply.response _pd = (_packet as packet_buddy_summon_apply)._response;
                        on_buddy_summon_apply_rep(_pd);
                    }
                    break;
                case "/on_buddy_honor_gift":
                    {
                        packet_buddy_honor_gift.response _pd = (_packet as packet_buddy_honor_gift)._response;
                        on_buddy_honor_gift_rep(_pd);
                    }
                    break;
                case "/on_point_shop_pd_list":
                    {
                        packet_point_shop_pd_list.response _pd = (_packet as packet_point_shop_pd_list)._response;
                        on_point_shop_pd_list_rep(_pd);
                    }
                    break;
                case "/on_point_shop_buy":
                    {
                        packet_point_shop_buy.response _pd = (_packet as packet_point_shop_buy)._response;
                        on_point_shop_buy_rep(_pd);
                    }
                    break;
                case "/on_lobby_refresh":
                    {
                        packet_lobby_refresh.response _pd = (_packet as packet_lobby_refresh)._response;
                        on_lobby_refresh_rep(_pd);
                    }
                    break;
                // A relogin reply has its own class and handler, separate from "/on_login"; no
                // shared state between the two is touched in this method.
                case "/on_relogin":
                    {
                        packet_relogin.response _pd = (_packet as packet_relogin)._response;
                        on_relogin_rep(_pd);
                    }
                    break;
                case "/on_pass_ticket_get_reward":
                    {
                        packet_pass_ticket_get_reward.response _pd = (_packet as packet_pass_ticket_get_reward)._response;
                        on_pass_ticket_get_reward_rep(_pd);
                    }
                    break;
                case "/on_attr_bead_use":
                    {
                        packet_attr_bead_use.response _pd = (_packet as packet_attr_bead_use)._response;
                        on_attr_bead_use_rep(_pd);
                    }
                    break;
                case "/on_party_name_change":
                    {
                        packet_party_name_change.response _pc = (_packet as packet_party_name_change)._response;
                        on_party_name_change_rep(_pc);
                    }
                    break;
                case "/on_episode_quest_open":
                    {
                        packet_episode_quest_open.response _pd = (_packet as packet_episode_quest_open)._response;
                        on_episode_quest_open_rep(_pd);
                    }
                    break;
                case "/on_stamina_charge":
                    {
                        packet_stamina_charge.response _pd = (_packet as packet_stamina_charge)._response;
                        on_stamina_charge_rep(_pd);
                    }
                    break;
                case "/on_gold_exchange":
                    {
                        packet_gold_exchange.response _pc = (_packet as packet_gold_exchange)._response;
                        on_gold_exchange_rep(_pc);
                    }
                    break;
                // The pid ends in 2 but the packet class and handler carry no suffix. The case
                // label has to stay "/on_avatar_enchant2" to match the incoming id.
                case "/on_avatar_enchant2":
                    {
                        packet_avatar_enchant.response _pc = (_packet as packet_avatar_enchant)._response;
                        on_avatar_enchant_rep(_pc);
                    }
                    break;
                // Same naming split as enchant: the pid carries the 2 suffix, while the class and
                // handler do not.
                case "/on_avatar_evolution2":
                    {
                        packet_avatar_evolution.response _pc = (_packet as packet_avatar_evolution)._response;
                        on_avatar_evolution_rep(_pc);
                    }
                    break;
                case "/on_item_mix":
                    {
                        packet_item_mix.response _pc = (_packet as packet_item_mix)._response;
                        on_item_mix_rep(_pc);
                    }
                    break;
                case "/on_avatar_sock_enchant":
                    {
                        packet_avatar_sock_enchant.response _pc = (_packet as packet_avatar_sock_enchant)._response;
                        on_avatar_sock_enchant_rep(_pc);
                    }
                    break;
                case "/on_avatar_lock":
                    {
                        packet_avatar_lock.response _pc = (_packet as packet_avatar_lock)._response;
                        on_avatar_lock_rep(_pc);
                    }
                    break;

                // pvp2 replies: each pid selects the packet_pvp2_ class with the same suffix.
                // ranking and ranking2 are separate classes with separate handlers, not aliases of
                // each other.
                case "/on_pvp2_info":
                    {
                        packet_pvp2_info.response _pd = (_packet as packet_pvp2_info)._response;
                        on_pvp2_info_rep(_pd);
                    }
                    break;
                case "/on_pvp2_search":
                    {
                        packet_pvp2_search.response _pd = (_packet as packet_pvp2_search)._response;
                        on_pvp2_search_rep(_pd);
                    }
                    break;
                case "/on_pvp2_start":
                    {
                        packet_pvp2_start.response _pd = (_packet as packet_pvp2_start)._response;
                        on_pvp2_start_rep(_pd);
                    }
                    break;
                case "/on_pvp2_end":
                    {
                        packet_pvp2_end.response _pd = (_packet as packet_pvp2_end)._response;
                        on_pvp2_end_rep(_pd);
                    }
                    break;
                case "/on_pvp2_get_reward":
                    {
                        packet_pvp2_get_reward.response _pd = (_packet as packet_pvp2_get_reward)._response;
                        on_pvp2_get_reward_rep(_pd);
                    }
                    break;
                case "/on_pvp2_ranking":
                    {
                        packet_pvp2_ranking.response _pd = (_packet as packet_pvp2_ranking)._response;
                        on_pvp2_ranking_rep(_pd);
                    }
                    break;
                case "/on_pvp2_ranking2":
                    {
                        packet_pvp2_ranking2.response _pd = (_packet as packet_pvp2_ranking2)._response;
                        on_pvp2_ranking2_rep(_pd);
                    }
                    break;
                case "/on_pvp2_history":
                    {
                        packet_pvp2_history.response _pd = (_packet as packet_pvp2_history)._response;
                        on_pvp2_history_rep(_pd);
                    }
                    break;

                // The tpvp block mirrors pvp2 with its own packet_tpvp_ classes and handlers,
                // except that it has no ranking2 entry.
                case "/on_tpvp_info":
                    {
                        packet_tpvp_info.response _pd = (_packet as packet_tpvp_info)._response;
                        on_tpvp_info_rep(_pd);
                    }
                    break;
                case "/on_tpvp_search":
                    {
                        packet_tpvp_search.response _pd = (_packet as packet_tpvp_search)._response;
                        on_tpvp_search_rep(_pd);
                    }
                    break;
                case "/on_tpvp_start":
                    {
                        packet_tpvp_start.response _pd = (_packet as packet_tpvp_start)._response;
                        on_tpvp_start_rep(_pd);
                    }
                    break;
                case "/on_tpvp_end":
                    {
                        packet_tpvp_end.response _pd = (_packet as packet_tpvp_end)._response;
                        on_tpvp_end_rep(_pd);
                    }
                    break;
                case "/on_tpvp_get_reward":
                    {
                        packet_tpvp_get_reward.response _pd = (_packet as packet_tpvp_get_reward)._response;
                        on_tpvp_get_reward_rep(_pd);
                    }
                    break;
                case "/on_tpvp_ranking":
                    {
                        packet_tpvp_ranking.response _pd = (_packet as packet_tpvp_ranking)._response;
                        on_tpvp_ranking_rep(_pd);
                    }
                    break;
                case "/on_tpvp_history":
                    {
                        packet_tpvp_history.response _pd = (_packet as packet_tpvp_history)._response;
                        on_tpvp_history_rep(_pd);
                    }
                    break;
                // Cooltime clearing, count reset, sp charge and skill level-up replies are plain
                // forwards with no extra handling before their handlers.
                case "/on_clear_cooltime":
                    {
                        packet_clear_cooltime.response _pd = (_packet as packet_clear_cooltime)._response;
                        on_clear_cooltime_rep(_pd);
                    }
                    break;
                case "/on_reset_count":
                    {
                        packet_reset_count.response _pd = (_packet as packet_reset_count)._response;
                        on_reset_count_rep(_pd);
                    }
                    break;
                case "/on_sp_charge":
                    {
                        packet_sp_charge.response _pd = (_packet as packet_sp_charge)._response;
                        on_sp_charge_rep(_pd);
                    }
                    break;
                case "/on_skill_lv_up":
                    {
                        packet_skill_lv_up.response _pd = (_packet as packet_skill_lv_up)._response;
                        on_skill_lv_up_rep(_pd);
                    }
                    break;
                // Crusader replies use _pc locals and forward their responses; the degrade case
                // further down is the exception, since it reads no response at all.
                case "/on_crusader_get_reward":
                    {
                        packet_crusader_get_reward.response _pc = (_packet as packet_crusader_get_reward)._response;
                        on_crusader_get_reward_rep(_pc);
                    }
                    break;
                case "/on_crusader_info_select":
                    {
                        packet_crusader_info_select.response _pc = (_packet as packet_crusader_info_select)._response;
                        on_crusader_info_select_rep(_pc);
                    }
                    break;
                case "/on_crusader_matching":
                    {
                        packet_crusader_matching.response _pc = (_packet as packet_crusader_matching)._response;
                        on_crusader_matching_rep(_pc);
                    }
                    break;
                case "/on_crusader_update":
                    {
                        packet_crusader_update.response _pc = (_packet as packet_crusader_update)._response;
                        on_crusader_update_rep(_pc);
                    }
                    break;

                case "/on_idp_change":
                    {
                        packet_idp_change.response _pc = (_packet as packet_idp_change)._response;
                        on_idp_change_rep(_pc);
                    }
                    break;
                case "/on_item_enchant":
                    {
                        packet_item_enchant.response _pc = (_packet as packet_item_enchant)._response;
                        on_item_enchant_rep(_pc);
                    }
                    break;
                case "/on_item_evolution":
                    {
                        packet_item_evolution.response _pc = (_packet as packet_item_evolution)._response;
                        on_item_evolution_rep(_pc);
                    }
                    break;
                // Like account deletion, this case reads no response and calls a parameterless
                // handler, so any payload on the packet is ignored here.
                case "/on_crusader_degrade":
                    {
                        on_crusader_degrade_rep();
                    }
                    break;
                case "/on_buddy_find":
                    {
                        packet_buddy_find.response _pc = (_packet as packet_buddy_find)._response;
                        on_buddy_find_rep(_pc);
                    }
                    break;
                case "/on_attend":
                    {
                        packet_attend.response _pc = (_packet as packet_attend)._response;
                        on_attend_rep(_pc);
                    }
                    break;
                case "/on_attend_info_select":
                    {
                        packet_attend_info_select.response _pc = (_packet as packet_attend_info_select)._response;
                        on_attend_info_select_rep(_pc);
                    }
                    break;
                // Every guild reply from here to the other-guild list follows the common
                // cast-and-forward pattern, with no special handling and no writes to shared
                // state.
                case "/on_guild_create":
                    {
                        packet_guild_create.response _pc = (_packet as packet_guild_create)._response;
                        on_guild_create_rep(_pc);
                    }
                    break;
                case "/on_guild_breakup":
                    {
                        packet_guild_breakup.response _pc = (_packet as packet_guild_breakup)._response;
                        on_guild_breakup_rep(_pc);
                    }
                    break;
                case "/on_guild_info":
                    {
                        packet_guild_info.response _pc = (_packet as packet_guild_info)._response;
                        on_guild_info_rep(_pc);
                    }
                    break;
                case "/on_guild_joinable_list":
                    {
                        packet_guild_joinable_list.response _pc = (_packet as packet_guild_joinable_list)._response;
                        on_guild_joinable_list_rep(_pc);
                    }
                    break;
                case "/on_guild_search":
                    {
                        packet_guild_search.response _pc = (_packet as packet_guild_search)._response;
                        on_guild_search_rep(_pc);
                    }
                    break;
                case "/on_guild_application":
                    {
                        packet_guild_application.response _pc = (_packet as packet_guild_application)._response;
                        on_guild_application_rep(_pc);
                    }
                    break;
                case "/on_guild_application_list":
                    {
                        packet_guild_application_list.response _pc = (_packet as packet_guild_application_list)._response;
                        on_guild_application_list_rep(_pc);
                    }
                    break;
                case "/on_guild_application_grant":
                    {
                        packet_guild_application_grant.response _pc = (_packet as packet_guild_application_grant)._response;
                        on_guild_application_grant_rep(_pc);
                    }
                    break;
                case "/on_guild_application_reject":
                    {
                        packet_guild_application_reject.response _pc = (_packet as packet_guild_application_reject)._response;
                        on_guild_application_reject_rep(_pc);
                    }
                    break;
                case "/on_guild_leave":
                    {
                        packet_guild_leave.response _pc = (_packet as packet_guild_leave)._response;
                        on_guild_leave_rep(_pc);
                    }
                    break;
                case "/on_guild_change_grade":
                    {
                        packet_guild_change_grade.response _pc = (_packet as packet_guild_change_grade)._response;
                        on_guild_change_grade_rep(_pc);
                    }
                    break;
                case "/on_guild_transfer_master":
                    {
                        packet_guild_transfer_master.response _pc = (_packet as packet_guild_transfer_master)._response;
                        on_guild_transfer_master_rep(_pc);
                    }
                    break;
                case "/on_guild_config_set":
                    {
                        packet_guild_config_set.response _pc = (_packet as packet_guild_config_set)._response;
                        on_guild_config_set_rep(_pc);
                    }
                    break;
                case "/on_guild_worship":
                    {
                        packet_guild_worship.response _pc = (_packet as packet_guild_worship)._response;
                        on_guild_worship_rep(_pc);
                    }
                    break;
                case "/on_guild_top_player_reward_list":
                    {
                        packet_guild_top_player_reward_list.response _pc = (_packet as packet_guild_top_player_reward_list)._response;
                        on_guild_top_player_reward_list_rep(_pc);
                    }
                    break;
                case "/on_guild_top_player_reward":
                    {
                        packet_guild_top_player_reward.response _pc = (_packet as packet_guild_top_player_reward)._response;
                        on_guild_top_player_reward_rep(_pc);
                    }
                    break;
                case "/on_guild_mercenary_register":
                    {
                        packet_guild_mercenary_register.response _pc = (_packet as packet_guild_mercenary_register)._response;
                        on_guild_mercenary_register_rep(_pc);
                    }
                    break;
                case "/on_guild_mercenary_unregister":
                    {
                        packet_guild_mercenary_unregister.response _pc = (_packet as packet_guild_mercenary_unregister)._response;
                        on_guild_mercenary_unregister_rep(_pc);
                    }
                    break;
                case "/on_guild_mercenary_list":
                    {
                        packet_guild_mercenary_list.response _pc = (_packet as packet_guild_mercenary_list)._response;
                        on_guild_mercenary_list_rep(_pc);
                    }
                    break;
                case "/on_guild_mercenary_summon":
                    {
                        packet_guild_mercenary_summon.response _pc = (_packet as packet_guild_mercenary_summon)._response;
                        on_guild_mercenary_summon_rep(_pc);
                    }
                    break;
                case "/on_guild_kickout":
                    {
                        packet_guild_kickout.response _pc = (_packet as packet_guild_kickout)._response;
                        on_guild_kickout_rep(_pc);
                    }
                    break;
                case "/on_guild_change_name":
                    {
                        packet_guild_change_name.response _pc = (_packet as packet_guild_change_name)._response;
                        on_guild_change_name_rep(_pc);
                    }
                    break;
                case "/on_guild_other_guild_list":
                    {
                        packet_guild_other_guild_list.response _pc = (_packet as packet_guild_other_guild_list)._response;
                        on_guild_other_guild_list_rep(_pc);
                    }
                    break;
                // Invasion replies cover deploy, mine reward and creation, info, matching, and
                // battle start, end and reward, each mapped one-to-one to a class and handler.
                case "/on_invasion_party_deploy":
                    {
                        packet_invasion_party_deploy.response _pc = (_packet as packet_invasion_party_deploy)._response;
                        on_invasion_party_deploy_rep(_pc);
                    }
                    break;
                case "/on_invasion_mine_get_reward":
                    {
                        packet_invasion_mine_get_reward.response _pc = (_packet as packet_invasion_mine_get_reward)._response;
                        on_invasion_mine_get_reward_rep(_pc);
                    }
                    break;
                case "/on_invasion_mine_create":
                    {
                        packet_invasion_mine_create.response _pc = (_packet as packet_invasion_mine_create)._response;
                        on_invasion_mine_create_rep(_pc);
                    }
                    break;
                case "/on_invasion_info_select":
                    {
                        packet_invasion_info_select.response _pc = (_packet as packet_invasion_info_select)._response;
                        on_invasion_info_select_rep(_pc);
                    }
                    break;
                case "/on_invasion_matching":
                    {
                        packet_invasion_matching.response _pc = (_packet as packet_invasion_matching)._response;
                        on_invasion_matching_rep(_pc);
                    }
                    break;
                case "/on_invasion_battle_start":
                    {
                        packet_invasion_battle_start.response _pc = (_packet as packet_invasion_battle_start)._response;
                        on_invasion_battle_start_rep(_pc);
                    }
                    break;
                case "/on_invasion_battle_end":
                    {
                        packet_invasion_battle_end.response _pc = (_packet as packet_invasion_battle_end)._response;
                        on_invasion_battle_end_rep(_pc);
                    }
                    break;
                case "/on_invasion_battle_get_reward":
                    {
                        packet_invasion_battle_get_reward.response _pc = (_packet as packet_invasion_battle_get_reward)._response;
                        on_invasion_battle_get_reward_rep(_pc);
                    }
                    break;
                case "/on_buddy_summon_crusader":
                    {
                        packet_buddy_summon_crusader.response _pc = (_packet as packet_buddy_summon_crusader)._response;
                        on_buddy_summon_crusader_rep(_pc);
                    }
                    break;
                case "/on_recommend_package_evaluation":
                    {
                        packet_recommend_package_evaluation.response _pc = (_packet as packet_recommend_package_evaluation)._response;
                        on_recommend_package_evaluation_rep(_pc);
                    }
                    break;
                case "/on_recommend_package_purchase":
                    {
                        packet_recommend_package_purchase.response _pc = (_packet as packet_recommend_package_purchase)._response;
                        on_recommend_package_purchase_rep(_pc);
                    }
                    break;
                // The second dungeon family: these pids share the "/on_hd_" prefix with the
                // hidden_dungeon cases above but use packet_hd_* classes and handlers.
                case "/on_hd_list":
                    {
                        packet_hd_list.response _pc = (_packet as packet_hd_list)._response;
                        on_hd_list_rep(_pc);
                    }
                    break;
                case "/on_hd_info":
                    {
                        packet_hd_info.response _pc = (_packet as packet_hd_info)._response;
                        on_hd_info_rep(_pc);
                    }
                    break;
                case "/on_hd_start":
                    {
                        packet_hd_start.response _pc = (_packet as packet_hd_start)._response;
                        on_hd_start_rep(_pc);
                    }
                    break;
                case "/on_hd_end":
                    {
                        packet_hd_end.response _pc = (_packet as packet_hd_end)._response;
                        on_hd_end_rep(_pc);
                    }
                    break;
                case "/on_hd_die":
                    {
                        packet_hd_die.response _pc = (_packet as packet_hd_die)._response;
                        on_hd_die_rep(_pc);
                    }
                    break;
                case "/on_hd_continue":
                    {
                        packet_hd_continue.response _pc = (_packet as packet_hd_continue)._response;
                        on_hd_continue_rep(_pc);
                    }
                    break;
                case "/on_hd_ranking":
                    {
                        packet_hd_ranking.response _pc = (_packet as packet_hd_ranking)._response;
                        on_hd_ranking_rep(_pc);
                    }
                    break;
                case "/on_hd_req_help":
                    {
                        packet_hd_req_help.response _pc = (_packet as packet_hd_req_help)._response;
                        on_hd_req_help_rep(_pc);
                    }
                    break;
                // Pass-ticket purchase and growth-package purchase replies are forwarded as is.
                // The earlier "/on_pass_ticket_get_reward" is a different pid with its own class.
                case "/on_pass_ticket_buy":
                    {
                        packet_pass_ticket_buy.response _pc = (_packet as packet_pass_ticket_buy)._response;
                        on_pass_ticket_buy_rep(_pc);
                    }
                    break;
                case "/on_growth_package_purchase":
                    {
                        packet_growth_package_purchase.response _pc = (_packet as packet_growth_package_purchase)._response;
                        on_growth_package_purchase_rep(_pc);
                    }
                    break;
                default:
                    {
                        // An id with no case is logged as an error and otherwise dropped.
                        // Execution still continues to the achievement check below.
                        Debug.LogError("unknown pid - " + _packet._pid);
                    }
                    break;
            }

            // achieve notice
            if (null != _packet._st_mission_prog_info)
            {
                // Runs after every switch dispatch, whether the pid matched or not, and after a
                // dev_cmd reply was converted. It does not run for error packets or unconverted
                // dev_cmd replies, because those returned early. A null _st_mission_prog_info
                // skips it.
                mgr_gui.singleton.check_notice_achieve2(_packet._st_mission_prog_info);
            }
        }

        public string get_token()
        {
            // Returns _token unchanged; nothing in this method validates or refreshes it.
            return _token;
        }

        public e_login_result get_login_result()
        {
            // Returns the stored login result as is, without any request to the server.
            return _e_login_result;
        }

        public user_info _user_info
        {
            // Read-only view of the backing __user_info field, which Awake creates. Callers can
            // change the object's contents but cannot replace the object through this property.
            // OnApplicationPause checks it for null before use.
            get { return this.__user_info; }
        }

        public db_basis_info _db_basis_info
        {
            // Same read-only pattern for the basis-info object, which is also created in Awake.
            get { return this.__db_basis_info; }
        }


        public void game_exit()
        {           
            // Logs, then asks Unity to quit. Application.Quit is ignored in the editor; in a
            // player it leads to OnApplicationQuit below, which sends the logout request and
            // closes the sockets.
            Debug.Log("game_exit()");
            Application.Quit();
        }

        public eServerURL get_server_url_type_one()
        {
            // Returns m_server_url, the same field get_server_url_type_two_1 returns; only the
            // type-two pair has a second URL.
            return m_server_url;
        }

        public eServerURL get_server_url_type_two_1()
        {
            return m_server_url;
        }

        public eServerURL get_server_url_type_two_2()
        {
            // The second entry of the type-two pair comes from its own field, m_server_url2.
            return m_server_url2;
        }

        public void set_selected_server_url(eServerURL p_server_url)
        {
            // Only records the choice; nothing here turns it into an address. get_sever_url__inner
            // does that mapping and takes the enum as a parameter.
            m_selected_server_url = p_server_url; 
        }

        private void OnApplicationPause(bool _b_pause)
        {
            // Unity calls this with true when the app is paused or sent to the background, and
            // with false when it resumes. The flag reaches the game-coin manager, together with
            // the scheduler built in Awake, only if the user info, its coin manager and the
            // scheduler all exist. Otherwise the pause change is dropped without notice.
            if (_user_info != null)
            {
                if (_user_info._game_coin_mng != null)
                {
                    if (m_event_scheduler != null)
                    {
                        _user_info._game_coin_mng.on_application_pause(_b_pause, m_event_scheduler);
                    }
                }
            }
        }

        void OnApplicationQuit()
        {
            // The logout request is issued first, before either socket is disconnected and before
            // the analytics session ends.
            send_logout_req();

            // Each socket is disconnected only if its object exists, so a socket that was never
            // created is skipped.
            if (_web_socket != null)
                cs_disconnect();

            // This second websocket has its own field and its own disconnect call, and is checked
            // independently of the first.
            if(_web_socket_dcs != null)
                dcs_disconnect();


            Debug.Log("OnApplicationQuit()");
            // The analytics session is closed last, after the logout and disconnect calls have
            // been made.
            ga.analytics.TrackSession(false);
        }

        // Use this for initialization
        void Start()
        {
            // Unity runs Start after Awake on this object, so singleton and the state Awake builds
            // already exist when the patch check is requested through the GUI manager.
            Debug.Log("---------------------------------------- web.start()");
            mgr_gui.singleton.request_checking_patch();
        }

        // Update is called once per frame
        void Update()
        {
            // process runs first each frame, and the timer manager is processed after it in the
            // same frame.
            process();

            if (null != m_timer_mng)
                m_timer_mng.process();
        }

        /// <summary>
        /// Builds every object the rest of the class uses and publishes this instance as singleton.
        /// The order matters in one place: the timer manager must exist before the event scheduler
        /// that takes it, and the timer is started only at the end, after the scheduler and
        /// converter are set up.
        /// </summary>
        void Awake()
        {
            _player_setting_identification = new TrackedBundleVersion();

            __db_basis_info = new db_basis_info();
            __user_info = new user_info();

            // Set during Awake, so other components' Start methods can reach this instance; Unity
            // runs the Awake of all active objects in a loaded scene before any of their Start
            // calls.
            singleton = this;

            m_web_packet_tran = new web_packet_tran();
            m_ws_packet_tran = new ws_packet_tran();
            // A second, independent ws_packet_tran instance; the two websocket helpers are
            // separate objects and share no state through this code.
            m_dcs_ws_packet_tran = new ws_packet_tran();

            // Both queues start empty here, before Update's first call to process.
            m_web_resp_queue = new Queue<packet>();
            m_ws_result_queue = new Queue<ws_result>();

            m_timer_mng = new timer_mng();
            // The scheduler is built on the timer manager created just above. This is the same
            // scheduler OnApplicationPause later passes to the game-coin manager.
            m_event_scheduler = new schedule.event_scheduler(m_timer_mng);

            m_dev_cmd_packet_converter = new dev_cmd_packet_converter();
            // Prototypes are created once here, before any route call can ask the converter to
            // turn a dev_cmd reply into a packet.
            m_dev_cmd_packet_converter.create_packet_prototype();

            // The timer is started last, after the scheduler that depends on it has been
            // constructed.
            m_timer_mng.begin(false);
        }

        string get_sever_url__inner(eServerURL p_server_url)
        {
            // Each known enum value returns its own fixed string directly. Any value without a
            // case, including an enum member added later, falls through to the error report after
            // the switch.
            switch (p_server_url)
            {
                case eServerURL.JongHoon_Internal:
                    {
                        return "http://192.168.51.28:87";
                    }
                case eServerURL.JeongUk_Internal:
                    {
                        return "http://192.168.51.25:87";
                    }
                case eServerURL.Develop_External:
                    {
                        return "http://203.0.113.10:86";
                    }
                case eServerURL.Indonesia_Open_Server:
                    {
                        return "game-lb.example:443";
                    }
                case eServerURL.QA_Test_Server:
                    {
                        return "http://203.0.113.11:87";
                    }
                case eServerURL.Japan_Test_Server:
                    {
                        return "http://203.0.113.12:87";
                    }
                case eServerURL.Indonesia_Test_Server:
                    {
                        return "http://203.0.113.13:87";
                    }
            }

            // Reaching this line means the argument matched no case. The error is reported and the
            // same address as the Develop_External case is returned, so callers always get a
            // non-null string.
            log_reporter.ReportError("m_selected_server_url is none. connect to develop_external");
            return "http://203.0.113.10:86";  
        }
    }
}
