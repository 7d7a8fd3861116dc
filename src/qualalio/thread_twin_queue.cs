/*
 * A producer/consumer queue with three inner queues. Priority items go into their own queue under
 * their own lock. Normal items go into an input queue under the swap lock. The consumer drains an
 * output queue and, when it is empty, swaps it with the input queue in one locked step.
 * Manual-reset events signal when input is waiting. begin must run before any other call. The
 * subclass adds one lock for producers and one for consumers.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace qualalio
{
    //
    // thread_twin_queue
    //
    public class thread_twin_queue<T>
    {
        /// <summary>
        /// Guards m_in_queue and the swap of the in and out references.
        /// </summary>
        protected thread_lock m_swap_lock;
        protected thread_lock m_priority_queue_lock;

        protected Queue<T> m_priority_queue; // priority input queue
        protected Queue<T> m_in_queue; // input queue
        protected Queue<T> m_out_queue; // output queue

        /// <summary>
        /// Manual-reset events stay set until they are reset explicitly. dequeue resets the
        /// priority event when that queue empties, and resets the input event on each swap.
        /// </summary>
        protected ManualResetEvent m_priority_input_event;
        protected ManualResetEvent m_input_event;

        /// <summary>
        /// Index 0 is the normal input event and index 1 the priority event. After WaitAny, dequeue
        /// checks the priority event first, whichever index woke it.
        /// </summary>
        protected ManualResetEvent[] m_input_events;

        public thread_twin_queue()
        {

        }

        /// <summary>
        /// The constructor leaves every field null, so enqueue, dequeue and size throw until this
        /// runs.
        /// </summary>
        public void begin()
        {
            m_swap_lock = new thread_lock();
            m_priority_queue_lock = new thread_lock();

            m_priority_queue = new Queue<T>();
            m_in_queue = new Queue<T>();
            m_out_queue = new Queue<T>();

            m_input_events = new ManualResetEvent[2];
            m_input_event = new ManualResetEvent(false);
            m_priority_input_event = new ManualResetEvent(false);

            m_input_events[0] = m_input_event;
            m_input_events[1] = m_priority_input_event;
        }

        public void end()
        {

        }

        /// <summary>
        /// Counts only the normal in and out queues. Items in the priority queue are not included.
        /// </summary>
        public int size()
        {
            m_swap_lock.Lock();
            int q = m_in_queue.Count + m_out_queue.Count;
            m_swap_lock.UnLock();

            return q;
        }

        public void enqueue(T _value, bool bPriority)
        {
            if (bPriority)
            {
                m_priority_queue_lock.Lock();

                m_priority_queue.Enqueue(_value);
                m_priority_input_event.Set();

                m_priority_queue_lock.UnLock();
            }
            else
            {
                m_swap_lock.Lock();

                m_in_queue.Enqueue(_value);

                // Sets the event only if it is not already set.
                if (!m_input_event.WaitOne(0))
                {
                    m_input_event.Set();
                }

                m_swap_lock.UnLock();
            }
        }

        /// <summary>
        /// Priority items always come first. Example: with one priority item and three normal items
        /// waiting, the priority item is returned. m_out_queue is read without a lock, so only one
        /// thread may call this at a time. multi_thread_twin_queue enforces that.
        /// </summary>
        public bool dequeue(int _wait_time, out T _value) // returns false on timeout
        {
            T value = default(T);

            if (m_priority_input_event.WaitOne(0))
            {
                m_priority_queue_lock.Lock();
                value = m_priority_queue.Dequeue();
                if (m_priority_queue.Count == 0)
                {
                    m_priority_input_event.Reset();
                }
                m_priority_queue_lock.UnLock();
            }
            else
            {
                // 출력 큐가 비어 있으면
                if (m_out_queue.Count == 0)
                {
                    // Waits up to _wait_time ms for either event. On timeout it returns false with
                    // default(T).
                    int retWait = WaitHandle.WaitAny(m_input_events, _wait_time);
                    if (retWait == WaitHandle.WaitTimeout)
                    {
                        _value = value;
                        return false;
                    }

                    if (m_priority_input_event.WaitOne(0))
                    {
                        m_priority_queue_lock.Lock();
                        value = m_priority_queue.Dequeue();

                        if (m_priority_queue.Count == 0)
                        {
                            m_priority_input_event.Reset();
                        }
                        m_priority_queue_lock.UnLock();

                        _value = value;
                        return true;
                    }
                    else if (m_input_event.WaitOne(0))
                    {
                        // move in_queue to out_queue
                        m_swap_lock.Lock();
                        // The drained, empty output queue becomes the new input queue, so
                        // producers blocked on the swap lock never touch the queue being consumed.
                        Queue<T> temp = m_out_queue;
                        m_out_queue = m_in_queue;
                        m_in_queue = temp;
                        m_input_event.Reset();
                        m_swap_lock.UnLock();
                    }
                    else
                    {
                        // Reached when WaitAny woke but neither event is set any longer when
                        // rechecked.
                        _value = value;
                        return false;
                    }
                }

                // Guards against a swap that brought in an empty queue. In that case the method
                // returns true with default(T).
                if (0 < m_out_queue.Count)
                {
                    value = m_out_queue.Dequeue();
                }
            }

            _value = value;
            return true;
        }

        public Queue<T> get_dequeue()
        {
            // Returns the live reference. After the next swap, a reference held here names the
            // other queue.
            return m_out_queue;
        }

        public Queue<T> get_enqueue()
        {
            return m_in_queue;
        }
    }

    //
    // multi_thread_twin_queue
    //
    public class multi_thread_twin_queue<T> : thread_twin_queue<T>
    {
        /// <summary>
        /// Index 0 serializes consumers and index 1 serializes producers.
        /// </summary>
        private thread_lock[] m_locks;

        public multi_thread_twin_queue()
        {
        }

        /// <summary>
        /// This method hides rather than overrides. A call through a thread_twin_queue reference
        /// runs only base.begin and leaves m_locks null.
        /// </summary>
        public new void begin()
        {
            m_locks = new thread_lock[2];
            m_locks[0] = new thread_lock();
            m_locks[1] = new thread_lock();

            base.begin();
        }

        private new void end()
        {
            base.end();
        }

        public new void enqueue(T _value, bool _b_priority)
        {
            // Producers are serialized here, in addition to the base class's inner locks.
            m_locks[1].Lock();
            base.enqueue(_value, _b_priority);
            m_locks[1].UnLock();
        }

        public new bool dequeue(int _wait_time, out T _value)
        {
            // Waits up to _wait_time for the consumer lock, then base.dequeue can wait up to
            // _wait_time again, so one call may take about twice that long.
            if (!m_locks[0].LockWait(_wait_time))
            {
                _value = default(T);
                return false;
            }
            
            bool b_result = base.dequeue(_wait_time, out _value);
            m_locks[0].UnLock();

            return b_result;
        }
    }
}
