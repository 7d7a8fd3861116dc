using System.IO;

/// <summary>
/// One gachapon, drawing from a package of table_gachapon.
/// </summary>
public class info_gachapon
{
	public int info_id;
	public int info_package_id;

	public void write_file(BinaryWriter p_writer)
	{
		p_writer.Write(info_id);
		p_writer.Write(info_package_id);
	}

	public void read_file(BinaryReader p_reader)
	{
		info_id = p_reader.ReadInt32();
		info_package_id = p_reader.ReadInt32();
	}
}
