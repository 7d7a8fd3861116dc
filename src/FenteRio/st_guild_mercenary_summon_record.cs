using System;
using System.Collections.Generic;

namespace FenteRio
{
	/// <summary>
	/// When the user last hired each mercenary slot of one guild member: { "slot": unix sec }.
	/// </summary>
	public class st_guild_mercenary_summon_record : IPacket
	{
		public Dictionary<uint, DateTime> _dic_last_hire = new Dictionary<uint, DateTime>();

		public void read(Dictionary<string, object> _dic)
		{
			foreach (KeyValuePair<string, object> _kp in _dic)
				_dic_last_hire[uint.Parse(_kp.Key)] = util.unix_sec_to_date(long.Parse(_kp.Value.ToString()));
		}
	}
}
