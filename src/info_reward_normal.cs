using System.IO;

/// <summary>
/// One normal reward: the reward package always given (confirm) and the one the player picks
/// from (select).
/// </summary>
public class info_reward_normal
{
	public int info_id;
	public int info_confirm; // 확정 보상 패키지
	public int info_select; // 선택 보상 패키지

	public void write_file(BinaryWriter p_writer)
	{
		p_writer.Write(info_id);
		p_writer.Write(info_confirm);
		p_writer.Write(info_select);
	}

	public void read_file(BinaryReader p_reader)
	{
		info_id = p_reader.ReadInt32();
		info_confirm = p_reader.ReadInt32();
		info_select = p_reader.ReadInt32();
	}
}
