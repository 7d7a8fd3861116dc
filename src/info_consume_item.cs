using System.IO;
using System.Collections.Generic;

/// <summary>
/// One consume item (rune, material...): grade, level needed, price, look, the stats it adds and the
/// buffs it gives. Stats are floats; the buffs are stored last, as a count and the targets.
/// </summary>
public class info_consume_item
{
	public int info_id;
	public int info_name_id;
	public int info_desc_id;
	public int info_consume_grade;
	public int info_level;
	public int info_resell_price;
	public int info_atlas;
	public string info_icon = string.Empty;
	public float info_atk_speed_rate;
	public float info_ATK;
	public float info_PHY_DEF;
	public float info_MAG_DEF;
	public float info_HP;
	public float info_RECOVERY_HP;
	public float info_critical_damage;
	public float info_critical_rate;
	public float info_dodge_rate;
	public float info_hit_rate;
	public List<ZENVOVIA.buff_target> _lst_target = new List<ZENVOVIA.buff_target>();

	public string get_name()
	{
		return table_string.singleton.get_string_by_key(info_name_id);
	}

	/// <summary>
	/// The texts of the item's buffs at level 1, one a line, as util_consume_item lists a consume
	/// item's buffs; buffs without a buff string are left out.
	/// </summary>
	public string get_item_buff_desc()
	{
		List<string> lst_text = new List<string>();
		foreach (ZENVOVIA.buff_target target in _lst_target)
		{
			info_buff buff = table_buff.singleton.find_buff(target._buff);
			if (null == buff)
				continue;

			data_dgs_string dgs = table_buff_string.singleton.find_info(buff.info_desc_id);
			if (null == dgs)
				continue;

			lst_text.Add(target.get_complete_text_with_skill_level(dgs, 1));
		}
		return string.Join("\n", lst_text.ToArray());
	}

	public void write_file(BinaryWriter p_writer)
	{
		p_writer.Write(info_id);
		p_writer.Write(info_name_id);
		p_writer.Write(info_desc_id);
		p_writer.Write(info_consume_grade);
		p_writer.Write(info_level);
		p_writer.Write(info_resell_price);
		p_writer.Write(info_atlas);
		p_writer.Write(info_icon);
		p_writer.Write(info_atk_speed_rate);
		p_writer.Write(info_ATK);
		p_writer.Write(info_PHY_DEF);
		p_writer.Write(info_MAG_DEF);
		p_writer.Write(info_HP);
		p_writer.Write(info_RECOVERY_HP);
		p_writer.Write(info_critical_damage);
		p_writer.Write(info_critical_rate);
		p_writer.Write(info_dodge_rate);
		p_writer.Write(info_hit_rate);
		p_writer.Write(_lst_target.Count);
		foreach (ZENVOVIA.buff_target target in _lst_target)
		{
			target.write_file(p_writer);
		}
	}

	public void read_file(BinaryReader p_reader)
	{
		info_id = p_reader.ReadInt32();
		info_name_id = p_reader.ReadInt32();
		info_desc_id = p_reader.ReadInt32();
		info_consume_grade = p_reader.ReadInt32();
		info_level = p_reader.ReadInt32();
		info_resell_price = p_reader.ReadInt32();
		info_atlas = p_reader.ReadInt32();
		info_icon = p_reader.ReadString();
		info_atk_speed_rate = p_reader.ReadSingle();
		info_ATK = p_reader.ReadSingle();
		info_PHY_DEF = p_reader.ReadSingle();
		info_MAG_DEF = p_reader.ReadSingle();
		info_HP = p_reader.ReadSingle();
		info_RECOVERY_HP = p_reader.ReadSingle();
		info_critical_damage = p_reader.ReadSingle();
		info_critical_rate = p_reader.ReadSingle();
		info_dodge_rate = p_reader.ReadSingle();
		info_hit_rate = p_reader.ReadSingle();
		int count = p_reader.ReadInt32();
		for (int i = 0; i < count; ++i)
		{
			ZENVOVIA.buff_target target = new ZENVOVIA.buff_target();
			target.read_file(p_reader);
			_lst_target.Add(target);
		}
	}
}
