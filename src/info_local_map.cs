using System.IO;

/// <summary>
/// One local map (dungeon act) of a difficulty; table_local_map keys it by medium category. The
/// scenario and repeat quest lists run in parallel, each stored as a count and the ids.
/// </summary>
public class info_local_map
{
	public int info_id;
	public int info_medium_category;
	public e_dungeon_difficulty info_difficulty;
	public int info_title_id;
	public int info_resource_id;
	public int[] info_scenario_quest_id_list = new int[0];
	public int[] info_repeat_quest_id_list = new int[0];

	public void write_file(BinaryWriter p_writer)
	{
		p_writer.Write(info_id);
		p_writer.Write(info_medium_category);
		p_writer.Write((byte)info_difficulty);
		p_writer.Write(info_title_id);
		p_writer.Write(info_resource_id);
		write_list(p_writer, info_scenario_quest_id_list);
		write_list(p_writer, info_repeat_quest_id_list);
	}

	public void read_file(BinaryReader p_reader)
	{
		info_id = p_reader.ReadInt32();
		info_medium_category = p_reader.ReadInt32();
		info_difficulty = (e_dungeon_difficulty)p_reader.ReadByte();
		info_title_id = p_reader.ReadInt32();
		info_resource_id = p_reader.ReadInt32();
		info_scenario_quest_id_list = read_list(p_reader);
		info_repeat_quest_id_list = read_list(p_reader);
	}

	static void write_list(BinaryWriter p_writer, int[] p_lst)
	{
		p_writer.Write(p_lst.Length);
		foreach (int id in p_lst)
		{
			p_writer.Write(id);
		}
	}

	static int[] read_list(BinaryReader p_reader)
	{
		int[] lst = new int[p_reader.ReadInt32()];
		for (int i = 0; i < lst.Length; ++i)
		{
			lst[i] = p_reader.ReadInt32();
		}
		return lst;
	}
}
