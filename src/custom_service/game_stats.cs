using System;
using Lidgren.Network;

namespace custom_service
{
	/// <summary>
	/// One statistic row: its kind byte, the day and the value. write sends the kind first;
	/// table_game_stats_creator.create reads it back and read takes the rest.
	/// </summary>
	public class game_stats
	{
		public e_game_stats _e_game_stats;
		public DateTime _date;
		public long _value;

		public void read(NetIncomingMessage _im)
		{
			_date = DateTime.FromBinary(_im.ReadInt64());
			_value = _im.ReadInt64();
		}

		public void write(NetOutgoingMessage _om)
		{
			_om.Write((byte)_e_game_stats);
			_om.Write(_date.ToBinary());
			_om.Write(_value);
		}
	}
}
