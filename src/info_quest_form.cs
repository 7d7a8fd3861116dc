using System.IO;
using System.Collections.Generic;

/// <summary>
/// How a quest is played: the scene it loads, the enemy package it spawns from, and the values of
/// its form columns (e_quest_form_type), stored as a count and (byte column, int value) pairs.
/// </summary>
public class info_quest_form
{
	public int info_id;
	public int load_scene;
	public int enermy_package_idx;
	public Dictionary<e_quest_form_type, int> _dic_value = new Dictionary<e_quest_form_type, int>();

	/// <summary>
	/// -1 for a column the form does not set.
	/// </summary>
	public int get_value(e_quest_form_type p_form)
	{
		int value;
		if (_dic_value.TryGetValue(p_form, out value))
		{
			return value;
		}
		return -1;
	}

	public void write_file(BinaryWriter p_writer)
	{
		p_writer.Write(info_id);
		p_writer.Write(load_scene);
		p_writer.Write(enermy_package_idx);
		p_writer.Write(_dic_value.Count);
		foreach (KeyValuePair<e_quest_form_type, int> it in _dic_value)
		{
			p_writer.Write((byte)it.Key);
			p_writer.Write(it.Value);
		}
	}

	public void read_file(BinaryReader p_reader)
	{
		info_id = p_reader.ReadInt32();
		load_scene = p_reader.ReadInt32();
		enermy_package_idx = p_reader.ReadInt32();
		int count = p_reader.ReadInt32();
		for (int i = 0; i < count; ++i)
		{
			e_quest_form_type form = (e_quest_form_type)p_reader.ReadByte();
			_dic_value[form] = p_reader.ReadInt32();
		}
	}
}
