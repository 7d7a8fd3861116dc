/*
 * Base for scheduled events: period schedules override on_begin, on_ing and on_end, and repeating
 * ones override on_timed, whose false result stops repeats.
 */
using UnityEngine;

namespace schedule{
	public class event_schedule {
        public e_event_schedule m_e_event_schedule;
        public schedule_timer m_schedule_timer;
        
        public event_schedule(){
        }

        public virtual void on_begin( event_scheduler _schduler ){}
        public virtual void on_ing( event_scheduler _schduler ){}
        public virtual void on_end( event_scheduler _schduler ){}
        public virtual bool on_timed( event_scheduler _schduler ){return false;}  
    }

}
