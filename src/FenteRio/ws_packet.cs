/*
 * The envelope for socket messages: a PID, a payload, a return code and an error string. write()
 * produces JSON holding only "pid", as its integer value, and "data" as given. read() parses the
 * same shape back, and takes "ret" and "err" only when they are present.
 */
namespace FenteRio
{
    using System;
    using System.Collections.Generic;
    using MiniJSON;

    public class ws_packet
    {
        public enum PID
        {
            /// <summary>
            /// Numbering starts at 1 and each later member follows in order, so GS_CONNECTION is 2
            /// and NORMAL_CHAT is 3; reordering or inserting members changes the numbers sent and
            /// received.
            /// </summary>
            CS_CONNECTION = 1,
            GS_CONNECTION,
            NORMAL_CHAT,
            CS_NETWORK_STATUS_NOTIFY,
            CHANNEL_ENTER,
            CHANNEL_CHANGE,
            CHANNEL_EXIT,
            GACHAPON_BROADCAST,
            NOTICE,
            RELOAD_BASIS_TABLE,
            RESET_ZIP_OPTION,
            RELOAD_DEFAULT_TABLE,
            RELOAD_SHOP_TABLE,
            RELOAD_EVENT_TABLE,
            RELOAD_TABLE_RESULT,
            PVP_RANK_AGGREGATION_RESULT,
            DS_CONNECTION,
            DCS_CONNECTION,
            DMS_CONNECTION,
            DS_NETWORK_STATUS_NOTIFY,
            DCS_NETWORK_STATUS_NOTIFY,
            DUNGEON_ENTER,
            DUNGEON_EXIT,
            DUNGEON_END,
            DUNGEON_ATTACK,
            DUNGEON_FINISH,
            DUNGEON_OTHER_ENTER,
            DUNGEON_OTHER_EXIT,
            RVR_RANK_AGGREGATION_RESULT,
            MULTICAST,
            HDUNGEON_CLEAR_NOTIFY,
            RELOAD_POINT_SHOP_TABLE,
            DEBUG_CONSOLE_VIEW,
            RELOAD_SERVICEINFO_TABLE,
            RESET_CS_LOAD_VALUE_NOTIFY_PERIOD
        }
        public PID _pid;
        public object _data;
        public uint _ret;
        public string _err;

        public string write() {
            string str = Json.Serialize(new Dictionary<string, object>() {
                {
                    "pid",
                    (int) this._pid
                },
                {
                    "data",
                    this._data
                }
            });
            return str;
        }

        public void read(string _text, byte[] _raw_data) {
            Dictionary<string, object> dictionary = (Dictionary<string, object>) Json.Deserialize_custom(_text);
            // Enum.Parse accepts the number's text, so a pid of 3 becomes NORMAL_CHAT. A number
            // outside the enum is still accepted as an undefined value. A missing "pid" key
            // throws.
            this._pid = (ws_packet.PID) Enum.Parse(typeof(ws_packet.PID), dictionary["pid"].ToString());
            // A missing "data" key leaves _data null.
            dictionary.TryGetValue("data", out this._data);
            object obj;

            if (dictionary.TryGetValue("ret", out obj)) {
                // uint.Parse throws on a negative or non-numeric value.
                this._ret = uint.Parse(obj.ToString());
            }
            string empty = json_dic_parse.parse_str("err", dictionary);

            // An absent or empty "err", like an absent "ret", leaves the field at its previous
            // value rather than clearing it.
            if (empty != string.Empty) {
                this._err = empty;
            }
        }
    }
}
