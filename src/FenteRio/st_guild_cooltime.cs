using System;
using System.Collections.Generic;

namespace FenteRio
{
	/// <summary>
	/// Why a guild application must wait ("cooltime" of a "Cooltime" error): until the weekly join
	/// count resets, until a rejoin is allowed after leaving, or until a join is allowed.
	/// DateTime.MinValue is a limit not in force.
	/// </summary>
	public class st_guild_cooltime
	{
		public DateTime _unlock_time__join_count;
		public st_guild_rejoin_cooltime _st_guild_rejoin_cooltime;
		public DateTime _unlock_time__join;

		public void read(Dictionary<string, object> _dic)
		{
			if (null == _dic)
				return;

			_unlock_time__join_count = json_dic_parse.parse_date("join_cnt", _dic);
			_unlock_time__join = json_dic_parse.parse_date("join", _dic);

			Dictionary<string, object> _rejoin_dic = json_dic_parse.parse_dic("rejoin", _dic);
			if (null != _rejoin_dic)
			{
				_st_guild_rejoin_cooltime = new st_guild_rejoin_cooltime();
				_st_guild_rejoin_cooltime._unlock_time = json_dic_parse.parse_date("unlock", _rejoin_dic);
			}
		}
	}
}
