/*
 * Holds a consumable's index and count in obscured fields. write unwraps them to plain uint and
 * int under the same "idx" and "cnt" keys that read takes, so its output reads back unchanged.
 */
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

namespace FenteRio {
	public class st_consume_item : IPacket {
		public ObscuredUInt _index;  
		public ObscuredInt _count;

		public st_consume_item() {
		}

		public void read( Dictionary<string, object> _dic ) {
			_index = json_dic_parse.parse_uint( "idx", _dic );
			_count = json_dic_parse.parse_int( "cnt", _dic );
		}

		public Dictionary<string, object> write() {
			Dictionary<string, object> _dic = new Dictionary<string, object>() {
				{"idx", (uint)_index},
				{"cnt", (int)_count},
			};

			return _dic;
		} // end func( write )

	} // end class( st_consume_item )
}
