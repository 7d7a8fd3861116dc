using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Linq;
using UnityEngine;


namespace FenteRio
{
    /// <summary>
    /// 게임코인의 종류, 충전개수, 최대충전개수, 최소충전개수를 저장하여
    /// code값으로 코인을 충전 개수만큼 리턴하고 최대, 최소충전개수도 리턴한다.
    /// 
    /// 단말기에 저장할 때는 ObscuredTypes를 사용하는데 라이브러리는 uint, string, bool등
    /// 간단한 자료형만 지원하고 있고 class를 투명하게 처리하지 못함.
    /// class가 속한 외부 class에서 생성하여 투명화 해 줌.
    /// </summary>
    public class st_game_coin_basis
    {
        /// <summary>
        /// 코인의 종류.
        /// </summary>
        public ObscuredString _type;

        ObscuredString __charge_count;

        ObscuredString __max_charge_count;

        ObscuredString __charge_min;

        public st_game_coin_basis()
        {
        }

        /// <summary>
        /// 충전개수.
        /// </summary>
        public uint _charge_count
        {
            // The value is stored as an obscured string and parsed on each read. Reading a field
            // that was never set passes an unset ObscuredString to uint.Parse, so read() or the
            // setter must run first.
            get { return uint.Parse(__charge_count); }
            set { __charge_count = value.ToString(); }
        }

        /// <summary>
        /// 최대충전개수.
        /// </summary>
        public uint _max_charge_count
        {
            get { return uint.Parse(__max_charge_count); }
            set { __max_charge_count = value.ToString(); }
        }

        /// <summary>
        /// 최소충전개수.
        /// </summary>
        public uint _charge_min
        {
            get { return uint.Parse(__charge_min); }
            set { __charge_min = value.ToString(); }
        }

        /// <summary>
        /// dictionary를 받아 자료형 멤버 변수에 파싱하여 저장.
        /// </summary>
        public void read(System.Collections.Generic.Dictionary<string, object> _dic)
        {
            // Every key must be present and numeric. Missing keys throw KeyNotFoundException, and
            // non-numeric or negative counts throw from uint.Parse before later fields are
            // assigned, which leaves the object partly updated.
            _type = _dic["type"].ToString();
            _charge_count = uint.Parse(_dic["charge_count"].ToString());
            _max_charge_count = uint.Parse(_dic["max_charge_count"].ToString());
            _charge_min = uint.Parse(_dic["charge_min"].ToString());
        }

    }

    /// <summary>
    /// 소환 승격 기본 정보를 저장하고 st_buddy로 변환한다.
    /// </summary>
    public class st_summon_promote_basis
    {
        /// <summary>
        /// info_id
        /// </summary>
        public ObscuredString __info_id;

        /// <summary>
        /// info_name
        /// </summary>
        ObscuredString __info_name;

        /// <summary>
        /// info_ava_index
        /// </summary>
        ObscuredString __info_ava_index;

        /// <summary>
        /// info_ava_exp
        /// </summary>
        ObscuredString __info_ava_exp;

        /// <summary>
        /// info_ava_transcend_step
        /// </summary>
        ObscuredString __info_ava_transcend_step;

        /// <summary>
        /// info_ava_enchant_step
        /// </summary>
        ObscuredString __info_ava_enchant_step;

        /// <summary>
        /// info_weapon_index
        /// </summary>
        ObscuredString __info_weapon_index;

        /// <summary>
        /// info_weapon_enchant_step
        /// </summary>
        ObscuredString __info_weapon_enchant_step;

        public st_summon_promote_basis()
        {
        }

        /// <summary>
        /// 파싱된 정보로 st_buddy 객체를 생성.
        /// </summary>
        public st_buddy trans_st_buddy()
        {
            st_buddy _st_buddy = new st_buddy();

            _st_buddy._account_id = __info_id;
            _st_buddy._aid = __info_id;
            _st_buddy._name = __info_name;

            _st_buddy._e_type = st_buddy.e_type.e_ingame;

            // The last access time is the current server time at conversion, not a value from the
            // response.
            _st_buddy._last_access_time = util.server_now();

            _st_buddy._st_delegate_avatar = new st_delegate_avatar();

            // 만약 파싱되지 않는다면, 기본 아바타를 넘겨 준다.
            if (!uint.TryParse(__info_ava_index, out _st_buddy._st_delegate_avatar._ava_idx)) _st_buddy._st_delegate_avatar._ava_idx = 6311010;
            if (!uint.TryParse(__info_ava_exp, out _st_buddy._st_delegate_avatar._ava_exp)) _st_buddy._st_delegate_avatar._ava_exp = 0;
            if (!uint.TryParse(__info_ava_enchant_step, out _st_buddy._st_delegate_avatar._ava_enchant_step)) _st_buddy._st_delegate_avatar._ava_enchant_step = 0;


            return _st_buddy;
        }

        public void read(Dictionary<string, object> _dic)
        {
            // Every key must be present or the indexer throws KeyNotFoundException. A JSON null
            // value throws NullReferenceException on ToString().
            __info_id = _dic["info_id"].ToString();
            __info_name = _dic["info_name"].ToString();
            __info_ava_index = _dic["info_ava_index"].ToString();
            __info_ava_exp = _dic["info_ava_exp"].ToString();
            __info_ava_transcend_step = _dic["info_ava_transcend_step"].ToString();
            __info_ava_enchant_step = _dic["info_ava_enchant_step"].ToString();
            __info_weapon_index = _dic["info_weapon_index"].ToString();
            __info_weapon_enchant_step = _dic["info_weapon_enchant_step"].ToString();

        }

    }


    /// <summary>
    /// 
    /// ES에서 보내주는 content정보를 담는 클래스이다.
    /// content 정보에서 content의 type을 보고 무엇인지 판단하여
    /// 해당 컨텐츠를 게임속으로 집어넣어줄 때 사용한다.
    /// 컨텐츠의 종류와 code값을 사용하여 실제 코드영역에서 사용될 구조체를 만들 수 있다.
    /// </summary> 
    public class st_content
    {
        /// <summary>
        /// 컨텐츠의 타입을 저장하는 항목이다.
        /// </summary>
        public e_content_type _e_content_type;


        /// <summary>
        /// 컨첸츠의 아이디 값을 저정하는 항목이다.
        /// 이 컨텐츠 아이디 값을 특정한 코드 테이블을 참도하여 해당
        /// 타입은 무엇인지, 그 타입의 실제 값은 무엇인지 알아낼 수 있다.
        /// e_content_type이 cash이면 캐시의 개수를 의미하고
        /// cost이면 코스트의 값을 의미한다.
        /// </summary> 
        public ObscuredUInt _code;


        /// <summary>
        /// 생성자
        /// </summary>
        public st_content()
        {
        }


        /// <summary>
        /// 딕셔너리를 받을 수 있는 클래스 안에서 접근가능한 st_content의  
        /// 각각의 멤버변수를 초기화시키기 위한 함수이다.
        /// </summary> 
        public void read(Dictionary<string, object> _dic)
        {
            object obj;
            // Missing keys leave the fields at their previous values. A present but non-numeric
            // "code" throws from uint.Parse.
            if (_dic.TryGetValue("type", out obj) == true)
            {
                _e_content_type = util.trans_content_type_str_to_enum(obj.ToString());
            }
            if (_dic.TryGetValue("code", out obj) == true)
            {
                _code = uint.Parse(obj.ToString());

            }
        }


    }



    /// <summary>
    /// 
    /// JSON 항목
    /// 컨텐츠 생성 정보를 JSON에서 읽으면서 각 값들을 초기화시키는 클래스이다.
    /// </summary> 
    public class st_content_create
    {
        /// <summary>
        /// 컨텐츠타입 enum 값을 저장한다.
        /// </summary>
        public e_content_type _e_content_type;


        /// <summary>
        /// 컨텐츠타입 문자열을 저장한다.
        /// </summary>
        public string _type;


        /// <summary>
        /// 정보의 고유 ID값을 저장한다.
        /// 서버가 동일한 정보를 가리킬 때는 ID값으로 가리키게 된다.
        /// </summary> 
        public string _id;


        /// <summary>
        /// 컨텐츠의 고유한 코드 값을 저장한다.
        /// </summary> 
        public uint _code = 0;


        /// <summary>
        /// 컨텐츠 정보의 개수를 저장한다.
        /// </summary>
        public int _count = 0;


        /// <summary>
        /// 무기 정보를 관리하며, 무기정보가 있을 경우에만 생성한다.
        /// </summary> 
        public st_item _weapon_st_item = null;


        /// <summary>
        /// 컨텐츠정보, 무기정보등 조각이 있을 경우 몇개의 조각이 요구되는지 저장한다.
        /// </summary> 
        public uint _sock_max = 0;


        /// <summary>
        /// 강화단계를 저장한다.
        /// </summary>
        public uint _enchant_step = 0;


        /// <summary>
        /// 경험치를 저장한다.
        /// </summary>
        public uint _exp = 0;


        /// <summary>
        /// 생성자
        /// </summary>
        public st_content_create()
        {
        }




        /// <summary>
        /// 정보 JSON을 읽으면서 각각의 멤버변수에 초기화시키는 함수이다.
        /// 딕셔너리를 받을 수 있는 클래스 안에서 접근가능하며,
        /// st_content_create의 각각의 멤버 변수들을 초기화시킨다.
        /// </summary> 
        public void read(Dictionary<string, object> _dic)
        {
            string type = json_dic_parse.parse_str("type", _dic);

            // An absent or null "type" leaves _e_content_type and _type unchanged, so a reused
            // instance keeps its previous type and the _count override below still applies to it.
            if (string.Empty != type)
            {
                _e_content_type = util.trans_content_type_str_to_enum(type);
                _type = type;
            }

            _id = json_dic_parse.parse_str("id", _dic);
            _code = json_dic_parse.parse_uint("code", _dic);
            _count = json_dic_parse.parse_int("cnt", _dic);

            // For these four types the server carries the amount in "code", not in "cnt", so
            // _count is overwritten from _code. A code above int.MaxValue wraps negative through
            // the unchecked cast; for example, 3000000000 becomes -1294967296.
            if (e_content_type.e_pass_ticket == _e_content_type) _count = (int)_code;
            else if (e_content_type.e_coin == _e_content_type) _count = (int)_code;
            else if (e_content_type.e_cash == _e_content_type) _count = (int)_code;
            else if (e_content_type.e_stamina == _e_content_type) _count = (int)_code;
            
            Dictionary<string, object> dic_weapon = json_dic_parse.parse_dic("w", _dic);
            // A weapon item is created only for a non-empty dictionary under "w". A "w" value that
            // is not a dictionary reads as null and is skipped.
            if (null != dic_weapon && 0 < dic_weapon.Count)
            {
                _weapon_st_item = new st_item();
                _weapon_st_item.read(dic_weapon);
            }
            _sock_max = json_dic_parse.parse_uint("sock_max", _dic);
            _enchant_step = json_dic_parse.parse_uint("enchant_step", _dic);
            _exp = json_dic_parse.parse_uint("exp", _dic);
        }


    }

    /// <summary>
    /// 
    /// JSON 항목
    /// ES에서 업데이트된 사용자 정보들을 st_player_update 구조체로 담을 수 있다.
    /// </summary>
    public class st_player_update
    {

        /// <summary>
        /// +, - 인지 파악하는 항목이다.
        /// 이 항목이 true일 경우 +이고, false일 경우 -이다.
        /// </summary>
        public bool _b_inc;

        /// <summary> 
        /// 스테미나의 양을 저장하는 항목이다.
        /// </summary>
        public long _stamina = 0;

        /// <summary>
        /// 에너지의 양을 저장하는 항목이다.
        /// </summary>
        public long _energy = 0;

        /// <summary>
        /// 스킬포인트의 양을 저장하는 항목이다.
        /// </summary>
        public long _skillpoint = 0;

        /// <summary> 
        /// 유료재화(캐시)의 양을 저장하는 항목이다.
        /// </summary>
        public long _cash = 0;

        /// <summary> 
        /// 무료재화(코인)의 양을 저장하는 항목이다.
        /// </summary>
        public long _coin = 0;

        /// <summary> 
        /// 명예포인트의 양을 저장하는 항목이다.
        /// </summary>
        public long _honor_point = 0;

        /// <summary> 
        /// 경험치의 양을 저장하는 항목이다.
        /// </summary>
        public long _exp = -1;

        /// <summary> 
        /// 아바타 슬롯개수를 저장하는 항목이다.
        /// </summary> 
        public long _avatar_slot = 0;

        /// <summary> 
        /// 아이템 슬롯개수를 저장하는 항목이다.
        /// </summary>
        public long _item_slot = 0;

        /// <summary> 
        /// 새롭게 추가된 파티에 대한 정보를 업데이트된 st_player_update구조체의 멤버변수로 저장한다.
        /// </summary>
        public List<st_party> _added_st_partys = null;

        /// <summary> 
        /// 아이템을 통해 증가된 시즌티켓의 양을 저장하는 항목이다.
        /// </summary> 
        public Dictionary<string, object> _update_st_ticket_dic = null;

        /// <summary> 
        /// 아이템을 통해 증가된 브론즈, 실버, 골드 경험치의 양을 저장하는 항목이다.
        /// </summary>
        public Dictionary<string, object> _update_st_vip_dic = null;

        /// <summary> 
        /// 각각의 코인개수를 저장하는 항목이다.
        /// </summary>
        public Dictionary<string, object> _update_st_mode_coins = null;

        /// <summary> 
        /// 결제 미션 정보가 업데이트 된 경우를 대비하는 항목이다.
        /// </summary>
        public st_pay_missions _update_st_pay_missions = null;


        /// <summary> 
        /// 첫구매제품정보에 대한 수량이 업데이트된 경우의 정보를 저장해주는 항목이다.
        /// </summary>
        public Dictionary<string, object> _update_st_first_purchase_dic = null;

        /// <summary> 
        /// 출석보상 아이템 업데이트시 사용하는 항목이다.
        /// </summary>
        public st_attend_info _update_st_attend_info = null;

        /// <summary> 
        /// 상점 정보를 업데이트하는 항목이다.
        /// </summary>
        public Dictionary<string, object> _update_st_shop_friendly_info = null;


        /// <summary> 
        /// 성장지원패키지 관련 정보도 업데이트 된다면 가지고 있게 되는 항목이다.
        /// </summary> 
        public long _growth_package_provide_level = 0;


        /// <summary>
        /// 생성자이다.
        /// </summary> 
        public st_player_update()
        {

        }

        /// <summary> 
        /// 주어진 Dictionary정보를 사용하여 멤버 변수들을 초기화하는 함수이다.
        /// </summary>
        public void read(Dictionary<string, object> _dic)
        {
            _b_inc = json_dic_parse.parse_bool("inc", _dic);
            // Fields absent from the response read as long.MaxValue rather than 0, so a caller can
            // tell "not sent" apart from an explicit zero. The field initializers, such as -1 for
            // _exp, are always overwritten here.
            _exp = json_dic_parse.parse_int64("exp", _dic, long.MaxValue);
            _stamina = json_dic_parse.parse_int64("stamina", _dic, long.MaxValue);
            _energy = json_dic_parse.parse_int64("energy", _dic, long.MaxValue);
            _cash = json_dic_parse.parse_int64("cash", _dic, long.MaxValue);
            _coin = json_dic_parse.parse_int64("coin", _dic, long.MaxValue);
            _honor_point = json_dic_parse.parse_int64("honor_point", _dic, long.MaxValue);
            _skillpoint = json_dic_parse.parse_int64("sp", _dic, long.MaxValue);
            // The key is spelled "avartar_slot" and must match the server's field name exactly.
            _avatar_slot = json_dic_parse.parse_int64("avartar_slot", _dic, long.MaxValue);
            _item_slot = json_dic_parse.parse_int64("inventory_slot", _dic, long.MaxValue);

            _growth_package_provide_level = json_dic_parse.parse_int64("gppl", _dic, long.MaxValue);

            List<object> added_partys_list = json_dic_parse.parse_list("added_partys", _dic);
            // parse_list never returns an empty list, so _added_st_partys stays null rather than
            // empty when there are no parties. Every element must be a dictionary or the cast
            // throws InvalidCastException.
            if (null != added_partys_list && 0 < added_partys_list.Count)
            {
                _added_st_partys = new List<st_party>();

                foreach (object obj in added_partys_list)
                {
                    st_party _st_party = new st_party();
                    _st_party.read((Dictionary<string, object>)obj);

                    _added_st_partys.Add(_st_party);
                }
            }

            _update_st_pay_missions = json_dic_parse.parse_ipacket<st_pay_missions>("c_pay_missions", _dic);

            _update_st_ticket_dic = json_dic_parse.parse_dic("ticket", _dic);
            _update_st_vip_dic = json_dic_parse.parse_dic("vip", _dic);
            _update_st_mode_coins = json_dic_parse.parse_dic("mode_coins", _dic);

            _update_st_first_purchase_dic = json_dic_parse.parse_dic("first_purchase", _dic);

            _update_st_attend_info = json_dic_parse.parse_ipacket<st_attend_info>("attend", _dic);

            _update_st_shop_friendly_info = json_dic_parse.parse_dic("sfp", _dic);

        }

        /// <summary> 
        /// JSON serialize.
        /// </summary>
        public string json_stringfy()
        {
            Dictionary<string, object> dic = new Dictionary<string, object>();

            // Only strictly positive values are written. long.MaxValue sentinels from read() pass
            // this test and are serialized as is, while zero or negative amounts are dropped, so a
            // decrement never appears in the output.
            if (0 < _exp) dic.Add("exp", _exp);
            if (0 < _stamina) dic.Add("stamina", _stamina);
            if (0 < _energy) dic.Add("energy", _energy);
            if (0 < _cash) dic.Add("cash", _cash);
            if (0 < _coin) dic.Add("coin", _coin);
            if (0 < _honor_point) dic.Add("honor_point", _honor_point);

            return MiniJSON.Json.Serialize(dic);
        }

    }



    /// <summary> 
    /// JSON dictionary 파싱
    /// </summary>
    public class json_dic_parse
    {


        /// <summary> 
        /// JSON 항목
        /// </summary>
        public static int parse_int(string name, Dictionary<string, object> _dic)
        {
            object obj;
            int result = 0;
            // All parse helpers below share one contract: a missing key or a value that fails
            // TryParse returns the default, not an exception. The value is converted through
            // ToString(), so a present JSON null throws NullReferenceException here.
            if (true == _dic.TryGetValue(name, out obj))
                if (true == int.TryParse(obj.ToString(), out result))
                    return result;

            return 0;
        }

        public static int parse_int(string name, Dictionary<string, object> _dic, int _default_value)
        {
            object obj;
            int result = 0;
            if (true == _dic.TryGetValue(name, out obj))
                if (true == int.TryParse(obj.ToString(), out result))
                    return result;

            return _default_value;
        }

        public static int? parse_int_nullable(string name, Dictionary<string, object> _dic)
        {
            object obj;
            int result = 0;
            if (true == _dic.TryGetValue(name, out obj))
            {
                // A present but unparsable value gives null, the same as a missing key, so callers
                // cannot tell the two apart.
                if (true == int.TryParse(obj.ToString(), out result))
                {
                    return result;
                }
                return null;
            }
            else
                return null;
        }

        /// <summary> 
        /// JSON 항목
        /// </summary>
        public static float parse_float(string name, Dictionary<string, object> _dic)
        {
            object obj;
            float result = 0;
            // TryParse uses the current culture. On a device whose locale uses a comma as the
            // decimal separator, "1.5" can parse differently or fail.
            if (true == _dic.TryGetValue(name, out obj))
                if (true == float.TryParse(obj.ToString(), out result))
                    return result;

            return 0;
        }

        /// <summary> 
        /// JSON 항목
        /// </summary>
        public static double parse_double(string name, Dictionary<string, object> _dic)
        {
            object obj;
            double result = 0;
            if (true == _dic.TryGetValue(name, out obj))
                if (true == double.TryParse(obj.ToString(), out result))
                    return result;

            return 0;
        }


        public static double parse_double(string name, Dictionary<string, object> _dic, double _default_value)
        {
            object obj;
            double result = 0;
            if (true == _dic.TryGetValue(name, out obj))
                if (true == double.TryParse(obj.ToString(), out result))
                    return result;

            return _default_value;
        }

        public static uint parse_uint(string name, Dictionary<string, object> _dic)
        {
            object obj;
            uint result = 0;
            if (true == _dic.TryGetValue(name, out obj))
                if (true == uint.TryParse(obj.ToString(), out result))
                    return result;

            return 0;
        }

        public static uint parse_uint(string name, Dictionary<string, object> _dic, uint _default_value)
        {
            object obj;
            uint result = 0;
            if (true == _dic.TryGetValue(name, out obj))
                if (true == uint.TryParse(obj.ToString(), out result))
                    return result;

            return _default_value;
        }

        public static uint? parse_uint_nullable(string name, Dictionary<string, object> _dic)
        {
            object obj;
            uint result = 0;
            if (true == _dic.TryGetValue(name, out obj))
            {
                if (true == uint.TryParse(obj.ToString(), out result))
                {
                    return result;
                }
                return null;
            }
            else
                return null;
        }

        public static ulong parse_uint64(string name, Dictionary<string, object> _dic)
        {
            object obj;
            ulong result = 0;
            if (true == _dic.TryGetValue(name, out obj))
                if (true == ulong.TryParse(obj.ToString(), out result))
                    return result;

            return 0;
        }

        public static long parse_int64(string name, Dictionary<string, object> _dic)
        {
            object obj;
            long result = 0;
            if (true == _dic.TryGetValue(name, out obj))
                if (true == long.TryParse(obj.ToString(), out result))
                    return result;

            return 0;
        }

        public static long parse_int64(string name, Dictionary<string, object> _dic, long _default_value)
        {
            object obj;
            long result = 0;
            if (true == _dic.TryGetValue(name, out obj))
                if (true == long.TryParse(obj.ToString(), out result))
                    return result;

            return _default_value;
        }

        public static DateTime? parse_date_nullable(string name, Dictionary<string, object> _dic)
        {
            object obj;
            DateTime result;

            if (true == _dic.TryGetValue(name, out obj))
            {
                // Only this date helper maps an explicit JSON null to null. The other date helpers
                // would throw on it.
                if (obj == null) return null;

                if (true == DateTime.TryParse(obj.ToString(), out result))
                {
                    return result;
                }
            }

            return null;
        }

        public static DateTime parse_date(string name, Dictionary<string, object> _dic)
        {
            object obj;
            DateTime result;

            if (true == _dic.TryGetValue(name, out obj))
            {
                if (true == DateTime.TryParse(obj.ToString(), out result))
                {
                    return result;
                }
            }

            return System.DateTime.MinValue;
        }

        public static DateTime parse_date(string name, Dictionary<string, object> _dic, DateTime _default_value)
        {
            object obj;
            DateTime result;

            if (true == _dic.TryGetValue(name, out obj))
            {
                if (true == DateTime.TryParse(obj.ToString(), out result))
                {
                    return result;
                }
            }

            return _default_value;
        }

        public static DateTime parse_unix_ms_to_date(string name, Dictionary<string, object> _dic)
        {
            ulong milli_sec = parse_uint64(name, _dic);
            // Zero, missing or unparsable values all map to DateTime.MinValue. The comparison can
            // only match zero, since ulong is never negative.
            if (0 >= milli_sec)
            {
                return System.DateTime.MinValue;
            }

            // The epoch is built with Kind Unspecified, not Utc. For example, 1000 ms gives
            // 1970-01-01 00:00:01.
            System.DateTime epoch = new System.DateTime(1970, 1, 1, 0, 0, 0, 0);
            epoch = epoch.AddMilliseconds(milli_sec);

            return epoch;
        }

        public static DateTime parse_unix_sec_to_date(string name, Dictionary<string, object> _dic)
        {
            ulong second = parse_uint64(name, _dic);
            if (0 >= second)
            {
                return System.DateTime.MinValue;
            }

            System.DateTime epoch = new System.DateTime(1970, 1, 1, 0, 0, 0, 0);
            epoch = epoch.AddSeconds(second);

            return epoch;
        }

        public static DateTime parse_unix_date(string name, Dictionary<string, object> _dic)
        {
            object obj;
            DateTime result;

            if (true == _dic.TryGetValue(name, out obj))
            {
                if (true == DateTime.TryParse(obj.ToString(), out result))
                {
                    // The parsed value is converted to UTC. A string without an offset is treated
                    // as local time first.
                    return result.ToUniversalTime();
                }
            }

            return System.DateTime.MinValue;
        }

        public static bool parse_bool(string name, Dictionary<string, object> _dic)
        {
            object obj;
            bool result = false;
            if (true == _dic.TryGetValue(name, out obj))
                if (true == bool.TryParse(obj.ToString(), out result))
                    return result;

            return false;
        }


        public static bool? parse_bool_nullable(string name, Dictionary<string, object> _dic)
        {
            object obj;
            bool result = false;
            if (true == _dic.TryGetValue(name, out obj))
            {
                if (true == bool.TryParse(obj.ToString(), out result))
                {
                    return result;
                }
                return null;
            }
            else
                return null;
        }


        public static string parse_str(string name, Dictionary<string, object> _dic)
        {
            object obj;
            if (true == _dic.TryGetValue(name, out obj))
            {
                // Both a missing key and a JSON null give an empty string. st_content_create.read
                // relies on this through its string.Empty check.
                if (obj == null)
                    return string.Empty;

                return obj.ToString();
            }

            return string.Empty;
        }

        public static string parse_str_nullable(string name, Dictionary<string, object> _dic)
        {
            object obj;
            if (true == _dic.TryGetValue(name, out obj))
            {
                // A present JSON null throws here, unlike parse_str.
                return obj.ToString();
            }

            return null;
        }

        public static string parse_str(string name, Dictionary<string, object> _dic, string _default_value)
        {
            object obj;
            if (true == _dic.TryGetValue(name, out obj))
                return obj.ToString();

            return _default_value;
        }

        public static List<object> parse_list(string name, Dictionary<string, object> _dic)
        {
            object obj;
            if (true == _dic.TryGetValue(name, out obj))
            {
                // The direct cast throws InvalidCastException if the value is not a list. An empty
                // list is returned as null, so callers only ever see null or a non-empty list.
                List<object> list = (List<object>)obj;
                if (0 >= list.Count)
                {
                    return null;
                }
                return list;
            }

            return null;
        }


        public static st_player_update parse_st_player_update(string name, Dictionary<string, object> _dic)
        {
            object obj;
            if (true == _dic.TryGetValue(name, out obj))
            {
                // The hard cast throws if the value is not a dictionary, unlike parse_dic, which
                // returns null. An empty dictionary yields null rather than a default-constructed
                // object.
                Dictionary<string, object> get_dic = (Dictionary<string, object>)obj;
                if (0 < get_dic.Count)
                {
                    st_player_update _st_player_update = new st_player_update();
                    _st_player_update.read(get_dic);
                    return _st_player_update;
                }
            }

            return null;
        }

        public static st_reward parse_st_reward(string name, Dictionary<string, object> _dic)
        {
            st_reward _st_reward = null;

            // parse_dic is used here, so a non-dictionary value gives null instead of throwing.
            Dictionary<string, object> get_dic = parse_dic(name, _dic);
            if (null != get_dic && 0 < get_dic.Count)
            {
                _st_reward = new st_reward();
                _st_reward.read(get_dic);
            }
            return _st_reward;
        }

        public static st_game_coin parse_st_game_coin(string name, Dictionary<string, object> _dic)
        {
            st_game_coin _st_game_coin = null;

            Dictionary<string, object> get_dic = parse_dic(name, _dic);
            if (null != get_dic && 0 < get_dic.Count)
            {
                _st_game_coin = new st_game_coin();
                _st_game_coin.read(get_dic);
            }
            return _st_game_coin;
        }

        public static List<st_content_create> parse_st_content_cretae_list(string name, Dictionary<string, object> _dic)
        {
            List<object> list = json_dic_parse.parse_list(name, _dic);
            if (null != list && 0 < list.Count)
            {
                List<st_content_create> temp_list = new List<st_content_create>();
                // The foreach casts every element to a dictionary, so any non-object element
                // throws InvalidCastException.
                foreach (Dictionary<string, object> obj in list)
                {
                    st_content_create _st_content_create = new st_content_create();
                    _st_content_create.read(obj);

                    temp_list.Add(_st_content_create);
                }

                return temp_list;
            }

            return null;
        }

        public static List<st_consume_item> parse_st_consume_item_list(string name, Dictionary<string, object> _dic)
        {
            List<object> list = json_dic_parse.parse_list(name, _dic);
            if (null != list && 0 < list.Count)
            {
                List<st_consume_item> temp_list = new List<st_consume_item>();
                foreach (Dictionary<string, object> obj in list)
                {
                    st_consume_item _st_consume_item = new st_consume_item();
                    _st_consume_item.read(obj);

                    temp_list.Add(_st_consume_item);
                }

                return temp_list;
            }

            return null;
        }

        public static st_delegate_avatar parse_st_delegate_avatar(string name, Dictionary<string, object> _dic)
        {
            object obj;
            if (true == _dic.TryGetValue(name, out obj))
            {
                Dictionary<string, object> get_dic = (Dictionary<string, object>)obj;
                if (0 < get_dic.Count)
                {
                    st_delegate_avatar _st_delegate_avatar = new st_delegate_avatar();
                    _st_delegate_avatar.read(get_dic);

                    return _st_delegate_avatar;

                }
            }

            return null;
        }

        //st_event_record는 st_delegate_avatar 와 별개 항목.
        public static st_event_record parse_st_event_record(string name, Dictionary<string, object> _dic)
        {
            object obj;
            if (true == _dic.TryGetValue(name, out obj))
            {
                Dictionary<string, object> get_dic = (Dictionary<string, object>)obj;
                if (0 < get_dic.Count)
                {
                    st_event_record _st_event_record = new st_event_record();
                    _st_event_record.read(get_dic);

                    return _st_event_record;

                }
            }

            return null;
        }



        /// <summary>
        /// This follows the same rule as the other structure helpers: null for a missing key or an
        /// empty dictionary, and InvalidCastException for a non-dictionary value.
        /// </summary>
        public static TStruct parse_ipacket<TStruct>(string name, Dictionary<string, object> _dic) where TStruct : class, IPacket, new()
        {
            object obj;
            if (true == _dic.TryGetValue(name, out obj))
            {
                Dictionary<string, object> get_dic = (Dictionary<string, object>)obj;
                if (0 < get_dic.Count)
                {
                    TStruct _return = new TStruct();
                    _return.read(get_dic);

                    return _return;

                }
            }

            return null;
        }

        public static Dictionary<string, object> parse_dic(string name, Dictionary<string, object> _dic)
        {
            object obj;
            if (true == _dic.TryGetValue(name, out obj))
            {
                // The "as" cast gives null for a value of the wrong type instead of throwing.
                return obj as Dictionary<string, object>;
            }

            return null;
        }
    }



    /// <summary>
    /// 
    /// JSON 항목
    /// 레벨업 보상 정보 JSON을 읽으면서 각각의 멤버변수를 초기화시키는 클래스이다.
    /// </summary>
    public class st_levelup_reward
    {

        /// <summary>
        /// 최대 스테미나
        /// </summary>
        public uint _max_stamina = 0;

        /// <summary>
        /// 최대 에너지
        /// </summary>
        public uint _max_energy = 0;

        /// <summary>
        /// 최대 명예포인트
        /// </summary>
        public uint _max_honor_point = 0;

        public List<reward> _reward_list = null;



        /// <summary>
        /// 생성자
        /// </summary>
        public st_levelup_reward()
        {

        }


        /// <summary>
        /// dictionary를 받을 수 있는 클래스 안에서 접근가능하며,
        /// st_levelup_reward의 각각의 멤버 변수들을 초기화시킨다.
        /// </summary>
        public void read(Dictionary<string, object> _dic)
        {

            _max_stamina = json_dic_parse.parse_uint("max_stamina", _dic);
            _max_energy = json_dic_parse.parse_uint("max_energy", _dic);
            _max_honor_point = json_dic_parse.parse_uint("max_honor_point", _dic);
            List<object> list = json_dic_parse.parse_list("rewards", _dic);
            // parse_list never returns an empty list, so this null check alone means at least one
            // reward is present.
            if (null != list)
            {
                _reward_list = new List<reward>();
                foreach (Dictionary<string, object> obj in list)
                {
                    reward _reward = new reward();
                    _reward.read(obj);

                    _reward_list.Add(_reward);
                }

            }

        }


        public class reward
        {
            public uint _rank = 0;
            public uint _cash = 0;
            public uint _coin = 0;
            public uint _honor_point = 0;

            public List<st_content_create> _gacha_st_content_create_list = null;

            public reward()
            {
            }

            public void read(Dictionary<string, object> _dic)
            {
                _rank = json_dic_parse.parse_uint("rank", _dic);
                _cash = json_dic_parse.parse_uint("cash", _dic);
                _coin = json_dic_parse.parse_uint("coin", _dic);
                _honor_point = json_dic_parse.parse_uint("honor_point", _dic);

                // The key is upper case "GACHA" and is matched exactly, since Dictionary lookup is
                // case-sensitive by default.
                List<object> reward_list = json_dic_parse.parse_list("GACHA", _dic);
                if (null != reward_list)
                {
                    _gacha_st_content_create_list = new List<st_content_create>();
                    foreach (Dictionary<string, object> obj in reward_list)
                    {
                        st_content_create _st_gacha = new st_content_create();
                        _st_gacha.read(obj);

                        _gacha_st_content_create_list.Add(_st_gacha);
                    }

                }

            }
        }

    }


    /// <summary>
    /// 
    /// JSON 항목
    /// 퀘스트 정보를 파싱하기위해 개별 스테이지 퀘스트 보상정보를 읽으면서 각각의 멤버변수를 초기화하는 함수이다.
    /// </summary>
    public class st_quest_default_reward
    {

        public uint _exp = 0;

        public uint _coin = 0;


        /// <summary>
        /// 생성자.
        /// </summary>
        public st_quest_default_reward()
        {

        }

        /// <summary>
        /// 각각의 멤버변수들을 초기화시키는 함수.
        /// </summary>
        public void read(Dictionary<string, object> _dic)
        {
            _exp = json_dic_parse.parse_uint("exp", _dic);
            _coin = json_dic_parse.parse_uint("coin", _dic);

        }

    }



    /// <summary>
    /// 
    /// JSON 항목
    /// 퀘스트 정보 JSON 중에서 quest_info_reward속성 정보를 읽으면서 각각의 멤버변수를 초기화시키는 함수이다.
    /// </summary>
    public class st_quest_info_reward
    {

        public uint _exp = 0;

        public uint _coin = 0;


        /// <summary>
        /// 
        /// 생성자
        /// </summary>
        public st_quest_info_reward()
        {

        }

        /// <summary>
        /// 
        /// 각각의 멤버변수들을 초기화시키는 함수.
        /// </summary> 
        public void read(Dictionary<string, object> _dic)
        {

            _exp = json_dic_parse.parse_uint("exp", _dic);
            _coin = json_dic_parse.parse_uint("coin", _dic);

        }


    }



    /// <summary>
    /// 
    /// JSON 항목
    /// 리워드 정보의 reward_normal_reward 항목의 JSON 정보를 읽어서 각각의 멤버변수를 초기화시키는 함수이다.
    /// </summary>
    public class st_reward_normal_reward
    {

        public uint _exp = 0;

        public uint _coin = 0;

        public uint _cash = 0;


        /// <summary>
        /// 생성자
        /// </summary> 
        public st_reward_normal_reward()
        {

        }


        /// <summary>
        /// 각각의 멤버변수들을 초기화시키는 함수.
        /// </summary>
        public void read(Dictionary<string, object> _dic)
        {
            _exp = json_dic_parse.parse_uint("exp", _dic);
            _coin = json_dic_parse.parse_uint("coin", _dic);
            _cash = json_dic_parse.parse_uint("cash", _dic);
        }


    }


    /// <summary>
    /// JSON 항목
    /// 게임 내에서 사용자 레벨 확인 시에 서버로부터 받아오는 json중 player_levelup_reward 항목에 속한 
    /// json 항목을 파싱해서 읽으면서 멤버 변수를 초기화시킨다.
    /// </summary>
    public class st_player_levelup_reward
    {

        /// <summary>
        /// 최대 스테미나
        /// </summary>
        public uint _max_stamina = 0;

        /// <summary>
        /// 최대 에너지
        /// </summary>
        public uint _max_energy = 0;
        /// <summary>
        /// 최대 명예포인트
        /// </summary>
        public uint _max_honor_point = 0;

        /// <summary>
        /// 일반재화 등의 정보를 가지고 있는 리스트. 
        /// </summary>
        public List<reward> _reward_list = null;



        /// <summary>
        /// 생성자
        /// </summary> 
        public st_player_levelup_reward()
        {

        }


        /// <summary>
        /// 주어진 Dictionary를 읽어서 각각의 멤버변수들을 초기화시킨다.
        /// </summary> 
        public void read(Dictionary<string, object> _dic)
        {

            _max_stamina = json_dic_parse.parse_uint("max_stamina", _dic);
            _max_energy = json_dic_parse.parse_uint("max_energy", _dic);
            _max_honor_point = json_dic_parse.parse_uint("max_honor_point", _dic);


            List<object> list = json_dic_parse.parse_list("rewards", _dic);
            if (null != list && 0 < list.Count)
            {
                _reward_list = new List<reward>();
                foreach (Dictionary<string, object> obj in list)
                {

                    reward _reward = new reward();
                    _reward.read(obj);

                    _reward_list.Add(_reward);
                }
            }


        }


        /// <summary>
        /// reward 항목에 대해서 각각의 멤버변수들을 인스턴스로 만들어서 접근하기 위한 클래스
        /// </summary> 
        public class reward
        {
            /// <summary>
            /// 계급
            /// </summary> 
            public uint _rank = 0;

            /// <summary>
            /// 캐시
            /// </summary> 
            public uint _cash = 0;

            /// <summary>
            /// 코인
            /// </summary>
            public uint _coin = 0;


            /// <summary>
            /// 생성자
            /// </summary>
            public reward()
            {

            }

            /// <summary>
            /// 각각의 멤버변수들을 초기화시키는 함수.
            /// </summary>
            public void read(Dictionary<string, object> _dic)
            {
                _rank = json_dic_parse.parse_uint("rank", _dic);
                _cash = json_dic_parse.parse_uint("cash", _dic);
                _coin = json_dic_parse.parse_uint("coin", _dic);

            }


        }

    }

    /// <summary>
    /// JSON 항목
    /// 드랍 정보 읽기.
    /// </summary> 
    public class st_drop_info
    {
        /// <summary>
        /// 드랍 타입.
        /// </summary>
        public string _drop_type;

        /// <summary>
        /// 드랍 정보.
        /// </summary>
        public uint _drop_id = 0;

        /// <summary>
        /// 가치 타입   
        /// </summary>
        public string _value_type;




        /// <summary>
        /// 
        /// JSON 항목
        /// 드랍 정보 읽기.
        /// </summary>
        public void read(Dictionary<string, object> _dic)
        {
            _drop_type = json_dic_parse.parse_str("type", _dic);
            _drop_id = json_dic_parse.parse_uint("id", _dic);
            _value_type = json_dic_parse.parse_str("value_type", _dic);
        }


    }

    /// <summary>
    /// JSON 항목
    /// 예상 보상 정보를 읽는 항목이다.
    /// 드랍 정보와 스테이지 보상 정보를 담는다.
    /// </summary>
    public class st_expect_reward
    {


        /// <summary>
        /// 드랍 value.
        /// </summary>
        public List<string> _drop_value_list = new List<string>();


        /// <summary>
        /// 드랍 정보.
        /// </summary>
        public List<st_drop_info> _st_drop_info_list = new List<st_drop_info>();


        /// <summary>
        /// 스테이지 보상 정보.
        /// </summary>
        public st_quest_info_reward _st_quest_info_reward = null;


        /// <summary>
        /// 스테이지 클리어 후 보상.
        /// </summary>
        public st_reward_normal_reward _st_reward_normal_reward = null;



        /// <summary>
        /// 
        /// 생성자
        /// </summary> 
        public st_expect_reward()
        {

        }


        /// <summary>
        /// 딕셔너리를 받을 수 있는 클래스 안에서 접근가능하며,
        /// st_expect_reward 각각의 멤버 변수들을 초기화시킨다.
        /// </summary>
        public void read(Dictionary<string, object> _dic)
        {
            // The lists are initialized at construction and appended to, so calling read twice on
            // one instance accumulates entries.
            List<object> drop_value_list = json_dic_parse.parse_list("drop_value_list", _dic);
            if (null != drop_value_list && 0 < drop_value_list.Count)
            {
                foreach (object obj in drop_value_list)
                {
                    _drop_value_list.Add(obj.ToString());
                }
            }


            List<object> drop_info_list = json_dic_parse.parse_list("drop_info_list", _dic);
            if (null != drop_info_list && 0 < drop_info_list.Count)
            {
                foreach (Dictionary<string, object> obj in drop_info_list)
                {
                    st_drop_info _drop_info = new st_drop_info();
                    _drop_info.read(obj);

                    _st_drop_info_list.Add(_drop_info);
                }
            }

            Dictionary<string, object> reward_info = json_dic_parse.parse_dic("quest_info_reward", _dic);
            if (null != reward_info && 0 < reward_info.Count)
            {
                _st_quest_info_reward = new st_quest_info_reward();
                _st_quest_info_reward.read(reward_info);
            }

            Dictionary<string, object> reward_normal_reward = json_dic_parse.parse_dic("reward_normal_reward", _dic);
            if (null != reward_normal_reward && 0 < reward_normal_reward.Count)
            {
                _st_reward_normal_reward = new st_reward_normal_reward();
                _st_reward_normal_reward.read(reward_normal_reward);
            }


        }

    }


    /// <summary>
    /// 
    /// JSON 항목
    /// 이 구조체에 정보를 담아두고 누군가 요청하면, 기본 보상 항목과, 추가 보상 항목을 별개로 던져 준다.
    /// 추가보상은 조건이 붙어 있으므로, 최종 보상은 저기서 골라서 줘야 한다.
    /// </summary> 
    public class st_pass_ticket_reward
    {
        /// <summary>
        /// 경험치의 개수.
        /// </summary>
        public uint _exp = 0;

        /// <summary>
        /// 코인의 개수.
        /// </summary>
        public uint _coin = 0;


        /// <summary>
        ///    pass ticket의 기본 보상.
        /// </summary> 
        public List<st_content_create> _default_st_content_create_list = new List<st_content_create>();


        /// <summary>
        /// ticket_id로부터 주어지는 추가보상.
        /// </summary>
        public List<st_content_create> _additive_st_content_create_list = new List<st_content_create>();


        public st_pass_ticket_reward()
        {

        }



    }



    /// <summary>
    /// 
    /// JSON 항목
    /// 보상 정보의 항목별 정보를 갱신시키는 클래스이다.
    /// </summary> 
    public class st_reward
    {
        /// <summary>
        /// 선택 가능한 컨텐츠. 보상 goods gacha의 경우, 보상 goods 선택.
        /// </summary> 
        public List<st_content> _selection_st_content_list = null;

        /// <summary>
        /// 넣어줘야할 정보 갱신
        /// </summary> 
        public st_player_update _st_player_update = null;

        /// <summary>
        /// 갱신된 레벨업 정보들
        /// </summary>
        public st_player_levelup_reward _st_player_levelup_reward = null;


        /// <summary>
        /// 패키지 보상.
        /// </summary>
        public List<st_content_create> _reward_package_st_content_create_list = null;



        public List<st_content_create> _st_content_create_list
        {
            get
            {
                // This returns null, never an empty list, when both source lists are null or
                // empty. Package rewards always come before level-up rank rewards, and each call
                // builds a new list that shares the same element objects.
                if ((null == _reward_package_st_content_create_list || 0 >= _reward_package_st_content_create_list.Count) &&
                    (null == _levelup_rank_reward_st_content_create_list || 0 >= _levelup_rank_reward_st_content_create_list.Count))
                {
                    return null;
                }


                List<st_content_create> _list = new List<st_content_create>();

                if (null != _reward_package_st_content_create_list)
                {
                    foreach (st_content_create _st_content_create in _reward_package_st_content_create_list)
                    {
                        _list.Add(_st_content_create);
                    }
                }

                if (null != _levelup_rank_reward_st_content_create_list)
                {
                    foreach (st_content_create _st_content_create in _levelup_rank_reward_st_content_create_list)
                    {
                        _list.Add(_st_content_create);
                    }
                    return _list;
                }

                return _list;
            }
        }


        /// <summary>
        /// 레벨업 rank 보상.
        /// </summary> 
        public List<st_content_create> _levelup_rank_reward_st_content_create_list = null;

        /// <summary>
        /// 최초 보상.
        /// </summary>
        public List<st_content_create> _additive_reward_st_content_create_list = null;

        /// <summary>
        /// (즉시보상, 보상패키지)의 결과로 줄어든 파티의 순서
        /// </summary>
        public int _cur_team;

        /// <summary>
        /// 아바타 레벨업 경험치를 표현하기 위한 변수
        /// -1은 아바타 경험치가 포함되지 않았을 때의 설정 값이다.
        /// </summary>
        public int _inc_ava_exp;

        public List<string> _ava_id_list = null;

        public Dictionary<int, st_pass_ticket_reward> _st_pass_ticket_reward_dic = null;
        /// <summary>
        /// This always returns null. Callers must treat the grouped view as absent.
        /// </summary>
        public List<List<st_content_create>> _st_group_content_create_list
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// 
        /// 생성자
        /// </summary> 
        public st_reward()
        {

        }

        /// <summary>
        /// 
        /// 딕셔너리를 받을 수 있는 클래스 안에서 접근가능하며,
        /// st_reward의 각각의 멤버 변수들을 초기화시킨다.
        /// </summary> 
        public void read(Dictionary<string, object> _dic)
        {
            Debug.Log("st_reward.read()");

            List<object> selection_list = json_dic_parse.parse_list("selection", _dic);
            if (null != selection_list && 0 < selection_list.Count)
            {
                _selection_st_content_list = new List<st_content>();
                foreach (Dictionary<string, object> content in selection_list)
                {
                    st_content _content = new st_content();
                    _content.read(content);

                    _selection_st_content_list.Add(_content);
                }
            }


            Dictionary<string, object> updated_player_levelup_reward_dic = json_dic_parse.parse_dic("player_levelup_reward", _dic);
            if (null != updated_player_levelup_reward_dic && 0 < updated_player_levelup_reward_dic.Count)
            {
                _st_player_levelup_reward = new st_player_levelup_reward();
                _st_player_levelup_reward.read(updated_player_levelup_reward_dic);
            }


            // This is null when "updated_player_info" is missing or empty. Otherwise, unsent stats
            // inside it read as long.MaxValue.
            _st_player_update = json_dic_parse.parse_st_player_update("updated_player_info", _dic);

            _reward_package_st_content_create_list =
                json_dic_parse.parse_st_content_cretae_list("reward_package_content_create_list", _dic);

            _levelup_rank_reward_st_content_create_list =
                json_dic_parse.parse_st_content_cretae_list("levelup_rank_reward_content_create_list", _dic);

            // The key is spelled "addtive" here and must match the server's field name exactly.
            _additive_reward_st_content_create_list =
                json_dic_parse.parse_st_content_cretae_list("addtive_content_create_list", _dic);


            // A missing or non-integer value yields -1, which marks that no avatar experience was
            // included. A legitimate -1 from the server cannot be told apart from this.
            _inc_ava_exp = json_dic_parse.parse_int("inc_ava_exp", _dic, -1);
            _cur_team = json_dic_parse.parse_int("cur_team", _dic, -1);


        }



    }

}
