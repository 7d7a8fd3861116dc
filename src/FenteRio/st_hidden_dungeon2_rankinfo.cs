using System.Collections.Generic;

namespace FenteRio
{
	/// <summary>
	/// One row of the hidden dungeon ranking, a JSON array; handed on to the caller as it is.
	/// </summary>
	public class st_hidden_dungeon2_rankinfo
	{
		public void read(List<object> _list)
		{
		}
	}
}
