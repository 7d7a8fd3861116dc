using Lidgren.Network;

namespace custom_service
{
	/// <summary>
	/// One row of the cube sale reward table: the fields of MPT_UE_CUBE_SALE_REWARD_CONTROL_REQ after
	/// its control byte.
	/// </summary>
	public class table_cube_sale_reward
	{
		public int _index;
		public int _min;
		public int _max;
		public string _reward_info;
		public string _content;

		public void read(NetIncomingMessage _im)
		{
			_index = _im.ReadInt32();
			_min = _im.ReadInt32();
			_max = _im.ReadInt32();
			_reward_info = _im.ReadString();
			_content = _im.ReadString();
		}

		public void write(NetOutgoingMessage _om)
		{
			_om.Write(_index);
			_om.Write(_min);
			_om.Write(_max);
			_om.Write(_reward_info);
			_om.Write(_content);
		}
	}
}
