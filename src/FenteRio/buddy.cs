/*
 * Turns server JSON dictionaries into plain friend-related records, each through a read method
 * that pulls named keys via json_dic_parse. st_buddy is the full friend entry and owns an optional
 * st_delegate_avatar. st_buddy_refresh reads a partial set of the same keys and is merged into an
 * existing st_buddy by set_st_buddy_refresh, which updates that avatar in place.
 * st_buddy_recommend reads a smaller subset, and the summon and honor-gift records each pair an id
 * with a raw seconds value.
 */
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

namespace FenteRio {
	public class st_buddy_summon_record {
		public string _aid;
		public UInt32 _unix_sec;

		public st_buddy_summon_record() {
		}

		public void read( Dictionary<string,object> _dic ) {
			_aid = json_dic_parse.parse_str( "aid", _dic );
			// The "unxs" value is kept as raw seconds rather than converted to DateTime, unlike
			// "last_time" in the friend classes.
			_unix_sec = json_dic_parse.parse_uint( "unxs", _dic );
		}
	} // end class( st_buddy_summon_record )


	public class st_buddy_honor_gift_record {
		public string _aid;
		public UInt32 _unix_sec;
		
		public st_buddy_honor_gift_record() {
		}
		
		public void read( Dictionary<string,object> _dic ) {
			_aid = json_dic_parse.parse_str( "aid", _dic );
			_unix_sec = json_dic_parse.parse_uint( "unxs", _dic );
		}
	} // end class( st_buddy_honor_gift_record )

	public class st_delegate_avatar {
		public string _ava_id;               // 아바타 ID
		public UInt32 _ava_idx;              // 아바타 테이블 인덱스
		public UInt32 _ava_exp;              // 아바타 경혐치
		public UInt32 _ava_enchant_step;     // 아바타 인챈 횟수
		/// <summary>
		/// Neither read nor update sets this slot value; it holds only what other code assigns.
		/// </summary>
		public UInt32 _ava_slot;
		public st_delegate_avatar() {
		}

		public void read( Dictionary<string,object> _dic ) {
			_ava_id = json_dic_parse.parse_str("ava_id", _dic);
			_ava_idx = json_dic_parse.parse_uint("ava_idx", _dic);
			_ava_exp = json_dic_parse.parse_uint("ava_exp", _dic);
			// The server key "ava_step" feeds the enchant count.
			_ava_enchant_step = json_dic_parse.parse_uint("ava_step", _dic);
		}

		/// <summary>
		/// Copies the four read fields into this existing object instead of swapping references, so
		/// every holder of this instance sees the new values; a null source leaves it unchanged.
		/// </summary>
		public void update( st_delegate_avatar _info ) {
			if(null == _info){
				return;
			}
			_ava_id = _info._ava_id;
			_ava_idx = _info._ava_idx;
			_ava_exp = _info._ava_exp;
			_ava_enchant_step = _info._ava_enchant_step;
		}
	} // end class( st_delegate_avatar )


	public class st_buddy {
        public enum e_type : int
        {
            e_none = 0,                 // 실제 세팅되지 않고 초기 생성초기 값으로만 사용.
            e_sns,
            e_ingame,
            e_accept_wait,
            e_promote,
            e_invite,
            e_guild
        }

        /// <summary>
        /// read does not set the type, so it stays e_none until other code assigns it.
        /// </summary>
        public st_buddy.e_type _e_type;
        public string _aid;                         // 친구 아이디
        public string _account_id;                  // 계정 아이디
		public string _name;                        // 닉네임
		public UInt32 _exp;                         // 유저 경험치
        public st_delegate_avatar _st_delegate_avatar; // 대리 아바타 정보

        /// <summary>
        /// Returns 0 when no delegate avatar is attached, so callers get 0 both for no avatar and
        /// for an avatar whose index is 0.
        /// </summary>
        public UInt32 _delegate_avatar_index { get { if (null == _st_delegate_avatar) { return 0; } return _st_delegate_avatar._ava_idx; } }
		public DateTime _last_access_time = DateTime.MinValue;

        public int _hidden_dungeon_season_score;                // 히든 던전 현 시즌 클리어 점수
        public bool _b_hidden_dungeon_max_request;                  // 히든 던전 최대 점수 요구에 대한 따아.

		//----------------------------------------------------------
		public st_buddy() {
		}

        public bool checkPromote()
        {
            if (_e_type == e_type.e_promote)
                return true;
            else
                return false;
        }
		public void read( Dictionary<string,object> _dic ) {
			_aid =json_dic_parse.parse_str( "_id", _dic );
			_account_id = json_dic_parse.parse_str( "account_id", _dic );
			_name = json_dic_parse.parse_str( "name", _dic );
			_exp = json_dic_parse.parse_uint( "exp", _dic );
			_st_delegate_avatar = json_dic_parse.parse_st_delegate_avatar( "dlg", _dic );
			_last_access_time = json_dic_parse.parse_unix_date( "last_time", _dic );
            _hidden_dungeon_season_score = json_dic_parse.parse_int("hds", _dic);
		}

		/// <summary>
		/// Merges a refresh into this buddy. The delegate avatar is updated in place only when both
		/// sides have one, so a buddy without an avatar gains none here. The access time is copied
		/// only if this buddy already holds a time other than DateTime.MinValue. The hidden-dungeon
		/// score and flag are always overwritten. _info is dereferenced without a null check.
		/// </summary>
		public void set_st_buddy_refresh( st_buddy_refresh _info ) {
			if ( null != _st_delegate_avatar && null != _info._st_delegate_avatar ) {
				_st_delegate_avatar.update( _info._st_delegate_avatar );
			}
			if ( DateTime.MinValue != _last_access_time ) {
				_last_access_time = _info._last_access_time;
			}
            _hidden_dungeon_season_score = _info._hidden_dungeon_season_score;
            _b_hidden_dungeon_max_request = _info._b_hidden_dungeon_max_request;
		}

	} // end class( st_buddy )


	public class st_buddy_recommend {
		public string _aid;
		public string _name;
        public st_delegate_avatar _st_delegate_avatar;		
		public UInt32 _delegate_avatar_index { get { if ( null == _st_delegate_avatar ) { return 0; } return _st_delegate_avatar._ava_idx; } }
		public DateTime _last_access_time = DateTime.MinValue;
		public st_buddy_recommend() {
		}

		public void read( Dictionary<string,object> _dic ) {
			_name = json_dic_parse.parse_str( "name", _dic );
			_aid = json_dic_parse.parse_str( "_id", _dic );
			_st_delegate_avatar = json_dic_parse.parse_st_delegate_avatar( "dlg", _dic );
			_last_access_time = json_dic_parse.parse_unix_date( "last_time", _dic );
		}
	} // end class( st_buddy_recommend )

	public class st_buddy_refresh {
		public string _aid;
        public bool _b_hidden_dungeon_max_request;                  // 히든 던전 최대 점수 요구에 대한 따아.

        public st_delegate_avatar _st_delegate_avatar;
        public UInt32 _delegate_avatar_index { get { if (null == _st_delegate_avatar) { return 0; } return _st_delegate_avatar._ava_idx; } }
		public DateTime _last_access_time = DateTime.MinValue;
        public Int32 _hidden_dungeon_season_score;             
		public st_buddy_refresh() {
		}

		public void read( Dictionary<string,object> _dic ) {
			_aid = json_dic_parse.parse_str( "_id", _dic );
			_st_delegate_avatar = json_dic_parse.parse_st_delegate_avatar( "dlg", _dic );
			_last_access_time = json_dic_parse.parse_unix_date( "last_time", _dic );
            _hidden_dungeon_season_score = json_dic_parse.parse_int("hds", _dic);
            // Only an "nreq" value of exactly 1 gives true; 0, a missing key (default 0) or 2 all
            // give false.
            _b_hidden_dungeon_max_request = json_dic_parse.parse_int("nreq", _dic , 0) == 1 ? true : false;
		}
	} // end class( st_buddy_refresh )
}
