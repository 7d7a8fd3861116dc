/*
 * Parses a player's rvr state from a server dictionary: st_rvr.read builds the accumulated totals,
 * the latest end dates, the deploy lists and the lists of attack, defence and rank records, each
 * through its own read. After a local attack, sync_st_rvr_calc_result folds an
 * st_rvr_attack_result and a calc result into those totals and appends a new attack record without
 * a reload. update_st_rvr merges a newer parsed st_rvr into this one, keeping current values
 * wherever the newer one holds zero or null. st_rvr_attack_result.write sends the attack outcome
 * back as a dictionary.
 */
using System;
using System.Collections.Generic;

namespace FenteRio
{
    // 공시전 누적 전적
    public class st_rvr_accum_record
    {
        public int _rvr_point;								// 공성전 포인트
        public uint _attack_win_cnt;		                // 공격 승리 횟수
        public uint _attack_lose_cnt;	                    // 공격 패배 횟수
        public uint _defence_win_cnt;		                // 방어 승리 횟수
        public uint _defence_lose_cnt;		                // 방어 패배 횟수
        public uint _total_attack_cnt;		                // 총 공격 횟수
        public uint _total_defence_cnt;                     // 총 공격 방어
        public uint _kill_avatar_count;		                // 적 죽인 횟수
        public uint _death_avatar_count;		            // 아바타 죽은 횟수

        public uint _destroyed_tower_cnt;                   // 파괴된 총 누적 파괴 타워 숫자.
        public uint _destroy_tower_count;		            // 총 누적 파괴 타워 숫자

        public uint _day_tatol_attack_count;                // 일일 총 누적 공격 횟수.

        public st_rvr_accum_record()
        {
        }
        public void read(Dictionary<string, object> _dic)
        {
            _rvr_point = json_dic_parse.parse_int("pnt", _dic);
            _attack_win_cnt = json_dic_parse.parse_uint("awc", _dic);
            _attack_lose_cnt = json_dic_parse.parse_uint("alc", _dic);
            _defence_win_cnt = json_dic_parse.parse_uint("dwc", _dic);
            _defence_lose_cnt = json_dic_parse.parse_uint("dlc", _dic);
            _total_attack_cnt = json_dic_parse.parse_uint("tac", _dic);
            _total_defence_cnt = json_dic_parse.parse_uint("tdc", _dic);
            _kill_avatar_count = json_dic_parse.parse_uint("kac", _dic);
            _death_avatar_count = json_dic_parse.parse_uint("dac", _dic);

            // Mind the keys: here "ktc" fills _destroyed_tower_cnt and "dtc" fills
            // _destroy_tower_count, while st_rvr_defence_record maps "dtc" to its destroyed count
            // and st_rvr_attack_record maps "ktc" to its destroy count.
            _destroyed_tower_cnt = json_dic_parse.parse_uint("ktc", _dic);
            _destroy_tower_count = json_dic_parse.parse_uint("dtc", _dic);
            _day_tatol_attack_count = json_dic_parse.parse_uint("dtac", _dic);
        }

    }

    // 방어 전적
    public class st_rvr_defence_record
    {
        public string _att_player_id;                       // 공격자 Player ID
        public string _att_name;                            // 공격자 아이디
        public uint _att_player_level;		                // 공격자 레벨
        public bool _b_win;			                        // 승리 여부
        public int _acqu_rvr_point;                         // 얻은 공성전 포인트
        public DateTime _start_date;		                // 시작 시간
        public DateTime _end_date;	                        // 종료 시간
        public uint _kill_avatar_count;		                // 적 죽인 횟수
        public uint _death_avatar_count;		            // 아바타 죽은 횟수
        public uint _destroyed_tower_cnt;		            // 파괴된 타워 숫자. 

        public st_rvr_defence_record()
        {
        }

        public void read(Dictionary<string, object> _dic)
        {
            _att_player_id = json_dic_parse.parse_str("aid", _dic);
            _att_name = json_dic_parse.parse_str("name", _dic);
            _att_player_level = json_dic_parse.parse_uint("lv", _dic);
            // Any nonzero "win" counts as a victory, for example 2 gives true; only 0 gives false.
            _b_win = json_dic_parse.parse_uint("win", _dic) == 0 ? false : true;
            _acqu_rvr_point = json_dic_parse.parse_int("acqu_pnt", _dic);
            // Both times come as unix seconds under "s_unix" and "e_unix" and are turned into
            // DateTime by json_dic_parse.
            _start_date = json_dic_parse.parse_unix_sec_to_date("s_unix", _dic);
            _end_date = json_dic_parse.parse_unix_sec_to_date("e_unix", _dic);
            _kill_avatar_count = json_dic_parse.parse_uint("kac", _dic);
            _death_avatar_count = json_dic_parse.parse_uint("dac", _dic);
            _destroyed_tower_cnt = json_dic_parse.parse_uint("dtc", _dic);
        }
    }

    // 공격 전적
    public class st_rvr_attack_record
    {
        public string _def_player_id;                       // 방어자 Player ID
        public string _def_name;                            // 방어자 아이디
        public uint _def_player_level;		                // 방어자 레벨
        public bool _b_win;			                        // 승리 여부
        public int _acqu_rvr_point;                  	        // 얻은 공성전 포인트
        public DateTime _start_date;		                // 시작 시간
        public DateTime _end_date;		                    // 종료 시간
        public uint _kill_avatar_count;		                // 적 죽인 횟수
        public uint _death_avatar_count;		            // 아바타 죽은 횟수
        public uint _destroy_tower_count;		            // 파괴된 타워 숫자

        public st_rvr_attack_record()
        {
        }

        public void read(Dictionary<string, object> _dic)
        {
            _def_player_id = json_dic_parse.parse_str("aid", _dic);
            _def_name = json_dic_parse.parse_str("name", _dic);
            _def_player_level = json_dic_parse.parse_uint("lv", _dic);
            // Same win rule as the defence record: nonzero is true.
            _b_win = json_dic_parse.parse_uint("win", _dic) == 0 ? false : true;
            _acqu_rvr_point = json_dic_parse.parse_int("acqu_pnt", _dic);
            _start_date = json_dic_parse.parse_unix_sec_to_date("s_unix", _dic);
            _end_date = json_dic_parse.parse_unix_sec_to_date("e_unix", _dic);
            _kill_avatar_count = json_dic_parse.parse_uint("kac", _dic);

            _death_avatar_count = json_dic_parse.parse_uint("dac", _dic);
            // Here "ktc" feeds the destroy count, the same key st_rvr_attack_result.write sends
            // for its tower count.
            _destroy_tower_count = json_dic_parse.parse_uint("ktc", _dic);
        }
    }

    //최신기록
    public class st_rvr_latest
    {
        public DateTime _double_point_end_date;		            // 포인트 2배 종료일
        public DateTime _defence_protect_end_date;	            // 보호 종료일

        public st_rvr_latest()
        {
        }

        public void read(Dictionary<string, object> _dic)
        {
            // Both end dates arrive as unix seconds under keys ending in "unxs".
            _double_point_end_date = json_dic_parse.parse_unix_sec_to_date("dubl_pnt_end_unxs", _dic);
            _defence_protect_end_date = json_dic_parse.parse_unix_sec_to_date("def_prot_end_unxs", _dic);
        }
    }

    public class st_rvr
    {
        /// <summary>
        /// _rank_aggregation_unix_sec and _rank are filled neither by read nor by update_st_rvr.
        /// </summary>
        public UInt32 _rank_aggregation_unix_sec;		                    // 랭킹 집계 시점 
        public int _rank;                                                   // 랭킹 순위
        public UInt32 _player_level;                                  	    // 플레이어 레벨
        public UInt32 _record_update_unix_sec;		                        // 전적 갱신 시간

        public List<st_rvr_team_deploy> _def_st_rvr_team_deploy_list;       // 방어 팀 배치

        public List<st_rvr_avatar_deploy> _att_st_rvr_avatar_deploy_list;   // 공격 아바타 배치

        public st_rvr_accum_record _st_rvr_accum_record;                    // 전적 요약

        public st_rvr_latest _st_rvr_latest;                                // 최신 기록

        public List<st_rvr_defence_record> _st_rvr_defence_record_list;    // 방어 전적 기록

        public List<st_rvr_attack_record> _st_rvr_attack_record_list;      // 공격 전적 기록

        public List<st_rvr_rank_record> _st_rvr_rank_record_list;           // 주위 5명 유저정보       

        public st_rvr()
        {
        }

        public void read(Dictionary<string, object> _dic)
        {
            // The explicit default of 0 matters: update_st_rvr treats a zero level or update time
            // as not sent and keeps the current value.
            _player_level = json_dic_parse.parse_uint("lv", _dic, 0);
            _record_update_unix_sec = json_dic_parse.parse_uint("upd_uxs", _dic, 0);

            List<object> _list_obj = null;
            _list_obj = json_dic_parse.parse_list("def_team_dply", _dic);
            // A new defence deploy list is made on every read, even when the key is absent, so
            // after read this field is never null and update_st_rvr always replaces the held list
            // with it, empty or not.
            _def_st_rvr_team_deploy_list = new List<st_rvr_team_deploy>();

            if (_list_obj != null && 0 < _list_obj.Count)
            {
                foreach (object item in _list_obj)
                {
                    st_rvr_team_deploy _st_rvr_team_deploy = new st_rvr_team_deploy();
                    // Each element is cast straight to a dictionary; an element of any other type
                    // throws InvalidCastException.
                    _st_rvr_team_deploy.read((Dictionary<string, object>)item);
                    _def_st_rvr_team_deploy_list.Add(_st_rvr_team_deploy);
                }
            }

            _list_obj = json_dic_parse.parse_list("att_avt_dply", _dic);
            // The attack deploy list is kept if it already exists, so a second read on the same
            // instance adds its items after the earlier ones. On a fresh instance it is created
            // empty, so it too is never null after read.
            if (_att_st_rvr_avatar_deploy_list == null)
            {
                _att_st_rvr_avatar_deploy_list = new List<st_rvr_avatar_deploy>();
            }
            if (_list_obj != null && 0 < _list_obj.Count)
            {
                foreach (object item in _list_obj)
                {
                    st_rvr_avatar_deploy _st_rvr_avatar_deploy = new st_rvr_avatar_deploy();
                    _st_rvr_avatar_deploy.read((Dictionary<string, object>)item);
                    _att_st_rvr_avatar_deploy_list.Add(_st_rvr_avatar_deploy);
                }
            }

            Dictionary<string, object> _st_rvr_accum_record_dic = json_dic_parse.parse_dic("accum", _dic);
            // The accumulated record is built only when "accum" holds at least one entry.
            // Otherwise the field keeps its earlier value, null on a fresh instance, which
            // update_st_rvr reads as not sent.
            if (_st_rvr_accum_record_dic != null && 0 < _st_rvr_accum_record_dic.Count)
            {
                _st_rvr_accum_record = new st_rvr_accum_record();
                _st_rvr_accum_record.read(_st_rvr_accum_record_dic);
            }

            Dictionary<string, object> _st_rvr_lastest_dic = json_dic_parse.parse_dic("last", _dic);
            // Same rule for "last": an empty or absent dictionary leaves _st_rvr_latest untouched.
            if (_st_rvr_lastest_dic != null && 0 < _st_rvr_lastest_dic.Count)
            {
                _st_rvr_latest = new st_rvr_latest();
                _st_rvr_latest.read(_st_rvr_lastest_dic);
            }

            _list_obj = json_dic_parse.parse_list("def_recs", _dic);
            // The record lists follow a different rule from the deploy lists: each is created only
            // when its server list is non-empty. An absent or empty list leaves the field as it
            // was, and update_st_rvr then keeps the current records.
            if (_list_obj != null && 0 < _list_obj.Count)
            {
                _st_rvr_defence_record_list = new List<st_rvr_defence_record>();
                foreach (object item in _list_obj)
                {
                    st_rvr_defence_record _st_rvr_defence_record = new st_rvr_defence_record();
                    _st_rvr_defence_record.read((Dictionary<string, object>)item);
                    _st_rvr_defence_record_list.Add(_st_rvr_defence_record);
                }
            }

            _list_obj = json_dic_parse.parse_list("att_recs", _dic);
            if (_list_obj != null && 0 < _list_obj.Count)
            {
                _st_rvr_attack_record_list = new List<st_rvr_attack_record>();
                foreach (object item in _list_obj)
                {
                    st_rvr_attack_record _st_rvr_attack_record = new st_rvr_attack_record();
                    _st_rvr_attack_record.read((Dictionary<string, object>)item);
                    _st_rvr_attack_record_list.Add(_st_rvr_attack_record);
                }
            }

            _list_obj = json_dic_parse.parse_list("rank_recs", _dic);
            if (_list_obj != null && 0 < _list_obj.Count)
            {
                _st_rvr_rank_record_list = new List<st_rvr_rank_record>();
                foreach (object item in _list_obj)
                {
                    st_rvr_rank_record _st_rvr_rank_record = new st_rvr_rank_record();
                    _st_rvr_rank_record.read((Dictionary<string, object>)item);
                    _st_rvr_rank_record_list.Add(_st_rvr_rank_record);
                }
            }
        } // end func( read )

        /// <summary>
        /// Applies one finished attack to the held state without a reload. Both arguments and
        /// _st_rvr_accum_record must be non-null, since all are dereferenced unchecked. The totals
        /// gain one attack plus the kill, death and tower counts of the result, and the point is
        /// replaced. Exactly one of the win or lose counters rises, and a new attack record is
        /// appended at the end of the list, which is created if null.
        /// </summary>
        public void sync_st_rvr_calc_result(st_rvr_attack_result _st_rvr_attack_result, st_rvr_calc_result _st_rvr_calc_result)
        {
            // 전적 갱신시간
            _record_update_unix_sec = _st_rvr_calc_result._update_unix_sec;

            // 전적 갱신
            _st_rvr_accum_record._total_attack_cnt += 1;
            // The stored point is replaced by base plus increment from the calc result, not added
            // to the old value: with _rvr_pnt 1200 and _inc_pnt 30 it becomes 1230 whatever it
            // held before.
            _st_rvr_accum_record._rvr_point = _st_rvr_calc_result._rvr_pnt + _st_rvr_calc_result._inc_pnt;
            _st_rvr_accum_record._kill_avatar_count += _st_rvr_attack_result._kill_avatar_count;
            _st_rvr_accum_record._death_avatar_count += _st_rvr_attack_result._death_avatar_count;
            _st_rvr_accum_record._destroy_tower_count += _st_rvr_attack_result._destroy_tower_count;

            // Victory is taken from the calc result; the _b_win of the attack result is not read
            // here.
            if (_st_rvr_calc_result._b_win)
            {
                _st_rvr_accum_record._attack_win_cnt += 1;
            }
            else
            {
                _st_rvr_accum_record._attack_lose_cnt += 1;
            }

            // 전적 요약 갱신
            st_rvr_attack_record _st_attack_record = new st_rvr_attack_record();
            // Without defender info the new record keeps a null id and name and level 0. With it,
            // the level read also needs _defence_user_info._st_rvr to be non-null. _acqu_rvr_point
            // is not set, so it stays 0.
            if (_st_rvr_attack_result._defence_user_info != null)
            {
                _st_attack_record._def_player_id = _st_rvr_attack_result._defence_user_info._aid;
                _st_attack_record._def_name = _st_rvr_attack_result._defence_user_info._name;
                _st_attack_record._def_player_level = _st_rvr_attack_result._defence_user_info._st_rvr._player_level;
            }

            _st_attack_record._b_win = _st_rvr_calc_result._b_win;
            // The record's end date and _record_update_unix_sec both come from the same
            // _update_unix_sec, so they agree.
            _st_attack_record._start_date = util.unix_sec_to_date(_st_rvr_calc_result._start_unix_sec);
            _st_attack_record._end_date = util.unix_sec_to_date(_st_rvr_calc_result._update_unix_sec);
            _st_attack_record._kill_avatar_count = _st_rvr_attack_result._kill_avatar_count;
            _st_attack_record._death_avatar_count = _st_rvr_attack_result._death_avatar_count;
            _st_attack_record._destroy_tower_count = _st_rvr_attack_result._destroy_tower_count;

            if (_st_rvr_attack_record_list == null)
            {
                _st_rvr_attack_record_list = new List<st_rvr_attack_record>();
            }
            _st_rvr_attack_record_list.Add(_st_attack_record);

        }

        /// <summary>
        /// Merges a newer st_rvr into this one field by field. A zero number or a null reference
        /// counts as not sent and keeps the current value; anything else replaces it by reference,
        /// so afterwards both objects share the same lists and records. If the newer object came
        /// from read, its deploy lists are never null and always win, while absent record lists
        /// stay null and are kept. _rank and _rank_aggregation_unix_sec are not merged.
        /// </summary>
        public void update_st_rvr(st_rvr _update_st_rvr)
        {
            if (_update_st_rvr._player_level != 0)
            {
                _player_level = _update_st_rvr._player_level;
            }

            if (_update_st_rvr._record_update_unix_sec != 0)
            {
                _record_update_unix_sec = _update_st_rvr._record_update_unix_sec;
            }

            if (_update_st_rvr._def_st_rvr_team_deploy_list != null)
            {
                _def_st_rvr_team_deploy_list = _update_st_rvr._def_st_rvr_team_deploy_list;
            }

            if (_update_st_rvr._att_st_rvr_avatar_deploy_list != null)
            {
                _att_st_rvr_avatar_deploy_list = _update_st_rvr._att_st_rvr_avatar_deploy_list;
            }

            if (_update_st_rvr._st_rvr_accum_record != null)
            {
                _st_rvr_accum_record = _update_st_rvr._st_rvr_accum_record;
            }


            if (_update_st_rvr._st_rvr_defence_record_list != null)
            {
                _st_rvr_defence_record_list = _update_st_rvr._st_rvr_defence_record_list;
            }

            if (_update_st_rvr._st_rvr_attack_record_list != null)
            {
                _st_rvr_attack_record_list = _update_st_rvr._st_rvr_attack_record_list;
            }

            if (_update_st_rvr._st_rvr_latest != null)
            {
                _st_rvr_latest = _update_st_rvr._st_rvr_latest;
            }

            if (_update_st_rvr._st_rvr_rank_record_list != null)
            {
                _st_rvr_rank_record_list = _update_st_rvr._st_rvr_rank_record_list;
            }


        } // end func( update_st_rvr )

    } // end class( st_rvr )



    /// <summary>
    /// Carries the outcome of one attack into sync_st_rvr_calc_result and out to the server through
    /// write.
    /// </summary>
    public class st_rvr_attack_result
    {
        public user_info _defence_user_info;			// 상대 유저 정보
        public uint _kill_avatar_count;		                // 적 죽인 횟수
        public uint _death_avatar_count;		            // 아바타 죽은 횟수
        public uint _destroy_tower_count;		            // 파괴된 타워 숫자
        public bool _b_win;			                        // 승리 여부

        public st_rvr_attack_result()
        {

        }
        //--------------------------------------------------------------------------------------------------
        public Dictionary<string, object> write()
        {
            // Only the three counts and the win flag are sent; _defence_user_info is not part of
            // the dictionary. Values are boxed as uint and bool under keys "kac", "dac", "ktc" and
            // "b_win".
            Dictionary<string, object> _dic = new Dictionary<string, object>() {
                {"kac", _kill_avatar_count},
                {"dac", _death_avatar_count},
				{"ktc", _destroy_tower_count},
				{"b_win", _b_win}
			};

            return _dic;
        }



    } // end class( st_rvr_attack_result )


} // end namespace( FenteRio )
