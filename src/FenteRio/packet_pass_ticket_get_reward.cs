/*
 * Claims a quest reward at "/on_pass_ticket_get_reward" with a pass ticket used _use_count times,
 * then splits the combined reward into one st_pass_ticket_reward per use. write seeds _response
 * with the quest index and use count, and read fills that same object from the reply.
 * make_st_pass_ticket_reward_dic then combines _response._st_reward, the use count and
 * web.singleton._user_info to work out each use's share. The calls must go write, then read, and
 * the split runs inside read.
 */
using System;

namespace FenteRio
{
	using System.Collections.Generic;
	using System.Text;
	using UnityEngine;
	using MiniJSON;

	public class packet_pass_ticket_get_reward : packet
	{
		public request _request ;
		public response _response ;

		public packet_pass_ticket_get_reward() : base("/on_pass_ticket_get_reward")
		{
		}

		public override byte[] write()
		{
			// With no request, null is returned and any earlier _response is kept.
			if (null == _request) { return null; }

			var _dic = packet.create_request_dic ();
			_dic.Add ("qidx", _request._quest_index);
			_dic.Add ("use_cnt", _request._use_count);

			_response = new response();
			// Stored on the response because the reward split divides by _use_count and cycles
			// over it.
			_response._quest_index = _request._quest_index;
			_response._use_count = _request._use_count;

			var _text = Json.Serialize (_dic);

			var _encoding = new UTF8Encoding();
			return _encoding.GetBytes (_text);
		}

		public override void read(string _text)
		{
            if (string.IsNullOrEmpty(_text))
                return;

            var _parse_result = Json.Deserialize_custom(_text) as Dictionary<string, object>;

            // An empty or unparsable reply leaves the response with only what write copied in.
            if ( null == _parse_result || 0 >= _parse_result.Count )
                return;

            var _parse_list = json_dic_parse.parse_list("mission", _parse_result);
            if (null != _parse_list && 0 < _parse_list.Count)
            {
                _response._st_mission_prog_info = new st_mission_prog_info();
                _response._st_mission_prog_info.read(_parse_list);
            }

            // Each part of the reply has its own key: "ucii" for consumables, "upgc" for game
            // coin, "upi" for the player update and "apply_reward" for the reward itself.
            _response._update_st_consume_item_list = json_dic_parse.parse_st_consume_item_list("ucii", _parse_result);
			
			_response._udpate_st_game_coin = json_dic_parse.parse_st_game_coin ("upgc", _parse_result);
			
			_response._st_player_update = json_dic_parse.parse_st_player_update ("upi", _parse_result);
			
			_response._st_reward = json_dic_parse.parse_st_reward ("apply_reward", _parse_result);
		    // This must run after apply_reward is parsed, since it reads _st_reward. If
		    // parse_st_reward returns null, this line is skipped.
		    if (null != _response._st_reward)
		        _response._st_reward._st_pass_ticket_reward_dic = make_st_pass_ticket_reward_dic();

            _response._st_hidden_dungeon2 = json_dic_parse.parse_ipacket<st_hidden_dungeon2>("new_hd", _parse_result);   //히든 던전 데이터

		}

	    /// <summary>
	    /// Builds a map from use number (1 to _use_count) to that use's share of the reward. Exp
	    /// and coin gains are the difference between the reward's player update and the current
	    /// user info, split evenly across uses. Content rewards are dealt out round-robin.
	    /// </summary>
	    Dictionary<int, st_pass_ticket_reward> make_st_pass_ticket_reward_dic()
	    {
            if (null == _response._st_reward)
                return null;

	        Int64 exp_rate = 0;
	        Int64 coin_rate = 0;
            if (_response._st_reward._st_player_update != null)
            {
                // Int64.MaxValue in the update skips that value, so its gain stays 0.
                if (_response._st_reward._st_player_update._exp != Int64.MaxValue)
                    exp_rate = _response._st_reward._st_player_update._exp - (Int64)web.singleton._user_info._exp;
                if (_response._st_reward._st_player_update._coin != Int64.MaxValue)
                    coin_rate = _response._st_reward._st_player_update._coin - (Int64)web.singleton._user_info._coin;
            }

	        var _result = new Dictionary<int, st_pass_ticket_reward>();

            // Only positive gains are split. If neither exp nor coin rose, this step adds no
            // entries.
            if (0 < exp_rate || 0 < coin_rate)
	        {
                // Integer division drops the remainder. For example, an exp gain of 10 over 3 uses
                // gives 3 per use, and 1 is not assigned.
                var _update_exp_rate = exp_rate / _response._use_count;
                var _update_coin_rate = coin_rate / _response._use_count;
                for (int q = 1; q <= _response._use_count; ++q)
                {
                    st_pass_ticket_reward _reward;
                    if (false == _result.TryGetValue(q, out _reward))
                    {
                        _reward = new st_pass_ticket_reward();
                        _result[q] = _reward;
                    }
                    // Every use gets the same share, cast to uint.
                    _reward._exp = (uint)_update_exp_rate;
                    _reward._coin = (uint)_update_coin_rate;
                }
	        }

	        var _reward_list = _response._st_reward._st_content_create_list;
            if (null != _reward_list && 0 < _reward_list.Count)
	        {
                int q = 1;
	            foreach (var _reward in _reward_list)
	            {
                    // Contents of type "COIN" are left out of the per-use content lists.
                    if ("COIN" == _reward._type)
                        continue;

                    st_pass_ticket_reward d;
	                if (false == _result.TryGetValue(q, out d))
	                {
	                    d = new st_pass_ticket_reward();
	                    _result[q] = d;
	                }
	                d._default_st_content_create_list.Add(_reward);
                    // q wraps from _use_count back to 1. With 2 uses and items A, B, C, use 1 gets
                    // A and C and use 2 gets B.
                    ++q;
	                if (_response._use_count < q)
                        q = 1;
	            }
	        }

	        if (null != _response._st_reward._additive_reward_st_content_create_list && 0 < _response._st_reward._additive_reward_st_content_create_list.Count)
	        {
	            // Additive rewards start again at use 1, independent of where the default list
	            // stopped, and no type is skipped.
	            int q = 1;
	            foreach (var _adreward in _response._st_reward._additive_reward_st_content_create_list)
	            {
	                st_pass_ticket_reward d;
	                if (false == _result.TryGetValue(q, out d))
	                {
	                    d = new st_pass_ticket_reward();
	                    _result[q] = d;
	                }

                    d._additive_st_content_create_list.Add(_adreward);
                    ++q;
                    if (_response._use_count < q)
                        q = 1;
                }
	        }

	        return _result;
	    }

		public class request
		{
			public uint _quest_index;
			public uint _use_count;
		}

		public class response
		{
			public uint _quest_index;
			public uint _use_count;
			public List<st_consume_item> _update_st_consume_item_list;
			public st_game_coin _udpate_st_game_coin;
			public st_player_update _st_player_update;
			public st_reward _st_reward;
			public st_mission_prog_info _st_mission_prog_info;
			public st_hidden_dungeon2 _st_hidden_dungeon2;
		}
    }
}
