/*
 * Holds a skill's index and level, read either from a dictionary or from a list.
 */
using System.Collections.Generic;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

namespace FenteRio {
	public class st_skill {
		public ObscuredUInt _index;
		public ObscuredUInt _level;
		public e_equip_state _cur_state;
		public float _final_attack_power;
		public float _add_hp;
		public int ckey;
		public int seq;
		public int level;

		public st_skill() {
		}

		public void read( Dictionary<string, object> _dic ) {
			_index = json_dic_parse.parse_uint( "idx", _dic );
			_level = json_dic_parse.parse_uint( "lv", _dic );
		}

		/// <summary>
		/// Takes the first two list elements as index and level in text form. An element that does
		/// not parse as uint leaves its field unchanged; for example, "abc" keeps the old level.
		/// </summary>
		public void read( List<object> _list ) {
			IEnumerator row = ( IEnumerator )_list.GetEnumerator();
			row.MoveNext();
			uint i_value = 0;

			string _key = row.Current.ToString();
			if ( uint.TryParse( _key, out i_value ) ) {
				_index = i_value;
			}

			row.MoveNext();

			_key = row.Current.ToString();
			if ( uint.TryParse( _key, out i_value ) ) {
				_level = i_value;
			}
		}
	} // end classs( st_skill )
}
