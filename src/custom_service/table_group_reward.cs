using Lidgren.Network;

namespace custom_service
{
	/// <summary>
	/// One row of the group reward table: the fields of MPT_UE_GROUP_REWARD_CONTROL_REQ after its
	/// control byte.
	/// </summary>
	public class table_group_reward
	{
		public int _index;
		public string _group_name;
		public string _reward_info;
		public string _content;

		public void read(NetIncomingMessage _im)
		{
			_index = _im.ReadInt32();
			_group_name = _im.ReadString();
			_reward_info = _im.ReadString();
			_content = _im.ReadString();
		}

		public void write(NetOutgoingMessage _om)
		{
			_om.Write(_index);
			_om.Write(_group_name);
			_om.Write(_reward_info);
			_om.Write(_content);
		}
	}
}
