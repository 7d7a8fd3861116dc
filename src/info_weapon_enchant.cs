/*
 * Holds the stat bonuses, cost and material requirement for one weapon enchant step, with a
 * fixed-order binary record for writing and reading. Besides info_id, each row has a composite key
 * built from its weight_en id, base grade and current enchant step. calc_key builds that key the
 * same way for stored rows and for lookup arguments.
 */
using System.IO;

public class info_weapon_enchant
{
    public int info_id;
    public float info_atk_speed_rate;
    public float info_ATK;
    public float info_PHY_DEF;
    public float info_MAG_DEF;
    public float info_HP;
    public float info_RECOVERY_HP;
    public float info_critical_damage;
    public float info_critical_rate;
    public float info_dodge_rate;
    public float info_hit_rate;
    public int info_weight_en_id; // 대분류 weight_en_id
    public int info_base_grade;
    public int info_current_enchant_step;
    public string info_cost_type;
    public int info_cost;
    public int info_consume_index;
    public int info_consume_number;

    public info_weapon_enchant()
    {

    }
    
    public void write_file(BinaryWriter p_writer)
    {
        p_writer.Write(info_id);
        p_writer.Write(info_atk_speed_rate);
        p_writer.Write(info_ATK);
        p_writer.Write(info_PHY_DEF);
        p_writer.Write(info_MAG_DEF);
        p_writer.Write(info_HP);
        p_writer.Write(info_RECOVERY_HP);
        p_writer.Write(info_critical_damage);
        p_writer.Write(info_critical_rate);
        p_writer.Write(info_dodge_rate);
        p_writer.Write(info_hit_rate);
        p_writer.Write(info_weight_en_id);
        p_writer.Write(info_base_grade);
        p_writer.Write(info_current_enchant_step);
        // info_cost_type must be non-null here, because BinaryWriter.Write(string) throws on null.
        p_writer.Write(info_cost_type);
        p_writer.Write(info_cost);
        p_writer.Write(info_consume_index);
        p_writer.Write(info_consume_number);
    }

    public void read_file(BinaryReader p_reader)
    {
        info_id = p_reader.ReadInt32();
        info_atk_speed_rate = p_reader.ReadSingle();
        info_ATK = p_reader.ReadSingle();
        info_PHY_DEF = p_reader.ReadSingle();
        info_MAG_DEF = p_reader.ReadSingle();
        info_HP = p_reader.ReadSingle();
        info_RECOVERY_HP = p_reader.ReadSingle();
        info_critical_damage = p_reader.ReadSingle();
        info_critical_rate = p_reader.ReadSingle();
        info_dodge_rate = p_reader.ReadSingle();
        info_hit_rate = p_reader.ReadSingle();
        info_weight_en_id = p_reader.ReadInt32();
        info_base_grade = p_reader.ReadInt32();
        info_current_enchant_step = p_reader.ReadInt32();
        info_cost_type = p_reader.ReadString();
        info_cost = p_reader.ReadInt32();
        info_consume_index = p_reader.ReadInt32();
        info_consume_number = p_reader.ReadInt32();
    }

    public int get_key()
    {
        return calc_key(info_weight_en_id, info_base_grade, info_current_enchant_step);
    }

    public static int calc_key(int p_info_weight_en_id, int p_base_grade, int p_current_enchant_step)
    {
        // Packs the three values into decimal positions. For example, weight_en_id 3, grade 2 and
        // step 5 give 30000 + 200 + 5 = 30205. Keys stay distinct only while grade and step are
        // each 0–99, since step 100 would collide with the next grade. A weight_en_id of 214748 or
        // more can overflow Int32.
        return p_info_weight_en_id * 10000 + p_base_grade * 100 + p_current_enchant_step;
    }  
}
