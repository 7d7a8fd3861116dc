/*
 * Tracks a sequence of fights against matched users: the index of the current opponent, a
 * difficulty value, a user_info read from "su", and hp and cost per avatar id. read fills this
 * state from a server dictionary, and sync_st_avatar_status_list merges statuses kept in an
 * st_avatar_status_list. Both calls write into the same _st_avatar_status_dic, so for any id
 * touched by both, the later call decides the values. is_current_stage_cleared reads the opponent
 * at _cur_mi_index and checks that every one of its avatars has a stored status with hp at or
 * below zero.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;
using UnityEngine;

namespace FenteRio
{
	public class st_crusader : IPacket
	{

		/// <summary>
		/// Starts at -1, so until a valid index is assigned, current_matching_user_info indexes out
		/// of range whenever the matching list has entries.
		/// </summary>
		ObscuredInt __cur_mi_index = -1;
		public int _cur_mi_index{ get {return (int)__cur_mi_index;}  set {
				Debug.Log("set st_crusader.__cur_mi_index :" + value);
				__cur_mi_index  = value;                  
			} 
		}
		public ObscuredInt _level_of_difficulty;
		public user_info _mercenary_user_info;
		public Dictionary<string, st_avatar_status> _st_avatar_status_dic = new Dictionary<string, st_avatar_status>();
		public List<user_info> _matching_user_info_list = new List<user_info>();
		
		public st_crusader ()
		{
		}		
		/// <summary>
		/// Ids that already exist get hp and cost copied through the logging setters. New ids get
		/// the list's own object inserted, so both containers then share that instance. Ids that
		/// are only in this object are left as they are.
		/// </summary>
		public void sync_st_avatar_status_list( st_avatar_status_list _st_avatar_status_list )
		{
			Dictionary<string, st_avatar_status> _container = _st_avatar_status_list.get_container();
			
			if( null == _container || 0 >= _container.Count ) { return; }
			
			
			foreach( KeyValuePair<string, st_avatar_status> _kp in _container ){
				
				st_avatar_status _sast;
				if( _st_avatar_status_dic.TryGetValue( _kp.Key, out _sast ) )
				{
					_sast._hp = _kp.Value._hp;
					_sast._cost = _kp.Value._cost;
				}else{
					_st_avatar_status_dic.Add( _kp.Key, _kp.Value );
				}
			}
			  
		}

		public void read(Dictionary<string, object> _dic)
		{
			if (_dic.Count == 0)
            {
                return;
            }
            
			_cur_mi_index = json_dic_parse.parse_int("cur_mi_idx", _dic);
            _level_of_difficulty = (ObscuredInt)json_dic_parse.parse_int("lod", _dic);

            // Each "asm" entry maps an avatar id to its hp and cost. An id already present
            // from an earlier read or sync is replaced.
            Dictionary<string, object> _avatar_status_dic = json_dic_parse.parse_dic("asm", _dic);
            // Each entry gets a new object whose _ava_id is set after read, so the hp and cost set
            // during read log the id that was empty at the time.
            if (null != _avatar_status_dic && 0 < _avatar_status_dic.Count)
            {
                if ( null == _st_avatar_status_dic) {
                    _st_avatar_status_dic = new Dictionary<string, st_avatar_status>();
                }
				foreach (KeyValuePair<string, object> _kp in _avatar_status_dic)
                {
                    st_avatar_status _st_avatar_status_obj = new st_avatar_status();
                                        
                    _st_avatar_status_obj.read((Dictionary<string, object>)_kp.Value);
					_st_avatar_status_obj._ava_id = (ObscuredString)_kp.Key;
					_st_avatar_status_dic[_kp.Key] = _st_avatar_status_obj;
                    
                }
            }

			// The matching list is replaced only when "mus" has entries; an absent or empty "mus"
			// keeps the previous list and the current index.
			List<object> _mi_list_obj = json_dic_parse.parse_list("mus", _dic);
            if (null != _mi_list_obj && 0 < _mi_list_obj.Count)
            {
                Debug.Log("matching_user_info_list.Count is " + _mi_list_obj.Count);
                _matching_user_info_list = new List<user_info>();
                foreach (object _mi_obj in _mi_list_obj)
                {
                    user_info _ui = new user_info();

                    _ui.read((Dictionary<string, object>)_mi_obj);
                    _matching_user_info_list.Add(_ui);
                }
            }

			// Likewise, _mercenary_user_info is replaced only when "su" is a non-empty dictionary.
			Dictionary<string, object> _ui_dic = json_dic_parse.parse_dic("su", _dic);
            if (null != _ui_dic && 0 < _ui_dic.Count)
            {
                user_info _ui = new user_info();

                _ui.read(_ui_dic);
				_mercenary_user_info = _ui;
            }
			
		}



		/// <summary>
		/// Returns null for an empty list. Otherwise _cur_mi_index must be in the range 0 to
		/// Count-1, because no bounds check is made.
		/// </summary>
		public user_info current_matching_user_info(){
			if(null == _matching_user_info_list || 0 >= _matching_user_info_list.Count){
				return null;
			}
			return _matching_user_info_list[_cur_mi_index];

		}

		/// <summary>
		/// Example: if the opponent has avatars A and B, A has hp 0 and B has hp 5, the result is
		/// false at B. If A has hp 0 and B has no status, the result is false. If A has hp 0 and B
		/// has hp -3, the result is true. A missing opponent or an empty avatar list gives false.
		/// </summary>
		public bool is_current_stage_cleared(){

			user_info _ui = current_matching_user_info();
			
			if( null == _ui){
				return false;
			}
			if( null == _ui._st_avatar_list || 0 >= _ui._st_avatar_list.Count) {return false;}
	
			foreach( st_avatar _ava in _ui._st_avatar_list){
				st_avatar_status _asts = null;
				if( _st_avatar_status_dic.TryGetValue( (string)_ava._id, out _asts ) )
				{
					if(0 < _asts._hp){
						return false;
					}
				}else{
					return false;
				}
			}

			return true;
		}
	}

}
