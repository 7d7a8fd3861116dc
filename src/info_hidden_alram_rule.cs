using System.IO;

/// <summary>
/// The chance (per mille) of the hidden dungeon alert for a grade.
/// </summary>
public class info_hidden_alram_rule
{
	public int info_grade;
	public int info_msg_prob;

	public void write_file(BinaryWriter p_writer)
	{
		p_writer.Write(info_grade);
		p_writer.Write(info_msg_prob);
	}

	public void read_file(BinaryReader p_reader)
	{
		info_grade = p_reader.ReadInt32();
		info_msg_prob = p_reader.ReadInt32();
	}
}
