/*
 * Reads one mail from a server dictionary, parsing enum fields from their names with Enum.Parse.
 * Keys "_id", "att_t" and "ins_tm" are read by direct indexing and so must be present. Sender,
 * type, attachment code and value, and contents are optional.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace FenteRio
{
	//--------------------------------------------------------------------------------------------------
    public enum e_mail_attach_type
    {
        e_none,
        e_item,
        e_avatar,
        e_token,
        e_cash,
        e_gold,
        e_weapon,
        e_buff,
    }

    public enum e_mail_type
    {
        e_none,
        e_www,
        e_alim,
        e_msg,
        e_special,
        e_mail
    } // end emun( e_mail_type )

	//--------------------------------------------------------------------------------------------------
	public class st_mail
	{
		public string _mail_id;								// mail_id
		public string _sender_name = string.Empty;			// 발송인 이름
		public e_mail_attach_type _e_mail_attach_type;		// 첨부 종류
        public e_mail_type _e_type;                         // 메일 종류

        public uint _attach_code;							// 첨부 - code
		public uint _attach_value;							// 첨부 - 수치
		public DateTime _insert_date;						// 보낸 날자
        public DateTime? _expire_date;						// 만료 날자
		public string _contents;							// 메일 내용
        public uint _delegate_avatar_index;                 // 보낸 이의 대리 아바타 index

		public st_mail() {
		}

		public void read( Dictionary<string, object> _dic ) {
			_mail_id = ( string )_dic[ "_id" ];
            if ( _dic.ContainsKey("s_nm") )                     // 옛버전 지원으로 추가 
            {
                _sender_name = ( string)_dic[ "s_nm" ];
            }

            if (_dic.ContainsKey("tp") )
            {
                // Without "tp" the type keeps its default e_none, the first member.
                _e_type = ( e_mail_type )Enum.Parse(typeof(e_mail_type), (string)_dic["tp"]);
            }

			_e_mail_attach_type = ( e_mail_attach_type )Enum.Parse( typeof( e_mail_attach_type ), ( string )_dic[ "att_t" ] );
			if ( _dic.ContainsKey( "att_c" ) ) {
				// The value is turned to text and then parsed, so either a number or a numeric
				// string works; a negative or non-numeric value throws.
				_attach_code = uint.Parse( ( _dic[ "att_c" ] ).ToString() );
			}
			if ( _dic.ContainsKey( "att_v" ) ) {
				_attach_value = uint.Parse( ( _dic[ "att_v" ] ).ToString() );
			}
			_insert_date = DateTime.Parse( _dic[ "ins_tm" ].ToString() );

            string _del_tm = json_dic_parse.parse_str("del_tm", _dic);
            // When "del_tm" reads as an empty string the expiry is null; otherwise the same key is
            // parsed again as a unix date.
            if (string.Empty == _del_tm)
            {
                _expire_date = null;
            }
            else
            {
                _expire_date = json_dic_parse.parse_unix_date("del_tm", _dic);
            }
						
			if ( _dic.ContainsKey( "contents" ) ) {
				_contents = ( string )_dic[ "contents" ];
			}
		} // end func( read )

	} // end class( st_mail )
}
