/*
 * Parses the hire record reply, a JSON object keyed by guild member aid, into one
 * st_guild_mercenary_summon_record per member.
 */
using System.Collections.Generic;

namespace FenteRio
{
	/// <summary>
	/// The user's mercenary hire records by guild member aid ("guild_summon_recs").
	/// </summary>
	public class st_guild_mercenary_summon_records : IPacket
	{
		public Dictionary<string, st_guild_mercenary_summon_record> _dic_recs;

		public void read(Dictionary<string, object> _dic)
		{
			// Rebuilt on each read, so members absent from a newer reply drop out.
			_dic_recs = new Dictionary<string, st_guild_mercenary_summon_record>();
			foreach (KeyValuePair<string, object> _kp in _dic)
			{
				st_guild_mercenary_summon_record _record = new st_guild_mercenary_summon_record();
				_record.read((Dictionary<string, object>)_kp.Value);
				_dic_recs.Add(_kp.Key, _record);
			}
		}
	}
}
