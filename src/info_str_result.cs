/*
 * Holds an id, a condition value and a string code, and writes or reads them as three consecutive
 * Int32 values in that order.
 */
using System.IO;
using UnityEngine;
public class info_str_result
{
    public int info_id;
    public int info_condi;
    public int info_str_code;
    public info_str_result()
    {

    }
    public void write_file(BinaryWriter p_writer)
    {
        p_writer.Write(info_id);
        p_writer.Write(info_condi);
        p_writer.Write(info_str_code);
    }
    public void read_file(BinaryReader p_reader)
    {
        info_id = p_reader.ReadInt32();
        info_condi = p_reader.ReadInt32();
        info_str_code = p_reader.ReadInt32();
    }
}
