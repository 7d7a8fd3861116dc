using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

namespace FenteRio {

	public class st_item {
		//item.json의 정보를 참조하는 변수
		public info_item _info_item;  

		public ObscuredString _id;					//아이템 고유 id
		public ObscuredString _aid;					//아이템 소유자 id
		public ObscuredUInt _index;					//아이템의 key (establish.json의 info_id)
		public ObscuredUInt _enchant_step;			//강화 횟수
		public DateTime _insert_date;				//아이템 획득(생성) 날짜
		public ObscuredULong _insert_unxs;			// 획득 || 생성 시간-은 UNIX 스타일
		public bool _default_weapon;
		public st_item() {
		}

		/// <summary>
		/// A missing table entry for _index is only logged, so _info_item may be null afterwards.
		/// </summary>
		public void read( Dictionary<string, object> _dic ) {
			_id = json_dic_parse.parse_str( "_id", _dic );
			_index = json_dic_parse.parse_uint( "index", _dic );
			_enchant_step = json_dic_parse.parse_uint( "enchant_step", _dic );
			_info_item = table_item.singleton.find_item( ( int )_index );
			if ( null == _info_item ) {
				Debug.LogError( string.Format( "info_id[{0}] info_item is null", ( int )_index ) );
			}

			_insert_date = json_dic_parse.parse_date( "insert_date", _dic );
			// DateTime.MinValue marks a missing date. Server time is used instead, so _insert_unxs
			// is always set.
			if ( _insert_date == DateTime.MinValue ) {
				_insert_date = util.server_now();
				_insert_unxs = ( ulong )util.server_unix_now_sec();
			}
			else {
				_insert_date = _insert_date.ToUniversalTime();
				_insert_unxs = ( uint )DateExtension.ToUnixTimestamp( _insert_date );
			}

			// Items read from the server are never default weapons; only create_default_weapon
			// sets this flag.
			_default_weapon = false;
		}
	} // end class( st_item )
}
