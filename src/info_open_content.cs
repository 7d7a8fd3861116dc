using System.IO;

/// <summary>
/// A content that opens at a team level.
/// </summary>
public class info_open_content
{
	public int info_id;
	public int info_team_lv;

	public void write_file(BinaryWriter p_writer)
	{
		p_writer.Write(info_id);
		p_writer.Write(info_team_lv);
	}

	public void read_file(BinaryReader p_reader)
	{
		info_id = p_reader.ReadInt32();
		info_team_lv = p_reader.ReadInt32();
	}
}
