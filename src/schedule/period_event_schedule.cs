/*
 * Window between _begin_datetime and _end_datetime recurring every _loop_timespan; both dates
 * advance each loop.
 */
using UnityEngine;
using System;

namespace schedule{
	public class period_event_schedule : event_schedule {
        public DateTime _begin_datetime = new DateTime();
        public DateTime _end_datetime = new DateTime();

        public TimeSpan _loop_timespan = new TimeSpan();
    }

}
