/*
 * Holds the success value for enchanting a given base grade with a given consumed grade, keyed by
 * both grades.
 */
using System.IO;

public class info_weapon_enchant_prob
{
    public int info_base_grade;
    public int info_consume_grade;
    public int info_prob;

    public info_weapon_enchant_prob()
    {

    }

    public void write_file(BinaryWriter p_writer)
    {
        p_writer.Write(info_base_grade);
        p_writer.Write(info_consume_grade);
        p_writer.Write(info_prob);        
    }

    public void read_file(BinaryReader p_reader)
    {
        info_base_grade = p_reader.ReadInt32();
        info_consume_grade = p_reader.ReadInt32();
        info_prob = p_reader.ReadInt32();
    }

    public int get_percentage()
    {
        // Integer division truncates. For example, 255000 gives 25, and any value below 10000
        // gives 0.
        return info_prob / 10000;
    }

    public int get_key()
    {
        return calc_key(info_base_grade, info_consume_grade);
    }

    public static int calc_key(int p_info_base_grade, int p_info_consume_grade)
    {
        // For example, base 3 and consume 2 give 30002. Keys stay distinct while the consume grade
        // is 0–9999.
        return p_info_base_grade * 10000 + p_info_consume_grade;
    }

}
