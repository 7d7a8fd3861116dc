using System.IO;

/// <summary>
/// One hidden dungeon reward; table_hidden_dungeon groups them by info_reward_group.
/// </summary>
public class info_hidden_dungeon_reward
{
	public int info_reward_group;

	public void write_file(BinaryWriter p_writer)
	{
		p_writer.Write(info_reward_group);
	}

	public void read_file(BinaryReader p_reader)
	{
		info_reward_group = p_reader.ReadInt32();
	}
}
