/*
 * Links one consumable item grade to an atlas number and icon name, stored as a byte, an int and a
 * length-prefixed string that read_file reads back in the same order.
 */
using System.IO;
using UnityEngine;

public class info_consume_item_frame_atlas
{
    public ZENVOVIA.e_consume_item_grade info_grade;
    public int info_atlas;
    public string info_icon;

    public void write_file(BinaryWriter p_writer)
    {
        p_writer.Write((byte)info_grade);
        p_writer.Write(info_atlas);
        p_writer.Write(info_icon);

        return;
    }

    public void read_file(BinaryReader p_reader)
    {
        info_grade = (ZENVOVIA.e_consume_item_grade)p_reader.ReadByte();
        info_atlas = p_reader.ReadInt32();
        info_icon = p_reader.ReadString();

        return;
    }
}
