/*
 * Holds one cube table row and writes or reads its seven fields in the same fixed order.
 */
using System.IO;
using UnityEngine;

public class data_cube
{
	public int _id = 0;
	public string _map_name;
	public int _num = 0;
	public string _name;
	public int _type = 0;
	public int _level = 0;
	public int _res_idx = 0;

	public data_cube()
	{
	}
	
	public void write_file(BinaryWriter p_writer)
	{
		p_writer.Write(_id);
		// _map_name and _name start as null, and writing a null string throws, so both must be set
		// first.
		p_writer.Write(_map_name);
		p_writer.Write(_num);
		p_writer.Write(_name);
		p_writer.Write(_type);
		p_writer.Write(_level);
		p_writer.Write(_res_idx);
	}

	public void read_file(BinaryReader p_reader)
	{
		_id = p_reader.ReadInt32();
		_map_name = p_reader.ReadString();
		_num = p_reader.ReadInt32();
		_name = p_reader.ReadString();
		_type = p_reader.ReadInt32();
		_level = p_reader.ReadInt32();
		_res_idx = p_reader.ReadInt32();
	}
}
