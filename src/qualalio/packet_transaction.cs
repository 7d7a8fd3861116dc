/*
 * Stops the client from sending a request again while an earlier one in the same request/reply
 * pair is still pending. create registers rules, and both pids of each pair map to one shared
 * packet_tran_rule. is_blocked is the check before sending, and it also starts the transaction.
 * release_tran, given either pid of the pair, ends it. Some rules also set a class-wide flag that
 * blocks every ruled packet until they end. Others add a cool-down that keeps blocking for a fixed
 * time after the start. clear resets all flags.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace qualalio
{
    /// <summary>
    /// Holds the state shared by the request pid and reply pid of one pair, because create_rule
    /// maps both keys to the same instance.
    /// </summary>
    public class packet_tran_rule
    {
        /// <summary>
        /// True from begin_tran to end_tran or clear.
        /// </summary>
        public bool _b_transacting;
        /// <summary>
        /// When true, starting this rule raises packet_transaction's class-wide block.
        /// </summary>
        public bool _b_entire_send_blocked;
        /// <summary>
        /// Zero or less means no cool-down.
        /// </summary>
        public double _cool_ms;
        /// <summary>
        /// Set only by begin_tran, and only for rules with a positive _cool_ms. MinValue makes the
        /// first is_cool check pass.
        /// </summary>
        public DateTime _tran_start_time = DateTime.MinValue;

        /// <summary>
        /// Example with _cool_ms 3000: if 1200 ms have passed since the start, this returns false;
        /// at 3000 ms or later it returns true. It reads DateTime.Now, so a change to the local
        /// clock changes the outcome.
        /// </summary>
        public bool is_cool()
        {
            if (_cool_ms <= 0)
            {
                return true;
            }

            TimeSpan span = DateTime.Now - _tran_start_time;
            if (_cool_ms <= span.TotalMilliseconds)
            {
                return true;
            }

            return false;
        }
    }

    public class packet_transaction
    {
        /// <summary>
        /// Used by the zone-list and PVP-team-select rules only.
        /// </summary>
        private static double m_btn_cool_ms = 3000;	// 3 sec

        /// <summary>
        /// Keyed by pid as int. Each pair's two keys share one rule object, so state set through
        /// the request pid is seen through the reply pid.
        /// </summary>
        private Dictionary<int, packet_tran_rule> m_packet_tran_rule_dic = new Dictionary<int, packet_tran_rule>();

        /// <summary>
        /// Raised by begin_tran for rules created with true. While set, is_transacting reports
        /// every ruled pid as busy.
        /// </summary>
        private bool m_b_entire_send_blocked;
        /// <summary>
        /// Set by enter_single_game and cleared by exit_single_game and clear.
        /// </summary>
        private bool m_b_single_game_blocked;

        public packet_transaction()
        {
            // Fills the rule table, so is_blocked works from construction on.
            create();
        }

        public void create()
        {
            // A first argument of true means that starting this pair blocks every other ruled
            // packet until it ends. False blocks only this pair. Calling create again replaces
            // every rule with a fresh object, which drops any in-flight state.
            create_rule(true, new object[] {
                eMobilePid.MPID_UE_GS_LIST_REQ, eMobilePid.MPID_EU_GS_LIST_REP});

            create_rule(true, new object[] {
                eMobilePid.MPID_UG_LOAD_CHAR_REQ, eMobilePid.MPID_GU_LOAD_CHAR_REP });

            create_rule(true, new object[] {
                eMobilePid.MPID_UG_CREATE_NEW_CHAR_REQ, eMobilePid.MPID_GU_CREATE_NEW_CHAR_REP });

            create_rule(true, new object[] {
                eMobilePid.MPID_UG_DELETE_CHAR_REQ, eMobilePid.MPID_GU_DELETE_CHAR_REP });

            create_rule(false, new object[] {
                eMobilePid.MPID_UG_UPDATE_CHAR_REQ, eMobilePid.MPID_GU_UPDATE_CHAR_REP });

            create_rule(false, new object[] {
                eMobilePid.MPID_UG_UPDATE_USER_REQ, eMobilePid.MPID_GU_UPDATE_USER_REP });

            create_rule(true, new object[] {
                eMobilePid.MPID_UG_CREATE_ZONE_REQ, eMobilePid.MPID_GU_CREATE_ZONE_REP });

            // Besides the class-wide block, a 3000 ms cool-down starts at begin. A new zone-list
            // request stays blocked for 3 s after the previous one started, even if the reply came
            // sooner.
            create_rule(true, m_btn_cool_ms, new object[] {
                eMobilePid.MPID_UG_ZONE_LIST_REQ, eMobilePid.MPID_GU_ZONE_LIST_REP });

            create_rule(true, new object[] {
                eMobilePid.MPID_UG_ZONE_JOIN_REQ, eMobilePid.MPID_GU_ZONE_JOIN_REP});

            create_rule(false, new object[] {
                eMobilePid.MPID_UG_BATTLE_ENTER_REQ, eMobilePid.MPID_GU_BATTLE_ENTER_REP});

            create_rule(true, new object[] {
                eMobilePid.MPID_UG_ZONE_CHAR_BAN_REQ, eMobilePid.MPID_GU_ZONE_CHAR_BAN_REP});

            // This pair ends on a notify pid, not a reply pid. Because both pids share the rule,
            // release_tran with either one ends it.
            create_rule(false, new object[] {
                eMobilePid.MPID_UG_LOBBY_DATA_REQ, eMobilePid.MPID_GU_CHAR_LOBBY_DATA_NOTIFY });

            create_rule(false, new object[] {
                eMobilePid.MPID_UG_LOBBY_COMMUNITY_COUNT_REQ, eMobilePid.MPID_GU_LOBBY_COMMUNITY_COUNT_REP});

            create_rule(true, new object[] {
                eMobilePid.MPID_UG_RECOMMEND_BUDDY_LIST_REQ, eMobilePid.MPID_GU_RECOMMEND_BUDDY_LIST_REP});

            create_rule(true, new object[] {
                eMobilePid.MPID_UG_BUDDY_LIST_REQ, eMobilePid.MPID_GU_BUDDY_LIST_REP});

            create_rule(true, new object[] {
                eMobilePid.MPID_UG_BUDDY_INVITE_LIST_REQ, eMobilePid.MPID_GU_BUDDY_INVITE_LIST_REP});

            create_rule(true, new object[] {
                eMobilePid.MPID_UG_BUDDY_INVITE_RECV_LIST_REQ, eMobilePid.MPID_GU_BUDDY_INVITE_RECV_LIST_REP});

            create_rule(true, new object[] {
                eMobilePid.MPID_UG_BUDDY_INVITE_REQ, eMobilePid.MPID_GU_BUDDY_INVITE_REP});

            create_rule(true, new object[] {
                eMobilePid.MPID_UG_BUDDY_INVITE_CANCEL_REQ, eMobilePid.MPID_GU_BUDDY_INVITE_CANCEL_REP});

            create_rule(true, new object[] {
                eMobilePid.MPID_UG_BUDDY_ACCEPT_REQ, eMobilePid.MPID_GU_BUDDY_ACCEPT_REP});

            create_rule(true, new object[] {
                eMobilePid.MPID_UG_BUDDY_REJECT_REQ, eMobilePid.MPID_GU_BUDDY_REJECT_REP});

            create_rule(true, new object[] {
                eMobilePid.MPID_UG_BUDDY_DELETE_REQ, eMobilePid.MPID_GU_BUDDY_DELETE_REP});

            create_rule(true, new object[] {
                eMobilePid.MPID_UG_BUDDY_FIND_REQ, eMobilePid.MPID_GU_BUDDY_FIND_REP});

            create_rule(true, new object[] {
                eMobilePid.MPID_UG_BUDDY_DETAIL_REQ, eMobilePid.MPID_GU_BUDDY_DETAIL_REP});

            create_rule(true, new object[] {
                eMobilePid.MPID_UG_MAIL_LIST_REQ, eMobilePid.MPID_GU_MAIL_LIST_REP});

            create_rule(true, new object[] {
                eMobilePid.MPID_UG_MAIL_SEND_REQ, eMobilePid.MPID_GU_MAIL_SEND_REP});

            create_rule(true, new object[] {
                eMobilePid.MPID_UG_MAIL_OPEN_REQ, eMobilePid.MPID_GU_MAIL_OPEN_REP});

            create_rule(true, new object[] {
                eMobilePid.MPID_UG_BATTLE_INVITE_REQ, eMobilePid.MPID_GU_BATTLE_INVITE_REP});

            create_rule(true, new object[] {
                eMobilePid.MPID_UG_MAIL_DELETE_REQ, eMobilePid.MPID_GU_MAIL_DELETE_REP});

            create_rule(true, new object[] {
                eMobilePid.MPID_UG_MAIL_ATTACH_RECV_REQ, eMobilePid.MPID_GU_MAIL_ATTACH_RECV_REP});

            create_rule(true, new object[] {
                eMobilePid.MPID_UG_GS_CHANGE_REQ, eMobilePid.MPID_GU_GS_CHANGE_REP});

            create_rule(true, new object[] {
                eMobilePid.MPID_UG_PVP_TOTAL_RANK_ARROUND_REQ, eMobilePid.MPID_GU_PVP_TOTAL_RANK_ARROUND_REP});

            create_rule(true, new object[] {
                eMobilePid.MPID_UG_PVP_TOTAL_RANK_RANGE_REQ, eMobilePid.MPID_GU_PVP_TOTAL_RANK_RANGE_REP});

            create_rule(true, new object[] {
                eMobilePid.MPID_UG_PVP_BUDDY_RANK_ARROUND_REQ, eMobilePid.MPID_GU_PVP_BUDDY_RANK_ARROUND_REP});

            create_rule(true, new object[] {
                eMobilePid.MPID_UG_PVP_BUDDY_RANK_RANGE_REQ, eMobilePid.MPID_GU_PVP_BUDDY_RANK_RANGE_REP});

            create_rule(false, new object[] {
                eMobilePid.MPID_UG_PVP_RANK_INFO_REQ, eMobilePid.MPID_GU_PVP_RANK_INFO_REP});

            create_rule(false, new object[] {
                eMobilePid.MPID_UG_MATCHED_ZONE_JOIN_REQ, eMobilePid.MPID_GU_MATCHED_ZONE_JOIN_REP});

            create_rule(false, new object[] {
                eMobilePid.MPID_UG_MATCHED_PVP_ZONE_JOIN_REQ, eMobilePid.MPID_GU_MATCHED_PVP_ZONE_JOIN_REP});

            create_rule(true, new object[] {
                eMobilePid.MPID_UG_NICKNAME_REGISTER_REQ, eMobilePid.MPID_GU_NICKNAME_REGISTER_REP});

            create_rule(true, new object[] {
                eMobilePid.MPID_UG_WAVE_TOTAL_RANK_ARROUND_REQ, eMobilePid.MPID_GU_WAVE_TOTAL_RANK_ARROUND_REP});
            
            create_rule(true, new object[] {
                eMobilePid.MPID_UG_WAVE_TOTAL_RANK_RANGE_REQ, eMobilePid.MPID_GU_WAVE_TOTAL_RANK_RANGE_REP});

            create_rule(true, new object[] {
                eMobilePid.MPID_UG_WAVE_BUDDY_RANK_ARROUND_REQ, eMobilePid.MPID_GU_WAVE_BUDDY_RANK_ARROUND_REP});

            create_rule(true, new object[] {
                eMobilePid.MPID_UG_WAVE_BUDDY_RANK_RANGE_REQ, eMobilePid.MPID_GU_WAVE_BUDDY_RANK_RANGE_REP});

            create_rule(false, new object[] {
                eMobilePid.MPID_UG_WAVE_RANK_INFO_REQ, eMobilePid.MPID_GU_WAVE_RANK_INFO_REP});

            create_rule(true, new object[] {
                eMobilePid.MPID_UG_KAKAO_USER_LIST_REQ, eMobilePid.MPID_GU_KAKAO_USER_LIST_REP});

            create_rule(true, new object[] {
                eMobilePid.MPID_UG_KAKAO_MSG_SEND_HISTORY_RECORD_REQ, eMobilePid.MPID_GU_KAKAO_MSG_SEND_HISTORY_RECORD_REP });

            create_rule(true, new object[] {
                eMobilePid.MPID_UG_KAKAO_MSG_SEND_HISTORY_STATUS_REQ, eMobilePid.MPID_GU_KAKAO_MSG_SEND_HISTORY_STATUS_REP });

            create_rule(false, new object[] {
                eMobilePid.MPID_UG_STAMINA_USE_REQ, eMobilePid.MPID_GU_STAMINA_USE_REP});

            create_rule(false, new object[] {
                eMobilePid.MPID_UG_STAMINA_GIFT_REQ, eMobilePid.MPID_GU_STAMINA_GIFT_REP});

            create_rule(true, new object[] {
                eMobilePid.MPID_UG_STAMINA_RECV_BTN_ACTIVE_REQ, eMobilePid.MPID_GU_STAMINA_RECV_BTN_ACTIVE_REP});

            create_rule(false, new object[] {
                eMobilePid.MPID_UG_STAMINA_BUY_REQ, eMobilePid.MPID_GU_STAMINA_BUY_REP});

            create_rule(false, new object[] {
                eMobilePid.MPID_UG_DELETE_ACCOUNT_REQ, eMobilePid.MPID_GU_DELETE_ACCOUNT_REP});

            create_rule(true, new object[] {
                eMobilePid.MPID_UG_CHAR_SLOT_OPEN_REQ, eMobilePid.MPID_GU_CHAR_SLOT_OPEN_REP});

            create_rule(true, new object[] {
                eMobilePid.MPID_UG_REVIEW_REWARD_REQ, eMobilePid.MPID_GU_REVIEW_REWARD_REP});

            create_rule(true, new object[] {
                eMobilePid.MPID_UG_ADD_STAMINA_REQ, eMobilePid.MPID_GU_ADD_STAMINA_REP });

            create_rule(false, new object[] {
                eMobilePid.MPID_UG_RECOVERY_ACCOUNT_REQ, eMobilePid.MPID_GU_RECOVERY_ACCOUNT_REP});

            create_rule(false, new object[] {
                eMobilePid.MPID_UG_CASHTEM_VALUE_REQ, eMobilePid.MPID_GU_CASHTEM_VALUE_REP});

            create_rule(false, new object[] {
                eMobilePid.MPID_UG_ZONE_PWD_UNLOCK_REQ, eMobilePid.MPID_GU_ZONE_PWD_UNLOCK_REP });

            // Does not raise the class-wide block, but repeats of this pair are refused for 3000
            // ms after each start.
            create_rule(false, m_btn_cool_ms, new object[] {
                eMobilePid.MPID_UG_PVP_TEAM_SELECT_REQ, eMobilePid.MPID_GU_PVP_TEAM_SELECT_REP});

            create_rule(false, new object[] {
                eMobilePid.MPID_UG_QUEST_REWARD_VALUE_REQ, eMobilePid.MPID_GU_QUEST_REWARD_VALUE_REP});

            create_rule(false, new object[] {
                eMobilePid.MPID_UG_SHOP_VALUE_REQ, eMobilePid.MPID_GU_SHOP_VALUE_REP});

            create_rule(false, new object[] {
                eMobilePid.MPID_UG_ZONE_INFO_REQ, eMobilePid.MPID_GU_ZONE_INFO_REP });

            create_rule(false, new object[] {
                eMobilePid.MPID_UG_CHANNEL_LIST_REQ, eMobilePid.MPID_GU_CHANNEL_LIST_REP });

            create_rule(false, new object[] {
                eMobilePid.MPID_UG_VALUE_CHECK_REQ, eMobilePid.MPID_GU_VALUE_CHECK_REP });
        }

        public bool create_rule(bool _b_entire_send_blocked, params object[] _args)
        {
            // All pids in _args share this one instance. A pid already registered by an earlier
            // call is overwritten and points to the new rule.
            packet_tran_rule packet_tran_rule = new packet_tran_rule();
            packet_tran_rule._b_entire_send_blocked = _b_entire_send_blocked;

            // The foreach casts each boxed element to int. That unboxing needs the boxed value,
            // such as an eMobilePid, to have int as its underlying type. It always returns true.
            foreach (int pid in _args)
            {
                m_packet_tran_rule_dic[pid] = packet_tran_rule;
            }

            return true;
        }

        public bool create_rule(bool _b_entire_send_blocked, double _cool_ms, params object[] _args)
        {
            // Same as the overload above, with a cool-down added. A _cool_ms of zero or less acts
            // as no cool-down.
            packet_tran_rule packet_tran_rule = new packet_tran_rule();
            packet_tran_rule._b_entire_send_blocked = _b_entire_send_blocked;
            packet_tran_rule._cool_ms = _cool_ms;

            foreach (int pid in _args)
            {
                m_packet_tran_rule_dic[pid] = packet_tran_rule;
            }

            return true;
        }

        public void clear()
        {
            mgr_wrap_native.log("PacketTran Clear");

            // Resets _b_transacting on each rule but leaves _tran_start_time alone, so a cool-down
            // in progress still blocks after clear.
            foreach (KeyValuePair<int, packet_tran_rule> pair in m_packet_tran_rule_dic)
            {
                pair.Value._b_transacting = false;
            }

            m_b_entire_send_blocked = false;
            m_b_single_game_blocked = false;
        }

        //
        // packet transaction
        //
        public bool is_blocked(short _s_pid)
        {
            // This both checks and claims. Pids with no rule skip the transaction checks entirely.
            // For a ruled pid that is not busy, begin_tran runs right away, so the caller must
            // send the packet and later call release_tran. Otherwise the pair, and for global
            // rules every ruled packet, stays blocked until clear. Example: after a zone-join
            // request begins, a buddy-list request is logged as Blocked and refused.
            packet_tran_rule packet_tran_rule = get_packet_tran_rule(_s_pid);
            if (packet_tran_rule != null)
            {
                eMobilePid mpid = (eMobilePid)_s_pid;

                // Checks in order: the class-wide block, then the cool-down, then this rule's own
                // flag.
                if (is_transacting(packet_tran_rule))
                {
                    mgr_wrap_native.log("PacketTran Blocked : " + mpid.ToString());
                    return true; // blocked
                }

                mgr_wrap_native.log("PacketTran Begin : " + mpid.ToString());
                begin_tran(packet_tran_rule);
            }

            // Reached for unruled pids and for ruled pids that were just begun.
            return is_single_game_blocked(_s_pid);
        }

        public void release_tran(short _s_pid)
        {
            // Either pid of the pair finds the same rule. A pid without a rule does nothing.
            packet_tran_rule packet_tran_rule = get_packet_tran_rule(_s_pid);
            if (packet_tran_rule != null)
            {
                eMobilePid mpid = (eMobilePid)_s_pid;
                mgr_wrap_native.log("PacketTran End : " + mpid.ToString());

                end_tran(packet_tran_rule);
            }
        }

        public void enter_single_game()
        {
            // Sets only the flag. is_blocked's result comes from is_single_game_blocked.
            m_b_single_game_blocked = true;
        }

        public void exit_single_game()
        {
            m_b_single_game_blocked = false;
        }

        private bool is_entire_send_blocked()
        {
            return m_b_entire_send_blocked;
        }

        private packet_tran_rule get_packet_tran_rule(short _s_pid)
        {
            packet_tran_rule packet_tran_rule;
            // The short pid widens to the int key. Null means this pid has no rule.
            if (!m_packet_tran_rule_dic.TryGetValue(_s_pid, out packet_tran_rule))
            {
                return null;
            }

            return packet_tran_rule;
        }

        private bool is_transacting(packet_tran_rule _packet_tran_rule)
        {
            // Any rule is refused while a global rule is in flight, even one unrelated to it.
            if (is_entire_send_blocked())
            {
                return true;
            }

            if (!_packet_tran_rule.is_cool())
            {
                return true;
            }

            return _packet_tran_rule._b_transacting;
        }

        private void begin_tran(packet_tran_rule _packet_tran_rule)
        {
            if (_packet_tran_rule == null)
            {
                return;
            }

            // The rule is marked busy before the cool-down stamp. Both checks in is_transacting
            // then refuse a second send.
            _packet_tran_rule._b_transacting = true;

            // Rules without a cool-down keep MinValue, so their is_cool stays true.
            if (0 < _packet_tran_rule._cool_ms)
            {
                _packet_tran_rule._tran_start_time = DateTime.Now;
            }

            // is_transacting refuses every rule while this flag is true, so it is false on arrival
            // here. Assigning the rule's value therefore raises it only for rules created with
            // true.
            m_b_entire_send_blocked = _packet_tran_rule._b_entire_send_blocked;
        }

        private void end_tran(packet_tran_rule _packet_tran_rule)
        {
            if (_packet_tran_rule == null)
            {
                return;
            }

            // The cool-down keeps counting from begin, not from here. Example for zone list: begun
            // at t, ended at t+500 ms, a resend at t+2000 is still refused and one at t+3000
            // passes.
            _packet_tran_rule._b_transacting = false;
            // Clears the global block only when this rule is one that sets it.
            if (_packet_tran_rule._b_entire_send_blocked)
            {
                m_b_entire_send_blocked = false;
            }
        }

        private bool is_single_game_blocked(short _s_pid)
        {
            // Returns false for every pid, so is_blocked's answer comes only from the rule checks.
            return false;
        }
    }
}
