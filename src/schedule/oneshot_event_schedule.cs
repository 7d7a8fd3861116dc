/*
 * Event that fires from _start_datetime, repeating per loop; _next_datetime tracks the next
 * firing.
 */
using UnityEngine;
using System;

namespace schedule{
	public class oneshot_event_schedule : event_schedule {
        public DateTime _start_datetime = new DateTime();
        public TimeSpan _loop_timespan = new TimeSpan();
        public DateTime _next_datetime = new DateTime();
    }

}
