/*
 * Links one element to an atlas number and icon name; read_file reads back the byte, int and
 * string in the order write_file writes them.
 */
using System.IO;
using UnityEngine;

public class info_element_atlas
{
    public ZENVOVIA.e_elem info_elem;
    public int info_atlas;
    public string info_icon;

    public void write_file(BinaryWriter p_writer)
    {
        p_writer.Write((byte)info_elem);
        p_writer.Write(info_atlas);
        p_writer.Write(info_icon);
    }

    public void read_file(BinaryReader p_reader)
    {
        info_elem = (ZENVOVIA.e_elem)p_reader.ReadByte();
        info_atlas = p_reader.ReadInt32();
        info_icon = p_reader.ReadString();
    }
}
