/*
 * Builds the rank-sorted opponent list for a match from server data in one of two shapes. The
 * dictionary form joins three lists by account id: "oppz" gives opponents keyed by _id, "players"
 * gives profiles attached to the opponent whose id equals the player's _aid, and "avatars" adds
 * avatars to that opponent's user_info. The list form reads each opponent from its own positional
 * list. Both forms start from a fresh list and end by sorting on rank, lowest first.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace FenteRio
{
	public class st_matched_user_list
	{
		public List<st_opponent> _opponent_list;

		public st_matched_user_list ()
		{
		}		

		public void read(Dictionary<string, object> _dic)
		{
			_opponent_list = new List<st_opponent>();

            List<object> _oppz_list_obj = json_dic_parse.parse_list("oppz", _dic);
            List<object> _player_list_obj = json_dic_parse.parse_list("players", _dic);
            List<object> _avatar_list_obj = json_dic_parse.parse_list("avatars", _dic);


			Dictionary<string, st_opponent> _opponent_dic = new Dictionary<string, st_opponent>();
			// An empty "oppz" only logs; processing goes on, and since no player can then match,
			// the result is an empty list.
			if ( _oppz_list_obj == null || _oppz_list_obj.Count == 0 ) {
                Debug.LogError("oppz is empty");
			}else{
				foreach( object _opponent_list_obj in _oppz_list_obj ){
					
					st_opponent _fenterio_obj = new st_opponent();
					
                    _fenterio_obj.read((Dictionary<string, object>)_opponent_list_obj);
					// Opponents with an empty id are skipped. A repeated id makes Add throw.
					if( string.Empty != _fenterio_obj._id ) {
						_opponent_dic.Add(_fenterio_obj._id, _fenterio_obj);
					}
				}
			}

            if (_player_list_obj != null && 0 < _player_list_obj.Count)
            {
                foreach (object _player_obj in _player_list_obj)
                {
                    user_info _user_info = new user_info();
                    _user_info._st_player = new st_player();

                    _user_info._st_player.read((Dictionary<string, object>)_player_obj);

					// Every matched player's party team is forced to "0".
					_user_info._st_player._current_party_team = "0";
					// Players whose _aid matches no opponent are dropped. Only matched opponents
					// enter _opponent_list, so an opponent with no player entry never appears, and
					// a player listed twice adds the same opponent twice.
					if( _opponent_dic.ContainsKey((string)_user_info._st_player._aid) ) {
						
						_opponent_dic[ (string)_user_info._st_player._aid]._user_info = _user_info;

						_user_info._st_pvp2_info = new st_pvp2_info();
						// Rank and win count from the opponent are copied into both st_pvp2_info
						// and st_tpvp_info, and the other fields stay at their defaults.
						_user_info._st_pvp2_info._rank = _opponent_dic[ (string)_user_info._st_player._aid ]._rank;
						_user_info._st_pvp2_info._win_cnt = _opponent_dic[ (string)_user_info._st_player._aid ]._win_count;

						_user_info._st_tpvp_info = new st_tpvp_info();
						_user_info._st_tpvp_info._rank = _opponent_dic[ (string)_user_info._st_player._aid ]._rank;
						_user_info._st_tpvp_info._win_cnt = _opponent_dic[ (string)_user_info._st_player._aid ]._win_count;

                        _opponent_list.Add(_opponent_dic[(string)_user_info._st_player._aid]);
                    }
				}

                // Avatars are only looked at inside the players branch, because they attach to the
                // user_info objects created there.
                if ( _avatar_list_obj == null || _avatar_list_obj.Count == 0 ) {
                    Debug.LogError("avatars is empty");
                }else{
                    foreach ( object _avatar_obj in _avatar_list_obj ) {
						Dictionary<string, object> _avatar_dic = (Dictionary<string, object>)_avatar_obj;
                        string _id = json_dic_parse.parse_str("_id", _avatar_dic);
                        
						if (string.Empty == _id)
                        {
                            Debug.Log("_id is not found.");
                            continue;
                        }

						user_info _user_info_tar = null;
						// The avatar entry's _id is matched against opponent ids. An opponent that
						// got no user_info from the players loop is skipped by the null check
						// below.
						if(_opponent_dic.ContainsKey(_id)) {
							_user_info_tar = _opponent_dic[_id]._user_info;
						}	

                        if ( _user_info_tar == null )
                        {
                            Debug.Log("cannot find user_info. aid:" + _id);
                            continue;
                        }

                        List<object> _lst = json_dic_parse.parse_list("lst", _avatar_dic);
                        foreach (object _obj in _lst)
                        {
							st_avatar _st_avatar = new st_avatar();
							_st_avatar.read((Dictionary<string, object>)_obj);
							_user_info_tar._st_avatar_list.Add(_st_avatar);
                        }

                        // Runs once per avatar entry, after all of its "lst" avatars have been
                        // appended.
                        _user_info_tar.build_avatar_default_weapon();
                    }
                }
            }
            else
            {
                Debug.Log("players is empty");
            }

			// Ranks are uint, so the difference wraps before the cast. For example, 3 - 5 gives
			// 4294967294, which casts to -2 in an unchecked context and so orders 3 first. This
			// holds while ranks differ by less than 2^31.
			_opponent_list.Sort(delegate (st_opponent _opp_1, st_opponent _opp_2)
			{
				return (int)(_opp_1._rank - _opp_2._rank);
			});
		}
		
		/// <summary>
		/// A null or empty list logs an error and leaves _opponent_list empty instead of null.
		/// </summary>
		public void read(List<object> _list)
		{
			_opponent_list = new List<st_opponent>();
			if( null == _list || _list.Count == 0 ) {
				Debug.LogError("_list is empty");
				return;
			}else{

				foreach(object _opponent_list_obj in _list ){
					
					st_opponent _container_obj = new st_opponent();
					
					_container_obj.read((List<object>)_opponent_list_obj);
					_opponent_list.Add(_container_obj);
				}
			}

			_opponent_list.Sort(delegate (st_opponent _opp_1, st_opponent _opp_2)
			{
				return (int)(_opp_1._rank - _opp_2._rank);
			});
		}		
	}
}
