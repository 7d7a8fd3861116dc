/*
 * Describes the presentation side of a skill: area, field of view, animation ids, timing, effect
 * and sound ids, hit colour, and a variable-length list of positioned effects. write_file and
 * read_file share one binary layout, with the fixed fields first and then a count-prefixed effect
 * list. After reading the fields, read_file collects the positive effect ids into _pre_load.
 */
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class info_skill_res
{
    public int info_id;
    public ZENVOVIA.e_area info_area;
    public float info_fov;

    /// <summary>
    /// Always four animation ids. Both write_file and read_file loop over exactly four slots, so a
    /// shorter array would throw.
    /// </summary>
    public int[] info_lst_ani = new int[4];

    public ZENVOVIA.e_skill_type info_skilltype;
    public ZENVOVIA.e_skill_start info_startpos;
    public ZENVOVIA.e_skill_force info_forcetype;

    public int info_aniuse;

    public float info_interval;
    public float info_apply;

    public int info_start_eff;
    public int info_beaten_eff;
    public int info_start_sd;
    public int info_beaten_sd;
    public int info_trigger;
    public int info_effectattach;

    public int info_beaten_player;
    public int info_beaten_enemy;

    public int info_checker;
    public ZENVOVIA.e_skill_start info_start_effpos;
    /// <summary>
    /// Defaults to white and is replaced channel by channel in read_file. It is stored as four
    /// floats in r, g, b, a order.
    /// </summary>
    public Color info_beatem_color = Color.white;
    public float info_beaten_time;
    public ZENVOVIA.e_switch info_skill_camera;
    public int info_posbeaten_use;
    public int info_expolsion_eff;

    public List<int> _pre_load = new List<int>();
    public List<skill_pos_id> _lst_effect = new List<skill_pos_id>();
    

    public info_skill_res()
    {
    }

    public void write_file(BinaryWriter p_writer)
    {
        p_writer.Write(info_id);

        p_writer.Write((byte)info_area);
        p_writer.Write(info_fov);

        // The four animation ids are written with no length prefix, so the reader must also read
        // exactly four.
        for (int i = 0; i < 4; ++i)
        {
            p_writer.Write(info_lst_ani[i]);
        }

        p_writer.Write((byte)info_skilltype);
        p_writer.Write((byte)info_startpos);
        p_writer.Write((byte)info_forcetype);

        p_writer.Write(info_aniuse);

        p_writer.Write(info_interval);
        p_writer.Write(info_apply);

        p_writer.Write(info_start_eff);
        p_writer.Write(info_beaten_eff);
        p_writer.Write(info_start_sd);
        p_writer.Write(info_beaten_sd);
        p_writer.Write(info_trigger);
        p_writer.Write(info_effectattach);

        p_writer.Write(info_beaten_player);
        p_writer.Write(info_beaten_enemy);

        p_writer.Write(info_checker);
        p_writer.Write((byte)info_start_effpos);

        p_writer.Write(info_beatem_color.r);
        p_writer.Write(info_beatem_color.g);
        p_writer.Write(info_beatem_color.b);
        p_writer.Write(info_beatem_color.a);

        p_writer.Write(info_beaten_time);
        p_writer.Write((byte)info_skill_camera);
        p_writer.Write(info_posbeaten_use);
        p_writer.Write(info_expolsion_eff);

        // The effect list is written as an int count, then one byte position and one int id per
        // entry. For example, two entries take 4 + 2 × 5 = 14 bytes.
        int l_cnt = _lst_effect.Count;
        p_writer.Write(l_cnt);
        for(int i = 0; i < l_cnt; ++i)
        {
            skill_pos_id l_id = _lst_effect[i];
            p_writer.Write((byte)l_id._pos);
            p_writer.Write(l_id._id);
        }
    }

    public void read_file(BinaryReader p_reader)
    {
        info_id = p_reader.ReadInt32();

        info_area = (ZENVOVIA.e_area)p_reader.ReadByte();
        info_fov = p_reader.ReadSingle();

        for (int i = 0; i < 4; ++i)
        {
            info_lst_ani[i] = p_reader.ReadInt32();
        }

        info_skilltype = (ZENVOVIA.e_skill_type)p_reader.ReadByte();
        info_startpos = (ZENVOVIA.e_skill_start)p_reader.ReadByte();
        info_forcetype = (ZENVOVIA.e_skill_force)p_reader.ReadByte();

        info_aniuse = p_reader.ReadInt32();

        info_interval = p_reader.ReadSingle();
        info_apply = p_reader.ReadSingle();

        info_start_eff = p_reader.ReadInt32();
        info_beaten_eff = p_reader.ReadInt32();
        info_start_sd = p_reader.ReadInt32();
        info_beaten_sd = p_reader.ReadInt32();
        info_trigger = p_reader.ReadInt32();
        info_effectattach = p_reader.ReadInt32();

        info_beaten_player = p_reader.ReadInt32();
        info_beaten_enemy = p_reader.ReadInt32();

        info_checker = p_reader.ReadInt32();
        info_start_effpos = (ZENVOVIA.e_skill_start)p_reader.ReadByte();

        // Color is a struct held in a field, so its channels can be assigned in place here.
        info_beatem_color.r = p_reader.ReadSingle();
        info_beatem_color.g = p_reader.ReadSingle();
        info_beatem_color.b = p_reader.ReadSingle();
        info_beatem_color.a = p_reader.ReadSingle();

        info_beaten_time = p_reader.ReadSingle();
        info_skill_camera = (ZENVOVIA.e_switch)p_reader.ReadByte();
        info_posbeaten_use = p_reader.ReadInt32();
        info_expolsion_eff = p_reader.ReadInt32();

        // Entries are appended to _lst_effect, and ids to _pre_load, without clearing either list
        // first, so reading into the same object twice keeps the earlier entries. A count of zero
        // or less adds nothing.
        int l_cnt = p_reader.ReadInt32();
        for(int i = 0; i < l_cnt; ++i)
        {
            skill_pos_id l_id = new skill_pos_id();
            l_id._pos = (ZENVOVIA.e_skill_start)p_reader.ReadByte();
            l_id._id = p_reader.ReadInt32();
            _lst_effect.Add(l_id);
        }

        {
            // data load sequence
            if(info_start_eff > 0)
                _pre_load.Add(info_start_eff);

            // Only ids above zero are queued, in the order start, beaten player, beaten enemy,
            // trigger, explosion. info_beaten_eff, the sound ids and the _lst_effect ids are not
            // added. Repeats are not removed, so a start effect and a trigger both set to 7 put 7
            // in the list twice.
            if (info_beaten_player > 0)
                _pre_load.Add(info_beaten_player);

            if (info_beaten_enemy > 0)
                _pre_load.Add(info_beaten_enemy);

            if(info_trigger > 0)
                _pre_load.Add(info_trigger);

            if (info_expolsion_eff > 0)
                _pre_load.Add(info_expolsion_eff);

        }
    }
}
