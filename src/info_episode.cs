using System.IO;

/// <summary>
/// An episode dungeon: its quest and the quest that must be cleared before it (0 = none).
/// </summary>
public class info_episode
{
	public int info_quest_id;
	public int info_request_quest;

	public void write_file(BinaryWriter p_writer)
	{
		p_writer.Write(info_quest_id);
		p_writer.Write(info_request_quest);
	}

	public void read_file(BinaryReader p_reader)
	{
		info_quest_id = p_reader.ReadInt32();
		info_request_quest = p_reader.ReadInt32();
	}
}
