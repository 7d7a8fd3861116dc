using System.IO;

/// <summary>
/// An outland stage and its quest; _info_quest is looked up by table_outland on load and is not
/// stored.
/// </summary>
public class info_outland
{
	public int info_id;
	public int info_quest;
	public info_quest _info_quest;

	public void write_file(BinaryWriter p_writer)
	{
		p_writer.Write(info_id);
		p_writer.Write(info_quest);
	}

	public void read_file(BinaryReader p_reader)
	{
		info_id = p_reader.ReadInt32();
		info_quest = p_reader.ReadInt32();
	}
}
