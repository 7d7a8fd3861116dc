using Lidgren.Network;

namespace custom_service
{
	/// <summary>
	/// One row of the strengthening table: the fields of MPT_UE_STRENGTH_INFO_CONTROL_REQ after its
	/// control byte.
	/// </summary>
	public class table_strength_info
	{
		public int _index;
		public byte _str_lv;
		public float _success_ratio;
		public e_money_type _e_money_type;
		public int _money;

		public void read(NetIncomingMessage _im)
		{
			_index = _im.ReadInt32();
			_str_lv = _im.ReadByte();
			_success_ratio = _im.ReadFloat();
			_e_money_type = (e_money_type)_im.ReadByte();
			_money = _im.ReadInt32();
		}

		public void write(NetOutgoingMessage _om)
		{
			_om.Write(_index);
			_om.Write(_str_lv);
			_om.Write(_success_ratio);
			_om.Write((byte)_e_money_type);
			_om.Write(_money);
		}
	}
}
