using Lidgren.Network;

namespace qualalio
{
	/// <summary>
	/// One saved data block of a user or character: which block (one byte), then a presence flag and,
	/// when there are bytes, their Int32 length and the bytes. Null and empty go alike and read back
	/// as null.
	/// </summary>
	public class st_update_data_stream
	{
		public byte _dataindex;
		public byte[] _data;

		public void read(NetIncomingMessage _im)
		{
			_dataindex = _im.ReadByte();
			if (_im.ReadBoolean())
			{
				_data = _im.ReadBytes(_im.ReadInt32());
			}
		}

		public void write(NetOutgoingMessage _om)
		{
			_om.Write(_dataindex);
			bool b = null != _data && 0 < _data.Length;
			_om.Write(b);
			if (b)
			{
				_om.Write(_data.Length);
				_om.Write(_data);
			}
		}
	}
}
