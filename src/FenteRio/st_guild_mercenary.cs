using System.Collections.Generic;

namespace FenteRio
{
	/// <summary>
	/// A guild member offering avatars as mercenaries ("mcn" entry, a JSON array led by the
	/// member's aid).
	/// </summary>
	public class st_guild_mercenary
	{
		public string _aid;

		public void read(List<object> _list)
		{
			_aid = _list[0].ToString();
		}
	}
}
