/*
 * Holds one avatar set row: release mode, name id, five avatar slots, a quest id, a fixed array of
 * skill ids, a set hero type and a description id. write_file and read_file move these in one
 * fixed order, with the two enums stored as single bytes. read_file also adds the five slot ids to
 * _lst_slot in slot order. get_avatar_id_by_index maps an index from 0 to 4 onto the slot fields.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class info_avatar_set {
	public int   info_id;
	public ZENVOVIA.e_collection_type  info_release;
	public int   info_name_id;

    public int	 info_slot_1;
    public int	 info_slot_2;
    public int	 info_slot_3;
    public int	 info_slot_4;
    public int	 info_slot_5;

    /// <summary>
    /// Not written by write_file. It is filled only from the slot values that read_file reads.
    /// </summary>
    public List<int> _lst_slot = new List<int>();

	public int			info_quest_id;

	public int[]		info_skill = new int[Constant.SetSkillList._number_of_count];

    public ZENVOVIA.e_sethero_type info_sethero;

	public int info_desc_id;

	public void write_file(BinaryWriter p_writer)
	{
		p_writer.Write(info_id);
		p_writer.Write((byte)info_release);
		p_writer.Write(info_name_id);

        p_writer.Write(info_slot_1);
        p_writer.Write(info_slot_2);
        p_writer.Write(info_slot_3);
        p_writer.Write(info_slot_4);
        p_writer.Write(info_slot_5);

		p_writer.Write(info_quest_id);

		// The loops run to Constant.SetSkillList._number_of_count rather than info_skill.Length.
		// Both equal the same constant as long as the array keeps its initial size.
		for(int i=0; i < Constant.SetSkillList._number_of_count; i++)
		{
			p_writer.Write(info_skill[i]);
		}
		
		p_writer.Write((byte)info_sethero);

		p_writer.Write(info_desc_id);
	}

	public void read_file(BinaryReader p_reader)
	{
		info_id = p_reader.ReadInt32();
		info_release = (ZENVOVIA.e_collection_type)p_reader.ReadByte();
		info_name_id = p_reader.ReadInt32();
		
		info_slot_1 = p_reader.ReadInt32();
		_lst_slot.Add(info_slot_1);
		info_slot_2 = p_reader.ReadInt32();
		_lst_slot.Add(info_slot_2);
		info_slot_3 = p_reader.ReadInt32();
		_lst_slot.Add(info_slot_3);
		info_slot_4 = p_reader.ReadInt32();
		_lst_slot.Add(info_slot_4);
		info_slot_5 = p_reader.ReadInt32();
		_lst_slot.Add(info_slot_5);

		info_quest_id = p_reader.ReadInt32();

		for(int i=0; i < Constant.SetSkillList._number_of_count; i++)
		{
			info_skill[i] = p_reader.ReadInt32();
		}
		
		info_sethero = (ZENVOVIA.e_sethero_type)p_reader.ReadByte();

		info_desc_id = p_reader.ReadInt32();
	}

	public int get_avatar_id_by_index(int p_index) {
		if(p_index == 0)
		{
			return info_slot_1;
		}else if(p_index == 1)
		{
			return info_slot_2;
		}else if(p_index == 2)
		{
			return info_slot_3;
		}else if(p_index == 3)
		{
			return info_slot_4;
		}else if(p_index == 4)
		{
			return info_slot_5;
		}else
		{
			// Any index outside 0 to 4 is reported through log_reporter and returns 0.
			log_reporter.ReportError("invalid avatar set index.");
			return 0;
		}
	}

	public static int get_max_number_of_avatar()
	{
		// Matches the five slot fields and the index range that get_avatar_id_by_index accepts.
		return 5;
	}
}
