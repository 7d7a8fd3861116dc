/*
 * Builds and parses the two avatar enhancement messages: one enchants an avatar as a whole and the
 * other enchants a single socket of it. Each write puts its request into a JSON object begun by
 * packet.create_request_dic and encodes it as UTF-8 bytes. In the same step it creates the
 * response and copies the avatar id into it. read then fills that same response from the server's
 * JSON reply, so write must run before read on the same instance. Both replies may carry an
 * optional "mission" list that becomes mission progress.
 */
using System;
namespace FenteRio
{
	public class packet_avatar_enchant : packet
	{
		public class request
		{
			public string	_avatar_id;
		}

		public class response
		{
			public string												_avatar_id;			//어떤 아바타가 강화되었는지 알림.
			public System.Collections.Generic.List<st_consume_item>	_update_st_consume_item;
			public st_player_update										_st_player_update;	//재화 update 정보
			public uint													_target_enchant_step;	//본 명령 수행 결과 목표 강화 단계 (since 1.1.2185)
			public st_mission_prog_info									_st_mission_prog_info;	//미션 갱신 정보.
		}

		public packet_avatar_enchant() : base("/on_avatar_enchant2") {}
		
		public request	_request = null;
		public response _response = null;
		public override byte[]	write()
		{
			// Returns null without creating a response when no request is set.
			if (_request == null)
				return null;

			var _dic = packet.create_request_dic();

			_dic.Add("ava_id", _request._avatar_id);

			// The response is created here rather than in read, so the reply stays tied to the
			// avatar even though read takes no avatar id from the JSON.
			_response = new response();
			_response._avatar_id = _request._avatar_id;

			var _str = MiniJSON.Json.Serialize(_dic);
			return (new System.Text.UTF8Encoding()).GetBytes(_str);
		}

		public override void	read(string _text)
		{
			var _dic = MiniJSON.Json.Deserialize_custom(_text) as System.Collections.Generic.Dictionary<string, object>;
			// An empty or non-object reply returns early, leaving every response field except the
			// avatar id at its default.
			if (null == _dic || _dic.Count <= 0) return;
			UnityEngine.Debug.Log(_dic.Count);

			_response._update_st_consume_item = json_dic_parse.parse_st_consume_item_list("ucii", _dic);

			_response._st_player_update = json_dic_parse.parse_st_player_update("upi", _dic);

			_response._target_enchant_step = json_dic_parse.parse_uint("echt_step", _dic);

			// Mission progress is built only when the list has at least one entry, so an absent or
			// empty "mission" list leaves _st_mission_prog_info null.
			var _mission_info_list = json_dic_parse.parse_list("mission", _dic);
			if (null != _mission_info_list && 0 < _mission_info_list.Count)
			{
				_response._st_mission_prog_info = new st_mission_prog_info();
				_response._st_mission_prog_info.read(_mission_info_list);
			}
		}
	}

	public class packet_avatar_sock_enchant : packet
	{
		public class request
		{
			public string	_avatar_id;                   // 강화할 아바타 id
			public uint		_consume_item_index;          // 소비한 아이템 idx
			public uint		_sock_idx;                    // 강화 소캣
		}

		public class response
		{
			public string												_avatar_id;				        //어떤 아바타가 강화되었는지 알림.
			public st_avatar_sock										_st_avatar_sock;				//변경된 소캣 정보
			public st_consume_item										_updated_st_consume_item;		//재료 수량 갱신 결과
			public st_mission_prog_info									_st_mission_prog_info;			//미션 갱신 정보.
		}

		public packet_avatar_sock_enchant() : base("/on_avatar_sock_enchant") {}
		
		public request	_request = null;
		public response _response = null;
		public override byte[]	write()
		{
			if (_request == null)
				return null;

			var _dic = packet.create_request_dic();

			_dic.Add("ava_id", _request._avatar_id);
			_dic.Add("itm_idx", _request._consume_item_index);
			_dic.Add("idx", _request._sock_idx);

			_response = new response();
			_response._avatar_id = _request._avatar_id;

			var _str = MiniJSON.Json.Serialize(_dic);
			return (new System.Text.UTF8Encoding()).GetBytes(_str);
		}

		public override void	read(string _text)
		{
			var _dic = MiniJSON.Json.Deserialize_custom(_text) as System.Collections.Generic.Dictionary<string, object>;
			if (null == _dic || _dic.Count <= 0) return;
			UnityEngine.Debug.Log(_dic.Count);

			// The socket is created only when the reply has a "sock" key, and its value is cast to
			// an object map before st_avatar_sock.read.
			if (_dic.ContainsKey("sock"))
			{
				_response._st_avatar_sock = new st_avatar_sock();
				_response._st_avatar_sock.read(_dic["sock"] as System.Collections.Generic.Dictionary<string, object>);
			}

			// Unlike the whole-avatar enchant, the consumed item here is a single object under
			// "ucii", not a list.
			_response._updated_st_consume_item = json_dic_parse.parse_ipacket<st_consume_item>("ucii", _dic);

			var _mission_info_list = json_dic_parse.parse_list("mission", _dic);
			if (null != _mission_info_list && 0 < _mission_info_list.Count)
			{
				_response._st_mission_prog_info = new st_mission_prog_info();
				_response._st_mission_prog_info.read(_mission_info_list);
			}
		}
	}
}
