/*
 * Reads one message-history entry by indexing the dictionary directly, so a missing key throws. An
 * unknown "msg_type" name makes Enum.Parse throw, and the date is parsed from its text form.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace FenteRio
{
	public class st_kakao_msg_history
	{
		public string _to_kakao_id;
		public e_kakao_msg_type _e_kakao_msg_type;

		public DateTime _insert_date;

		public st_kakao_msg_history()
		{
		}

		public void read( Dictionary<string, object> _dic )
		{
			_to_kakao_id = ( string )_dic[ "to_kakao_id" ];
			_e_kakao_msg_type = ( e_kakao_msg_type )Enum.Parse( typeof( e_kakao_msg_type ), ( string )_dic[ "msg_type" ] );

			_insert_date = DateTime.Parse( _dic[ "insert_date" ].ToString() );
		}
	} // end class( st_kakao_msg_history )
}
