/*
 * Holds an enemy team spawned from quest team data and runs its encounter. build_team creates one
 * container per character into fixed slots. The first non-enemy character to enter the trigger
 * starts a staggered avatar load and sets the battle flag; the last one to leave unloads the team.
 * Characters inside are kept as targets and handed out nearest first. Once every present team
 * member is dead, the battle state is cleared and the object deactivates.
 */
using UnityEngine;
using System.Collections.Generic;

public class obj_siege : MonoBehaviour {
	public List<obj_container> _lst_target = new List<obj_container>();
	public obj_container _con_target = null;
	public bool _b_target = false;
	public int _id = -1;
	public List<obj_container> _lst_team = new List<obj_container>();
	public db_pos_spawn _spawn;
	public bool _b_request_load = false;
	/// <summary>
	/// Delay between avatar loads; with six slots the last one loads 1.2 s after load_avatar_all.
	/// </summary>
	float _t_hold_create = 0.2f;
	float _t_cur_create = 0.0f;
	public bool _b_create = false;
	int _idx_create = 0;
	bool _b_build = false;
	public bool _b_collapse = false;
	// Use this for initialization
	void Start ()
	{	
	
	}
	// Update is called once per frame
	void Update () {
		// One slot is loaded per tick. The index wraps to zero after the last slot, which ends the
		// run.
		if (_b_create == true)
		{
			_t_cur_create += Time.deltaTime;
			if(_t_cur_create >= _t_hold_create)
			{
				_t_cur_create = 0.0f;
				load_avatar (_idx_create);
				_idx_create++;
				if (_idx_create >= _lst_team.Count) {
					_idx_create = 0;
					_b_create = false;
				}
			}
		}
		if(_b_build == true && _lst_team.Count > 0)
		{
			// Null slots are skipped, and b_exist_one keeps an all-empty team from counting as
			// dead. The loop stops at the first living member.
			bool b_all_dead = true;
			bool b_exist_one = false;
			foreach(obj_container con in _lst_team)
			{
				if(null == con)
				{
					continue;
				}
				b_exist_one = true;
				if(false == con.is_dead())
				{
					b_all_dead = false;
					break;
				}
			}
			if(true == b_exist_one && b_all_dead == true)
			{
				Debug.Log("&&&&&&&&&&&&&&&&&&&&&&&&&& obj_siege all dead") ;
				// Which blackboard call is made depends on whether any target is still inside the
				// trigger.
				if(_lst_target.Count > 0)
				{
					mgr_blackboard.singleton.clear_in_battle();
				}
				else
				{
					mgr_blackboard.singleton.set_in_battle(false);
				}
				_b_collapse = true;
				gameObject.SetActive(false);
			}
		}
	}
	public void build_team()
	{
		db_scene db_scene = mgr_loader.singleton._db_scene;
		if(null == db_scene)
		{
			return;
		}
		if(_id < 0)
		{
			return;
		}
		qt_team_data team_data = mgr_quest.singleton.get_qt_team_data(_id);
		if (team_data == null)
		{
			return;
		}
		
		//debug test
		bool b_target = false;
		if(null != db_scene._siege_target && db_scene._siege_target == this)
		{
			b_target = true;
		}
		
		//char data in team
		foreach (qt_char_data ch_data in team_data._lst_team)
		{
			obj_container c_container = null;
			qt_char_data temp_char_data = ch_data;
			if(b_target == true)
			{
			}
			// Every character is created on the enemy side under the scene object. It is then
			// placed at its slot's spawn transform and tagged with this team id and slot.
			c_container = mgr_quest.singleton.create_char_by_qt_char_data(temp_char_data,  e_friendship._e_enemy, db_scene.gameObject);

			if(null == c_container)
			{
				continue;
			}
			if(null != c_container)
			{
				Transform tf_spawn = get_spawn_pos (temp_char_data._slot);
				c_container.set_tf(tf_spawn);
				c_container.set_qt_team(_id);
				c_container.set_enemy_some_info(temp_char_data._slot);
			}
			
			if (c_container == null)
				continue;
			
			c_container.set_load_next_ai_state(StateID.ai_targeting);
			
			//빌드시에는 load 하지 않는다.
			c_container.request_respawn();
			add_team(temp_char_data._slot,c_container);
			// Enables the all-dead check in Update once at least one member exists.
			_b_build = true;
		}
	}
	void OnEnable()
	{
	}
	void OnDisable()
	{
		_lst_target.Clear();
	}
	/// <summary>
	/// Comparison for Sort that orders containers by distance from this object, nearest first; a
	/// null on either side counts as equal.
	/// </summary>
	public int compare_dist(obj_container _left, obj_container _right)
	{
		Transform tf_this = gameObject.transform;
		if (_right == null || _left == null)
			return 0;
		// distance
		Vector3 v_dist_left = _left.get_pos();
		Vector3 v_dist_right = _right.get_pos();
		
		float dist_left = Vector3.Distance(tf_this.position, v_dist_left);
		float dist_right = Vector3.Distance(tf_this.position, v_dist_right);

		
		if (dist_left > dist_right)
			return 1;
		else if (dist_left < dist_right)
			return -1;
		else
			return 0; //같으면...
	}
	public obj_container selec_target()
	{
		obj_container con_target = null;
		if(_lst_target.Count == 0)
		{
			return null;
		}
		//하나만 있을때
		if(_lst_target.Count == 1)
		{
			con_target = _lst_target[0];
			// With a single target the list is not sorted, and a dead target gives null.
			if(con_target.is_dead())
			{
				return null;
			}
			return _lst_target[0];
		}
		//여러개 있을때 가장 가까운데 넘김
		_lst_target.Sort(compare_dist);
		foreach(obj_container con in _lst_target)
		{
			if(false == con.is_dead())
			{
				return con;
			}
		}
		return null;

	}
	public void add_target(obj_container p_target)
	{
		// Guards against duplicates so a container entering twice is listed once.
		obj_container con = _lst_target.Find(o => o == p_target);
		if(null == con)
		{
			_lst_target.Add(p_target);
		}
	}
	public void remove_target(obj_container p_target)
	{
		if(!_lst_target.Contains(p_target))
		{
			return;
		}
		_lst_target.Remove(p_target);
	}
	public void clear_all_target()
	{
		_lst_target.Clear();
	}
	public obj_container get_target()
	{
		_con_target = selec_target();
		return _con_target;
	}
	public void add_team(int p_idx, obj_container p_con)
	{
		//위치는 idx를 보고 정한다
		//위치 정책이 바뀌면 idx listup로 바꾼다
		if(p_idx > 5 || p_idx < 0)
		{
			// Slots run from 0 to 5, and _lst_team must already hold an element at p_idx because
			// the indexer replaces rather than appends.
			return;
		}
		_lst_team[p_idx] = p_con; 
	}
	public obj_container get_team(int p_idx)
	{
		if(p_idx > 5 || p_idx < 0)
		{
			return null;
		}
		return _lst_team[p_idx];
	}
	
	public void load_avatar_all()
	{
		_b_create = true;
	}
	public void load_avatar(int p_idx)
	{
		if(_lst_team.Count <= 0 || _lst_team.Count <= p_idx)
		{
			return;
		}
		obj_container con = _lst_team[p_idx];
		if(null == con)
		{
			return;
		}
		// Members that are already loaded are skipped, so repeated runs load only what is missing.
		if (con.is_loaded ())
						return;
		con._b_respawn = false;
		Transform tf_spawn = get_spawn_pos (con.get_enemy_some_info());
		con.set_tf (tf_spawn);
		
		mgr_blackboard.singleton.add_container (con);
		StartCoroutine(con.load_avatar());
	}
	public void unload_avatar_all()
	{
		_t_cur_create = 0.0f;
		_idx_create = 0;
		_b_create = false;
		foreach(obj_container con in _lst_team)
		{
			if(null == con)
			{
				continue;
			}
			con.unload_avatar();
			mgr_blackboard.singleton.remove_container(con);
		}
	}

	public Transform get_spawn_pos(int p_idx)
	{
		// Returns null when there are no spawn transforms or the index is past the end.
		if(_spawn._lst_tf.Count <= 0 || p_idx >= _spawn._lst_tf.Count)
		{
			return null;
		}
		return _spawn._lst_tf[p_idx];
	}
	public void request_reset()
	{
		_lst_target.Clear();
		mgr_blackboard.singleton.set_in_battle(false);
		if(_b_request_load == true)
		{
			_b_request_load = false;
			unload_avatar_all();
		}
	}
	//player, enemy들이 감지되면 처리
	void OnTriggerEnter(Collider other) {
		int player_layer = LayerMask.NameToLayer("layer_char");
		int enemy_layer = LayerMask.NameToLayer("layer_enemy");
		//우물 in
		if(other.gameObject.layer != player_layer && other.gameObject.layer != enemy_layer )
		{
			return;
		}
		obj_container con = other.gameObject.GetComponent<obj_container>();
		if(null == con)
		{
			return;
		}
		// Enemy-side containers are ignored, so only friendly characters trigger the team load and
		// become targets.
		if(con.get_friend_ship() == e_friendship._e_enemy)
		{
			return;
		}
		// _b_request_load makes the load and the battle flag happen once per encounter, until an
		// exit or request_reset clears it.
		if(_b_request_load == false)
		{
			_b_request_load = true;
			load_avatar_all();
			mgr_blackboard.singleton.set_in_battle(true);
		}

		add_target(con);
	}
	void OnTriggerExit(Collider other) {
		int player_layer = LayerMask.NameToLayer("layer_char");
		int enemy_layer = LayerMask.NameToLayer("layer_enemy");
		if(other.gameObject.layer != player_layer && other.gameObject.layer != enemy_layer )
		{
			return;
		}
		obj_container con = other.gameObject.GetComponent<obj_container>();
		if(null == con)
		{
			return;
		}
		// Exit does not check friendship; removing a container that is not in the list does
		// nothing.
		remove_target(con);
		if(_lst_target.Count == 0)
		{
			mgr_blackboard.singleton.set_in_battle(false);
			if(_b_request_load == true)
			{
				_b_request_load = false;
				unload_avatar_all();
			}
		}
	}
	
}
