/*
 * Holds the send rule for one or more packet ids: the protocol, the flag bits, a cooldown in
 * milliseconds, whether a request is in flight, when it started and the last reply. The cooldown
 * compares the time since _tran_start_time with _cool_ms. set_cool() resets the start to
 * DateTime.MinValue, so the next is_cool() check passes at once.
 */
namespace FenteRio
{
    using System;
    using UnityEngine;

    public class packet_tran_rule
    {
        public e_url_protocol_type _e_url_protocol_type;
        public e_packet_rule_flag _e_packet_rule_flag;
        public double _cool_ms;
        public bool _b_transacting;
        public DateTime _tran_start_time = DateTime.MinValue;
        public object _latest_packet;

        public string url_protocol {
            get {
                if (_e_url_protocol_type == e_url_protocol_type.e_https) {
                    return "https://";
                }

                return "http://";
            }
        }

        public void set_cool() {
            this._tran_start_time = DateTime.MinValue;
        }

        public bool is_cool() {
            // A cooldown of zero or less never blocks.
            if (this._cool_ms <= 0) {
                return true;
            }

            TimeSpan time_span = DateTime.Now - this._tran_start_time;
            return this._cool_ms <= time_span.TotalMilliseconds;
        }

        /// <summary>
        /// Goes negative once the cooldown has passed; for example, a 500 ms cooldown after 700 ms
        /// gives -200.
        /// </summary>
        public double get_left_cool_ms() {
            TimeSpan time_span = DateTime.Now - this._tran_start_time;
            return this._cool_ms - time_span.TotalMilliseconds;
        }

        /// <summary>
        /// True when any bit of _e_flag is also set in this rule's flags.
        /// </summary>
        public bool is_on(e_packet_rule_flag _e_flag) {
            return (0 != (int) (this._e_packet_rule_flag & _e_flag));
        }
    }
}
