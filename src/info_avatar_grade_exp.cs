/*
 * Holds one grade experience row of three ints, written and read in the same order, for 12 bytes
 * per record.
 */
using UnityEngine;
using System.IO;

public class info_avatar_grade_exp {
	public int info_id;
	public int info_grade;
	public int info_grade_exp;

	public void write_file(BinaryWriter p_writer)
	{
		p_writer.Write(info_id);
		p_writer.Write(info_grade);
		p_writer.Write(info_grade_exp);
	}
	
	public void read_file(BinaryReader p_reader)
	{
		info_id = p_reader.ReadInt32();
		info_grade = p_reader.ReadInt32();
		info_grade_exp = p_reader.ReadInt32();
	}
}
