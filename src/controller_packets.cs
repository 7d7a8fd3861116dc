/*
 * Serializes game and service data to and from Lidgren network messages, and keeps a few lookup
 * helpers beside the wire types. Each type's write emits fields in a fixed order and its read
 * consumes them in the same order, so a change to one must be mirrored in the other or every later
 * field in the message shifts. Optional lists travel as a boolean presence flag and then a count,
 * a byte for small nested lists and an Int32 for whole tables, followed by one block per entry
 * produced by that entry's own write. Lookups run over the loaded data: shop_price_table finds
 * prices by table, shop index and action, the reward tables filter rows by local time, index or
 * numeric range, and string_checker rejects names with regex deny lists. The act and zone tables
 * hand the searched code to their static predicates through static fields.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using Lidgren.Network;


/// <summary>
/// One user entry on the wire: id string, nickname string, user id, stamina-button flag, then the
/// optional character list block.
/// </summary>
public class kakao_user
{
    public string _kakao_id;
    public string _nick_name;
    public int _userid;
    public bool _b_stamina_recv_btn_active;
    public List<kakao_char> _kakao_char_list;

    public void read(NetIncomingMessage _im)
    {
        _kakao_id = _im.ReadString();
        _nick_name = _im.ReadString();
        _userid = _im.ReadInt32();
        _b_stamina_recv_btn_active = _im.ReadBoolean();
        
        // The flag is true only when write had a non-empty list. A false flag leaves
        // _kakao_char_list untouched, so on a fresh object it stays null rather than empty.
        if(_im.ReadBoolean() == true)  // (null != _kakao_char_list)
        {
            _kakao_char_list = new List<kakao_char>();
            // The count is a single byte (0 to 255), matching the byte cast in write. Each
            // kakao_char then reads its own fields in sequence.
            int a_count = _im.ReadByte();
            for(int i = 0; i < a_count; ++i)
            {
                kakao_char a_info = new kakao_char();
                a_info.read(_im);
                _kakao_char_list.Add(a_info);
            }
        }
    }
    
    public void write(NetOutgoingMessage _om)
    {
        _om.Write(_kakao_id);
        _om.Write(_nick_name);
        _om.Write(_userid);
        _om.Write(_b_stamina_recv_btn_active);

        // Null and empty lists are both sent as a lone false, so the reader cannot tell them
        // apart.
        if(null != _kakao_char_list && 0 < _kakao_char_list.Count)
        {
            _om.Write(true);
            // Only the low 8 bits of Count survive the cast, so the list must hold at most 255
            // entries for read to consume exactly the entries that follow.
            _om.Write((byte)_kakao_char_list.Count);
            foreach(var char_info in _kakao_char_list)
            {
                char_info.write(_om);
            }
        }
        else
        {
            _om.Write(false);
        }
    }
}

/// <summary>
/// One sent-message record: target id, message type as a byte, then the send time as a 64-bit
/// value.
/// </summary>
public class kakao_msg_send_histroy
{
    public string _to_kakao_id;
    public e_kakao_msg_type _e_kakao_msg_type;
    public DateTime _send_time;

    public void read(NetIncomingMessage _im)
    {
        _to_kakao_id = _im.ReadString();
        // The enum travels as one byte, so its values must fit in 0 to 255.
        _e_kakao_msg_type = (e_kakao_msg_type)_im.ReadByte();
        // FromBinary reverses the ToBinary in write, restoring the ticks together with the
        // DateTime Kind (local, UTC or unspecified).
        _send_time = DateTime.FromBinary(_im.ReadInt64());
    }

    public void write(NetOutgoingMessage _om)
    {
        _om.Write(_to_kakao_id);
        _om.Write((byte)_e_kakao_msg_type);
        _om.Write(_send_time.ToBinary());
    }
}

/// <summary>
/// Plain data holder with no read or write of its own.
/// </summary>
public class equipment_item
{
    public e_obj_class _class;
    public equip_item _equip_item;
    public e_item_grade _e_item_grade;
    public item_info _item_info;
}
/// <summary>
/// Gift payload plus mail text in four language fields. The get_* methods choose which text to show
/// for a language.
/// </summary>
public class mail_gift
{
    public int _continue_day;
    public item_info _item_info;
    public consume_item _consume_item;
    public bool _b_all_equip_gift;
    public List<equipment_item> _equipment_item_list = new List<equipment_item>();
    public int _gold;
    public int _cash;
    public int _stamina;
    public string _mail_content;
    public string _mail_content_en;
    public string _mail_content_jp;
    public string _mail_content_ch;
    public e_gift_method _e_gift_method;

    /// <summary>
    /// Fixed text for each language. e_jp and any language not listed get an empty string.
    /// </summary>
    public string get_default_content(e_service_lang _e_service_lang)
    {
        switch(_e_service_lang)
        {
        case e_service_lang.e_kor: return "이벤트 선물입니다.";
        case e_service_lang.e_tw: return "活動獎勵";
        case e_service_lang.e_jp: return string.Empty;
        case e_service_lang.e_en: return "event reward";
        }
        return string.Empty;
    }

    /// <summary>
    /// Same shape as get_default_content but with coupon wording. e_jp and unlisted languages also
    /// return an empty string.
    /// </summary>
    public string get_coupon_content(e_service_lang _e_service_lang)
    {
        switch(_e_service_lang)
        {
        case e_service_lang.e_kor: return "쿠폰 선물입니다.";
        case e_service_lang.e_tw: return "優惠券禮品。";
        case e_service_lang.e_jp: return string.Empty;
        case e_service_lang.e_en: return "Coupon Gift";
        }
        return string.Empty;
    }

    /// <summary>
    /// Returns the stored field for the language, with e_tw mapped to _mail_content_ch. The result
    /// is null if that field was never set, and empty for unlisted languages.
    /// </summary>
    public string get_mail_content(e_service_lang _e_service_lang)
    {
        switch(_e_service_lang)
        {
        case e_service_lang.e_kor: return _mail_content;
        case e_service_lang.e_en: return _mail_content_en;
        case e_service_lang.e_jp: return _mail_content_jp;
        case e_service_lang.e_tw: return _mail_content_ch;
        }
        return string.Empty;
    }

    /// <summary>
    /// Picks the text source by content type. For example, (e_conpon_event, e_en) goes to
    /// get_coupon_content and yields "Coupon Gift". Unlisted types return an empty string.
    /// </summary>
    public string get_content_msg(e_mail_gift_content_type _type, e_service_lang _e_service_lang)
    {
        switch(_type)
        {
            case e_mail_gift_content_type.e_conpon_event: return get_coupon_content(_e_service_lang);
            case e_mail_gift_content_type.e_default: return get_default_content(_e_service_lang);
            case e_mail_gift_content_type.e_by_service_lang: return get_mail_content(_e_service_lang);
        }
        return string.Empty;
    }
    
    public void write(NetOutgoingMessage _om, e_obj_class _e_obj_class)
    {

    }
}
/// <summary>
/// Deny-list validator: a value is valid when no regex in the list matches anywhere in it. The load
/// methods only append rules and nothing clears them, so calling both loaders, or one twice, on the
/// same instance merges their rules.
/// </summary>
public class string_checker
{
    public List<System.Text.RegularExpressions.Regex> m_invalid_regex_list = new List<System.Text.RegularExpressions.Regex>();

    /// <summary>
    /// Length check kept apart from is_valid. It counts UTF-16 chars and accepts 1 to 20, so a
    /// 21-char name or an empty one returns false.
    /// </summary>
    public bool is_valid_length(string _value)
    {
        if(string.IsNullOrEmpty(_value))
            return false;

        return (_value.Length <= 20);
    }

    /// <summary>
    /// With an empty rule list every value passes. A null value makes Regex.IsMatch throw
    /// ArgumentNullException once any rule exists, so callers that may hold null should check
    /// is_valid_length first.
    /// </summary>
    public bool is_valid(string _value)
    {
        foreach(var regex in m_invalid_regex_list)
        {
            // IsMatch searches the whole string, so a single banned substring anywhere rejects the
            // value.
            if(true == regex.IsMatch(_value))
            {
                return false;
            }
        }

        return true;
    }
    
    public void load_nickname_check_rule(e_service_lang _e_service_lang)
    {
        switch(_e_service_lang)
        {
        // e_tw rules: four ASCII punctuation ranges, a single space, spaced keywords, and banned
        // words matched as substrings.
        case e_service_lang.e_tw:
        {
            // The range runs from ! to /, which covers the symbols between them, such as # $ % & '
            // ( ) * + , - . as well.
            m_invalid_regex_list.Add(new System.Text.RegularExpressions.Regex(@"[!-/]"));
            m_invalid_regex_list.Add(new System.Text.RegularExpressions.Regex(@"[:-@]"));
            // The first [ opens the class and the range runs from [ to the backtick, covering [ \
            // ] ^ _ and the backtick, so an underscore is rejected here.
            m_invalid_regex_list.Add(new System.Text.RegularExpressions.Regex(@"[[-`]"));
            m_invalid_regex_list.Add(new System.Text.RegularExpressions.Regex(@"[{-~]"));
            // Any single space matches, so a name containing a space is rejected by this rule on
            // its own.
            m_invalid_regex_list.Add(new System.Text.RegularExpressions.Regex(@" "));
            m_invalid_regex_list.Add(new System.Text.RegularExpressions.Regex(@" AND "));
            m_invalid_regex_list.Add(new System.Text.RegularExpressions.Regex(@" OR "));
            m_invalid_regex_list.Add(new System.Text.RegularExpressions.Regex(@" LIKE "));
                
            m_invalid_regex_list.Add(new System.Text.RegularExpressions.Regex(@"營運"));
            m_invalid_regex_list.Add(new System.Text.RegularExpressions.Regex(@"營運人員"));
            m_invalid_regex_list.Add(new System.Text.RegularExpressions.Regex(@"客服"));
            m_invalid_regex_list.Add(new System.Text.RegularExpressions.Regex(@"客服人員"));
            // IgnoreCase lets "gm" match in any case and anywhere. For example, "Pigment" contains
            // "gm" and is rejected.
            m_invalid_regex_list.Add(new System.Text.RegularExpressions.Regex(@"gm", System.Text.RegularExpressions.RegexOptions.IgnoreCase));
            m_invalid_regex_list.Add(new System.Text.RegularExpressions.Regex(@"gamemaster", System.Text.RegularExpressions.RegexOptions.IgnoreCase));
            m_invalid_regex_list.Add(new System.Text.RegularExpressions.Regex(@"game master", System.Text.RegularExpressions.RegexOptions.IgnoreCase));
            m_invalid_regex_list.Add(new System.Text.RegularExpressions.Regex(@"game_master", System.Text.RegularExpressions.RegexOptions.IgnoreCase));
            m_invalid_regex_list.Add(new System.Text.RegularExpressions.Regex(@"示範站", System.Text.RegularExpressions.RegexOptions.IgnoreCase));
            m_invalid_regex_list.Add(new System.Text.RegularExpressions.Regex(@"樣本示範站", System.Text.RegularExpressions.RegexOptions.IgnoreCase));
            m_invalid_regex_list.Add(new System.Text.RegularExpressions.Regex(@"範例科技", System.Text.RegularExpressions.RegexOptions.IgnoreCase));
            m_invalid_regex_list.Add(new System.Text.RegularExpressions.Regex(@"地城守護者", System.Text.RegularExpressions.RegexOptions.IgnoreCase));
        }
            break;
        default:
            {// 한글 + 숫자 + 영문 이 아니면 invalid
                // A negated class: any run of characters outside digits, ASCII letters, complete
                // Hangul syllables and the Hangul letters from ㄱ to ㅣ makes the value invalid, so
                // spaces and punctuation fail. The extra ^ signs inside the brackets are literal
                // members of the class, so a caret counts as allowed.
                m_invalid_regex_list.Add(new System.Text.RegularExpressions.Regex(@"[^0-9^a-z^A-Z^가-힣^ㄱ-ㅣ]+"));
                m_invalid_regex_list.Add(new System.Text.RegularExpressions.Regex(@" AND "));
                m_invalid_regex_list.Add(new System.Text.RegularExpressions.Regex(@" OR "));
                m_invalid_regex_list.Add(new System.Text.RegularExpressions.Regex(@" LIKE "));

                // Korean banned words, matched as substrings anywhere in the name, just like the
                // English ones below.
                m_invalid_regex_list.Add(new System.Text.RegularExpressions.Regex(@"운영자"));
                m_invalid_regex_list.Add(new System.Text.RegularExpressions.Regex(@"운영"));
                m_invalid_regex_list.Add(new System.Text.RegularExpressions.Regex(@"영자"));
                m_invalid_regex_list.Add(new System.Text.RegularExpressions.Regex(@"gm", System.Text.RegularExpressions.RegexOptions.IgnoreCase));
                m_invalid_regex_list.Add(new System.Text.RegularExpressions.Regex(@"gamemaster", System.Text.RegularExpressions.RegexOptions.IgnoreCase));
                m_invalid_regex_list.Add(new System.Text.RegularExpressions.Regex(@"game master", System.Text.RegularExpressions.RegexOptions.IgnoreCase));
                m_invalid_regex_list.Add(new System.Text.RegularExpressions.Regex(@"game_master", System.Text.RegularExpressions.RegexOptions.IgnoreCase));
            }
            break;
        }
    }

    /// <summary>
    /// Appends one rule that allows only digits and ASCII letters (plus a literal caret, as in the
    /// nickname rule). For example, "AB12" passes and "AB-12" fails on the hyphen. Use a separate
    /// instance from the nickname checker, since rules accumulate.
    /// </summary>
    public void load_couponid_check_rule()
    {// 영문 + 숫자만 제한
        m_invalid_regex_list.Add(new System.Text.RegularExpressions.Regex(@"[^0-9^a-z^A-Z]+"));
    }


}

/// <summary>
/// Two display flags, read in the same order they are written.
/// </summary>
public class st_ui_setting
{
    public bool _b_coupon_reward_view;
    public bool _b_debug_view;

    public void read(NetIncomingMessage _im)
    {
        _b_coupon_reward_view = _im.ReadBoolean();
        _b_debug_view = _im.ReadBoolean();
    }

    public void write(NetOutgoingMessage _om)
    {
        _om.Write(_b_coupon_reward_view);
        _om.Write(_b_debug_view);
    }
}

/// <summary>
/// _st_ui_setting is created along with the object so read can fill it in place. Its two flags
/// follow the name string and the Int32 code in the stream.
/// </summary>
public class gs_info
{
    public string _database_name;
    public int _database_code;
    public st_ui_setting _st_ui_setting = new st_ui_setting();

    public void read(NetIncomingMessage _im)
    {
        _database_name = _im.ReadString();
        _database_code = _im.ReadInt32();
        _st_ui_setting.read(_im);
    }
    
    public void write(NetOutgoingMessage _om)
    {
        _om.Write(_database_name);
        _om.Write(_database_code);
        _st_ui_setting.write(_om);
    }
}


/// <summary>
/// Because this is a struct, calling read on a copy, such as an element fetched from a list by
/// index, fills that copy and not the stored value.
/// </summary>
public struct st_pvp_team_status
{
    public int _charid;
    public byte _team_index;
    
    public void write(NetOutgoingMessage _om)
    {
        _om.Write(_charid);
        _om.Write(_team_index);
    }
    public void read(NetIncomingMessage _im)
    {
        _charid = _im.ReadInt32();
        _team_index = _im.ReadByte();
    }
};

/// <summary>
/// Code as Int32, then grade as one byte.
/// </summary>
public class shop_trade_basis
{
    public int _code;
    public e_item_grade _e_item_grade;

    public void write(NetOutgoingMessage _om)
    {
        _om.Write(_code);
        _om.Write((byte)_e_item_grade);
    }

    public void read(NetIncomingMessage _im)
    {
        _code = _im.ReadInt32();
        _e_item_grade = (e_item_grade)_im.ReadByte();
    }
}

/// <summary>
/// One action's price: action as one byte, then price as Int32.
/// </summary>
public class shop_price
{
    public e_shop_act _e_shop_act;
    public int _price;

    public void write(NetOutgoingMessage _om)
    {
        _om.Write((byte)_e_shop_act);
        _om.Write(_price);
    }

    public void read(NetIncomingMessage _im)
    {
        _e_shop_act = (e_shop_act)_im.ReadByte();
        _price = _im.ReadInt32();
    }
}

/// <summary>
/// All prices for one (table, shop index) pair. insert_shop_price keeps at most one shop_price per
/// action.
/// </summary>
public class shop_prices
{
    public e_shop_table _e_shop_table;
    public int _shop_index;
    public List<shop_price> _shop_price_list;

    public void write(NetOutgoingMessage _om)
    {
        _om.Write((byte)_e_shop_table);
        _om.Write(_shop_index);

        // Same presence-flag scheme as the user list: null or empty sends false, and the byte
        // count limits the list to 255 prices.
        if(null != _shop_price_list && 0 < _shop_price_list.Count)
        {
            _om.Write(true);
            _om.Write((byte)_shop_price_list.Count);
            foreach(var price in _shop_price_list)
            {
                price.write(_om);
            }
        }
        else
        {
            _om.Write(false);
        }
    }
    public void read(NetIncomingMessage _im)
    {
        _e_shop_table = (e_shop_table)_im.ReadByte();
        _shop_index = _im.ReadInt32();

        // A false flag leaves the list as it is, which is null on a fresh object.
        if(_im.ReadBoolean() == true)  // (null != _shop_price_list)
        {
            _shop_price_list = new List<shop_price>();
            int _price_count = _im.ReadByte();
            for(int i = 0; i < _price_count; ++i)
            {
                shop_price _price = new shop_price();
                _price.read(_im);
                _shop_price_list.Add(_price);
            }
        }
    }
    /// <summary>
    /// Insert or update. Inserting (action A, 100) and then (action A, 150) leaves a single entry
    /// priced 150. The list is created on the first insert.
    /// </summary>
    public void insert_shop_price(e_shop_act _e_shop_act, int _price)
    {
        shop_price _sp = get_shop_price(_e_shop_act);
        if(null == _sp)
        {
            _sp = new shop_price();
            _sp._e_shop_act = _e_shop_act;
            _sp._price = _price;

            if(null == _shop_price_list)
            {
                _shop_price_list = new List<shop_price>();
            }
            _shop_price_list.Add(_sp);
        }
        else
        {
            _sp._price = _price;
        }
    }

    public shop_price get_shop_price(e_shop_act _e_shop_act)
    {
        // Returns null for a missing list, an empty list or no match. Otherwise a linear scan
        // returns the first entry with that action.
        if(null == _shop_price_list || 0 >= _shop_price_list.Count)
        {
            return null;
        }

        foreach(var _item in _shop_price_list)
        {
            if(_item._e_shop_act == _e_shop_act)
            {
                return _item;
            }
        }

        return null;
    }
}

/// <summary>
/// Three dictionaries, one per shop table, each keyed by shop index. The table enum cast to int is
/// used directly as the list index, so e_shop_table values must be 0, 1 or 2, or indexing throws
/// ArgumentOutOfRangeException.
/// </summary>
public class shop_price_table
{
    List<Dictionary<int, shop_prices>> m_shop_prices_dic_list;
    public shop_price_table()
    {
        m_shop_prices_dic_list = new List<Dictionary<int, shop_prices>>();
        // The count of three is fixed here, and get_shop_prices_count loops over the same three
        // slots.
        for(int i = 0; i < 3; ++i)
        {
            m_shop_prices_dic_list.Add(new Dictionary<int, shop_prices>());
        }
    }
    /// <summary>
    /// Sums the entries of all three dictionaries. This equals the number of shop_prices blocks
    /// that write emits after the count.
    /// </summary>
    public int get_shop_prices_count()
    {
        int a_count = 0;
        for(int i = 0; i < 3; ++i)
        {
            a_count += m_shop_prices_dic_list[i].Count;
        }
        return a_count;
    }


    /// <summary>
    /// Creates the pair's shop_prices on first use. The Add below cannot meet a duplicate key,
    /// because the lookup just returned null for that index.
    /// </summary>
    public void insert_shop_prices(e_shop_table _e_shop_table, int _shop_index, e_shop_act _e_shop_act, int _price)
    {
        shop_prices _sps = get_shop_prices(_e_shop_table, _shop_index);
        if(null == _sps)
        {
            _sps = new shop_prices();
            _sps._e_shop_table = _e_shop_table;
            _sps._shop_index = _shop_index;
            _sps.insert_shop_price(_e_shop_act, _price);

            m_shop_prices_dic_list[(int)_e_shop_table].Add(_shop_index, _sps);
        }
        else
        {
            _sps.insert_shop_price(_e_shop_act, _price);
        }
    }

    public shop_prices get_shop_prices(e_shop_table _e_shop_table, int _shop_index)
    {
        shop_prices _sps;
        if(m_shop_prices_dic_list[(int)_e_shop_table].TryGetValue(_shop_index, out _sps) == false)
        {
            return null;
        }

        return _sps;
    }

    /// <summary>
    /// Returns -1 when the pair or the action is missing, so callers must treat -1 as "not found".
    /// For example, a known pair without a price for the requested action also gives -1.
    /// </summary>
    public int get_price(e_shop_table _e_shop_table, int _shop_index, e_shop_act _e_shop_act)
    {
        shop_prices _sps = get_shop_prices(_e_shop_table, _shop_index);
        if(null == _sps)
        {
            return -1;
        }

        shop_price _sp = _sps.get_shop_price(_e_shop_act);
        if(null == _sp)
        {
            return -1;
        }

        return _sp._price;
    }

    public void write(NetOutgoingMessage _om)
    {
        // The constructor always fills the list with three dictionaries, so a normally built table
        // always writes true. The Int32 total comes first so read knows how many blocks to
        // consume.
        if(null != m_shop_prices_dic_list && 0 < m_shop_prices_dic_list.Count)
        {
            _om.Write(true);
            _om.Write(get_shop_prices_count());
            // Blocks come out as table 0, then 1, then 2, each in dictionary enumeration order.
            // read does not depend on this order, because each block carries its own table and
            // index.
            foreach(var _dic_list in m_shop_prices_dic_list)
            {
                foreach(var _dic in _dic_list)
                {
                    _dic.Value.write(_om);
                }
            }
        }
        else
        {
            _om.Write(false);
        }
    }

    public void read(NetIncomingMessage _im)
    {
        // Adds into the existing dictionaries without clearing them. A block whose (table, index)
        // is already present makes Dictionary.Add throw ArgumentException, so read into a freshly
        // constructed table.
        if(_im.ReadBoolean() == true)   // m_shop_prices_dic_list is not null
        {
            int _sps_count = _im.ReadInt32();
            for(int j = 0; j < _sps_count; ++j)
            {
                shop_prices _sps = new shop_prices();
                _sps.read(_im);
                m_shop_prices_dic_list[(int)_sps._e_shop_table].Add(_sps._shop_index, _sps);
                
            }
        }
    }
}
/// <summary>
/// Rows of custom_service.table_act_info with a lookup by world code.
/// </summary>
public class act_info_table
{
    public List<custom_service.table_act_info> m_list;
    public act_info_table()
    {
        m_list = new List<custom_service.table_act_info>();
    }
    public int get_act_info_count()
    {
        if(null == m_list)
            return 0;

        return m_list.Count;
    }
    /// <summary>
    /// Static, so it is shared by every instance and thread. get_act_info sets it just before
    /// List.Find calls search, and it keeps the last code searched.
    /// </summary>
    public static int _search_world_code;
    /// <summary>
    /// Returns the first row whose _world_code equals the argument, or the type's default when none
    /// does. For example, get_act_info(3) stores 3, and Find then returns the first row with
    /// _world_code 3.
    /// </summary>
    public custom_service.table_act_info get_act_info(int _world_code)
    {
        _search_world_code = _world_code;
        return m_list.Find(search);
    }
    public static bool search(custom_service.table_act_info _tb)
    {
        return _tb._world_code == _search_world_code;
    }
    public void write(NetOutgoingMessage _om)
    {
        if(null != m_list && 0 < m_list.Count)
        {
            _om.Write(true);
            _om.Write(get_act_info_count());
            foreach(var _tb in m_list)
            {
                _tb.write(_om);
            }
        }
        else
        {
            _om.Write(false);
        }
    }

    public void read(NetIncomingMessage _im)
    {
        // Appends to m_list, keeping rows already present, so reading twice duplicates rows. The
        // count here is an Int32, unlike the byte counts in the small list blocks.
        if(_im.ReadBoolean() == true)   // m_list is not null
        {
            int _count = _im.ReadInt32();
            for(int j = 0; j < _count; ++j)
            {
                custom_service.table_act_info a_info = new custom_service.table_act_info();
                a_info.read(_im);
                m_list.Add(a_info);    
            }
        }
    }
}

/// <summary>
/// Two strings in fixed order: reward info, then content.
/// </summary>
public class check_reward_info
{
    public string _reward_info;
    public string _content;
    public void write(NetOutgoingMessage _om)
    {
        _om.Write(_reward_info);
        _om.Write(_content);
    }

    public void read(NetIncomingMessage _im)
    {
        _reward_info = _im.ReadString();
        _content = _im.ReadString();
    }
}

/// <summary>
/// Event reward rows, with filters by the current local time and by the last rewarded index.
/// </summary>
public class event_reward_table
{
    public List<custom_service.table_event_reward> m_list;
    public event_reward_table()
    {
        m_list = new List<custom_service.table_event_reward>();
    }
    public int get_event_reward_count()
    {
        if(null == m_list)
            return 0;

        return m_list.Count;
    }

    /// <summary>
    /// A row counts as active when start &lt;= now &lt;= end, both ends inclusive, compared against
    /// local DateTime.Now. A row whose window began yesterday and ends tomorrow is included.
    /// Returns null rather than an empty list when nothing is active, so callers must check for
    /// null.
    /// </summary>
    public List<custom_service.table_event_reward> get_event_reward()
    {
        List<custom_service.table_event_reward> ll = null;

        DateTime now = DateTime.Now;
        foreach(var _tb in m_list)
        {
            if(_tb._start_date <= now && now <= _tb._end_date)
            {
                if(null == ll)
                {
                    ll = new List<custom_service.table_event_reward>();
                }

                ll.Add(_tb);
            }
        }

        return ll;
    }

    /// <summary>
    /// Also skips rows whose _index is at or below the argument. With _latest_rewarded_index 4,
    /// active rows 1 to 4 are passed over and an active row 5 is returned. Returns null when
    /// nothing remains.
    /// </summary>
    public List<custom_service.table_event_reward> get_event_reward(int _latest_rewarded_index)
    {
        List<custom_service.table_event_reward> ll = null;

        DateTime now = DateTime.Now;
        foreach(var _tb in m_list)
        {
            if(_tb._index <= _latest_rewarded_index)
            {
                continue;
            }

            if(_tb._start_date <= now && now <= _tb._end_date)
            {
                if(null == ll)
                {
                    ll = new List<custom_service.table_event_reward>();
                }

                ll.Add(_tb);
            }
        }

        return ll;
    }


    public void write(NetOutgoingMessage _om)
    {
        if(null != m_list && 0 < m_list.Count)
        {
            _om.Write(true);
            _om.Write(get_event_reward_count());
            foreach(var _tb in m_list)
            {
                _tb.write(_om);
            }
        }
        else
        {
            _om.Write(false);
        }
    }

    public void read(NetIncomingMessage _im)
    {
        if(_im.ReadBoolean() == true)   // m_list is not null
        {
            int _count = _im.ReadInt32();
            for(int j = 0; j < _count; ++j)
            {
                custom_service.table_event_reward _tb = new custom_service.table_event_reward();
                _tb.read(_im);
                m_list.Add(_tb);    
            }
        }
    }
}

/// <summary>
/// Holds pvp reward rows for transfer only, with the same presence flag, Int32 count and per-row
/// blocks as the other tables.
/// </summary>
public class pvp_reward_table
{
    public List<custom_service.table_pvp_reward> m_list;
    public pvp_reward_table()
    {
        m_list = new List<custom_service.table_pvp_reward>();
    }
    public int get_pvp_reward_count()
    {
        if(null == m_list)
            return 0;

        return m_list.Count;
    }
    public void write(NetOutgoingMessage _om)
    {
        if(null != m_list && 0 < m_list.Count)
        {
            _om.Write(true);
            _om.Write(get_pvp_reward_count());
            foreach(var _tb in m_list)
            {
                _tb.write(_om);
            }
        }
        else
        {
            _om.Write(false);
        }
    }

    public void read(NetIncomingMessage _im)
    {
        if(_im.ReadBoolean() == true)   // m_list is not null
        {
            int _count = _im.ReadInt32();
            for(int j = 0; j < _count; ++j)
            {
                custom_service.table_pvp_reward _tb = new custom_service.table_pvp_reward();
                _tb.read(_im);
                m_list.Add(_tb);    
            }
        }
    }
}

/// <summary>
/// Cube sale reward rows, looked up by the number of cubes given.
/// </summary>
public class cube_sale_reward_table
{
    public List<custom_service.table_cube_sale_reward> m_list;
    public cube_sale_reward_table()
    {
        m_list = new List<custom_service.table_cube_sale_reward>();
    }
    public int get_cube_sale_reward_count()
    {
        if(null == m_list)
            return 0;

        return m_list.Count;
    }
    /// <summary>
    /// Returns the first row whose inclusive [_min, _max] range contains the count. With rows [1,9]
    /// and [10,19], a count of 10 selects the second row. Overlapping ranges resolve to the earlier
    /// row, and null means no range matched.
    /// </summary>
    public custom_service.table_cube_sale_reward get_cube_sale_reward(int _give_cube_count)
    {
        foreach(var _row in m_list)
        {
            if(_row._min <= _give_cube_count && _give_cube_count <= _row._max)
            {
                return _row;
            }
        }

        return null;
    }
    public void write(NetOutgoingMessage _om)
    {
        if(null != m_list && 0 < m_list.Count)
        {
            _om.Write(true);
            _om.Write(get_cube_sale_reward_count());
            foreach(var _tb in m_list)
            {
                _tb.write(_om);
            }
        }
        else
        {
            _om.Write(false);
        }
    }

    public void read(NetIncomingMessage _im)
    {
        if(_im.ReadBoolean() == true)   // m_list is not null
        {
            int _count = _im.ReadInt32();
            for(int j = 0; j < _count; ++j)
            {
                custom_service.table_cube_sale_reward _tb = new custom_service.table_cube_sale_reward();
                _tb.read(_im);
                m_list.Add(_tb);    
            }
        }
    }
}

/// <summary>
/// Group reward rows, looked up by index or by group name.
/// </summary>
public class group_reward_table
{
    public List<custom_service.table_group_reward> m_list;
    public group_reward_table()
    {
        m_list = new List<custom_service.table_group_reward>();
    }
    public int get_group_reward_count()
    {
        if(null == m_list)
            return 0;

        return m_list.Count;
    }

    /// <summary>
    /// Returns the first row, in list order, whose _index is at most the argument, so the result
    /// depends on row order. For rows ordered 1, 2, 3 and an argument of 3, row 1 is returned
    /// because it already qualifies. Returns null if every _index is larger.
    /// </summary>
    public custom_service.table_group_reward get_group_reward(int _index)
    {
        foreach(var _row in m_list)
        {
            if(_row._index <= _index)
            {
                return _row;
            }
        }

        return null;
    }

    /// <summary>
    /// String == compares by value, case-sensitive. Returns the first row with an equal name, or
    /// null.
    /// </summary>
    public custom_service.table_group_reward get_group_reward(string _group_name)
    {
        foreach(var _row in m_list)
        {
            if(_row._group_name == _group_name )
            {
                return _row;
            }
        }

        return null;
    }

    public void write(NetOutgoingMessage _om)
    {
        if(null != m_list && 0 < m_list.Count)
        {
            _om.Write(true);
            _om.Write(get_group_reward_count());
            foreach(var _tb in m_list)
            {
                _tb.write(_om);
            }
        }
        else
        {
            _om.Write(false);
        }
    }

    /// <summary>
    /// Appends rows to m_list, as the other tables do, so read into a fresh table to avoid
    /// duplicates.
    /// </summary>
    public void read(NetIncomingMessage _im)
    {
        if(_im.ReadBoolean() == true)   // m_list is not null
        {
            int _count = _im.ReadInt32();
            for(int j = 0; j < _count; ++j)
            {
                custom_service.table_group_reward _tb = new custom_service.table_group_reward();
                _tb.read(_im);
                m_list.Add(_tb);    
            }
        }
    }
}

/// <summary>
/// Holds strength info rows for transfer only, using the same block layout as the other tables.
/// </summary>
public class strength_info_table
{
    public List<custom_service.table_strength_info> m_list;
    public strength_info_table()
    {
        m_list = new List<custom_service.table_strength_info>();
    }
    public int get_strength_info_count()
    {
        if(null == m_list)
            return 0;

        return m_list.Count;
    }
    
    public void write(NetOutgoingMessage _om)
    {
        if(null != m_list && 0 < m_list.Count)
        {
            _om.Write(true);
            _om.Write(get_strength_info_count());
            foreach(var _tb in m_list)
            {
                _tb.write(_om);
            }
        }
        else
        {
            _om.Write(false);
        }
    }

    public void read(NetIncomingMessage _im)
    {
        if(_im.ReadBoolean() == true)   // m_list is not null
        {
            int _count = _im.ReadInt32();
            for(int j = 0; j < _count; ++j)
            {
                custom_service.table_strength_info _tb = new custom_service.table_strength_info();
                _tb.read(_im);
                m_list.Add(_tb);    
            }
        }
    }
}

/// <summary>
/// Holds wave reward rows for transfer only, using the same block layout as the other tables.
/// </summary>
public class wave_reward_table
{
    public List<custom_service.table_wave_reward> m_list;
    public wave_reward_table()
    {
        m_list = new List<custom_service.table_wave_reward>();
    }
    public int get_wave_reward_count()
    {
        if(null == m_list)
            return 0;

        return m_list.Count;
    }
    
    public void write(NetOutgoingMessage _om)
    {
        if(null != m_list && 0 < m_list.Count)
        {
            _om.Write(true);
            _om.Write(get_wave_reward_count());
            foreach(var _tb in m_list)
            {
                _tb.write(_om);
            }
        }
        else
        {
            _om.Write(false);
        }
    }

    public void read(NetIncomingMessage _im)
    {
        if(_im.ReadBoolean() == true)   // m_list is not null
        {
            int _count = _im.ReadInt32();
            for(int j = 0; j < _count; ++j)
            {
                custom_service.table_wave_reward _tb = new custom_service.table_wave_reward();
                _tb.read(_im);
                m_list.Add(_tb);    
            }
        }
    }
}

/// <summary>
/// Zone rows with a lookup by zone code that works like act_info_table's lookup by world code.
/// </summary>
public class zone_info_table
{
    public List<custom_service.table_zone_info> m_list;
    public zone_info_table()
    {
        m_list = new List<custom_service.table_zone_info>();
    }
    public int get_zone_info_count()
    {
        if(null == m_list)
            return 0;

        return m_list.Count;
    }
    /// <summary>
    /// A static field of its own, separate from _search_world_code, that get_zone_info sets just
    /// before Find runs search.
    /// </summary>
    public static int _search_zone_code;
    /// <summary>
    /// Returns the first row whose _zone_code equals the argument, or the type's default when none
    /// matches.
    /// </summary>
    public custom_service.table_zone_info get_zone_info(int _zone_code)
    {
        _search_zone_code = _zone_code;
        return m_list.Find(search);
    }
    public static bool search(custom_service.table_zone_info _tb)
    {
        return _tb._zone_code == _search_zone_code;
    }
    public void write(NetOutgoingMessage _om)
    {
        if(null != m_list && 0 < m_list.Count)
        {
            _om.Write(true);
            _om.Write(get_zone_info_count());
            foreach(var _tb in m_list)
            {
                _tb.write(_om);
            }
        }
        else
        {
            _om.Write(false);
        }
    }

    public void read(NetIncomingMessage _im)
    {
        // Appends rows to m_list. The presence flag is false when the writer's list was null or
        // empty, and then nothing further is read.
        if(_im.ReadBoolean() == true)   // m_list is not null
        {
            int _count = _im.ReadInt32();
            for(int j = 0; j < _count; ++j)
            {
                custom_service.table_zone_info _tb = new custom_service.table_zone_info();
                _tb.read(_im);
                m_list.Add(_tb);    
            }
        }
    }
}
