using System.IO;

/// <summary>
/// An episode group and the consume item it costs.
/// </summary>
public class info_episode_group
{
	public int info_id;
	public int info_value_consume;

	public void write_file(BinaryWriter p_writer)
	{
		p_writer.Write(info_id);
		p_writer.Write(info_value_consume);
	}

	public void read_file(BinaryReader p_reader)
	{
		info_id = p_reader.ReadInt32();
		info_value_consume = p_reader.ReadInt32();
	}
}
