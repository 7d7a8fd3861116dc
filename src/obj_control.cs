/*
 * Manages the local player's avatar roster and the active team. It seeds user info for single play
 * and creates avatar containers and inventory items from user info, equipping weapons and slot
 * items. It also answers whether quests are open and fans per-slot calls out to each member of the
 * active team. Temporary teams (avatar set, crusader, friend, personal siege, siege list and team
 * pvp) replace _active_avatar_team while the previous team waits in _save_active_team. That field
 * holds only one team, so each build is meant to be undone by its matching return before another
 * starts. _lst_temp is a scratch list that many methods refill, and network acks are tracked per
 * command in _dic_ack.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using Lidgren.Network;
using CodeStage.AntiCheat.ObscuredTypes;
using FenteRio;


//----------------------------------------------------------------------------------------------------
public class obj_control : MonoBehaviour
{
	/// <summary>
	/// Bounds the per-member loops over the active team, so only slots 0 to 4 are visited.
	/// Position, grade and siege copy methods use obj_avatar_team.get_number_of_team_slots()
	/// instead.
	/// </summary>
	const int _max_slot_num = 5;
	/// <summary>
	/// The team that every active-team helper works on; when it is null, most of them return early.
	/// It is replaced by set_active_avatar_team and by each temporary-team builder.
	/// </summary>
	private obj_avatar_team _active_avatar_team;
	public obj_avatar_team _set_avatar_team;
	/// <summary>
	/// Holds the team that was active before a temporary team took over. The return methods restore
	/// it and set this back to null. A second build before a return overwrites the saved team.
	/// </summary>
	public obj_avatar_team _save_active_team;
	private const int _max_equipp_slot_number = 3;

	public obj_container _con_this;
	public e_ctl_type _type = e_ctl_type._e_invalid;
	public bool _b_self;
	public int _net_id;
	public storage_user _sto_user = new storage_user();

	public int _net_manager;
	/// <summary>
	/// Per-slot containers. set_slot writes into existing indexes and raises _cnt_member, and
	/// is_full_team compares the two.
	/// </summary>
	public List<obj_container> _lst_slot = new List<obj_container>();
	public int _cnt_member;
	public query_skill _query_skill;
	public query_skill _query_inc_atk_count;

	public rule_ack _ack = new rule_ack();
	/// <summary>
	/// One rule_ack per network command id, created on first use by prepare_ack or set_ack_value.
	/// </summary>
	public Dictionary<int, rule_ack> _dic_ack = new Dictionary<int, rule_ack>();
	public List<Transform> _lst_tf = new List<Transform>();
	/// <summary>
	/// Scratch list shared by the team builders, the return methods and the pvp counters. Its
	/// contents are only meaningful until the next of these methods refills or clears it.
	/// </summary>
	public List<obj_container> _lst_temp = new List<obj_container>();
	private List<FenteRio.st_avatar> _lst_team_st_avatar = new List<FenteRio.st_avatar>();

	public bool _b_lobby_hero_move_start;
	public int ihero_move_Direction;
	public float mv_time;
	public bool bMoveHero;
	public AnimationCurve ihero_move_cure;
	public bool bMainLobbyAniIdleStart;

	/// <summary>
	/// Indexed by team slot and allocated in Start, so the nouser accessors need Start to have run
	/// first.
	/// </summary>
	public obj_container[] _lst_avatar_container_not_user;
	public FenteRio.st_skill _st_use_skill;
	public util_dungeon.dungeon_local_map_slot_info _dungeon_local_map_slot_info;

	public uint _hero_avatar_id = 4142110;
	/// <summary>
	/// Keyed by the friend avatar's table info_id and capped by _max_team_friend_count.
	/// </summary>
	public Dictionary<int, obj_container> _dic_team_friend = new Dictionary<int, obj_container>();
	/// <summary>
	/// Keyed by the skill record's _index and capped by _max_equip_skill_count.
	/// </summary>
	public Dictionary<uint, FenteRio.st_skill> _dic_equip_skill = new Dictionary<uint, FenteRio.st_skill>();
	private int _max_team_friend_count = 1;
	private int _max_equip_skill_count = 5;

	public obj_avatar_team _team_crusader;
	public obj_avatar_team _act_friend;
	public obj_avatar_team _team_personal_siege;
	public int _idx_siege_team;
	public int _idx_team_pvp;

	public List<obj_avatar_team> _lst_siege = new List<obj_avatar_team>();
	public List<obj_avatar_team> _lst_team_pvp = new List<obj_avatar_team>();
	public List<qt_team_data> _lst_team_data = new List<qt_team_data>();

	//----------------------------------------------------------------------------------------------------
	void Start()
	{
		// Sized to Constant.Logic._max_number_of_team_members, the same bound that
		// register_avatar_nouser and clear_avatar_nouser use.
		_lst_avatar_container_not_user = new obj_container[Constant.Logic._max_number_of_team_members];
	}

	void Update()
	{
	}

	//----------------------------------------------------------------------------------------------------
	public bool add_team_friend(obj_container p_obj)
	{
		// Adding fails when the dictionary is full (one friend under the current cap) or when the
		// same info_id is already present. On success, storage records the friend as EQUIP so that
		// set_equip_info can restore it later.
		if (_dic_team_friend.Count >= _max_team_friend_count)
			return false;

		if (_dic_team_friend.ContainsKey(p_obj.get_info_avatar().info_id))
			return false;

		_dic_team_friend.Add(p_obj.get_info_avatar().info_id, p_obj);
		mgr_storage.singleton.set_friend_state(p_obj.get_info_avatar().info_id, e_equip_state.EQUIP);
		return true;
	}

	public void remove_team_friend(obj_container p_obj)
	{
		// Returns early only when the dictionary is empty. Otherwise storage is set to RELEASE
		// even if this id was not a key, since Dictionary.Remove just returns false for a missing
		// key.
		if (_dic_team_friend.Count == 0)
			return;

		_dic_team_friend.Remove(p_obj.get_info_avatar().info_id);
		mgr_storage.singleton.set_friend_state(p_obj.get_info_avatar().info_id, e_equip_state.RELEASE);
	}

	public bool add_equip_skill(FenteRio.st_skill p_obj)
	{
		// Same pattern as add_team_friend, allowing up to five skills keyed by (uint)_index.
		// Storage receives the same index cast to int.
		if (_dic_equip_skill.Count >= _max_equip_skill_count)
			return false;

		if (_dic_equip_skill.ContainsKey((uint)p_obj._index))
			return false;

		_dic_equip_skill.Add((uint)p_obj._index, p_obj);
		mgr_storage.singleton.set_skill_state((int)p_obj._index, e_equip_state.EQUIP);
		return true;
	}

	public void remove_equip_skill(FenteRio.st_skill p_obj)
	{
		if (_dic_equip_skill.Count == 0)
			return;

		_dic_equip_skill.Remove((uint)p_obj._index);
		mgr_storage.singleton.set_skill_state((int)p_obj._index, e_equip_state.RELEASE);
	}

	//----------------------------------------------------------------------------------------------------
	public obj_container get_avatar_nouser_from_team_slot(int p_slot_index)
	{
		// No bounds check: an index outside the array throws IndexOutOfRangeException, whereas
		// register_avatar_nouser logs and returns.
		return _lst_avatar_container_not_user[p_slot_index];
	}

	public void register_avatar_nouser(obj_container p_obj_container, int p_slot_index)
	{
		// Valid slots run from 0 to _max_number_of_team_members - 1. An out-of-range write is
		// reported and dropped.
		if (0 > p_slot_index || p_slot_index >= Constant.Logic._max_number_of_team_members)
		{
			log_reporter.ReportError("out of range");
			return;
		}

		_lst_avatar_container_not_user[p_slot_index] = p_obj_container;
	}

	public void clear_avatar_nouser()
	{
		for (int i = 0; i < Constant.Logic._max_number_of_team_members; i++)
		{
			_lst_avatar_container_not_user[i] = null;
		}
	}

	//----------------------------------------------------------------------------------------------------
	public void destroy_container()
	{
		// Destroys the game object of each non-null slot container. Null entries are skipped.
		for(int i = 0 ; i < _lst_slot.Count ; ++i)
		{
			obj_container container = _lst_slot[i];
			if(null == container)       continue;
			
			DestroyObject(container.gameObject);
		}
	}

	public obj_container _delegate_avater;
	//====================================================================================================
	// 유저
	//
	public void set_container(obj_container p_con)
	{
	}

	/// <summary>
	/// Reads the count straight from user info. get_inven_item throws for any index at or beyond
	/// this count.
	/// </summary>
	public static int get_number_of_inven_item()
	{
		return FenteRio.web.singleton._user_info._st_item_list.Count;
	}

	public static st_item get_inven_item(int p_index)
	{
		st_item st_item = FenteRio.web.singleton._user_info._st_item_list[p_index];
		return st_item;
	}

	/// <summary>
	/// Seeds user info for offline play in a fixed order. The player record comes first, then empty
	/// item, avatar, buddy and message-history containers, then the hero avatar under db id "hero"
	/// and a party for it. After that come one avatar per friend table index and one skill record
	/// per skill table entry. The avatar list must be replaced before create_st_avatar runs,
	/// because that method appends to it.
	/// </summary>
	public void create_userinfo_data_for_MH()
	{
		// 스테이터스 초기화
		initailize_st_player_for_single();

		// 인벤토리 초기화
		FenteRio.web.singleton._user_info._st_item_list = new List<FenteRio.st_item>();
		// avatar 초기화
		FenteRio.web.singleton._user_info._st_avatar_list = new List<FenteRio.st_avatar>();
		// buddy_info 초기화
		FenteRio.web.singleton._user_info._st_buddy_infos = new FenteRio.st_buddy_infos();
		// kakao_msg_history 초기화
		FenteRio.web.singleton._user_info._kakao_msg_history_info = new FenteRio.st_kakao_msg_history_infos();
        // avatar를 생성한다.
        create_st_avatar("hero", mgr_obj.singleton._hero_index);
		// The hero is the current party, led by its first slot, as the player data would hold it.
		st_party party = new st_party();
		// The party takes the currently selected team number, the single member "hero" and leader
		// index 0. It is appended to user_info._st_party_list, not to the player's own party list.
		party._team = FenteRio.web.singleton._user_info._current_party_team;
		party._array = new List<string> { "hero" };
		party._leader_idx = 0;
		FenteRio.web.singleton._user_info._st_party_list.Add(party);

        string p_db_id = "friend_";
		int index = 1;

		foreach(int temp_index in mgr_obj.singleton._list_friend_index)
		{
			// Friends get sequential ids starting at 1, formatted with at least two digits. The
			// first is "friend_01" and the tenth "friend_10"; a hundredth would be "friend_100".
			string p_friend_index = string.Format("{0}{1}", p_db_id, index.ToString("D2"));
            create_st_avatar(p_friend_index, temp_index);
            index++;
        }

        // Every skill in the table gets a record, so create_skill also gets the chance to pick the
        // normal-type skill for _normal_skill.
        foreach (info_skill temp_skill_info in table_skill.singleton._dic_skill.Values)
        {
            create_skill(temp_skill_info.info_id);
        }
    }

    /// <summary>
    /// Re-adds each friend whose stored state is EQUIP, matching inventory containers by table id.
    /// Because add_team_friend allows only one friend, only the first match is added and later ones
    /// return false.
    /// </summary>
    public void set_equip_info()
    {
        foreach (int index in mgr_obj.singleton._list_friend_index)
        {
            e_equip_state state = mgr_storage.singleton.get_friend_state(index);
            if(state == e_equip_state.EQUIP)
            {
                obj_container container = get_avatar_container_from_inven(index);
                if (container != null)
                    add_team_friend(container);
            }                
        }
    }

    private void initailize_st_player_for_single()
	{
		// Builds a fresh player record and attaches it to user info. The aid is written both to
		// user info and to the player record, and cash and gold come from local storage cast to
		// ulong.
		st_player st_player = new st_player();
		FenteRio.web.singleton._user_info._st_player = st_player;

		FenteRio.web.singleton._user_info._aid = "testaid";

		// 유저의 db_id
		st_player._aid = (ObscuredString)"testaid";
		// 유저가 가지고 있는 cash
		FenteRio.web.singleton._user_info._cash = (ulong)mgr_storage.singleton.get_cash();
		// 유저가 가지고 있는 gold
		FenteRio.web.singleton._user_info._coin = (ulong)mgr_storage.singleton.get_gold();
		// 스왑된 슬롯 번호
		ObscuredUInt slot_value = 99;
        st_player._avartar_slot = slot_value;


		// A new, empty party list for the player. The hero party built later in
		// create_userinfo_data_for_MH goes to user_info._st_party_list instead.
		st_player._st_party_list = new List<FenteRio.st_party>();
	}

    public void create_skill(int p_id)
    {
        // Ids of zero or below create no record.
        if (p_id <= 0)
            return;

        FenteRio.st_skill st_skill = new FenteRio.st_skill();
        st_skill._index = (uint)p_id;
        // Level and equip state come from local storage for the same id. update_st_skill then
        // stores the record in user info.
        st_skill._level = (uint)mgr_storage.singleton.get_skill_level(p_id);
        st_skill._cur_state = mgr_storage.singleton.get_skill_state(p_id);
        FenteRio.web.singleton._user_info.update_st_skill(st_skill);

        info_skill temp_info = table_skill.singleton.find_data(p_id);
        // The table enum and the weapon enum are compared as ints. When several skills have the
        // NORMAL arrow weapon type, the last one created wins, because each overwrites
        // _normal_skill.
        if(temp_info != null && (int)temp_info.info_arrow_weapon_type == (int)ZENVOVIA.e_arrow_weapon.NORMAL)
        {
            mgr_ingame.singleton._normal_skill = st_skill;
        }
    }

	/// <summary>
	/// Creates the inventory object first, then one container per st_avatar; weapon items from
	/// st_equips are added as each container is made. Next come the remaining user-info items and
	/// the equip pass over inventory characters. After that the active team and delegate avatar are
	/// set, and last the notice point data.
	/// </summary>
	public void create_avatars_and_inven_from_user_info()
	{
        if (mgr_network.singleton._b_single)
        {
        }

        create_inven();

        create_inven_player_avatars_from_user_info();

        // 인벤토리 아이템은 create_avatar_container_with_db_id에서처럼 미리 생성하지 않고 아래 함수에서 생성하도록 조정.
        create_inven_item_data_from_user_info();

        update_data();

        // 미출석 보상 체크 위해..
        mgr_notice_point.singleton.initialize_data_from_user_info();
    }

    public void create_inven ()
    {
        // Creates the player's inventory keyed by the user aid. get_player_inven later finds it by
        // that same aid.
        data_item_inven data_item_inven = mgr_inven.singleton.create_inven(get_user_aid());
    }

	public void create_inven_item_data_from_user_info()
	{
		// Each st_item in user info becomes an inventory item for the user aid. The count is read
		// once, before the loop.
		int n_number_of_items = FenteRio.web.singleton._user_info._st_item_list.Count;
		for (int i = 0; i < n_number_of_items; i++)
		{
			FenteRio.st_item st_item = FenteRio.web.singleton._user_info._st_item_list[i];
            mgr_inven.singleton.create_and_add_item_from_st_item(get_user_aid(), st_item);
		}
		// 장비 아이템에 대한 세팅이 필요하다.......
		// 어떤 캐릭터가 어떤 무기를 장착하고 있는 지에 대한 정보 입력
		// 어떤 캐릭터가 어떤 보조 아이템을 장착하고 있는지에 대한 정보 입력
		obj_control self_con = mgr_obj.singleton.get_self_control();
        // If the inventory lookup fails, the items added above stay in place and no equipping
        // happens. The error message names self_con's stored user id.
        data_item_inven inven = mgr_inven.singleton.get_player_inven(get_user_aid());
        if (inven == null)
        {
            log_reporter.ReportError(string.Format("create_inven_item_data_from_user_info - Player's inven is null. user_id = {0}", self_con._sto_user._id));
            return;
        }

        char_item weapon = null;
        List<char_item> list_slot = new List<char_item>();
        // For each inventory character, the weapon is marked equipped and handed to the container,
        // and each non-null slot item is marked equipped. Buffs are then rebuilt so equipment
        // effects apply. weapon and list_slot are reused from one character to the next.
        foreach (obj_container container in inven._dic_char.Values)
        {
            container.get_equip_weapon_and_slot_item(out weapon, list_slot);

            if (weapon != null)
            {
                weapon.set_equipped(true);
                container.change_weapon(weapon);
            }

            for (int n = 0; n < list_slot.Count; n++)
            {
                char_item item_slot = list_slot[n];
                if (item_slot == null)
                    continue;
                item_slot.set_equipped(true);
            }
            container.rebuild_buff();
        }
    }

	public static string get_user_aid()
	{
		return FenteRio.web.singleton._user_info._aid;
	}

    /// <summary>
    /// In single play no quest counts as open. Otherwise the answer depends on the scene's large
    /// category. Unknown categories and failed lookups report an error and answer false.
    /// </summary>
    public static bool is_quest_opened(scene_info p_scene_info, info_quest p_quest_info)
    {
        if(mgr_network.singleton._b_single)
        {
            return false;
        }
        
        FenteRio.quest_info quest_info = FenteRio.web.singleton._user_info.get_quest_info();
        if(quest_info == null)
        {
            log_reporter.ReportError("quest info is null.");
            return false;
        }

        bool res = false;
        switch (p_scene_info.info_large_category)
        {
            case ZENVOVIA.e_quest_type.REPEAT_QUEST:
                // A repeat quest is open as soon as one of three checks passes, in this order. The
                // checks are: no prerequisite (0), the prerequisite id in the completed list, or
                // this quest's own id in the open list. Example: with prerequisite 12 completed,
                // the result is true and the open list is never checked.
                if( p_quest_info.info_request_quest == 0 )
                {
                    res = true;
                }

                if (false == res)
                {
                    res = quest_info._completed_idx_list.Contains((uint)p_quest_info.info_request_quest);
                }

                if (res == false)
                {
                    res = quest_info._open_idx_list.Contains((uint)p_quest_info.info_id);
                }
                break;
            case ZENVOVIA.e_quest_type.EPISODE_QUEST:
                // An episode quest is open only when a container exists for every nonzero avatar
                // id in the scene's monster group set. The check covers slots 0 to
                // _max_number_of_dungeon_monster_slot - 1, and zero ids count as empty slots. The
                // first missing container sets false and stops the loop.
                int avatar_set_id = p_scene_info.info_mon_group_id;
                info_avatar_set avatar_set = table_avatar.singleton.find_avatar_set(avatar_set_id);
                if(avatar_set == null)
                {
                    log_reporter.ReportError(string.Format("There is no avatar set in table. avatar set id = {0}", avatar_set_id));
                    return false;
                }

                res = true;
                obj_control self_con = mgr_obj.singleton.get_self_control();

                for (int i = 0; i < Constant.Logic._max_number_of_dungeon_monster_slot; ++i)
                {
                    int avatar_id = avatar_set.get_avatar_id_by_index(i);
                    if( avatar_id == 0 )
                    {
                        continue;
                    }

                    obj_container container = self_con.find_obj_container_with_table_id(avatar_id);
                    if(null == container)       
                    {
                        res = false;
                        break;
                    }                        
                }
                break;
            default:
                log_reporter.ReportError(string.Format("is_quest_opened() : unexpected quest type."));
                break;
        }
        
        return res;
    }

    public static bool get_open_quest_id(out int p_open_quest_id)
    {
        // The out value stays 0 on every false return. The first entry of the open list is taken,
        // and an id of 0 counts as no open quest.
        p_open_quest_id = 0;
        FenteRio.quest_info quest_info = FenteRio.web.singleton._user_info.get_quest_info();
        if (quest_info == null)
        {
            log_reporter.ReportError("quest info is null.");
            return false;
        }

        if (quest_info._open_idx_list == null)
        {
            log_reporter.ReportError("quest open index list is null.");
            return false;
        }

        if (quest_info._open_idx_list.Count == 0)
        {
            return false;
        }

        p_open_quest_id = (int)quest_info._open_idx_list[0];
        if (p_open_quest_id == 0)
        {
            return false;
        }
        return true;
    }


    public static List<st_party> get_st_party_list()
    {
        // Returns the player record's own list, the one initailize_st_player_for_single creates,
        // not user_info._st_party_list.
        return FenteRio.web.singleton._user_info._st_player._st_party_list;
    }



    //----------------------------------------------------------------------------------------------------
    // object container 뒤지기
    public obj_container find_obj_container_with_db_id(string p_avatar_db_id)
    {
        // Both lookups delegate to mgr_obj, which holds the containers.
        return mgr_obj.singleton.find_obj_container_with_db_id(p_avatar_db_id);
    }
    public obj_container find_obj_container_with_table_id(int p_table_id)
    {
        return mgr_obj.singleton.find_obj_container_with_table_id(p_table_id);
    }

    //----------------------------------------------------------------------------------------------------
    // container 생성
    public static obj_container create_avatar_container_with_st_content_create(FenteRio.st_content_create p_st_content_create)                         
    {
        obj_container _new_avatar_con = null;
        e_create_type e_create_type = e_create_type.with_st_content_create;

        // The content create's code serves as the avatar table index and its id as the db id. The
        // inner method finds the st_avatar by that db id, so it must already be in user info.
        _new_avatar_con = obj_control.create_avatar_container__inner(e_create_type, 
                                                                         FenteRio.web.singleton._user_info,
                                                                         (int)p_st_content_create._code,
                                                                         p_st_content_create._id,
                                                                         null,
                                                                         p_st_content_create);

        if (null == _new_avatar_con)
        {
            return null;
        }

        FenteRio.st_avatar st_avatar = _new_avatar_con.get_st_avatar_in_user_info();
        if( st_avatar != null)
        {
            // A default weapon is built on the st_avatar. The weapon item is then added to the
            // user's inventory, looked up by its id, marked equipped and given to the container
            // before buffs are rebuilt.
            st_avatar.build_default_weapon();
        }

		// 무기를 create 한다
		FenteRio.st_item st_item_weapon = st_avatar._st_equips._weapon_st_item;
		if (st_item_weapon != null)
		{
			string user_aid = FenteRio.web.singleton._user_info._aid;
            mgr_inven.singleton.create_and_add_item_from_st_item(user_aid, st_item_weapon);
            char_item item_weapon = mgr_inven.singleton.find_item(user_aid, st_item_weapon._id);
			item_weapon.set_equipped(true);
			_new_avatar_con.change_weapon(item_weapon);
        }

        _new_avatar_con.rebuild_buff();

        return _new_avatar_con;
    }

    public void create_avatar_container_with_st_content_create_list(List<FenteRio.st_content_create> p_st_content_create_list)
    {
        // An empty list returns at once. The created containers are not collected or returned.
        if( p_st_content_create_list.Count <= 0)
        {
            return;
        }
        foreach( var st_content_create in p_st_content_create_list)
        {
            create_avatar_container_with_st_content_create(st_content_create);    
        }
    }

	//----------------------------------------------------------------------------------------------------
	//캐릭이 죽서 떠날때 스토리지에서 지워줘야합니다.
	public void delete_avatar_container(obj_container p_obj_container)
	{
		// Deletes with no guards. The db-id variants below first check that the container exists
		// and, where their names say so, team membership or material eligibility.
		delete_avatar_container_inner(p_obj_container);
	}

	public void delete_avatar_container_with_db_id(string p_avatar_db_id)
	{
        obj_container container = find_obj_container_with_db_id(p_avatar_db_id);
        if( null == container)
        {
            log_reporter.ReportError(string.Format("There is no avatar container with db id {0}", p_avatar_db_id));
            return;
        }
        delete_avatar_container_inner(container);
    }

    public void delete_avatar_container_not_belong_to_any_team_with_db_id(string p_avatar_db_id)
    {
        obj_container container = find_obj_container_with_db_id(p_avatar_db_id);
        if (null == container)
        {
            log_reporter.ReportError(string.Format("There is no avatar container with db id {0}", p_avatar_db_id));
            return;
        }

        // Members of any team are refused, so the team unregister step in
        // delete_avatar_container_inner never runs on this path.
        if( container.is_belong_to_any_team() == true )             // team에 소속되어 있으면 지우지 못한다. for 안전!
        {
            log_reporter.ReportError(string.Format("(delete avatar container not belong to any team) failed. This container is belong to some team."));
            return;
        }

        delete_avatar_container_inner(container);
    }

    //----------------------------------------------------------------------------------------------------
    public void delete_avatar_container__used_for_material__with_db_id(string p_avatar_db_id)
    {
        obj_container container = find_obj_container_with_db_id(p_avatar_db_id);
        if (null == container)
        {
            log_reporter.ReportError(string.Format("There is no avatar container with db id {0}", p_avatar_db_id));
            return;
        }

        // Refused when the container reports that it cannot be selected as material.
        if (container.can_be_selected_for_material() == false )             // 재료로 사용할 수 있는 캐릭터인지를 체크한다. for 안전!
        {
            log_reporter.ReportError(string.Format("(delete avatar container used for material) failed. This container can be used for material."));
            return;
        }

        delete_avatar_container_inner(container);
    }

    public void set_delegate_avatar(obj_container p_obj_container)
    {
        if( null == p_obj_container )
        {
            log_reporter.ReportError("set delegate avatar failed. new delegate avatar container is null.");
            return;
        }

        // Writes the db id into _st_delegate_avatar._ava_id and saves. update__delegate_avatar
        // reads _delegate_avatar_id, a different field.
        _delegate_avater = p_obj_container;
        FenteRio.web.singleton._user_info._st_player._st_delegate_avatar._ava_id = _delegate_avater.get_avatar_db_id();

        mgr_blackboard.singleton.save_main_avatar();
    }

    /// <summary>
    /// Returns the first inventory character whose table info_id equals p_index, or null.
    /// set_equip_info resolves friend indexes this way.
    /// </summary>
    public obj_container get_avatar_container_from_inven(int p_index)
    {
        data_item_inven inven = mgr_inven.singleton.get_player_inven(FenteRio.web.singleton._user_info._aid);
        if (inven == null)
        {
            log_reporter.ReportError(string.Format("get_avatar_container_list_from_inven_with_battle_type failed. - Player's inven is null. user_id = {0}", FenteRio.web.singleton._user_info._aid));
            return null;
        }

        int i, k;
        i = 0;
        List<FenteRio.st_avatar> st_avatar_list = FenteRio.web.singleton._user_info._st_avatar_list;
        List<obj_container> list_container = new List<obj_container>();

        foreach (obj_container container in inven._dic_char.Values)
        {
            if (container.get_info_avatar().info_id == p_index)
            {
                return container;
            }         
        }

        return null;
    }

    public List<obj_container> get_avatar_container_list_from_inven()
    {
        // NONE works as the wildcard, so every inventory character is returned.
        return get_avatar_container_list_from_inven_with_battle_type(ZENVOVIA.e_battle_type.NONE);
    }
    //----------------------------------------------------------------------------------------------------
    public List<obj_container> get_avatar_container_list_from_inven_with_battle_type(ZENVOVIA.e_battle_type p_battle_type)
    {
        data_item_inven inven = mgr_inven.singleton.get_player_inven(FenteRio.web.singleton._user_info._aid);
        if( inven == null)
        {
            log_reporter.ReportError(string.Format("get_avatar_container_list_from_inven_with_battle_type failed. - Player's inven is null. user_id = {0}", FenteRio.web.singleton._user_info._aid));
            // A missing inventory gives null, while an inventory with no matches gives an empty
            // list. Callers that iterate the result must tell the two apart.
            return null;
        }

        int i, k;
        i = 0;
        List<FenteRio.st_avatar> st_avatar_list = FenteRio.web.singleton._user_info._st_avatar_list;
        List<obj_container> list_container = new List<obj_container>();

        foreach (obj_container container in inven._dic_char.Values)
        {
            bool include_flag = false;
            if(ZENVOVIA.e_battle_type.NONE == p_battle_type)
            {
                include_flag = true;
            }
            else
            {
                // A null info_avatar excludes the character under any specific battle type.
                info_avatar temp_info = container.get_info_avatar();
                if(temp_info != null && temp_info.info_battle_type == p_battle_type)
                {
                    include_flag = true;
                }
            }
            if (include_flag == false)
            {
                continue;
            }
            list_container.Add(container);
        }

        return list_container;
    }

    //----------------------------------------------------------------------------------------------------
    private void delete_avatar_container_inner(obj_container p_obj_container)
    {
        // Team membership is removed first, so no team keeps a reference to the container.
        // Equipment is read while the container still holds it. The weapon and slot items then
        // leave the inventory, followed by the st_avatar from user info, and last the container
        // from mgr_obj by cid.
        if( p_obj_container.is_belong_to_any_team() )
        {
            mgr_avatar_team.singleton.unregister_avater_container_from_all_team(p_obj_container);
        }

        char_item item_weapon = null;
        List<char_item> list_weapon_slot_item = new List<char_item>();
        p_obj_container.get_equip_weapon_and_slot_item(out item_weapon, list_weapon_slot_item);

        string user_aid = get_user_aid();

        if ( item_weapon != null )
        {            
            string item_db_id = item_weapon.get_db_id();
            mgr_inven.singleton.remove_item_by_selling(user_aid, item_db_id);
        }

        foreach (char_item item in list_weapon_slot_item)
        {
            string item_db_id = item.get_db_id();
            mgr_inven.singleton.remove_item_by_selling(user_aid, item_db_id);
        }

        // user_info에서 제거
        FenteRio.web.singleton._user_info.remove_avatar(p_obj_container.get_avatar_db_id());

		// obj manager에서 제거한다
		mgr_obj.singleton.remove_container_obj_with_inven_by_cid(p_obj_container.get_cid(), true);
    }

    //----------------------------------------------------------------------------------------------------
    public void create_inven_player_avatars_from_user_info()
	{		
		// k caches the list length, so avatars added during the loop are not visited.
		for (int i = 0, k = FenteRio.web.singleton._user_info._st_avatar_list.Count; i < k; ++i)
		{
			FenteRio.st_avatar st_avatar = FenteRio.web.singleton._user_info._st_avatar_list[i];

			obj_container _new_avatar_con = obj_control.create_avatar_container__inner(e_create_type.with_st_avatar, 
																					   FenteRio.web.singleton._user_info,
																					   (int)st_avatar._index,
																					   (string)st_avatar._id,
																					   st_avatar,
                                                                                       null);

			// 캐릭터가 주인공인지 아닌지 확인.
			if (mgr_obj.singleton._hero_index == (int)st_avatar._index)
			{
				// The container whose table index matches the hero index becomes the in-game hero.
				// A null result from creation is stored as it is.
				mgr_ingame.singleton._con_hero = _new_avatar_con;
			}
		}
    }

    public void update_data()
    {
        // The active team is updated before the delegate avatar is resolved.
        mgr_avatar_team.singleton.update__active_team();

        update__delegate_avatar();
    }

    private void update__pvp_team()
    {
        // Maps the defense party from user info onto existing containers. Any failure is reported
        // and leaves the defense team unchanged.
        st_party st_party = util_st_party.get_pvp_defense_pary_from_user_info(FenteRio.web.singleton._user_info);
        if (null == st_party)
        {
            return;
        }
        List<obj_container> list_avatar_container = new List<obj_container>();
        bool result = util_avatar.get_exist_avatar_list_from_st_party(st_party, ref list_avatar_container);
        if (false == result)
        {
            log_reporter.ReportError("failed to get avatar list from pvp st_party.");
            return;
        }

        mgr_avatar_team.singleton.update_pvp_defense_team(list_avatar_container);
    }

    private void update__tpvp_team()
    {
        List<st_party> party_list = FenteRio.web.singleton._user_info._st_party_tpvp_list;

        // A null or empty list leaves the team pvp defense team unchanged.
        if (null == party_list || party_list.Count <= 0)
        {
            return;
        }

        mgr_avatar_team.singleton.update_team_pvp_defense_team(party_list);
    }

    private void update__crusader_team()
    {
        // Goes slot by slot, reading the saved db id from PlayerPrefs under the prefix followed by
        // the slot number (prefix plus "0" for slot 0). It skips the "0" marker and appends every
        // inventory container with that db id. The result is in slot order with the gaps closed,
        // so slot positions are not kept.
        List<obj_container> list_avatar_container = new List<obj_container>();
        // get_avatar_container_list_from_inven returns null when there is no inventory, and the
        // foreach below needs a list.
        List<obj_container> list_conatiner = get_avatar_container_list_from_inven();
        string prefkey_prefix = Constant.Logic._prefkey__crusader_offense_team_prefix;
        string db_id;

        for (int slot_index = 0; slot_index < Constant.Logic._max_number_of_team_members; ++slot_index)
        {
            string prefkey = string.Format("{0}{1}", prefkey_prefix, slot_index);
            db_id = PlayerPrefs.GetString(prefkey);

            if (db_id == "0")
            {
                continue;
            }

            foreach (obj_container container in list_conatiner)
            {
                if (container.get_avatar_db_id() == db_id)
                {
                    list_avatar_container.Add(container);
                }
            }
        }

        mgr_avatar_team.singleton.update_crusader_offense_team(list_avatar_container);
    }

    public void update__personal_siege_defense_team()
    {
        st_invasion st_invasion = FenteRio.web.singleton._user_info._st_invasion;
        if (null == st_invasion)
        {
            return;
        }

        List<st_invasion.st_mine> list_st_mine = st_invasion._st_mine_list;
        if (null == list_st_mine || list_st_mine.Count <= 0)
        {
            return;
        }

        // Null mine entries are skipped, but i still counts them, so each mine keeps its list
        // position as its team index.
        for (int i = 0; i < list_st_mine.Count; ++i)
        {
            st_invasion.st_mine st_mine = list_st_mine[i];

            if (null == st_mine)
            {
                continue;
            }

            mgr_avatar_team.singleton.update__personal_siege_defense_team__st_mine(st_mine, i);
        }
    }

    private void update__delegate_avatar()
    {
        // player info에서 delegate 아바타의 db_id를 받아온다
        string db_id = FenteRio.web.singleton._user_info._st_player._delegate_avatar_id;

        // 아바타 컨테이너 리스트를 뒤져서 이 아바타컨테이너를 _delegate_avatar에 세팅한다.
        obj_container obj_container = find_obj_container_with_db_id(db_id);

        if ( null != obj_container )
        {
            set_delegate_avatar(obj_container);
        }
    }

    // PVP Mode only
    private void update__party_leader()
    {
        List<st_party> party_list = FenteRio.web.singleton._user_info._st_party_list;
        foreach (st_party temp_party in party_list)
        {
            if (null == temp_party)
            {
                continue;
            }

            // 파티 정보를 받아온다.
            int team_index = (int)temp_party._team - 1;

            // FenteRio_st_party의 리더는 team_index를 1부터 넣는다. 하지만 team_index는 0부터 시작하기 때문에 -1 바꿔줘야함.
            if (temp_party._leader_idx == -1)
            {
                continue;
            }

            // team_index is _team - 1, matching the + 1 in set_active_avatar_team, so _team 2 maps
            // to team 1. Missing teams are reported and skipped, and the leader index is taken as
            // a team slot index.
            obj_avatar_team temp_team = mgr_avatar_team.singleton.get_avatar_team(team_index);
            if (null == temp_team)
            {
                log_reporter.ReportError(string.Format("failed to get avatar team. party index = {0}", team_index));
                continue;
            }

            // 가져온 파티 정보에서 리더를 찾아서 team에 지정한다.
            temp_team.set_team_leader_by_team_slot_index(temp_party._leader_idx);
        }
    }

    private FenteRio.st_avatar create_st_avatar(string p_db_id, int p_avatar_table_index)
    {
        // Builds an avatar content request from the db id and table index. The avatar table turns
        // it into an st_avatar, which is added to user info only on success.
        FenteRio.st_content_create st_content_create = new FenteRio.st_content_create();
        st_content_create._e_content_type = FenteRio.e_content_type.e_avatar;
        st_content_create._id = p_db_id;
        st_content_create._code = (uint)p_avatar_table_index;
        FenteRio.st_avatar st_avatar = table_avatar.singleton.create_avatar(st_content_create);
        if (st_avatar == null)
        {
            log_reporter.ReportError(string.Format("fail to create st avatar. table index = {0}.", p_avatar_table_index));
            return null;
        }

        FenteRio.web.singleton._user_info._st_avatar_list.Add(st_avatar);
        return st_avatar;
    }

    /// <summary>
    /// Names the path into create_avatar_container__inner. In every case the inner method finds the
    /// st_avatar by db id.
    /// </summary>
    private enum e_create_type
    {
        with_db_id,
        with_st_content_create,
        with_st_avatar,
    }

    //----------------------------------------------------------------------------------------------------
    //st_avatar에 일단 "장비 아이템"은 꽂아졌어야 한다.
    private static obj_container create_avatar_container__inner(e_create_type p_create_type, 
                                                                 FenteRio.user_info p_user_info, 
                                                                 int p_avatar_table_index,
                                                                 string p_db_id,
                                                                 FenteRio.st_avatar p_st_avatar,
                                                                 FenteRio.st_content_create p_st_content_create)
    {
        //create character를 호출본다.
        storage_char storage_char = new storage_char();
        storage_char._id = 0;   //0으로 해서 넘어가면 맨 뒤로 들어간다.
        storage_char.set_info(p_avatar_table_index);

        // The container is created before the st_avatar lookup is checked. Both null cases return
        // null.
        obj_container _new_avatar_con = mgr_obj.singleton.create_char(p_user_info._aid, storage_char, mgr_obj.singleton._root_game, true);
        FenteRio.st_avatar temp_st_avatar = p_user_info.get_st_avatar(p_db_id);
        if (null == temp_st_avatar)
        {
            log_reporter.ReportError("_new_st_avatar is null !");
            return null;
        }

		if (null == _new_avatar_con)
		{
			return null;
		}


		//server_data
		util_server_data_avatar server_data = new util_server_data_avatar();
		// The server data wraps the whole user info and is attached alongside the st_avatar.
		server_data.set_data__user_info(p_user_info);

        _new_avatar_con.set_st_avatar_in_user_info(temp_st_avatar);
        _new_avatar_con.set_avatar_server_data(server_data);

        {
            // Weapon setup runs only when the st_avatar has an equipped weapon item and the
            // avatar's table entry names a valid weapon type. The new storage item takes a fresh
            // local id from the inventory's id generator, plus the weapon's db id and table index.
            // If the item cannot be created, the whole call returns null.
            if (temp_st_avatar._st_equips != null && temp_st_avatar._st_equips._weapon_st_item != null)
            {
                info_avatar _avatar_info = _new_avatar_con.get_info_avatar();

                bool is_valid = _avatar_info != null && (e_weapon_type)_avatar_info.info_weapon_type != e_weapon_type._e_invalid;
                if (is_valid)
                {
                    storage_item storage_item = new storage_item();
                    storage_item._id = mgr_inven.singleton._gen_id_item.get_id();
                    storage_item._db_id = (string)temp_st_avatar._st_equips._weapon_st_item._id;
                    storage_item.set_item_table_id((int)temp_st_avatar._st_equips._weapon_st_item._index);
                    char_item newItem = mgr_inven.singleton.create_and_add_item_from_storage_item(p_user_info._aid, storage_item, temp_st_avatar._st_equips._weapon_st_item);
                    if (null == newItem)
                    {
                        return null;
                    }
                    newItem.set_equipped(true);
                    _new_avatar_con.change_weapon(newItem);
                    _new_avatar_con.rebuild_buff();
                }
            }


            //db에서 얻어온 데이터를 기반으로 단위별 계산이 들어가는 곳 create기반@
			_new_avatar_con.initial_calc_server_related_data();

			if (null != _new_avatar_con)
				_new_avatar_con.rebuild_buff(); // 여기에 안하면 2번 생성할때 제대로 적용 안됨
		}


		return _new_avatar_con;
    }


    //----------------------------------------------------------------------------------------------------
    public void set_active_avatar_team_by_index(int p_team_index)
    {
        // The get_avatar_team result is passed straight on, and set_active_avatar_team
        // dereferences it.
        obj_avatar_team avatar_team = mgr_avatar_team.singleton.get_avatar_team(p_team_index);
        set_active_avatar_team(avatar_team);
    }
    public void set_active_avatar_team(obj_avatar_team p_avatar_team)
    {
        // Stores the team number one-based, so team index 0 becomes party team 1. The old team is
        // passed to change_active_team before the field is overwritten, so the new team receives
        // the one it replaces.
        FenteRio.web.singleton._user_info._current_party_team = (uint)(p_avatar_team.get_team_index() + 1);

        p_avatar_team.change_active_team(_active_avatar_team);

        _active_avatar_team = p_avatar_team;
    }

	public obj_avatar_team get_active_avatar_team()
	{
		return _active_avatar_team;
	}

    /// <summary>
    /// Places each member of the active team at the scene's group-0 position for its slot and
    /// records its respawn info. It then resets the hero position map to identity. A loaded scene
    /// db is required, and an active team is assumed.
    /// </summary>
    public void set_initial_position_for_active_team_member()
    {
        db_scene db = mgr_loader.singleton._db_scene;
        if (null == db)
        {
            log_reporter.ReportError("db scene is null");
            return;
        }

        obj_avatar_team team = get_active_avatar_team();

        for (int team_slot_index = 0; team_slot_index < obj_avatar_team.get_number_of_team_slots(); ++team_slot_index)
        {
            obj_container container = team.get_avatar_container_from_team_slot(team_slot_index);

            if (null == container) continue;

            // Group 0 is passed both to get_team_pos and to set_tf_active_team, so the team's
            // position group and the transform agree.
            Transform tf = db.get_team_pos(0, team_slot_index);
            // 캐릭터를 team 번호 순서대로 위치시킨다.
            set_tf_active_team(0, team_slot_index, tf);
        }

        set_heropos_id();
    }

    /// <summary>
    /// Direction 1 reads attack slots from the left-hero table, and any other value reads from the
    /// right one. Each attack slot maps to a position index, and -1 means none, which is skipped.
    /// Slot i then gets the i-th collected index, which lines up with slot i only when no slot was
    /// skipped.
    /// </summary>
    private void shift_hero_pos_inx(int iDirection)
    {
        // 선공 기준, 우로 공격시 inx는 오름차순, 좌로 공격시 inx는 내림차순.
        // 주인공이 left_atk(id : 23)일 경우 inx 오름차순으로 주인공을 이동해야 함.
        // 원래 db에서처럼  주인공 right_atk(id : 15)일 경우 inx 내림차순으로 주인공을 이동해야 함.
        
        int iPosInx, iAtkPosInx;    // iAtkPosInx : iPosInx를 binding한 atk_pos inx

        System.Collections.Generic.List<int> listHeroPosInx = new List<int>();

        db_scene db = mgr_loader.singleton._db_scene;
        if (null == db)
        {
            return;
        }

        for (int team_slot_index = 0; team_slot_index < obj_avatar_team.get_number_of_team_slots(); ++team_slot_index)
        {
            if( iDirection == 1)
                iAtkPosInx = db.get_lefthero_inx(team_slot_index);
            else
                iAtkPosInx = db.get_righthero_inx(team_slot_index);

            iPosInx = db.get_hero_pos_inx(iAtkPosInx);

            if( iPosInx == -1)
                Debug.Log("hero_pos_id : null");
            else
                listHeroPosInx.Add(iPosInx);
        }

        obj_avatar_team team_active = get_active_avatar_team();


        for (int team_slot_index = 0; team_slot_index < obj_avatar_team.get_number_of_team_slots(); ++team_slot_index)
            db.set_hero_pos_inx(team_slot_index, listHeroPosInx[team_slot_index]);
    }

    /// <summary>
    /// Identity map: slot 0 goes to position 0, slot 1 to position 1, and so on for every team
    /// slot.
    /// </summary>
    public void set_heropos_id()
    {
        db_scene db = mgr_loader.singleton._db_scene;
        if (null == db)
        {
            return;
        }

        for (int team_slot_index = 0; team_slot_index < obj_avatar_team.get_number_of_team_slots(); ++team_slot_index)
        {
            db.set_hero_pos_inx(team_slot_index, team_slot_index);
        }

    }

    public void rest_select_active_team()
    {
        // The selection is cleared only while the main panel is absent.
        if (null != mgr_gui.singleton._pl_main)
        {
            return;
        }

        obj_avatar_team team = get_active_avatar_team();

        for (int team_slot_index = 0; team_slot_index < obj_avatar_team.get_number_of_team_slots(); ++team_slot_index)
        {
            obj_container container = team.get_avatar_container_from_team_slot(team_slot_index);

            if (null == container) continue;

            container.active_sel_player(false);
        }
    }

    public void active_select_active_team(bool p_val)
    {
        obj_avatar_team team = get_active_avatar_team();

        for (int team_slot_index = 0; team_slot_index < obj_avatar_team.get_number_of_team_slots(); ++team_slot_index)
        {
            obj_container container = team.get_avatar_container_from_team_slot(team_slot_index);

            if (null == container) continue;

            container.active_sel_player_all(p_val);
        }
    }

    public void active_minimap_active_team(bool p_val)
    {
        obj_avatar_team team = get_active_avatar_team();

        for (int team_slot_index = 0; team_slot_index < obj_avatar_team.get_number_of_team_slots(); ++team_slot_index)
        {
            obj_container container = team.get_avatar_container_from_team_slot(team_slot_index);

            if (null == container) continue;

        }
    }

    public void set_map_item_active_team()
    {
        obj_avatar_team team = get_active_avatar_team();

        for (int team_slot_index = 0; team_slot_index < obj_avatar_team.get_number_of_team_slots(); ++team_slot_index)
        {
            obj_container container = team.get_avatar_container_from_team_slot(team_slot_index);

            if (null == container) continue;

        }
    }

    //----------------------------------------------------------------------------------------------------
    public void set_slot(int p_slot, obj_container p_con)
    {
        // The slot must already exist in _lst_slot; the List indexer throws otherwise.
        _lst_slot[p_slot] = p_con;
        // The member count goes up here, which is what is_full_team expects when a slot is
        // filled.
        _cnt_member++;
    }

    //----------------------------------------------------------------------------------------------------
    public obj_container get_slot_container(int p_slot)
    {
        // Returns null for an empty list or for an index past the end.
        if (_lst_slot.Count <= 0 || _lst_slot.Count <= p_slot)
            return null;
        return _lst_slot[p_slot];
    }
    //----------------------------------------------------------------------------------------------------
    public int get_number_of_slot_container()
    {
        return _lst_slot.Count;
    }

    public Transform get_slot_pos(int p_slot)
    {
        return _lst_tf[p_slot];
    }

    public void change_slot(int p_slot, storage_char p_char)
    {
    }

    //----------------------------------------------------------------------------------------------------
    public void set_tf_active_team(int p_group, int p_slot, Transform p_tf)
    {
        if (_active_avatar_team == null)
            return;

        // The group is recorded on the team before the slot check, so it changes even when the
        // slot is empty.
        _active_avatar_team._team_pos_group = p_group;

        obj_container container = _active_avatar_team.get_avatar_container_from_team_slot(p_slot);
        if (null == container) return;

        // slot id 저장.. tf는 바뀔수 있으니 slot로..
        container._lobby_camera_slot_id = p_slot;

        // A null transform keeps the container's current transform, but respawn info is updated
        // either way.
        if (p_tf != null)
        {
            container.set_tf(p_tf);
        }

        container.set_respawn_info(p_group, p_slot);
    }

    public void set_tf_active_team_in_lobby(int p_slot, Transform p_tf)
    {
    }

    public Transform get_heropos_active_team(int p_slot)
    {
        if (_active_avatar_team == null)
            return null;

        obj_container container = _active_avatar_team.get_avatar_container_from_team_slot(p_slot);
        if (null == container) return null;

        return container.get_tf();
    }

    //----------------------------------------------------------------------------------------------------
    public void set_eanble_active_team(bool p_val)
    {
        if (_active_avatar_team == null)
            return;

        // Shows or hides every filled slot from 0 to 4, dead members included.
        for (int i = 0; i < _max_slot_num; i++)
        {
            obj_container con_slot = _active_avatar_team.get_avatar_container_from_team_slot(i);
            if (null == con_slot) continue;

            con_slot.set_active(p_val);
        }
    }

    // 팀 공격 멈춤
    public void change_state_ai(StateID p_id)
    {
        if (_active_avatar_team == null)
            return;

        for (int i = 0; i < _max_slot_num; i++)
        {
            obj_container con_slot = _active_avatar_team.get_avatar_container_from_team_slot(i);
            if (null == con_slot) continue;
            // Dead members keep their current AI state.
            if (con_slot.is_dead()) continue;

            con_slot.change_state_ai(p_id);
        }
    }
    //----------------------------------------------------------------------------------------------------
    public bool is_enemy(obj_container p_con_oth)
    {
        // With no active team or no leader, every other container counts as an enemy.
        obj_container con_slot = get_leader_active_team();
        if (null == con_slot)
            return true;

        return con_slot.is_enemy(p_con_oth);
    }

    public obj_container get_leader_active_team()
    {
        if (_active_avatar_team == null)
            return null;

        return _active_avatar_team.get_team_leader_avatar();
    }

	public obj_container get_first_member_in_active_team()
	{
		if (_active_avatar_team == null)
			return null;

		// Returns the lowest-numbered living member, or null when every slot is empty or dead.
		for (int i = 0; i < _max_slot_num; i++)
		{
			obj_container con_slot = _active_avatar_team.get_avatar_container_from_team_slot(i);
			if (null == con_slot) continue;
            if (con_slot.is_dead()) continue;

            return con_slot;
		}

		return null;
	}

	//원정중 스왑될 캐릭터를 충분히 시간을 가지고 로드하다.
	public void load_active_team()
	{
		if (_active_avatar_team == null)
			return;

		// Starts the load coroutine for every member, loaded or not.
		// load_unloaded_avatar_in_active_team skips members that are already loaded.
		for (int i = 0; i < _max_slot_num; i++)
		{
			obj_container con_slot = _active_avatar_team.get_avatar_container_from_team_slot(i);
			if (null == con_slot) continue;

			StartCoroutine(con_slot.load_avatar());
		}
	}

	public bool isFinishAvatarloading()
	{
		
		// Returns false with no active team. Empty slots are ignored, so a team with no members
		// counts as fully loaded.
		if (_active_avatar_team == null)
			return false;

		for (int i = 0; i < _max_slot_num; i++)
		{
			obj_container con_slot = _active_avatar_team.get_avatar_container_from_team_slot(i);
			if (null == con_slot) continue;
			if (con_slot.is_loaded() == false)
				return false;
		}
		return true;
	}

	//----------------------------------------------------------------------------------------------------
	public void no_move_active_team()
    {
        if (_active_avatar_team == null)
            return;

        for (int i = 0; i < _max_slot_num; i++)
        {
            obj_container con_slot = _active_avatar_team.get_avatar_container_from_team_slot(i);
            if (null == con_slot) continue;

            // lobby에서 캐릭터들이 중력가속의 영향을 받아서 하공 내려가는 경우가 발생해서 y값 고정시킴.
            Transform TF_curr = con_slot.gameObject.transform;
            // Pins the local y at 0.9 while keeping the current x and z.
            con_slot.gameObject.transform.localPosition = new Vector3(TF_curr.localPosition.x, 0.9f, TF_curr.localPosition.z);
        }
    }

    public void set_active_team_init_transform()
    {
        if (_active_avatar_team == null) return;

        for (int i = 0; i < _max_slot_num; ++i)
        {
            obj_container container = _active_avatar_team.get_avatar_container_from_team_slot(i);
            if( null == container)       continue;

            // Resets the local rotation of the hit skin to identity for each member that has an
            // avatar.
            if (null != container._avatar)
            {
                container._avatar._beaten_skin.transform.localRotation = Quaternion.Euler(0, 0, 0);
            }            
       }
    }

    public void set_active_team(bool b_active)
    {
        if (_active_avatar_team == null)
            return;

        for (int i = 0; i < _max_slot_num; i++)
        {
            obj_container con_slot = _active_avatar_team.get_avatar_container_from_team_slot(i);
            if (null == con_slot) continue;

            con_slot.set_active(b_active);
            if (null != con_slot._avatar)
            {
                con_slot._avatar._beaten_skin.transform.localRotation = Quaternion.Euler(0, 0, 0);
            }
        }
    }
    //----------------------------------------------------------------------------------------------------
    public void set_active_team_inlobby(bool b_active)
    {
        if (_active_avatar_team == null)
            return;

        for (int i = 0; i < _max_slot_num; i++)
        {
            obj_container con_slot = _active_avatar_team.get_avatar_container_from_team_slot(i);
            if (null == con_slot) continue;

            con_slot.set_active(b_active);
        }
    }

	public void set_disactive_team(int slot_id)
	{
		if (_active_avatar_team == null)
			return;

		for (int i = 0; i < _max_slot_num; i++)
		{
			obj_container con_slot = _active_avatar_team.get_avatar_container_from_team_slot(i);
			if (null == con_slot) continue;
			// The member whose lobby camera slot id equals slot_id is left as it is; every other
			// member is hidden.
			if (con_slot._lobby_camera_slot_id == slot_id) continue;
			
			con_slot.set_active(false);
		}
	}

    public void set_uichar_team(bool p_val)
    {
        if (_active_avatar_team == null)
            return;
        for (int i = 0; i < _max_slot_num; i++)
        {
            obj_container con_slot = _active_avatar_team.get_avatar_container_from_team_slot(i);
            if (null == con_slot) continue;

            con_slot.active_ui_info(p_val);
        }
    }
    //----------------------------------------------------------------------------------------------------
    public void set_uichar_3d_team(bool p_val)
    {
        if (_active_avatar_team == null)
            return;

        for (int i = 0; i < _max_slot_num; i++)
        {
            obj_container con_slot = _active_avatar_team.get_avatar_container_from_team_slot(i);
            if (null == con_slot) continue;

            // 3D info follows p_val, while 2D info is always turned off.
            con_slot.active_ui_info_3d(p_val);
            con_slot.active_ui_info_2d(false);
        }
    }

    /// <summary>
    /// Loads any missing avatars, then tags each member as our_troops.
    /// obj_container.request_usable_check_skill requires that team type before it charges skills.
    /// </summary>
    public void ready_to_battle__my_team()
    {
        // 캐릭터 로드
        load_unloaded_avatar_in_active_team();

        for (int i = 0; i < _max_slot_num; i++)
        {
            obj_container con_slot = _active_avatar_team.get_avatar_container_from_team_slot(i);
            if (null == con_slot) continue;
            con_slot.set_team_type(e_container_team_type.our_troops);
        }
    }

    public void load_unloaded_avatar_in_active_team()
    {
        if (_active_avatar_team == null)
            return;

        // Every container held by mgr_obj is unloaded before the active members that are not yet
        // loaded start loading.
        mgr_obj.singleton.unload_all_container();

        for (int i = 0; i < _max_slot_num; i++)
        {
            obj_container con_slot = _active_avatar_team.get_avatar_container_from_team_slot(i);
            if (null == con_slot) continue;

            // 이미 로딩 되었으면 skip.
            if (con_slot.is_loaded() == true)
                continue;

            StartCoroutine(con_slot.load_avatar());
        }
    }
    //----------------------------------------------------------------------------------------------------
    public void request_move_dt_by_path(int p_slot, query_empty p_query_start, query_arrive_with_con p_query_stop, Transform p_tf_target)
    {
        if (_active_avatar_team == null)
            return;

        obj_container container = _active_avatar_team.get_avatar_container_from_team_slot(p_slot);
        if (null == container)
            return;

        // A dead member is moved straight to the target position, with no AI change and no move
        // queries.
        if (container.is_dead())
        {
            container.set_position(p_tf_target.position);
            return;
        }
        //리셋전에 진행중이던 이동을 멈춤
        container.change_state_ai(StateID.ai_waiting);
        //앞이 보류중이거나 끝나면 실행되고 아니면 _node_req_move에 들어감
        //여기서 query_empty를 세팅해주고 서버야 알려줘서 서버알면 패킷을 보내게 해줌.
        container.request_move_dt_by_path(p_query_start, p_query_stop, p_tf_target);
    }
    //----------------------------------------------------------------------------------------------------
    public void request_change_layer_active_team(int p_layer)
    {
        if (_active_avatar_team == null)
            return;

        for (int i = 0; i < _max_slot_num; i++)
        {
            obj_container container = _active_avatar_team.get_avatar_container_from_team_slot(i);
            if (null == container)     continue;

            container.set_change_layer(p_layer);
		}
    }

    //----------------------------------------------------------------------------------------------------
    public void request_return_layer_active_team()
    {
        if (_active_avatar_team == null)
            return;

        for (int i = 0; i < _max_slot_num; i++)
        {
            obj_container container = _active_avatar_team.get_avatar_container_from_team_slot(i);
            if (null == container)     continue;

            container.return_layer();
        }
    }

    public void add_active_team_into_blackboard()
    {
        if (_active_avatar_team == null)
            return;

        for (int i = 0; i < _max_slot_num; i++)
        {
            obj_container con_slot = _active_avatar_team.get_avatar_container_from_team_slot(i);
            if (null == con_slot) continue;
            mgr_blackboard.singleton.add_container(con_slot);
        }
    }

    public void set_active_team_shadow(bool p_val)
    {
        if (_active_avatar_team == null)
            return;

        for (int i = 0; i < _max_slot_num; i++)
        {
            obj_container container = _active_avatar_team.get_avatar_container_from_team_slot(i);
            if (null == container) continue;

            container.set_shadow(p_val);
        }
    }

    public void set_active_team_ui_info(bool p_val)
    {
        if (_active_avatar_team == null)
            return;

        for (int i = 0; i < _max_slot_num; i++)
        {
            obj_container container = _active_avatar_team.get_avatar_container_from_team_slot(i);
            if (null == container) continue;

            container.active_ui_info(p_val);
        }
    }

    public void set_active_team_ui_info_3d(bool p_val)
    {
        if (_active_avatar_team == null)
            return;

        for (int i = 0; i < _max_slot_num; i++)
        {
            obj_container container = _active_avatar_team.get_avatar_container_from_team_slot(i);
            if (null == container) continue;

            container.active_ui_info_3d(p_val);
        }
    }

    public int get_count_siege_team_alive_member()
    {
        int result = 0;
        // Counts living members across team indexes 0 and 1 only. Missing teams are skipped.
        for (int i = 0; i < 2; ++i)
        {            
            if(mgr_avatar_team.singleton.get_avatar_team(i) == null )
            {
                continue;
            }

            obj_avatar_team temp_team = mgr_avatar_team.singleton.get_avatar_team(i);
            if (temp_team == null)
                continue;

            for (int k = 0; k < _max_slot_num; ++k)
            {
                obj_container container = temp_team.get_avatar_container_from_team_slot(k);
                if (null == container) continue;

                if (container.is_dead())
                    continue;


                ++result;
            }
        }

        return result;
    }

    public int get_count_siege_team_dead_member()
    {
        int result = 0;
        // Mirror of the alive count: dead members across teams 0 and 1.
        for (int i = 0; i < 2; ++i)
        {
            if (mgr_avatar_team.singleton.get_avatar_team(i) == null)
            {
                continue;
            }

            obj_avatar_team temp_team = mgr_avatar_team.singleton.get_avatar_team(i);
            if (temp_team == null)
                continue;

            for (int k = 0; k < _max_slot_num; ++k)
            {
                obj_container container = temp_team.get_avatar_container_from_team_slot(k);
                if (null == container) continue;

                if (container.is_dead() == false)
                    continue;

                ++result;
            }
        }

        return result;
    }

    public void load_avatar_all()
    {
        // Works from _lst_slot, not from the active team.
        foreach (obj_container container in _lst_slot)
        {
            if (container == null)
                continue;
            StartCoroutine(container.load_avatar());
        }
    }

	public bool is_full_team()
	{
		// True when _cnt_member equals the number of slot entries, for example 3 members in 3
		// slots.
		return _cnt_member == _lst_slot.Count;
	}
	
	public byte[] get_data()
	{
		// Writes the user record followed by the member count as an Int32. read consumes them in
		// the same order.
		NetOutgoingMessage data = mgr_network.singleton.network.create_ostrm();
		_sto_user.write(data);
		data.Write(_cnt_member);		//temp
		
		return data.Data;
	}
	
	//default eCommands.ecu_remove_user_slot
	public void read(byte[] p_data)
	{
		// Null input is ignored. Otherwise the bytes are wrapped in an incoming message, the user
		// record is read, and then the count and that many Int32 values are read.
		if (p_data == null)
			return;
		
		NetIncomingMessage data = new NetIncomingMessage();
		data.Data = p_data;
		data.LengthBytes = p_data.Length;
		_sto_user.read(data);

		int count = data.ReadInt32();		//temp
		for (int i = 0; i < count; i++)
		{
			int char_index = data.ReadInt32();
		}
	}

    public System.Collections.IEnumerator load_skin()
    {
        yield return 0;
    }

    // network ack 처리
    //----------------------------------------------------------------------------------------------------
    public void prepare_ack(int p_cmd)
    {
        // Reuses the command's rule_ack or creates one, then clears it so a fresh wait starts.
        rule_ack ack = null;
        if (_dic_ack.ContainsKey(p_cmd))
        {
            ack = _dic_ack[p_cmd];
        }
        else
        {
            ack = new rule_ack();
            _dic_ack.Add(p_cmd, ack);
        }
        ack.clear();
    }

    //----------------------------------------------------------------------------------------------------
    public void set_ack_value(int p_cmd, int p_net_id, bool p_val)
    {
        // Creates the entry if prepare_ack was not called first, then records p_net_id and p_val
        // on it.
        rule_ack ack = null;
        if (_dic_ack.ContainsKey(p_cmd))
        {
            ack = _dic_ack[p_cmd];
        }
        else
        {
            ack = new rule_ack();
            _dic_ack.Add(p_cmd, ack);
        }

        ack._net_id = p_net_id;
        ack._ack = p_val;
    }

    //----------------------------------------------------------------------------------------------------
    public bool is_complete_ack(int p_cmd)
    {
        rule_ack ack = null;
        // Unknown commands count as incomplete; otherwise the stored flag is the answer.
        if ( !_dic_ack.ContainsKey(p_cmd) ) 
        {
            return false;
        }

        ack = _dic_ack[p_cmd];
        return ack._ack;
    }

    //----------------------------------------------------------------------------------------------------
    public void request_img_url()
    {
        // With no event yet, _b_complete is set false and the download coroutine starts. With an
        // event already present, the request is marked complete at once.
        if (null == _sto_user._dw_tx_event)
        {
            _sto_user._b_complete = false;
            StartCoroutine(_sto_user._download());
        }
        else
        {
            _sto_user._b_complete = true;
        }
    }

    //----------------------------------------------------------------------------------------------------
    public void apply_inven_item_data(obj_container p_con)
	{
		// 장비 아이템에 대한 세팅이 필요하다.......
		// 어떤 캐릭터가 어떤 무기를 장착하고 있는 지에 대한 정보 입력
		// 어떤 캐릭터가 어떤 보조 아이템을 장착하고 있는지에 대한 정보 입력
		obj_control self_con = mgr_obj.singleton.get_self_control();
        data_item_inven inven = mgr_inven.singleton.get_player_inven(get_user_aid());
        if (inven == null)
        {
            log_reporter.ReportError(string.Format("create_inven_item_data_from_user_info - Player's inven is null. user_id = {0}", self_con._sto_user._id));
            return;
        }

        char_item weapon = null;
        List<char_item> list_slot = new List<char_item>();
        // Single-container version of the equip pass. Unlike
        // create_inven_item_data_from_user_info, buffs are rebuilt only when a weapon was found.
        p_con.get_equip_weapon_and_slot_item(out weapon, list_slot);
        bool need_rebuild_buff = false;

        if (weapon != null)
        {
            weapon.set_equipped(true);
            p_con.change_weapon(weapon);
            need_rebuild_buff = true;
        }

        for (int n = 0; n < list_slot.Count; n++)
        {
            char_item item_slot = list_slot[n];
            if (item_slot == null)
                continue;
            item_slot.set_equipped(true);
        }

        if (need_rebuild_buff)
        {
            p_con.rebuild_buff();
        }
    }

	//----------------------------------------------------------------------------------------------------
	public void build_set_avatar_team(int p_id_set)
	{
		// Builds a temporary team (id 100) from an avatar set table entry. It saves the active
		// team in _save_active_team and makes the new team active before filling it. Set entry i
		// goes to team slot i, so characters missing from the inventory leave gaps. Each member
		// starts loading, and return_active_team undoes this.
		info_avatar_set avatar_set = table_avatar.singleton.find_avatar_set(p_id_set);
		if (avatar_set == null)
		{
			return;
		}
		if (avatar_set._lst_slot.Count == 0)
		{
			return;
		}
		string p_aid = get_user_aid();
		data_item_inven p_inven = mgr_inven.singleton.get_player_inven(p_aid);
		if (p_inven == null)
		{
			return;
		}
		

		// 현재 팀이 아닌 다른팀에 넣기위해서는 별도의 팀을 구성해서 진행
		_set_avatar_team = new obj_avatar_team(100);
		// 아바타 팀 변경
		_save_active_team = _active_avatar_team;
		_active_avatar_team = _set_avatar_team;

		for (int i = 0; i < avatar_set._lst_slot.Count; i++)
		{
			int id_avatar = avatar_set._lst_slot[i];
			obj_container charContainer = p_inven.get_char_top_level_by_id_avatar(id_avatar);
			if (null == charContainer)
			{
				continue;
			}

			// 팀을 리턴할때 이전 팀정보를 감지해서 만약 이전 팀에 있다면 unload시키지 않을꺼임.

			// _active_avatar_team에 설정된 팀에 슬롯으로 넣어준다.
			_set_avatar_team.add_container(i, charContainer);
			// 캐릭터의 클라 에셋 외형을 로딩해 준다.
			StartCoroutine(charContainer.load_avatar());
		}
	}
	//----------------------------------------------------------------------------------------------------
	public void return_active_team()
	{
        if (_set_avatar_team == null)
        {
            return;
        }

        // Members absent from the saved team are unloaded, while members shared with it stay
        // loaded. The saved team then becomes active again and is set active.
        _set_avatar_team.get_team_members_all(ref _lst_temp);
        foreach (obj_container container in _lst_temp)
        {
            // 너 지금 팀에 없잖아? 오 그럼 로드 해제. 
            if (false == _save_active_team.is_exist_member(container))
            {
                container.unload_avatar();
            }
        }

        // Cleared before the saved-team check, so the set team is dropped even when nothing is
        // restored.
        _set_avatar_team = null;

        if (_save_active_team == null)
            return;

        _active_avatar_team = _save_active_team;
        _active_avatar_team.set_active(true);

        _save_active_team = null;

        _lst_temp.Clear();
    }

	public void play_ani_self(e_anim p_anim, int p_idx, WrapMode p_mode, float p_speed)
	{
		if (_active_avatar_team == null)
			return;

		for (int i = 0; i < _max_slot_num; i++)
		{
			obj_container con_slot = _active_avatar_team.get_avatar_container_from_team_slot(i);
			if (null == con_slot) continue;

            con_slot.play_ani(p_anim, p_idx, p_mode, p_speed);
		}
	}

    public void request_alpha_reest()
    {
        for( int i = 0 ; i < _lst_slot.Count; ++i)
        {
            obj_container container = _lst_slot[i];
            if( null == container)
            {
                continue;
            }

            if (container._avatar != null)
                container._avatar.request_alpha_reest(0.1f);
        }
    }
    public void request_reset_material()
    {
        for (int i = 0; i < _lst_slot.Count; ++i)
        {
            obj_container container = _lst_slot[i];
            if (null == container)
            {
                continue;
            }
            
            container.reset_material();
        }
    }

    public void request_apply_cool()
    {
        if (_active_avatar_team == null)
            return;

        // Dead members are skipped, so only living members get their cooldown slots activated.
        for (int i = 0; i < _max_slot_num; i++)
        {
            obj_container con_slot = _active_avatar_team.get_avatar_container_from_team_slot(i);
            if (null == con_slot) continue;

            if (con_slot.is_dead()) continue;

            con_slot.apply_skill_only_cool();
        }
    }

    public void request_skill_wait(bool p_val)
    {
        if (_active_avatar_team == null)
            return;

        // Unlike request_apply_cool, every filled slot gets the wait flag, dead or alive.
        for (int i = 0; i < _max_slot_num; i++)
        {
            obj_container con_slot = _active_avatar_team.get_avatar_container_from_team_slot(i);
            if (null == con_slot) continue;

            con_slot.request_skill_wait(p_val);
        }
    }

    public uint get_clear_grade()
    {
        // The grade comes from the dead count: none gives 3, one gives 2, and two or more give 1.
        // Empty slots are not counted.
        int nDead = 0;

        obj_avatar_team team_active = get_active_avatar_team();
        for (int team_slot_index = 0; team_slot_index < obj_avatar_team.get_number_of_team_slots(); ++team_slot_index)
        {
            obj_container container = team_active.get_avatar_container_from_team_slot(team_slot_index);
            if (null == container) continue;

            if (container.is_dead())
            {
                ++nDead;
            }
        }
        if (2 <= nDead)
            return 1;
        if (1 <= nDead)
            return 2;
        return 3;
    }

    public void set_respawn_info(int p_group, int p_slot)
    {
        if (_active_avatar_team == null)
            return;

        obj_container container = _active_avatar_team.get_avatar_container_from_team_slot(p_slot);
        if (null == container) return;

        container.set_respawn_info(p_group, p_slot);
    }

    //----------------------------------------------------------------------------------------------------
    public void request_set_skill_actve_team()
    {
        if (_active_avatar_team == null)
            return;

        // The set info is rebuilt on each call, and the set skill applies only when it resolves to
        // an id above 0.
        info_skill set_skill_info = _active_avatar_team.build_set_info();
        if ( null != set_skill_info && set_skill_info.info_id > 0 )
        {
            _active_avatar_team.apply_set_skill();
        }
    }

    public void request_quest_buff_actve_team(info_quest p_quest)
    {
        if (_active_avatar_team == null)
            return;

        info_skill set_skill_info = _active_avatar_team.build_set_info();
        // Quest buffs share the same gate: they apply only when the team forms a set with a valid
        // id.
        if (null != set_skill_info && set_skill_info.info_id > 0)
        {
            _active_avatar_team.apply_quest_buff(p_quest);
        }
    }

    //----------------------------------------------------------------------------------------------------
    public void build_pre_load(ref List<pre_load_info> p_lst)
    {
        // Adds each member's avatar id, its table pre-load ids and its set group's resources to
        // p_lst, skipping ids already there. A member whose avatar id is already listed is skipped
        // entirely, extras included. Example: two members with avatar id 5 add 5's resources once.
        if (_active_avatar_team == null)
            return;

        for (int i = 0; i < _max_slot_num; ++i)
        {
            obj_container container = _active_avatar_team.get_avatar_container_from_team_slot(i);
            if (null == container)
                continue;

            info_avatar info = container.get_info_avatar();

            if (info == null)
                continue;

            if (is_exist_res_in_pl(info.info_id, ref p_lst))
                continue;

            pre_load_info pl = new pre_load_info();
            pl.info_res = info.info_id;

            p_lst.Add(pl);

            for (int k = 0; k < info._pre_load.Count; k++)
            {
                int args = info._pre_load[k];

                if (!is_exist_res_in_pl(args, ref p_lst))
                {
                    pre_load_info pl_args = new pre_load_info();
                    pl_args.info_res = args;

                    p_lst.Add(pl_args);
                }
            }

            //팀에 따른 셋트효과 프리로드
            pre_load_info info_ava = table_pre_load.singleton.find_info_ava(info.info_set_group_id);
            if (null != info_ava)
            {
                for (int k = 0; k < info_ava._lst_res.Count; ++k)
                {
                    int args = info_ava._lst_res[k];

                    if (!is_exist_res_in_pl(args, ref p_lst))
                    {
                        pre_load_info pl_set = new pre_load_info();
                        pl_set.info_res = args;

                        p_lst.Add(pl_set);
                    }
                }
            }
        }
    }

    private bool is_exist_res_in_pl(int p_res, ref List<pre_load_info> p_lst)
    {
        // Linear scan, so each add costs one pass over the list.
        bool res = false;
        foreach (pre_load_info pl in p_lst)
        {
            if (pl.info_res == p_res)
            {
                res = true;
                break;
            }
        }
        return res;
    }

    public void request_change_mtl(bool p_val)
    {
        if (null == _active_avatar_team)        return;

        for ( int member_slot_index = 0 ; member_slot_index < _max_slot_num ; ++member_slot_index )
        {
            obj_container container = _active_avatar_team.get_avatar_container_from_team_slot(member_slot_index);
            if (null == container)      continue;

            // true switches every member to the game material; false returns each one to its
            // previous material.
            if (p_val)
            {
                container.request_game_mtl();
            }
            else
            {
                container.request_return_mtl();
            }
        }
    }

    public int get_dps_cur_team()
    {
        if(null == _active_avatar_team)
        {
            return 0;
        }

        // Builds DPS parameters from the active team; with no team the result is 0.
        util_dps.dps_params dps_prams = new util_dps.dps_params(_active_avatar_team);
        int res_dps = util_dps.calc_dps(ref dps_prams);

        return res_dps;
    }

    public void get_lst_act_team_ava(ref List<uint> p_lst)
    {
        // Appends the table ids of active members without clearing p_lst, so repeated calls add
        // duplicates.
        if (null == _active_avatar_team)        return;

        for (int member_slot_index = 0 ; member_slot_index < _max_slot_num; ++member_slot_index)
        {
            obj_container container = _active_avatar_team.get_avatar_container_from_team_slot(member_slot_index);
            if ( null == container)     continue;

            p_lst.Add( (uint)container.get_avatar_table_id() );
        }
    }
    //----------------------------------------------------------------------------------------------------
    public void set_buff_act_begin()
    {
        if (_active_avatar_team == null)
            return;

        for (int i = 0; i < _max_slot_num; i++)
        {
            obj_container container = _active_avatar_team.get_avatar_container_from_team_slot(i);
            if (null == container) continue;
            
            container.apply_buff_act_begin();
        }
    }

    public void set_buff_stage_begin()
    {
        if (_active_avatar_team == null)
            return;

        for (int i = 0; i < _max_slot_num; i++)
        {
            obj_container container = _active_avatar_team.get_avatar_container_from_team_slot(i);
            if (null == container) continue;

            container.apply_buff_stage_begin();
        } 
    }

    public void build_crusader(obj_avatar_team p_crusader)
    {
        // Saves the active team, unloads only its loaded members, deactivates it and makes the
        // crusader team active. p_crusader is taken as given, and an active team must exist.
        // Paired with return_crusader.
        _team_crusader = p_crusader;
        _save_active_team = _active_avatar_team;

        _save_active_team.get_team_members_all(ref _lst_temp);

        foreach (obj_container container in _lst_temp)
        {
            if (false == container.is_loaded()) continue;

            container.unload_avatar();
        }

        _save_active_team.set_active(false);
        _active_avatar_team = _team_crusader;
    }

    public void return_crusader()
    {
        if (null != _team_crusader)
        {
            // Every crusader member is reset, unloaded if loaded and revived, whether or not it
            // also belongs to the saved team. The saved team is then restored without a set_active
            // call.
            _team_crusader.get_team_members_all(ref _lst_temp);

            foreach (obj_container container in _lst_temp)
            {
                container.reset_info();

                if (container.is_loaded())
                {
                    container.unload_avatar();
                }
                container.set_dead(false);
            }
        }

        _team_crusader = null;

        if (null == _save_active_team)
        {
            return;
        }

        _active_avatar_team = _save_active_team;
        _save_active_team = null;
    }

    public int get_count_active_team_no_dead()
    {
        if ( null == _active_avatar_team)       return 0;

        return _active_avatar_team.get_count_no_dead();
    }

    public void build_friend_team(ref List<obj_container> p_lst)
    {
        // team_slot_index stays 0, so the swap always runs: the active team is saved and the
        // friend team (id 1000) becomes active. Entry i fills slot i, and null entries leave gaps.
        int team_id = 1000;
        int team_slot_index = 0;

        _act_friend = new obj_avatar_team(team_id);

        if (team_slot_index == 0)
        {
            _save_active_team = _active_avatar_team;
            _active_avatar_team = _act_friend;
        }

        for( int i = 0 ; i < p_lst.Count; ++i)
        {
            obj_container container = p_lst[i];
            if( null == container)      continue;

            _act_friend.add_container(i, container);
        }
        

    }
    //----------------------------------------------------------------------------------------------------
    public void return_friend_active_team()
    {
        // Restores only when both the friend team and the saved team exist. _act_friend itself
        // stays set.
        if (_act_friend == null)
            return;

        if (_save_active_team == null)
            return;

        _active_avatar_team = _save_active_team;
        _save_active_team = null;
    }

    public uint get_active_team_set_skill_level(int p_skill_id)
    {
        // Returns the user's level for this skill id. The active team only gates the call, giving
        // 1 when it is absent, and a missing skill record also gives 1.
        if (_active_avatar_team == null)
            return 1;

        FenteRio.st_skill temp_skill = FenteRio.web.singleton._user_info.get_st_skill((uint)p_skill_id);
        if(temp_skill == null)
        {
            return 1;
        }

        return (uint)temp_skill._level;
    }

    //----------------------------------------------------------------------------------------------------
    public void build_personal_siege(obj_avatar_team p_team)
    {
        // Same save, unload and deactivate pattern as build_crusader, with the personal siege team
        // becoming active.
        _team_personal_siege = p_team;
        _save_active_team = _active_avatar_team;

        _save_active_team.get_team_members_all(ref _lst_temp);

        foreach (obj_container container in _lst_temp)
        {
            if (false == container.is_loaded()) continue;

            container.unload_avatar();
        }

        _save_active_team.set_active(false);
        _active_avatar_team = p_team;
    }
    
    //----------------------------------------------------------------------------------------------------
    public void return_personal_siege()
    {
        // Same reset, unload and revive pass as return_crusader, applied to the personal siege
        // members.
        if (null != _team_personal_siege)
        {
            _team_personal_siege.get_team_members_all(ref _lst_temp);

            foreach (obj_container container in _lst_temp)
            {
                container.reset_info();

                if (container.is_loaded())
                {
                    container.unload_avatar();
                }
                container.set_dead(false);
            }
        }

        _team_personal_siege = null;

        if (null == _save_active_team)
        {
            return;
        }

        _active_avatar_team = _save_active_team;
        _save_active_team = null;
    }
    #region person siege
    //----------------------------------------------------------------------------------------------------

    /// <summary>
    /// mgr_avatar팀에 저장된 정보를 팀으로 추가하는 로직
    /// </summary>
    public void build_siege_team()
    {
        // Copies up to three non-empty teams from mgr_avatar_team into new teams with ids from
        // 1000, keeping slot positions and starting each member's load. The first copy becomes
        // active and the previous team is saved. The check cur_count > 2 stops before a fourth
        // team: counts 0, 1 and 2 build, and then the loop breaks.
        int team_id = 1000;
        int cur_count = 0;

        Dictionary<int, obj_avatar_team> siege_map = mgr_avatar_team.singleton.get_avatar_team_list();

        if (null == siege_map || siege_map.Count <= 0)
        {
            return;
        }

        foreach (int key in siege_map.Keys)
        {
            obj_avatar_team team = siege_map[key];

            if (team.is_empty_team())
                continue;
            if (cur_count > 2)
                break;

            obj_avatar_team siege_team = new obj_avatar_team(team_id);
            if (cur_count == 0)
            {
                _save_active_team = _active_avatar_team;
                _active_avatar_team = siege_team;
            }
            for (int k = 0; k < obj_avatar_team.get_number_of_team_slots(); k++)
            {
                obj_container container = team.get_avatar_container_from_team_slot(k);

                if (null == container) continue;

                siege_team.add_container(k, container);

                // UI 에 쓰는 아이콘에 대한 정보
                StartCoroutine(container.load_avatar());
            }

            _lst_siege.Add(siege_team);
            team_id++;
            cur_count++;
        }
    }

    //----------------------------------------------------------------------------------------------------
    public bool request_change_siege_active_team(int p_idx)
    {
        // Out-of-range indexes and fully dead teams are refused with false.
        int index = p_idx;
        if (_lst_siege.Count <= index)
            return false;

        if (_lst_siege.Count == 0)
            return false;

        obj_avatar_team avatar_team = _lst_siege[index];
        if (true == avatar_team.is_dead_all())           return false;

        _idx_siege_team = index;

        // The current team is deactivated before the switch. The scene's siege state and the
        // blackboard skills are reset afterwards.
        _active_avatar_team.set_active(false);
        _active_avatar_team = avatar_team;
        _active_avatar_team.set_active(true);

        db_scene db = mgr_loader.singleton._db_scene;
        if (null != db)
            db.request_reset_siege();

        mgr_blackboard.singleton.reset_skill();

        return true;
    }

    //----------------------------------------------------------------------------------------------------
    public bool is_dead_all_siege_team()
    {
        // An empty siege list counts as all dead.
        if (_lst_siege.Count == 0)
            return true;

        for (int i = 0; i < _lst_siege.Count; i++)
        {
            obj_avatar_team ava_team = _lst_siege[i];
            if (ava_team.is_dead_all() == false)
                return false;
        }
        return true;
    }

    //----------------------------------------------------------------------------------------------------
    public bool is_load_all_siege_team()
    {
        // Besides checking, this deactivates each team after the first once it is found loaded. A
        // team that is not loaded returns false at once, so later teams are left untouched.
        // Example: with three teams all loaded, teams 1 and 2 are deactivated and the result is
        // true.
        if (_lst_siege.Count == 0)
            return true;

        for (int i = 0; i < _lst_siege.Count; i++)
        {
            obj_avatar_team ava_team = _lst_siege[i];
            if (ava_team.is_load_all() == false)
                return false;
            if (i > 0)
                ava_team.set_active(false);			// 2팀은 일단 비활성화 시켜준다.
        }
        return true;
    }
    //----------------------------------------------------------------------------------------------------
    public void return_siege_active_team()
    {
        if (_lst_siege.Count == 0)
            return;

        for (int i = 0; i < _lst_siege.Count; i++)
        {
            _lst_temp.Clear();
            obj_avatar_team ava_team = _lst_siege[i];
            ava_team.get_team_members_all(ref _lst_temp);
            foreach (obj_container container in _lst_temp)
            {
                // Members shared with the saved team stay loaded and keep their dead state. The
                // rest are unloaded and revived.
                if (false == _save_active_team.is_exist_member(container))
                {
                    container.unload_avatar();
                    container.set_dead(false);
                }

            }
        }

        _lst_siege.Clear();

        if (_save_active_team == null)
            return;

        _active_avatar_team = _save_active_team;
        _save_active_team = null;

        // Restoring also resets the selected siege index to 0.
        _idx_siege_team = 0;
        _lst_temp.Clear();
    }
    #endregion
    #region team pvp
    public void build_team_pvp()
    {
        // Builds one team per entry of _lst_team_data, with ids from 1000. Before the first team,
        // the active team is saved, its loaded members are unloaded and it is deactivated. Members
        // are found by db id in mgr_obj, and entries without data, avatar or container leave gaps
        // at their slot. The teams are not made active here; set_pvp_team_change does that.
        if (_lst_team_data.Count <= 0)
            return;

        int team_id = 1000;
        for (int i = 0; i < _lst_team_data.Count; i++)
        {
            qt_team_data t_data = _lst_team_data[i];

            obj_avatar_team team = new obj_avatar_team(team_id);
            if (i == 0)
            {
                _save_active_team = _active_avatar_team;
                _save_active_team.get_team_members_all(ref _lst_temp);
                foreach (obj_container container in _lst_temp)
                {
                    if (false == container.is_loaded()) continue;
                    container.unload_avatar();
                }
                _save_active_team.set_active(false);
            }

            for (int j = 0; j < obj_avatar_team.get_number_of_team_slots(); j++)
            {
                qt_char_data char_data = t_data.get_team_member(j);
                if (char_data == null)
                    continue;

                if (char_data._avatar == null)
                    continue;

                obj_container container = mgr_obj.singleton.find_obj_container_with_db_id(char_data._dbid);
                if (null == container)
                    continue;

                team.add_container(j, container);               
            }

            _lst_team_pvp.Add(team);

            team_id++;
        }
    }

    public obj_container get_pvp_team_member(int p_idx, int p_slot)
    {
        // A team index past the end returns null.
        if (_lst_team_pvp.Count <= p_idx)
            return null;

        obj_avatar_team team = _lst_team_pvp[p_idx];
        if (team == null)
            return null;

        return team.get_avatar_container_from_team_slot(p_slot);
    }

    public int get_pvp_team_member_count(int p_idx)
    {
        if (_lst_team_pvp.Count <= p_idx)
            return 0;

        obj_avatar_team team = _lst_team_pvp[p_idx];
        if (team == null)
            return 0;

        return team.get_number_of_team_members();
    }

    public void set_pvp_team_change(int p_idx)
    {
        _lst_temp.Clear();
        if (_lst_team_pvp.Count <= p_idx)
            return;

        obj_avatar_team team = _lst_team_pvp[p_idx];
        if (team == null)
            return;

        // Index 0 unloads and deactivates the current team. Any index does the same again when the
        // current team differs from the saved one, which is the case while a pvp team is active.
        // The chosen team then becomes active without a set_active call.
        if (p_idx == 0)
        {
            _active_avatar_team.get_team_members_all(ref _lst_temp);
            foreach (obj_container container in _lst_temp)
            {
                if (false == container.is_loaded()) continue;
                container.unload_avatar();
            }
            _active_avatar_team.set_active(false);
        }

        if (_save_active_team != _active_avatar_team)
        {
            _active_avatar_team.get_team_members_all(ref _lst_temp);
            foreach (obj_container container in _lst_temp)
            {
                if (false == container.is_loaded()) continue;
                container.unload_avatar();
            }
            _active_avatar_team.set_active(false);
        }

        _active_avatar_team = team;
    }

    public int get_team_pvp_count_no_dead(int p_idx)
    {
        _lst_temp.Clear();

        if (_lst_team_pvp.Count <= p_idx)
            return 0;

        obj_avatar_team team = _lst_team_pvp[p_idx];
        if (team == null)
            return 0;

        // Counts the team's living members, using _lst_temp as the buffer.
        team.get_team_members_no_dead(ref _lst_temp);

        return _lst_temp.Count;
    }

    public void clear_team_pvp_by_idx(int p_idx)
    {
        _lst_temp.Clear();

        if (_lst_team_pvp.Count <= p_idx)
            return;

        obj_avatar_team team = _lst_team_pvp[p_idx];
        if (team == null)
            return;

        // Resets, unloads and deactivates one pvp team. Dead flags are kept, unlike in
        // return_team_pvp.
        team.get_team_members_all(ref _lst_temp);
        foreach (obj_container container in _lst_temp)
        {
            container.reset_info();

            if (container.is_loaded())
            {
                container.unload_avatar();
            }
        }
        team.set_active(false);
    }

    public void return_team_pvp()
    {
        if (_lst_team_pvp.Count == 0)
            return;

        // Every member of every pvp team is reset, unloaded and revived regardless of the saved
        // team. The list is then cleared, and the saved team and index 0 are restored.
        for (int i = 0; i < _lst_team_pvp.Count; i++)
        {
            _lst_temp.Clear();
            obj_avatar_team ava_team = _lst_team_pvp[i];
            ava_team.get_team_members_all(ref _lst_temp);
            foreach (obj_container container in _lst_temp)
            {
                container.reset_info();

                if (container.is_loaded())
                {
                    container.unload_avatar();
                }

                container.set_dead(false);
            }
        }

        _lst_team_pvp.Clear();

        if (_save_active_team == null)
            return;

        _active_avatar_team = _save_active_team;
        _save_active_team = null;
        _idx_team_pvp = 0;
        _lst_temp.Clear();
    }
    /// <summary>
    /// The scratch list is cleared before each team pass, so only that team's members are added in
    /// each pass.
    /// </summary>
    public void get_lst_team_pvp_ava(ref List<uint> p_lst)
    {
        // p_lst is appended to, not cleared.
        if (_lst_team_pvp.Count == 0)
            return;

        for (int i = 0; i < _lst_team_pvp.Count; i++)
        {
            _lst_temp.Clear();
            obj_avatar_team ava_team = _lst_team_pvp[i];
            ava_team.get_team_members_all(ref _lst_temp);
            foreach (obj_container container in _lst_temp)
            {
                p_lst.Add((uint)container.get_avatar_table_id());
            }
        }
    }
    #endregion
}
