/*
 * Represents one NPC row: identity, level and grade, physical and magical attack, defense and con,
 * three elemental amplify and three resist values, max HP, three skill-chance pairs, and exp, gold
 * and loot rewards. The two methods move 29 fields in one fixed order, all Int32 except the two
 * name strings. Adding or reordering a field means changing both methods together, and data
 * written in the old order will no longer read back correctly.
 */
using System.IO;
using qualalio;
using ZENVOVIA;

public class data_npc
{
	public data_npc()
	{
	}

	/// <summary>
	/// _name and _name_eng have no default value, unlike the other row classes here. They must be
	/// set before writing, because BinaryWriter rejects a null string.
	/// </summary>
	public void write_file(BinaryWriter p_writer)
	{
		p_writer.Write(this._id);
		p_writer.Write(this._name);
		p_writer.Write(this._name_eng);
		p_writer.Write(this._level);
		p_writer.Write(this._entity_type);
		p_writer.Write(this._grade);
		p_writer.Write(this._phy_atk);
		p_writer.Write(this._phy_def);
		p_writer.Write(this._mag_atk);
		p_writer.Write(this._mag_def);
		p_writer.Write(this._phy_con);
		p_writer.Write(this._mag_con);
		p_writer.Write(this._amplify_fire);
		p_writer.Write(this._amplify_water);
		p_writer.Write(this._amplify_thunder);
		p_writer.Write(this._resist_fire);
		p_writer.Write(this._resist_water);
		p_writer.Write(this._resist_thunder);
		// Max HP comes after the three resist values and before the skill entries. Each skill id
		// is followed directly by its chance.
		p_writer.Write(this._hp_max);
		p_writer.Write(this._skill_id_01);
		p_writer.Write(this._chance_01);
		p_writer.Write(this._skill_id_02);
		p_writer.Write(this._chance_02);
		p_writer.Write(this._skill_id_03);
		p_writer.Write(this._chance_03);
		p_writer.Write(this._offer_exp);
		p_writer.Write(this._offer_gold);
		p_writer.Write(this._loot_item_prob);
		p_writer.Write(this._res_idx);
	}

	public void read_file(BinaryReader p_reader)
	{
		this._id = p_reader.ReadInt32();
		this._name = p_reader.ReadString();
		this._name_eng = p_reader.ReadString();
		this._level = p_reader.ReadInt32();
		this._entity_type = p_reader.ReadInt32();
		this._grade = p_reader.ReadInt32();
		this._phy_atk = p_reader.ReadInt32();
		this._phy_def = p_reader.ReadInt32();
		this._mag_atk = p_reader.ReadInt32();
		this._mag_def = p_reader.ReadInt32();
		this._phy_con = p_reader.ReadInt32();
		this._mag_con = p_reader.ReadInt32();
		this._amplify_fire = p_reader.ReadInt32();
		this._amplify_water = p_reader.ReadInt32();
		this._amplify_thunder = p_reader.ReadInt32();
		this._resist_fire = p_reader.ReadInt32();
		this._resist_water = p_reader.ReadInt32();
		this._resist_thunder = p_reader.ReadInt32();
		this._hp_max = p_reader.ReadInt32();
		this._skill_id_01 = p_reader.ReadInt32();
		this._chance_01 = p_reader.ReadInt32();
		this._skill_id_02 = p_reader.ReadInt32();
		this._chance_02 = p_reader.ReadInt32();
		this._skill_id_03 = p_reader.ReadInt32();
		this._chance_03 = p_reader.ReadInt32();
		this._offer_exp = p_reader.ReadInt32();
		this._offer_gold = p_reader.ReadInt32();
		this._loot_item_prob = p_reader.ReadInt32();
		this._res_idx = p_reader.ReadInt32();
	}

	public int _id;

	public string _name;

	public string _name_eng;

	public int _level;

	public int _entity_type;

	public int _grade;

	public int _phy_atk;

	public int _phy_def;

	public int _mag_atk;

	public int _mag_def;

	public int _phy_con;

	public int _mag_con;

	public int _amplify_fire;

	public int _amplify_water;

	public int _amplify_thunder;

	public int _resist_fire;

	public int _resist_water;

	public int _resist_thunder;

	public int _hp_max;

	public int _skill_id_01;

	public int _chance_01;

	public int _skill_id_02;

	public int _chance_02;

	public int _skill_id_03;

	public int _chance_03;

	public int _offer_exp;

	public int _offer_gold;

	public int _loot_item_prob;

	public int _res_idx;
}
