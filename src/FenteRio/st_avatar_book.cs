/*
 * Keeps an avatar index from a server dictionary; its acquisition time is stamped with the current
 * server time during read, not taken from the dictionary.
 */
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

namespace FenteRio {
	public class st_avatar_book {
		public ObscuredUInt _index;							//avatar.json 참조 key
		public ObscuredUInt _insert_unxs;					// 획득 날짜

		public st_avatar_book() {
		}

		public void read( Dictionary<string, object> _dic ) {
			_index = json_dic_parse.parse_uint( "index", _dic );
			_insert_unxs = util.server_unix_now_sec();
		}
	} // end class( st_avatar_book )
}
