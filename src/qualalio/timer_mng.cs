using System;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;

namespace qualalio
{
	/// <summary>
	/// Timer queue ordered by next fire time. It runs on a worker thread or when the caller polls
	/// process.
	/// </summary>
	public class timer_mng
	{
		// st_time 으로 검색하기 위한 키. 
		public class st_timer : IComparable<st_timer> {
			/// <summary>
			/// Fire time. It is the priority_queue key and must not change while the entry is in
			/// the queue.
			/// </summary>
			public DateTime _next_time;
			public double _period_time;
			public int _timerid = 0;
			public bool _b_kill;
			public timer _parent_timer_object;
			public object _arg_object;
			thread_lock _lock = new thread_lock();

			// 크기 비교하는 규칙을 정의 하세요.
			public int CompareTo(st_timer other) {
				if (_next_time < other._next_time)
					return -1;
				else if (_next_time > other._next_time)
					return 1;
				return 0;
			}

			/// <summary>
			/// Only flags the entry. process removes it lazily when it reaches the head of the
			/// queue.
			/// </summary>
			public void kill() {
				_lock.Lock();
				_b_kill = true;
				_lock.UnLock();
				return ;
			}

			public bool is_kill() {
				_lock.Lock();
				bool b_is_kill = _b_kill;
				_lock.UnLock();
				return b_is_kill;
			}

		} 

		/// <summary>
		/// Each timer maps to its live entries, at most one per timerid. This map is how kill_timer
		/// and is_scheduled find entries.
		/// </summary>
		private Dictionary<timer, List<st_timer>> m_st_timer_dic;
		private priority_queue<st_timer> m_priority_queue;

		ManualResetEvent m_destroyevent;
		private Thread m_thread = null;
		private thread_lock m_threadlock;


		private Network m_network;

		public timer_mng(Network _network)
		{
			m_network = _network;
		}
		public timer_mng()
		{
			
		}

		/// <summary>
		/// Loops without sleeping unless process blocks; process waits only when m_thread is set.
		/// </summary>
		public void thread_handle() {
			while(true) {
				process ();

				// timer를 종료해야 하는지 체크한다. 
				if(m_destroyevent.WaitOne(0))
					break;
			}
		}

		/// <summary>
		/// Re-creates all state, dropping existing timers. The thread is created and started
		/// here.
		/// </summary>
		public bool begin(bool _b_run_thread) {
			m_st_timer_dic = new Dictionary<timer, List<st_timer>>();
			m_priority_queue = new priority_queue<st_timer>();
			m_threadlock = new thread_lock();

			// 쓰레딩 실행에 필요한 핸들러 설정.
			if (_b_run_thread)
			{
				m_destroyevent = new ManualResetEvent(false);
				// The thread runs until end sets the destroy event and joins it.
				m_thread = new Thread(new ThreadStart(thread_handle));
				m_thread.Start();
			}

			return true;
		}

		public bool end() {
			// 쓰레딩 종료
			if (m_thread != null && m_thread.IsAlive) {
				m_destroyevent.Set();
				m_thread.Join();
			}

			return true;
		}

		private List<st_timer> get_st_timer_list(timer _timer, bool _b_empty_is_create) {
			List<st_timer> st_timer_list = null;


			if (m_st_timer_dic.TryGetValue(_timer, out st_timer_list) == false)
			{
				if (_b_empty_is_create)
				{
					st_timer_list = new List<st_timer>();
					m_st_timer_dic.Add(_timer, st_timer_list);
				}
			}

			return st_timer_list;
		}

		private st_timer get_st_timer(List<st_timer> _st_timer_list, int _timerid) {
			foreach (st_timer v in _st_timer_list)
			{
				if (v._timerid == _timerid)
					return v;
			}

			return null;
		}


		// 타이머 설정 
		public bool set_timer(timer _timer, int _timerid, double _after_time, double _period, object _arg_object) {

			// timer는 null일수 없다.
			if (_timer == null)
				return false;

			if (m_network != null)
			{
				_timer.m_network = m_network;
			}

			double n_after_time = _after_time;

			// 최소 시간은 10ms다.
			if (n_after_time < 10)
				n_after_time = 10;

			// 타이머 정보 설정.
			m_threadlock.Lock();

			// 이전에 같은게 없는지 찾는다. 
			var st_timer_list = get_st_timer_list(_timer, true);
			// Never null here, because the create flag is true.
			if (st_timer_list != null)
			{
				// 있으면...
				// 이전것을 취소한다. 
				st_timer st_timer_old = get_st_timer(st_timer_list, _timerid);
				if (st_timer_old != null)
				{
					// The old entry stays in the heap, flagged as killed, until process discards
					// it.
					st_timer_old.kill();
					st_timer_list.Remove(st_timer_old);
				}
			}

			// 새로 만든다. 
			st_timer st_timer = new st_timer();
			st_timer._parent_timer_object = _timer;
			// Based on the local clock at the time of the call, not on any schedule time.
			st_timer._next_time = DateTime.Now;
			st_timer._next_time = st_timer._next_time.AddMilliseconds(n_after_time);
			st_timer._period_time = _period;
			st_timer._timerid = _timerid;
			st_timer._arg_object = _arg_object;
			st_timer_list.Add(st_timer);


			// 우선 순위 큐에 넣는다. 
			m_priority_queue.enqueue(st_timer);

			m_threadlock.UnLock();

			return true;
		}

		// 타이머가 동작중인지 알아봄.
		public bool is_scheduled(timer _timer, int _timerid) {

			m_threadlock.Lock();
			var st_timer_list = get_st_timer_list(_timer, false);
			if (st_timer_list != null)
			{
				st_timer st_timer = get_st_timer(st_timer_list, _timerid);

				if (st_timer != null)
				{
					bool b_scheduled = !st_timer.is_kill(); // kill되지 않았으면 동작중.
					m_threadlock.UnLock();
					return b_scheduled;
				}
			}

			m_threadlock.UnLock();

			return false;
		}

		// 타이머를 종료 시킨다.
		public bool kill_timer(timer _timer, int _timerid) {
			if (_timer == null)
				return false;

			m_threadlock.Lock();
			var st_timer_list = get_st_timer_list(_timer, false);
			if (st_timer_list == null)
			{
				m_threadlock.UnLock();
				return false;
			}

			st_timer st_timer = get_st_timer(st_timer_list, _timerid);

			// 설마 맞는게 없겠지!
			if (st_timer != null)
			{
				st_timer.kill();
				st_timer_list.Remove(st_timer);

				if (st_timer_list.Count == 0)
				{
					// Drops an empty list so the timer object is not held by the dictionary.
					m_st_timer_dic.Remove(_timer);
				}
			}

			m_threadlock.UnLock();

			return false;
		}

		// 타이머 검색 처리. 
		public void process() {
			while(true) {

				m_threadlock.Lock();

				// 대기중인 항목이 없으면 그냥 돌아간다
				if (m_priority_queue.count() == 0)
				{
					m_threadlock.UnLock();
					break;
				}

				// 대기중인 항목이 있으면...
				// 가장 우선 순위가 높은(시간이 가장 작은) 항목을 검색한다.
				st_timer st_timer = m_priority_queue.peek();

				// 삭제 요청이 온 항목이면 우선 순위 큐에서 그냥 빼내고 계속 돈다. 
				if (st_timer.is_kill())
				{
					m_priority_queue.dequeue();
					m_threadlock.UnLock();
					continue;
				}


				// 가장 시간이 작아서 우선 순위 큐의 맨 위에 있는 놈을
				// 꺼내서 실행해야 하는지 체크한다.
				TimeSpan nTime = st_timer._next_time - DateTime.Now;

				// 실행대기인지 체크.
				if (nTime <= new TimeSpan(0))
				{
					// 큐에서 뺀다. 
					m_priority_queue.dequeue();
					m_threadlock.UnLock();

					// 실행해준다.
					bool bRet = st_timer._parent_timer_object.on_timer(st_timer._timerid, st_timer._arg_object);

					// 계속 처리를 해야하면 다시 큐에 넣는다.
					if (bRet)
					{
						// 주기동작이 아니면 그냥 처리 끅.
						if (st_timer._period_time == -1)
						{
							if (!st_timer.is_kill())
								kill_timer(st_timer._parent_timer_object, st_timer._timerid);
						}
						// 주기 동작이면.
						else
						{
							// 실행시간을 다시 등록한다.
							st_timer._next_time = DateTime.Now;
							st_timer._next_time = st_timer._next_time.AddMilliseconds(st_timer._period_time);

							// 큐에 넣는다.
							m_threadlock.Lock();
							m_priority_queue.enqueue(st_timer);
							m_threadlock.UnLock();
						}
					}
					// 처리를 중단해야 하면 타이머 제거.
					else
					{
						if (!st_timer.is_kill())
							kill_timer(st_timer._parent_timer_object, st_timer._timerid);
					}

					// 다시 실행.
					continue;
				}
				// 실행할 시간이 아니면, (시간 남았으면..) 돌아간다.
				else
				{
					m_threadlock.UnLock();

					// 쓰레딩을 돌리는 경우에만 사용함.
					if (m_thread != null && TimeSpan.Zero < nTime)
					{
						// nTime 만큼 대기한다.
						m_destroyevent.WaitOne(nTime);
					}

					// 시간이 안되면 돌아간다.
					break;
				}
			}

		}

	}
}
