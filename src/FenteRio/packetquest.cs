/*
 * Request and response pairs for the hidden dungeon endpoints, buddy visit and summon, and quest
 * start. Each write builds a dictionary from packet.create_request_dic, adds the request fields,
 * and serializes it with MiniJSON into UTF-8 bytes; each read deserializes the reply and fills
 * _response. In the hidden dungeon end, enemies-info, detail and reward packets, and in buddy
 * summon and quest start, write creates _response and copies request values into it, and read then
 * fills that same object. For these packets write must run before read. In get_list and
 * buddy_visit, read creates the response itself.
 */
using System.Collections.Generic;
using System;

using UnityEngine;

namespace FenteRio
{
    /// <summary>
    /// Reports the end of a hidden dungeon run with the damage dealt and the mission progress. The
    /// reply says whether the dungeon has ended, gives the boss's remaining HP, and can carry a
    /// result block and updated mission progress.
    /// </summary>
    public class packet_hidden_dungeon_end : packet
    {
        public packet_hidden_dungeon_end.request _request;
        public packet_hidden_dungeon_end.response _response;

        public packet_hidden_dungeon_end() : base("/on_hidden_dungeon_end")
        {
        }

        public override byte[] write()
        {
            if (null == _request)
            {
                return null;
            }

            Dictionary<string, object> dic = packet.create_request_dic();

            // _quest_index and _damage are always sent, even when zero. The id and uuid are added
            // only when non-null, so a null string never reaches the JSON body.
            dic.Add("_quest_index", _request._quest_index);

            if (null != _request._quest_id)
            {
                dic.Add("_quest_id", _request._quest_id);
                Debug.Log("quest_id: " + _request._quest_id);
            }
            else
            {
                Debug.Log("quest_id is NULL");
            }
            
            if(null != _request._quest_uuid)
            {
                dic.Add("_quest_uuid", _request._quest_uuid);
                Debug.Log("_quest_uuid: " + _request._quest_uuid);
            }
            else
            {
                Debug.Log("_quest_uuid is NULL");
            }

            dic.Add("_damage", _request._damage);
            Debug.Log("_damage: " + _request._damage);

            if (null != _request._st_mission_prog_info) {
                // Only the progress list goes into the body under _mission, not the object that
                // wraps it.
                dic.Add("_mission", _request._st_mission_prog_info._prog_list);
            }

            // The response is created here rather than in read, so the quest id that was sent
            // stays with the reply. read writes into this object and does not create it.
            _response = new packet_hidden_dungeon_end.response();
            _response._quest_id = _request._quest_id;

            string strJson = MiniJSON.Json.Serialize(dic);
            Debug.Log(strJson);
            return new System.Text.UTF8Encoding().GetBytes(strJson);
        }

        public override void read(string _text)
        {
            Debug.Log(_text);
            // A reply that deserializes to something other than an object makes this cast throw. A
            // null or empty object leaves the response holding only what write set.
            Dictionary<string, object> resultDic = (Dictionary<string, object>)MiniJSON.Json.Deserialize_custom(_text);
            if (null == resultDic || resultDic.Count <= 0)
            {
                return;
            }
            Debug.Log(resultDic.Count);

            object outValue;
            if (resultDic.TryGetValue("end", out outValue))
            {
                // end is parsed from its string form, and only the value 1 marks the dungeon as
                // ended; for example, 0 or 2 leave _is_ended false.
                uint is_end = uint.Parse(outValue.ToString());
                _response._is_ended = is_end == 1u;                
            }

            object bossObj;
            if (resultDic.TryGetValue("boss_hp", out bossObj))
            {
                _response._boss_hp_current = uint.Parse(bossObj.ToString());
            }

            object outObject;
            if (resultDic.TryGetValue("hd_result", out outObject))
            {
                // An existing result object on the response is reused, otherwise one is created.
                // Its read gets the raw value, without a cast to a dictionary.
                if (null == _response._st_hidden_dungeon_result)
                {
                    _response._st_hidden_dungeon_result = new st_hidden_dungeon_result();
                }
                _response._st_hidden_dungeon_result.read(outObject);
            }

            List<object> prog_list = json_dic_parse.parse_list("mission", resultDic);
            // Mission progress is set only when the list has at least one entry, so a missing or
            // empty list leaves the field unset.
            if (null != prog_list && 0 < prog_list.Count) {
                _response._st_mission_prog_info = new st_mission_prog_info();
                _response._st_mission_prog_info.read(prog_list);
            }

            Debug.Log("is_ended:" + _response._is_ended + " boss_hp:" + _response._boss_hp_current);
        }

        public class request
        {
            public request() { }
            public uint _quest_index;
            public string _quest_id;
            public string _quest_uuid;
            public uint _damage;
            public st_mission_prog_info _st_mission_prog_info;
        }

        public class response
        {
            public response() { }            
            public string _quest_id;
            public bool _is_ended;
            public uint _boss_hp_current;
            public st_hidden_dungeon_result _st_hidden_dungeon_result;
            public st_hidden_dungeon _st_hidden_dungeon;
            public st_mission_prog_info _st_mission_prog_info;
        }
    }

    /// <summary>
    /// Asks for the enemy lineup of a hidden dungeon, identified by quest id and uuid, and collects
    /// the enemies returned.
    /// </summary>
    public class packet_hidden_dungeon_enemies_info : packet
    {
        public packet_hidden_dungeon_enemies_info.request _request;
        public packet_hidden_dungeon_enemies_info.response _response;

        public packet_hidden_dungeon_enemies_info() : base("/on_hd_enemies_info")
        {
        }

        public override byte[] write()
        {
            if (null == _request)
            {
                return null;
            }

            Dictionary<string, object> dic = packet.create_request_dic();

            if (null != _request._quest_id)
            {
                dic.Add("_quest_id", _request._quest_id);
                Debug.Log("quest_id: " + _request._quest_id);
            }
            else
            {
                Debug.Log("quest_id is NULL");
            }

            if (null != _request._quest_uuid)
            {
                dic.Add("_quest_uuid", _request._quest_uuid);
                Debug.Log("_quest_uuid: " + _request._quest_uuid);
            }
            else
            {
                Debug.Log("_quest_uuid is NULL");
            }
            
            // The response is created here so read can fill it. read reaches into _response
            // without creating it.
            _response = new packet_hidden_dungeon_enemies_info.response();
            _response._quest_id = _request._quest_id;

            string strJson = MiniJSON.Json.Serialize(dic);
            Debug.Log(strJson);
            return new System.Text.UTF8Encoding().GetBytes(strJson);
        }

        public override void read(string _text)
        {
            Debug.Log(_text);
            Dictionary<string, object> resultDic = (Dictionary<string, object>)MiniJSON.Json.Deserialize_custom(_text);
            if (null == resultDic || resultDic.Count <= 0)
            {
                return;
            }

            _response._quest_index = json_dic_parse.parse_uint("quest_index", resultDic);
            Debug.Log("_quest_index:" + _response._quest_index);

            object outObject;
            if (resultDic.TryGetValue("enemies", out outObject))
            {
                // enemies must be a JSON array of objects. Each element is cast to a dictionary,
                // read into a new st_enemy, and appended in the order the server sent it.
                List<object> listJsonArr = (List<object>)outObject;
                if (0 < listJsonArr.Count)
                {
                    // The list is created only when the array has entries, so a reply with no
                    // enemies leaves _enemies null instead of an empty list.
                    if(null == _response._enemies)
                    {
                        _response._enemies = new List<st_enemy>();
                    }
                    foreach (object obj in listJsonArr)
                    {
                        st_enemy _enemy = new st_enemy();
                        _enemy.read((Dictionary<string, object>)obj);
                        _response._enemies.Add(_enemy);
                    }
                }
            }
        }

        public class request
        {
            public request() { }
            public string _quest_id;
            public string _quest_uuid;
        }

        public class response
        {
            public response() { }
            public string _quest_id;
            public uint _quest_index;
            public List<st_enemy> _enemies;
        }
    }

    /// <summary>
    /// Requests the list of hidden dungeons. It has no request fields, so the body is only the
    /// common request dictionary.
    /// </summary>
    public class packet_hidden_dungeon_get_list : packet
    {
        public packet_hidden_dungeon_get_list.response _response;

        public packet_hidden_dungeon_get_list() : base("/on_hd_get_list")
        {
        }

        public override byte[] write()
        {
            Dictionary<string, object> dic = packet.create_request_dic();
            
            string strJson = MiniJSON.Json.Serialize(dic);
            Debug.Log(strJson);
            return new System.Text.UTF8Encoding().GetBytes(strJson);
        }

        public override void read(string _text)
        {
            Debug.Log(_text);

            // Unlike the other replies in this file, this one is read as a JSON array, and each
            // element becomes one list item in order.
            List<object> listJsonArr = (List<object>)MiniJSON.Json.Deserialize_custom(_text);

            // The response is created before the count check, so an empty array gives a response
            // whose _hd_info_list is still null.
            _response = new packet_hidden_dungeon_get_list.response();
            if (listJsonArr.Count <= 0)
            {
                return;
            }

            if (null == _response._hd_info_list)
            {
                _response._hd_info_list = new List<st_hidden_dungeon_list_item_info>();
            }

            foreach (object obj in listJsonArr )
            {
                st_hidden_dungeon_list_item_info _hd_info_item = new st_hidden_dungeon_list_item_info();
                _hd_info_item.read((Dictionary<string, object>)obj);
                _response._hd_info_list.Add(_hd_info_item);
            }
        }

        public class response
        {
            public response() { }
            public List<st_hidden_dungeon_list_item_info> _hd_info_list;
        }
    }

    /// <summary>
    /// Fetches the details of one hidden dungeon, then merges per-player experience from the same
    /// reply into the participant list of those details.
    /// </summary>
    public class packet_hidden_dungeon_get_detail : packet
    {
        public packet_hidden_dungeon_get_detail.request _request;
        public packet_hidden_dungeon_get_detail.response _response;

        public packet_hidden_dungeon_get_detail() : base("/on_hd_get_detail")
        {
        }

        public override byte[] write()
        {
            if (null == _request)
            {
                return null;
            }

            Dictionary<string, object> dic = packet.create_request_dic();

            if (null != _request._quest_id)
            {
                dic.Add("_quest_id", _request._quest_id);
                Debug.Log("quest_id: " + _request._quest_id);
            }
            else
            {
                Debug.Log("quest_id is NULL");
            }

            if (null != _request._quest_uuid)
            {
                dic.Add("_quest_uuid", _request._quest_uuid);
                Debug.Log("_quest_uuid: " + _request._quest_uuid);
            }
            else
            {
                Debug.Log("_quest_uuid is NULL");
            }
            
            // The response is created here, and read fills _st_hidden_dungeon_detail on it.
            _response = new packet_hidden_dungeon_get_detail.response();
            
            string strJson = MiniJSON.Json.Serialize(dic);
            Debug.Log(strJson);
            return new System.Text.UTF8Encoding().GetBytes(strJson);
        }

        public override void read(string _text)
        {
            Debug.Log(_text);

            Dictionary<string, object> resultDic = (Dictionary<string, object>)MiniJSON.Json.Deserialize_custom(_text);
            if (null == resultDic || resultDic.Count <= 0)
            {
                return;
            }

            object outObject;
            if (resultDic.TryGetValue("hd_info", out outObject))
            {
                if (null == _response._st_hidden_dungeon_detail)
                {
                    _response._st_hidden_dungeon_detail = new st_hidden_dungeon_detail();
                }
                _response._st_hidden_dungeon_detail.read((Dictionary<string, object>)outObject);
            }

            object expObj;
            // Each exps entry is matched to participants by account id, and its exp is copied onto
            // every participant with the same _aid. This walks the detail's _participants, so it
            // depends on hd_info in the same reply having filled the detail. For example, exps of
            // a1 with 120 against participants a1 and a2 sets a1's _exp to 120 and leaves a2
            // unchanged.
            if(resultDic.TryGetValue("exps", out expObj))
            {
                List<object> outObjectArr = (List<object>)expObj;
                foreach (object obj in outObjectArr)
                {
                    st_player_exp _st_player_exp = new st_player_exp();
                    _st_player_exp.read((Dictionary<string, object>)obj);
                    // Entries with an empty id are logged as errors and skipped, so they never
                    // touch a participant.
                    if(_st_player_exp._aid == string.Empty)
                    {
                        Debug.LogError("_aid is empty");
                        continue;
                    }

                    foreach (st_hd_participant part in _response._st_hidden_dungeon_detail._participants)
                    {                        
                        if (part._aid == _st_player_exp._aid)
                        {
                            part._exp = _st_player_exp._exp;
                            Debug.Log("set exp - aid:" + part._aid + " exp:" + part._exp);
                        }
                    }
                }
            }

            Debug.Log(resultDic.Count);
        }

        /// <summary>
        /// Holds one exps entry. read maps the JSON key _id to _aid and the key exp to _exp.
        /// </summary>
        public class st_player_exp
        {
            public st_player_exp() { }
            public string _aid;
            public uint _exp;

            public void read(Dictionary<string, object> _dic)
            {
                this._aid = json_dic_parse.parse_str("_id", _dic);
                this._exp = json_dic_parse.parse_uint("exp", _dic);

                Debug.Log("aid:" + this._aid + " exp:" + this._exp);
            }
        }

        public class request
        {
            public request() { }
            public string _quest_id;
            public string _quest_uuid;
        }

        public class response
        {
            public response() { }
            public st_hidden_dungeon_detail _st_hidden_dungeon_detail;
        }
    }

    /// <summary>
    /// Claims the reward for a finished hidden dungeon. It sends the quest identifiers and mission
    /// progress, and reads back the reward, updated progress and the dungeon's state.
    /// </summary>
    public class packet_hidden_dungeon_get_reward : packet
    {
        public packet_hidden_dungeon_get_reward.request _request;
        public packet_hidden_dungeon_get_reward.response _response;

        public packet_hidden_dungeon_get_reward() : base("/on_hidden_dungeon_get_reward")
        {
        }

        public override byte[] write()
        {
            if (null == _request)
            {
                return null;
            }

            Dictionary<string, object> dic = packet.create_request_dic();

            // The index is always sent, and the id and uuid only when non-null, the same as in the
            // end packet.
            dic.Add("_quest_index", _request._quest_index);

            if (null != _request._quest_id)
            {
                dic.Add("_quest_id", _request._quest_id);
                Debug.Log("quest_id: " + _request._quest_id);
            }
            else
            {
                Debug.Log("quest_id is NULL");
            }

            if (null != _request._quest_uuid)
            {
                dic.Add("_quest_uuid", _request._quest_uuid);
                Debug.Log("_quest_uuid: " + _request._quest_uuid);
            }
            else
            {
                Debug.Log("_quest_uuid is NULL");
            }

            if (null != _request._st_mission_prog_info) {
                dic.Add("_mission", _request._st_mission_prog_info._prog_list);
            }

            // The quest index sent is kept on the response, and read then adds the reward,
            // progress and dungeon state to this object.
            _response = new packet_hidden_dungeon_get_reward.response();
            _response._quest_index = _request._quest_index;

            string strJson = MiniJSON.Json.Serialize(dic);
            Debug.Log(strJson);
            return new System.Text.UTF8Encoding().GetBytes(strJson);
        }

        public override void read(string _text)
        {
            Debug.Log(_text);
            Dictionary<string, object> resultDic = (Dictionary<string, object>)MiniJSON.Json.Deserialize_custom(_text);
            if (null == resultDic || resultDic.Count <= 0)
            {
                return;
            }
            Debug.Log(resultDic.Count);

            Dictionary<string, object> reward_info_dic = json_dic_parse.parse_dic("reward_info", resultDic);
            // A reward is built only from a non-empty reward_info object.
            if (null != reward_info_dic && 0 < reward_info_dic.Count)
            {
                _response._st_dungeon_reward = new st_dungeon_reward();
                _response._st_dungeon_reward.read(reward_info_dic);
            }

            List<object> prog_list = json_dic_parse.parse_list("mission", resultDic);
            if (null != prog_list && 0 < prog_list.Count)
            {
                _response._st_mission_prog_info = new st_mission_prog_info();
                _response._st_mission_prog_info.read(prog_list);
            }
            
            Dictionary<string, object> hd_info_dic = json_dic_parse.parse_dic("hd_info", resultDic);
            // hd_info is read whenever it is present, even as an empty object. reward_info, by
            // contrast, needs at least one key.
            if (null != hd_info_dic)
            {
                _response._st_hidden_dungeon = new st_hidden_dungeon();
                _response._st_hidden_dungeon.read(hd_info_dic);
            }
        }

        public class request
        {
            public request() { }
            public uint _quest_index;
            public string _quest_id;
            public string _quest_uuid;
            public st_mission_prog_info _st_mission_prog_info;
        }

        public class response
        {
            public response() { }
            public uint _quest_index;
            public string _quest_id;
            public st_dungeon_reward _st_dungeon_reward;
            public st_mission_prog_info _st_mission_prog_info;
            public st_hidden_dungeon _st_hidden_dungeon;
        }
    }

    /// <summary>
    /// Visits another player by account id, and the reply gives that player's user info.
    /// </summary>
    public class packet_buddy_visit : packet
    {
        public packet_buddy_visit.request _request;
        public packet_buddy_visit.response _response;

        public packet_buddy_visit() : base("/on_buddy_visit")
        {
        }

        public override byte[] write()
        {
            // _request must be set before write, because this packet has no null guard like the
            // quest packets.
            Dictionary<string, object> dic = packet.create_request_dic();
            
            dic.Add("visit_aid", _request._visit_player_id);

            string strJson = MiniJSON.Json.Serialize(dic);
            Debug.Log(strJson);
            return new System.Text.UTF8Encoding().GetBytes(strJson);
        }

        public override void read(string _text)
        {
            Debug.Log(_text);

            // The response is created before the empty check, so an empty reply still gives a
            // response, with _visit_user_info left null.
            _response = new packet_buddy_visit.response();

            if (string.IsNullOrEmpty(_text))
            {
                return;
            }

            Dictionary<string, object> resultDic = (Dictionary<string, object>)MiniJSON.Json.Deserialize_custom(_text);
            
            // The whole reply object is read as the visited player's user info.
            user_info _user_info = new user_info();
            _user_info.read(resultDic);            
            _response._visit_user_info = _user_info;
        }

        public class request
        {
            public request() { }
            public string _visit_player_id;
        }

        public class response
        {
            public response() { }
            public user_info _visit_user_info;
        }
    }

    /// <summary>
    /// Summons another player by account id. The reply carries the summoned player's info, mission
    /// progress, and a player update.
    /// </summary>
    public class packet_buddy_summon : packet
    {
        public packet_buddy_summon.request _request;
        public packet_buddy_summon.response _response;

        public packet_buddy_summon() : base("/on_buddy_summon")
        {
        }

        public override byte[] write()
        {
            Dictionary<string, object> dic = packet.create_request_dic();
            
            dic.Add("summon_aid", _request._summon_aid);

            // The summoned id is copied to the response here, and read fills this same object
            // without creating it.
            _response = new packet_buddy_summon.response();
            _response._summon_aid = _request._summon_aid;            

            string strJson = MiniJSON.Json.Serialize(dic);
            Debug.Log(strJson);
            return new System.Text.UTF8Encoding().GetBytes(strJson);
        }

        public override void read(string _text)
        {
            Debug.Log(_text);

            if (string.IsNullOrEmpty(_text))
            {
                return;
            }

            Dictionary<string, object> resultDic = (Dictionary<string, object>)MiniJSON.Json.Deserialize_custom(_text);
            
            // The whole reply is read as the summoned player's info, and the mission list and the
            // upi player update are taken from the same object.
            _response._summon_user_info = new user_info();
            _response._summon_user_info.read(resultDic);

            List<object> prog_list = json_dic_parse.parse_list("mission", resultDic);
            if (null != prog_list && 0 < prog_list.Count) {
                _response._st_mission_prog_info = new st_mission_prog_info();
                _response._st_mission_prog_info.read(prog_list);
            }

            _response._st_player_update = json_dic_parse.parse_st_player_update("upi", resultDic);
        }

        public class request
        {
            public request() { }
            public string _summon_aid;
        }

        public class response
        {
            public response() { }
            public string _summon_aid;
            public user_info _summon_user_info;
            public st_mission_prog_info _st_mission_prog_info;
            public st_player_update _st_player_update;
        }
    }

    /// <summary>
    /// Starts a quest, or a hidden dungeon when a dungeon id is given. The reply says whether entry
    /// is allowed, and gives either the entry details or an error code.
    /// </summary>
    public class packet_quest_start : packet
    {
        public packet_quest_start.request _request;
        public packet_quest_start.response _response;

        public packet_quest_start() : base("/on_quest_start")
        {
        }

        public override byte[] write()
        {
            if(null == _request)
            {
                return null;
            }

            Dictionary<string, object> dic = packet.create_request_dic();

            // A zero quest_info_id is left out of the body.
            if (0u != _request._quest_info_id) {
                dic.Add("quest_info_id", _request._quest_info_id);
            }

            // The dungeon id and its creation type are sent together only when the id differs from
            // string.Empty. The request sets the id to string.Empty by default, so a plain quest
            // sends neither.
            if(string.Empty != _request._hidden_dungeon_id)
            {
                dic.Add("hid", _request._hidden_dungeon_id);
                dic.Add("ctp", _request._e_HIDDEN_DUNGEON_CREATION_TYPE);
            }

            // All three request values are copied to the response so that read's result can be
            // linked back to what was started. This write logs no body, unlike the others.
            _response = new packet_quest_start.response();
            _response._quest_info_id = _request._quest_info_id;
            _response._hidden_dungeon_id = _request._hidden_dungeon_id;
            _response._e_HIDDEN_DUNGEON_CREATION_TYPE = _request._e_HIDDEN_DUNGEON_CREATION_TYPE;

            string strJson = MiniJSON.Json.Serialize(dic);            
            return new System.Text.UTF8Encoding().GetBytes(strJson);
        }

        public override void read(string _text)
        {
            Dictionary<string, object> resultDic = (Dictionary<string, object>)MiniJSON.Json.Deserialize_custom(_text);
            if (null == resultDic || resultDic.Count <= 0)
            {
                return;
            }

            // An hd_err entry stops parsing at once: when it is present, no other field is read,
            // so callers check _hd_error first.
            _response._hd_error = json_dic_parse.parse_ipacket<error_hd_start>("hd_err", resultDic);
            if (null != _response._hd_error)
            {
                return;
            }

            // The enterable flag picks which half of the reply is read: entry details when true,
            // an error string otherwise.
            _response._b_enterable = json_dic_parse.parse_bool("enterable", resultDic);            
            if (_response._b_enterable)
            {
                _response._type = json_dic_parse.parse_str("type", resultDic);
                _response._update_count = json_dic_parse.parse_uint("update_count", resultDic);
                _response._next_charge_time = json_dic_parse.parse_unix_date("next_charge_time", resultDic);
                // The charge time is logged only when it differs from DateTime.MinValue, the
                // field's default.
                if (_response._next_charge_time != DateTime.MinValue)
                {
                    Debug.Log(_response._next_charge_time);
                }

                Dictionary<string, object> expect_reward_dic = json_dic_parse.parse_dic("expect_reward", resultDic);
                if (null != expect_reward_dic && 0 < expect_reward_dic.Count)
                {
                    _response._st_expect_reward = new st_expect_reward();
                    _response._st_expect_reward.read(expect_reward_dic);                    
                }

                // The consumed item list comes from the key ucii, and hd_occur goes into an int
                // grade.
                _response._update_st_consume_item_list = json_dic_parse.parse_st_consume_item_list("ucii", resultDic);
                _response._hidden_dungeon_occur_grade = json_dic_parse.parse_int("hd_occur", resultDic);
            }
            else
            {
                // When entry is refused, err maps to an error code: NotExist, End and Expire map
                // to their hidden dungeon codes, and any other value gives e_unknown.
                string err = json_dic_parse.parse_str("err", resultDic);
                if("NotExist" == err)
                {
                    _response._e_consume_gamecoin_error = e_consume_gamecoin_error.e_hd_not_exists;
                }
                else if("End" == err)
                {
                    _response._e_consume_gamecoin_error = e_consume_gamecoin_error.e_hd_end;
                }
                else if("Expire" == err)
                {
                    _response._e_consume_gamecoin_error = e_consume_gamecoin_error.e_hd_expire;
                }
                else
                {
                    _response._e_consume_gamecoin_error = e_consume_gamecoin_error.e_unknown;
                }
            }
        }

        public class request
        {
            public request() { }
            public uint _quest_info_id;
            public e_HIDDEN_DUNGEON_CREATION_TYPE _e_HIDDEN_DUNGEON_CREATION_TYPE;
            public string _hidden_dungeon_id = string.Empty;
        }

        public class response
        {
            public response() { }
            public uint _quest_info_id;
            public bool _b_enterable;
            public string _type;
            public uint _update_count;
            public DateTime _next_charge_time = DateTime.MinValue;
            public e_consume_gamecoin_error _e_consume_gamecoin_error;
            public st_expect_reward _st_expect_reward;
            public List<st_consume_item> _update_st_consume_item_list;
            public int _hidden_dungeon_occur_grade;
            public string _hidden_dungeon_id = string.Empty;
            public e_HIDDEN_DUNGEON_CREATION_TYPE _e_HIDDEN_DUNGEON_CREATION_TYPE;
            public error_hd_start _hd_error;
        }
    }

}
