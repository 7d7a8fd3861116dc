using System.IO;

/// <summary>
/// One ticket shop row, keyed by id.
/// </summary>
public class info_ticket_shop
{
	public int info_id;

	public void write_file(BinaryWriter p_writer)
	{
		p_writer.Write(info_id);
	}

	public void read_file(BinaryReader p_reader)
	{
		info_id = p_reader.ReadInt32();
	}
}
