/*
 * Base class for timer_mng callbacks; on_timer returning false stops the timer, true keeps
 * periodic ones.
 */
using UnityEngine;

namespace qualalio
{
	public abstract class timer
	{
        public Network m_network = null;

		public abstract bool on_timer(int _timerid, object _arg_object);

		protected timer() {
		}

        public Network get_network()
        {
            return m_network;
        }

	}
}
