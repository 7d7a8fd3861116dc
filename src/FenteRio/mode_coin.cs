/*
 * Holds mode currencies and counters as ObscuredString text from the Anti-Cheat Toolkit, exposing
 * them through typed properties that parse on each get and format on each set. st_mode_coin
 * handles four point kinds, "PP", "TP", "CP" and "BP", each taken from the "curr" value of its
 * nested dictionary. read sets the values, and update either adds to them or overwrites them.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;


namespace FenteRio
{
	public class st_game_coin
	{
		public ObscuredString _type;
		public ObscuredString _count = "0";
		public DateTime _next_charge_time;
		public st_game_coin()
		{
			
		}

		public void read(Dictionary<string, object> _dic)
		{
			_type = json_dic_parse.parse_str("type", _dic);
			_count = json_dic_parse.parse_str("count", _dic);
			_next_charge_time = json_dic_parse.parse_unix_date("next_charge_time", _dic);
		} 
	}

	public class st_ticket
	{
		private ObscuredString __pass_ticket_left_count;
		public int _pass_ticket_left_count
		{
			// int.Parse runs on every get, so it throws if the stored text is missing or is not an
			// integer.
			get{ return int.Parse(__pass_ticket_left_count);}
			set{ __pass_ticket_left_count = value.ToString();}
		}

		public st_ticket()
		{
			
		}
		public void read(Dictionary<string, object> _dic)
		{
			__pass_ticket_left_count = json_dic_parse.parse_str("ptc", _dic);
		} 
	}

	public class st_mode_coin
	{
		/// <summary>
		/// The "0" defaults keep the parsing getters valid on unset text, though the constructor
		/// then overwrites all four with _init_value.
		/// </summary>
		private ObscuredString __PP = "0";
		private ObscuredString __TP = "0";
		private ObscuredString __CP = "0";
		private ObscuredString __BP = "0";

		public st_mode_coin(long _init_value = 0)
		{
			_TP = _init_value;
			_PP = _init_value;
			_CP = _init_value;
			_BP = _init_value;
		}

		public long _PP
		{
			get{ return long.Parse(__PP);}
			set{ __PP = value.ToString();}
		}
		public long _TP
		{
			get{ return long.Parse(__TP);}
			set{ __TP = value.ToString();}
		}
		public long _CP
		{
			get{ return long.Parse(__CP);}
			set{ __CP = value.ToString();}
		}
		public long _BP
		{
			get{ return long.Parse(__BP);}
			set{ __BP = value.ToString();}
		}

	
		/// <summary>
		/// A kind whose nested dictionary is absent keeps its current value, so read acts like
		/// update with _b_inc false.
		/// </summary>
		public void read(Dictionary<string, object> _dic)
		{
			Dictionary<string, object> PP_dic = json_dic_parse.parse_dic("PP", _dic);
			if (PP_dic != null)
			{
				_PP = json_dic_parse.parse_int64("curr", PP_dic, 0);
			}

			Dictionary<string, object> TP_dic = json_dic_parse.parse_dic("TP", _dic);
			if (TP_dic != null)
			{
				_TP = json_dic_parse.parse_int64("curr", TP_dic, 0);
			}

			Dictionary<string, object> CP_dic = json_dic_parse.parse_dic("CP", _dic);
			if (CP_dic != null)
			{
				_CP = json_dic_parse.parse_int64("curr", CP_dic, 0);
			}

			Dictionary<string, object> BP_dic = json_dic_parse.parse_dic("BP", _dic);
			if (BP_dic != null)
			{
				_BP = json_dic_parse.parse_int64("curr", BP_dic, 0);
			}
		}

		/// <summary>
		/// With _b_inc true the "curr" value is added, otherwise it replaces the stored one: with
		/// _PP at 100 and "curr" 20 the result is 120 or 20. A null or empty _dic changes nothing.
		/// </summary>
		public void update(bool _b_inc, Dictionary<string, object> _dic)
		{
			if (_dic == null)
				return;

			if (_dic.Count <= 0)
				return;
				
			// Coin 데이터를 업뎃한다.
			Dictionary<string, object> PP_dic = json_dic_parse.parse_dic("PP", _dic);
			if (PP_dic != null)
			{
				long _update = json_dic_parse.parse_int64("curr", PP_dic, 0);
				if (_b_inc)
					_PP += _update;
				else
					_PP = _update;
			}

			Dictionary<string, object> TP_dic = json_dic_parse.parse_dic("TP", _dic);
			if (TP_dic != null)
			{
				long _update = json_dic_parse.parse_int64("curr", TP_dic, 0);
				if (_b_inc)
					_TP += _update;
				else
					_TP = _update;
				
			} 

			Dictionary<string, object> CP_dic = json_dic_parse.parse_dic("CP", _dic);
			if (CP_dic != null)
			{
				long _update = json_dic_parse.parse_int64("curr", CP_dic, 0);
				if (_b_inc)
					_CP += _update;
				else
					_CP = _update;
				
			} 

			Dictionary<string, object> BP_dic = json_dic_parse.parse_dic("BP", _dic);
			if (BP_dic != null)
			{
				long _update = json_dic_parse.parse_int64("curr", BP_dic, 0);
				if (_b_inc)
					_BP += _update;
				else
					_BP = _update;
				
			} 
		}
	}
}
