using Lidgren.Network;

namespace custom_service
{
	/// <summary>
	/// One row of the wave reward table: the fields of MPT_UE_WAVE_REWARD_CONTROL_REQ after its
	/// control byte.
	/// </summary>
	public class table_wave_reward
	{
		public int _index;
		public qualalio.e_rank_reward_range_type _e_rank_reward_range_type;
		public int _min;
		public int _max;
		public string _reward_info;
		public string _content;

		public void read(NetIncomingMessage _im)
		{
			_index = _im.ReadInt32();
			_e_rank_reward_range_type = (qualalio.e_rank_reward_range_type)_im.ReadByte();
			_min = _im.ReadInt32();
			_max = _im.ReadInt32();
			_reward_info = _im.ReadString();
			_content = _im.ReadString();
		}

		public void write(NetOutgoingMessage _om)
		{
			_om.Write(_index);
			_om.Write((byte)_e_rank_reward_range_type);
			_om.Write(_min);
			_om.Write(_max);
			_om.Write(_reward_info);
			_om.Write(_content);
		}
	}
}
