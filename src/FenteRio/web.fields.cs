/*
 * Declares the state the web MonoBehaviour keeps between calls: the user and basis data, the
 * server choice, one web and two websocket packet transactions with separate reply queues, a timer
 * manager and an event scheduler. The rest ties requests to replies: a request_* call leaves its
 * arguments in single fields, and the matching reply handler sets its _get_response__ flag and
 * runs, then clears, its callback. Every slot holds one value, so a request of a kind should not
 * go out again before the earlier one's reply has been handled.
 */
using System.Collections.Generic;
using UnityEngine;
using WebSocketSharp;
using qualalio;

namespace FenteRio
{
	/// <summary>
	/// The fields of web. Awake (web.cs) builds the infos, the packet transactions, the queues, the
	/// timer manager and the scheduler; the rest is set by the send_* and request_* methods.
	/// </summary>
	public partial class web : MonoBehaviour
	{
		/// <summary>
		/// Code outside web reaches it through this static, and the game coin countdown checks it
		/// for null before use, so code that can run before the instance exists or after it is gone
		/// must do the same.
		/// </summary>
		public static web									singleton;

		/// <summary>
		/// The user's data; other types name parts of it, such as _st_invasion, _mail_info and
		/// _kakao_msg_history_info.
		/// </summary>
		user_info											__user_info;
		db_basis_info										__db_basis_info;
		TrackedBundleVersion								_player_setting_identification;

		// Server choice, set in the inspector. service_info._server_addr overrides it.
		public eServerURL									m_server_url;
		public eServerURL									m_server_url2;
		public eServerURL									m_server_url_default;
		/// <summary>
		/// Unlike the three public choices it is private, so Unity does not serialize it and the
		/// inspector cannot set it; it can only be set from code.
		/// </summary>
		eServerURL											m_selected_server_url;

		// An account id set in the inspector is sent at login in place of the given one.
		public string										_account_id;
		// Argument of the developer commands of web_test_scene, set in the inspector.
		public string										_debug_code;

		string												_token;
		/// <summary>
		/// Unix seconds held as uint, as util holds server_unix_now_sec and
		/// get_server_unxs_at_loaded.
		/// </summary>
		uint												_server_open_unxs;
		e_login_result										_e_login_result;
		List<string>										_kakao_buddy_account_id_list;
		packet												__process_delay_packet;
		// Relogins under way; a second one quits the application.
		int													_relogin_count;

		/// <summary>
		/// One web transaction and two websocket ones; m_dcs_ws_packet_tran is a second instance of
		/// the same ws_packet_tran type, so both websocket paths share one implementation.
		/// </summary>
		web_packet_tran										m_web_packet_tran;
		ws_packet_tran										m_ws_packet_tran;
		ws_packet_tran										m_dcs_ws_packet_tran;
		dev_cmd_packet_converter							m_dev_cmd_packet_converter;
		/// <summary>
		/// Two queues of different element types, packet and ws_result, so the two kinds of reply
		/// are held apart.
		/// </summary>
		Queue<packet>										m_web_resp_queue;
		Queue<ws_result>									m_ws_result_queue;

		timer_mng											m_timer_mng;
		/// <summary>
		/// Public, unlike m_timer_mng; oneshot_event_schedule.on_timed receives an event_scheduler,
		/// and the game coin countdown hands it on to add_coin and set_schedule to queue the next
		/// countdown.
		/// </summary>
		public schedule.event_scheduler						m_event_scheduler;

		// Chat channel and dungeon channel.
		WebSocket											_web_socket;
		WebSocket											_web_socket_dcs;
		st_cs_access_info									_current_st_cs_access_info;
		string												_dcs_url;
		// Never assigned: Unity creates a serialized list, so it starts empty here.
		public List<string>									_chat_msg_list = new List<string>();

		// Latest reply callback registered per pid (register_on_rep_callback_with_packet).
		Dictionary<string, on_req__callback>				_dic_on_req__callbak = new Dictionary<string, on_req__callback>();

		// Arguments kept between a request_* call and its send_and_wait_server_response__*__send_packet.
		int													_on_start_quest__quest_id;
		string												_on_start_quest__hidden_dungeon_id;
		/// <summary>
		/// uint, while _on_start_quest__quest_id above is int; a quest id carried from one to the
		/// other needs a sign and range check.
		/// </summary>
		uint												_on_pass_ticket_get_reward__quest_id;
		uint												_req_count;
		string												_on_buddy_summon__friend_aid;
		string												_on_buddy_summon_crusader__friend_aid;
		string												_on_avatar_enchant__p_avatar_aid;
		/// <summary>
		/// Each flag has a _temp twin; the pairs are separate fields and nothing here keeps them in
		/// step.
		/// </summary>
		bool												_call_from__request_point_shop_buy;
		bool												_call_from__request_point_shop_buy_temp;
		bool												_call_from__request_point_shop_pd_list;
		bool												_call_from__request_point_shop_pd_list_temp;
		// request_buddy_select sends the full select once, then the refresh.
		bool												_is_called;

		/// <summary>
		/// A System.Action, so unlike the on_req__callback slots it is invoked with no arguments;
		/// assigning it replaces an earlier one.
		/// </summary>
		System.Action										_callback__on_quest_end_for_hidden_dungeon;

		// Set true by the on_*_req handlers; mgr_gui polls them while it waits for the reply.
		bool												_get_response__on_avatar_enchant_res;
		bool												_get_response__on_avatar_evolution_rep;
		bool												_get_response__on_avatar_sock_enchant_rep;
		bool												_get_response__on_avatar_transcend;
		bool												_get_response__on_buddy_summon_crusader_req;
		bool												_get_response__on_buddy_summon_req;
		bool												_get_response__on_clear_cooltime_rep;
		bool												_get_response__on_consume_item_sell_rep;
		bool												_get_response__on_crusader_degrade;
		bool												_get_response__on_crusader_get_reward;
		bool												_get_response__on_crusader_info_select;
		bool												_get_response__on_crusader_matching;
		bool												_get_response__on_episode_quest_open_rep;
		bool												_get_response__on_gold_exchange_rep;
		bool												_get_response__on_hd_info_rep;
		bool												_get_response__on_hd_list_rep;
		bool												_get_response__on_hd_ranking_rep;
		bool												_get_response__on_hd_req_help_rep;
		bool												_get_response__on_invasion_battle_get_reward_req;
		bool												_get_response__on_invasion_info_select_rep;
		bool												_get_response__on_invasion_matching_req;
		bool												_get_response__on_invasion_mine_create_req;
		bool												_get_response__on_invasion_mine_get_reward_req;
		bool												_get_response__on_invasion_party_deploy_req;
		bool												_get_response__on_item_enchant;
		bool												_get_response__on_item_equip_rep;
		bool												_get_response__on_item_evolution;
		bool												_get_response__on_item_sell_rep;
		bool												_get_response__on_mode_party_deploy_rep;
		bool												_get_response__on_pass_ticket_get_reward_req;
		bool												_get_response__on_point_shop_buy_rep;
		bool												_get_response__on_point_shop_pd_list_rep;
		bool												_get_response__on_pvp2_get_reward_rep;
		bool												_get_response__on_pvp2_history_rep;
		bool												_get_response__on_pvp2_info_rep;
		bool												_get_response__on_pvp2_ranking2_rep;
		bool												_get_response__on_pvp2_ranking_rep;
		bool												_get_response__on_pvp2_search_rep;
		bool												_get_response__on_pvp2_start_rep;
		bool												_get_response__on_quest_start_req;
		bool												_get_response__on_reset_count_rep;
		bool												_get_response__on_shop_act_rep;
		bool												_get_response__on_skill_lv_up_rep;
		bool												_get_response__on_sp_charge_rep;
		bool												_get_response__on_tpvp_get_reward_rep;
		bool												_get_response__on_tpvp_history_rep;
		bool												_get_response__on_tpvp_info_rep;
		bool												_get_response__on_tpvp_ranking_rep;
		bool												_get_response__on_tpvp_search_rep;
		bool												_get_response__on_tpvp_start_rep;

		// Reply callbacks: the send_* methods set them, the on_*_rep handlers call and clear them.
		on_req__callback									_on_attr_bead__callback;
		on_req__callback									_on_avatar_enchant_res__callback;
		on_req__callback									_on_avatar_enchant_res__callback__ui;
		on_req__callback									_on_avatar_evolution_rep__callback;
		on_req__callback									_on_avatar_evolution_rep__callback_ui;
		on_req__callback									_on_avatar_levelup_rep__callback;
		on_req__callback									_on_avatar_lock_rep__callback;
		on_req__callback									_on_avatar_mix_rep__callback;
		on_req__callback									_on_avatar_sell_rep__callback;
		on_req__callback									_on_avatar_sock_enchant_rep__callback;
		on_req__callback									_on_avatar_sock_enchant_rep__callback__ui;
		on_req__callback									_on_avatar_transcend__callback;
		on_req__callback									_on_avatar_transcend__callback_ui;
		/// <summary>
		/// The select and the refresh, which _is_called switches between, have separate slots; both
		/// use a single underscore before callback, as _on_lobby_refresh_rep_callback does.
		/// </summary>
		on_req__callback									_on_buddy_select_callback;
		on_req__callback									_on_buddy_select_refresh_callback;
		on_req__callback									_on_buddy_summon_crusader_rep__callback;
		on_req__callback									_on_buddy_summon_crusader_rep__callback__ui;
		on_req__callback									_on_buddy_summon_rep__callback;
		on_req__callback									_on_buddy_summon_rep__callback__ui;
		on_req__callback									_on_clear_cooltime_rep__callback;
		on_req__callback									_on_clear_cooltime_rep__callback_ui;
		on_req__callback									_on_consume_game_coin_rep__callback;
		on_req__callback									_on_consume_item_sell_rep__callback;
		on_req__callback									_on_consume_item_sell_rep__callback_ui;
		on_req__callback									_on_crusader_degrade__callback;
		on_req__callback									_on_crusader_degrade__callback_ui;
		on_req__callback									_on_crusader_get_reward__callback;
		on_req__callback									_on_crusader_get_reward__callback_ui;
		on_req__callback									_on_crusader_info_select__callback;
		on_req__callback									_on_crusader_info_select__callback_ui;
		on_req__callback									_on_crusader_matching__callback;
		on_req__callback									_on_crusader_matching__callback_ui;
		on_req__callback									_on_delegate_avatar_change_rep__callback;
		on_req__callback									_on_episode_quest_open_rep__callback;
		on_req__callback									_on_episode_quest_open_rep__callback_ui;
		on_req__callback									_on_gold_exchange_rep__callback;
		on_req__callback									_on_gold_exchange_rep__callback_ui;
		/// <summary>
		/// The guild slots have no _ui partner and no _get_response__ flag, so among these fields
		/// each guild reply has only this one slot.
		/// </summary>
		on_req__callback									_on_guild_application_grant_rep__callback;
		on_req__callback									_on_guild_application_list_rep__callback;
		on_req__callback									_on_guild_application_reject_rep__callback;
		on_req__callback									_on_guild_application_rep__callback;
		on_req__callback									_on_guild_breakup_rep__callback;
		on_req__callback									_on_guild_change_grade_rep__callback;
		on_req__callback									_on_guild_change_name_rep__callback;
		on_req__callback									_on_guild_config_set_rep__callback;
		on_req__callback									_on_guild_create_rep__callback;
		on_req__callback									_on_guild_info_rep__callback;
		on_req__callback									_on_guild_joinable_list_rep__callback;
		on_req__callback									_on_guild_kickout_rep__callback;
		on_req__callback									_on_guild_leave_rep__callback;
		on_req__callback									_on_guild_mercenary_list_rep__callback;
		on_req__callback									_on_guild_mercenary_register_rep__callback;
		on_req__callback									_on_guild_mercenary_summon_rep__callback;
		on_req__callback									_on_guild_mercenary_unregister_rep__callback;
		on_req__callback									_on_guild_other_guild_list_rep__callback;
		on_req__callback									_on_guild_search_rep__callback;
		on_req__callback									_on_guild_top_player_reward_list_rep__callback;
		on_req__callback									_on_guild_top_player_reward_rep__callback;
		on_req__callback									_on_guild_transfer_master_rep__callback;
		on_req__callback									_on_guild_worship_rep__callback;
		/// <summary>
		/// The hd slots belong to the hidden dungeons of the second kind (st_hidden_dungeon2, whose
		/// "hid" every hd request sends back); the hidden_dungeon slots below are a separate set
		/// with their own names.
		/// </summary>
		on_req__callback									_on_hd_continue_rep__callback;
		on_req__callback									_on_hd_die_rep__callback;
		/// <summary>
		/// Only hd info, list, ranking and req_help have a _ui slot and a flag; continue, die, end
		/// and start have one callback each.
		/// </summary>
		on_req__callback									_on_hd_end_rep__callback;
		on_req__callback									_on_hd_info_rep__callback;
		on_req__callback									_on_hd_info_rep__callback_ui;
		on_req__callback									_on_hd_list_rep__callback;
		on_req__callback									_on_hd_list_rep__callback_ui;
		on_req__callback									_on_hd_ranking_rep__callback;
		on_req__callback									_on_hd_ranking_rep__callback_ui;
		on_req__callback									_on_hd_req_help_rep__callback;
		on_req__callback									_on_hd_req_help_rep__callback_ui;
		on_req__callback									_on_hd_start_rep__callback;
		on_req__callback									_on_hidden_dungeon_end_rep__callback;
		on_req__callback									_on_hidden_dungeon_enemies_info_rep__callback;
		on_req__callback									_on_hidden_dungeon_get_detail_rep__callback;
		on_req__callback									_on_hidden_dungeon_get_list_rep__callback;
		on_req__callback									_on_hidden_dungeon_get_reward_rep__callback;
		/// <summary>
		/// Every invasion kind has a plain slot, a _ui slot and a flag, and their names end in _req
		/// except info_select's, which ends in _rep.
		/// </summary>
		on_req__callback									_on_invasion_battle_get_reward_req__callback;
		on_req__callback									_on_invasion_battle_get_reward_req__callback_ui;
		on_req__callback									_on_invasion_info_select_rep__callback;
		on_req__callback									_on_invasion_info_select_rep__callback_ui;
		on_req__callback									_on_invasion_matching_req__callback;
		on_req__callback									_on_invasion_matching_req__callback_ui;
		on_req__callback									_on_invasion_mine_create_req__callback;
		on_req__callback									_on_invasion_mine_create_req__callback_ui;
		on_req__callback									_on_invasion_mine_get_reward_req__callback;
		on_req__callback									_on_invasion_mine_get_reward_req__callback_ui;
		on_req__callback									_on_invasion_party_deploy_req__callback;
		on_req__callback									_on_invasion_party_deploy_req__callback_ui;
		on_req__callback									_on_item_enchant__callback;
		on_req__callback									_on_item_enchant__callback_ui;
		on_req__callback									_on_item_equip_rep__callback;
		on_req__callback									_on_item_equip_rep__callback_ui;
		on_req__callback									_on_item_evolution__callback;
		on_req__callback									_on_item_evolution__callback_ui;
		on_req__callback									_on_item_mix_rep__callback;
		on_req__callback									_on_item_sell_rep__callback;
		on_req__callback									_on_item_sell_rep__callback_ui;
		/// <summary>
		/// Per util, the lobby refresh reply also resets the server clock through
		/// util.set_server_time, so util.server_now can jump when it arrives.
		/// </summary>
		on_req__callback									_on_lobby_refresh_rep_callback;
		on_req__callback									_on_mission_get_reward_rep__callback;
		on_req__callback									_on_mission_select_rep__callback;
		on_req__callback									_on_mode_party_deploy_rep__callback;
		on_req__callback									_on_mode_party_deploy_rep__callback_ui;
		on_req__callback									_on_party_avatar_deploy_rep__callback;
		on_req__callback									_on_party_avatar_move_rep__callback;
		on_req__callback									_on_party_avatar_recommend_deploy_rep__callback;
		on_req__callback									_on_party_avatar_removal_rep__callback;
		on_req__callback									_on_party_leader_select_rep__callback;
		on_req__callback									_on_party_name_change_rep__callback;
		on_req__callback									_on_party_team_change_rep__callback;
		on_req__callback									_on_pass_ticket_get_reward_rep__callback;
		on_req__callback									_on_pass_ticket_get_reward_rep__callback__ui;
		on_req__callback									_on_point_shop_buy_rep__callback;
		on_req__callback									_on_point_shop_buy_rep__callback_ui;
		on_req__callback									_on_point_shop_pd_list_rep__callback;
		on_req__callback									_on_point_shop_pd_list_rep__callback_ui;
		/// <summary>
		/// pvp2 end has a single slot, while every other pvp2 kind here has a plain slot, a _ui
		/// slot and a flag.
		/// </summary>
		on_req__callback									_on_pvp2_end_rep__callback;
		on_req__callback									_on_pvp2_get_reward_rep__callback;
		on_req__callback									_on_pvp2_get_reward_rep__callback_ui;
		on_req__callback									_on_pvp2_history_rep__callback;
		on_req__callback									_on_pvp2_history_rep__callback_ui;
		on_req__callback									_on_pvp2_info_rep__callback;
		on_req__callback									_on_pvp2_info_rep__callback_ui;
		on_req__callback									_on_pvp2_ranking2_rep__callback;
		on_req__callback									_on_pvp2_ranking2_rep__callback_ui;
		on_req__callback									_on_pvp2_ranking_rep__callback;
		on_req__callback									_on_pvp2_ranking_rep__callback_ui;
		on_req__callback									_on_pvp2_search_rep__callback;
		on_req__callback									_on_pvp2_search_rep__callback_ui;
		on_req__callback									_on_pvp2_start_rep__callback;
		on_req__callback									_on_pvp2_start_rep__callback_ui;
		on_req__callback									_on_pvp_matching_rep__callback;
		/// <summary>
		/// Its flag is _get_response__on_quest_start_req, ending in _req while this slot ends in
		/// _rep; _on_start_quest__quest_id and _on_start_quest__hidden_dungeon_id hold the
		/// request's arguments until it is sent.
		/// </summary>
		on_req__callback									_on_quest_start_rep__callback;
		on_req__callback									_on_quest_start_rep__callback__ui;
		on_req__callback									_on_reset_count_rep__callback;
		on_req__callback									_on_reset_count_rep__callback_ui;
		on_req__callback									_on_rvr_defence_team_deploy_rep__callback;
		on_req__callback									_on_rvr_matching_rep__callback;
		on_req__callback									_on_send_quest_end_rep__callback;
		on_req__callback									_on_shop_act_rep__callback;
		on_req__callback									_on_shop_act_rep__callback_ui;
		on_req__callback									_on_skill_lv_up_rep__callback;
		on_req__callback									_on_skill_lv_up_rep__callback__ui;
		on_req__callback									_on_sp_charge_rep__callback;
		on_req__callback									_on_sp_charge_rep__callback_ui;
		/// <summary>
		/// As with pvp2 end, tpvp end has one slot; every other tpvp kind below has a plain slot, a
		/// _ui slot and a flag.
		/// </summary>
		on_req__callback									_on_tpvp_end_rep__callback;
		on_req__callback									_on_tpvp_get_reward_rep__callback;
		on_req__callback									_on_tpvp_get_reward_rep__callback_ui;
		on_req__callback									_on_tpvp_history_rep__callback;
		on_req__callback									_on_tpvp_history_rep__callback_ui;
		on_req__callback									_on_tpvp_info_rep__callback;
		on_req__callback									_on_tpvp_info_rep__callback_ui;
		on_req__callback									_on_tpvp_ranking_rep__callback;
		on_req__callback									_on_tpvp_ranking_rep__callback_ui;
		on_req__callback									_on_tpvp_search_rep__callback;
		on_req__callback									_on_tpvp_search_rep__callback_ui;
		on_req__callback									_on_tpvp_start_rep__callback;
		on_req__callback									_on_tpvp_start_rep__callback_ui;
	}
}
