using Lidgren.Network;

namespace qualalio
{
	/// <summary>
	/// The pvp record of a character. A value type: MPT_GM_PVP_RESULT_NOTIFY reads into its field in
	/// place.
	/// </summary>
	public struct st_pvp_info
	{
		public int _win;
		public int _lose;
		public int _pvp_point;

		public void read(NetIncomingMessage _im)
		{
			_win = _im.ReadInt32();
			_lose = _im.ReadInt32();
			_pvp_point = _im.ReadInt32();
		}

		public void write(NetOutgoingMessage _om)
		{
			_om.Write(_win);
			_om.Write(_lose);
			_om.Write(_pvp_point);
		}
	}
}
