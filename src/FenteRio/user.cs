/*
 * Tracks per-user event records and game coin recharge state. st_event holds one event's use count
 * and timestamps, and once linked to its info_event it checks cooldown and availability against
 * server time. event_info builds its st_event list from a list or a keyed dictionary, and
 * set_event_basis_info() later links each record to its info. game_coin keeps one coin type's
 * count and next charge time and runs a one-second schedule on an event_scheduler while the count
 * is below its maximum. game_coin_mng indexes coins by type and passes login updates and app
 * resume on to them.
 */
using System;
using UnityEngine;
using System.Collections.Generic;


namespace FenteRio {
// 유저보유 이벤트목록
public class st_event
{
	/// <summary>
	/// Null until event_info.set_event_basis_info() links it. get_cool_end_unxs() and
	/// is_available() dereference it.
	/// </summary>
	public info_event               _info_event;
    public string               	_type;
    public uint                 	_idx;
    public uint                 	_cnt;
	public uint						_latest_unxs;
	public uint						_refresh_unxs;

    public                      	st_event        				() { }
    /// <summary>
    /// Partial update in which only the fields present in the dictionary change. For example,
    /// {"cnt":0} sets _cnt to 0. A missing cnt (read as -1), or a missing or zero lst or rlst,
    /// leaves the old value.
    /// </summary>
    public void                 	update          				(Dictionary<string, System.Object> _dic) 
	{
		int temp_int											= json_dic_parse.parse_int("cnt", _dic, -1);
		if(-1 != temp_int) _cnt		    						= (uint)temp_int;
        uint temp_uint        									= json_dic_parse.parse_uint("lst", _dic, 0);
        if(0		    != temp_uint) _latest_unxs     			= temp_uint;
		temp_uint        										= json_dic_parse.parse_uint("rlst", _dic, 0);
        if(0		    != temp_uint) _refresh_unxs     		= temp_uint;
	}
    public void                 	read            				(Dictionary<string, System.Object> _dic) 
    {
		_type													= json_dic_parse.parse_str("t", _dic, "events");
        _idx                    								= json_dic_parse.parse_uint("idx", _dic);
        _cnt                    								= json_dic_parse.parse_uint("cnt", _dic);
        _latest_unxs            								= json_dic_parse.parse_uint("lst", _dic);
		_refresh_unxs           								= json_dic_parse.parse_uint("rlst", _dic);
    }

    public uint                 	get_cool_end_unxs				()
    {
		// Example: _latest_unxs of 1000 and a retry cool of 300 seconds give 1300. is_cool() is
		// true from that second on.
		return _latest_unxs + (uint)_info_event.info_retry_cool_sec;
    }
    public bool                 	is_cool             			()
    {
		return get_cool_end_unxs() <= util.server_unix_now_sec();
    }
	public bool						is_limit_cnt_refreshable				()
	{
		return _refresh_unxs <= util.server_unix_now_sec();
	}
    /// <summary>
    /// The checks run in order. Outside the event period it is unavailable. A daily max of 0 always
    /// allows use. Below the max it is available. At or above the max it becomes available again
    /// once _refresh_unxs has passed.
    /// </summary>
    public bool                 	is_available        			()
    {
        if (false == _info_event.is_in_event()) return false;
		if(_info_event.info_daily_max_try_count == 0)	return true;

        if (_cnt < (uint)_info_event.info_daily_max_try_count)   return true;
		if(is_limit_cnt_refreshable())		return true;
        return false;
    }
}

// 유저 이벤트 목록
public class event_info
{
	private event_basis_info		_event_basis_info;
    private List<st_event>          _st_event_list;

	
	public								event_info			() {}
    public void							read				(List<object> _list) 
	{
		// Null or empty input leaves any existing list as it was.
		if(null == _list || _list.Count <= 0)
			return;

		_st_event_list = new List<st_event>();
        // The foreach casts each element to a dictionary, so an element of any other type throws
        // InvalidCastException.
        foreach (Dictionary<string, object> temp in _list)
        {
            st_event d = new st_event();
            d.read(temp);
            _st_event_list.Add(d);
            Debug.Log(string.Format("event_info.read() -> id:{0}, cnt: {1}",d._idx,d._cnt));
        }
	}
    public void							read				(Dictionary<string, object> _dic) 
	{
		if(null == _dic || _dic.Count <= 0)
			return;
		_st_event_list = new List<st_event>();
		foreach (KeyValuePair<string, object> temp_kv in _dic) 
		{
			st_event d = new st_event();
			d.read((Dictionary<string, object>)temp_kv.Value);
			// The key overrides any idx read from the value, so keys must be numeric strings.
			d._idx		    = uint.Parse(temp_kv.Key);
			_st_event_list.Add(d);
			Debug.Log(string.Format("event_info.read() -> id:{0}, cnt: {1}",d._idx,d._cnt));
		}
	}

    public void							set_event_basis_info	(event_basis_info __event_basis_info)
    {
		if(null == __event_basis_info)
			Debug.LogError("event_info.set_event_basis_info() __event_basis_info argument is null !!!");
		_event_basis_info = __event_basis_info;

		// event basis info json 데이타가 있는경우에만.
		if(web.singleton._db_basis_info._event_basis_info._b_load_succeed)
		{
			List<st_event>  list_new = new List<st_event>();
			if(null != _st_event_list)
			{
				foreach(st_event c in _st_event_list)
				{
					// Records whose id has no info in the table are dropped from the list.
					c._info_event = _event_basis_info.get_event_info(c._idx);
					if(null != c._info_event)
					{
						list_new.Add(c);
					}
				}
			}
			_st_event_list = list_new;
		}

    }
	public void                 		add_st_event       		(st_event _st_event)
    {
        // An id that is already present is ignored. A record past its refresh time is removed by
        // get_st_event(), so the new record replaces it.
        if (null != get_st_event(_st_event._idx)) return;

        _st_event_list.Add(_st_event);
    }
    public st_event             		get_st_event            (uint _event_info_id)
    {
        if (null == _st_event_list) return null;
		st_event ev = _st_event_list.Find(_info => _info._idx == _event_info_id);
		if(null == ev)
			return null;

		// 초기화 시점 검사.
		if(ev.is_limit_cnt_refreshable())
		{
			_st_event_list.Remove(ev);
			ev = null;
		}
        return ev;
    }
}


// 게임코인 유저별 데이타 관리.
public class game_coin
{
	public st_game_coin_basis			_st_game_coin_basis;
	/// <summary>
	/// The constructor copies the type and count into this object rather than keeping the caller's
	/// st_game_coin.
	/// </summary>
	private st_game_coin				_st_game_coin 				= new st_game_coin();
	private ui_game_coin_charge_time_schedule	_current_schedule;

	private bool                        _is_callback_call = true;



    /// <summary>
    /// A schedule starts only while the count is below _max_charge_count. At or above it, no timer
    /// runs.
    /// </summary>
    public              				game_coin               (st_game_coin _st_game_coin, st_game_coin_basis _st_game_coin_basis, schedule.event_scheduler _event_scheduler)
	{
		this._st_game_coin._type				= _st_game_coin._type;
		this._st_game_coin._count				= _st_game_coin._count;
		this._st_game_coin_basis			= _st_game_coin_basis;
        if (_count < _st_game_coin_basis._max_charge_count)
        {
            set_schedule(_event_scheduler, _st_game_coin._next_charge_time);
        }
	}
	public string						get_type				()
	{
		return _st_game_coin_basis._type;
	}
	/// <summary>
	/// The count is stored as a decimal string in _st_game_coin and parsed on every read.
	/// </summary>
	public uint							_count					
	{
		get
		{
			return uint.Parse(_st_game_coin._count);
		}
		set
		{
			_st_game_coin._count = value.ToString();
		}
	}
    public bool							is_callback_call        
	{
		get
		{
			return _is_callback_call;
		}
		set
		{
			_is_callback_call = value;
		}
	}

	public System.DateTime				next_charge_time		
	{
		get
		{
			return _st_game_coin._next_charge_time;
		}
	}

	// 재화 획득.
	public void							add_coin				(int _add_count, schedule.event_scheduler _event_scheduler)
	{
		// At or above the max, the timer is cleared. Below it, a timer one charge interval from
		// now starts only if none is running, so an existing countdown is not restarted.
		_count     += (uint)_add_count;
		if(_st_game_coin_basis._max_charge_count <= _count)
        {
			clear_schedule(_event_scheduler);
		}
	    else if(null == _current_schedule)
	    {
	         set_schedule(_event_scheduler, util.server_now().AddMinutes(_st_game_coin_basis._charge_min));
	    }
	}
 
	// 로그인 시 시간 초기화 요청.
	public void							reset_schedule		    (uint _update_count, System.DateTime _next_charge_time, schedule.event_scheduler _event_scheduler)
	{
		Debug.Log("reset_shedule : " + get_type() + " : " + _update_count);
		// Takes the server's count. Below the max, the timer moves only when a real next time (not
		// MinValue) differs from the stored one.
		_count = _update_count;

		if(_st_game_coin_basis._max_charge_count <= _count)
		{
			clear_schedule(_event_scheduler);
		}
		else if(_next_charge_time > System.DateTime.MinValue && _st_game_coin._next_charge_time != _next_charge_time)
		{
			clear_schedule(_event_scheduler);
			set_schedule(_event_scheduler, _next_charge_time);
		}
	}
	// 스케줄 설정.
	public void							set_schedule		    (schedule.event_scheduler _event_scheduler, System.DateTime _next_time)
	{
		// A set time that has already passed starts from now. An unset time and the time already
		// set are ignored, so repeated calls do not restart the countdown.
		System.DateTime temp_now = util.server_now();
		if(_next_time > System.DateTime.MinValue && _next_time < temp_now)
			_next_time = temp_now;
		if(_next_time < temp_now || _st_game_coin._next_charge_time == _next_time)
		{
			Debug.Log("set_schedule() return");
			return;
		}

		_st_game_coin._next_charge_time						= _next_time;

	    if (null == _current_schedule)    
	     		_current_schedule                   	= new ui_game_coin_charge_time_schedule(this);

	    _current_schedule._start_datetime                	= util.server_now();
	    _current_schedule._loop_timespan                 	= new System.TimeSpan(0, 0, 1);

	    _event_scheduler.set_schedule(_current_schedule);
    }

	// 스케줄 삭제.
	private void						clear_schedule			(schedule.event_scheduler _event_scheduler)
	{
		// When no timer is running, the stored next charge time is left unchanged.
		if(null == _current_schedule)
		{
			return;
		}

        // MinValue marks that no charge is pending, and on_ui_game_coin_time is passed
        // TimeSpan.MinValue.
        _st_game_coin._next_charge_time = System.DateTime.MinValue;
        if (null != web.singleton)
        {
            web.singleton.on_ui_game_coin_time(this, System.TimeSpan.MinValue);
        }
		_event_scheduler.delete_schedule(_current_schedule);
		_current_schedule                 						= null;
	}

    // 남은 시간 구하기.
    public System.TimeSpan              get_left_time           ()
    {
        // The result turns negative once the charge time has passed.
        return _st_game_coin._next_charge_time - util.server_now();
    }

    // 어플리케이션 정지(true) or 시작(false) 요청.
    public st_game_coin                 on_application_pause	(bool _b_pause)
	{
		if (true == _b_pause) 
            return null;

		if(_st_game_coin_basis._max_charge_count <= _count) 
            return null;

		// Works out how many full charge intervals have elapsed since the current interval began.
		// Example: charge_min 10 gives charge_sec 600. If the next charge was due at 10000,
		// start_unxs is 9400. At 10900, delta_sec is 1500, count is 2 and next_sec is 300.
		uint temp_unxs = util.server_unix_now_sec();
		uint charge_sec = _st_game_coin_basis._charge_min * 60;
		uint start_unxs = (uint)_st_game_coin._next_charge_time.ToUnixTimestamp() - charge_sec;
		uint delta_sec = temp_unxs - start_unxs;
		uint count = (delta_sec - (delta_sec % charge_sec)) / charge_sec;
        uint next_sec = charge_sec - delta_sec % charge_sec;
		// Returns null when pausing, at the max, or when less than one full interval has passed.
		if(0 >= count) return null;

		// Continuing the example with _charge_count 1 and a current count of 3, sum_count is 5.
		// The next charge is 300 seconds from now, or the count is capped if 5 reaches the max.
		uint sum_count = count * _st_game_coin_basis._charge_count + _count;
        if (sum_count < _st_game_coin_basis._max_charge_count)
        {
		    _st_game_coin._count = sum_count.ToString();
            _st_game_coin._next_charge_time = util.server_now().AddSeconds(next_sec);
        }
        else
        {
            // At the cap, the next charge time is left as it was, and reset_schedule() then clears
            // the timer because the count has reached the max.
            _st_game_coin._count = _st_game_coin_basis._max_charge_count.ToString();
        }

        // Returns this coin's own st_game_coin object, not a copy.
        return _st_game_coin;
        
	}
}

// 게임코인 유저별 데이타 목록 관리.
public class game_coin_mng
{
    private Dictionary<string, game_coin>   _game_coin_dic = new Dictionary<string, game_coin>();

	public              								game_coin_mng               () { }
	public void											add_game_coin				(game_coin _game_coin)
	{
		// Keeps one coin per type. Adding the same type again replaces the earlier coin.
		_game_coin_dic[_game_coin.get_type()] = _game_coin;
	}
	public game_coin									get_game_coin				(string _type)
	{
		game_coin value;
		if(false == _game_coin_dic.TryGetValue(_type, out value))
		{
			return null;
		}
		return value;
	}

    /// <summary>
    /// Updates for types with no registered coin are ignored.
    /// </summary>
    public void                                         set_update_st_game_coin     (st_game_coin _st_game_coin, schedule.event_scheduler _event_scheduler)
    {
        game_coin coin = get_game_coin(_st_game_coin._type);
        if (null != coin)
        {
            coin.reset_schedule(uint.Parse(_st_game_coin._count), _st_game_coin._next_charge_time, _event_scheduler);
        }
    }

	public void											on_application_pause	(bool b_pause, schedule.event_scheduler _event_scheduler)
	{
		// Each coin that reports elapsed charges on resume is passed back through reset_schedule()
		// with its recomputed count and time.
		foreach (game_coin coin in _game_coin_dic.Values)
        {
            st_game_coin st_coin = coin.on_application_pause(b_pause);
            if (null != st_coin)
            {
                coin.reset_schedule(uint.Parse(st_coin._count), st_coin._next_charge_time, _event_scheduler);
            }
		}
	}
}
}
