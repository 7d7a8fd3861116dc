/*
 * One row of the avatar enchant price table: a target enchant step, then one 32-bit price for each
 * slot of an array sized by Constant.Logic._max_grade. Both methods write and read in that same
 * order, so the row length follows the constant.
 */
using System.IO;

/// <summary>
/// 아바타 강화비용 table 의 1줄 데이터입니다.
/// </summary>
public class info_avatar_enchant_price
{
	public int _target_enchant_step;
	public int[] _price_with_avatar_grade = new int[Constant.Logic._max_grade];

	public void write_file(BinaryWriter p_writer)
	{
		p_writer.Write(_target_enchant_step);
		for (int i = 0; i < _price_with_avatar_grade.Length; i++)
		{
			p_writer.Write(_price_with_avatar_grade[i]);
		}
	}

	public void read_file(BinaryReader p_reader)
	{
		_target_enchant_step = p_reader.ReadInt32();
		for (int i = 0; i < _price_with_avatar_grade.Length; i++)
		{
			_price_with_avatar_grade[i] = p_reader.ReadInt32();
		}
	}
}
