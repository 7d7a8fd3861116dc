using System.IO;

/// <summary>
/// One row of a reward package: what a spawn group drops (avatar, item, gachapon...) and its
/// cumulative chance. table_reward stores the package key before each package's rows.
/// </summary>
public class info_reward_package
{
	public int info_package_id;
	public int info_group_id;
	public ZENVOVIA.e_package_drop info_drop_type;
	public int info_drop_id;
	public int info_prob; // 누적 확률 (1000000 = 100%)

	public void write_file(BinaryWriter p_writer)
	{
		p_writer.Write(info_package_id);
		p_writer.Write(info_group_id);
		p_writer.Write((byte)info_drop_type);
		p_writer.Write(info_drop_id);
		p_writer.Write(info_prob);
	}

	public void read_file(BinaryReader p_reader)
	{
		info_package_id = p_reader.ReadInt32();
		info_group_id = p_reader.ReadInt32();
		info_drop_type = (ZENVOVIA.e_package_drop)p_reader.ReadByte();
		info_drop_id = p_reader.ReadInt32();
		info_prob = p_reader.ReadInt32();
	}
}
