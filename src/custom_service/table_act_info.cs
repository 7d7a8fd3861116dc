using Lidgren.Network;

namespace custom_service
{
	/// <summary>
	/// One row of the act (world) table: the fields of MPT_UE_ACT_INFO_CONTROL_REQ after its control byte.
	/// </summary>
	public class table_act_info
	{
		public int _world_code;
		public bool _b_open;
		public int _level_up_limit_level;

		public void read(NetIncomingMessage _im)
		{
			_world_code = _im.ReadInt32();
			_b_open = _im.ReadBoolean();
			_level_up_limit_level = _im.ReadInt32();
		}

		public void write(NetOutgoingMessage _om)
		{
			_om.Write(_world_code);
			_om.Write(_b_open);
			_om.Write(_level_up_limit_level);
		}
	}
}
