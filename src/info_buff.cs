/*
 * Holds one buff row: ids, four enum kinds, and duration, value and probability fields, each with
 * a per-level increment, plus an interval, a duplex count, effect resource ids and start and end
 * positions. write_file and read_file share one order, with enums stored as single bytes. That
 * order places info_res and info_startbuff before info_res_end, info_endeff and info_res_start,
 * which differs from the declaration order. is_enable_by_prob treats info_probability as a value
 * out of 1000.
 */
using UnityEngine;
using System.IO;

[System.Serializable]
public class info_buff {
	public int			info_id;
	public int			info_name_id;
    public int          info_desc_id;
	public ZENVOVIA.e_buff			info_key;
	public ZENVOVIA.e_buff_type		info_type; //버프 디버프
	public ZENVOVIA.e_buff_sign		info_sign;
	public ZENVOVIA.e_buff_durable	info_durable_type; // ex) 도트성
	public float		info_duration;
	public float		info_duration_lvup;
	public int			info_interval;
	public int			info_duplex;
	public int			info_value_a;
	public float		info_value_a_lvup;
	public int			info_value_b;
	public float		info_value_b_lvup;
	public int			info_probability;
	public float		info_probability_lvup;

	public int			info_res_end; //진행이펙트
	public int			info_res_start; //진행이펙트

	/// <summary>
	/// These three defaults hold only until read_file runs, since it overwrites all of them from
	/// the stream.
	/// </summary>
	public int			info_res			= -1;
	public ZENVOVIA.e_skill_start info_startbuff		= ZENVOVIA.e_skill_start.AVA_BOT;
	public ZENVOVIA.e_skill_start info_endeff			= ZENVOVIA.e_skill_start.AVA_BOT;
    
    public void write_file(BinaryWriter p_writer) 
    {
        p_writer.Write(info_id);
        p_writer.Write(info_name_id);
        p_writer.Write(info_desc_id);
        p_writer.Write((byte)info_key);
        p_writer.Write((byte)info_type);
        p_writer.Write((byte)info_sign);
        p_writer.Write((byte)info_durable_type);
        p_writer.Write(info_duration);
        p_writer.Write(info_duration_lvup);
        p_writer.Write(info_interval);
        p_writer.Write(info_duplex);
        p_writer.Write(info_value_a);
        p_writer.Write(info_value_a_lvup);
        p_writer.Write(info_value_b);
        p_writer.Write(info_value_b_lvup);
        p_writer.Write(info_probability);
        p_writer.Write(info_probability_lvup);
        p_writer.Write(info_res);
        p_writer.Write((byte)info_startbuff);
		p_writer.Write(info_res_end);
		p_writer.Write((byte)info_endeff);
		p_writer.Write(info_res_start);
    }

    public void read_file(BinaryReader p_reader)
    {
        info_id = p_reader.ReadInt32();
        info_name_id = p_reader.ReadInt32();
        info_desc_id = p_reader.ReadInt32();
        info_key = (ZENVOVIA.e_buff)p_reader.ReadByte();
        info_type = (ZENVOVIA.e_buff_type)p_reader.ReadByte();
        info_sign = (ZENVOVIA.e_buff_sign)p_reader.ReadByte();
        info_durable_type = (ZENVOVIA.e_buff_durable)p_reader.ReadByte();
        info_duration = p_reader.ReadSingle();
        info_duration_lvup = p_reader.ReadSingle();
        info_interval = p_reader.ReadInt32();
        info_duplex = p_reader.ReadInt32();
        info_value_a = p_reader.ReadInt32();
        info_value_a_lvup = p_reader.ReadSingle();
        info_value_b = p_reader.ReadInt32();
        info_value_b_lvup = p_reader.ReadSingle();
        info_probability = p_reader.ReadInt32();
        info_probability_lvup = p_reader.ReadSingle();
        info_res = p_reader.ReadInt32();
        info_startbuff = (ZENVOVIA.e_skill_start)p_reader.ReadByte();
		info_res_end = p_reader.ReadInt32();
		info_endeff = (ZENVOVIA.e_skill_start)p_reader.ReadByte();
		info_res_start = p_reader.ReadInt32();
    }

	/// <summary>
	/// 확률에 따른 버프 등록 성공 여부를 반환한다.
	/// </summary>
	public bool is_enable_by_prob() {
		// A probability of 1000 or more always succeeds and skips the random draw.
		if(1000 <= info_probability) {
			return true;
		}
		
		// Otherwise, the value from RandFuncs.RndRange(0, 1001) succeeds when it is at most
		// info_probability. Example: a probability of 250 succeeds whenever the draw is 250 or
		// less.
		int v_rand = RandFuncs.RndRange(0, 1000+1);
		if(v_rand <= info_probability) {
			return true;
		}
		else {
			return false;
		}
	}

}
