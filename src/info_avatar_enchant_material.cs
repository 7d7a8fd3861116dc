/*
 * Holds one enchant material row: ids, the current enchant grade, a fixed-length array of consumed
 * item ids, a cost type stored as one byte, and a cost. Both methods loop over the array's length,
 * so the record size depends on Constant.Logic._max_number_of_enchant_material. Changing that
 * constant makes older files read out of step.
 */
using UnityEngine;
using System.IO;

public class info_avatar_enchant_material {
	/// <summary>
	/// ID 오름차순으로 정렬된 레벨당 요구 아이템 데이터입니다
	/// </summary>
	public int info_id;
	public int info_enchant_id;
    public int info_current_enchant_grade;
    /// <summary>
    /// Allocated at full length on construction. read_file fills every slot and never resizes the
    /// array.
    /// </summary>
    public int[] info_consume_item_id = new int[Constant.Logic._max_number_of_enchant_material];
    public ZENVOVIA.e_cost_type	info_cost_type;
    public int	info_cost;

    public void write_file(BinaryWriter p_writer)
    {
		p_writer.Write(info_id);
		p_writer.Write(info_enchant_id);
		p_writer.Write(info_current_enchant_grade);
        for (int i = 0; i < info_consume_item_id.Length; i++)
        {
            p_writer.Write(info_consume_item_id[i]);
        }
		p_writer.Write((byte)info_cost_type);
		p_writer.Write(info_cost);
    }

    public void read_file(BinaryReader p_reader)
    {
		info_id = p_reader.ReadInt32();
		info_enchant_id = p_reader.ReadInt32();
		info_current_enchant_grade = p_reader.ReadInt32();

        for (int i = 0; i < info_consume_item_id.Length; i++) 
        {
            info_consume_item_id[i] = 0;
        }

        for (int i = 0; i < info_consume_item_id.Length; i++) 
        {
            info_consume_item_id[i] = p_reader.ReadInt32();
        }

		info_cost_type = (ZENVOVIA.e_cost_type)p_reader.ReadByte();
		info_cost = p_reader.ReadInt32();
    }
}
