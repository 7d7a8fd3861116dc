/*
 * Holds the client's in-memory copy of one player's state: the player record, avatars, items,
 * consumables, skills, parties, missions, collection books and shop refresh counters. load (from a
 * login response) or read (from a parsed dictionary) fills it first; after that the sync_* and
 * update_* methods fold server reward and progress packets into the same lists and keep the avatar
 * and item books current. Many properties forward straight to _st_player, so init, load or read
 * must have set it before they are used. Several methods reach the lists through
 * web.singleton._user_info rather than this, so they update whichever instance is held there.
 */
using FenteRio;
using System;
using System.Collections.Generic;
using ZENVOVIA;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

namespace FenteRio
{
    /// <summary>
    /// Fields without an initialiser stay null until a method here or outside code assigns them;
    /// the lists created at declaration can be added to at once, but init, load and read may
    /// replace them with other list objects.
    /// </summary>
    public class user_info
    {
        /// <summary>
        /// Backing record for most properties below. Apart from _aid and the get_* helpers that
        /// check for null, they dereference it directly, so reading _exp, _cash and the like before
        /// init, load or read throws NullReferenceException.
        /// </summary>
        public st_player _st_player;
        /// <summary>
        /// Replaced with a new instance by init and by load; load then registers one game_coin per
        /// entry of _st_player._st_game_coin_list, and the sync methods look up "STAMINA" and
        /// "ENERGY" here to change their caps.
        /// </summary>
        public game_coin_mng _game_coin_mng;


        /// <summary>
        /// Created here and again by init; load keeps them unless the login response carries a
        /// non-null list, and read replaces them only when its arrays are non-empty.
        /// </summary>
        public List<st_avatar> _st_avatar_list = new List<st_avatar>();
        public List<st_item> _st_item_list = new List<st_item>();
        public List<st_consume_item> _st_consume_item_list = new List<st_consume_item>();
        /// <summary>
        /// Starts null; init or update_st_skill creates it. get_st_skill treats null as empty, but
        /// equip_skill_count iterates it directly.
        /// </summary>
        public List<st_skill> _st_skill_list;
        public st_buddy_infos _st_buddy_infos;
        public st_mail_infos _mail_info;
        public st_kakao_msg_history_infos _kakao_msg_history_info;
        public st_pvp2_info _st_pvp2_info;
        public st_tpvp_info _st_tpvp_info;
        public st_party _st_party_pvp;
        public List<st_party> _st_party_tpvp_list;
        public st_pvp _st_pvp;
        public st_pvp_top_rank_info _st_pvp_top_rank_info;
        public st_rvr _st_rvr;
        public st_rvr_top_rank_info _st_rvr_top_rank_info;

        /// <summary>
        /// These refresh and expiry times start at the local clock reading when the object is
        /// built, not at a server time.
        /// </summary>
        public DateTime _next_pvp_refreshtime = DateTime.Now;
        public DateTime _next_rvr_refreshtime = DateTime.Now;
        public shop_info _shop_info;


        /// <summary>
        /// None of these product lists is assigned anywhere in this class.
        /// </summary>
        public List<st_product> _st_pvp_list;
        public List<st_product> _st_rvr_list;
        public List<st_product> _st_crusader_product_list;
        public List<st_product> _st_item_shop_list;
        public List<st_product> _st_avatar_shop_list;
        public List<st_product> _st_bless_shop_list;

        public DateTime _next_crusader_shop_refreshtime = DateTime.Now;
        public DateTime _next_item_shop_refreshtime = DateTime.Now;
        public DateTime _next_avatar_shop_refreshtime = DateTime.Now;
        public DateTime _next_bless_shop_refreshtime = DateTime.Now;

        public List<st_pvp2_rankinfo> _ranking_list__pvp;
        public List<st_tpvp_rankinfo> _ranking_list__tpvp;

        public DateTime _ranking_list_expire_time__pvp = DateTime.Now;
        public DateTime _ranking_list_expire_time__tpvp = DateTime.Now;


        /// <summary>
        /// The checkfresh_* methods compare four of these counters (pvp, item, bless, avatar)
        /// against VIP limits; the tpvp and crusader counters are not read in this class.
        /// </summary>
        public uint _cur_pvp_shop_refreshcount;
        public uint _cur_tpvp_shop_refreshcount;
        public uint _cur_crusader_shop_refreshcount;
        public uint _cur_item_shop_refreshcount;
        public uint _cur_avatar_shop_refreshcount;
        public uint _cur_bless_shop_refreshcount;

        /// <summary>
        /// Nullable, so null ("not set yet") stays distinct from false.
        /// </summary>
        public bool? _is_joined_pvp_from_panel_arena = null;
        public bool? _is_joined_tpvp_from_panel_team_pvp = null;

        public List<st_guild_search_info> _st_guild_search_info_list;
        public List<st_guild_search_info> _st_guild_other_info_list;
        public List<st_guild_application> _st_guild_application_list;
        public List<st_guild_avatar> _st_guild_avatar_list;

        /// <summary>
        /// Two guide-quest slots that hold mission ids, with 0 meaning empty; set_guide_quest fills
        /// slot 1 before slot 2 and release_guide_quest clears the slot holding a given id.
        /// </summary>
        public int _guide_quest_1;
        public int _guide_quest_2;

        /// <summary>
        /// Mission methods in this class only ever set these flags to true; nothing here sets them
        /// back to false.
        /// </summary>
        public bool bCompleteDailyMission;
        public bool bCompleteWeekMission;
        public bool bCompleteDurationMission;
        public bool bCompleteEventMission;

        /// <summary>
        /// load recreates this list empty and fills it from the inventory items; add_item_book does
        /// nothing while it is null, so item indexes offered before the first load are not
        /// recorded.
        /// </summary>
        public List<ObscuredUInt> _item_book_index_list;
        public st_crusader _st_crusader;
        public st_invasion _st_invasion;

        /// <summary>
        /// set_guild_info overwrites the fields of this object instead of replacing it, so the same
        /// st_guild instance lives as long as this user_info.
        /// </summary>
        public List<st_hidden_dungeon_list_item_info> _st_hidden_dungeon_list = new List<st_hidden_dungeon_list_item_info>();
        public st_guild _st_guild = new st_guild();

        /// <summary>
        /// _st_mission_list holds every mission that has a table row, and the four typed lists
        /// below hold the same objects split by e_achieve_type; init_mission_info rebuilds all five
        /// together.
        /// </summary>
        public List<st_mission_info> _st_mission_list = new List<st_mission_info>();
        public List<st_mission_info> _st_daily_mission_list = new List<st_mission_info>();
        public List<st_mission_info> _st_week_mission_list = new List<st_mission_info>();
        public List<st_mission_info> _st_con_mission_list = new List<st_mission_info>();
        public List<st_mission_info> _st_event_mission_list = new List<st_mission_info>();

        public List<st_avatar_book> _st_avatar_book_list = new List<st_avatar_book>();
        /// <summary>
        /// Keyed by info_set_group_id. Each value is the book entry whose avatar has the highest
        /// info_grade seen so far in that group; load and update_avatar_book fill it, and nothing
        /// in this class clears it.
        /// </summary>
        public Dictionary<int, st_avatar_book> _st_avatar_group_book_dic = new Dictionary<int, st_avatar_book>();
        public lobby_ui_new_info _lobby_ui_new_info = new lobby_ui_new_info();
        public List<xml_event_elem> _xml_event_list = new List<xml_event_elem>();


        /// <summary>
        /// No null check: throws when _st_player is null.
        /// </summary>
        public string _account_id
        {
            get { return _st_player._account_id; }
        }

        public string _name
        {
            get { return _st_player._name.ToString(); }
        }

        public string _aid
        {
            // The getter falls back to "N/A" without a player, and get_guild_my_grade compares
            // member ids against this value; the setter has no such guard.
            get { return _st_player == null ? "N/A" : (string)_st_player._aid; }
            set { _st_player._aid = value; }
        }

        public ulong _exp
        {
            get { return _st_player._exp; }
            // Each currency setter writes a Debug.Log line with the new value before storing it;
            // the getters do not log. decrease_stamina and setbalance go through these setters.
            set
            {
                Debug.Log("update_exp : " + value);
                _st_player._exp = value;
            }
        }

        public ulong _cash
        {
            get { return _st_player._cash; }
            set
            {
                Debug.Log("update_cash : " + value);
                _st_player._cash = value;
            }
        }

        public ulong _coin
        {
            get { return _st_player._coin; }
            set
            {
                Debug.Log("update_coin : " + value);
                _st_player._coin = value;
            }
        }

        public ulong _stamina
        {
            get { return _st_player._stamina; }
            set
            {
                Debug.Log("update_stamina : " + value);
                _st_player._stamina = value;
            }
        }

        /// <summary>
        /// Maps to _st_player._honor_point.
        /// </summary>
        public ulong _honor
        {
            get { return _st_player._honor_point; }
            set
            {
                Debug.Log("update_honor : " + value);
                _st_player._honor_point = value;
            }
        }

        public uint _max_avatar_slot_count
        {
            get { return _st_player._avartar_slot; }
            set
            {
                _st_player._avartar_slot = value;
            }
        }

        public uint _max_item_slot_count
        {
            get { return _st_player._inventory_slot; }
            set
            {
                _st_player._inventory_slot = value;
            }
        }

        public uint _current_party_team
        {
            // Stored on the player as a string. The getter uses UInt32.Parse, which throws on
            // null, on text that is not a decimal number, and on values outside uint; the setter
            // writes value.ToString(), so 2 becomes "2".
            get { return UInt32.Parse(_st_player._current_party_team); }
            set { _st_player._current_party_team = value.ToString(); }
        }

        /// <summary>
        /// Returns the player's own list object, so adding or removing through it changes
        /// _st_player.
        /// </summary>
        public List<st_party> _st_party_list
        {
            get { return _st_player._st_party_list; }
        }


        /// <summary>
        /// ulong cannot go below 0, so the subtraction only happens above 0: stamina 3 becomes 2,
        /// and 0 stays 0. The else branch writes 0 again, which still logs through the setter.
        /// </summary>
        public void decrease_stamina()
        {
            if (_stamina > 0)
            {
                _stamina = _stamina - 1;
            }
            else
            {
                _stamina = 0;
            }
        }

        /// <summary>
        /// These two indexes live in _st_player._quest_info with no null check, unlike
        /// get_quest_info.
        /// </summary>
        public uint _epic_quest_idx
        {
            get { return _st_player._quest_info._epic_idx; }
            set { _st_player._quest_info._epic_idx = value; }
        }

        public uint _tutorial_quest_idx
        {
            get { return _st_player._quest_info._tutorial_idx; }
            set { _st_player._quest_info._tutorial_idx = value; }
        }

        /// <summary>
        /// Looks up the VIP row for the player's VIP level in the shop basis info held by
        /// web.singleton and allows a refresh while the counter is below that row's PVP limit. With
        /// a limit of 3, counts 0, 1 and 2 return true and 3 returns false. A null row or a null
        /// _st_vip throws.
        /// </summary>
        public bool checkfresh_pvpshop()
        {
            st_vip _st_vip = _st_player._st_vip;
            info_vip find_info_vip = web.singleton._db_basis_info._shop_basis_info.get_info_vip(_st_vip._level);


            if (_cur_pvp_shop_refreshcount >= (uint)find_info_vip.info_refresh_count_PVP)
            {
                return false;
            }
            return true;

        }
        /// <summary>
        /// Same check as checkfresh_pvpshop, against the row's ITEM limit and the item shop
        /// counter.
        /// </summary>
        public bool checkfresh_itemshop()
        {
            st_vip _st_vip = _st_player._st_vip;
            info_vip find_info_vip = web.singleton._db_basis_info._shop_basis_info.get_info_vip(_st_vip._level);


            if (_cur_item_shop_refreshcount >= (uint)find_info_vip.info_refresh_count_ITEM)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Same check, against the BLESS limit and the bless shop counter.
        /// </summary>
        public bool checkfresh_blessshop()
        {
            st_vip _st_vip = _st_player._st_vip;
            info_vip find_info_vip = web.singleton._db_basis_info._shop_basis_info.get_info_vip(_st_vip._level);


            if (_cur_bless_shop_refreshcount >= (uint)find_info_vip.info_refresh_count_BLESS)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Same check; the HERO limit is compared with the avatar shop counter.
        /// </summary>
        public bool checkfresh_heroshop()
        {
            st_vip _st_vip = _st_player._st_vip;
            info_vip find_info_vip = web.singleton._db_basis_info._shop_basis_info.get_info_vip(_st_vip._level);


            if (_cur_avatar_shop_refreshcount >= (uint)find_info_vip.info_refresh_count_HERO)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Sets the guild avatar list to null (not to an empty list) and blanks the player's guild
        /// id; _st_guild keeps its last field values.
        /// </summary>
        public void reset_guild()
        {
            _st_guild_avatar_list = null;
            _st_player._guild_id = string.Empty;
        }

        /// <summary>
        /// Copies the guild's scalar fields into the existing _st_guild and records its id on the
        /// player, so the player's guild id and _st_guild._id match afterwards.
        /// </summary>
        public void set_guild_info(st_guild p_guildinfo)
        {
            _st_guild._name = p_guildinfo._name;
            _st_guild._icon_id = p_guildinfo._icon_id;
            _st_guild._id = p_guildinfo._id;
            _st_guild._intro = p_guildinfo._intro;
            _st_guild._min_level = p_guildinfo._min_level;
            _st_guild._e_join_type = p_guildinfo._e_join_type;
            _st_guild._stamina = p_guildinfo._stamina;
            _st_player._guild_id = p_guildinfo._id;

            // The old member list is created if absent and then emptied before being swapped out,
            // so anything else that still holds that old list object sees it empty.
            if (_st_guild._st_guild_member_list == null)
                _st_guild._st_guild_member_list = new List<st_guild_member>();
            _st_guild._st_guild_member_list.Clear();
            // From here on _st_guild and p_guildinfo share one member list object. If p_guildinfo
            // has no list, _st_guild ends up with null, which get_guild_my_grade answers with
            // JUNIOR.
            _st_guild._st_guild_member_list = p_guildinfo._st_guild_member_list;
        }

        /// <summary>
        /// Linear search by this player's _aid; the first matching member's grade wins. Both a null
        /// member list and the absence of a match give JUNIOR.
        /// </summary>
        public e_GUILD_MEMBER_GRADE get_guild_my_grade()
        {
            if (_st_guild._st_guild_member_list == null)
            {
                return e_GUILD_MEMBER_GRADE.JUNIOR;
            }

            foreach (st_guild_member tmpmeber in _st_guild._st_guild_member_list)
            {
                if (tmpmeber._id == _aid)
                {
                    return tmpmeber._e_guild_grade;
                }
            }
            return e_GUILD_MEMBER_GRADE.JUNIOR;
        }

        /// <summary>
        /// Returns false only when a known currency balance is below p_cost. Matching is exact and
        /// case-sensitive, so "cash", any other string or null falls to default and returns true
        /// without checking anything.
        /// </summary>
        public bool check_req_pay(ulong p_cost, string p_costtype)
        {
            switch (p_costtype)
            {
                case "CASH":
                    if (_cash < p_cost)
                        return false;
                    break;
                case "COIN":
                    if (_coin < p_cost)
                        return false;
                    break;
                // The BP balance sits on _st_player._st_mode_coin rather than behind a property
                // here, and p_cost is cast to long for the comparison.
                case "BP":
                    if (_st_player._st_mode_coin._BP <(long) p_cost)
                        return false;
                    break;
                default:
                    break;
            }
            return true;
        }

        /// <summary>
        /// Only CASH, COIN and HONOR are read; any other type returns 0, which a caller cannot tell
        /// apart from an empty balance.
        /// </summary>
        public ulong getbalance(e_cost_type p_type)
        {
            if (p_type == e_cost_type.CASH)
            {
                return _cash;
            }
            else if (p_type == e_cost_type.COIN)
            {
                return _coin;
            }
            else if (p_type == e_cost_type.HONOR)
            {
                return _honor;
            }
            return 0;
        }

        /// <summary>
        /// The uint argument is widened into the ulong balances; types other than CASH, COIN and
        /// HONOR are ignored.
        /// </summary>
        public void setbalance(e_cost_type p_type, uint p_balace)
        {
            if (p_type == e_cost_type.CASH)
            {
                _cash = p_balace;
            }
            else if (p_type == e_cost_type.COIN)
            {
                _coin = p_balace;
            }
            else if (p_type == e_cost_type.HONOR)
            {
                _honor = p_balace;
            }
        }

        /// <summary>
        /// Null-safe: returns null instead of throwing when no player is loaded.
        /// </summary>
        public quest_info get_quest_info()
        {
            if (_st_player == null)
                return null;
            return _st_player._quest_info;
        }

        /// <summary>
        /// Returns null for a null or empty list or when no avatar has that _id; with duplicate ids
        /// List.Find returns the first.
        /// </summary>
        public st_avatar get_st_avatar(string _avatar_id)
        {
            if (_st_avatar_list == null || _st_avatar_list.Count <= 0)
            {
                return null;
            }
            return _st_avatar_list.Find(delegate (st_avatar _st_avatar)
            {
                return _avatar_id == _st_avatar._id;
            });
          }


        /// <summary>
        /// Same lookup keyed by the avatar's _index rather than its string id.
        /// </summary>
        public st_avatar get_st_avatar(int _avatar_code)
        {
            if (_st_avatar_list == null || _st_avatar_list.Count <= 0)
            {
                return null;
            }
            return _st_avatar_list.Find(delegate (st_avatar _st_avatar)
            {
                return _avatar_code == _st_avatar._index;
            });
        }

        /// <summary>
        /// First book entry with that index, or null; create_avatar_book relies on this to avoid
        /// adding the same index twice.
        /// </summary>
        public st_avatar_book get_st_avatar_book(uint _avatar_index)
        {
            if (_st_avatar_book_list == null || _st_avatar_book_list.Count <= 0)
            {
                return null;
            }
            return _st_avatar_book_list.Find(delegate (st_avatar_book _st_avatar_book)
            {
                return _avatar_index == _st_avatar_book._index;
            });
        }

       

        /// <summary>
        /// Null-safe on both the player and its party list; returns the first party whose _team
        /// equals the argument.
        /// </summary>
        public st_party get_st_party(uint _team)
        {
            if (_st_player == null || _st_player._st_party_list == null)
            {
                return null;
            }
            return _st_player._st_party_list.Find(delegate (st_party _st_party)
            {
                return _st_party._team == _team;
            });
        }


        /// <summary>
        /// Searches inventory items first, then the weapons equipped on heroes, also when the
        /// inventory list is empty.
        /// </summary>
        public st_item get_st_item(string _item_id)
        {
            // Inventory items are searched first and a hit returns immediately, before any avatar
            // is looked at.
            if (_st_item_list != null && 0 < _st_item_list.Count)
            {
                st_item item = _st_item_list.Find(delegate (st_item _st_item)
                {
                    return _item_id == _st_item._id;
                });
                if (item != null) {
                    return item;
                }
            }

            // With no avatars there is nowhere else to look.
            if (_st_avatar_list == null || _st_avatar_list.Count <= 0)
            {
                return null;
            }
            else
            {
                // Avatars with no equips or no weapon are skipped; only the weapon slot is
                // searched, so other equipped items are not found by this method.
                st_avatar avatar = _st_avatar_list.Find(delegate (st_avatar _st_avatar)
                {
                    if (_st_avatar._st_equips == null || _st_avatar._st_equips._weapon_st_item == null)
                    {
                        return false;
                    }

                    return _item_id == _st_avatar._st_equips._weapon_st_item._id;
                });

                if (avatar != null)
                {
                    // Returns the weapon object held by the avatar itself, so changes made through
                    // it affect that avatar's equipment.
                    return avatar._st_equips._weapon_st_item;
                }

            }

            return null;
           
        }

        /// <summary>
        /// Matches on the consumable's _index; null for a null or empty list or when nothing
        /// matches.
        /// </summary>
        public st_consume_item get_st_consume_item(uint _consume_item_index)
        {
            if (_st_consume_item_list == null || _st_consume_item_list.Count <= 0)
            {
                return null;
            }
            return _st_consume_item_list.Find(delegate (st_consume_item _st_consume_item)
            {
                return _consume_item_index == _st_consume_item._index;
            });
        }

        /// <summary>
        /// Scans every party of the player and returns true at the first whose _array contains the
        /// id. Unlike get_st_party it throws when _st_player._st_party_list is null.
        /// </summary>
        public bool is_in_party(string _avatar_id)
        {
            foreach (st_party _st_party in _st_player._st_party_list)
            {
                int _find_index = _st_party._array.IndexOf(_avatar_id);
                if (_find_index < 0)
                {
                    continue;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Removes only the first item with that id; an unknown id, a null list or an empty list is
        /// silently ignored.
        /// </summary>
        public void remove_item(string _item_id)
        {
            if (_st_item_list == null || _st_item_list.Count <= 0)
            {
                return;
            }
            st_item _find_st_item = _st_item_list.Find(delegate (st_item _st_item)
            {
                return _st_item._id == _item_id;
            });
            if (_find_st_item != null)
            {
                Debug.Log("remove_item :" + _item_id);
                _st_item_list.Remove(_find_st_item);
            }
        }

        /// <summary>
        /// Removes the avatar from _st_avatar_list only; party _array lists that name the id are
        /// not touched.
        /// </summary>
        public void remove_avatar(string _avatar_id)
        {
            if (_st_avatar_list == null || _st_avatar_list.Count <= 0)
            {
                return;
            }
            st_avatar _find_st_avatar = _st_avatar_list.Find(delegate (st_avatar _st_avatar)
            {
                return _st_avatar._id == _avatar_id;
            });
            if (_find_st_avatar != null)
            {
                Debug.Log("remove_avatar :" + _avatar_id);
                _st_avatar_list.Remove(_find_st_avatar);
            }
        }

        /// <summary>
        /// Finds the party whose _team equals _current_party_team; the property parses the stored
        /// string each time the predicate runs. Returns null when no party matches.
        /// </summary>
        public List<st_avatar> get_current_team_st_avatar_list()
        {
            st_party _find_st_party = _st_player._st_party_list.Find(delegate (st_party _st_party)
            {
                return _st_party._team == _current_party_team;
            });
            if (_find_st_party == null)
            {
                return null;
            }
            // FindAll walks _st_avatar_list, so the result follows the avatar list's order, not
            // the party's: party ["b","a"] over avatars [a,b] yields [a,b]. Party ids with no
            // matching avatar are skipped.
            return _st_avatar_list.FindAll(delegate (st_avatar _st_avatar)
            {
                return _find_st_party._array.Exists(delegate (string _id)
                {
                    return _st_avatar._id == _id;
                });
            });
        }

        /// <summary>
        /// No-op when the book list is null or the index already has a book, so repeated calls for
        /// one index leave a single entry.
        /// </summary>
        public void create_avatar_book(uint _add_avatar_index)
        {
            if (_st_avatar_book_list == null)
            {
                return;
            }
            st_avatar_book _st_avatar_book = get_st_avatar_book(_add_avatar_index);
            if (_st_avatar_book != null)
            {
                return;
            }
            _st_avatar_book = new st_avatar_book();
            _st_avatar_book._index = _add_avatar_index;
            // New entries are stamped with the current server time; load later moves every book's
            // stamp to just before load time.
            _st_avatar_book._insert_unxs = util.server_unix_now_sec();
            _st_avatar_book_list.Add(_st_avatar_book);
        }

        


        /// <summary>
        /// Makes sure a book exists for the index, then updates the group map by the same rule load
        /// uses for every book.
        /// </summary>
        public void update_avatar_book(uint _add_avatar_index)
        {
            create_avatar_book(_add_avatar_index);

            st_avatar_book _st_avatar_book = get_st_avatar_book(_add_avatar_index);

            info_avatar _find_info_avatar = table_avatar.singleton.get_avatar((int)_st_avatar_book._index);
            if (_find_info_avatar == null)
            {
                return;
            }

            // When the group already has an entry, the table row of the stored avatar is fetched
            // so the two grades can be compared.
            if (_st_avatar_group_book_dic.ContainsKey(_find_info_avatar.info_set_group_id))
            {
                info_avatar tmp_find_info_avatar = table_avatar.singleton.get_avatar((int)_st_avatar_group_book_dic[_find_info_avatar.info_set_group_id]._index);

                if (tmp_find_info_avatar == null)
                {
                    return;
                }

                // Only a strictly higher grade replaces the stored entry: with group 7 holding
                // grade 3, adding grade 5 replaces it while adding another grade 3 keeps the
                // first.
                if (_find_info_avatar.info_grade > tmp_find_info_avatar.info_grade)
                {
                    _st_avatar_group_book_dic[_find_info_avatar.info_set_group_id] = _st_avatar_book;
                }


            }
            else
            {
                _st_avatar_group_book_dic.Add(_find_info_avatar.info_set_group_id, _st_avatar_book);
            }
        }

        /// <summary>
        /// Does nothing while the list is null; otherwise appends the index only if no entry
        /// already has it, so the list never holds a duplicate.
        /// </summary>
        public void add_item_book(uint _add_item_index)
        {
            if (_item_book_index_list == null)
            {
                return;
            }
            // Each ObscuredUInt is cast to uint for comparison, and the Add below stores the uint
            // through the type's implicit conversion.
            if (!_item_book_index_list.Exists(delegate (ObscuredUInt _item_index)
            {
                return (uint)_item_index == _add_item_index;
            }))
            {
                _item_book_index_list.Add(_add_item_index);
            }
        }

        /// <summary>
        /// Gives a fresh empty player, coin manager and item, consumable, avatar and skill lists;
        /// missions, books, guild and party data are left as they were.
        /// </summary>
        public void init()
        {
            _game_coin_mng = new game_coin_mng();
            _st_player = new st_player();
            _st_item_list = new List<st_item>();
            _st_consume_item_list = new List<st_consume_item>();
            
            _st_avatar_list = new List<st_avatar>();
            _st_skill_list = new List<st_skill>();


        }

        /// <summary>
        /// Order matters here. Collections are replaced first, books are created from the owned
        /// avatars and items before the server's books are merged, timestamps are then adjusted,
        /// and the group map is built last from the complete book list.
        /// </summary>
        public void load(packet_login.response _resp, schedule.event_scheduler _event_scheduler)
        {
            // A new manager drops any coins registered by an earlier load before they are
            // registered again below.
            _game_coin_mng = new game_coin_mng();

            // Each non-null response field replaces the current value; a null field keeps the
            // previous one, so a second load can mix old and new data.
            if (_resp._st_player != null)
            {
                _st_player = _resp._st_player;
            }
            if (_resp._st_item_list != null)
            {
                _st_item_list = _resp._st_item_list;
            }
            if (_resp._st_consume_item_list != null)
            {
                _st_consume_item_list = _resp._st_consume_item_list;
            }
            if (_resp._st_avatar_list != null)
            {
                _st_avatar_list = _resp._st_avatar_list;
            }

            if (_resp._st_party_pvp != null)//나눠진 파티 pvp데이터 이용
            {
                _st_party_pvp = _resp._st_party_pvp;
            }
            if (_resp._st_party_tpvp_list != null)//나눠진 파티 tpvp데이터 이용
            {
                _st_party_tpvp_list = _resp._st_party_tpvp_list;
            }

            if (_resp._st_guild_avatar_list != null)//길드버프 적용을 위해 길드용병 반영.
            {
                _st_guild_avatar_list = _resp._st_guild_avatar_list;
            }

            // These four are replaced with new empty instances every time, discarding earlier
            // contents; the item book list is then refilled from the inventory below.
            _st_buddy_infos = new st_buddy_infos();
            _item_book_index_list = new List<ObscuredUInt>();
            _kakao_msg_history_info = new st_kakao_msg_history_infos();
            _shop_info = new shop_info();
            if (_resp._st_pvp != null)
            {
                _st_pvp = _resp._st_pvp;
            }
            if (_resp._st_rvr != null)
            {
                _st_rvr = _resp._st_rvr;
            }

            if(_resp._st_pvp != null)
            {
                _st_pvp2_info = _resp._st_pvp2_info;
            }
            if (_resp._st_rvr != null)
            {
                _st_tpvp_info = _resp._st_tpvp_info;
            }
            // Every owned avatar gets a book entry if its index has none yet; two avatars with the
            // same index share one entry.
            if (_st_avatar_list != null)
            {
                for (int i = 0; i < _st_avatar_list.Count; ++i)
                {
                    create_avatar_book(_st_avatar_list[i]._index);
                }
            }
            // Only inventory items feed the item book here; weapons equipped on avatars are not
            // added by this loop.
            if (_st_item_list != null)
            {
                for (int i = 0; i < _st_item_list.Count; ++i)
                {
                    add_item_book(_st_item_list[i]._index);
                }
            }
            // Both purchase lists go to the same set_list call, special list first, then event
            // list.
            if (_resp._st_special_purchase_list != null)
            {
                _shop_info.set_list(_resp._st_special_purchase_list);
            }
            if (_resp._st_event_purchase_list != null)
            {
                _shop_info.set_list(_resp._st_event_purchase_list);
            }
            // Both basis objects come from web.singleton._db_basis_info, which has to be loaded
            // before this point. The event line dereferences _st_player._event_info without a null
            // check.
            _shop_info.set_shop_basis_info(web.singleton._db_basis_info._shop_basis_info);
            _st_player._event_info.set_event_basis_info(web.singleton._db_basis_info._event_basis_info);

            // Each coin entry is paired with its basis row by _type and given the scheduler before
            // it is registered; the log line prints the type, the next charge time and the current
            // server time.
            if (_st_player != null && _st_player._st_game_coin_list != null)
            {
                foreach (st_game_coin _tmp_st_game_coin in _st_player._st_game_coin_list)
                {
                    Debug.Log(_tmp_st_game_coin._type + " : " + _tmp_st_game_coin._next_charge_time + " : " + util.server_now());
                    st_game_coin_basis _tmp_game_coin_basis = web.singleton._db_basis_info.get_game_coin_basis_info(_tmp_st_game_coin._type);
                    game_coin _tmp_game_coin = new game_coin(_tmp_st_game_coin, _tmp_game_coin_basis, _event_scheduler);
                    _game_coin_mng.add_game_coin(_tmp_game_coin);
                }
            }

            // A server book is added only when no entry with its index exists yet. Because books
            // were already created from owned avatars above, the locally created entry is kept for
            // those indexes and the server's entry is dropped.
            if (_resp._st_avatar_book_list != null)
            {
                for (int i = 0; i < _resp._st_avatar_book_list.Count; ++i)
                {
                    st_avatar_book _tmp_st_avatar_book = _resp._st_avatar_book_list[i];
                    st_avatar_book _curr_st_avatar_book = get_st_avatar_book(_tmp_st_avatar_book._index);
                    if (_curr_st_avatar_book == null)
                    {
                        _st_avatar_book_list.Add(_tmp_st_avatar_book);
                    }
                }
            }
            // The three lobby refresh marks are all set to the server time captured at load.
            uint server_loaded_sec = util.get_server_unxs_at_loaded();
            _lobby_ui_new_info._items_refresh_unxs = server_loaded_sec;
            _lobby_ui_new_info._hero_refresh_unxs = server_loaded_sec;
            _lobby_ui_new_info._collection_refresh_unxs = server_loaded_sec;

            // Every book, including those just created, is stamped 10 seconds before the load
            // time, which puts them earlier than the refresh marks set above: loaded at 1000,
            // books read 990 and the marks read 1000.
            for (int i = 0; i < _st_avatar_book_list.Count; ++i)
            {
                _st_avatar_book_list[i]._insert_unxs = util.get_server_unxs_at_loaded() - 10u;
            }
            // Only avatars stamped at or after load time are moved, to 10 seconds before it, with
            // _insert_date rebuilt from the new value. Loaded at 1000, an avatar at 1005 becomes
            // 990 while one at 900 keeps 900.
            for (int i = 0; i < _st_avatar_list.Count; ++i)
            {
                if(_st_avatar_list[i]._insert_unxs >= util.get_server_unxs_at_loaded())
                {
                    _st_avatar_list[i]._insert_unxs = util.get_server_unxs_at_loaded() - 10u;
                    _st_avatar_list[i]._insert_date = util.unix_sec_to_date(_st_avatar_list[i]._insert_unxs);
                }
            }
        


            // Builds the group map from all books with the same strictly-higher-grade rule as
            // update_avatar_book; books whose index has no table row are skipped. The map is not
            // cleared first, so on a second load earlier picks stay unless a higher grade appears.
            for (int i = 0; i < _st_avatar_book_list.Count; ++i)
            {
                st_avatar_book tmp_avatar_book = _st_avatar_book_list[i];
                info_avatar _info_avatar = table_avatar.singleton.get_avatar((int)tmp_avatar_book._index);
                if (_info_avatar == null)
                {
                    continue;
                }

                // For a group already in the map, the stored entry's table row is fetched; if that
                // row has no table entry the new book is skipped instead of replacing it.
                if (_st_avatar_group_book_dic.ContainsKey(_info_avatar.info_set_group_id))
                {
                    info_avatar info_check_avatar = table_avatar.singleton.get_avatar((int)_st_avatar_group_book_dic[_info_avatar.info_set_group_id]._index);

                    if (info_check_avatar == null)
                    {
                        continue;
                    }

                    if (_info_avatar.info_grade > info_check_avatar.info_grade)
                    {
                        _st_avatar_group_book_dic[_info_avatar.info_set_group_id] = tmp_avatar_book;
                    }


                }
                else
                {
                    _st_avatar_group_book_dic.Add(_info_avatar.info_set_group_id, tmp_avatar_book);
                }
            }
        }

        /// <summary>
        /// Applies one dungeon reward in a fixed order: content granted by level-up rewards, then
        /// the raised caps, then the main content list, and finally the player update.
        /// </summary>
        public void sync_st_dungeon_reward(st_dungeon_reward _st_dungeon_reward, schedule.event_scheduler _event_scheduler)
        {
            Debug.Log("sync_st_dungeon_reward()");
            if (_st_dungeon_reward == null)
            {
                Debug.Log("_st_dungeon_reward is null");
                return;
            }
            if (_st_dungeon_reward._st_levelup_reward != null)
            {
                if (_st_dungeon_reward._st_levelup_reward._reward_list != null && 
                    0 < _st_dungeon_reward._st_levelup_reward._reward_list.Count)
                {
                    // Each level-up reward contributes its own gacha content list;
                    // sync_st_content_create_list ignores null or empty lists.
                    foreach (st_levelup_reward.reward _tmp_reward in _st_dungeon_reward._st_levelup_reward._reward_list) {
                        sync_st_content_create_list(_tmp_reward._gacha_st_content_create_list);
                    }
                }
                // A cap of 0 means no change. The new cap is written into the basis object that
                // the "STAMINA" coin holds, and is skipped if that coin was never registered.
                if (0 < _st_dungeon_reward._st_levelup_reward._max_stamina)
                {
                    game_coin _game_coin = _game_coin_mng.get_game_coin("STAMINA");
                    if (_game_coin != null)
                    {
                        _game_coin._st_game_coin_basis._max_charge_count = _st_dungeon_reward._st_levelup_reward._max_stamina;
                    }
                }
                if (0 < _st_dungeon_reward._st_levelup_reward._max_energy)
                {
                    game_coin _game_coin = _game_coin_mng.get_game_coin("ENERGY");
                    if (_game_coin != null)
                    {
                        _game_coin._st_game_coin_basis._max_charge_count = _st_dungeon_reward._st_levelup_reward._max_energy;
                    }
                }
                if (0 < _st_dungeon_reward._st_levelup_reward._max_honor_point)
                {
                    // The honor cap lives in the shared db basis info, not on any game_coin.
                    web.singleton._db_basis_info._max_honor_point_count = _st_dungeon_reward._st_levelup_reward._max_honor_point;
                }
            }
            // The main content list is synced after the level-up content, so the avatars and items
            // it creates are appended after those.
            sync_st_content_create_list(_st_dungeon_reward._st_content_create_list);

            // The player update runs last and gets the coin manager and scheduler so it can work
            // with the registered coins.
            if (_st_player != null && _st_dungeon_reward._st_player_update != null)
            {
                _st_player.set_st_player_update(_st_dungeon_reward._st_player_update, _game_coin_mng, _event_scheduler);
            }
        }

        /// <summary>
        /// Handles a reward the way sync_st_reward does for caps, player update and avatar exp, but
        /// syncs no content lists and does not cap avatar exp.
        /// </summary>
        public void sync_pass_ticket_st_reward(st_reward _st_reward, schedule.event_scheduler _event_scheduler)
        {
            Debug.Log("sync_st_reward()");
            if (_st_reward == null)
            {
                Debug.Log("_st_reward is null");
                return;
            }

            if (_st_reward._st_player_levelup_reward != null)
            {
                if (0 < _st_reward._st_player_levelup_reward._max_stamina)
                {
                    game_coin _game_coin = _game_coin_mng.get_game_coin("STAMINA");
                    if (_game_coin != null)
                    {
                        _game_coin._st_game_coin_basis._max_charge_count = _st_reward._st_player_levelup_reward._max_stamina;
                    }
                }
                if (0 < _st_reward._st_player_levelup_reward._max_energy)
                {
                    game_coin _game_coin = _game_coin_mng.get_game_coin("ENERGY");
                    if (_game_coin != null)
                    {
                        _game_coin._st_game_coin_basis._max_charge_count = _st_reward._st_player_levelup_reward._max_energy;
                    }
                }
                if (0 < _st_reward._st_player_levelup_reward._max_honor_point)
                {
                    web.singleton._db_basis_info._max_honor_point_count = _st_reward._st_player_levelup_reward._max_honor_point;
                }
            }

            if (_st_player != null && _st_reward._st_player_update != null)
            {
                _st_player.set_st_player_update(_st_reward._st_player_update, _game_coin_mng, _event_scheduler);
            }

            // Exp is granted only when the amount is positive and ids are listed; unknown ids are
            // skipped, and an id listed twice is granted twice. Here exp 100 plus 50 gives 150
            // even above the avatar's maximum.
            if (0 < _st_reward._inc_ava_exp && _st_reward._ava_id_list != null && 0 < _st_reward._ava_id_list.Count)
            {

                foreach (string _ava_id in _st_reward._ava_id_list)
                {
                    st_avatar _avatar = get_st_avatar(_ava_id);
                    if (_avatar != null)
                    {
                        _avatar._exp += (uint)_st_reward._inc_ava_exp;
                    }
                }
            }

        }

        /// <summary>
        /// Applies a general reward: caps first, then the level-up rank content and the reward
        /// package content, then the player update, then capped avatar exp.
        /// </summary>
        public void sync_st_reward(st_reward _st_reward, schedule.event_scheduler _event_scheduler)
        {
            Debug.Log("sync_st_reward()");
            if (_st_reward == null)
            {
                Debug.Log("_st_reward is null");
                return;
            }

            if (_st_reward._st_player_levelup_reward != null)
            {
                if (0 < _st_reward._st_player_levelup_reward._max_stamina)
                {
                    game_coin _game_coin = _game_coin_mng.get_game_coin("STAMINA");
                    if (_game_coin != null)
                    {
                        _game_coin._st_game_coin_basis._max_charge_count = _st_reward._st_player_levelup_reward._max_stamina;
                    }
                }
                if (0 < _st_reward._st_player_levelup_reward._max_energy)
                {
                    game_coin _game_coin = _game_coin_mng.get_game_coin("ENERGY");
                    if (_game_coin != null)
                    {
                        _game_coin._st_game_coin_basis._max_charge_count = _st_reward._st_player_levelup_reward._max_energy;
                    }
                }
                if (0 < _st_reward._st_player_levelup_reward._max_honor_point)
                {
                    web.singleton._db_basis_info._max_honor_point_count = _st_reward._st_player_levelup_reward._max_honor_point;
                }
            }
            // The rank reward content is synced before the package content, so its avatars and
            // items come first in the lists.
            sync_st_content_create_list(_st_reward._levelup_rank_reward_st_content_create_list);
            sync_st_content_create_list(_st_reward._reward_package_st_content_create_list);

            if (_st_player != null && _st_reward._st_player_update != null)
            {
                _st_player.set_st_player_update(_st_reward._st_player_update, _game_coin_mng, _event_scheduler);
            }

            // Each listed avatar found by id gets the exp added and is then clamped to its maximum
            // from util_avatar_stat.
            if (0 < _st_reward._inc_ava_exp && _st_reward._ava_id_list != null && 0 < _st_reward._ava_id_list.Count)
            {

                foreach (string _ava_id in _st_reward._ava_id_list)
                {
                    st_avatar _avatar = get_st_avatar(_ava_id);
                    if (_avatar != null)
                    {
                        _avatar._exp += (uint)_st_reward._inc_ava_exp;
                        int _max_exp = util_avatar_stat.get_max_exp(_avatar);
                        // With a maximum of 1000, exp 950 plus 80 gives 1030, which is clamped to
                        // 1000.
                        if (_max_exp < _avatar._exp)
                        {
                            _avatar._exp = (uint)_max_exp;
                        }
                    }
                }
            }

        }

        /**
         * @brief 모든 퀘스트 진척도 반영
         */
        public void update_reward_achieve()
        {
            // Rechecks every mission in _st_mission_list. A mission counts as done when progress
            // has reached the table goal and _reward_time is still null. Daily and duration
            // missions also need the player rank (from exp via mgr_obj) to be at least info_level;
            // missions without a table row are skipped.
            foreach (st_mission_info tmp in _st_mission_list)
            {
                info_achieve info_mission = table_achieve.singleton.find_info((int)tmp._id);
                if (info_mission == null)
                    continue;

                switch (info_mission.info_type)
                {
                    case e_achieve_type.Daily:
                        {
                            if (tmp._progress_value >= (ulong)info_mission.info_goal && tmp._reward_time == null)
                            {
                                int player_level = mgr_obj.singleton.getRank(web.singleton._user_info._exp);
                                if (info_mission.info_level <= player_level)
                                {
                                    bCompleteDailyMission = true;
                                }
                            }
                        }
                        break;
                    case e_achieve_type.Weekly:
                        {
                            // Weekly missions are not rank-checked here, although
                            // init_mission_info checks rank for them.
                            if (tmp._progress_value >= (ulong)info_mission.info_goal && tmp._reward_time == null)
                            {
                                bCompleteWeekMission = true;
                            }
                        }
                        break;
                    case e_achieve_type.Duration:
                        {
                            if (tmp._progress_value >= (ulong)info_mission.info_goal && tmp._reward_time == null)
                            {
                                int player_level = mgr_obj.singleton.getRank(web.singleton._user_info._exp);
                                if (info_mission.info_level <= player_level)
                                {
                                    // A duration mission also needs the mission named by
                                    // info_before to be present in the duration list and already
                                    // rewarded. Mission 12 with info_before 11 sets the flag only
                                    // when mission 11 has a reward time; if 11 is absent, nothing
                                    // is set.
                                    st_mission_info mission_data = web.singleton._user_info.find_mission_type(e_achieve_type.Duration, info_mission.info_before);
                                    if (mission_data != null && mission_data._reward_time != null)
                                    {
                                        bCompleteDurationMission = true;
                                    }
                                }
                            }
                        }
                        break;
                    case e_achieve_type.Event:
                        {
                            if (tmp._progress_value >= (ulong)info_mission.info_goal && tmp._reward_time == null)
                            {
                                bCompleteEventMission = true;
                            }
                        }
                        break;
                    default:
                        break;
                }
            }
        }

        /**
         * @brief 업적 진척도 갱신
         */
        public void update_achieve(st_mission_prog_info p_prog_info)
        {
            // First pass: only daily entries are upserted into _st_daily_mission_list. An existing
            // entry gets the new progress, otherwise a new entry with just id and progress is
            // added; new entries go to the daily list only, not to _st_mission_list.
            foreach (st_mission_prog_info.st_prog_info prog_info in p_prog_info._prog_list)
            {
                info_achieve info_mission = table_achieve.singleton.find_info((int)prog_info._id);
                if (info_mission == null)
                    continue;

                // Only daily progress is upserted in this pass; progress for other types is
                // applied only in the second pass, to missions already in _st_mission_list.
                if (info_mission.info_type == e_achieve_type.Daily)
                {
                    st_mission_info daily_data = web.singleton._user_info.find_mission_type(e_achieve_type.Daily, (int)prog_info._id);
                    if (daily_data == null)
                    {
                        st_mission_info new_daily_data = new st_mission_info();
                        new_daily_data._id = prog_info._id;
                        new_daily_data._progress_value = prog_info._progress_value;
                        _st_daily_mission_list.Add(new_daily_data);
                    }
                    else
                    {
                        daily_data._progress_value = prog_info._progress_value;
                    }
                }
            }

            // Second pass: every mission in _st_mission_list with a matching id takes the new
            // progress, and completion is judged from progress against the goal (plus rank and
            // prerequisite); _reward_time is not consulted here.
            foreach (st_mission_prog_info.st_prog_info prog_info in p_prog_info._prog_list)
            {
                foreach (st_mission_info mission_data in _st_mission_list)
                {
                    if (prog_info._id == mission_data._id)
                    {
                        mission_data._progress_value = prog_info._progress_value;
                        info_achieve info_mission = table_achieve.singleton.find_info((int)mission_data._id);
                        // Skips only this mission; the inner loop goes on with the rest of the
                        // list.
                        if (info_mission == null)
                            continue;
                        switch (info_mission.info_type)
                        {
                            case e_achieve_type.Daily:
                                {
                                    if (prog_info._progress_value >= (ulong)info_mission.info_goal)
                                    {
                                        int player_level = mgr_obj.singleton.getRank(web.singleton._user_info._exp);
                                        if (info_mission.info_level <= player_level)
                                        {
                                            bCompleteDailyMission = true;
                                        }
                                    }
                                }
                                break;
                            case e_achieve_type.Weekly:
                                {
                                    if (prog_info._progress_value >= (ulong)info_mission.info_goal)
                                    {
                                        bCompleteWeekMission = true;
                                    }
                                }
                                break;
                            case e_achieve_type.Duration:
                                {
                                    if (prog_info._progress_value >= (ulong)info_mission.info_goal)
                                    {
                                        int player_level = mgr_obj.singleton.getRank(web.singleton._user_info._exp);
                                        if (info_mission.info_level <= player_level)
                                        {
                                            st_mission_info data = web.singleton._user_info.find_mission_type(e_achieve_type.Duration, info_mission.info_before);
                                            if (data != null && data._reward_time != null)
                                            {
                                                bCompleteDurationMission = true;
                                            }
                                        }
                                    }
                                }
                                break;
                            case e_achieve_type.Event:
                                {
                                    if (prog_info._progress_value >= (ulong)info_mission.info_goal)
                                    {
                                        bCompleteEventMission = true;
                                    }
                                }
                                break;
                            default:
                                break;
                        }
                    }
                }
            }

            // Guide quests are recomputed after the progress values have changed.
            update_guide_quest();
        }

        /// <summary>
        /// 길잡이 퀘스트 업데이트
        /// </summary>
        public void update_guide_quest()
        {
            // Walks the daily table rows in the order their collection enumerates them, skipping
            // rows above the player's rank, rows with info_quick_btn 1 and free-stamina rows. A
            // rewarded daily mission is released from the slots; the first unrewarded one is set
            // and the loop stops, so this loop fills at most one slot per call.
            int player_level = mgr_obj.singleton.getRank(web.singleton._user_info._exp);
            foreach (info_achieve info_mission in table_achieve.singleton._dic_daily_info.Values)
            {
                if (info_mission.info_level > player_level)
                    continue;

                if (info_mission.info_quick_btn == 1)
                    continue;

                // Free-stamina dailies never become guide quests.
                if(info_mission.info_action_type == e_achieve_action_type.e_free_stamina)
                {
                    continue;
                }

                // Uses the daily list reached through web.singleton._user_info; an id with no
                // entry there counts as not rewarded and can be set.
                st_mission_info mission_data = web.singleton._user_info.find_mission_type(e_achieve_type.Daily, info_mission.info_id);
                if (mission_data != null && mission_data._reward_time != null)
                {
                    release_guide_quest(info_mission.info_id);
                    continue;
                }
                // The loop breaks after setting one quest whatever set_guide_quest returns.
                set_guide_quest(info_mission.info_id);
                break;
            }
            // Duration rows follow the same filters except the free-stamina one; rewarded missions
            // are released and the others are set until both slots are full.
            foreach (info_achieve info_mission in table_achieve.singleton._dic_con_info.Values)
            {
                if (info_mission.info_level > player_level)
                    continue;

                if (info_mission.info_quick_btn == 1)
                    continue;

                st_mission_info mission_data = web.singleton._user_info.find_mission_type(e_achieve_type.Duration, info_mission.info_id);
                if (mission_data != null && mission_data._reward_time != null)
                {
                    release_guide_quest(info_mission.info_id);
                    continue;
                }
                // Stops as soon as set_guide_quest reports that both slots are in use.
                if (set_guide_quest(info_mission.info_id))
                    break;
            }
        }

        /**
         * @brief 길잡이 퀘스트 등록
         */
        public bool set_guide_quest(int p_mission_id)
        {
            // Does not check whether the id is already held: with slot 1 holding 5 and slot 2
            // empty, setting 5 again puts 5 in slot 2 as well.
            if (_guide_quest_1 == 0)
                _guide_quest_1 = p_mission_id;
            else if (_guide_quest_2 == 0)
                _guide_quest_2 = p_mission_id;

            // Returns true whenever both slots are non-zero, including when they were already full
            // and nothing was written.
            if (_guide_quest_1 != 0 && _guide_quest_2 != 0)
                return true;
            return false;
        }

        /**
         * @brief 길잡이 퀘스트 삭제
         */
        public void release_guide_quest(int p_mission_id)
        {
            // Clears only the first slot holding the id and does not shift slot 2 up: slots (4,9)
            // released for 4 become (0,9), and the next set fills slot 1.
            if(_guide_quest_1 == p_mission_id)
                _guide_quest_1 = 0;
            else if(_guide_quest_2 == p_mission_id)
                _guide_quest_2 = 0;
        }

        /// <summary>
        /// Rebuilds all five mission lists from the server list and recomputes the completion
        /// flags; throws if p_lst_mission is null.
        /// </summary>
        public void init_mission_info(List<st_mission_info> p_lst_mission)
        {
            _st_daily_mission_list.Clear();
            _st_week_mission_list.Clear();
            _st_con_mission_list.Clear();
            _st_event_mission_list.Clear();
            _st_mission_list.Clear();
            // Missions with no table row are dropped from every list. A mission whose type is none
            // of the four still lands in _st_mission_list through the default branch.
            foreach (st_mission_info _tmp in p_lst_mission)
            {
                info_achieve info_mission = table_achieve.singleton.find_info((int)_tmp._id);
                if (info_mission == null)
                    continue;
                switch (info_mission.info_type)
                {
                    case e_achieve_type.Daily:
                        {
                            _st_daily_mission_list.Add(_tmp);
                            // Each mission is added to its typed list before its completion check,
                            // and the check reads the lists as filled so far.
                            if (_tmp._progress_value >= (ulong)info_mission.info_goal && _tmp._reward_time == null)
                            {
                                int player_level = mgr_obj.singleton.getRank(web.singleton._user_info._exp);
                                if (info_mission.info_level <= player_level)
                                {
                                    bCompleteDailyMission = true;
                                }
                            }                            
                        }
                        break;
                    case e_achieve_type.Weekly:
                        {
                            _st_week_mission_list.Add(_tmp);
                            if (_tmp._progress_value >= (ulong)info_mission.info_goal && _tmp._reward_time == null)
                            {
                                int player_level = mgr_obj.singleton.getRank(web.singleton._user_info._exp);
                                if (info_mission.info_level <= player_level)
                                {
                                    bCompleteWeekMission = true;
                                }
                            }                                
                        }
                        break;
                    case e_achieve_type.Duration:
                        {
                            _st_con_mission_list.Add(_tmp);
                            if (_tmp._progress_value >= (ulong)info_mission.info_goal && _tmp._reward_time == null)
                            {
                                int player_level = mgr_obj.singleton.getRank(web.singleton._user_info._exp);
                                if (info_mission.info_level <= player_level)
                                {
                                    // The duration list is still being filled, so a prerequisite
                                    // is found only if it came earlier in p_lst_mission: with [12
                                    // (before 11), 11 rewarded], mission 12 is checked before 11
                                    // has been added and does not set the flag.
                                    st_mission_info mission_data = web.singleton._user_info.find_mission_type(e_achieve_type.Duration, info_mission.info_before);
                                    if (mission_data != null && mission_data._reward_time != null)
                                    {
                                        bCompleteDurationMission = true;
                                    }
                                }
                            }                               
                        }
                        break;
                    case e_achieve_type.Event:
                        {
                            _st_event_mission_list.Add(_tmp);
                            if (_tmp._progress_value >= (ulong)info_mission.info_goal && _tmp._reward_time == null)
                            {
                                int player_level = mgr_obj.singleton.getRank(web.singleton._user_info._exp);
                                if (info_mission.info_level <= player_level)
                                {
                                    bCompleteEventMission = true;
                                }
                            }                                
                        }
                        break;
                    default:
                        break;
                }
                // Every mission with a table row is added here after its typed list, so both lists
                // share the same objects.
                _st_mission_list.Add(_tmp);
                
            }
            Debug.Log(string.Format("mission :{0}, {1}, {2}, {3}", _st_daily_mission_list.Count, _st_week_mission_list.Count, _st_con_mission_list.Count, _st_event_mission_list.Count));

            // update_guide_quest reads the typed lists, so it has to run after they are rebuilt.
            update_guide_quest();
        }

        /**
         * @brief info_mission 반환
         */
        public st_mission_info find_mission(int id)
        {
            // Searches the combined list; returns the first mission with that id, or null.
            foreach (st_mission_info _tmp in _st_mission_list)
            {
                if (_tmp._id == id)
                {
                    return _tmp;
                }
            }

            return null;
        }

        public st_mission_info find_mission_type(e_achieve_type p_type, int id)
        {
            // Picks the typed list for p_type; any other value leaves info_list null and the
            // foreach below throws NullReferenceException.
            List<st_mission_info> info_list = null;
            switch (p_type)
            {
                case e_achieve_type.Daily:
                    info_list = _st_daily_mission_list;
                    break;
                case e_achieve_type.Weekly:
                    info_list = _st_week_mission_list;
                    break;
                case e_achieve_type.Duration:
                    info_list = _st_con_mission_list;
                    break;
                case e_achieve_type.Event:
                    info_list = _st_event_mission_list;
                    break;
                default:
                    break;
            }
            // First mission with that id in the chosen list, or null when there is none.
            foreach(st_mission_info _tmp in info_list)
            {
                if(_tmp._id == id)
                {
                    return _tmp;
                }
            }
            return null;
        }

        /// <summary>
        /// A null or empty list does nothing; entries are applied in order and a null entry is
        /// logged and skipped without stopping the rest.
        /// </summary>
        public void sync_st_content_create_list(List<st_content_create> _list)
        {
            if (_list == null || _list.Count <= 0)
            {
                return;
            }
            foreach (st_content_create _st_content_create in _list)
            {
                sync_st_content_create(_st_content_create);
            }
        }

        /// <summary>
        /// Dispatches on the exact _type string; "COIN" and unknown types change nothing.
        /// </summary>
        public void sync_st_content_create(st_content_create _st_content_create)
        {
            if (_st_content_create == null)
            {
                Debug.LogError("_st_content_create is null");
                return;
            }
            switch (_st_content_create._type)
            {
                // The avatar is built by table_avatar from the content record; when creation
                // yields null nothing is added. The avatar is added to the list held by
                // web.singleton._user_info and its book and group entry are updated.
                case "AVATAR": {
                    st_avatar _st_avatar = table_avatar.singleton.create_avatar(_st_content_create);
                    if (_st_avatar != null)
                    {
                        Debug.Log(string.Format("add_avatar {0}, {1}, {2}", _st_avatar._id, _st_avatar._aid, _st_avatar._index));
                        web.singleton._user_info._st_avatar_list.Add(_st_avatar);
                        web.singleton._user_info.update_avatar_book(_st_avatar._index);
                    }
                    break;
                }
                case "ITEM": {
                    st_item _st_item = table_item.singleton.create_item(_st_content_create);
                    if (_st_item != null)
                    {
                        web.singleton._user_info._st_item_list.Add(_st_item);
                        web.singleton._user_info.add_item_book(_st_item._index);
                    }
                    break;
                }
                // An existing consumable has the granted count added; otherwise a new entry with
                // the code as index and the granted count is appended.
                case "CONSUME": {
                    st_consume_item _st_consume_item = get_st_consume_item(_st_content_create._code);
                    if (_st_consume_item == null)
                    {
                        _st_consume_item = new st_consume_item();
                        _st_consume_item._index = _st_content_create._code;
                        _st_consume_item._count = _st_content_create._count;
                        web.singleton._user_info._st_consume_item_list.Add(_st_consume_item);
                    }
                    else
                    {
                        _st_consume_item._count += _st_content_create._count;
                    }
                    break;
                }
                // Coins are not applied here; balances come from the player update in the sync_*
                // callers.
                case "COIN": {
                    break;
                }
                default:
                    break;
            }
        }

        /// <summary>
        /// Throws if _st_avatar_list is null; read calls this after loading avatars.
        /// </summary>
        public void build_avatar_default_weapon()
        {
            for(int i=0;i< _st_avatar_list.Count; ++i)
            {
                _st_avatar_list[i].build_default_weapon();
            }
        }

        /// <summary>
        /// With b_inc the incoming count is added to the held count; otherwise it replaces it. A
        /// null or empty list does nothing.
        /// </summary>
        public void update_st_consume_item_list(List<st_consume_item> _list,bool b_inc = false)
        {
            if (_list == null || _list.Count <= 0)
            {
                return;
            }
            foreach (st_consume_item _st_consume_item in _list)
            {
                st_consume_item _st_consume_item_holding = get_st_consume_item(_st_consume_item._index);
                if (_st_consume_item_holding == null)
                {
                    _st_consume_item_holding = new st_consume_item();
                    _st_consume_item_holding._index = _st_consume_item._index;
                    // For a new entry a negative result is clamped to 0 before the entry is
                    // appended.
                    _st_consume_item_holding._count = b_inc? ((int)_st_consume_item_holding._count + (int)_st_consume_item._count): (int)_st_consume_item._count;
                    if (_st_consume_item_holding._count < 0)
                    {
                        _st_consume_item_holding._count = 0;
                    }
                    web.singleton._user_info._st_consume_item_list.Add(_st_consume_item_holding);
                }
                else
                {
                    _st_consume_item_holding._count = b_inc ? ((int)_st_consume_item_holding._count + (int)_st_consume_item._count) : (int)_st_consume_item._count;
                }
                // Any entry left at 0 or below is removed, so a clamped new entry is removed right
                // after being added. Held 5 set to 0, or held 5 plus -7, both remove the entry.
                if(_st_consume_item_holding._count <= 0) {
                    _st_consume_item_list.Remove(_st_consume_item_holding);
                }
                if (_st_consume_item_holding != null)
                {
                    // The log line shows the incoming index and count, not the resulting count.
                    Debug.Log(string.Format("update_consume_item[{0}] {1}, {2}", b_inc?"inc":"set", _st_consume_item._index, _st_consume_item._count));
                }
            }
        }

        /// <summary>
        /// Returns false without looking at any state.
        /// </summary>
        public bool is_not_enough_avatar_inven()
        {
            return false;
        }

        public bool is_not_enough_item_inven()
        {
            return false;
        }

        /// <summary>
        /// Result is the OR of the two checks above; since both return false, this returns false.
        /// </summary>
        public bool is_not_enough_inven()
        {
            bool avatar_flag = is_not_enough_avatar_inven();

            int _cur_item_ea = util_user_data.get_current_holding_amount_of_items();
            int _max_item_ea = util_user_data.get_current_max_item_count();
            
            bool item_flag = is_not_enough_item_inven();
            Debug.Log("return " + (avatar_flag || item_flag));
            if (avatar_flag || item_flag)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns e_none when no player or quest info is loaded; otherwise asks quest_info.
        /// </summary>
        public e_quest_end_type get_complete_quest_end_type(uint _quest_info_id)
        {
            if (_st_player == null || _st_player._quest_info == null)
            {
                return e_quest_end_type.e_none;
            }
            return _st_player._quest_info.get_complete_quest_end_type(_quest_info_id);
        }

        /// <summary>
        /// Null-safe accessor; returns null when no player or ticket is loaded.
        /// </summary>
        public st_ticket get_st_ticket()
        {
            if (_st_player == null || _st_player._st_ticket == null)
            {
                return null;
            }
            return _st_player._st_ticket;
        }

        /// <summary>
        /// Both the charge and the exchange record are refreshed against the same begin time from
        /// the shop basis info; nothing happens without a player or VIP record.
        /// </summary>
        public void refresh_vip_purchase()
        {
            if (_st_player == null || _st_player._st_vip == null)
            {
                return;
            }
             _st_player._st_vip._charge_st_event_record.refresh_info(web.singleton._db_basis_info._shop_basis_info._vip_purchase_refresh_begin_unxs);
            _st_player._st_vip._exchange_st_event_record.refresh_info(web.singleton._db_basis_info._shop_basis_info._vip_purchase_refresh_begin_unxs);
        }

        /// <summary>
        /// Starts from the current events of the given type in the event basis info and keeps each
        /// one unless the player has a record for it that is not available. Events with no player
        /// record are kept. Returns null when the basis gives null, and throws if _st_player is
        /// null.
        /// </summary>
        public List<info_event> get_current_available_event_info_list(string _event_type)
        {
            List<info_event> _info_event_list = web.singleton._db_basis_info._event_basis_info.get_current_event_info_list(_event_type);
            if (_info_event_list == null)
            {
                Debug.Log("_info_event_list is null");
                return null;
            }
            List<info_event> _info_event_list_tmp = new List<info_event>();
            foreach (info_event _tmp in _info_event_list)
            {
                st_event _st_event = _st_player._event_info.get_st_event((uint)_tmp.info_id);
                // A missing player record counts as available; only an existing record can exclude
                // the event.
                if (_st_event != null && !_st_event.is_available())
                {
                    continue;
                }
                _info_event_list_tmp.Add(_tmp);
            }
            return _info_event_list_tmp;
        }

        /// <summary>
        /// Same filter as get_current_available_event_info_list, but a player record excludes the
        /// event only when its _info_event is not in its event period.
        /// </summary>
        public List<info_event> get_current_in_event_info_list(string _event_type)
        {
            List<info_event> _info_event_list = web.singleton._db_basis_info._event_basis_info.get_current_event_info_list(_event_type);
            if (_info_event_list == null)
            {
                Debug.Log("_info_event_list is null");
                return null;
            }
            List<info_event> _info_event_list_tmp = new List<info_event>();
            foreach (info_event _tmp in _info_event_list)
            {
                st_event _st_event = _st_player._event_info.get_st_event((uint)_tmp.info_id);
                if (_st_event != null && !_st_event._info_event.is_in_event())
                {
                    continue;
                }
                _info_event_list_tmp.Add(_tmp);
            }
            return _info_event_list_tmp;
        }

        /// <summary>
        /// Null-safe delegation to the player's event info.
        /// </summary>
        public st_event get_st_event(uint _event_info_id)
        {
            if (_st_player == null || _st_player._event_info == null)
            {
                return null;
            }
            return _st_player._event_info.get_st_event(_event_info_id);
        }

        /// <summary>
        /// Without a player or event info the event is dropped silently.
        /// </summary>
        public void add_st_event(st_event _st_event)
        {
            if (_st_player == null || _st_player._event_info == null)
            {
                return;
            }
            _st_player._event_info.add_st_event(_st_event);
        }

        /// <summary>
        /// First skill whose _index matches, or null for a null or empty list.
        /// </summary>
        public st_skill get_st_skill(uint _skill_info_id)
        {
            if (_st_skill_list == null || _st_skill_list.Count <= 0)
            {
                return null;
            }
            return _st_skill_list.Find(delegate (st_skill _st_skill)
            {
                return _skill_info_id == _st_skill._index;
            });
        }

        /// <summary>
        /// A skill missing from the player's skill list is left alone.
        /// </summary>
        public void do_levelup_skill(uint p_skill_id)
        {
            st_skill skill = get_st_skill(p_skill_id);
            if (skill != null)
            {
                // The level goes up by exactly one, from 4 to 5 for example.
                uint _level = skill._level;
                _level++;
                skill._level = _level;
                // Stats are rebuilt from the new level before that level is saved through
                // mgr_storage.
                build_skill_stat(p_skill_id, skill._level);
                mgr_storage.singleton.set_skill_level(p_skill_id, (int)skill._level);
            }
        }

        /// <summary>
        /// Recomputes a skill's attack and heal values from its table row and a level weight row.
        /// Does nothing when the skill has no table row or is not in the player's skill list.
        /// </summary>
        public void build_skill_stat(uint p_skill_id, float _lvl_skill)
        {
            info_skill _info_skill = table_skill.singleton.find_data((int)p_skill_id);
            if (_info_skill == null)
            {
                return;
            }
            info_avatar_level _info_avatar_level = table_avatar.singleton.find_avatar_level(_info_skill.info_weight_lv_id);
            // Level 1 gives factor 0, so the base values apply unchanged.
            float fTemp = _lvl_skill - 1;
            st_skill skill = get_st_skill(p_skill_id);
            if (skill != null)
            {
                if (_info_avatar_level == null)
                {
                    skill._final_attack_power = _info_skill.info_attack_power;
                    skill._add_hp = _info_skill.info_re_hp;
                }
                else
                {
                    // Base plus base times (level - 1) times the weight: base 100, level 3 and
                    // info_ATK 0.1 give 100 + 100 * 2 * 0.1 = 120. Without a weight row the code
                    // above keeps the base values at any level.
                    skill._final_attack_power = _info_skill.info_attack_power + _info_skill.info_attack_power * fTemp * _info_avatar_level.info_ATK;
                    skill._add_hp = _info_skill.info_re_hp + _info_skill.info_re_hp * fTemp * _info_avatar_level.info_HP;
                }
            }
        }

        /// <summary>
        /// For a known skill only the level is copied and its stats are not rebuilt; an unknown
        /// skill object is added as is, creating the list if needed.
        /// </summary>
        public void update_st_skill(st_skill _st_skill)
        {
            st_skill _cur_skill = get_st_skill(_st_skill._index);
            if (_cur_skill != null)
            {
                _cur_skill._level = _st_skill._level;
            }
            else
            {
                if (_st_skill_list == null)
                {
                    _st_skill_list = new List<st_skill>();
                }
                _st_skill_list.Add(_st_skill);
            }
        }

        /// <summary>
        /// Builds one party from a list of serialized avatar records, appends the created avatars
        /// to _st_avatar_list, adds the party to the player's party list and makes it the current
        /// team.
        /// </summary>
        public void read_pvp_avatars(int leader_idx, List<object> avatar_list, int team = 0, uint id_base = 0)
        {
            // An empty list or a negative leader index logs an error and returns before anything
            // changes; a null avatar_list throws at this check.
            if (avatar_list.Count == 0)
            {
                Debug.LogError("avatar_list is empty");
                return;
            }
            if (leader_idx < 0)
            {
                Debug.LogError("leader_idx is invalid. leader_idx:" + leader_idx);
                return;
            }
            if (_st_player._st_party_list == null)
            {
                _st_player._st_party_list = new List<st_party>();
            }

            st_party _st_party = new st_party();
            _st_party._team = (uint)team;//저장 값
            _st_party._array = new List<string>();//저장 값
            // Writes the team number into _st_player as a string, so the player must already
            // exist.
            _current_party_team = _st_party._team;

            if (_st_avatar_list == null)
            {
                _st_avatar_list = new List<st_avatar>();//실제 사용
            }

            // Ids and inventory positions count up from id_base + 1: id_base 100 with three
            // records gives "101", "102" and "103".
            uint _tmp_id_base = id_base + 1;
            uint _tmp_inventory_pos = id_base + 1;
            uint _list_index = 0;
            foreach (object _list in avatar_list)
            {
                st_pvp_avatar _st_pvp_avatar = new st_pvp_avatar();
                _st_pvp_avatar.read((List<object>)_list);
                st_avatar _find_st_avatar = _st_pvp_avatar.create_st_avatar(_aid, _tmp_id_base.ToString(), _tmp_inventory_pos.ToString());
                _tmp_id_base = _tmp_id_base + 1;
                _tmp_inventory_pos = _tmp_inventory_pos + 1;
                _st_party._array.Add(_find_st_avatar._id);
                _st_avatar_list.Add(_find_st_avatar);
                // The leader is the avatar at position leader_idx; an index past the end of the
                // list leaves _leader_id unset.
                if (_list_index == leader_idx)
                {
                    _st_party._leader_id = _find_st_avatar._id;
                }
                _list_index = _list_index + 1;
            }
            // Runs after all members are in _array, so the leader is looked up in the complete
            // party. An existing party with the same team number is not removed.
            _st_party.refresh_leader_index();
            _st_player._st_party_list.Add(_st_party);
            
        }

        /// <summary>
        /// Fills the state from a parsed dictionary. Each avatar and item gets the player's _aid
        /// before its own read, so without a "player" key the existing _st_player must already be
        /// set. Avatar and item lists are replaced only when their arrays are non-empty.
        /// </summary>
        public void read(Dictionary<string, object> _dic)
        {
            object _test_dic = null;
            if (_dic.TryGetValue("player", out _test_dic))
            {
                _st_player = new st_player();
                _st_player.read((Dictionary<string, object>)_test_dic);
            }
            // An empty or absent "avatars" array keeps the previous avatar list.
            List<object> _json_array_avatars = json_dic_parse.parse_list("avatars", _dic);
            if (_json_array_avatars != null && 0 < _json_array_avatars.Count)
            {
                _st_avatar_list = new List<st_avatar>();
                foreach (object _dic_avatar in _json_array_avatars)
                {
                    st_avatar _st_avatar = new st_avatar();
                    _st_avatar._aid = _st_player._aid;
                    _st_avatar.read((Dictionary<string, object>)_dic_avatar);
                    _st_avatar_list.Add(_st_avatar);
                }
            }
            List<object> _json_array_items = json_dic_parse.parse_list("items", _dic);
            if (_json_array_items != null && 0 < _json_array_items.Count)
            {
                _st_item_list = new List<st_item>();
                foreach (object p_test1 in _json_array_items)
                {
                    Dictionary<string, object> _dic_item = (Dictionary<string, object>)p_test1;
                    st_item _st_item = new st_item();
                    _st_item._aid = _st_player._aid;
                    _st_item.read(_dic_item);
                    _st_item_list.Add(_st_item);
                }
            }
            // "consume_items" is an object mapping index strings to counts, so {"301": 5} yields
            // index 301 with count 5; uint.Parse and int.Parse throw on non-numeric keys or
            // values.
            Dictionary<string, object> _json_array_consume_items = json_dic_parse.parse_dic("consume_items", _dic);
            if (_json_array_consume_items != null && 0 < _json_array_consume_items.Count)
            {
                _st_consume_item_list = new List<st_consume_item>();
                foreach (KeyValuePair<string, object> p_test2 in _json_array_consume_items)
                {
                    st_consume_item _st_consume_item = new st_consume_item();
                    // Throws on a key that is not a decimal number within uint range.
                    _st_consume_item._index = uint.Parse(p_test2.Key);
                    _st_consume_item._count = int.Parse(p_test2.Value.ToString());

                    _st_consume_item_list.Add(_st_consume_item);
                }
            }
            object _test_dic2 = null;
            if (_dic.TryGetValue("rvr", out _test_dic2))
            {
                _st_rvr = new st_rvr();
                _st_rvr.read((Dictionary<string, object>)_test_dic2);
            }

            // pvp2 is parsed on every call, so _st_party_pvp is overwritten with whatever
            // parse_ipacket returns even when the key is absent.
            _st_party_pvp = json_dic_parse.parse_ipacket<st_party>("pvp2", _dic);
            build_avatar_default_weapon();
        }
        /// <summary>
        /// Ignored when no player is loaded.
        /// </summary>
        public void change_account_id(string _account_id)
        {
            if (_st_player != null)
            {
                _st_player._account_id = _account_id;
            }
        }



        /// <summary>
        /// Counts guild avatars whose _id is not string.Empty; a null _id still counts. The list
        /// must be non-null, and reset_guild sets it to null.
        /// </summary>
        public int get__st_guild_avatar_list_count()
        {
            int p_count = 0;

            foreach (st_guild_avatar _tmp in _st_guild_avatar_list)
            {
                // Only the empty string is treated as an empty slot.
                if (_tmp._id != string.Empty)
                {
                    p_count++;
                }
            }
            return p_count;
        }

        /// <summary>
        /// Counts skills whose state is EQUIP; _st_skill_list must be non-null, as set by init or
        /// update_st_skill.
        /// </summary>
        public int equip_skill_count()
        {
            int p_count = 0;

            foreach (st_skill _tmp in _st_skill_list)
            {
                if(_tmp._cur_state == e_equip_state.EQUIP)
                {
                    p_count++;
                }
            }
            return p_count;
        }
    }
}
