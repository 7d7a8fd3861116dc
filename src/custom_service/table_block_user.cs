using System;
using Lidgren.Network;

namespace custom_service
{
	/// <summary>
	/// One blocked account as MPT_EU_ACCOUNT_BLOCK_REP lists it: the account id the block request
	/// names, then when it was blocked.
	/// </summary>
	public class table_block_user
	{
		public string _id;
		public DateTime _block_date;

		public void read(NetIncomingMessage _im)
		{
			_id = _im.ReadString();
			_block_date = DateTime.FromBinary(_im.ReadInt64());
		}

		public void write(NetOutgoingMessage _om)
		{
			_om.Write(_id);
			_om.Write(_block_date.ToBinary());
		}
	}
}
