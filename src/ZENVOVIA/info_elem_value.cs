using System.IO;

namespace ZENVOVIA
{
	/// <summary>
	/// What an attacker of one element does against a victim of _e_elem; the attacker's element is
	/// the key of the group the row sits in.
	/// </summary>
	public class info_elem_value
	{
		public e_elem _e_elem;
		public float _f_value;

		public void write_file(BinaryWriter p_writer)
		{
			p_writer.Write((byte)_e_elem);
			p_writer.Write(_f_value);
		}

		public void read_file(BinaryReader p_reader)
		{
			_e_elem = (e_elem)p_reader.ReadByte();
			_f_value = p_reader.ReadSingle();
		}
	}
}
