using System.IO;

/// <summary>
/// One gold shop row: the item (by table id) it sells and the enchant level it adds.
/// </summary>
public class info_gold_shop
{
	public int info_id;
	public int info_item_code_level;
	public int info_item_add_level;

	public void write_file(BinaryWriter p_writer)
	{
		p_writer.Write(info_id);
		p_writer.Write(info_item_code_level);
		p_writer.Write(info_item_add_level);
	}

	public void read_file(BinaryReader p_reader)
	{
		info_id = p_reader.ReadInt32();
		info_item_code_level = p_reader.ReadInt32();
		info_item_add_level = p_reader.ReadInt32();
	}
}
