using System.IO;

/// <summary>
/// A first-purchase offer, once per account or once per day.
/// </summary>
public class info_first_purchase
{
	public int info_id;
	public ZENVOVIA.e_first_purchase_type _type;

	public void write_file(BinaryWriter p_writer)
	{
		p_writer.Write(info_id);
		p_writer.Write((byte)_type);
	}

	public void read_file(BinaryReader p_reader)
	{
		info_id = p_reader.ReadInt32();
		_type = (ZENVOVIA.e_first_purchase_type)p_reader.ReadByte();
	}
}
