using Lidgren.Network;

namespace qualalio
{
	/// <summary>
	/// One row of a wave ranking, the fields of MPT_GU_WAVE_RANK_INFO_REP in the same order.
	/// </summary>
	public class wave_rank_info
	{
		public int _charid;
		public int _rank;
		public int _wave_point;

		public void read(NetIncomingMessage _im)
		{
			_charid = _im.ReadInt32();
			_rank = _im.ReadInt32();
			_wave_point = _im.ReadInt32();
		}

		public void write(NetOutgoingMessage _om)
		{
			_om.Write(_charid);
			_om.Write(_rank);
			_om.Write(_wave_point);
		}
	}
}
