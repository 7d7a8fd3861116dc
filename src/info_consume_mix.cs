using System.IO;
using System.Collections.Generic;

/// <summary>
/// The recipe of a consume item: the materials (consume item id and count) it is mixed from,
/// stored as a count and the pairs.
/// </summary>
public class info_consume_mix
{
	public class _data_mix
	{
		public int info_material_consume_item;
		public int info_material_consume_count;
	}

	public int info_consume_id;
	public List<_data_mix> _lst_data = new List<_data_mix>();

	public void write_file(BinaryWriter p_writer)
	{
		p_writer.Write(info_consume_id);
		p_writer.Write(_lst_data.Count);
		foreach (_data_mix data in _lst_data)
		{
			p_writer.Write(data.info_material_consume_item);
			p_writer.Write(data.info_material_consume_count);
		}
	}

	public void read_file(BinaryReader p_reader)
	{
		info_consume_id = p_reader.ReadInt32();
		int count = p_reader.ReadInt32();
		for (int i = 0; i < count; ++i)
		{
			_data_mix data = new _data_mix();
			data.info_material_consume_item = p_reader.ReadInt32();
			data.info_material_consume_count = p_reader.ReadInt32();
			_lst_data.Add(data);
		}
	}
}
