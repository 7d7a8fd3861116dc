/*
 * Keeps a send rule for each packet id and decides whether a new request may go out. Subclasses
 * register their rules in create(), which the constructor calls. One create_rule call maps several
 * ids to one shared rule object, so those ids share in-flight state, cooldown and latest reply.
 * The expected order is is_blocked, then begin_tran when sending, then end_tran when the reply
 * arrives, which also stores the reply. While a rule carrying e_entire_send_block_flag is in
 * flight, every rule is blocked except those whose flags are exactly e_non or e_send_block_ignore.
 */
namespace FenteRio
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public class packet_transaction
    {
        /// <summary>
        /// create() is virtual and runs from the base constructor, so a subclass override runs
        /// before the subclass's own constructor body.
        /// </summary>
        public packet_transaction() {
            this.create();
        }

        public virtual void create()
        {}

        /// <summary>
        /// Defaults to HTTPS with no cooldown.
        /// </summary>
        public bool create_rule(e_packet_rule_flag _e_packet_rule_flag, params object[] _args) {
            return this.create_rule_impl(e_url_protocol_type.e_https, _e_packet_rule_flag, 0, _args);
        }

        public bool create_rule(e_packet_rule_flag _e_packet_rule_flag, double _cool_ms, params object[] _args) {
            return this.create_rule_impl(e_url_protocol_type.e_https, _e_packet_rule_flag, _cool_ms, _args);
        }

        public bool create_rule(e_url_protocol_type _e_url_protocol_type, e_packet_rule_flag _e_packet_rule_flag, double _cool_ms, params object[] _args) {
            return this.create_rule_impl(_e_url_protocol_type, _e_packet_rule_flag, _cool_ms, _args);
        }

        private bool create_rule_impl(e_url_protocol_type _e_url_protocol_type, e_packet_rule_flag _e_packet_rule_flag, double _cool_ms, params object[] _args) {
            packet_tran_rule packet_tran_rule = new packet_tran_rule();
            packet_tran_rule._e_packet_rule_flag = _e_packet_rule_flag;
            packet_tran_rule._cool_ms = _cool_ms;
            packet_tran_rule._e_url_protocol_type = _e_url_protocol_type;

            // Each argument is cast to string, so a non-string argument throws
            // InvalidCastException. Registering an id again replaces its earlier rule.
            foreach (string index in _args) {
                this.m_packet_tran_rule_dic[index] = packet_tran_rule;
            }

            return true;
        }

        public void clear() {
            Debug.Log("PacketTran Clear");
            // Only in-flight flags and the global block are reset; cooldown start times are kept,
            // so a rule that is still cooling stays blocked after clear().
            foreach (KeyValuePair<string, packet_tran_rule> keyValuePair in this.m_packet_tran_rule_dic) {
                keyValuePair.Value._b_transacting = false;
            }

            this.m_b_entire_send_blocked = false;
        }

        public bool is_blocked(string _pid) {
            packet_tran_rule packet_tran_rule = this.get_packet_tran_rule(_pid);

            // An unregistered id is logged and counts as blocked, so every packet id must be
            // registered before it is sent.
            if (null == packet_tran_rule) {
                Debug.LogError("No packet transaction rule - " + _pid);
                return true;
            }

            if (this.is_transacting(packet_tran_rule)) {
                // When the rule asks for the latest reply while blocked and one is stored, that
                // reply goes to on_intran_rep instead of the block report; either way the call
                // returns true.
                if (packet_tran_rule.is_on(e_packet_rule_flag.e_in_blocking_latest_packet_rep) && null != packet_tran_rule._latest_packet) {
                    this.on_intran_rep(packet_tran_rule._latest_packet);
                } else {
                    web.singleton.on_packet_blocked(_pid, packet_tran_rule.get_left_cool_ms());
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// A hook for subclasses; it does nothing here.
        /// </summary>
        public virtual void on_intran_rep(object _packet)
        {}

        public void begin_tran(string _pid)
        {
            packet_tran_rule packet_tran_rule = this.get_packet_tran_rule(_pid);

            if (null == packet_tran_rule) {
                return;
            }

            this.begin_tran(packet_tran_rule);
        }

        public void end_tran(string _pid, object _packet)
        {
            packet_tran_rule packet_tran_rule = this.get_packet_tran_rule(_pid);

            if (null == packet_tran_rule) {
                return;
            }

            this.end_tran(packet_tran_rule);
            // The reply is stored after the transaction ends and is kept until the next end_tran,
            // so is_blocked can replay it.
            packet_tran_rule._latest_packet = _packet;
        }

        private bool is_entire_send_blocked() {
            return this.m_b_entire_send_blocked;
        }

        public void set_cool(string _pid) {
            packet_tran_rule packet_tran_rule = this.get_packet_tran_rule(_pid);

            if (null == packet_tran_rule) {
                return;
            }

            packet_tran_rule.set_cool();
        }

        public string get_url_protocol_str(string _pid) {
            // The service-wide protocol takes precedence over the rule's own; an unregistered id
            // falls back to plain HTTP.
            if (service_info.singleton._has_protocol) {
                return service_info.singleton._protocol;
            }

            packet_tran_rule packet_tran_rule = this.get_packet_tran_rule(_pid);

            if (null == packet_tran_rule) {
                return "http://";
            }

            return packet_tran_rule.url_protocol;
        }

        private packet_tran_rule get_packet_tran_rule(string _pid) {
            packet_tran_rule packet_tran_rule;

            if (false == this.m_packet_tran_rule_dic.TryGetValue(_pid, out packet_tran_rule)) {
                return null;
            }

            return packet_tran_rule;
        }

        private bool is_transacting(packet_tran_rule _packet_tran_rule) {
            // This compares for equality, so a flag value that combines e_send_block_ignore with
            // other bits is not exempt here.
            if (e_packet_rule_flag.e_non == _packet_tran_rule._e_packet_rule_flag || e_packet_rule_flag.e_send_block_ignore == _packet_tran_rule._e_packet_rule_flag) {
                return false;
            }

            if (this.is_entire_send_blocked()) {
                return true;
            }

            // With a non-zero cooldown only time decides and _b_transacting is ignored. For
            // example, with 1000 ms and begin_tran at time t, a check at t+400 is blocked and one
            // at t+1000 is not, whether or not a reply has come. A negative cooldown never blocks.
            if (_packet_tran_rule._cool_ms != 0) {
                if (false == _packet_tran_rule.is_cool()) {
                    return true;
                }

                return false;
            }

            return _packet_tran_rule._b_transacting;
        }

        private void begin_tran(packet_tran_rule _packet_tran_rule) {
            if (null == _packet_tran_rule) {
                return;
            }

            _packet_tran_rule._b_transacting = true;

            // A start time is recorded only for a positive cooldown; without one, is_cool() never
            // looks at it.
            if (0 < _packet_tran_rule._cool_ms) {
                _packet_tran_rule._tran_start_time = DateTime.Now;
            }

            // Only a rule with the flag sets the global block; a rule without it leaves the block
            // as it is.
            if (_packet_tran_rule.is_on(e_packet_rule_flag.e_entire_send_block_flag)) {
                this.m_b_entire_send_blocked = true;
            }
        }

        private void end_tran(packet_tran_rule _packet_tran_rule) {
            if (null == _packet_tran_rule) {
                return;
            }

            _packet_tran_rule._b_transacting = false;
            // Only a rule with the flag lifts the global block; the end of another rule's request
            // leaves it as it is.
            if (_packet_tran_rule.is_on(e_packet_rule_flag.e_entire_send_block_flag)) {
                this.m_b_entire_send_blocked = false;
            }
        }

        /// <summary>
        /// Shared by all rules; set and cleared only by rules carrying e_entire_send_block_flag,
        /// and reset by clear().
        /// </summary>
        private bool m_b_entire_send_blocked;

        /// <summary>
        /// Keyed by packet id; several keys may point at the same rule instance.
        /// </summary>
        private Dictionary<string, packet_tran_rule> m_packet_tran_rule_dic = new Dictionary<string, packet_tran_rule>();
    }
}
