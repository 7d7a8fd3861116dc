/*
 * Answers questions about trial quests from a scene's medium category.
 * get_event_key_from_scene_info maps five trial categories to event keys and returns 0 for any
 * other category. Every other method stops early on a key of 0 or less. Otherwise it reads the
 * enabled TRIAL_OPEN_QUEST event and the player's event record to decide whether the trial is
 * open, whether it is cooling down, or how many entries remain.
 */
using FenteRio;

public class util_trial
{
    public static int get_event_key_from_scene_info(scene_info p_scene_info)
    {
        switch (p_scene_info.info_medium_category)
        {
            case Constant.Logic._event_medium_category__trial__monday: return Constant.Logic._event_key__trial__monday;
            case Constant.Logic._event_medium_category__trial__tuesday: return Constant.Logic._event_key__trial__tuesday;
            case Constant.Logic._event_medium_category__trial__wendsday: return Constant.Logic._event_key__trial__wendsday;
            case Constant.Logic._event_medium_category__trial__thursday: return Constant.Logic._event_key__trial__thursday;
            case Constant.Logic._event_medium_category__trial__friday: return Constant.Logic._event_key__trial__friday;
        }
        // 0 marks a scene that is not a trial, and callers treat 0 or less as "no trial".
        return 0;
    }

    public static bool is_opened(scene_info p_scene_info)
    {
        int _z_event_key = get_event_key_from_scene_info(p_scene_info);
        if (_z_event_key <= 0)
        {
            return false;
        }

        // Open means an enabled event exists for the key. No other field of the event is checked.
        info_event _z_info_event = util_event.get_enabled_event_info_event("TRIAL_OPEN_QUEST", _z_event_key);
        if (null == _z_info_event)
        {
            return false;
        }

        return true;
    }

    public static bool is_in_cooltime(scene_info p_scene_info)
    {
        int _z_event_key = get_event_key_from_scene_info(p_scene_info);
        if (_z_event_key <= 0)
        {
            return false;
        }

        info_event _z_info_event = util_event.get_enabled_event_info_event("TRIAL_OPEN_QUEST", _z_event_key);
        // The player's event record is found by the event's info id. A missing record means the
        // player has no cooldown.
        st_event _z_st_event = FenteRio.web.singleton._user_info._st_player._event_info.get_st_event((uint)_z_info_event.info_id);
        int _z_time_remain = 0;
        int _z_daily_max_count = (int)_z_info_event.info_daily_max_try_count;
        if (null != _z_st_event)
        {
            // Remaining cooldown is the cool end time minus server time, in seconds. For example,
            // an end of 1000 and a now of 940 give 60, which counts only when the daily max try
            // count is above 0.
            _z_time_remain = (int)(_z_st_event.get_cool_end_unxs() - FenteRio.util.server_unix_now_sec());
            if (0 < _z_daily_max_count)
            {
                if (0 < _z_time_remain)
                {
                    return true;
                }
            }
        }

        return false;
    }

    public static int get_remain_enter_count(scene_info p_scene_info)
    {
        int _z_event_key = get_event_key_from_scene_info(p_scene_info);
        if (_z_event_key <= 0)
        {
            return 0;
        }

        info_event _z_info_event = util_event.get_enabled_event_info_event("TRIAL_OPEN_QUEST", _z_event_key);
        st_event _z_st_event = FenteRio.web.singleton._user_info._st_player._event_info.get_st_event((uint)_z_info_event.info_id);

        // With no player record the full daily max is returned.
        int _z_count_remain = (int)_z_info_event.info_daily_max_try_count;
        int _z_daily_max_count = (int)_z_info_event.info_daily_max_try_count;
        
        if (null != _z_st_event)
        {
            // For example, a max of 3 with 1 used gives 2. The result goes negative if the used
            // count exceeds the max.
            _z_count_remain = _z_daily_max_count - (int)_z_st_event._cnt;
        }

        return _z_count_remain;
    }
}
