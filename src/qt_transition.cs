/*
 * Runs one stage of a quest as a tree of qt_condi conditions. check_rule walks _condi in order
 * through check_rule_sub, and the first visit to each condition, detected through _dic_complete,
 * starts what it waits for: spawning characters, requesting a dialog, placing a trigger, ordering
 * a move or applying a one-shot cue. Characters and objects spawned here are registered through
 * add_delete so clear_all_del_obj can remove them later. calc_perform and calc_perform_resurgent
 * keep the kill tallies that hunt conditions read. clear_info resets the tallies, the first-visit
 * marks and every condition, so the stage can run again from its start.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class qt_transition : MonoBehaviour
{
	public List<int> m_pool_create = new List<int>();

	public int _index;

	public float _holding_time;

	public bool _random;

	public int _nex_trans = -1;

	public string _str_nav_table;

	public int _msg_start;

	public int[] _block;

	/// <summary>
	/// The stage's main conditions, checked in order by check_rule; build_external_condi and
	/// clear_condi also walk them with all their descendants.
	/// </summary>
	public qt_condi[] _condi;

	public qt_condi _condi_end;

	public qt_condi _condi_start;

	public qt_condi _condi_complete;

	public qt_condi _condi_fail_complete;

	public qt_condi _condi_e_end;

	public qt_condi _condi_e_start;

	public qt_condi _condi_e_complete;

	public qt_condi _condi_e_fail_complete;

	/// <summary>
	/// Conditions of the completion step, checked by check_complete; is_exist_condi_complete
	/// reports whether there are any.
	/// </summary>
	public qt_condi[] _condi_p_complete;

	/// <summary>
	/// Fail conditions; check_fail reports failure as soon as any one of them has passed.
	/// </summary>
	public qt_condi[] _fail_condi;

	public int _comment_index;

	/// <summary>
	/// Every condition in the trees of _condi flagged _external_input, gathered parent before
	/// children by build_external_condi.
	/// </summary>
	public List<qt_condi> _lst_external = new List<qt_condi>();

	public int _kill_count;

	/// <summary>
	/// Counts of enemy and friendly kills from calc_perform, lowered again by
	/// calc_perform_resurgent but never below zero; the _e_kill_count hunt reads the enemy count.
	/// </summary>
	public int _cnt_enemy;

	public int _cnt_friend;

	public int _blue_kill_point;

	public int _red_kill_point;

	/// <summary>
	/// Callback handed to mgr_dgs with each dialog request made by a dialog or talk condition.
	/// </summary>
	public query_dgs_load _cb_dgs_load;

	/// <summary>
	/// Set to ask for build_external_condi on the next Update, which then clears the flag again.
	/// </summary>
	public bool _b_build_external;

	/// <summary>
	/// When set, clear_all_del_obj removes only dead characters and keeps everything else
	/// registered.
	/// </summary>
	public bool _b_delete_dead_obj;

	/// <summary>
	/// The quest running this stage; it supplies the quest form, the quest id and set_transition.
	/// </summary>
	public obj_quest _owner;

	/// <summary>
	/// First-visit marks per condition: absent until is_complete_condition first sees the
	/// condition, then present until clear_info empties the dictionary.
	/// </summary>
	private Dictionary<qt_condi, int> _dic_complete;

	public bool _skip_clear_skill_scene_effect;

	/// <summary>
	/// Objects made for conditions, such as triggers, destroyed by clear_all_del_obj when it
	/// deletes everything.
	/// </summary>
	public List<GameObject> _lst_delete = new List<GameObject>();

	/// <summary>
	/// Characters registered by add_delete, each at most once; removed by clear_all_del_obj and
	/// counted by get_current_enemy_count.
	/// </summary>
	public List<obj_container> _lst_delete_con = new List<obj_container>();

	/// <summary>
	/// Scratch list for clear_all_del_obj, since _lst_delete_con cannot change while it is being
	/// enumerated.
	/// </summary>
	public List<obj_container> _lst_delete_temp = new List<obj_container>();

	public List<obj_container> _lst_req_temp = new List<obj_container>();

	/// <summary>
	/// Scratch list reused by get_count_alive_player and cleared before each use.
	/// </summary>
	public List<obj_container> _lst_temp = new List<obj_container>();

	/// <summary>
	/// With _b_delete_dead_obj unset, this decides whether clear_all_del_obj deletes anything at
	/// all.
	/// </summary>
	public bool _b_delete_obj = true;

	/// <summary>
	/// Results keyed by npc code, read by get_perform_result_by_npc_code and emptied by clear_info.
	/// </summary>
	private Dictionary<int, perform_result> _dic_perform = new Dictionary<int, perform_result>();

	/// <summary>
	/// Tallies filed by condition type, each entry holding a code and a count; calc_perform adds to
	/// them and get_perform_result reads them.
	/// </summary>
	private MultiDictionary<e_qt_condi, perform_result> _mdic_perform = new MultiDictionary<e_qt_condi, perform_result>();

	private List<info_enemy_package> _lst_enemy_package = new List<info_enemy_package>();

	/// <summary>
	/// The enemy team data last picked by create_team_pvp_char, kept even when that call then
	/// fails.
	/// </summary>
	public qt_team_data _dat_team_pvp_enemy;

	/// <summary>
	/// Team index of the player's side set by create_team_pvp_my_char; -1 until one has run.
	/// </summary>
	public int _idx_team_pvp_friend = -1;

	private List<obj_container> _lst_add_buff_con = new List<obj_container>();

	private void Awake()
	{
		// _dic_complete exists only from Awake on, so is_complete_condition and clear_info rely on
		// Awake having run first.
		this._dic_complete = new Dictionary<qt_condi, int>();
	}

	private void Start()
	{
	}

	private void Update()
	{
		// Building the list waits for the frame after the flag is set; clearing the flag keeps it
		// to one build per request.
		if (this._b_build_external)
		{
			this.build_external_condi();
			this._b_build_external = false;
		}
	}

	public void build_external_condi()
	{
		// Depth first: each condition is added before its children, which build_exteranl_sub adds
		// recursively at any depth.
		int num = this._condi.Length;
		if (num == 0)
		{
			return;
		}
		for (int i = 0; i < num; i++)
		{
			qt_condi qt_condi = this._condi[i];
			if (qt_condi._external_input)
			{
				this._lst_external.Add(qt_condi);
			}
			this.build_exteranl_sub(qt_condi);
		}
	}

	public void build_exteranl_sub(qt_condi p_condi)
	{
		// A condition without children ends the recursion here.
		int num = p_condi._child_condi.Length;
		if (num == 0)
		{
			return;
		}
		for (int i = 0; i < num; i++)
		{
			qt_condi qt_condi = p_condi._child_condi[i];
			if (qt_condi._external_input)
			{
				this._lst_external.Add(qt_condi);
			}
			this.build_exteranl_sub(qt_condi);
		}
	}

	public void set_pos_info_to_blackboard()
	{
	}

	public void set_active_block()
	{
	}

	public void clear_info()
	{
		this._dic_perform.Clear();
		this._mdic_perform = new MultiDictionary<e_qt_condi, perform_result>();
		// Emptying the first-visit marks makes the next check of every condition count as its
		// first visit again, so spawns, dialogs and triggers are started anew.
		this._dic_complete.Clear();
		this._kill_count = 0;
		this._cnt_enemy = 0;
		this._cnt_friend = 0;
		// Resets every condition of _condi together with all its descendants.
		this.clear_condi();
	}

	private void qt_query_arrive(obj_container p_con, e_event_move p_evt, Vector3 p_v_target)
	{
		if (null == p_con)
		{
			return;
		}
	}

	private bool is_complete_condition(qt_condi p_condi, out int p_exist)
	{
		// The first call for a condition finds no key, stores 0 and returns false; every later
		// call finds the key, stores 1 and returns true, until clear_info empties the dictionary.
		// p_exist mirrors the result.
		if (this._dic_complete.ContainsKey(p_condi))
		{
			p_exist = 1;
			this._dic_complete[p_condi] = p_exist;
			return true;
		}
		p_exist = 0;
		this._dic_complete[p_condi] = p_exist;
		return false;
	}

	public perform_result get_perform_result(e_qt_condi p_type, int p_code)
	{
		List<perform_result> list = this._mdic_perform[p_type];
		// Returns the first entry under p_type whose code matches, else null; a code tallied under
		// another type is not found.
		foreach (perform_result current in list)
		{
			if (current._code == p_code)
			{
				return current;
			}
		}
		return null;
	}

	public perform_result get_perform_result_by_npc_code(int p_npc_code)
	{
		// Null when no result is kept for the code.
		if (this._dic_perform.ContainsKey(p_npc_code))
		{
			return this._dic_perform[p_npc_code];
		}
		return null;
	}

	/// <summary>
	/// The player's living team members plus the living friendly characters of the quest.
	/// </summary>
	public int get_count_alive_player()
	{
		int num = 0;
		obj_control self_control = mgr_obj.singleton.get_self_control();
		// Without a self control or an active team, the team part counts 0 and only the friendly
		// quest characters are counted.
		if (null != self_control && self_control.get_active_avatar_team() != null)
		{
			num = self_control.get_active_avatar_team().get_alive_team_members();
		}
		this._lst_temp.Clear();
		// _lst_temp is a shared scratch list, so its contents hold only until the next call.
		mgr_quest.singleton.get_char_no_dead_by_friendship(e_friendship._e_friend, ref this._lst_temp);
		return num + this._lst_temp.Count;
	}

	/// <summary>
	/// Tallies one kill or count. If an entry with the same code exists under p_type its count
	/// grows; otherwise a new entry is filed under p_type.
	/// </summary>
	public void calc_perform(e_friendship p_e_friend, e_qt_condi p_type, int p_code, int p_count)
	{
		// Friendships other than enemy and friend change neither counter but still file the tally.
		if (p_e_friend == e_friendship._e_enemy)
		{
			this._cnt_enemy++;
		}
		else if (p_e_friend == e_friendship._e_friend)
		{
			this._cnt_friend++;
		}
		List<perform_result> list = this._mdic_perform[p_type];
		bool flag = false;
		// Example: calc_perform(enemy, hunt, 101, 1) called twice leaves _cnt_enemy at 2 and a
		// single entry for code 101 with count 2.
		foreach (perform_result current in list)
		{
			if (current._code == p_code)
			{
				current._count += p_count;
				flag = true;
				break;
			}
		}
		if (flag)
		{
			return;
		}
		// No entry with this code yet: a new one starts at p_count with _type 0.
		perform_result perform_result = new perform_result();
		perform_result._type = 0;
		perform_result._code = p_code;
		perform_result._count = p_count;
		this._mdic_perform.Add(p_type, perform_result);
	}

	public void calc_perform_resurgent(e_friendship p_e_friend, e_qt_condi p_type, int p_code, int p_count)
	{
		// Reverses a kill: a counter already at zero ends the call with the tallies untouched.
		if (p_e_friend == e_friendship._e_enemy)
		{
			if (this._cnt_enemy <= 0)
			{
				return;
			}
			this._cnt_enemy--;
		}
		else if (p_e_friend == e_friendship._e_friend)
		{
			if (this._cnt_friend <= 0)
			{
				return;
			}
			this._cnt_friend--;
		}
		List<perform_result> list = this._mdic_perform[p_type];
		// Each entry with the code and a count above zero is reduced by p_count; the first such
		// entry found at zero or below ends the call.
		foreach (perform_result current in list)
		{
			if (current._code == p_code)
			{
				if (current._count <= 0)
				{
					return;
				}
				current._count -= p_count;
			}
		}
	}

	public void create_npc_rnd_pos(qt_condi p_condi)
	{
	}

	public void create_npc(qt_condi p_condi)
	{
		// The spawn index comes from slot _count of the condition, which the caller steps through
		// _lst_tf_index.
		int index = p_condi._lst_tf_index[p_condi._count];
		int num = 0;
		// Only _e_complete_create conditions yield a resource; any other type, or a slot whose
		// resource is 0, spawns nothing.
		if (p_condi._type == e_qt_condi._e_complete_create)
		{
			num = p_condi.get_res_lst(p_condi._count);
		}
		if (num == 0)
		{
			return;
		}
		obj_container obj_container = null;
		// Enemy-table spawns use the avatar path only when the owning quest's _test_enemy_avatar
		// is set; every other create type always uses it.
		if (p_condi._type_create == e_sub_create._e_tbl_enemy)
		{
			if (this._owner._test_enemy_avatar)
			{
				obj_container = mgr_quest.singleton.create_char_by_avatar(num, p_condi._e_friendship, p_condi._tf_group, index, null);
			}
			else
			{
				obj_container = mgr_quest.singleton.create_char(num, p_condi._e_friendship, p_condi._tf_group, index, null);
			}
		}
		else
		{
			obj_container = mgr_quest.singleton.create_char_by_avatar(num, p_condi._e_friendship, p_condi._tf_group, index, null);
		}
		if (null != obj_container && p_condi._state != StateID.NullStateID)
		{
			obj_container.set_load_next_ai_state(p_condi._state);
		}
		if (null != obj_container && p_condi._b_start_ani)
		{
			obj_container.set_start_anim(p_condi._type_start_ani, p_condi._start_ani_idx);
		}
		if (null != obj_container)
		{
			// Invincibility is set per slot, from the condition's boolean list at the same _count.
			bool lst_boolean = p_condi.get_lst_boolean(p_condi._count);
			obj_container.set_invincibility(lst_boolean);
			p_condi.add_container(obj_container);
			// Friendly characters with skills register their active and assistant skills with the
			// blackboard.
			if (obj_container.get_friend_ship() == e_friendship._e_friend && null != obj_container._skill)
			{
				if (obj_container._skill._active != null)
				{
					mgr_blackboard.singleton.add_use_skill(obj_container._skill._active);
				}
				if (obj_container._skill._assistant != null)
				{
					mgr_blackboard.singleton.add_use_skill(obj_container._skill._assistant);
				}
				mgr_blackboard.singleton.add_use_skill_for_test_skill(obj_container);
			}
			obj_container.rebuild_buff();
			if (p_condi._respawn)
			{
				obj_container.request_respawn();
			}
			// Registering for deletion lets clear_all_del_obj remove the character together with
			// the stage.
			this.add_delete(obj_container);
			// Friends and enemies are also handed to mgr_prologue; enemies also join the
			// blackboard's preview list, and bosses are enlarged.
			if (obj_container.get_friend_ship() == e_friendship._e_friend)
			{
				mgr_prologue.singleton.add_tut_friend(obj_container);
			}
			else if (obj_container.get_friend_ship() == e_friendship._e_enemy)
			{
				mgr_blackboard.singleton._lst_con_preview.Add(obj_container);
				if (obj_container.is_boss())
				{
					obj_container.set_expand_boss_size();
				}
				mgr_prologue.singleton.add_tut_enermy(obj_container);
			}
			obj_container._hold_hp = p_condi._hold_hp;
		}
		else
		{
			// A failed creation is only logged with its resource; nothing is added to the
			// condition or registered for deletion.
			Debug.Log("create_npc ---------------> null " + num);
		}
	}

	public void add_rule_result(int p_obj_id)
	{
	}

	public rule_result get_rule_result(int p_obj_id)
	{
		return null;
	}

	public void clear_condi()
	{
		int num = this._condi.Length;
		// Null top-level entries are skipped; each other condition is cleared, then every
		// descendant through clear_condi_sub.
		for (int i = 0; i < num; i++)
		{
			qt_condi qt_condi = this._condi[i];
			if (qt_condi == null)
			{
				continue;
			}
			qt_condi.clear_info();
			for (int j = 0; j < qt_condi._child_condi.Length; j++)
			{
				qt_condi qt_condi2 = qt_condi._child_condi[j];
				this.clear_condi_sub(qt_condi2);
			}
		}
	}

	public void clear_condi_sub(qt_condi p_condi)
	{
		// Null children are skipped here, so clear_condi can pass them on unchecked.
		if (p_condi == null)
		{
			return;
		}
		p_condi.clear_info();
		for (int i = 0; i < p_condi._child_condi.Length; i++)
		{
			qt_condi qt_condi = p_condi._child_condi[i];
			this.clear_condi_sub(qt_condi);
		}
	}

	public void add_delete(obj_container p_val)
	{
		// A container already registered is ignored, so it enters mgr_quest's _lst_inst_create at
		// most once from here.
		if (this._lst_delete_con.Contains(p_val))
		{
			return;
		}
		mgr_quest.singleton._lst_inst_create.Add(p_val);
		this._lst_delete_con.Add(p_val);
	}

	public void add_delete(GameObject p_obj)
	{
		// Objects are only listed here; clear_all_del_obj destroys them when it deletes
		// everything.
		if (this._lst_delete.Contains(p_obj))
		{
			return;
		}
		this._lst_delete.Add(p_obj);
	}

	public void clear_all_del_obj()
	{
		// Two modes: with _b_delete_dead_obj only dead characters go and the objects in
		// _lst_delete stay; otherwise, when _b_delete_obj is set, every object and character goes
		// and both lists are emptied. With both unset nothing happens.
		if (this._b_delete_dead_obj)
		{
			this._lst_delete_temp.Clear();
			foreach (obj_container current in this._lst_delete_con)
			{
				if (null != current && current.is_dead())
				{
					this._lst_delete_temp.Add(current);
					mgr_blackboard.singleton.remove_container(current);
					mgr_quest.singleton.remove_char(current);
				}
			}
			// Dead characters leave _lst_delete_con in a second pass, because a list cannot change
			// during its own foreach.
			foreach (obj_container current2 in this._lst_delete_temp)
			{
				if (null != current2)
				{
					this._lst_delete_con.Remove(current2);
				}
			}
			return;
		}
		if (!this._b_delete_obj)
		{
			return;
		}
		foreach (GameObject current3 in this._lst_delete)
		{
			if (null != current3)
			{
				UnityEngine.Object.DestroyObject(current3);
			}
		}
		this._lst_delete.Clear();
		foreach (obj_container current4 in this._lst_delete_con)
		{
			if (null != current4)
			{
				Debug.Log(string.Format("************* clear_all_del_obj {0} ", current4.get_cid()));
				// Each character leaves the blackboard and the quest's character list before the
				// list itself is emptied.
				mgr_blackboard.singleton.remove_container(current4);
				mgr_quest.singleton.remove_char(current4);
			}
		}
		this._lst_delete_con.Clear();
	}

	public bool create_pvp_char(qt_condi p_condi)
	{
		// Uses team data 0 and its member at slot _count; a missing team or member fails the
		// creation.
		qt_team_data qt_team_data = mgr_quest.singleton.get_qt_team_data(0);
		if (qt_team_data == null)
		{
			return false;
		}
		qt_char_data team_member = qt_team_data.get_team_member(p_condi._count);
		if (team_member == null)
		{
			return false;
		}
		// A crusader member already dead is not spawned.
		if (team_member._b_crusader)
		{
			if (team_member._b_dead)
			{
				return false;
			}
		}
		else if (team_member._b_crusader && team_member._b_dead)
		{
			return false;
		}
		obj_container obj_container = null;
		db_scene db_scene = mgr_loader.singleton._db_scene;
		if (null == db_scene)
		{
			return false;
		}
		// Spawned as an enemy under the scene object, then placed at the scene's spawn point for
		// the condition's group and the member's own slot.
		obj_container = mgr_quest.singleton.create_char_by_qt_char_data(team_member, e_friendship._e_enemy, db_scene.gameObject);
		if (null != obj_container)
		{
			Transform spawn_pos = db_scene.get_spawn_pos(p_condi._tf_group, team_member._slot);
			obj_container.set_tf(spawn_pos);
			obj_container.set_qt_team(0);
			obj_container.set_enemy_some_info(team_member._slot);
		}
		if (null == obj_container)
		{
			return false;
		}
		// Crusader and personal-siege members carry their HP, max HP and cost over to the
		// container, and the member keeps a link back to it.
		if (team_member._b_crusader)
		{
			obj_container._crusader_max_hp = team_member._hp_max;
			obj_container._crusader_hp = team_member._hp;
			obj_container._crusader_cost = team_member._cost;
			team_member._con = obj_container;
		}
		else if (team_member._b_personal_siege)
		{
			obj_container._crusader_max_hp = team_member._hp_max;
			obj_container._crusader_hp = team_member._hp;
			obj_container._crusader_cost = team_member._cost;
			team_member._con = obj_container;
		}
		if (p_condi._state != StateID.NullStateID)
		{
			obj_container.set_load_next_ai_state(p_condi._state);
		}
		p_condi.add_container(obj_container);
		if (p_condi._respawn)
		{
			obj_container.request_respawn();
		}
		this.add_delete(obj_container);
		// The avatar loads in a coroutine started on this component, so it stops if this object is
		// deactivated or destroyed.
		int layer = LayerMask.NameToLayer("layer_skin");
		obj_container.set_change_avatar_layer(layer);
		base.StartCoroutine(obj_container.load_avatar());
		return true;
	}

	public bool create_team_pvp_char(qt_condi p_condi)
	{
		// Like create_pvp_char, but the team is picked by _res_idx, the container joins that team,
		// and no crusader fields are copied.
		qt_team_data qt_team_data = mgr_quest.singleton.get_qt_team_data(p_condi._res_idx);
		if (qt_team_data == null)
		{
			return false;
		}
		this._dat_team_pvp_enemy = qt_team_data;
		qt_char_data team_member = qt_team_data.get_team_member(p_condi._count);
		if (team_member == null)
		{
			return false;
		}
		obj_container obj_container = null;
		db_scene db_scene = mgr_loader.singleton._db_scene;
		if (null == db_scene)
		{
			return false;
		}
		obj_container = mgr_quest.singleton.create_char_by_qt_char_data(team_member, e_friendship._e_enemy, db_scene.gameObject);
		if (null != obj_container)
		{
			Transform spawn_pos = db_scene.get_spawn_pos(p_condi._tf_group, team_member._slot);
			obj_container.set_tf(spawn_pos);
			obj_container.set_qt_team(p_condi._res_idx);
			obj_container.set_enemy_some_info(team_member._slot);
		}
		if (null == obj_container)
		{
			return false;
		}
		if (p_condi._state != StateID.NullStateID)
		{
			obj_container.set_load_next_ai_state(p_condi._state);
		}
		p_condi.add_container(obj_container);
		if (p_condi._respawn)
		{
			obj_container.request_respawn();
		}
		this.add_delete(obj_container);
		// Here the member always keeps a link to its container.
		team_member._con = obj_container;
		int layer = LayerMask.NameToLayer("layer_skin");
		obj_container.set_change_avatar_layer(layer);
		base.StartCoroutine(obj_container.load_avatar());
		return true;
	}

	public bool create_team_pvp_my_char(qt_condi p_condi)
	{
		obj_control self_control = mgr_obj.singleton.get_self_control();
		if (null == self_control)
		{
			return false;
		}
		obj_container obj_container = null;
		db_scene db_scene = mgr_loader.singleton._db_scene;
		if (null == db_scene)
		{
			return false;
		}
		// Recorded before the member lookup, so it holds _res_idx even when this call then fails.
		this._idx_team_pvp_friend = p_condi._res_idx;
		// The player's own member is reused rather than created and placed at the team position of
		// slot _count; it is neither respawned nor registered with add_delete, so
		// clear_all_del_obj leaves it alone.
		obj_container = self_control.get_pvp_team_member(p_condi._res_idx, p_condi._count);
		if (null != obj_container)
		{
			Transform team_pos = db_scene.get_team_pos(p_condi._tf_group, p_condi._count);
			obj_container.set_tf(team_pos);
			obj_container.set_qt_team(p_condi._res_idx);
			obj_container.set_enemy_some_info(p_condi._count);
		}
		if (null == obj_container)
		{
			return false;
		}
		if (p_condi._state != StateID.NullStateID)
		{
			obj_container.set_load_next_ai_state(p_condi._state);
		}
		p_condi.add_container(obj_container);
		int layer = LayerMask.NameToLayer("layer_skin");
		obj_container.set_change_avatar_layer(layer);
		base.StartCoroutine(obj_container.load_avatar());
		return true;
	}

	public bool create_crusader_char(qt_condi p_condi)
	{
		// Takes an existing container from the quest's enemy crusader team at slot _count instead
		// of creating one.
		obj_avatar_team team_enemy_crusader = mgr_quest.singleton._team_enemy_crusader;
		if (team_enemy_crusader == null)
		{
			return false;
		}
		obj_container avatar_container_from_team_slot = team_enemy_crusader.get_avatar_container_from_team_slot(p_condi._count);
		if (null == avatar_container_from_team_slot)
		{
			return false;
		}
		db_scene db_scene = mgr_loader.singleton._db_scene;
		if (null == db_scene)
		{
			return false;
		}
		if (null != db_scene.gameObject)
		{
			// The container is reparented under the scene object, and its previous world position
			// and local rotation are then set as its local values.
			Transform transform = avatar_container_from_team_slot.gameObject.transform;
			Vector3 position = avatar_container_from_team_slot.gameObject.transform.position;
			Vector3 localScale = avatar_container_from_team_slot.gameObject.transform.localScale;
			Quaternion localRotation = avatar_container_from_team_slot.gameObject.transform.localRotation;
			transform.parent = db_scene.gameObject.transform;
			transform.localPosition = position;
			transform.localRotation = localRotation;
		}
		if (null != avatar_container_from_team_slot)
		{
			// Placed by slot _count, not by a member slot as in create_pvp_char.
			Transform spawn_pos = db_scene.get_spawn_pos(p_condi._tf_group, p_condi._count);
			avatar_container_from_team_slot.set_tf(spawn_pos);
			avatar_container_from_team_slot.set_qt_team(0);
			avatar_container_from_team_slot.set_enemy_some_info(p_condi._count);
		}
		if (p_condi._state != StateID.NullStateID)
		{
			avatar_container_from_team_slot.set_load_next_ai_state(p_condi._state);
		}
		p_condi.add_container(avatar_container_from_team_slot);
		if (p_condi._respawn)
		{
			avatar_container_from_team_slot.request_respawn();
		}
		this.add_delete(avatar_container_from_team_slot);
		int layer = LayerMask.NameToLayer("layer_skin");
		avatar_container_from_team_slot.set_change_avatar_layer(layer);
		base.StartCoroutine(avatar_container_from_team_slot.load_avatar());
		return true;
	}

	public bool create_crusader_my_char(qt_condi p_condi)
	{
		obj_control self_control = mgr_obj.singleton.get_self_control();
		if (null == self_control)
		{
			return false;
		}
		obj_avatar_team active_avatar_team = self_control.get_active_avatar_team();
		if (active_avatar_team == null)
		{
			return false;
		}
		// The player's own member from the active team at slot _count goes to the team position;
		// it is neither respawned nor registered for deletion.
		obj_container avatar_container_from_team_slot = active_avatar_team.get_avatar_container_from_team_slot(p_condi._count);
		if (null == avatar_container_from_team_slot)
		{
			return false;
		}
		db_scene db_scene = mgr_loader.singleton._db_scene;
		if (null == db_scene)
		{
			return false;
		}
		Transform team_pos = db_scene.get_team_pos(p_condi._tf_group, p_condi._count);
		avatar_container_from_team_slot.set_tf(team_pos);
		avatar_container_from_team_slot.set_qt_team(0);
		avatar_container_from_team_slot.set_enemy_some_info(p_condi._count);
		if (p_condi._state != StateID.NullStateID)
		{
			avatar_container_from_team_slot.set_load_next_ai_state(p_condi._state);
		}
		p_condi.add_container(avatar_container_from_team_slot);
		int layer = LayerMask.NameToLayer("layer_skin");
		avatar_container_from_team_slot.set_change_avatar_layer(layer);
		base.StartCoroutine(avatar_container_from_team_slot.load_avatar());
		return true;
	}

	public int get_current_enemy_count()
	{
		// Counts every registered container whatever its side, dead ones included until
		// clear_all_del_obj prunes them.
		return this._lst_delete_con.Count;
	}

	public bool is_exist_condi_complete()
	{
		return this._condi_p_complete.Length != 0;
	}

	public bool is_win_team_pvp(e_friendship p_friend, int p_team)
	{
		obj_control self_control = mgr_obj.singleton.get_self_control();
		// Without a self control or team data the answer is false for either side.
		if (null == self_control)
		{
			return false;
		}
		qt_team_data qt_team_data = mgr_quest.singleton.get_qt_team_data(p_team);
		if (qt_team_data == null)
		{
			return false;
		}
		// Compares the quest team's living members with the player's living members of the same
		// team index.
		int count_alive = qt_team_data.get_count_alive();
		int team_pvp_count_no_dead = self_control.get_team_pvp_count_no_dead(p_team);
		// Example: 2 against 3 gives false for enemy and true for friend; a tie of 2 against 2
		// gives true for enemy and false for friend.
		if (p_friend == e_friendship._e_enemy)
		{
			if (count_alive < team_pvp_count_no_dead)
			{
				return false;
			}
			return true;
		}
		else
		{
			if (count_alive < team_pvp_count_no_dead)
			{
				return true;
			}
			return false;
		}
	}

	/// <summary>
	/// The completion step's own conditions (_condi_p_complete), walked as check_rule walks _condi.
	/// </summary>
	public bool check_complete()
	{
		return this.check_rule_all(this._condi_p_complete);
	}

	/// <summary>
	/// The stage fails as soon as any one of its fail conditions has passed.
	/// </summary>
	public bool check_fail()
	{
		if (this._fail_condi == null)
		{
			return false;
		}
		// Fail conditions go through check_rule_sub, so their first visit starts them just as in
		// the main rule; null entries are skipped, and a null or empty list never fails.
		for (int i = 0; i < this._fail_condi.Length; i++)
		{
			if (this._fail_condi[i] != null && this.check_rule_sub(this._fail_condi[i]))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// The stage's rule: its conditions are taken in order, each waiting until the one before it
	/// has passed, and the stage ends when the last has passed. A stage without conditions never
	/// ends by itself.
	/// </summary>
	public bool check_rule()
	{
		return this.check_rule_all(this._condi);
	}

	private bool check_rule_all(qt_condi[] p_lst)
	{
		// Null or empty lists never pass.
		if (p_lst == null || p_lst.Length == 0)
		{
			return false;
		}
		// The walk stops at the first condition that has not passed, so later conditions get no
		// first visit until every earlier one has passed; null entries are skipped, so a list
		// holding only nulls passes.
		for (int i = 0; i < p_lst.Length; i++)
		{
			if (p_lst[i] != null && !this.check_rule_sub(p_lst[i]))
			{
				return false;
			}
		}
		return true;
	}

	public bool create_personal_siege_char(qt_condi p_condi)
	{
		obj_avatar_team team_enemy_personal_siege = mgr_quest.singleton._team_enemy_personal_siege;
		if (team_enemy_personal_siege == null)
		{
			return false;
		}
		obj_container avatar_container_from_team_slot = team_enemy_personal_siege.get_avatar_container_from_team_slot(p_condi._count);
		if (null == avatar_container_from_team_slot)
		{
			return false;
		}
		db_scene db_scene = mgr_loader.singleton._db_scene;
		if (null == db_scene)
		{
			return false;
		}
		if (null != db_scene.gameObject)
		{
			Transform transform = avatar_container_from_team_slot.gameObject.transform;
			Vector3 position = avatar_container_from_team_slot.gameObject.transform.position;
			Vector3 localScale = avatar_container_from_team_slot.gameObject.transform.localScale;
			Quaternion localRotation = avatar_container_from_team_slot.gameObject.transform.localRotation;
			transform.parent = db_scene.gameObject.transform;
			transform.localPosition = position;
			transform.localRotation = localRotation;
		}
		if (null != avatar_container_from_team_slot)
		{
			Transform spawn_pos = db_scene.get_spawn_pos(p_condi._tf_group, p_condi._count);
			avatar_container_from_team_slot.set_tf(spawn_pos);
			avatar_container_from_team_slot.set_qt_team(0);
			avatar_container_from_team_slot.set_enemy_some_info(p_condi._count);
		}
		if (p_condi._state != StateID.NullStateID)
		{
			avatar_container_from_team_slot.set_load_next_ai_state(p_condi._state);
		}
		p_condi.add_container(avatar_container_from_team_slot);
		if (p_condi._respawn)
		{
			avatar_container_from_team_slot.request_respawn();
		}
		this.add_delete(avatar_container_from_team_slot);
		int layer = LayerMask.NameToLayer("layer_skin");
		avatar_container_from_team_slot.set_change_avatar_layer(layer);
		base.StartCoroutine(avatar_container_from_team_slot.load_avatar());
		return true;
	}

	public bool create_personal_siege_my_char(qt_condi p_condi)
	{
		obj_control self_control = mgr_obj.singleton.get_self_control();
		if (null == self_control)
		{
			return false;
		}
		obj_avatar_team active_avatar_team = self_control.get_active_avatar_team();
		if (active_avatar_team == null)
		{
			return false;
		}
		obj_container avatar_container_from_team_slot = active_avatar_team.get_avatar_container_from_team_slot(p_condi._count);
		if (null == avatar_container_from_team_slot)
		{
			return false;
		}
		db_scene db_scene = mgr_loader.singleton._db_scene;
		if (null == db_scene)
		{
			return false;
		}
		Transform team_pos = db_scene.get_team_pos(p_condi._tf_group, p_condi._count);
		avatar_container_from_team_slot.set_tf(team_pos);
		avatar_container_from_team_slot.set_qt_team(0);
		avatar_container_from_team_slot.set_enemy_some_info(p_condi._count);
		if (p_condi._state != StateID.NullStateID)
		{
			avatar_container_from_team_slot.set_load_next_ai_state(p_condi._state);
		}
		p_condi.add_container(avatar_container_from_team_slot);
		int layer = LayerMask.NameToLayer("layer_skin");
		avatar_container_from_team_slot.set_change_avatar_layer(layer);
		base.StartCoroutine(avatar_container_from_team_slot.load_avatar());
		return true;
	}

	/// <summary>
	/// One condition and then its children, in order. On the first visit in the stage the
	/// condition starts what it waits for (spawns, a dialog, a trigger, a move); once it has passed
	/// it stays passed (_complete), as the callbacks that complete a condition leave it.
	/// </summary>
	public bool check_rule_sub(qt_condi p_condi)
	{
		int num;
		// flag is true only on the first visit since the last clear_info.
		bool flag = !this.is_complete_condition(p_condi, out num);
		if (flag)
		{
			// Timers count from the first visit.
			p_condi._t_cur = 0f;
		}
		// check_condi runs only while the condition has not passed, so a kind that passes at once
		// acts only once.
		if (!p_condi._complete)
		{
			p_condi._complete = this.check_condi(p_condi, flag);
		}
		if (!p_condi._complete)
		{
			return false;
		}
		// Children are visited only after their parent has passed, each in order with its own
		// first visit. Example: a spawn with a delay child waits for loading, then the delay
		// starts timing on its first visit.
		for (int i = 0; i < p_condi._child_condi.Length; i++)
		{
			if (p_condi._child_condi[i] != null && !this.check_rule_sub(p_condi._child_condi[i]))
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// What each kind of condition waits for; p_first is the first visit, which starts it. A cue
	/// with no wait of its own acts on its first visit and passes.
	/// </summary>
	private bool check_condi(qt_condi p_condi, bool p_first)
	{
		switch (p_condi._type)
		{
		case e_qt_condi._e_hunt:
			if (p_condi._type_hunt == e_sub_hunt._e_kill_target)
			{
				// Kills of the enemy _code tallied by calc_perform.
				perform_result perform_result = this.get_perform_result(e_qt_condi._e_hunt, p_condi._code);
				return perform_result != null && perform_result._count >= p_condi._limit_count;
			}
			// _e_kill_count counts every enemy kill, whatever the code.
			if (p_condi._type_hunt == e_sub_hunt._e_kill_count)
			{
				return this._cnt_enemy >= p_condi._limit_count;
			}
			if (p_condi._type_hunt == e_sub_hunt._e_my_team || p_condi._type_hunt == e_sub_hunt._e_siege_my_team)
			{
				return this.get_count_alive_player() == 0;
			}
			// Any other hunt subtype waits until every enemy is dead.
			return mgr_quest.singleton.is_dead_all_enemy();
		case e_qt_condi._e_dead:
			// _e_self waits until nobody on the player's side is alive; other subtypes wait for
			// the enemy with id _code to be dead, and a missing enemy holds the condition.
			if (p_condi._type_dead == e_sub_dead._e_self)
			{
				return this.get_count_alive_player() == 0;
			}
			else
			{
				obj_container enemy = mgr_quest.singleton.get_enemy_by_enemy_id(p_condi._code);
				return null != enemy && enemy.is_dead();
			}
		case e_qt_condi._e_dialog:
		case e_qt_condi._e_talk:
			if (p_first)
			{
				// As the start and end steps pick a dialog: the quest form's column wins over the
				// table index when it is set.
				info_quest_form form = (this._owner != null && p_condi._form != e_quest_form_type._none) ? this._owner.get_form() : null;
				if (form != null && form.get_value(p_condi._form) > -1)
				{
					p_condi._res_idx = form.get_value(p_condi._form);
				}
				// The dialog's end (state_process.dgs_query) completes the condition; a dialog that
				// cannot be loaded completes it at once.
				mgr_dgs.singleton.request_dgs(p_condi._res_idx, this._cb_dgs_load, p_condi);
			}
			return p_condi._complete;
		case e_qt_condi._e_trigger:
			if (p_first)
			{
				qt_trigger qt_trigger = mgr_quest.singleton.create_qt_trigger(p_condi._res_idx, p_condi._tf_group, this.get_tf_index(p_condi), p_condi);
				// A trigger that cannot be created lets the condition pass at once; a created one
				// is registered so clear_all_del_obj can destroy it.
				if (null == qt_trigger)
				{
					return true;
				}
				this.add_delete(qt_trigger.gameObject);
			}
			return p_condi._complete;
		case e_qt_condi._e_trigger_dir:
			if (p_first)
			{
				qt_trigger_dir qt_trigger_dir = mgr_quest.singleton.create_qt_trigger_dir(p_condi._res_idx, p_condi._tf_group, this.get_tf_index(p_condi));
				if (null == qt_trigger_dir)
				{
					return true;
				}
				// The direction trigger reports its clicks to the condition's query_sel_dir.
				qt_trigger_dir._condi = p_condi;
				qt_trigger_dir._query = new query_sel_dir(p_condi.query_sel_dir);
				this.add_delete(qt_trigger_dir.gameObject);
			}
			return p_condi._complete;
		case e_qt_condi._e_check_time:
		case e_qt_condi._e_delay_time:
			// Time.deltaTime is added on each visit, so a condition visited once per frame passes
			// after about _time seconds; it follows Time.timeScale, so a paused battle stops the
			// timer.
			p_condi._t_cur += Time.deltaTime;
			return p_condi._t_cur >= p_condi._time;
		case e_qt_condi._e_complete_create:
			if (p_first)
			{
				// One npc per spawn index, each through create_npc.
				for (p_condi._count = 0; p_condi._count < p_condi._lst_tf_index.Count; p_condi._count++)
				{
					this.create_npc(p_condi);
				}
			}
			// The loop leaves _count at the list's length; the condition then waits until its
			// containers have loaded.
			return p_condi.is_loaded_all();
		case e_qt_condi._e_create_pvp:
		case e_qt_condi._e_create_tvt:
		case e_qt_condi._e_create_crusader:
		case e_qt_condi._e_create_personal_siege:
			if (p_first)
			{
				// One member per team slot, five slots as the team placements use.
				for (p_condi._count = 0; p_condi._count < 5; p_condi._count++)
				{
					this.create_team_char(p_condi);
				}
			}
			// After the loop _count is 5; a slot that yields no character is passed over.
			return p_condi.is_loaded_all();
		case e_qt_condi._e_check_win_tvt:
			// Passes when the win test matches _boolean, so a _boolean of false waits for a loss.
			return this.is_win_team_pvp(p_condi._e_friendship, p_condi._res_idx) == p_condi._boolean;
		case e_qt_condi._e_clear_tvt:
			// Clears the given team and passes, so this acts once per run of the condition.
			mgr_quest.singleton.clear_team_pvp_by_idx(p_condi._res_idx);
			return true;
		case e_qt_condi._e_hidden_boss_hp:
		{
			// A step of the hidden boss: passes when its HP is down to _hold_hp percent.
			obj_container boss = mgr_quest.singleton.get_boss();
			// Example: a ratio of 0.3 gives 30, which passes a _hold_hp of 30 or more; without a
			// boss the condition keeps waiting.
			return null != boss && boss.get_hp_ratio() * 100f <= (float)p_condi._hold_hp;
		}
		case e_qt_condi._e_npc_move:
			if (p_first)
			{
				// _count is reset for qt_query_arrive to count arrivals; a request_move result of
				// 0 passes at once.
				p_condi._count = 0;
				// qt_query_arrive counts the arrivals and completes the condition.
				if (mgr_quest.singleton.request_move(p_condi._tf_group, p_condi._e_friendship, new query_arrive_with_con(p_condi.qt_query_arrive)) == 0)
				{
					return true;
				}
			}
			return p_condi._complete;
		case e_qt_condi._e_player_move_path:
			if (p_first)
			{
				p_condi._count = 0;
				mgr_quest.singleton.request_move_path(p_condi._tf_group, e_friendship._e_friend, new query_arrive_with_con(p_condi.qt_query_arrive));
			}
			return p_condi._complete;
		case e_qt_condi._e_move_path:
			if (p_first)
			{
				p_condi._count = 0;
				// Each enabled path entry starts its own move, all reporting to the same
				// condition.
				foreach (move_path_data current in p_condi._lst_move_dat)
				{
					if (current.is_enable())
					{
						mgr_quest.singleton.request_move_path(current._tf_group, current._type, new query_arrive_with_con(p_condi.qt_query_arrive));
					}
				}
			}
			return p_condi._complete;
		case e_qt_condi._e_send_net_cmd:
			if (p_first && p_condi._type_net_cmd == e_sub_send_net_cmd._e_hidden_fail)
			{
				// The hidden dungeon's failure goes to the server; its answer completes the condition.
				mgr_quest.singleton.request_hidden_dungeon_end(this._owner.get_quest_id(), false, null, new query_empty(p_condi.callback_net_cmd), false);
				return p_condi._complete;
			}
			// _e_none passes at once; other send subtypes wait for _complete.
			return p_condi._complete || p_condi._type_net_cmd == e_sub_send_net_cmd._e_none;
		case e_qt_condi._e_check_info:
			// Every check must hold on the same visit; they are evaluated again on each visit, and
			// an empty list passes.
			foreach (check_info_data current2 in p_condi._lst_check)
			{
				if (!current2.is_check(p_condi))
				{
					return false;
				}
			}
			return true;
		case e_qt_condi._e_act_tutorial:
			return this.check_tutorial(p_condi, p_first);
		}
		// Kinds without a case above act through apply_cue on their first visit and pass; kinds
		// apply_cue does not handle simply pass.
		if (p_first)
		{
			this.apply_cue(p_condi);
		}
		return true;
	}

	// The spawn index of a condition's trigger: its first listed index, else 0.
	private int get_tf_index(qt_condi p_condi)
	{
		if (p_condi._lst_tf_index.Count == 0)
		{
			return 0;
		}
		return p_condi._lst_tf_index[0];
	}

	// The team member of slot _count, on the enemy's side or, for a friendly condition, the
	// player's own.
	private bool create_team_char(qt_condi p_condi)
	{
		bool flag = p_condi._e_friendship == e_friendship._e_friend;
		if (p_condi._type == e_qt_condi._e_create_pvp)
		{
			return this.create_pvp_char(p_condi);
		}
		if (p_condi._type == e_qt_condi._e_create_tvt)
		{
			return flag ? this.create_team_pvp_my_char(p_condi) : this.create_team_pvp_char(p_condi);
		}
		if (p_condi._type == e_qt_condi._e_create_crusader)
		{
			return flag ? this.create_crusader_my_char(p_condi) : this.create_crusader_char(p_condi);
		}
		// _e_create_personal_siege, and any other type, reaches this line.
		return flag ? this.create_personal_siege_my_char(p_condi) : this.create_personal_siege_char(p_condi);
	}

	/// <summary>
	/// The cues that act once and do not wait, as the start and end steps apply them.
	/// </summary>
	private void apply_cue(qt_condi p_condi)
	{
		switch (p_condi._type)
		{
		case e_qt_condi._e_play_bgm:
			// The second argument is true when _delete is 0.
			mgr_sound.singleton.play_bgmusic(p_condi._res_idx, 0 == p_condi._delete);
			break;
		case e_qt_condi._e_play_sfx:
			mgr_sound.singleton.play_sfx(p_condi._res_idx);
			break;
		case e_qt_condi._e_input_active:
			mgr_input.singleton.set_lock_control(p_condi._boolean);
			break;
		case e_qt_condi._e_calc_fov_active:
			mgr_blackboard.singleton.set_calc_fov(p_condi._boolean);
			break;
		case e_qt_condi._e_player_ui_char_info:
			mgr_obj.singleton.view_hud_char_info(p_condi._boolean);
			break;
		case e_qt_condi._e_change_state_ai:
			mgr_quest.singleton.change_state_by_friendship(p_condi._state, p_condi._e_friendship);
			break;
		case e_qt_condi._e_delete_avatar:
			// _e_enemy removes enemies only, _e_friend friends only, and any other subtype both
			// sides.
			if (p_condi._type_delete != e_sub_del._e_enemy)
			{
				mgr_quest.singleton.remove_char_by_friendship(e_friendship._e_friend);
			}
			if (p_condi._type_delete != e_sub_del._e_friend)
			{
				mgr_quest.singleton.remove_char_by_friendship(e_friendship._e_enemy);
			}
			break;
		case e_qt_condi._e_play_ani:
			foreach (change_ani_data current in p_condi._lst_ani_dat)
			{
				// Only enabled entries play.
				if (current.is_enable())
				{
					mgr_quest.singleton.play_ani_friendship_no_dead(current._type, current._type_ani, current._index, current._mode, current._speed);
				}
			}
			break;
		case e_qt_condi._e_rim_alpha:
			mgr_quest.singleton.set_rim_alpha(p_condi._alpha);
			break;
		case e_qt_condi._e_rim_color:
			mgr_quest.singleton.set_rim_color(p_condi._color);
			break;
		case e_qt_condi._e_remove_drop_eff:
			mgr_quest.singleton.clear_all_drop_item_eff();
			break;
		case e_qt_condi._e_kill_avatar:
			mgr_quest.singleton.request_enemy_dead_all();
			break;
		case e_qt_condi._e_next_transition:
			// Hands the owner the condition's next transition.
			this._owner.set_transition(p_condi._transition);
			break;
		}
	}

	/// <summary>
	/// The tutorial's steps (_e_qt_tut_action), answered by mgr_prologue from the player's input.
	/// </summary>
	private bool check_tutorial(qt_condi p_condi, bool p_first)
	{
		mgr_prologue prologue = mgr_prologue.singleton;
		switch (p_condi._e_qt_tut_action)
		{
		// These five wait on mgr_prologue and are polled on each visit until it answers true.
		case e_qt_act_tutorial._e_tut_act_selectchar:
			return prologue.is_selectChar();
		case e_qt_act_tutorial._e_tut_act_selectdragtchar:
			return prologue.is_selectDragChar();
		case e_qt_act_tutorial._e_tut_act_selectclicktchar:
			return prologue.is_selectClickChar();
		case e_qt_act_tutorial._e_tut_act_clickskill:
			// The skill button shows while the step waits for its click.
			prologue._b_show_skill = true;
			return prologue.is_clickSkill();
		case e_qt_act_tutorial._e_tut_act_dead_npc:
			return prologue.set_dead_npc(p_condi._code, p_condi._e_friendship);
		}
		// The other actions act on their first visit only and then pass.
		if (p_first)
		{
			switch (p_condi._e_qt_tut_action)
			{
			case e_qt_act_tutorial._e_tut_act_start:
				// The prologue quests are the tutorial.
				prologue.set_Tutorial(prologue.isTutorial(this._owner.get_quest_id()));
				break;
			case e_qt_act_tutorial._e_tut_act_end:
				prologue.set_Tutorial(false);
				break;
			case e_qt_act_tutorial._e_tut_act_notdead_friend:
				prologue._b_is_notdead_friend = p_condi._boolean;
				break;
			case e_qt_act_tutorial._e_tut_act_pause_battle:
				// A timeScale of 0 freezes Time.deltaTime, which also stops the time conditions
				// until another step restores 1.
				Time.timeScale = p_condi._boolean ? 0f : 1f;
				break;
			case e_qt_act_tutorial._e_tut_act_use_skill:
				prologue.use_skill(p_condi._code);
				break;
			case e_qt_act_tutorial._e_tut_act_shake_camera:
				// Skipped when there is no camera; the shake's strength is _alpha on every axis,
				// for _time.
				if (null != mgr_loader.singleton._dh_cam)
				{
					mgr_loader.singleton._dh_cam.request_shake(Vector3.one * p_condi._alpha, p_condi._time);
				}
				break;
			}
		}
		return true;
	}
}
