/*
 * Collects st_avatar_status objects keyed by avatar id. set_status creates an entry the first time
 * an id is seen and overwrites hp and cost on later calls. write nests each entry's own dictionary
 * under its id. get_container returns the live dictionary, which
 * st_crusader.sync_st_avatar_status_list merges into its own copy.
 */
using System.Collections.Generic;
using System;

namespace FenteRio
{
	public class st_avatar_status_list
	{

		Dictionary<string, st_avatar_status > _st_avatar_status_dic = new Dictionary<string, st_avatar_status>();
		
		public st_avatar_status_list()
		{
		}			
		public static st_avatar_status_list create(){
			return new st_avatar_status_list();
		}
		/// <summary>
		/// The TryGetValue check means a repeated id updates the existing object, so Add never
		/// receives a duplicate key and the stored _ava_id is set only once.
		/// </summary>
		public void set_status(string _ava_id,int _hp,int _cost)
		{
			st_avatar_status _st_avatar_status = null;
			if(!_st_avatar_status_dic.TryGetValue(_ava_id, out _st_avatar_status)) {
				_st_avatar_status = new st_avatar_status();
				_st_avatar_status._ava_id = _ava_id;
				_st_avatar_status_dic.Add( _ava_id, _st_avatar_status);
			}
			_st_avatar_status._hp = _hp;
			_st_avatar_status._cost = _cost;

		}

		public Dictionary<string, st_avatar_status> get_container(){
			return this._st_avatar_status_dic;
		}
		public Dictionary<string, object> write(){
			// Returns null rather than an empty dictionary when no status has been set, so callers
			// must handle null.
			if( null == this._st_avatar_status_dic || 0 >= _st_avatar_status_dic.Count ) { return null; }

            Dictionary<string, object> _dic = new Dictionary<string, object>();
			
			foreach(KeyValuePair<string, st_avatar_status> _kp in this._st_avatar_status_dic){
				
				_dic.Add( _kp.Key, _kp.Value.write());
				
			}
			return _dic;
		}
		public int get_count(){
			return _st_avatar_status_dic.Count;
		}
	}
}
