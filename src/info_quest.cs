/*
 * Keeps one quest row and moves it to and from a binary stream. write_file and read_file must use
 * the same field order and widths, because nothing in the stream marks where a field ends. Each
 * enum takes one byte, the expired time a 4-byte float, and every other field a 4-byte int. The
 * buff targets come after all of these.
 */
using System.IO;
using System.Collections.Generic;

/// <summary>
/// One quest (stage): how it is played, where, what it needs and opens, what it costs and the buffs
/// it puts on the party or the enemies. The buffs are stored last, as a count and the targets.
/// </summary>
public class info_quest
{
	public int info_id;
	public ZENVOVIA.e_quest_type info_quest_type;
	public int info_quest_group;
	public int info_stage_num;
	public ZENVOVIA.e_gameplay_type info_gameplay_type;
	public int info_scene_id;
	public int info_quest_form_idx;
	public int info_res;
	public int info_request_quest; // 선행 퀘스트 (0 = 없음)
	public int info_open_quest;
	public int info_next_quest;
	public int info_level_min;
	public int info_level_max;
	public int info_mob_count;
	public int info_arrow_count;
	public ZENVOVIA.e_mob_appear_type info_appear_type;
	public float info_expired_time;
	public ZENVOVIA.e_cost_type info_value_type;
	public int info_value;
	public int info_value_consume;
	public int info_reward;
	public List<ZENVOVIA.buff_target> _lst_target = new List<ZENVOVIA.buff_target>();

	/// <summary>
	/// The fixed fields take 16 ints, 4 enum bytes and 1 float, so 72 bytes. With the target count
	/// that makes 76 bytes before the first target.
	/// </summary>
	public void write_file(BinaryWriter p_writer)
	{
		p_writer.Write(info_id);
		// An enum is written as a single byte, so only values 0 to 255 come back unchanged.
		p_writer.Write((byte)info_quest_type);
		p_writer.Write(info_quest_group);
		p_writer.Write(info_stage_num);
		p_writer.Write((byte)info_gameplay_type);
		p_writer.Write(info_scene_id);
		p_writer.Write(info_quest_form_idx);
		p_writer.Write(info_res);
		p_writer.Write(info_request_quest);
		p_writer.Write(info_open_quest);
		p_writer.Write(info_next_quest);
		p_writer.Write(info_level_min);
		p_writer.Write(info_level_max);
		p_writer.Write(info_mob_count);
		p_writer.Write(info_arrow_count);
		p_writer.Write((byte)info_appear_type);
		p_writer.Write(info_expired_time);
		p_writer.Write((byte)info_value_type);
		p_writer.Write(info_value);
		p_writer.Write(info_value_consume);
		p_writer.Write(info_reward);
		// The count goes first so read_file knows how many targets follow; an empty list writes
		// just 0.
		p_writer.Write(_lst_target.Count);
		foreach (ZENVOVIA.buff_target target in _lst_target)
		{
			target.write_file(p_writer);
		}
	}

	/// <summary>
	/// Fields are read in the order write_file writes them. Reading one field at the wrong width
	/// shifts every field after it.
	/// </summary>
	public void read_file(BinaryReader p_reader)
	{
		info_id = p_reader.ReadInt32();
		info_quest_type = (ZENVOVIA.e_quest_type)p_reader.ReadByte();
		info_quest_group = p_reader.ReadInt32();
		info_stage_num = p_reader.ReadInt32();
		info_gameplay_type = (ZENVOVIA.e_gameplay_type)p_reader.ReadByte();
		info_scene_id = p_reader.ReadInt32();
		info_quest_form_idx = p_reader.ReadInt32();
		info_res = p_reader.ReadInt32();
		info_request_quest = p_reader.ReadInt32();
		info_open_quest = p_reader.ReadInt32();
		info_next_quest = p_reader.ReadInt32();
		info_level_min = p_reader.ReadInt32();
		info_level_max = p_reader.ReadInt32();
		info_mob_count = p_reader.ReadInt32();
		info_arrow_count = p_reader.ReadInt32();
		info_appear_type = (ZENVOVIA.e_mob_appear_type)p_reader.ReadByte();
		info_expired_time = p_reader.ReadSingle();
		info_value_type = (ZENVOVIA.e_cost_type)p_reader.ReadByte();
		info_value = p_reader.ReadInt32();
		info_value_consume = p_reader.ReadInt32();
		info_reward = p_reader.ReadInt32();
		// A count of 0 or less reads no targets, and read_file adds them to what the list already
		// holds.
		int count = p_reader.ReadInt32();
		for (int i = 0; i < count; ++i)
		{
			ZENVOVIA.buff_target target = new ZENVOVIA.buff_target();
			target.read_file(p_reader);
			_lst_target.Add(target);
		}
	}
}
