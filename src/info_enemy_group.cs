using System.IO;

/// <summary>
/// An enemy group: the enemy ids it holds, stored as a count and the ids.
/// </summary>
public class info_enemy_group
{
	public int info_id;
	public int[] info_enemy = new int[0];

	public void write_file(BinaryWriter p_writer)
	{
		p_writer.Write(info_id);
		p_writer.Write(info_enemy.Length);
		foreach (int id in info_enemy)
		{
			p_writer.Write(id);
		}
	}

	public void read_file(BinaryReader p_reader)
	{
		info_id = p_reader.ReadInt32();
		info_enemy = new int[p_reader.ReadInt32()];
		for (int i = 0; i < info_enemy.Length; ++i)
		{
			info_enemy[i] = p_reader.ReadInt32();
		}
	}
}
