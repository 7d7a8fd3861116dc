/*
 * Serializes a character id for a zone ban request; the reply reuses the same single Int32 layout
 * through inheritance.
 */
namespace qualalio
{
	#region protocol class
	public class MPT_UG_ZONE_CHAR_BAN_REQ
	{
		public int _charid;

		public MPT_UG_ZONE_CHAR_BAN_REQ() { }

		public void read(Lidgren.Network.NetIncomingMessage _im)
		{
			_charid = _im.ReadInt32();
		}

		public void write(Lidgren.Network.NetOutgoingMessage _om)
		{
			_om.Write(_charid);
		}
	}
	/// <summary>
	/// Inherits the request layout, so the reply carries just the same character id.
	/// </summary>
	public class MPT_GU_ZONE_CHAR_BAN_REP : MPT_UG_ZONE_CHAR_BAN_REQ
	{
		public MPT_GU_ZONE_CHAR_BAN_REP() { }
	}
	#endregion
}
