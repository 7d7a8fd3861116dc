using System.Collections.Generic;

namespace FenteRio
{
	/// <summary>
	/// A refused hidden dungeon info request ("err" object): the message to show, after which the
	/// panel goes back, since the dungeon cannot be shown.
	/// </summary>
	public class error_hd_info : IPacket
	{
		string _msg;

		public void read(Dictionary<string, object> _dic)
		{
			_msg = json_dic_parse.parse_str("msg", _dic);
		}

		public e_ui_action_from_server_request get_action_type()
		{
			return e_ui_action_from_server_request.go_prev_ui;
		}

		public string get_message()
		{
			return _msg;
		}
	}
}
