/*
 * Reads one avatar entry from a server dictionary into anti-cheat obscured fields, links it to its
 * table row by index, and then manages what it wears. equip_item puts an item either in the weapon
 * slot or in a socket list and returns the id it displaced. build_default_weapon gives an avatar
 * with no weapon a freshly created default one. read must run first, since both later steps depend
 * on _index and _info_avatar, and build_default_weapon does nothing while _info_avatar is null.
 */
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

namespace FenteRio {

	public class st_avatar : IPacket {
		//avatar.json info_avatar를 참조하는 변수
		public info_avatar _info_avatar;  
		
		public ObscuredString _id;							// 고유 ID
		public e_equip_state _equip_state;					// 착용중이냐 복사본이냐
		public int _level;
		public ObscuredString _aid;							// 캐릭터가 속한 Account ID
		public ObscuredUInt _index;							// Key, avatar.json 에서 Key = index
		public ObscuredUInt _exp;							// 경험치
		public ObscuredUInt _transcend_step;				// 초월 횟수
		public ObscuredUInt _enchant_step; 					// 증폭 횟수
		public ObscuredUInt _enchant_point; 				// 별 개수
		public st_equips _st_equips;						// 착용중인 장비의 헥사곤 장비 칸수
		public st_avatar_sock _st_avatar_sock;                 // 잠재력 소켓
		public ObscuredBool _b_lock;						// 잠금 여부
		public ObscuredUInt _soul;  						//보유중인 절대신격의 영혼 개수
		public DateTime _insert_date;                       // 획득 날짜
		public ObscuredUInt _insert_unxs;                   // 획득 День

		public st_avatar() {
		}

		public void read( Dictionary<string, object> _dic ) {
			_id = json_dic_parse.parse_str( "_id", _dic );
			_index = json_dic_parse.parse_uint( "index", _dic );
			// A missing table row is only logged; reading goes on and _info_avatar stays null.
			_info_avatar = table_avatar.singleton.find_avatar( ( int )_index );
			if ( null == _info_avatar ) {
				Debug.LogError( string.Format( "info_id[{0}] info_avatar is null", ( int )_index ) );
			}

			_exp = json_dic_parse.parse_uint( "exp", _dic );
			_transcend_step = json_dic_parse.parse_uint( "transcend_step", _dic );
			_enchant_step = json_dic_parse.parse_uint( "enchant_step", _dic );
			_enchant_point = json_dic_parse.parse_uint( "enchant_point", _dic );
			_soul = json_dic_parse.parse_uint( "soul", _dic );


			Dictionary<string, object> _equips_dic = json_dic_parse.parse_dic( "equips", _dic );
			// Equipment is built only from a non-empty "equips" dictionary, while "sock" is built
			// whenever the key exists and is cast unchecked.
			if ( null != _equips_dic && 0 < _equips_dic.Count ) {
				_st_equips = new st_equips();
				_st_equips.read( ( Dictionary<string, object> )_dic[ "equips" ] );
			} // end if

			if ( _dic.ContainsKey( "sock" ) ) {
				_st_avatar_sock = new st_avatar_sock();
				_st_avatar_sock.read( ( Dictionary<string, object> )_dic[ "sock" ] );
			}

			_insert_date = json_dic_parse.parse_date( "insert_date", _dic );
			// A parsed date equal to DateTime.MinValue is replaced by the current server time.
			// Otherwise the date is moved to UTC and its unix seconds are stored as uint.
			if ( _insert_date == DateTime.MinValue ) {
				_insert_date = util.server_now();
				_insert_unxs = util.server_unix_now_sec();
			}
			else {
				_insert_date = _insert_date.ToUniversalTime();
				_insert_unxs = ( uint )DateExtension.ToUnixTimestamp( _insert_date );
			}

			// Any nonzero "lock" value locks the avatar.
			_b_lock = json_dic_parse.parse_uint( "lock", _dic ) == 0 ? false : true;
		}

		// 착용하고 있던 장비의 이전 아이템.
		public string equip_item( st_item _st_item, uint _sock_idx ) {
			// A null item or item info returns an empty string and changes nothing.
			if ( null == _st_item ) {
				Debug.Log( "_st_item is null" );
				return string.Empty;
			}

			if ( null == _st_item._info_item ) {
				Debug.Log( "_st_item._info_item is null" );
				return string.Empty;
			}

			if ( null == _st_equips ) {
				_st_equips = new st_equips();
			}

			string _prev_item = string.Empty;
			// A socket item goes to socket _sock_idx; the list holds one id per socket, "" when empty.
			if ( ZENVOVIA.e_item_equip.WEAPON != _st_item._info_item.info_equipment ) {
				if ( null == _st_equips._sock_item_id_lst ) {
					_st_equips._sock_item_id_lst = new List<string>();
				}
				// Pads with empty ids up to the slot: with 1 entry and _sock_idx 3, three are
				// added, giving 4, and slot 3 is then set.
				while ( _st_equips._sock_item_id_lst.Count <= _sock_idx ) {
					_st_equips._sock_item_id_lst.Add( string.Empty );
				}
				_prev_item = _st_equips._sock_item_id_lst[ ( int )_sock_idx ];
				_st_equips._sock_item_id_lst[ ( int )_sock_idx ] = _st_item._id;
				return _prev_item;
			}

			// Weapon path: returns the old weapon's id, or empty when none was worn.
			if ( null != _st_equips._weapon_st_item ) {
				_prev_item = _st_equips._weapon_st_item._id;
			}
			_st_equips._weapon_st_item = _st_item;

			return _prev_item;
		}

		public void build_default_weapon() {
			if ( null == _info_avatar ) {
				return;
			}

			if ( null == _st_equips ) {
				_st_equips = new st_equips();
			}

			// An existing weapon is never replaced; if creation fails, the error is logged and the
			// slot stays null.
			if ( null == _st_equips._weapon_st_item ) {
				st_item _default_weapon_item = create_default_weapon( _index );
				if ( null == _default_weapon_item ) {
					Debug.LogError( "_default_weapon_item is null" );
				}
				else {
					_st_equips._weapon_st_item = _default_weapon_item;
				}
			}
		}

		//--------------------------------------------------------------------------------------------------
		private st_item create_default_weapon( uint _avatar_index ) {
			info_avatar _info_avatar = table_avatar.singleton.find_avatar( ( int )_avatar_index );
			if(_info_avatar == null ) {
				Debug.LogError("_info_avatar is null. _avatar_index:" + _avatar_index);
				return null;
			}
			// Heroes whose weapon type is NONE get no default weapon, and this is not an error.
			if ( ZENVOVIA.e_weapon.NONE == _info_avatar.info_weapon_type ) {
				return null;
			}
			// The table's weapon set is tried first, then the single weapon entry.
			info_item _default_info_item = table_item.singleton.find_item( _info_avatar.info_weapon_set );
			if(null==_default_info_item){
				_default_info_item = table_item.singleton.find_item(_info_avatar.info_weapon);
			}
			
			if(null==_default_info_item) {
				Debug.LogError("create_default_weapon(avatar_id:"+_avatar_index+")  _default_info_item is null !!");
				Debug.LogError("_info_avatar.info_weapon_type :"+_info_avatar.info_weapon_type);
				Debug.LogError("_info_avatar.info_weapon_set :"+_info_avatar.info_weapon_set);
				Debug.LogError("_info_avatar.info_weapon :"+_info_avatar.info_weapon);
				return null;
			}

			st_content_create _st_content_create = new st_content_create();
			_st_content_create._e_content_type = e_content_type.e_item;
			// Seconds and a random number below 10000000 are joined without a separator, so 1000
			// seconds and 42 give "default_weapon100042".
			_st_content_create._id = "default_weapon" + util.server_unix_now_sec().ToString()
										+ UnityEngine.Random.Range(0, 10000000).ToString();
			_st_content_create._code = ( uint )_default_info_item.info_id;
			st_item _default_item = table_item.singleton.create_item( _st_content_create );
			if ( null != _default_item ) {
				// The flag marks the generated item as a default weapon; st_item.read sets it to
				// false.
				_default_item._default_weapon = true;
			}

			return _default_item;
		}

	} // end class( st_avatar )
}
