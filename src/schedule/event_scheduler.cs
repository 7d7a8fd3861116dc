/*
 * Turns event schedules into timer_mng timers. A period schedule gets begin and end timers that
 * repeat every loop, plus one ing timer when now already lies inside a window; a one-shot schedule
 * gets one timed timer. timer_mng runs without its own thread here, so nothing fires unless
 * process is called regularly.
 */
using UnityEngine;
using qualalio;

namespace schedule{
    public class event_scheduler {
        private timer_mng m_timer_mng;

        public event_scheduler(timer_mng _timer_mng){
            if(null == _timer_mng){
                m_timer_mng = new timer_mng();
            }
            else{
                m_timer_mng = _timer_mng;
            }
        }

        public void begin(){
            // begin recreates timer_mng's tables, so it must run before any set_schedule, and
            // running it again drops every timer.
            m_timer_mng.begin(false);
        }


        public void end(){
            m_timer_mng.end();
        }

        public void set_schedule(period_event_schedule _schedule){
            if(null == _schedule){
                return;
            }

            // Begin-End schedule
            System.TimeSpan n_begin_timespanpos = System.DateTime.Now - _schedule._begin_datetime;
            System.TimeSpan n_end_timespanpos = System.DateTime.Now - _schedule._end_datetime;
            // This is the time until the next begin, kept in (0, loop]; the second modulo lifts
            // C#'s negative remainder for future dates. With a 60000 ms loop, a begin 15000 ms ago
            // gives 45000, one 20000 ms ahead gives -20000, then 40000, then 20000, and an exact
            // multiple gives a full 60000.
            double n_begin_total_ms = _schedule._loop_timespan.TotalMilliseconds - (((n_begin_timespanpos.TotalMilliseconds % _schedule._loop_timespan.TotalMilliseconds) + _schedule._loop_timespan.TotalMilliseconds) % _schedule._loop_timespan.TotalMilliseconds);
            double n_end_total_ms = _schedule._loop_timespan.TotalMilliseconds - (((n_end_timespanpos.TotalMilliseconds % _schedule._loop_timespan.TotalMilliseconds) + _schedule._loop_timespan.TotalMilliseconds) % _schedule._loop_timespan.TotalMilliseconds);

            _schedule._begin_datetime = System.DateTime.Now.AddMilliseconds( n_begin_total_ms );
            _schedule._end_datetime = System.DateTime.Now.AddMilliseconds( n_end_total_ms );

            schedule_timer n_schedule_timer= new schedule_timer();
            n_schedule_timer.m_event_schedule = _schedule;
            _schedule.m_schedule_timer = n_schedule_timer;

            // The next end arriving before the next begin means now lies inside a window. The ing
            // timer then uses period -1, so it runs once, and set_timer raises its 0 ms delay to
            // 10 ms; it passes no scheduler.
            if(_schedule._end_datetime < _schedule._begin_datetime) { 
                // 현재 구간 안이면, 진행 이벤트를 한 번 처리한다. 
                m_timer_mng.set_timer(n_schedule_timer, ((int)schedule_timer.e_timer_id.e_schedule_ing), 0, -1, null);
            }
            
            // The begin and end timers repeat every loop and pass this scheduler to the callbacks.
            m_timer_mng.set_timer(n_schedule_timer, ((int)schedule_timer.e_timer_id.e_schedule_begin), n_begin_total_ms, _schedule._loop_timespan.TotalMilliseconds, this);
            m_timer_mng.set_timer(n_schedule_timer, ((int)schedule_timer.e_timer_id.e_schedule_end), n_end_total_ms, _schedule._loop_timespan.TotalMilliseconds, this);
        }

        public void set_schedule(oneshot_event_schedule _schedule){
            if(null == _schedule){
                return;
            }

			// 딜레이 시간 구함. 
            System.TimeSpan n_begin_timespanpos = System.DateTime.Now - _schedule._start_datetime;
            // The delay to the first firing is the time left when the start is ahead, zero when it
            // is now, and otherwise the rest of the current loop. With a 60000 ms loop and a start
            // 90000 ms ago, 90000 % 60000 = 30000 gives 30000.
            double n_begin_total_ms = 0;
            
            if(n_begin_timespanpos < System.TimeSpan.Zero){
                n_begin_total_ms = -n_begin_timespanpos.TotalMilliseconds;
            }
            else if(n_begin_timespanpos == System.TimeSpan.Zero){
                n_begin_total_ms = 0;
            }
            else{
                n_begin_total_ms = _schedule._loop_timespan.TotalMilliseconds - (n_begin_timespanpos.TotalMilliseconds % _schedule._loop_timespan.TotalMilliseconds);
            }

            schedule_timer n_schedule_timer = new schedule_timer();
            n_schedule_timer.m_event_schedule = _schedule;
            _schedule.m_schedule_timer = n_schedule_timer;

            // The timer repeats every loop only while on_timed returns true; the base version
            // returns false, so it fires once.
            m_timer_mng.set_timer(n_schedule_timer, ((int)schedule_timer.e_timer_id.e_schedule_timed), n_begin_total_ms, _schedule._loop_timespan.TotalMilliseconds, this);
            _schedule._next_datetime = System.DateTime.Now.AddMilliseconds(n_begin_total_ms);
        }

        public void delete_schedule(period_event_schedule _schedule){
            if(null == _schedule.m_schedule_timer){
                return;
            }

            // kill_timer ignores ids that are not scheduled, and m_schedule_timer stays set
            // afterwards.
            m_timer_mng.kill_timer(_schedule.m_schedule_timer, (int)schedule_timer.e_timer_id.e_schedule_begin);
            m_timer_mng.kill_timer(_schedule.m_schedule_timer, (int)schedule_timer.e_timer_id.e_schedule_end);
            m_timer_mng.kill_timer(_schedule.m_schedule_timer, (int)schedule_timer.e_timer_id.e_schedule_ing);
        }

        public void delete_schedule(oneshot_event_schedule _schedule){
            if(null == _schedule.m_schedule_timer){
                return;
            }

            m_timer_mng.kill_timer(_schedule.m_schedule_timer, (int)schedule_timer.e_timer_id.e_schedule_timed);
        }

		public void process(){
			m_timer_mng.process();
		}

    }
    
}
