/*
 * Defines one enemy row of ten integers followed by a resource name string. write_file and
 * read_file must keep the same field order, because the table file has no field tags and any
 * mismatch shifts every later value.
 */
using System.IO;
using System.Collections.Generic;
using UnityEngine;

public class info_enemy
{
	public int						info_id;                                       // ID                                              PK
	public int						info_name_id;                                  // 이름 IDX
	public int						info_avatar_id;                                // 아바타 ID
	public int						info_max_hp;                                   // 최대 HP
	public int						info_demage;                                   // 공격력
	public int						info_grade;                                    // 랭크
	public int						info_weapon_id;                                // 무기 ID
	public int						info_reward_gold;                              // 보상 골드
	public int						info_reward_ruby;                              // 보상 루비
	public int						info_reward_stamina;                           // 보상 스테미나
	public string					info_res_name;                                 // resource name

	public info_enemy() { }

	public void write_file(BinaryWriter p_writer)
	{
		p_writer.Write(info_id);
		p_writer.Write(info_name_id);
		p_writer.Write(info_avatar_id);
		p_writer.Write(info_max_hp);
		p_writer.Write(info_demage);
		p_writer.Write(info_grade);
		p_writer.Write(info_weapon_id);
		p_writer.Write(info_reward_gold);
		p_writer.Write(info_reward_ruby);
		p_writer.Write(info_reward_stamina);

		// BinaryWriter writes the string with a length prefix, which ReadString below consumes; a
		// null info_res_name makes Write throw.
		p_writer.Write(info_res_name);
	}

	public void read_file(BinaryReader p_reader)
	{
		// Reads in exactly the order write_file writes. table_enemy.load_data calls this once per
		// row and keys the result by info_id.
		info_id = p_reader.ReadInt32();
		info_name_id = p_reader.ReadInt32();
		info_avatar_id = p_reader.ReadInt32();
		info_max_hp = p_reader.ReadInt32();
		info_demage = p_reader.ReadInt32();
		info_grade = p_reader.ReadInt32();
		info_weapon_id = p_reader.ReadInt32();
		info_reward_gold = p_reader.ReadInt32();
		info_reward_ruby = p_reader.ReadInt32();
		info_reward_stamina = p_reader.ReadInt32();

		info_res_name = p_reader.ReadString();
	}

	public void build_pre_load()
	{
		if (info_avatar_id <= 0)
			return;

		info_avatar pInfoAvatar = table_avatar.singleton.find_avatar(info_avatar_id);
		if (pInfoAvatar == null)
			return;
	}

	public List<skill_data> get_skill_data_list()
	{
		return null;
	}
}
