using Lidgren.Network;

namespace qualalio
{
	/// <summary>
	/// An invitation to a battle zone as the invited user gets it: who invites, the zone and its
	/// world and zone codes, and the zone password.
	/// </summary>
	public class battle_invite
	{
		public int _from_userid;
		public int _zoneid;
		public int _worldcode;
		public int _zonecode;
		public string _password = string.Empty;

		public void read(NetIncomingMessage _im)
		{
			_from_userid = _im.ReadInt32();
			_zoneid = _im.ReadInt32();
			_worldcode = _im.ReadInt32();
			_zonecode = _im.ReadInt32();
			_password = _im.ReadString();
		}

		public void write(NetOutgoingMessage _om)
		{
			_om.Write(_from_userid);
			_om.Write(_zoneid);
			_om.Write(_worldcode);
			_om.Write(_zonecode);
			_om.Write(_password);
		}
	}
}
