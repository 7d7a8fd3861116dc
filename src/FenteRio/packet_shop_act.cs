/*
 * Performs a shop purchase and collects its effects. write sends the shop version, item info id,
 * repurchase and event flags, plus an optional free flag and receipt, and seeds _response with the
 * info id and repurchase flag. read then adds an error text, mission progress, a player update,
 * gacha results and special or event purchase updates to that same object, so write must run
 * first. Each section of read fills its field only when its key is present and usable.
 */
using System.Collections.Generic;
using FenteRio;

namespace FenteRio
{
    public class packet_shop_act : packet
    {
        public class request
        {
            public string _shop_version;
            public bool _b_repurchase;
            public uint _info_id;
            public bool _b_in_event;
            public uint _free;
            /// <summary>
            /// Defaulting to string.Empty lets write detect that no receipt was set and leave the
            /// key out.
            /// </summary>
            public string _receipt = string.Empty;
        }

        public class response
        {
            public uint _info_id;
            public bool _b_repurchase;
            public string _error = string.Empty;

            public st_player_update _st_player_update;
            public List<st_content_create> _st_content_create_list;
            public packet_gacha_play.response _gacha_play_response;

            public st_mission_prog_info _st_mission_prog_info;

            public st_special_purchase _update_st_special_purchase;
            public st_event_purchase _update_st_event_purchase;
        }

        public packet_shop_act() : base("/on_shop_act")
        {
        }

        public request _request;
        public response _response;

        public override byte[] write()
        {
            if (null == _request) { return null; }

            // :: 전송.
            var requst_dic = packet.create_request_dic();
            requst_dic.Add("_shop_version", _request._shop_version);
            requst_dic.Add("_b_repurchase", _request._b_repurchase);
            requst_dic.Add("_shop_info_id", _request._info_id);

            requst_dic.Add("_b_in_event", _request._b_in_event);

            // Zero means no free flag, so the key is sent only for a nonzero value.
            if (0 != _request._free)
            {
                requst_dic.Add("free", _request._free);
            }

            if (string.Empty != _request._receipt)
            {
                requst_dic.Add("receipt", _request._receipt);
            }

            _response = new response();
            _response._info_id = _request._info_id;
            _response._b_repurchase = _request._b_repurchase;

            string s_send = MiniJSON.Json.Serialize(requst_dic);
            return System.Text.Encoding.UTF8.GetBytes(s_send);
        }

        public override void read(string _text)
        {
            var dic = (Dictionary<string, object>)MiniJSON.Json.Deserialize_custom(_text);

            // A null or empty reply returns before any field is touched, leaving the values seeded
            // by write.
            if (null == dic || 0 >= dic.Count) { return; }

            #region :: error
            object val_error;
            if (dic.TryGetValue("error", out val_error))
            {
                // The error text is stored as given. Later sections still run, so an error reply
                // can also carry other updates.
                _response._error = val_error.ToString();
            }
            #endregion

            #region :: chk_mission
            var chk_mission = json_dic_parse.parse_list("mission", dic);
            if (null != chk_mission)
            {
                if (0 < chk_mission.Count)
                {
                    _response._st_mission_prog_info = new st_mission_prog_info();
                    _response._st_mission_prog_info.read(chk_mission);
                }
            }
            #endregion

            #region :: update_inc_info
            object update_inc_info;
            if (dic.TryGetValue("update_inc_info", out update_inc_info))
            {
                _response._st_player_update = new st_player_update();
                _response._st_player_update.read((Dictionary<string, object>)update_inc_info);
            }
            #endregion

            #region :: updated_info
            // This is read after update_inc_info, so when both keys are present, updated_info
            // replaces the earlier player update.
            object updated_info;
            if (dic.TryGetValue("updated_info", out updated_info))
            {
                _response._st_player_update = new st_player_update();
                _response._st_player_update.read((Dictionary<string, object>)updated_info);
            }
            #endregion

            #region :: gachapon_result
            var gachapon_result = json_dic_parse.parse_list("gachapon_result", dic);
            // Each gacha result becomes one st_content_create; an absent or empty list leaves
            // _st_content_create_list null.
            if (null != gachapon_result && 0 < gachapon_result.Count)
            {
                _response._st_content_create_list = new List<st_content_create>();

                foreach (var gr in gachapon_result)
                {
                    var gr_d = (Dictionary<string, object>)gr;

                    st_content_create create = new st_content_create();
                    create.read(gr_d);

                    _response._st_content_create_list.Add(create);
                }
            }
            #endregion

            #region :: usp
            var st_usp = json_dic_parse.parse_dic("usp", dic);
            // The special and event purchase updates are built only from a non-empty dictionary,
            // so an empty object is treated like a missing one.
            if (null != st_usp && 0 < st_usp.Count)
            {
                _response._update_st_special_purchase = new st_special_purchase();
                _response._update_st_special_purchase.read(st_usp);
            }
            #endregion

            #region :: uep
            var st_uep = json_dic_parse.parse_dic("uep", dic);
            if (null != st_uep && 0 < st_uep.Count)
            {
                _response._update_st_event_purchase = new st_event_purchase();
                _response._update_st_event_purchase.read(st_uep);
            }
            #endregion
        }
    }
}
