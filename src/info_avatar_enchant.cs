/*
 * Holds one row of avatar enchant stat values: an int id followed by nine float stats. write_file
 * emits the id as a 32-bit int and each stat as a 4-byte single, and read_file reads them back in
 * the same order. Each record is therefore 40 bytes.
 */
using UnityEngine;
using System.IO;

public class info_avatar_enchant {
	public int info_id;

	/// <summary>
	/// These stats are floats, while info_avatar keeps the matching base stats as ints.
	/// </summary>
	public float info_ATK;
	public float info_PHY_DEF;
	public float info_MAG_DEF;
	public float info_HP;

	public float info_RECOVERY_HP; // bonus 20130716
	public float info_critical_damage; // bonus 20130716
	public float info_critical_rate; // bonus 20130716
	public float info_dodge_rate; // bonus 20130716
	
	public float info_hit_rate; // bonus 20130716

	public void write_file(BinaryWriter p_writer)
	{
		p_writer.Write(info_id);
		p_writer.Write(info_ATK);
		p_writer.Write(info_PHY_DEF);
		p_writer.Write(info_MAG_DEF);
		p_writer.Write(info_HP);
		p_writer.Write(info_RECOVERY_HP);
		p_writer.Write(info_critical_damage);
		p_writer.Write(info_critical_rate);
		p_writer.Write(info_dodge_rate);
		p_writer.Write(info_hit_rate);
	}

	public void read_file(BinaryReader p_reader)
	{
		info_id = p_reader.ReadInt32();
		info_ATK = p_reader.ReadSingle();
		info_PHY_DEF = p_reader.ReadSingle();
		info_MAG_DEF = p_reader.ReadSingle();
		info_HP = p_reader.ReadSingle();
		info_RECOVERY_HP = p_reader.ReadSingle();
		info_critical_damage = p_reader.ReadSingle();
		info_critical_rate = p_reader.ReadSingle();
		info_dodge_rate = p_reader.ReadSingle();
		info_hit_rate = p_reader.ReadSingle();
	}
}
