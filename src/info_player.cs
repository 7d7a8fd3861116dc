using System.IO;

/// <summary>
/// One player rank and the total exp that reaches it; info_need_exp is worked out by table_player
/// on load and is not stored.
/// </summary>
public class info_player
{
	public int info_rank;
	public int info_total_exp;
	public int info_need_exp;

	public void write_file(BinaryWriter p_writer)
	{
		p_writer.Write(info_rank);
		p_writer.Write(info_total_exp);
	}

	public void read_file(BinaryReader p_reader)
	{
		info_rank = p_reader.ReadInt32();
		info_total_exp = p_reader.ReadInt32();
	}
}
