using System.Collections.Generic;
using Lidgren.Network;

namespace qualalio.client
{
	/// <summary>
	/// The items a client adds to its inventory: a one-byte count, then the item codes. A count of
	/// zero leaves the list empty.
	/// </summary>
	public class st_update_inven
	{
		public List<int> _item_code_list = new List<int>();

		public void read(NetIncomingMessage _im)
		{
			int count = _im.ReadByte();
			for (int i = 0; i < count; ++i)
			{
				_item_code_list.Add(_im.ReadInt32());
			}
		}

		public void write(NetOutgoingMessage _om)
		{
			_om.Write((byte)_item_code_list.Count);
			foreach (int code in _item_code_list)
			{
				_om.Write(code);
			}
		}
	}
}
