using System.IO;

/// <summary>
/// One row of a gachapon package: which pool (avatar or item group) it draws from and its
/// cumulative chance. table_gachapon stores the package key before each package's rows.
/// </summary>
public class info_gachapon_package
{
	public ZENVOVIA.e_package_drop info_drop_type;
	public int info_drop_group_id;
	public int info_prob;

	public void write_file(BinaryWriter p_writer)
	{
		p_writer.Write((byte)info_drop_type);
		p_writer.Write(info_drop_group_id);
		p_writer.Write(info_prob);
	}

	public void read_file(BinaryReader p_reader)
	{
		info_drop_type = (ZENVOVIA.e_package_drop)p_reader.ReadByte();
		info_drop_group_id = p_reader.ReadInt32();
		info_prob = p_reader.ReadInt32();
	}
}
