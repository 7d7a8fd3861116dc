using System.Collections.Generic;

namespace FenteRio
{
	/// <summary>
	/// One row of the hidden dungeon ranking, a JSON array read by position as st_pvp2_rankinfo
	/// reads its rows: rank, name, score; handed on to the caller as it is.
	/// </summary>
	public class st_hidden_dungeon2_rankinfo
	{
		public uint _rank;
		public string _name = string.Empty;
		public uint _score;

		public void read(List<object> _list)
		{
			if (0 < _list.Count)
				uint.TryParse(_list[0].ToString(), out _rank);
			if (1 < _list.Count)
				_name = _list[1].ToString();
			if (2 < _list.Count)
				uint.TryParse(_list[2].ToString(), out _score);
		}
	}
}
