using System.IO;

/// <summary>
/// One avatar of a gachapon avatar pool with its cumulative chance; the pool key is stored by
/// table_gachapon before each pool's rows.
/// </summary>
public class info_avatar_group
{
	public int info_avatar_id;
	public int info_prob;

	public void write_file(BinaryWriter p_writer)
	{
		p_writer.Write(info_avatar_id);
		p_writer.Write(info_prob);
	}

	public void read_file(BinaryReader p_reader)
	{
		info_avatar_id = p_reader.ReadInt32();
		info_prob = p_reader.ReadInt32();
	}
}
