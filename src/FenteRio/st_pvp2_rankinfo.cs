/*
 * Reads one ranking row from a positional list: rank, rank change, name, exp, delegate avatar
 * index. It stops at the end of the list, so a shorter row leaves the later fields at their
 * defaults. _id is never set here.
 */
using System.Collections.Generic;
using UnityEngine;

namespace FenteRio
{
	public class st_pvp2_rankinfo
	{

		public string _id;
		public uint _rank;
		public int _chnaged_rank_value;
		public string _name;
		public uint _exp;
		public uint _delegate_avatar_index;
		public st_pvp2_rankinfo ()
		{
		}
		public void read( List<object> _list){
			if(_list.Count == 0){
				return;
			}
			int i=0;
			_rank = uint.Parse(_list[i].ToString());
			i++;
			// Each step checks that index i exists before reading it. For example, a three-item
			// row sets rank, change and name, then returns before exp. uint.Parse and int.Parse
			// throw on text that is not a number.
			if( i > _list.Count-1){
				return;
			}
			_chnaged_rank_value = int.Parse(_list[i].ToString());
			i++;
			if( i > _list.Count-1){
				return;
			}
			_name = _list[i].ToString();
			i++;
			if( i > _list.Count-1){
				return;
			}
			_exp = uint.Parse(_list[i].ToString());
			i++;
			if( i > _list.Count-1){
				return;
			}
			_delegate_avatar_index = uint.Parse(_list[i].ToString());
			
		}

		public void DebugLog(){
			
		}
	}

}
