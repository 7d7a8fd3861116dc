/*
 * Adapts an event_schedule to timer_mng: each timer id calls one callback of the linked schedule,
 * with _arg_object cast back to the event_scheduler that set it.
 */
using UnityEngine;
using qualalio;

namespace schedule{
    public class schedule_timer : timer {
        public enum e_timer_id{
            e_schedule_begin,
            e_schedule_ing,
            e_schedule_end,
            e_schedule_timed,
        }

        public event_schedule m_event_schedule;

        public schedule_timer(){
        }

        public override bool on_timer(int _timerid, object _arg_object) {
            if(null == m_event_schedule){
                // With no linked schedule, returning true keeps a repeating timer alive while
                // doing nothing.
                return true;
            }

            switch(_timerid){
                case (int)e_timer_id.e_schedule_begin:
                    period_event_schedule s = (period_event_schedule)m_event_schedule;                    
                    s.on_begin( (event_scheduler)_arg_object );

                    // After the callback the begin time moves one loop forward so it names the
                    // next begin, and end does the same below. Both cases need a
                    // period_event_schedule, or the cast throws.
                    s._begin_datetime = s._begin_datetime.AddMilliseconds( s._loop_timespan.TotalMilliseconds );
                    break;
                case (int)e_timer_id.e_schedule_ing:
                    m_event_schedule.on_ing( (event_scheduler)_arg_object );
                    break;
                case (int)e_timer_id.e_schedule_end:
                    s = (period_event_schedule)m_event_schedule;            
                    s.on_end( (event_scheduler)_arg_object );

                    s._end_datetime = s._end_datetime.AddMilliseconds( s._loop_timespan.TotalMilliseconds );
                    break;
                case (int)e_timer_id.e_schedule_timed:
                    oneshot_event_schedule o = (oneshot_event_schedule)m_event_schedule;
                    o._next_datetime = o._next_datetime.AddMilliseconds(o._loop_timespan.TotalMilliseconds);
                    // _next_datetime advances before on_timed runs, and on_timed's result decides
                    // whether timer_mng repeats this timer.
                    return m_event_schedule.on_timed((event_scheduler)_arg_object);
            }
            return true;
        }

    }
    
}
