/*
 * Parses guild data from the server. st_guild and st_guild_search_info read keyed dictionaries,
 * while members, applications, search rows and st_guild_search_info's second reader are positional
 * lists in which a field's meaning comes only from its place. These positional readers call
 * MoveNext without checking the result, so each list must carry at least as many items as fields
 * read. Numbers go through TryParse, so a value that cannot be parsed becomes 0 instead of
 * throwing. Enum fields go through Enum.Parse, which throws on text that is neither a member name
 * nor a number. st_guild_config is read from and written to dictionaries with optional string
 * fields.
 */
using System.Collections.Generic;
using System;


namespace FenteRio
{
    /// <summary>
    /// Full guild record read from a dictionary, including the member list used by
    /// get_guild_member.
    /// </summary>
    public class st_guild : IPacket
    {
        public string _id = string.Empty;
        public string _name = string.Empty;
        public string _icon_id = string.Empty;
        public string _intro = string.Empty;
        public uint _stamina;

        public uint _min_level;
        public e_GUILD_JOIN_TYPE _e_join_type;
        
        /// <summary>
        /// Stays null until read sees a non-empty "member" list, and get_guild_member iterates it
        /// without a null check, so read must come first.
        /// </summary>
        public List<st_guild_member> _st_guild_member_list;

        public st_guild()
        {
        }
        public void read(Dictionary<string, object> _dic)
        {
            _id   = json_dic_parse.parse_str("_id", _dic);
            _name = json_dic_parse.parse_str("nm", _dic);
            _icon_id = json_dic_parse.parse_str("icon", _dic);
            _intro = json_dic_parse.parse_str("intro", _dic);
            _min_level = json_dic_parse.parse_uint("min_lv", _dic);
            _stamina = json_dic_parse.parse_uint("stamina", _dic);
			// The uint is turned back into decimal text for Enum.Parse, which accepts numeric
			// strings even when they match no defined member. For example, 2 becomes
			// (e_GUILD_JOIN_TYPE)2 whether or not that value is named.
			uint _w = json_dic_parse.parse_uint("join_tp", _dic);
            _e_join_type = (e_GUILD_JOIN_TYPE)Enum.Parse(typeof(e_GUILD_JOIN_TYPE), _w.ToString());

            List<object> _member_list_obj = json_dic_parse.parse_list("member", _dic);
            if (null != _member_list_obj && 0 < _member_list_obj.Count)
            {
                // A non-empty list replaces any earlier members; an absent or empty one leaves the
                // previous list, or null, in place.
                _st_guild_member_list = new List<st_guild_member>();
                foreach (object _m_obj in _member_list_obj)
                {
                    st_guild_member _st_gm = new st_guild_member();

                    _st_gm.read((List<object>)_m_obj);
                    _st_guild_member_list.Add(_st_gm);
                }

            }

        }
        /// <summary>
        /// Linear search using string equality on _id. Returns the first match, or null if no
        /// member has that id.
        /// </summary>
        public st_guild_member get_guild_member(string p_id)
        {
            st_guild_member _st_guild_member = null;
            foreach (st_guild_member _element in _st_guild_member_list)
            {
                if (_element._id == p_id)
                {
                    _st_guild_member = _element;
                    break;
                }
            }
            return _st_guild_member;
        }
    }

    /// <summary>
    /// One guild member, read from a positional list of eight items.
    /// </summary>
    public class st_guild_member
    {
        public string _id = string.Empty;
        public string _name = string.Empty;
        public uint _delegate_avatar_index;
        public uint _exp;
        public e_GUILD_MEMBER_GRADE _e_guild_grade;
        public DateTime _last_login_time;
        public uint _contribution_point;
        public bool _b_hidden_dungeon_max_request;
        public st_guild_member()
        {
        }
        /// <summary>
        /// Expected order: id, delegate avatar index, exp, name, grade, last login time,
        /// contribution point, hidden-dungeon flag. A time that fails to parse becomes
        /// DateTime.MinValue.
        /// </summary>
        public void read(List<object> _list)
        {
            System.Collections.IEnumerator _enumerator = _list.GetEnumerator();

            _enumerator.MoveNext();
            _id = _enumerator.Current.ToString();
            _enumerator.MoveNext();
            uint.TryParse(_enumerator.Current.ToString(), out _delegate_avatar_index);
            _enumerator.MoveNext();
            uint.TryParse(_enumerator.Current.ToString(), out _exp);
            _enumerator.MoveNext();
            _name = _enumerator.Current.ToString();
            _enumerator.MoveNext();
            _e_guild_grade = (e_GUILD_MEMBER_GRADE)Enum.Parse(typeof(e_GUILD_MEMBER_GRADE), _enumerator.Current.ToString());
            _enumerator.MoveNext();
            DateTime.TryParse(_enumerator.Current.ToString(), out _last_login_time);
            _enumerator.MoveNext();
            uint.TryParse(_enumerator.Current.ToString(), out _contribution_point);
            _enumerator.MoveNext();
            // Only the value 1 sets the flag; 0, 2 or text that cannot be parsed all give false.
            int _b; int.TryParse(_enumerator.Current.ToString(), out _b);
            _b_hidden_dungeon_max_request = (_b == 1?true:false);
        }
    }

    /// <summary>
    /// Summary row for guild search results, readable from either a dictionary or a seven-item
    /// positional list.
    /// </summary>
    public class st_guild_search_info : IPacket
    {
        public string _id = string.Empty;
        public string _name = string.Empty;
        public string _icon_id = string.Empty;
        public string _intro = string.Empty;
        public uint _member_count;

        public uint _min_level;
        public e_GUILD_JOIN_TYPE _e_join_type;

        public st_guild_search_info()
        {
        }
        public void read(Dictionary<string, object> _dic)
        {
            _id   = json_dic_parse.parse_str("_id", _dic);
            _name = json_dic_parse.parse_str("nm", _dic);
            _icon_id = json_dic_parse.parse_str("icon", _dic);
            _intro = json_dic_parse.parse_str("intro", _dic);
            _member_count = json_dic_parse.parse_uint("cnt", _dic);
            _min_level = json_dic_parse.parse_uint("min_lv", _dic);
            // Unlike st_guild, this reads "join_tp" from the dictionary directly, so a missing key
            // throws.
            _e_join_type = (e_GUILD_JOIN_TYPE)Enum.Parse(typeof(e_GUILD_JOIN_TYPE), Convert.ToString(_dic["join_tp"]));

        }

        /// <summary>
        /// Expected order: id, name, icon id, intro, member count, minimum level, join type. The
        /// join type is parsed by Enum.Parse as text, the same as in the dictionary reader.
        /// </summary>
        public void read(List<object> _list)
        {
            System.Collections.IEnumerator _enumerator = _list.GetEnumerator();

            _enumerator.MoveNext();
            _id = _enumerator.Current.ToString();
            _enumerator.MoveNext();
            _name = _enumerator.Current.ToString();
            _enumerator.MoveNext();
            _icon_id = _enumerator.Current.ToString();
            _enumerator.MoveNext();
            _intro = _enumerator.Current.ToString();
            _enumerator.MoveNext();
            uint.TryParse(_enumerator.Current.ToString(), out _member_count);
            _enumerator.MoveNext();
            uint.TryParse(_enumerator.Current.ToString(), out _min_level);
            _enumerator.MoveNext();
            _e_join_type = (e_GUILD_JOIN_TYPE)Enum.Parse(typeof(e_GUILD_JOIN_TYPE), _enumerator.Current.ToString());

        }
    }

    /// <summary>
    /// Guild join request read from a four-item list: id, delegate avatar index, exp, name.
    /// </summary>
    public class st_guild_application
    {
        public string _id = string.Empty;
        public uint _delegate_avatar_index;
        public uint _exp;
        public string _name = string.Empty;
        public st_guild_application()
        {
        }
        public void read(List<object> _list)
        {
            System.Collections.IEnumerator _enumerator = _list.GetEnumerator();

            _enumerator.MoveNext();
            _id = _enumerator.Current.ToString();
            _enumerator.MoveNext();
            uint.TryParse(_enumerator.Current.ToString(), out _delegate_avatar_index);
            _enumerator.MoveNext();
            uint.TryParse(_enumerator.Current.ToString(), out _exp);
            _enumerator.MoveNext();
            _name = _enumerator.Current.ToString();

        }
    }
    /// <summary>
    /// Editable guild settings kept as strings, so they pass through to the outgoing dictionary
    /// without conversion.
    /// </summary>
    public class st_guild_config
    {
        public string _intro = string.Empty;
        public string _min_level = string.Empty;
        public string _icon_id = string.Empty;
        public string _join_type = string.Empty;
        public st_guild_config()
        {
        }
        public void read(Dictionary<string, object> _dic){
            _intro = json_dic_parse.parse_str( "intro", _dic);
            _min_level = json_dic_parse.parse_str( "min_lv", _dic);
            _icon_id = json_dic_parse.parse_str( "icon", _dic);
            _join_type = json_dic_parse.parse_str( "join_tp", _dic);
        }

        /// <summary>
        /// Adds only fields that differ from string.Empty, so a partial edit sends only the changed
        /// keys. Add throws if the target dictionary already holds any of these keys.
        /// </summary>
        public void write(Dictionary<string, object> _dic){
            
            if( string.Empty != _intro ){
                _dic.Add("intro", _intro);
            }
            if( string.Empty != _min_level ){
                _dic.Add("min_lv", _min_level);
            }
            if( string.Empty != _icon_id ){
                _dic.Add("icon", _icon_id);
            }
            if( string.Empty != _join_type ){
                _dic.Add("join_tp", _join_type);
            }
        }
    }

    /// <summary>
    /// Guild avatar registration: an id and the time read from "tm".
    /// </summary>
    public class st_guild_avatar : IPacket
    {
        public string _id = string.Empty;
        public DateTime _registered_time;
        
        public st_guild_avatar()
        {
        }
        public void read( Dictionary<string, object> _dic )
        {
            _id = json_dic_parse.parse_str("_id", _dic);
            _registered_time = json_dic_parse.parse_date("tm", _dic);
        }
        public void log(){
        }

    }

}
