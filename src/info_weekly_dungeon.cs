/*
 * Holds a weekly dungeon's id and two further ids, written and read as three consecutive Int32
 * values whose order must match between write_file and read_file.
 */
using System.IO;
using UnityEngine;

public class info_weekly_dungeon
{
    public int info_id;
    public int info_str_id;
    public int info_story_str_id;

    public info_weekly_dungeon()
    {

    }
    public void write_file(BinaryWriter p_writer)
    {
        p_writer.Write(info_id);
        p_writer.Write(info_str_id);
        p_writer.Write(info_story_str_id);
    }

    public void read_file(BinaryReader p_reader)
    {
        info_id = p_reader.ReadInt32();
        info_str_id = p_reader.ReadInt32();
        info_story_str_id = p_reader.ReadInt32();
    }
}
