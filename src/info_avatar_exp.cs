/*
 * Holds one experience table row of five ints, written and read in the same order, for 20 bytes
 * per record.
 */
using UnityEngine;
using System.IO;

public class info_avatar_exp {
	public int info_id;
	public int info_level;
	public int info_exp;
	public int info_transmit_exp;
	public int info_lucky_transmit_exp;

	public void write_file(BinaryWriter p_writer)
	{
		p_writer.Write(info_id);
		p_writer.Write(info_level);
		p_writer.Write(info_exp);
		p_writer.Write(info_transmit_exp);
		p_writer.Write(info_lucky_transmit_exp);
	}

	public void read_file(BinaryReader p_reader)
	{
		info_id = p_reader.ReadInt32();
		info_level = p_reader.ReadInt32();
		info_exp = p_reader.ReadInt32();
		info_transmit_exp = p_reader.ReadInt32();
		info_lucky_transmit_exp = p_reader.ReadInt32();
	}
}
