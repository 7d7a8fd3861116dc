/*
 * Looks up timed events and answers questions about them for the player. Events come either from
 * the player's current available list or from the basis data grouped by type, and lookups by key
 * also require is_in_event. Times follow a repeating cycle: get_next_open_time steps the start
 * date forward by the period, get_event_end_time steps back one period and adds the event's
 * length, and get_event_remain_time measures from server now to that end. Availability and
 * remaining tries combine the event definition with the player's st_event record.
 */
using System;
using UnityEngine;
using System.Linq;
using FenteRio;
using System.Collections.Generic;

public class util_event {
    /// <summary>
    /// Walks the player's available events of this type in list order and returns the first one
    /// whose info_key1 equals the key and that is_in_event reports active. A null list or no match
    /// gives null.
    /// </summary>
    public static info_event get_enabled_event_info_event( string p_event_type, int p_info_key ) {
        info_event r_info_event = null;

        List<info_event> z_info_event_list = web.singleton._user_info.get_current_available_event_info_list( p_event_type );
        if (z_info_event_list != null) {
            for (int i = 0; i < z_info_event_list.Count; i++) {
                info_event z_info_event = z_info_event_list[i];
                if ((int)z_info_event.info_key1 != p_info_key) continue;
                if (!z_info_event.is_in_event()) continue;

                r_info_event = z_info_event;
                break;
            }
        }

        return r_info_event;   
    }    

    /// <summary>
    /// Maps each of the five trial weekday event keys to its medium category. Any other key is
    /// reported as an error and yields 0 rather than throwing.
    /// </summary>
    public static int get_event_medium_category(int p_event_info_key) {
        switch(p_event_info_key) {
            case Constant.Logic._event_key__trial__monday: return Constant.Logic._event_medium_category__trial__monday;
            case Constant.Logic._event_key__trial__tuesday: return Constant.Logic._event_medium_category__trial__tuesday;
            case Constant.Logic._event_key__trial__wendsday: return Constant.Logic._event_medium_category__trial__wendsday;
            case Constant.Logic._event_key__trial__thursday: return Constant.Logic._event_medium_category__trial__thursday;
            case Constant.Logic._event_key__trial__friday: return Constant.Logic._event_medium_category__trial__friday;
        }

        log_reporter.ReportError("invalid event info key.");

        return 0;
    }


    /// <summary>
    /// Returns the active outland quest event and its outland list through the ref parameters, or
    /// false when there is no outland event or none is active. The null test reads whatever the
    /// caller passed in, so callers pass null. The break ends only the inner loop, so when several
    /// outland keys have active events, the match for the latest key in _event_key__outland is
    /// kept.
    /// </summary>
    public static bool get_valid_outland_difficulties( ref info_event p_info_event, ref List<info_outland> p_outland_list ){
        List<info_event> z_info_event_list = null;
        web.singleton._db_basis_info._event_basis_info._info_event_list_by_type_dic.TryGetValue(
            "OUTLAND_QUEST", out z_info_event_list );
        if (z_info_event_list == null || z_info_event_list.Count <= 0) {
            return false;
        }

        for (int i = 0; i < Constant.Logic._event_key__outland.Length; ++i) {
            for (int j = 0; j < z_info_event_list.Count; ++j) {
                info_event z_info_event = z_info_event_list[j]; 
                if (z_info_event == null) continue;
                if ((int)z_info_event.info_key1 != Constant.Logic._event_key__outland[i]) continue;
                if (!z_info_event.is_in_event()) continue;

                p_info_event = z_info_event;
                break;
            }
        }

        if (p_info_event == null) {
            return false;
        }

        p_outland_list = table_outland.singleton.find_info_outland_list((int)p_info_event.info_key1);
        return true;
    }

    /// <summary>
    /// Fills p_info_event_list with the events that follow p_info_event in its type's list. The
    /// walk starts at the next index, wraps to 0, and stops after the requested count or on
    /// reaching the current index again. Example: with 5 events, the current one at index 3 and a
    /// request of 2, it adds index 4 and then index 0. Null entries are skipped and do not count
    /// toward the request.
    /// </summary>
    public static void get_next_outland_event_list(info_event p_info_event, int p_request_number_of_next_events, ref List<info_event> p_info_event_list ) {
        List<info_event> z_info_event_list = null;
        web.singleton._db_basis_info._event_basis_info._info_event_list_by_type_dic.TryGetValue(p_info_event.info_event_type, out z_info_event_list);
        if (z_info_event_list == null || z_info_event_list.Count <= 0) {
            return;
        }

        // Matching is by info_id, and the last matching index wins. If the event is not found, the
        // output list is returned untouched rather than cleared.
        bool z_just_has_one_info_event_and_its_unique_ness_of_next_is_guaranteed = false;
        int z_current_index = 0;
        for (int i = 0; i < z_info_event_list.Count; ++i) {
            info_event z_info_event = z_info_event_list[i];
            if (z_info_event == null) continue;
            if (z_info_event.info_id == p_info_event.info_id) {
                z_current_index = i;
                z_just_has_one_info_event_and_its_unique_ness_of_next_is_guaranteed = true;
            }
        }
        if (!z_just_has_one_info_event_and_its_unique_ness_of_next_is_guaranteed) {
            return;
        }

        p_info_event_list.Clear();
        for (int i = z_current_index; true ; ) {
            i++;

            if (z_info_event_list.Count <= i) {
                i = 0;
            }
            if (i == z_current_index) {
                break;
            }
            if (p_request_number_of_next_events <= p_info_event_list.Count) {
                break;
            }
            if (z_info_event_list.Count <= i) {
                log_reporter.ReportError( "_z_info_event_list.Count <= _z_current_index");
                return ;
            }

            info_event z_info_event = z_info_event_list[i];
            if (z_info_event != null){ 
                p_info_event_list.Add(z_info_event);
            }
        }

    }

    /// <summary>
    /// Stepping back one period from the next opening gives the latest opening not after now, and
    /// the event's length (end date minus start date) is added to that. Example: next opening day 3
    /// 10:00, a 24-hour period and a 3-hour length give day 2 13:00.
    /// </summary>
    public static System.DateTime get_event_end_time(info_event p_info_event){
        DateTime z_next_open_time = get_next_open_time(p_info_event);
        z_next_open_time = z_next_open_time.AddHours(-(int)p_info_event.info_period_hour);

        TimeSpan z_duration = p_info_event.info_end_date - p_info_event.info_start_date;
        DateTime z_end_time = z_next_open_time.Add( z_duration );
        return z_end_time;
    }
    /// <summary>
    /// Converts the start date to UTC and adds info_period_hour until the result is no longer
    /// before server now. Example: start day 0 10:00, 24-hour period, now day 2 15:00 gives day 3
    /// 10:00. A start still in the future comes back unchanged.
    /// </summary>
    public static System.DateTime get_next_open_time(info_event p_info_event){
        DateTime z_server_now = util.server_now();

        DateTime z_start_time = p_info_event.info_start_date;
        z_start_time = z_start_time.ToUniversalTime();
        while (z_start_time < z_server_now) {
            z_start_time = z_start_time.AddHours( p_info_event.info_period_hour );
        }
        return z_start_time;
    }
    /// <summary>
    /// The result is negative once the current cycle has ended and the next opening has not yet
    /// come.
    /// </summary>
    public static System.TimeSpan get_event_remain_time(info_event p_info_event){
        DateTime z_end_time = get_event_end_time(p_info_event);
        DateTime z_now = util.server_now();
        TimeSpan r_remain_time = z_end_time - z_now;
        return r_remain_time;
    }

    /// <summary>
    /// The event must be inside its window. The player must also either have no st_event record for
    /// it or have a record that reports available.
    /// </summary>
    public static bool is_event_available(info_event p_info_event ){
        st_event z_st_event = web.singleton._user_info._st_player._event_info.get_st_event( p_info_event.info_id );

        if (!p_info_event.is_in_event()) {
            return false;
        }
        if (z_st_event!=null && !z_st_event.is_available() ) {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Daily maximum tries minus the player's recorded count. With no record, the full maximum is
    /// returned.
    /// </summary>
    public static int get_remain_count(info_event p_info_event) {
        int r_result = (int)p_info_event.info_daily_max_try_count;

        st_event z_st_event = web.singleton._user_info._st_player._event_info.get_st_event( p_info_event.info_id );
        if (z_st_event!=null) {
            r_result -= (int)z_st_event._cnt;
        }            

        return r_result;
    }
}
