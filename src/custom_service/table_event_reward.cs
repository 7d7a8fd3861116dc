using System;
using Lidgren.Network;

namespace custom_service
{
	/// <summary>
	/// One row of the event reward table: the fields of MPT_UE_EVENT_REWARD_CONTROL_REQ after its
	/// control byte.
	/// </summary>
	public class table_event_reward
	{
		public int _index;
		public DateTime _start_date;
		public DateTime _end_date;
		public string _reward_info;
		public string _content;

		public void read(NetIncomingMessage _im)
		{
			_index = _im.ReadInt32();
			_start_date = DateTime.FromBinary(_im.ReadInt64());
			_end_date = DateTime.FromBinary(_im.ReadInt64());
			_reward_info = _im.ReadString();
			_content = _im.ReadString();
		}

		public void write(NetOutgoingMessage _om)
		{
			_om.Write(_index);
			_om.Write(_start_date.ToBinary());
			_om.Write(_end_date.ToBinary());
			_om.Write(_reward_info);
			_om.Write(_content);
		}
	}
}
