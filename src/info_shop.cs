/*
 * Holds one shop entry and converts it between three forms: a binary record written by write_file,
 * the same record read back by read_file, and a parsed server dictionary handled by read. The
 * binary stream has no field names, and only the strings carry a length prefix, so write_file and
 * read_file must keep the same field order and widths. A new field has to go in at the same
 * position in both. read fills the same fields by key name instead of by position.
 */
using System.IO;
using System.Collections.Generic;
using FenteRio;


public class info_shop
{
    public int info_id;          //상점
    public string info_category; //상점 판매 카테고리 
    public int info_name_id; //상점에서 이름
    public int info_desc_id; //상점에서 설명 
    public string info_cost_type; //상점 구매 비용 타입
    public int info_cost; //상점 구매비용

    public e_market_type info_market_type;
    public string info_iap_id; //인앱의 경우 넣어두는 id
    public int info_inapp_price; //인앱 가격

    public string info_open; //상점 구매 제한 조건 end_stage, level, event
    public string info_ad; //상점 광고 보상 조건

    public string info_charge_type;
    public int info_charge;

    public info_shop()
    {
    }

    /// <summary>
    /// Every string field must be non-null before this runs, because BinaryWriter.Write(string)
    /// throws on null. A freshly constructed instance leaves them null, so it cannot be written
    /// until they are set.
    /// </summary>
    public void write_file(BinaryWriter p_writer)
    {
        p_writer.Write(info_id);
        p_writer.Write(info_category);
        p_writer.Write(info_name_id);
        p_writer.Write(info_desc_id);
        p_writer.Write(info_cost_type);
        p_writer.Write(info_cost);

        // The market type is stored as one byte, so only enum values 0–255 survive the round trip
        // through read_file.
        p_writer.Write((byte)info_market_type);
        p_writer.Write(info_iap_id);
        p_writer.Write(info_inapp_price);
        p_writer.Write(info_open);
        p_writer.Write(info_ad);
        p_writer.Write(info_charge_type);
        p_writer.Write(info_charge);
    }

    public void read_file(BinaryReader p_reader)
    {
        info_id = p_reader.ReadInt32();
        info_category = p_reader.ReadString();
        info_name_id = p_reader.ReadInt32();
        info_desc_id = p_reader.ReadInt32();
        info_cost_type = p_reader.ReadString();
        info_cost = p_reader.ReadInt32();

        // Reads back the single market-type byte. Every ReadInt32 and ReadString here pairs one
        // for one with a Write(int) or Write(string) in write_file.
        info_market_type = (e_market_type)p_reader.ReadByte();
        info_iap_id = p_reader.ReadString();
        info_inapp_price = p_reader.ReadInt32();
        info_open = p_reader.ReadString();
        info_ad = p_reader.ReadString();
        info_charge_type = p_reader.ReadString();
        info_charge = p_reader.ReadInt32();
    }

    /// <summary>
    /// One shop of the server's shop list (shop_basis_info); each key is the field's name.
    /// </summary>
    public void read(Dictionary<string, object> _dic)
    {
        info_id = json_dic_parse.parse_int("info_id", _dic);
        info_category = json_dic_parse.parse_str("info_category", _dic);
        info_name_id = json_dic_parse.parse_int("info_name_id", _dic);
        info_desc_id = json_dic_parse.parse_int("info_desc_id", _dic);
        info_cost_type = json_dic_parse.parse_str("info_cost_type", _dic);
        info_cost = json_dic_parse.parse_int("info_cost", _dic);
        // The server's int is cast straight to the enum with no range check, so an unknown number
        // gives an undefined enum value rather than an error.
        info_market_type = (e_market_type)json_dic_parse.parse_int("info_market_type", _dic);
        info_iap_id = json_dic_parse.parse_str("info_iap_id", _dic);
        info_inapp_price = json_dic_parse.parse_int("info_inapp_price", _dic);
        info_open = json_dic_parse.parse_str("info_open", _dic);
        info_ad = json_dic_parse.parse_str("info_ad", _dic);
        info_charge_type = json_dic_parse.parse_str("info_charge_type", _dic);
        info_charge = json_dic_parse.parse_int("info_charge", _dic);
    }

}
