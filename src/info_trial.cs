/*
 * Holds a trial's id and two further ids, stored as three consecutive Int32 values that read_file
 * must take in the same order write_file writes them.
 */
using System.IO;
using UnityEngine;

public class info_trial
{
    public int info_id;
    public int info_str_id;
    public int info_story_str_id;

    public info_trial()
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
