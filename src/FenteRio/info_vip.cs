/*
 * Stores one VIP level row. read fills 21 fields from a dictionary of parsed JSON, each through a
 * json_dic_parse helper and a cast to an obscured type. Twenty fields are unsigned integers and
 * one is a float. Every key matches its field name except for one refresh count. The constructor
 * does nothing, so the fields stay at their defaults until read is called.
 */
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

namespace FenteRio 
{
	public class info_vip
	{
		public ObscuredUInt info_level;
		public ObscuredUInt info_vip_cumulative_exp;
		public ObscuredUInt info_vip_next_exp;
		public ObscuredUInt info_vip_exchange_count;
		public ObscuredUInt info_vip_charge_count;
		public ObscuredUInt info_vip_sp_charge_count;
		public ObscuredUInt info_crusader_refresh_count;
		public ObscuredUInt info_crusader_addgold;
		/// <summary>
		/// This is the only non-integer value in the class. It is read with parse_float into an
		/// ObscuredFloat, so any fractional part in the source data is kept.
		/// </summary>
		public ObscuredFloat info_crusader_addpoint;
		public ObscuredUInt info_refresh_count_PVP;
		public ObscuredUInt info_refresh_count_RVR;
		public ObscuredUInt info_refresh_count_ITEM;
		public ObscuredUInt info_refresh_count_BLESS;
		public ObscuredUInt info_refresh_count_CRUSADER;
		public ObscuredUInt info_refresh_count_HERO;
		public ObscuredUInt info_refresh_count_ETC;
		public ObscuredUInt info_pass_ticket;
		public ObscuredUInt info_refresh_battle_count_PVP;
		public ObscuredUInt info_refresh_battle_count_TPVP;
		public ObscuredUInt info_auto_hunting;
		public ObscuredUInt info_invasion_spot;

		public info_vip()
		{
		}
		/// <summary>
		/// Each assignment is independent of the others, so the order of these lines does not
		/// matter. A new field needs both a declaration and a line here, or it keeps its default
		/// value.
		/// </summary>
		public void read(Dictionary<string, object> _dic)
		{
			info_level = (ObscuredUInt)json_dic_parse.parse_uint("info_level", _dic);
			info_vip_cumulative_exp = (ObscuredUInt)json_dic_parse.parse_uint("info_vip_cumulative_exp", _dic);
			info_vip_next_exp = (ObscuredUInt)json_dic_parse.parse_uint("info_vip_next_exp", _dic);
			info_vip_exchange_count = (ObscuredUInt)json_dic_parse.parse_uint("info_vip_exchange_count", _dic);
			info_vip_charge_count = (ObscuredUInt)json_dic_parse.parse_uint("info_vip_charge_count", _dic);
			info_vip_sp_charge_count = (ObscuredUInt)json_dic_parse.parse_uint("info_vip_sp_charge_count", _dic);
			info_crusader_refresh_count = (ObscuredUInt)json_dic_parse.parse_uint("info_crusader_refresh_count", _dic);
			info_crusader_addgold = (ObscuredUInt)json_dic_parse.parse_uint("info_crusader_addgold", _dic);
			info_crusader_addpoint = (ObscuredFloat)json_dic_parse.parse_float("info_crusader_addpoint", _dic);
			info_refresh_count_PVP = (ObscuredUInt)json_dic_parse.parse_uint("info_refresh_count_PVP", _dic);
			// This field is filled from the key info_refresh_count_TPVP, not
			// info_refresh_count_RVR, so any value sent under the RVR key name never reaches it.
			info_refresh_count_RVR = (ObscuredUInt)json_dic_parse.parse_uint("info_refresh_count_TPVP", _dic);
			info_refresh_count_ITEM = (ObscuredUInt)json_dic_parse.parse_uint("info_refresh_count_ITEM", _dic);
			info_refresh_count_BLESS = (ObscuredUInt)json_dic_parse.parse_uint("info_refresh_count_BLESS", _dic);
			info_refresh_count_CRUSADER = (ObscuredUInt)json_dic_parse.parse_uint("info_refresh_count_CRUSADER", _dic);
			info_refresh_count_HERO = (ObscuredUInt)json_dic_parse.parse_uint("info_refresh_count_HERO", _dic);
			info_refresh_count_ETC = (ObscuredUInt)json_dic_parse.parse_uint("info_refresh_count_ETC", _dic);
			info_pass_ticket = (ObscuredUInt)json_dic_parse.parse_uint("info_pass_ticket", _dic);
			info_refresh_battle_count_PVP = (ObscuredUInt)json_dic_parse.parse_uint("info_refresh_battle_count_PVP", _dic);
			info_refresh_battle_count_TPVP = (ObscuredUInt)json_dic_parse.parse_uint("info_refresh_battle_count_TPVP", _dic);
			info_auto_hunting = (ObscuredUInt)json_dic_parse.parse_uint("info_auto_hunting", _dic);
			info_invasion_spot = (ObscuredUInt)json_dic_parse.parse_uint("info_invasion_spot", _dic);
		}
	}
}
