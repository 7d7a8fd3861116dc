/*
 * Turns what the UI needs to say into text. Each public accessor of common names one
 * e_coding_string key and passes it to the private get, which asks table_coding_string.singleton
 * for that key's string. Nothing is stored here, so every call does a fresh lookup and returns
 * whatever the table holds at that moment. Several accessors share a key, so editing one key's
 * text changes every accessor that names it.
 */
using ZENVOVIA;

/// <summary>
/// Texts the UI asks for by meaning; each is the coding string of its e_coding_string value in
/// the current language (table_coding_string).
/// </summary>
public static class get_coding_string
{
	/// <summary>
	/// Holds the general texts; callers reach them as get_coding_string.common followed by the
	/// accessor name.
	/// </summary>
	public static class common
	{
		/// <summary>
		/// Every lookup in this class goes through this one method. It is private, so outside code
		/// asks for a text by its accessor, not by a raw key.
		/// </summary>
		static string get( e_coding_string p_enum )
		{
			// The table's string is returned as it is; this method adds no fallback or formatting
			// of its own.
			return table_coding_string.singleton.get_coding_string( p_enum );
		}

		//! attack power of that attack type
		public static string attack( e_atk p_atk )
		{
			// The checks run in order: PHYSIC gives the physical-attack text and MAGIC the magical
			// one.
			if( e_atk.PHYSIC == p_atk ) return get( e_coding_string.TEXT_PHYSIC_ATK );
			if( e_atk.MAGIC == p_atk ) return get( e_coding_string.TEXT_MAGIC_ATK );
			// Any e_atk value other than those two falls through to the generic attack text.
			return get( e_coding_string.ATTACK );
		}

		public static string accuracy() { return get( e_coding_string.AVATAR_INFO_PARAMETER_HIT_RATE ); }
		public static string assist_skill() { return get( e_coding_string.ASSIST_SKILL ); }
		public static string attack_speed_rate() { return get( e_coding_string.ATTACK_SPEED ); }
		public static string avatar_evolution_stone_tooltip_2() { return get( e_coding_string.AVATAR_EVOLVE_RESOURCE ); }
		public static string cant_equip() { return get( e_coding_string.CANNOT_EQUIP ); }
		/// <summary>
		/// The not-exclusive reason reuses the BUTTON_ONLY_WEAPON text rather than a message of its
		/// own.
		/// </summary>
		public static string cant_equip_reason__cur_exclusive_target_not_exclusive() { return get( e_coding_string.BUTTON_ONLY_WEAPON ); }
		/// <summary>
		/// The three grade reasons (greater than the avatar, greater than the current weapon, less
		/// than the current weapon) all return the same wrong-grade message, so the text alone does
		/// not tell them apart.
		/// </summary>
		public static string cant_equip_reason__greater_grade_than_avatar() { return get( e_coding_string.ERROR_MSG_CANNOT_EQUIP_WEAPON_WRONG_GRADE ); }
		public static string cant_equip_reason__greater_grade_than_current() { return get( e_coding_string.ERROR_MSG_CANNOT_EQUIP_WEAPON_WRONG_GRADE ); }
		public static string cant_equip_reason__less_grade_than_current() { return get( e_coding_string.ERROR_MSG_CANNOT_EQUIP_WEAPON_WRONG_GRADE ); }
		/// <summary>
		/// The same-weapon reason shows the equipped-weapon label from the avatar info screen, not
		/// an error message.
		/// </summary>
		public static string cant_equip_reason__same_weapon() { return get( e_coding_string.AVATAR_INFO_EQUIP_WEAPON ); }
		public static string cant_equip_reason_avatar_level() { return get( e_coding_string.LEVEL_LIMIT ); }
		public static string cant_equip_reason_no_item() { return get( e_coding_string.ERROR_MSG_ITEM_LACK ); }
		public static string coin() { return get( e_coding_string.COIN ); }
		public static string critical() { return get( e_coding_string.CRITICAL ); }
		public static string critical_rate() { return get( e_coding_string.CRITICAL_RATE ); }
		public static string dead() { return get( e_coding_string.DEAD ); }
		public static string defensive_power() { return get( e_coding_string.DEFENSE_POWER ); }
		public static string dodge_rate() { return get( e_coding_string.DODGE_RATE ); }
		public static string equipable_weapon() { return get( e_coding_string.EQUIPABLE_WEAPON ); }
		public static string exclusive_weapon() { return get( e_coding_string.MSG_EXCLUSIVE_WEAPON_SELECTED ); }
		public static string how_to_get() { return get( e_coding_string.ACQUISITION_METHOD ); }
		public static string hp() { return get( e_coding_string.HP ); }
		public static string life_power() { return get( e_coding_string.LIFE_POWER ); }
		public static string magical_defense() { return get( e_coding_string.ITEM_LIST_INFO_MAG_DEF ); }
		public static string msg_already_max_enchant_step() { return get( e_coding_string.MSG_ALREADY_MAX_ENCHANT_STEP ); }
		/// <summary>
		/// The numbered tooltip accessors are separate lookups; nothing here joins them or fills
		/// values into them.
		/// </summary>
		public static string msg_avatar_evolution_current_avatar_tooltip_1() { return get( e_coding_string.X_GRADE_EVOLVE ); }
		public static string msg_avatar_evolution_current_avatar_tooltip_2() { return get( e_coding_string.TEXT_EVOLVE_POINT ); }
		public static string msg_avatar_evolution_current_avatar_tooltip_3() { return get( e_coding_string.TEXT_EVOLVE_NEXT_POINT ); }
		public static string msg_cannot_request_there_is_no_base_info_of_target_avatar() { return get( e_coding_string.ERROR_MSG_CANNOT_REQUEST_THERE_IS_NO_BASE_INFO_OF_TARGET_AVATAR ); }
		public static string msg_cannot_request_there_is_no_target_avatar_info() { return get( e_coding_string.ERROR_MSG_CANNOT_REQUEST_THERE_IS_NO_TARGET_AVATAR_INFO ); }
		public static string msg_cannot_start_quest_due_to_lack_of_stamina() { return get( e_coding_string.ERROR_MSG_CANNOT_START_QUEST_DUE_TO_LACK_OF_STAMINA ); }
		public static string msg_cannot_use_delegate_avatar_as_material() { return get( e_coding_string.ERROR_MSG_CANNOT_USE_DELEGATE_AVATAR_AS_MATERIAL ); }
		public static string msg_disconnected_from_chatting_server() { return get( e_coding_string.MSG_DISCONNECTED_FROM_CHATTING_SERVER ); }
		public static string msg_doesnt_get_reply__request_condi_net_cmd() { return get( e_coding_string.MSG_DOESNT_GET_REPLY_REQUEST_CONDI_NET_CMD ); }
		public static string msg_doesnt_get_reply__request_hidden_qt_dungeon_enter() { return get( e_coding_string.MSG_DOESNT_GET_REPLY_REQUEST_HIDDEN_QT_DUNGEON_ENTER ); }
		public static string msg_doesnt_get_reply__request_hidden_qt_dungeon_exit() { return get( e_coding_string.MSG_DOESNT_GET_REPLY_REQUEST_HIDDEN_QT_DUNGEON_EXIT ); }
		public static string msg_enchanting_prev_item() { return get( e_coding_string.MSG_ENCHANTING_PREV_ITEM ); }
		public static string msg_exceed_friend_request_limit() { return get( e_coding_string.ERROR_MSG_EXCEED_FRIEND_REQUEST_LIMIT ); }
		public static string msg_fail_to_start_prologue() { return get( e_coding_string.ERROR_MSG_FAIL_TO_START_PROLOGUE ); }
		public static string msg_failed_to_start_scenario_quest() { return get( e_coding_string.MSG_FAILED_TO_START_SCENARIO_QUEST ); }
		public static string msg_friend_reqeust_list_of_requestee_is_full() { return get( e_coding_string.ERROR_MSG_FRIEND_REQEUST_LIST_OF_REQUESTEE_IS_FULL ); }
		public static string msg_full_friend_list() { return get( e_coding_string.ERROR_MSG_FULL_FRIEND_LIST ); }
		public static string msg_need_memory_pieces() { return get( e_coding_string.NEED_MEMORY_CHIP_TEXT ); }
		public static string msg_no_base_info_for_target_avatar() { return get( e_coding_string.MSG_NO_BASE_INFO_FOR_TARGET_AVATAR ); }
		public static string msg_no_target_avatar_info() { return get( e_coding_string.MSG_NO_TARGET_AVATAR_INFO ); }
		public static string msg_only_exclusive_weapon_cant_enchant() { return get( e_coding_string.MSG_ONLY_EXCLUSIVE_WEAPON_CANT_ENCHANT ); }
		public static string msg_requesting() { return get( e_coding_string.MSG_REQUESTING ); }
		public static string msg_sessin_expired() { return get( e_coding_string.MSG_SESSION_EXPIRED ); }
		/// <summary>
		/// The team info popup's defeat message shares the ALL_DEAD key, so it changes with any
		/// other use of that key.
		/// </summary>
		public static string msg_team_info_popup__already_defeat() { return get( e_coding_string.ALL_DEAD ); }
		public static string pass_ticket() { return get( e_coding_string.MSG_VIP_PASS_TICKET ); }
		public static string physical_defense() { return get( e_coding_string.ITEM_LIST_INFO_PHY_DEF ); }
		public static string recovery_power() { return get( e_coding_string.AVATAR_INFO_PARAMETER_RECOVERY_HP ); }
		public static string rubby() { return get( e_coding_string.RUBBY ); }
		public static string striking_power() { return get( e_coding_string.ATTACK_POWER ); }
		/// <summary>
		/// A new text needs a key in e_coding_string; its accessor here only hands that key to get.
		/// </summary>
		public static string weapon_skill() { return get( e_coding_string.WEAPON_SKILL ); }
	}
}
