/*
 * Summons another user's avatar as a crusader. write() sends the summoned id under "summon_aid"
 * and creates _response holding that id. read() fills the same response with the summoned user's
 * info, updated mission progress and a player update, so write() must run first.
 */
using System.Collections.Generic;
using System.Text;

namespace FenteRio
{

	#region packet_buddy_summon_crusader
	public class packet_buddy_summon_crusader : packet
	{
		public packet_buddy_summon_crusader() : base("/on_buddy_summon_crusader") { }

		public override byte[] write()
		{
			var _dic = packet.create_request_dic();
			_dic.Add("summon_aid", _request._summon_aid);

			_response = new response();
			_response._summon_aid = _request._summon_aid;

			//송신
			var json = MiniJSON.Json.Serialize(_dic);

			UnityEngine.Debug.Log(json);

			return (new UTF8Encoding()).GetBytes(json);
		}

		public override void read(string _text)
		{
			//수신
			UnityEngine.Debug.Log(_text);

			// Empty text returns with only _summon_aid set in the response.
			if (string.IsNullOrEmpty(_text))
			{
				return;
			}

			var dic = (Dictionary<string, object>)MiniJSON.Json.Deserialize_custom(_text);

			// user_info reads from the top-level reply object, not from a nested key.
			_response._summon_user_info = new user_info();
			_response._summon_user_info.read(dic);

			List<object> mission = json_dic_parse.parse_list("mission", dic);
			// Mission progress is set only when "mission" is a non-empty list. Otherwise
			// _st_mission_prog_info stays null.
			if (null != mission)
			{
				if (0 < mission.Count)
				{
					_response._st_mission_prog_info = new st_mission_prog_info();
					_response._st_mission_prog_info.read(mission);
				}
			}

			_response._st_player_update = json_dic_parse.parse_st_player_update("upi", dic);
		}

		public class request
		{
			public string _summon_aid; //소환한 유저id
		}

		public class response
		{
			public string _summon_aid; //소환한 유저id
			public user_info _summon_user_info;
			public st_mission_prog_info _st_mission_prog_info; //업데이트 된 미션정보
			public st_player_update _st_player_update;
		}

		public request _request = null;
		public response _response = null;
	}
	#endregion

}
