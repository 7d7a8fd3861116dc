using System;
using schedule;

namespace FenteRio
{
	/// <summary>
	/// The charge countdown of one game coin, ticking every second (game_coin.set_schedule). Each
	/// tick shows the time left (web.on_ui_game_coin_time); when it has run out the coin gets its
	/// charge and the next countdown starts, until the coin is full.
	/// </summary>
	public class ui_game_coin_charge_time_schedule : oneshot_event_schedule
	{
		game_coin _game_coin;

		public ui_game_coin_charge_time_schedule(game_coin _game_coin)
		{
			this._game_coin = _game_coin;
		}

		/// <summary>
		/// True keeps ticking. After a charge, set_schedule queues this schedule anew (or
		/// add_coin clears it at the cap), so the old timer stops.
		/// </summary>
		public override bool on_timed(event_scheduler _scheduler)
		{
			TimeSpan _left = _game_coin.get_left_time();
			if (TimeSpan.Zero < _left)
			{
				if (null != web.singleton)
					web.singleton.on_ui_game_coin_time(_game_coin, _left);
				return true;
			}

			DateTime _next = _game_coin.next_charge_time.AddMinutes(_game_coin._st_game_coin_basis._charge_min);
			_game_coin.add_coin((int)_game_coin._st_game_coin_basis._charge_count, _scheduler);
			if (_game_coin._st_game_coin_basis._max_charge_count <= _game_coin._count)
				return false;

			_game_coin.set_schedule(_scheduler, _next);
			return _game_coin.next_charge_time != _next;
		}
	}
}
