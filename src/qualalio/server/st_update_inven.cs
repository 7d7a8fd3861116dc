using System.Collections.Generic;
using Lidgren.Network;

namespace qualalio.server
{
	/// <summary>
	/// The inventory ids the server gave the added items, in the order of the client's item codes:
	/// a one-byte count, then the ids.
	/// </summary>
	public class st_update_inven
	{
		public List<int> _inven_id_list = new List<int>();

		public void read(NetIncomingMessage _im)
		{
			int count = _im.ReadByte();
			for (int i = 0; i < count; ++i)
			{
				_inven_id_list.Add(_im.ReadInt32());
			}
		}

		public void write(NetOutgoingMessage _om)
		{
			_om.Write((byte)_inven_id_list.Count);
			foreach (int id in _inven_id_list)
			{
				_om.Write(id);
			}
		}
	}
}
