/*
 * Holds one goods entry read from a string-keyed dictionary. read() fills each field from the key
 * of the same name through json_dic_parse, storing the results in ObscuredUInt and ObscuredString,
 * which keep the values obscured in memory rather than as plain numbers and text. Only the two
 * rename fields get a fallback: an empty string becomes the text "OFF".
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

namespace FenteRio
{
	public class info_goods
	{
		public ObscuredUInt		info_id;
		public ObscuredUInt		info_coin;
		public ObscuredUInt		info_cash;
		public ObscuredUInt		info_stamina;		
		public ObscuredUInt		info_buff_id;
		public ObscuredUInt		info_gachapon_id;
		public ObscuredString	info_change_nickname;
		public ObscuredString	info_change_guildname;
		public ObscuredUInt		info_inven_team;
		public ObscuredUInt		info_inven_avatar;
		public ObscuredUInt		info_inven_item;
		public ObscuredUInt		info_pass_ticket;
		public ObscuredUInt		info_invasion_ticket;
		public ObscuredUInt		info_vip_exp;
		public ObscuredUInt		info_consume_id;
		public ObscuredUInt		info_consume_count;

		/// <summary>
		/// Each field is assigned by its own lookup, so calling read again overwrites all sixteen
		/// fields. What a missing or malformed key yields is decided by json_dic_parse.
		/// </summary>
		public void read(Dictionary<string, object> _dic)
		{
			info_id = json_dic_parse.parse_uint("info_id", _dic);
			info_coin = json_dic_parse.parse_uint("info_coin", _dic);
			info_cash = json_dic_parse.parse_uint("info_cash", _dic);
			info_stamina = json_dic_parse.parse_uint("info_stamina", _dic);
			info_buff_id = json_dic_parse.parse_uint("info_buff_id", _dic);
			info_gachapon_id = json_dic_parse.parse_uint("info_gachapon_id", _dic);
			string _change_name = json_dic_parse.parse_str("info_change_nickname", _dic);			
			// Only an exactly empty result is replaced, so any non-empty text from the dictionary,
			// whitespace included, is kept as is.
			info_change_nickname = string.Empty != _change_name ? _change_name : "OFF";
			string _change_guild = json_dic_parse.parse_str("info_change_guildname", _dic);						
			info_change_guildname = string.Empty != _change_guild ? _change_guild : "OFF";
			info_inven_team = json_dic_parse.parse_uint("info_inven_team", _dic);
			info_inven_avatar = json_dic_parse.parse_uint("info_inven_avatar", _dic);
			info_inven_item = json_dic_parse.parse_uint("info_inven_item", _dic);			
			info_pass_ticket = json_dic_parse.parse_uint("info_pass_ticket", _dic);			
			info_invasion_ticket = json_dic_parse.parse_uint("info_invasion_ticket", _dic);		
			info_vip_exp = json_dic_parse.parse_uint("info_vip_exp", _dic);			
			info_consume_id = json_dic_parse.parse_uint("info_consume_id", _dic);		
			info_consume_count = json_dic_parse.parse_uint("info_consume_count", _dic);		
		}
	}
}
