/*
 * Holds one weapon evolution step: the weapon it turns into, the material id and count it
 * consumes, and its cost, stored as a fixed-order binary record.
 */
using System.IO;

public class info_weapon_evolution
{
    public int info_id;
    public int info_next_weapon_id;
    public int info_consume_id;
    public int info_consume_number;
    public string info_cost_type;
    public int info_cost;

    public info_weapon_evolution()
    {
    }

    public void write_file(BinaryWriter p_writer)
    {
        p_writer.Write(info_id);
        p_writer.Write(info_next_weapon_id);
        p_writer.Write(info_consume_id);
        p_writer.Write(info_consume_number);
        // info_cost_type must be set before writing, because BinaryWriter.Write(string) throws on
        // null.
        p_writer.Write(info_cost_type);
        p_writer.Write(info_cost);
    }

    public void read_file(BinaryReader p_reader)
    {
        info_id = p_reader.ReadInt32();
        info_next_weapon_id = p_reader.ReadInt32();
        info_consume_id = p_reader.ReadInt32();
        info_consume_number = p_reader.ReadInt32();
        info_cost_type = p_reader.ReadString();
        info_cost = p_reader.ReadInt32();
    }
    
    public int get_key()
    {
        // Unlike the enchant rows, the key is info_id alone, with no composite packing.
        return info_id; 
    }
    
}
