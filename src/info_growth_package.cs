using System.IO;

/// <summary>
/// One level step of a growth package; the market is named as in the sheet (GOOGLE, ONESTORE,
/// APPLE, other) and level 0 is the package itself.
/// </summary>
public class info_growth_package
{
	public int info_id;
	public string info_market_type = string.Empty;
	public int info_level;

	public void write_file(BinaryWriter p_writer)
	{
		p_writer.Write(info_id);
		p_writer.Write(info_market_type);
		p_writer.Write(info_level);
	}

	public void read_file(BinaryReader p_reader)
	{
		info_id = p_reader.ReadInt32();
		info_market_type = p_reader.ReadString();
		info_level = p_reader.ReadInt32();
	}
}
