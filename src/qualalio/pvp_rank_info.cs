using Lidgren.Network;

namespace qualalio
{
	/// <summary>
	/// One row of a pvp ranking, the fields of MPT_GU_PVP_RANK_INFO_REP in the same order.
	/// </summary>
	public class pvp_rank_info
	{
		public int _charid;
		public int _rank;
		public int _win;
		public int _lose;
		public int _pvp_point;

		public void read(NetIncomingMessage _im)
		{
			_charid = _im.ReadInt32();
			_rank = _im.ReadInt32();
			_win = _im.ReadInt32();
			_lose = _im.ReadInt32();
			_pvp_point = _im.ReadInt32();
		}

		public void write(NetOutgoingMessage _om)
		{
			_om.Write(_charid);
			_om.Write(_rank);
			_om.Write(_win);
			_om.Write(_lose);
			_om.Write(_pvp_point);
		}
	}
}
