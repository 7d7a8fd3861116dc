/*
 * Reports the end of a quest and parses the reward, mission, pvp, rvr, hidden dungeon, event and
 * coin data that come back. write sends only the fields that are set and also seeds _response with
 * values copied from the request; read then fills the rest into that same object. Calling write
 * before read matters: read creates a blank response only when none exists, so the ids and indices
 * copied in write would otherwise be absent.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace FenteRio
{
    public class packet_quest_end : packet
    {
        public packet_quest_end()
            : base("/on_quest_end")
        { }

        // request 
        public class request
        {
            public uint _quest_index;
            public e_quest_end_type _end_type;
            public e_pvp_result _e_pvp_result;
            public st_mission_prog_info _st_mission_prog_info;
            public st_rvr_attack_result _st_rvr_attack_result;
            public List<string> _ava_id_list;       // rvr 등에서 출전시킨 순서대로 아바타 id list
            public List<uint> _ava_idx_list;
            /// <summary>
            /// Left at its string.Empty default, both the "hid" and "ctp" keys are left out of the
            /// request.
            /// </summary>
            public string _hidden_dungeon_id = string.Empty;   // hidden dungeon quest end 이면, 해당 dungeon id를 전달해 준다.  
			public e_HIDDEN_DUNGEON_CREATION_TYPE _e_HIDDEN_DUNGEON_CREATION_TYPE;

        }
        public request _request;

        // response 
        public class response
        {
            public e_quest_end_type _end_type;
            public uint _quest_index;
            public e_pvp_result _e_pvp_result;
            public st_rvr_attack_result _st_rvr_attack_result;

            public uint _cmpl_quest_index;      // 완료한 퀘스트(_request._quest_index)

            public string _next_quest_type;
            public uint _next_quest_index;
            public uint _open_quest_index;
            public uint _linked_quest_index;

            public st_reward _st_reward;

            public st_mission_prog_info _st_mission_prog_info;

            public st_pvp_calc_result _st_pvp_calc_result;
            public st_rvr_calc_result _st_rvr_calc_result;

            public st_hidden_dungeon _st_hidden_dungeon;
            public st_hidden_dungeon2 _st_hidden_dungeon2;
            public st_hidden_dungeon2_result _st_hidden_dungeon2_result;


            /// <summary>
            /// This field and _update_st_event_list hold the raw parsed "uei" and "ues" values,
            /// with no conversion to typed objects.
            /// </summary>
            public Dictionary<string, object> _update_st_event_dic;
            public List<object> _update_st_event_list;

            public List<string> _ava_id_list;       // rvr 등에서 출전시킨 순서대로 아바타 id list
            public st_game_coin _update_st_game_coin;
        }
        public response _response;


        // write req
        public override byte[] write()
        {
            if (null == _request)
            { return null; }

            Dictionary<string, object> _json_dic = packet.create_request_dic();
            {
                _json_dic.Add("_quest_index", _request._quest_index);

                // The creation type is sent only together with a non-empty dungeon id, never on
                // its own.
                if (string.Empty != _request._hidden_dungeon_id)
                {
                    _json_dic.Add("hid", _request._hidden_dungeon_id);
					_json_dic.Add("ctp", _request._e_HIDDEN_DUNGEON_CREATION_TYPE);
                }

                // end_type is sent as its enum name through ToString, while _pvp_result below is
                // sent as its integer value. NONE leaves out the respective key.
                if (e_quest_end_type.NONE != _request._end_type)
                { _json_dic.Add("end_type", _request._end_type.ToString()); }

                // Only the _prog_list member of the mission info is sent, under "_mission".
                if (null != _request._st_mission_prog_info)
                { _json_dic.Add("_mission", _request._st_mission_prog_info._prog_list); }

                if( e_pvp_result.NONE != _request._e_pvp_result )
                { _json_dic.Add("_pvp_result", (int)_request._e_pvp_result); }

                if( null != _request._st_rvr_attack_result )
                { _json_dic.Add("_rvr_result", _request._st_rvr_attack_result.write()); }

                // A null or empty list adds no key, so the server sees "ava_ids" only when avatars
                // were listed. The same holds for "ava_idxs".
                if( null != _request._ava_id_list && 0 < _request._ava_id_list.Count )
                { _json_dic.Add("ava_ids", _request._ava_id_list); }// rvr 등에서 출전시킨 순서대로 아바타 id list

                 if( null != _request._ava_idx_list && 0 < _request._ava_idx_list.Count )
                { _json_dic.Add("ava_idxs", _request._ava_idx_list); }// rvr 등에서 출전시킨 순서대로 아바타 idx list
           }

            // Seeded before serialization with the request's indices, results and avatar list.
            // read later adds the server's data to this same object.
            _response = new response();
            {
                _response._end_type = _request._end_type;
                _response._quest_index = _request._quest_index;
                _response._e_pvp_result = _request._e_pvp_result;
                _response._cmpl_quest_index = _request._quest_index;
                _response._st_rvr_attack_result = _request._st_rvr_attack_result;

                // The same List object is kept, and read passes it on to the parsed reward.
                _response._ava_id_list = _request._ava_id_list;
            }

            string _request_text = MiniJSON.Json.Serialize(_json_dic);
            return new UTF8Encoding().GetBytes(_request_text);
        }

        // read rsp
        public override void read(string _text)
        {
            // Empty text or an empty reply object returns early and leaves the response seeded by
            // write unchanged.
            if (string.IsNullOrEmpty(_text))
            { return; }

            Dictionary<string, object> _json_dic = (Dictionary<string, object>)MiniJSON.Json.Deserialize_custom(_text);
            {
                if (null == _json_dic || _json_dic.Count <= 0)
                { return; }
            }

            Debug.Log(_json_dic.Count);

            // Keeps the response built in write so its copied fields survive. A fresh one is made
            // only while _response is null, such as when write was never called.
            if (null == _response)
            { _response = new response(); }

            // The extra "EVENT_SCENE" argument is passed only here, for the next quest type.
            _response._next_quest_type = json_dic_parse.parse_str("next_quest_type", _json_dic, "EVENT_SCENE");
            _response._next_quest_index = json_dic_parse.parse_uint("next_quest_idx", _json_dic);
            _response._open_quest_index = json_dic_parse.parse_uint("open_quest_idx", _json_dic);
            _response._linked_quest_index = json_dic_parse.parse_uint("linked_quest_idx", _json_dic);
            _response._st_reward = json_dic_parse.parse_st_reward("apply_reward", _json_dic);
            {
                if (null != _response._st_reward)
                { _response._st_reward._ava_id_list = _response._ava_id_list; }// 추후 데이터 slot 처리용 
            }

            {
                List<object> _list = json_dic_parse.parse_list("mission", _json_dic);
                if (null != _list && 0 < _list.Count)
                {
                    _response._st_mission_prog_info = new st_mission_prog_info();
                    // The entire "mission" array is handed to one st_mission_prog_info.
                    _response._st_mission_prog_info.read(_list);
                }
            }


            {
                // Each result object is created only when parse_dic returns a dictionary for its
                // key, so an absent key leaves the field null.
                Dictionary<string, object> _parsed_dic = json_dic_parse.parse_dic("pvp_calc_result", _json_dic);
                if (null != _parsed_dic)
                {
                    _response._st_pvp_calc_result = new st_pvp_calc_result();
                    _response._st_pvp_calc_result.read(_parsed_dic);
                }
            }

            {
                Dictionary<string, object> _parsed_dic = json_dic_parse.parse_dic("rvr_calc_result", _json_dic);
                if (null != _parsed_dic)
                {
                    _response._st_rvr_calc_result = new st_rvr_calc_result();
                    _response._st_rvr_calc_result.read(_parsed_dic);
                }
            }

            {
                Dictionary<string, object> _parsed_dic = json_dic_parse.parse_dic("hd_info", _json_dic);
                if (null != _parsed_dic)
                {
                    _response._st_hidden_dungeon = new st_hidden_dungeon();
                    _response._st_hidden_dungeon.read(_parsed_dic);
                }
            }

            // These two use the generic parse_ipacket helper instead of an explicit null check and
            // read call.
            _response._st_hidden_dungeon2_result = json_dic_parse.parse_ipacket<st_hidden_dungeon2_result>("hd_rslt", _json_dic);
            _response._st_hidden_dungeon2 = json_dic_parse.parse_ipacket<st_hidden_dungeon2>("new_hd", _json_dic);

            _response._update_st_event_dic = json_dic_parse.parse_dic("uei", _json_dic);
            _response._update_st_event_list = json_dic_parse.parse_list("ues", _json_dic);

            _response._update_st_game_coin = json_dic_parse.parse_st_game_coin("ugc", _json_dic);
        }
    }
}
