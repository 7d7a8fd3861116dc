/*
 * Holds one transcend row and stores it field by field, with info_cost_type written as a
 * length-prefixed string. get_key packs the transcend type and count into one int through
 * calc_key, which callers can also use directly to build the same key.
 */
using UnityEngine;
using System.IO;

public class info_avatar_transcend {
	public int info_id;
	public int info_transcend_type;
    public int info_transcend_count;
	public int info_level_max;
	public string info_cost_type;
	public int info_cost;

	public void write_file(BinaryWriter p_writer)
	{
		p_writer.Write(info_id);
		p_writer.Write(info_transcend_type);
		p_writer.Write(info_transcend_count);
		p_writer.Write(info_level_max);
		p_writer.Write(info_cost_type);
		p_writer.Write(info_cost);
    }

    public void read_file(BinaryReader p_reader)
    {
		info_id = p_reader.ReadInt32();
		info_transcend_type = p_reader.ReadInt32();
		info_transcend_count = p_reader.ReadInt32();
		info_level_max = p_reader.ReadInt32();
		info_cost_type = p_reader.ReadString();
		info_cost = p_reader.ReadInt32();
    }

    public int get_key()
    {
        return calc_key(info_transcend_type, info_transcend_count);
    }

    public static int calc_key(int p_transcend_type, int p_transcend_count)
    {
        // Example: type 3 and count 7 give 3007. Keys stay distinct only while the count is
        // between 0 and 999.
        return p_transcend_type * 1000 + p_transcend_count;
    }
}
