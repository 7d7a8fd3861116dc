/*
 * Holds one character table row and writes or reads it as a fixed sequence of Int32 values and
 * strings through BinaryWriter and BinaryReader. read_file consumes fields in exactly the order
 * write_file emits them, so both lists must change together, or every later field shifts by one
 * slot.
 */
using System.IO;

public class data_char
{
	public int _index = 0;
	public int _class = 0;
	public int _container = 0;
	public int _avatar = 0;
	public int _weapon = 0;
	public int _armor = 0;
	/// <summary>
	/// This field is not part of the stream. write_file skips it, and read_file leaves it at its
	/// current value, which is 0 for a new instance.
	/// </summary>
	public int _accessories = 0;
	public int _skill_base = 0;
	public int _skill_active = 0;
	public int _skill_passive = 0;

	public string _name = string.Empty;
	public string _name_eng = string.Empty;
	public int _level = 0;
	public int _grade = 0;
	public int _phy_atk = 0;
	public int _phy_def = 0;
	public int _mag_atk = 0;
	public int _mag_def = 0;
	public int _phy_con = 0;
	public int _mag_con = 0;
	
	public int _amplify_fire = 0;
	public int _amplify_water = 0;
	public int _amplify_thunder = 0;
	public int _resist_fire = 0;
	public int _resist_water = 0;
	public int _resist_thunder = 0;

	public int _hp_max = 0;

	public int _skill_id_01 = 0;
	public int _chance_01 = 0;
	public int _skill_id_02 = 0;
	public int _chance_02 = 0;
	public int _skill_id_03 = 0;
	public int _chance_03 = 0;

	public int _price_type = 0;
	public int _price = 0;
	public int _req_gup = 0;
	public int _offer_gup = 0;
	public int _req_exp = 0;
	public int _char_script = 0;
	public int _res_idx = 0;

	public data_char()
	{
	}
	
	/// <summary>
	/// Each int is written as four little-endian bytes.
	/// </summary>
	public void write_file(BinaryWriter p_writer)
	{
		p_writer.Write(_index);
		p_writer.Write(_class);
		p_writer.Write(_container);
		p_writer.Write(_avatar);
		p_writer.Write(_weapon);
		p_writer.Write(_armor);
		p_writer.Write(_skill_base);
		p_writer.Write(_skill_active);
		p_writer.Write(_skill_passive);
		// Strings are written length-prefixed in UTF-8. Writing a null string throws, so both
		// names must stay non-null; they start as empty strings.
		p_writer.Write(_name);
		p_writer.Write(_name_eng);
		p_writer.Write(_level);
		p_writer.Write(_grade);
		p_writer.Write(_phy_atk);
		p_writer.Write(_phy_def);
		p_writer.Write(_mag_atk);
		p_writer.Write(_mag_def);
		p_writer.Write(_phy_con);
		p_writer.Write(_mag_con);
		p_writer.Write(_amplify_fire);
		p_writer.Write(_amplify_water);
		p_writer.Write(_amplify_thunder);
		p_writer.Write(_resist_fire);
		p_writer.Write(_resist_water);
		p_writer.Write(_resist_thunder);
		p_writer.Write(_hp_max);
		p_writer.Write(_skill_id_01);
		p_writer.Write(_chance_01);
		p_writer.Write(_skill_id_02);
		p_writer.Write(_chance_02);
		p_writer.Write(_skill_id_03);
		p_writer.Write(_chance_03);

		p_writer.Write(_price_type);
		p_writer.Write(_price);
		p_writer.Write(_req_gup);
		p_writer.Write(_offer_gup);
		p_writer.Write(_req_exp);

		p_writer.Write(_char_script);
		p_writer.Write(_res_idx);
	}
	
	/// <summary>
	/// There is no version or length marker. A stream that ends early throws EndOfStreamException
	/// partway through, leaving the fields read so far already overwritten.
	/// </summary>
	public void read_file(BinaryReader p_reader)
	{
		_index = p_reader.ReadInt32();
		_class = p_reader.ReadInt32();
		_container = p_reader.ReadInt32();
		_avatar = p_reader.ReadInt32();
		_weapon = p_reader.ReadInt32();
		_armor = p_reader.ReadInt32();
		_skill_base = p_reader.ReadInt32();
		_skill_active = p_reader.ReadInt32();
		_skill_passive = p_reader.ReadInt32();
		_name = p_reader.ReadString();
		_name_eng = p_reader.ReadString();
		_level = p_reader.ReadInt32();
		_grade = p_reader.ReadInt32();
		_phy_atk = p_reader.ReadInt32();
		_phy_def = p_reader.ReadInt32();
		_mag_atk = p_reader.ReadInt32();
		_mag_def = p_reader.ReadInt32();
		_phy_con = p_reader.ReadInt32();
		_mag_con = p_reader.ReadInt32();
		_amplify_fire = p_reader.ReadInt32();
		_amplify_water = p_reader.ReadInt32();
		_amplify_thunder = p_reader.ReadInt32();
		_resist_fire = p_reader.ReadInt32();
		_resist_water = p_reader.ReadInt32();
		_resist_thunder = p_reader.ReadInt32();
		_hp_max = p_reader.ReadInt32();
		_skill_id_01 = p_reader.ReadInt32();
		_chance_01 = p_reader.ReadInt32();
		_skill_id_02 = p_reader.ReadInt32();
		_chance_02 = p_reader.ReadInt32();
		_skill_id_03 = p_reader.ReadInt32();
		_chance_03 = p_reader.ReadInt32();

		_price_type = p_reader.ReadInt32();
		_price = p_reader.ReadInt32();
		_req_gup = p_reader.ReadInt32();
		_offer_gup = p_reader.ReadInt32();
		_req_exp = p_reader.ReadInt32();

		_char_script = p_reader.ReadInt32();
		_res_idx = p_reader.ReadInt32();
	}
}
