using System;
using System.Collections.Generic;
using UnityEngine;

namespace FenteRio
{
	/// <summary>
	/// Server clock and small helpers of the web client. The server time is set from the login and
	/// lobby refresh replies (set_server_time) and then runs on with the device clock.
	/// </summary>
	public static class util
	{
		static readonly DateTime _epoch = new DateTime(1970, 1, 1, 0, 0, 0, 0);

		// Server unix seconds minus device unix seconds, at the last set_server_time.
		static long _server_diff_sec;
		static uint _server_unxs_at_loaded;
		static int _server_localtime_offset_minutes;

		public static void set_server_time(uint _server_unxs)
		{
			_server_unxs_at_loaded = _server_unxs;
			_server_diff_sec = (long)_server_unxs - DateTime.UtcNow.ToUnixTimestamp();
		}

		/// <summary>
		/// The server's offset from UTC, e.g. 540 for UTC+9.
		/// </summary>
		public static void set_server_localtime_offset_minutes(int _minutes)
		{
			_server_localtime_offset_minutes = _minutes;
		}

		/// <summary>
		/// The server time sent with the last set_server_time.
		/// </summary>
		public static uint get_server_unxs_at_loaded()
		{
			return _server_unxs_at_loaded;
		}

		/// <summary>
		/// Server time in UTC.
		/// </summary>
		public static DateTime server_now()
		{
			return DateTime.UtcNow.AddSeconds(_server_diff_sec);
		}

		/// <summary>
		/// Server time in the server's own time zone.
		/// </summary>
		public static DateTime server_now_localtime()
		{
			return server_now().AddMinutes(_server_localtime_offset_minutes);
		}

		public static uint server_unix_now_sec()
		{
			return (uint)server_now().ToUnixTimestamp();
		}

		public static DateTime unix_sec_to_date(long _unix_sec)
		{
			return _epoch.AddSeconds(_unix_sec);
		}

		/// <summary>
		/// Whole days from _begin_unxs to _unxs; 0 for a time before the beginning.
		/// </summary>
		public static uint get_days_from_begin_unxs(uint _begin_unxs, uint _unxs)
		{
			if (_unxs < _begin_unxs)
				return 0;

			return (_unxs - _begin_unxs) / (24 * 60 * 60);
		}

		public static string get_device_id()
		{
			return SystemInfo.deviceUniqueIdentifier;
		}

		/// <summary>
		/// Hash of an account id list, compared with the hash the server keeps (login "sns_hash").
		/// Computed over the ids in order, the same on every run: h = h * 31 + char, kept
		/// non-negative because the server sends it back as an unsigned number.
		/// </summary>
		public static int get_string_hash_code(List<string> _list)
		{
			int _hash = 0;
			unchecked
			{
				foreach (string _str in _list)
				{
					foreach (char _c in _str)
						_hash = _hash * 31 + _c;
				}
			}
			return _hash & int.MaxValue;
		}

		/// <summary>
		/// Content type names of the server ("ITEM", "AVATAR", "COIN", "CONSUME" ...) to
		/// e_content_type; e_invalid for any other name.
		/// </summary>
		public static e_content_type trans_content_type_str_to_enum(string _type)
		{
			switch (_type)
			{
				case "ITEM": return e_content_type.e_item;
				case "AVATAR": return e_content_type.e_avatar;
				case "COIN": return e_content_type.e_coin;
				case "CASH": return e_content_type.e_cash;
				case "CONSUME": return e_content_type.e_consume_item;
				case "EXP": return e_content_type.e_exp;
				case "PASS_TICKET": return e_content_type.e_pass_ticket;
				case "STAMINA": return e_content_type.e_stamina;
				case "GACHA": return e_content_type.e_gacha;
			}

			return e_content_type.e_invalid;
		}

		/// <summary>
		/// Text from the event xml: a written "\n" becomes a line break.
		/// </summary>
		public static string parse_string(string _text)
		{
			return _text.Replace("\\n", "\n");
		}
	}
}
