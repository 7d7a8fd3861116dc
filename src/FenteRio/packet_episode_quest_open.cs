/*
 * Asks "/on_episode_quest_open" to open an episode list entry by its info id. It reads back
 * updated consumables plus the opened list id and quest index. write creates _response and copies
 * the id into it, and read fills that same object, so the calls must go write, then read.
 */
namespace FenteRio
{
    using System.Collections.Generic;
    using System.Text;
    using MiniJSON;

    public class packet_episode_quest_open : packet
    {
		public request _request ;
		public response _response ;

        public packet_episode_quest_open() : base("/on_episode_quest_open")
        {
        }

        public override byte[] write()
        {
            var _dic = packet.create_request_dic();
            // The request field goes out under the shorter key "info_id".
            _dic.Add("info_id", _request._episode_list_info_id);

			_response = new response();
			// Copied so the caller still knows which entry was asked for, because read never takes
			// this id from the reply.
			_response._episode_list_info_id = _request._episode_list_info_id;

            var _text = Json.Serialize(_dic);

            var _encoding = new UTF8Encoding();
            return _encoding.GetBytes(_text);
        }

        public override void read(string _text)
        {
            if (string.IsNullOrEmpty(_text))
            {
                return;
            }

            var _parse_result = Json.Deserialize_custom(_text) as Dictionary<string, object>;

            // An empty or unparsable reply leaves the response holding only the id copied in
            // write.
            if ( null == _parse_result || 0 >= _parse_result.Count )
                return;

			_response._update_st_consume_item_list = json_dic_parse.parse_st_consume_item_list("ucii", _parse_result);
			// Both values come from parse_uint. What they hold when the key is absent depends on
			// that helper's default.
			_response._open_list_id = json_dic_parse.parse_uint ("open_list_id", _parse_result);
			_response._open_quest_idx = json_dic_parse.parse_uint ("open_quest_idx", _parse_result);

        }

        public class request
        {
            public uint _episode_list_info_id;
        }

        public class response
        {
            public uint _episode_list_info_id;
            public List<st_consume_item> _update_st_consume_item_list;
            public uint _open_list_id;
            public uint _open_quest_idx;
        }
    }
}
