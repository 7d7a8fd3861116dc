/*
 * Packets for the RvR mode: matching opponents, saving defence and attack deployments, and
 * refreshing rankings. Matching reads a JSON array of user infos and fills empty defaults where
 * the server sent nulls. The two deploy packets serialize each deployment through its own write
 * and copy the same list onto the response in write, and their read only logs. Refresh sends two
 * unix-second values and decodes the rank, the rank record, a zipped top-rank table and updated
 * RvR state.
 */
using System.Collections.Generic;
using System;

using UnityEngine;

namespace FenteRio
{
    /// <summary>
    /// Asks the server for RvR opponents and collects one user info for each matched player.
    /// </summary>
    public class packet_rvr_matching : packet
    {
        public packet_rvr_matching.response _response;


        public packet_rvr_matching() : base("/on_rvr_matching")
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

            // The response is created before the empty check, so an empty reply yields an empty
            // match list rather than a null response.
            _response = new packet_rvr_matching.response();

            if (string.IsNullOrEmpty(_text))
            {
                return;
            }

            // The reply is read as a JSON array, and each element is cast to an object dictionary.
            List<object> listJsonArr = (List<object>)MiniJSON.Json.Deserialize_custom(_text);

            foreach (object obj in listJsonArr)
            {
                Dictionary<string, object> resultDic = (Dictionary<string, object>)obj;
                user_info _user_info = new user_info();
                _user_info.read(resultDic);
                // Each user is added before the null fill-ins below, which patch the same
                // user_info in place.
                _response._matched_user_info_list.Add(_user_info);

                // 새로 생성된 플레이어일 경우 null값이 올 수 있으므로 빈값세팅
                if (null == _user_info._st_rvr)
                {
                    _user_info._st_rvr = new st_rvr();
                }
                if (null == _user_info._st_rvr._att_st_rvr_avatar_deploy_list)
                {
                    _user_info._st_rvr._att_st_rvr_avatar_deploy_list = new List<st_rvr_avatar_deploy>();
                }
                if (null == _user_info._st_avatar_list)
                {
                    _user_info._st_avatar_list = new List<st_avatar>();
                }
            }
        }

        public class response
        {
            public response() { }
            /// <summary>
            /// The list is created with the response, so read can append to it without a check.
            /// </summary>
            public List<user_info> _matched_user_info_list = new List<user_info>();
        }
    }

    /// <summary>
    /// Saves the defence team deployment. The body holds the update flag and one written entry for
    /// each team under lst.
    /// </summary>
    public class packet_rvr_defence_team_deploy : packet
    {
        public packet_rvr_defence_team_deploy.request _request;
        public packet_rvr_defence_team_deploy.response _response;

        public packet_rvr_defence_team_deploy() : base("/on_rvr_defence_team_deploy")
        {
        }

        public override byte[] write()
        {
            Dictionary<string, object> dic = packet.create_request_dic();
            dic.Add("b_update", _request._b_update);
            List<object> nextList = new List<object>();
            // Each st_rvr_team_deploy turns itself into a serializable object, and the list keeps
            // the request's order.
            foreach (var item in _request._def_st_rvr_team_deploy_list)
            {
                nextList.Add(item.write());
            }
            dic.Add("lst", nextList);

            _response = new packet_rvr_defence_team_deploy.response();
            _response._b_update = _request._b_update;
            // The response holds the request's list object itself, not a copy, so later changes
            // through either reference show in both.
            _response._def_st_rvr_team_deploy_list = _request._def_st_rvr_team_deploy_list;           

            string strJson = MiniJSON.Json.Serialize(dic);
            Debug.Log(strJson);
            return new System.Text.UTF8Encoding().GetBytes(strJson);
        }

        public override void read(string _text)
        {
            // The reply is only logged, so the response carries just what write copied from the
            // request.
            Debug.Log(_text);
        }

        public class request
        {
            public request() { }
            public bool _b_update;
            public List<st_rvr_team_deploy> _def_st_rvr_team_deploy_list;
        }

        public class response
        {
            public response() { }
            public bool _b_update;
            public List<st_rvr_team_deploy> _def_st_rvr_team_deploy_list;
        }
    }

    /// <summary>
    /// Saves the attacking avatar deployment, built the same way as the defence deploy but from
    /// st_rvr_avatar_deploy entries.
    /// </summary>
    public class packet_rvr_attack_avatar_deploy : packet
    {
        public packet_rvr_attack_avatar_deploy.request _request;
        public packet_rvr_attack_avatar_deploy.response _response;

        public packet_rvr_attack_avatar_deploy() : base("/on_rvr_attack_avatar_deploy")
        {
        }

        public override byte[] write()
        {
            Dictionary<string, object> dic = packet.create_request_dic();
            dic.Add("b_update", _request._b_update);
            List<object> nextList = new List<object>();
            foreach (var item in _request._att_st_rvr_avatar_deploy_list)
            {
                nextList.Add(item.write());
            }
            dic.Add("lst", nextList);

            _response = new packet_rvr_attack_avatar_deploy.response();
            _response._b_update = _request._b_update;
            // As with the defence deploy, the response shares the request's list, and read adds
            // nothing to it.
            _response._att_st_rvr_avatar_deploy_list = _request._att_st_rvr_avatar_deploy_list;

            string strJson = MiniJSON.Json.Serialize(dic);
            Debug.Log(strJson);
            return new System.Text.UTF8Encoding().GetBytes(strJson);
        }

        public override void read(string _text)
        {
            Debug.Log(_text);
        }
        
        public class request
        {
            public request() { }
            public bool _b_update;
            public List<st_rvr_avatar_deploy> _att_st_rvr_avatar_deploy_list;
        }

        public class response
        {
            public response() { }
            public bool _b_update;
            public List<st_rvr_avatar_deploy> _att_st_rvr_avatar_deploy_list;
        }
    }

    /// <summary>
    /// Refreshes RvR ranking data. It sends the last rank aggregation time and the last record
    /// update time, and decodes the reply like the PvP refresh, plus an RvR state update.
    /// </summary>
    public class packet_rvr_refresh : packet
    {
        public packet_rvr_refresh.request _request;
        public packet_rvr_refresh.response _response;

        public packet_rvr_refresh() : base("/on_rvr_refresh")
        {
        }

        public override byte[] write()
        {
            if (null == _request)
            {
                return null;
            }

            Dictionary<string, object> dic = packet.create_request_dic();
            // Both values are sent as given, including zero.
            dic.Add("rank_aggr_unxs", _request._rank_aggr_unxs);
            dic.Add("rec_upd_unxs", _request._rec_upd_unxs);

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
            if (null == resultDic || resultDic.Count <= 0)
            {
                return;
            }

            // The response is created only for a non-empty object, so an empty reply leaves
            // _response unchanged.
            _response = new packet_rvr_refresh.response();

            // -1 is the default for a missing new_rank, the same as the field's initial value.
            _response._new_rank = json_dic_parse.parse_int("new_rank", resultDic, -1);

            Dictionary<string, object> rank_record_dic = json_dic_parse.parse_dic("rank_record", resultDic);
            if (null != rank_record_dic)
            {
                _response._st_rvr_rank_record = new st_rvr_rank_record();
                _response._st_rvr_rank_record.read(rank_record_dic);
            }

            string top_rank_zipped_str = json_dic_parse.parse_str("top_rank", resultDic);
            // The top-rank table must be non-empty both zipped and unzipped, and must have at
            // least one key, before it is read.
            if (string.Empty != top_rank_zipped_str)
            {
                string top_rank_str = zlib.parse_and_unzip(top_rank_zipped_str);
                if (string.Empty != top_rank_str)
                {
                    Dictionary<string, object> top_rank_dic = (Dictionary<string, object>)MiniJSON.Json.Deserialize_custom(top_rank_str);
                    if (0 < top_rank_dic.Count)
                    {
                        _response._st_rvr_top_rank_info = new st_rvr_top_rank_info();
                        _response._st_rvr_top_rank_info.read(top_rank_dic);
                    }
                }
            }

            // 정보 업데이트 
            Dictionary<string, object> update_rvr_dic = json_dic_parse.parse_dic("update_rvr", resultDic);
            // The updated RvR state is built only when update_rvr is present, and an empty object
            // still produces an st_rvr.
            if (null != update_rvr_dic)
            {
                _response._update_st_rvr = new st_rvr();
                _response._update_st_rvr.read(update_rvr_dic);
            }
        }

        public class request
        {
            public request() { }
            public uint _rank_aggr_unxs;
            public uint _rec_upd_unxs;
        }

        public class response
        {
            public response() { }
            public st_rvr_top_rank_info _st_rvr_top_rank_info;
            public st_rvr_rank_record _st_rvr_rank_record;
            public st_rvr _update_st_rvr;
            public int _new_rank = -1;
        }
    }    
    
}
