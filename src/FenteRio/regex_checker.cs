using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace FenteRio
{
	/// <summary>
	/// Checks user text (nicknames, coupons, chat): a length range counted in UTF-8 bytes and a
	/// list of patterns that must not match.
	/// </summary>
	public class regex_checker
	{
		List<Regex> _invalid_regex_list = new List<Regex>();
		int _min_length = 0;
		int _max_length = int.MaxValue;

		public void set_valid_length(int _min, int _max)
		{
			_min_length = _min;
			_max_length = _max;
		}

		public void add_check_rule(string _pattern)
		{
			_invalid_regex_list.Add(new Regex(_pattern));
		}

		public void add_check_rule(string _pattern, RegexOptions _options)
		{
			_invalid_regex_list.Add(new Regex(_pattern, _options));
		}

		/// <summary>
		/// Drops the rules and the length range.
		/// </summary>
		public void reset()
		{
			_invalid_regex_list.Clear();
			_min_length = 0;
			_max_length = int.MaxValue;
		}

		public bool is_valid_length(string _value)
		{
			if (string.IsNullOrEmpty(_value))
				return false;

			int _length = Encoding.UTF8.GetByteCount(_value);
			return _min_length <= _length && _length <= _max_length;
		}

		/// <summary>
		/// False when any rule matches.
		/// </summary>
		public bool is_valid(string _value)
		{
			foreach (Regex _regex in _invalid_regex_list)
			{
				if (_regex.IsMatch(_value))
					return false;
			}
			return true;
		}
	}
}
