/*
 * Describes one scene entry: its type, cost, element, quest and category links, reward, name key,
 * atlas and sprite resources, ids to preload, and next and previous links. write_file and
 * read_file share one binary order in which the three enums are narrowed to single bytes. The
 * preload list is stored as a count followed by that many Int32 values. get_name treats the int
 * info_name as a key for table_string.singleton rather than holding text itself.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ZENVOVIA;

public class scene_info
{
	public scene_info()
	{
	}

	public string get_name()
	{
		string @string = table_string.singleton.get_string_by_key(this.info_name);
		return @string;
	}

	public void write_file(BinaryWriter p_writer)
	{
		// The byte cast keeps only the low 8 bits. An enum value outside 0 to 255 would be written
		// as a different number and read back as a different member.
		p_writer.Write((byte)this.info_type);
		p_writer.Write(this.info_id);
		p_writer.Write(this.info_cost);
		p_writer.Write((byte)this.info_elem);
		p_writer.Write(this.info_mon_group_id);
		p_writer.Write(this.info_quest_id);
		p_writer.Write((byte)this.info_large_category);
		p_writer.Write(this.info_medium_category);
		p_writer.Write(this.info_small_category);
		p_writer.Write(this.info_exp);
		p_writer.Write(this.info_reward_group);
		p_writer.Write(this.info_name);
		p_writer.Write(this.info_difficulty);
		p_writer.Write(this.info_atlas);
		p_writer.Write(this.info_icon);
		p_writer.Write(this.info_sc_name);
		p_writer.Write(this.info_atlas_load);
		p_writer.Write(this.info_Sprite);
		// The count is written before the items so read_file knows how many Int32 values follow.
		// An empty list writes just 0.
		p_writer.Write(this._lst_preload.Count);
		for (int i = 0; i < this._lst_preload.Count; i++)
		{
			p_writer.Write(this._lst_preload[i]);
		}
		p_writer.Write(this.info_next);
		p_writer.Write(this.info_previous);
		p_writer.Write(this.info_episode_title);
		p_writer.Write(this.info_preview);
		p_writer.Write(this.info_explaination);
		p_writer.Write(this._episode_id);
	}

	public void read_file(BinaryReader p_reader)
	{
		this.info_type = (e_scene_type)p_reader.ReadByte();
		this.info_id = p_reader.ReadInt32();
		this.info_cost = p_reader.ReadInt32();
		this.info_elem = (e_elem)p_reader.ReadByte();
		this.info_mon_group_id = p_reader.ReadInt32();
		this.info_quest_id = p_reader.ReadInt32();
		this.info_large_category = (e_quest_type)p_reader.ReadByte();
		this.info_medium_category = p_reader.ReadInt32();
		this.info_small_category = p_reader.ReadInt32();
		this.info_exp = p_reader.ReadInt32();
		this.info_reward_group = p_reader.ReadInt32();
		this.info_name = p_reader.ReadInt32();
		this.info_difficulty = p_reader.ReadString();
		this.info_atlas = p_reader.ReadString();
		this.info_icon = p_reader.ReadString();
		this.info_sc_name = p_reader.ReadString();
		this.info_atlas_load = p_reader.ReadInt32();
		this.info_Sprite = p_reader.ReadString();
		// Appends to _lst_preload without clearing it. Reading into an instance that already holds
		// ids keeps the old ones ahead of the new ones.
		int num = p_reader.ReadInt32();
		for (int i = 0; i < num; i++)
		{
			int item = p_reader.ReadInt32();
			this._lst_preload.Add(item);
		}
		this.info_next = p_reader.ReadInt32();
		this.info_previous = p_reader.ReadInt32();
		this.info_episode_title = p_reader.ReadInt32();
		this.info_preview = p_reader.ReadInt32();
		this.info_explaination = p_reader.ReadInt32();
		this._episode_id = p_reader.ReadInt32();
	}

	public void set_type(string p_type)
	{
	}

	/// <summary>
	/// Several fields start at -1 or _e_invalid rather than 0 until read_file overwrites them.
	/// </summary>
	public e_scene_type info_type = e_scene_type._e_invalid;

	public int info_id;

	public int info_cost;

	public e_elem info_elem;

	public int info_mon_group_id;

	public int info_quest_id = -1;

	public e_quest_type info_large_category;

	public int info_medium_category = -1;

	public int info_small_category = -1;

	public int info_exp = -1;

	public int info_reward_group;

	public int info_name;

	public string info_difficulty = string.Empty;

	public string info_atlas = string.Empty;

	public string info_icon = string.Empty;

	public string info_sc_name = string.Empty;

	public int info_atlas_load;

	public string info_Sprite = string.Empty;

	public List<int> _lst_preload = new List<int>();

	public int info_next;

	public int info_previous;

	public int info_episode_title;

	public int info_preview;

	public int info_explaination;

	public int _episode_id;
}
