using Lidgren.Network;

namespace custom_service
{
	/// <summary>
	/// One row of the zone table: the fields of MPT_UE_ZONE_INFO_CONTROL_REQ after its control byte,
	/// with the same defaults.
	/// </summary>
	public class table_zone_info
	{
		public int _zone_code;
		public float _exp_mag = 1.0f;
		public float _dmg_mag = 1.0f;
		public float _drop_mag = 1.0f;
		public int _roullet_count = 8;
		public float _money_mag = 1.0f;

		public void read(NetIncomingMessage _im)
		{
			_zone_code = _im.ReadInt32();
			_exp_mag = _im.ReadFloat();
			_dmg_mag = _im.ReadFloat();
			_drop_mag = _im.ReadFloat();
			_roullet_count = _im.ReadInt32();
			_money_mag = _im.ReadFloat();
		}

		public void write(NetOutgoingMessage _om)
		{
			_om.Write(_zone_code);
			_om.Write(_exp_mag);
			_om.Write(_dmg_mag);
			_om.Write(_drop_mag);
			_om.Write(_roullet_count);
			_om.Write(_money_mag);
		}
	}
}
