using Lidgren.Network;

namespace custom_service
{
	/// <summary>
	/// The concurrent users of one game server: its code, then the count.
	/// </summary>
	public class ccu_status
	{
		public int _gscode;
		public int _ccu_count;

		public void read(NetIncomingMessage _im)
		{
			_gscode = _im.ReadInt32();
			_ccu_count = _im.ReadInt32();
		}

		public void write(NetOutgoingMessage _om)
		{
			_om.Write(_gscode);
			_om.Write(_ccu_count);
		}
	}
}
