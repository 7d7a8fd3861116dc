using System.IO;

/// <summary>
/// One row of an enemy package: an enemy of a spawn group with its cumulative chance. The
/// package key is stored by table_enemy before each package's rows.
/// </summary>
public class info_enemy_package
{
	public int info_id;
	public int info_group_id;
	public int info_enemy_id;
	public int info_prob; // 누적 확률 (1000000 = 100%)

	public void write_file(BinaryWriter p_writer)
	{
		p_writer.Write(info_id);
		p_writer.Write(info_group_id);
		p_writer.Write(info_enemy_id);
		p_writer.Write(info_prob);
	}

	public void read_file(BinaryReader p_reader)
	{
		info_id = p_reader.ReadInt32();
		info_group_id = p_reader.ReadInt32();
		info_enemy_id = p_reader.ReadInt32();
		info_prob = p_reader.ReadInt32();
	}
}
