/*
 * Describes one skill row: identity, cost, level limits, combat numbers and display resources.
 * write_file and read_file exchange a fixed-order binary record. read_file ends by calling
 * build_pre_load, which looks up the skill's resource row through get_res_by_weapon and
 * table_skill_res. Only some fields travel in that record: grade, element, equip type, the
 * dead-target switch and the interface target are neither written nor read, so they keep whatever
 * they held before read_file ran.
 */
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class info_skill
{
    public int info_id;
    public int info_weight_lv_id;
    public int info_name_id;
    public int info_desc_id;    
    public int info_cost;

    public int info_level;
    public int info_max_level;
    public int info_grade;
    public ZENVOVIA.e_elem info_element;

    /// <summary>
    /// Defaults to ACTIVE. The binary record does not carry this field, so a skill loaded by
    /// read_file keeps this value unless it is set elsewhere.
    /// </summary>
    public ZENVOVIA.e_skill_equip info_equip_type = ZENVOVIA.e_skill_equip.ACTIVE;
    public int info_res;
    public int info_atlas;
    public ZENVOVIA.e_arrow_weapon info_arrow_weapon_type;
    public int info_re_hp;
    public int info_attack_power;
    public int info_demage_distance;
    public int info_affect_time;
    public float info_min_range;
    public float info_max_range;
    public int info_need_arrow;
    public float info_initial_cool_time;
    /// <summary>
    /// Starts as an empty string rather than null, so write_file can write an unset icon without
    /// BinaryWriter throwing.
    /// </summary>
    public string info_icon = string.Empty;
    public ZENVOVIA.e_switch info_dead_target;
    public ZENVOVIA.e_interface_target info_interface_target;
    /// <summary>
    /// Resource ids to load ahead of use. Nothing in this class adds to it.
    /// </summary>
    public List<int> _pre_load = new List<int>();

    public info_skill()
    {
    }

    public string get_skill_name()
    {
        // Resolves the display name by looking up info_name_id in the string table singleton, so
        // that table must be available when this is called.
        return table_string.singleton.get_string_by_key(info_name_id);
    }

    /// <summary>
    /// The skill's resource row in table_skill_res (info_res); the table keeps one row per skill,
    /// so every weapon gets the same row.
    /// </summary>
    public info_skill_res get_res_by_weapon(ZENVOVIA.e_weapon p_e_val)
    {
        return table_skill_res.singleton.find_res(info_res);
    }

    /// <summary>
    /// This order is the binary layout: ints for the ids, cost and levels, then one byte for the
    /// arrow weapon type, then ints for the combat values, then two floats for the ranges. After
    /// those come the arrow count, res and atlas as ints, the icon as a string and the initial cool
    /// time as a float. read_file mirrors it exactly.
    /// </summary>
    public void write_file(BinaryWriter p_writer)
    {
        p_writer.Write(info_id);
        p_writer.Write(info_weight_lv_id);
        p_writer.Write(info_name_id);
        p_writer.Write(info_desc_id);
        p_writer.Write(info_cost);
        p_writer.Write(info_level);
        p_writer.Write(info_max_level);
        p_writer.Write((byte)info_arrow_weapon_type);
        p_writer.Write(info_re_hp);
        p_writer.Write(info_attack_power);
        p_writer.Write(info_demage_distance);
        p_writer.Write(info_affect_time);
        p_writer.Write(info_min_range);
        p_writer.Write(info_max_range);
        p_writer.Write(info_need_arrow);
        p_writer.Write(info_res);
        p_writer.Write(info_atlas);
        p_writer.Write(info_icon);
        p_writer.Write(info_initial_cool_time);

    }

    public void read_file(BinaryReader p_reader)
    {
        info_id = p_reader.ReadInt32();
        info_weight_lv_id = p_reader.ReadInt32();
        info_name_id = p_reader.ReadInt32();
        info_desc_id = p_reader.ReadInt32();        
        info_cost = p_reader.ReadInt32();
        info_level = p_reader.ReadInt32();
        info_max_level = p_reader.ReadInt32();
        info_arrow_weapon_type = (ZENVOVIA.e_arrow_weapon)p_reader.ReadByte();
        info_re_hp = p_reader.ReadInt32();
        info_attack_power = p_reader.ReadInt32();
        info_demage_distance = p_reader.ReadInt32();
        info_affect_time = p_reader.ReadInt32();
        info_min_range = p_reader.ReadSingle();
        info_max_range = p_reader.ReadSingle();
        info_need_arrow = p_reader.ReadInt32();
        info_res = p_reader.ReadInt32();
        info_atlas = p_reader.ReadInt32();
        info_icon = p_reader.ReadString();
        info_initial_cool_time = p_reader.ReadSingle();        
        // Runs last because it needs info_id and info_res, which are only set by the reads above.
        build_pre_load();
    }

    /// <summary>
    /// Only rows with a positive id are considered; the resource's own ids stay in its _pre_load,
    /// which obj_skill.build_pre_load adds, so nothing is added here.
    /// </summary>
    public void build_pre_load()
    {
        info_skill_res l_res = null;
        ZENVOVIA.e_weapon l_weapon = ZENVOVIA.e_weapon.NONE;
        if (this.info_id > 0)
        {
            l_res = get_res_by_weapon(l_weapon);
            if (l_res != null)
            {
            }
        }
    }
}
