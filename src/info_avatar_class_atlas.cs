/*
 * Links one avatar class to an atlas number and icon name. write_file stores them as a byte, an
 * int and a length-prefixed string, and read_file must read them back in that order.
 */
using System.IO;
using UnityEngine;

public class info_avatar_class_atlas
{
    public ZENVOVIA.e_class info_class;
    public int info_atlas;
    public string info_icon;

    public void write_file(BinaryWriter p_writer)
    {
        p_writer.Write((byte)info_class);
        p_writer.Write(info_atlas);
        p_writer.Write(info_icon);

        return;
    }

    public void read_file(BinaryReader p_reader)
    {
        info_class = (ZENVOVIA.e_class)p_reader.ReadByte();
        info_atlas = p_reader.ReadInt32();
        info_icon = p_reader.ReadString();

        return;
    }
}
