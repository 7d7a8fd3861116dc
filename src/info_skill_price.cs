/*
 * Holds the coin cost and player-level requirement for one skill at one skill level, stored as a
 * fixed-order binary record.
 */
using System.IO;

public class info_skill_price
{
    public int info_id;          //skill_id
    public ZENVOVIA.e_skill_equip info_equip_type; //skill_type
    public int info_skill_level; //레벨
    public int info_coin; //필요 코인
    public int info_player_level; //플레이어 레벨 제한

    public info_skill_price()
    {

    }
    
    public void write_file(BinaryWriter p_writer)
    {
        p_writer.Write(info_id);
        // The equip type is written as a single byte and read_file casts it back, so its enum
        // values must stay within 0–255.
        p_writer.Write((byte)info_equip_type);
        p_writer.Write(info_skill_level);
        p_writer.Write(info_coin);
        p_writer.Write(info_player_level);
    }

    public void read_file(BinaryReader p_reader)
    {
        info_id = p_reader.ReadInt32();
        info_equip_type = (ZENVOVIA.e_skill_equip)p_reader.ReadByte();
        info_skill_level = p_reader.ReadInt32();
        info_coin = p_reader.ReadInt32();
        info_player_level = p_reader.ReadInt32();
    }

}
