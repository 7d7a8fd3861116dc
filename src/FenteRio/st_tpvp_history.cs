/*
 * Reads one team pvp battle record from a dictionary: a defense flag, the opponent's id and name,
 * the optional ranks before and after, the end time, the result, level, power and delegate avatar
 * index. All fields are then written to the log in one line.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

namespace FenteRio
{
	public class st_tpvp_history
	{
		public st_tpvp_history ()
		{
		}

		public bool _is_def;//방어자 모드
		public string _id;//상대방 aid
		public string _name;//상대방 이름
		public e_pvp_result _e_result;//승패(승:0, 패:1, 무결정:2)
		public uint? _before_rank;//변경 전 랭킹, 무결정시 null
		public uint? _after_rank;//변경 후 랭킹, 무결정시 null
		public DateTime _end_tm;//종료 시간. yyyy-mm-dd hh:mm:ss
		public uint _lv;
		public uint _delegate_avatar_index;
		public uint _power;
		public void read( Dictionary<string, object> _dic){
            uint flag = json_dic_parse.parse_uint("def", _dic);
			// Only the value 1 marks a defense; 0 or any other value gives false.
			_is_def= (flag==1?true:false);
            _id = json_dic_parse.parse_str("_id", _dic);
            _name = json_dic_parse.parse_str("nm", _dic);
            _before_rank = json_dic_parse.parse_uint_nullable("bef_r", _dic);
            _after_rank = json_dic_parse.parse_uint_nullable("aft_r", _dic);
            _end_tm = json_dic_parse.parse_date("tm", _dic);
			// The uint is cast without a range check, so a number outside the listed results
			// becomes an unnamed e_pvp_result value.
			_e_result = (e_pvp_result)json_dic_parse.parse_uint( "rslt", _dic);
            _lv = json_dic_parse.parse_uint("lv", _dic);
			_power = json_dic_parse.parse_uint( "pow", _dic, 0);
            _delegate_avatar_index = json_dic_parse.parse_uint("ava", _dic);

			// A null rank concatenates as empty text, so an undecided result shows blank ranks
			// here.
			Debug.Log("_id:" + _id + "_name:" + _name +" _before_rank:" + _before_rank + " _after_rank:" + _after_rank
				+" _end_tm:" + _end_tm + " _e_result:" + _e_result + " _lv:" + _lv + " _power:" + _power );

        }
	}
}
