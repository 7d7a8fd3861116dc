/*
 * A quest row holding only an index, stored in binary as a single Int32.
 */
using System.IO;
using qualalio;
using ZENVOVIA;

public class data_quest
{
	public data_quest()
	{
	}

	public void write_file(BinaryWriter p_writer)
	{
		p_writer.Write(this._index);
	}

	public void read_file(BinaryReader p_reader)
	{
		this._index = p_reader.ReadInt32();
	}

	public int _index;
}
