using System.IO;
using System.Collections.Generic;

/// <summary>
/// The buffs a set weapon gives the avatar whose set it belongs to, stored as a count and the
/// targets.
/// </summary>
public class info_weapon_set_buff
{
	public int info_id;
	public List<ZENVOVIA.buff_target> _lst_target = new List<ZENVOVIA.buff_target>();

	public void write_file(BinaryWriter p_writer)
	{
		p_writer.Write(info_id);
		p_writer.Write(_lst_target.Count);
		foreach (ZENVOVIA.buff_target target in _lst_target)
		{
			target.write_file(p_writer);
		}
	}

	public void read_file(BinaryReader p_reader)
	{
		info_id = p_reader.ReadInt32();
		int count = p_reader.ReadInt32();
		for (int i = 0; i < count; ++i)
		{
			ZENVOVIA.buff_target target = new ZENVOVIA.buff_target();
			target.read_file(p_reader);
			_lst_target.Add(target);
		}
	}
}
