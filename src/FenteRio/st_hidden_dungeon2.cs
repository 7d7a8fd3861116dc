using System.Collections.Generic;

namespace FenteRio
{
	/// <summary>
	/// A hidden dungeon of the second kind ("hd", "new_hd", list entries). Of its fields the
	/// client keeps only the creation type, set from the list it came in.
	/// </summary>
	public class st_hidden_dungeon2 : IPacket
	{
		public e_HIDDEN_DUNGEON_CREATION_TYPE _e_hidden_dungeon_creation_type;

		public void read(Dictionary<string, object> _dic)
		{
		}
	}
}
