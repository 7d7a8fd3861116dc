using System;

namespace FenteRio
{
	public static class DateExtension
	{
		static readonly DateTime _epoch = new DateTime(1970, 1, 1, 0, 0, 0, 0);

		/// <summary>
		/// Whole seconds from 1970-01-01. The date is taken as it is, without a time zone
		/// conversion, so util.unix_sec_to_date(s).ToUnixTimestamp() gives s back.
		/// </summary>
		public static long ToUnixTimestamp(this DateTime _date)
		{
			return (long)Math.Floor((_date - _epoch).TotalSeconds);
		}
	}
}
