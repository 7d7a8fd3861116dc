/*
 * Runs one battle of a bow-shooting game as a scene-wide singleton. It loads quest settings, or
 * inspector test overrides, into counters, spawns the hero, and then runs the RefreshData
 * coroutine. Every _respawn_time seconds that coroutine may spawn an enemy or the boss, then
 * checks the end condition for the quest's gameplay type. While aiming, input calls
 * SetAtkReadySprite; on release it calls Attack, and Attack_Skill spawns arrow prefabs along the
 * aim sprite's angle, spends arrows and switches back to the normal skill. Update advances the
 * survival timer and the shot cooldown that aiming and firing both read. Game_Start runs
 * Init_Data, then Create_Ingame, then RefreshData.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using FenteRio; 

public class mgr_ingame : MonoBehaviour 
{
	
	[Header("TESTDATA")]
	public bool _b_apply_test = false;
	public ZENVOVIA.e_gameplay_type _ts_battle_type = ZENVOVIA.e_gameplay_type.NORMAL;
	public int _ts_stage = 1;
	public int _ts_mob_count = 1;
	public int _ts_arrow_count = 3;
	public ZENVOVIA.e_mob_appear_type _ts_appear_type = ZENVOVIA.e_mob_appear_type.TopToBottom;
	public float _ts_expire_sec = 60.0f;
	public float _ts_hero_hp;
	public float _ts_arrow_interval_ms;
	/// <summary>
	/// An inspector toggle: Update sees it, clears it and wipes all stored data through
	/// mgr_storage.
	/// </summary>
	public bool _reset = false;
    public bool _b_unlimit_arrow;

    #region [VARIABLE]
    public info_quest _info_quest;
	
	[Space(20)]
	[Header("GAMEDATA")]
	public bool _b_victory = true;
	/// <summary>
	/// The shown code never reads this field; check_game_end compares kills against
	/// _info_quest.info_mob_count instead.
	/// </summary>
	public int _mission_kill_count = 60;
	/// <summary>
	/// Kills counted toward victory; NORMAL, TIME_KILL, ONESHOT and ALL_KILL win once this reaches
	/// the quest's info_mob_count.
	/// </summary>
	public int _kill_mob_count = 0;
	/// <summary>
	/// In ALL_KILL mode any value above zero ends the battle as a defeat; Continue_Game resets it
	/// to 0.
	/// </summary>
	public int _mis_mob_count = 0;
    public int _user_kill_count = 0;
    public int _normal_arrow_demage = 500;
	/// <summary>
	/// Enemies spawned so far, the boss included; RefreshData stops spawning once this reaches
	/// info_mob_count.
	/// </summary>
	public int _appear_mob_count = 0;
	public int _dungeon_clear_grade = 0;
	/// <summary>
	/// Multiplies the drag angle passed to SetAtkReadySprite, so 2.0 turns the aim twice as far for
	/// the same drag.
	/// </summary>
	public float _drag_coef = 1.0f;
	public float _hero_hp = 0;
	/// <summary>
	/// Arrows left. Attack_Skill subtracts the skill's info_need_arrow per shot, and at zero or
	/// below, firing is refused unless _b_unlimit_arrow is set.
	/// </summary>
	public int _limit_arrow_count = 3;	
	/// <summary>
	/// Compared against _arrow_shoot_time, which adds up Time.deltaTime, so in practice this
	/// cooldown is measured in seconds.
	/// </summary>
	public float _arrow_interval_ms = 0;

	/// <summary>
	/// Delay in seconds between RefreshData ticks. Each tick makes at most one spawn attempt and
	/// one end check.
	/// </summary>
	public float _respawn_time = 1.5f;

	public float _normal_pwr_coef = 1.0f;
	public float _fire_pwr_coef = 1.0f;
	public float _strong_pwr_coef = 1.0f;
	public float _missile_pwr_coef = 1.0f;
	public float _ice_pwr_coef = 1.0f;
	public float _slow_pwr_coef = 1.0f;
	public float _bomb_pwr_coef = 1.0f;
	public float _wind_pwr_coef = 1.0f;

	public ZENVOVIA.e_mob_appear_type _mob_appear_type = ZENVOVIA.e_mob_appear_type.TopToBottom;

	public List<EnermyControl> _list_enermy = new List<EnermyControl>();

	public List<EnermyControl> _list_missile_target = new List<EnermyControl>();
	public List<GameObject> _list_pf_boss = new List<GameObject>();

	/// <summary>
	/// Whole seconds left in timed modes, truncated from float, so it already reads 0 during the
	/// last second.
	/// </summary>
	public int _t_remain = 0;
	
	private float _cur_time = 0.0f;
	public float _expire_sec = 60.0f;
	/// <summary>
	/// Only TIME_SURVIVAL and BONUS set this; while it is true, Update counts _cur_time up toward
	/// _expire_sec.
	/// </summary>
	private bool _update_expire_time = false;
	private bool _b_expire = false;
	
	
	/// <summary>
	/// Seconds since the last shot. Attack resets it to 0, and both aiming and firing are ignored
	/// until it reaches _arrow_interval_ms.
	/// </summary>
	private float _arrow_shoot_time = 0.0f;
	#endregion

	#region [INFO]
	public List<st_content_create> _list_reward_item;
	public int _reward_coin = 0;
	public int _reward_ruby = 0;
	public int _reward_stamina = 0;
	#endregion


	#region [PREFAB]
	public GameObject _pf_hero;
	public GameObject _pf_arrow;
	public List<GameObject> _list_pf_arrow = new List<GameObject>();

	public List<Sprite> _list_sprite_atk_ready = new List<Sprite>();


	public List<Sprite> _list_sprite_Arrows_ready = new List<Sprite>();
	public List<Sprite> _list_sprite_Bomb_ready = new List<Sprite>();
	public List<Sprite> _list_sprite_Iron_ready = new List<Sprite>();
	public List<Sprite> _list_sprite_Irons_ready = new List<Sprite>();
	public List<Sprite> _list_sprite_Missile_ready = new List<Sprite>();
	public List<Sprite> _list_sprite_Missiles_ready = new List<Sprite>();
	public List<Sprite> _list_sprite_slow_ready = new List<Sprite>();
	public List<Sprite> _list_sprite_ice_ready = new List<Sprite>();
	public List<Sprite> _list_sprite_ices_ready = new List<Sprite>();
	public List<Sprite> _list_sprite_wind_ready = new List<Sprite>();

	/// <summary>
	/// The frame list chosen by set_ready_sprite for the skill currently in hand; the two
	/// SetAtkReadySprite methods index into it.
	/// </summary>
	private List<Sprite> _list_sprite_ready;

	public List<GameObject> _list_effect;
	#endregion

	#region [INGAME OBJECT]
	public GameObject _obj_hero;
	public GameObject _obj_friend_01;
	public GameObject _obj_friend_02;
	/// <summary>
	/// The hero's HP container. The battle HP in _hero_hp is pushed into it and its ratio is sent
	/// to the HP bar.
	/// </summary>
	public obj_container _con_hero;

	public st_skill _set_skill_in_battle;
	public st_skill _normal_skill;

	#endregion

	#region [SCENE]
	public db_scene _db_scene;
	public bool _b_boss_dead = false;
	#endregion

	#region [PRIVATE VARIABLE]
	private bool _b_game_start = false;
		
	/// <summary>
	/// Enemy entries for the current quest form. RefreshData picks one at random for each spawn and
	/// does nothing while this is null.
	/// </summary>
	private List<info_enemy_package> _lst_enermy_pkg;
	
	/// <summary>
	/// Acts as a closed gate: while true, create_boss does nothing. RefreshData opens it in BOSS
	/// mode one spawn before the mob count is reached, and create_boss closes it again when it
	/// spawns the boss.
	/// </summary>
	private bool _b_create_boss = true;
		
	private GameObject _obj_arrow;

    /// <summary>
    /// The child "sp_stand" of the hero. It shows the aim animation and its z rotation sets the
    /// firing direction.
    /// </summary>
    private Transform _sp_ready;

    private Animator _animator;

	private int _sp_atk_idx = 0;
	/// <summary>
	/// The highest aim frame shown during the current draw, so the animation only moves forward.
	/// Attack_Skill sets it back to 1.
	/// </summary>
	private int _prev_sp_atk_idx = 0;

	/// <summary>
	/// Captured in Awake from the inspector value, so set_quest_data can restore the interval
	/// before the skill-level reduction is subtracted again.
	/// </summary>
	public float _base_arrow_interval_ms = 0;
	#endregion

        
	#region [SIGLETON]
	static mgr_ingame m_singleton;
	public static mgr_ingame singleton
	{
		get { return m_singleton; }
	}
	#endregion

	#region [MONO FUNC]
	/// <summary>
	/// Registers this instance as the singleton; if several exist, the last to wake wins.
	/// </summary>
	void Awake()
	{
		m_singleton = this;
		_base_arrow_interval_ms = _arrow_interval_ms;
	}

	void Start()
	{
        
    }	
	
	void Update()
	{
	// Checks the reset toggle first, so it takes effect on the next frame even when no battle is
	// running.
	if( _reset )
	{
		_reset = false;
		mgr_storage.singleton.reset_all_data();
	}
	
	// The expiry check runs before the remaining-time update. On the frame the timer runs out, the
	// flag is cleared and _t_remain is not recomputed, keeping the 0 it got once less than a
	// second remained. For example, with _expire_sec 60 and _cur_time 59.4, (int)0.6 gives 0.
	if( _update_expire_time == true )
	{
		_cur_time += Time.deltaTime;
		if( _cur_time >= _expire_sec )
		{
			_update_expire_time = false;
			_b_expire = true;
		}
	}

	if( _update_expire_time == true )
	{
		_t_remain = (int)(_expire_sec - _cur_time);
		if( _t_remain < 0 )
		{
			_t_remain = 0;
		}
	}

	// Runs every frame, even outside battle, so the first shot after a pause is never blocked by
	// the cooldown.
	_arrow_shoot_time += Time.deltaTime;
	}
	#endregion

	#region [FUNCTION]
	/// <summary>
	/// Moves to the quest named by info_open_quest and stores its stage. If no such quest exists,
	/// it falls back to the first stage-1 quest met while enumerating the dictionary, which makes
	/// the fallback depend on dictionary order.
	/// </summary>
	public void set_complete_state()
	{
		info_quest info = table_quest.singleton.find_quest( _info_quest.info_open_quest );
		if( info != null )
		{
			_info_quest = info;
			mgr_storage.singleton.set_stage( _info_quest.info_stage_num );
		}
		else
		{
			foreach( info_quest in_info in table_quest.singleton._dic_info.Values )
			{
				if( in_info.info_stage_num == 1 )
				{
					_info_quest = in_info;
					mgr_storage.singleton.set_stage( 1 );
					break;
				}
			}
		}
	}

	/// <summary>
	/// Stores the quest even when testing is off. When testing is on, it writes the test mob count
	/// and gameplay type into p_info itself, so every holder of that quest object sees the changed
	/// values. It also replaces the arrow count, appear direction, HP, timer and shot interval.
	/// </summary>
	public void set_test_data( info_quest p_info )
	{
		
		_info_quest = p_info;
		
		if( _b_apply_test == false )
		{
			return;
		}

		p_info.info_mob_count			= _ts_mob_count;
		p_info.info_gameplay_type	= _ts_battle_type;
		
		_limit_arrow_count				= _ts_arrow_count;
		_mob_appear_type				= _ts_appear_type;
		
		_hero_hp								= _ts_hero_hp;
		
		_expire_sec							= _ts_expire_sec;
		_t_remain								= (int)_expire_sec;
		_arrow_interval_ms					= _ts_arrow_interval_ms;		
	}

	/// <summary>
	/// Loads arrow count, appear direction and time limit from the quest. It resets the shot
	/// interval to its base value before Init_Data subtracts the skill reduction, then computes HP
	/// from equipped skills.
	/// </summary>
	public void set_quest_data( info_quest p_info )
	{
		_info_quest = p_info;
		_limit_arrow_count				= p_info.info_arrow_count;
		_mob_appear_type				= p_info.info_appear_type;
		
		_expire_sec						= p_info.info_expired_time;
		_t_remain						= (int)_expire_sec;
		_arrow_interval_ms				= _base_arrow_interval_ms;
		
		init_hp();
	}

	/// <summary>
	/// HP is a base of 1000 plus _add_hp from every skill stored as equipped. For example, equipped
	/// skills giving 150 and 50 yield 1200. build_skill_stat runs for each skill before its _add_hp
	/// is read.
	/// </summary>
	void init_hp()
	{
		float add_hp = 0;

		var lst_state = web.singleton._user_info._st_skill_list;
		foreach (var item in lst_state)
		{
			web.singleton._user_info.build_skill_stat(item._index, item._level);
			var state = mgr_storage.singleton.get_skill_state((int)item._index);
			if (state == e_equip_state.EQUIP)
			{
				add_hp += item._add_hp;
			}
		}

		_hero_hp = 1000 + add_hp;
	}
	#endregion
	
	#region [PUBLIC FUNCTION]
	/// <summary>
	/// Reset counters, arm the normal skill, load quest or test values, apply gameplay-type
	/// overrides, then cut the interval and push HP. The interval cut must come after
	/// set_quest_data or set_test_data, because those overwrite _arrow_interval_ms.
	/// </summary>
	void Init_Data()
	{
		Initialize_battle_data();

		set_skill_in_battle( _normal_skill );


		if( _b_apply_test == false )
		{
			set_quest_data( _info_quest );
			_con_hero.get_hp_max();			
		}
		else
		{
			set_test_data( _info_quest );
		}

		// Timed modes ignore the quest's counts: 100 mobs and 200 arrows, and the countdown
		// starts. ONESHOT gets 10 arrows and one mob, and BOSS gets 999 arrows.
		if( _info_quest.info_gameplay_type == ZENVOVIA.e_gameplay_type.TIME_SURVIVAL ||
		    _info_quest.info_gameplay_type == ZENVOVIA.e_gameplay_type.BONUS  )
        {
			_info_quest.info_mob_count = 100;
			_limit_arrow_count = 200;
			_update_expire_time = true;
		}
        else if (_info_quest.info_gameplay_type == ZENVOVIA.e_gameplay_type.ONESHOT)
        {
		    _limit_arrow_count = 10;
		    _info_quest.info_mob_count = 1;
		}

        if (_info_quest.info_gameplay_type == ZENVOVIA.e_gameplay_type.BOSS)
        {
		    _limit_arrow_count = 999;
        }

        _b_game_start = true;

		{
			// If the quest form is missing, _lst_enermy_pkg keeps its previous value, which may be
			// null, and then RefreshData spawns no regular enemies.
			info_quest_form quest_form = table_quest_form.singleton.find_quest_form( _info_quest.info_quest_form_idx );
			if( quest_form != null )
			{
				_lst_enermy_pkg = table_enemy.singleton.get_lst_package( quest_form.enermy_package_idx );
			}
		}
                
        // Each normal-skill level takes 0.01 off the interval. For example, a base of 0.5 with
        // skill level 20 gives 0.5 - 0.2 = 0.3, and the result never goes below 0.
        _arrow_interval_ms	= _arrow_interval_ms - ((long)_normal_skill._level * 0.01f);
		if( _arrow_interval_ms < 0 )
		{
			_arrow_interval_ms = 0;
		}

		// set_init_hp is used here, while Game_ReStart uses set_hp; both are followed by a refresh
		// of the HP bar.
		_con_hero.set_init_hp( (int)_hero_hp );
		mgr_gui.singleton.request_ui_hero_hp( _con_hero, _con_hero.get_hp_ratio() );
		mgr_gui.singleton.request_hud();
    }	

	/// <summary>
	/// Changing the skill in hand also swaps the aim animation frames, so the two must change
	/// together.
	/// </summary>
	public void set_skill_in_battle( st_skill p_skill )
	{
		_set_skill_in_battle = p_skill;
		set_ready_sprite();
	}

	/// <summary>
	/// Negative p_add_hp applies damage. HP is clamped at 0, and check_game_end reads that 0 as a
	/// defeat on the next RefreshData tick.
	/// </summary>
	public void update_hero_hp( int p_add_hp )
	{
		_hero_hp = _hero_hp + p_add_hp;
		if( _hero_hp < 0 )
		{
			_hero_hp = 0;
		}

		_con_hero.set_hp( (int)_hero_hp );
		mgr_gui.singleton.request_ui_hero_hp( _con_hero, _con_hero.get_hp_ratio() );
	}
	
	/// <summary>
	/// Spawns at most one boss per gate opening, and only in BOSS mode. The boss is placed at the
	/// first boss respawn point, and a prefab is picked at random from _list_pf_boss.
	/// </summary>
	void create_boss()
	{
		if( _b_create_boss == true )
		{
			return;
		}
		else
		{
			if( _info_quest.info_gameplay_type != ZENVOVIA.e_gameplay_type.BOSS )
			{
				return;
			}
		}

		// create boss
		Transform tf = _db_scene._list_tf_boss_respawn_pos[0];
		// Random.Range with int arguments excludes the upper bound, so passing Count lets every
		// boss prefab index 0..N-1 be drawn.
		int rand_boss_idx = Random.Range( 0, _list_pf_boss.Count );
		// The gate closes before instantiation, so the next tick cannot spawn a second boss.
		_b_create_boss = true;
		
		GameObject obj_enermy = Instantiate( _list_pf_boss[rand_boss_idx], tf.position, Quaternion.identity ) as GameObject;
		EnermyControl ctrl_enermy = obj_enermy.GetComponent<EnermyControl>();
		_list_enermy.Add( ctrl_enermy );
		
		Vector3 dir;
		// LeftToRight enemies move along the spawn point's right axis; every other appear type
		// uses its up axis.
		if( _mob_appear_type == ZENVOVIA.e_mob_appear_type.LeftToRight )
		{
			dir = tf.right;
		}
		else
		{	
			dir = tf.up;
		}
	
		info_enemy info = new info_enemy();
		// The boss gets a built grade of 4 and 1000 damage per stage number; at stage 3 that is
		// 3000.
		info.info_grade = 4;
		info.info_demage = 1000 * _info_quest.info_stage_num;
		
		ctrl_enermy.set_info( info, _info_quest.info_stage_num, dir, true );
		_appear_mob_count++;
	}

	/// <summary>
	/// Runs the whole battle loop until the end condition holds. When _db_scene is missing, it
	/// skips spawning but still checks for the end of the game.
	/// </summary>
	IEnumerator RefreshData() 
	{
		bool bLoop = true;

		{
			mgr_gui.singleton.bRefresh = true;
		}
		
		while( bLoop )
		{
			if( _db_scene != null )
			{

        		// create_boss runs before the regular spawn, so in BOSS mode the boss appears on
        		// the tick after the gate opens.
        		create_boss();
        		
        		if( _lst_enermy_pkg != null )
        		{
            		
					int _em_count = _lst_enermy_pkg.Count;

					// Values 0 to 9, of which 0, 1 and 2 pass, so each tick has a 3-in-10 chance
					// to spawn.
					int is_create = Random.Range( 0 , 10 );
					if( is_create < 3 )
					{
						if( _appear_mob_count < _info_quest.info_mob_count )
						{
							List<Transform> _list_respawn = null;
							if( _mob_appear_type == ZENVOVIA.e_mob_appear_type.LeftToRight )
							{
								_list_respawn = _db_scene._list_tf_left_enermy_respawn_pos;
							}
							else
							{
								_list_respawn = _db_scene._list_tf_enermy_respawn_pos;	
							}

							if( _list_respawn == null )
							{
								Debug.LogError( "respawn is null" );
							}
		
							// Integer Random.Range excludes the maximum, so passing the count lets
							// every respawn point be chosen.
							int _random_pos_idx = Random.Range( 0, _list_respawn.Count );
							// Same exclusive bound: passing the count lets every entry of the
							// enemy package be spawned.
							int _random_enermy_idx = Random.Range( 0, _em_count );
							{
								// An empty respawn list skips the spawn and leaves the tick's
								// other work intact.
								if( _list_respawn.Count > 0 )
								{
									Transform _tf = _list_respawn[_random_pos_idx];

									// enermy create;
									info_enemy _if_em = table_enemy.singleton.find_enemy( _lst_enermy_pkg[_random_enermy_idx].info_enemy_id );
									// A missing enemy entry ends the coroutine itself with yield
									// break, so no further spawns or end checks happen until
									// RefreshData is started again.
									if( _if_em == null )
									{
										yield break;
									}
											
									// Waits frame by frame until the async resource load reports
									// completion, so one tick can last longer than _respawn_time.
									load_async_info _async_info = mgr_obj.singleton.load_async_res( "enermy", _if_em.info_res_name );
									while ( _async_info._b_complete == false )
									{
										yield return 0;
									}
										
									GameObject _obj_enermy = Instantiate( _async_info._obj, _tf.position, Quaternion.identity ) as GameObject;
											
									EnermyControl _ctrl_enermy = _obj_enermy.GetComponent<EnermyControl>();
									_list_enermy.Add( _ctrl_enermy );
									
									Vector3 _dir;
									if( _mob_appear_type == ZENVOVIA.e_mob_appear_type.LeftToRight )
									{
										_dir = _tf.right;
									}
									else
									{	
										_dir = _tf.up;
									}
				
									_ctrl_enermy.set_info( _if_em, _info_quest.info_stage_num, _dir, false );			
									// In BOSS mode the gate opens when the count reaches one below
									// info_mob_count. With 10 mobs, the 9th regular spawn opens
									// it, the boss becomes the 10th, and regular spawning stops
									// there.
									_appear_mob_count++;
									
                                    //생성이랑 동시에 죽는 버그 수정;
									if( _info_quest.info_gameplay_type == ZENVOVIA.e_gameplay_type.BOSS && 
										_appear_mob_count == _info_quest.info_mob_count - 1 )
									{
										_b_create_boss = false;
									}
								}
							}
						}
					}
				}
			}
			// 게임끝
			if( check_game_end() == true && _b_game_start == true )
			{
				// Victory records grade 3 and raises the stored ClearQuestId to this quest's id.
				// An equal or lower id leaves it unchanged, so the stored id only grows.
				if( _b_victory == true )
				{
					_dungeon_clear_grade = 3;
					
					int last_clear_quest_id = PlayerPrefs.GetInt("ClearQuestId", 0);
					if(last_clear_quest_id < _info_quest.info_id)
					{
						PlayerPrefs.SetInt("ClearQuestId", _info_quest.info_id);
					}
				}
			
				// The result is reported once, and the loop ends here.
				mgr_gui.singleton.request_game_result( _b_victory );
			
				break;
			}
     
			yield return new WaitForSeconds( _respawn_time );
		}
	}
	
	/// <summary>
	/// Returns true once the battle is decided and sets _b_victory. NORMAL, TIME_KILL and ONESHOT
	/// need enough kills with HP left, BOSS needs _b_boss_dead, ALL_KILL also loses on any missed
	/// mob, and the timed modes win when _t_remain hits 0 with HP left. HP at 0 loses in every
	/// mode. Types not listed return false.
	/// </summary>
	bool check_game_end()
	{	
    	if( _info_quest == null )
    	{
			return false;
		}
        	
		switch( _info_quest.info_gameplay_type )
		{
			case ZENVOVIA.e_gameplay_type.NORMAL:
			case ZENVOVIA.e_gameplay_type.TIME_KILL:
				if( _kill_mob_count >= _info_quest.info_mob_count && _hero_hp > 0 )
				{
					_b_victory = true;
					return true;
				}
				else if( _hero_hp <= 0 )
				{
					_b_victory = false;			
					return true;
				}
			break;
			
			case ZENVOVIA.e_gameplay_type.BOSS:
				if( _b_boss_dead == true && _hero_hp > 0 )
				{
					_b_victory = true;
					return true;
				}
				else if( _hero_hp <= 0 )
				{
					_b_victory = false;			
					return true;
				}
			break;

			case ZENVOVIA.e_gameplay_type.ONESHOT:
				if( _kill_mob_count >= _info_quest.info_mob_count && _hero_hp > 0 )
				{
					_b_victory = true;
					return true;
				}
				else if( _hero_hp <= 0 )
				{
					_b_victory = false;			
					return true;
				}
			break;
				
			case ZENVOVIA.e_gameplay_type.ALL_KILL:
				if( _kill_mob_count >= _info_quest.info_mob_count && _hero_hp > 0 )
				{
					_b_victory = true;
					return true;
				}
				else if( _hero_hp <= 0 || _mis_mob_count > 0 )
				{
					_b_victory = false;			
					return true;
				}
			break;

            case ZENVOVIA.e_gameplay_type.TIME_SURVIVAL:
            case ZENVOVIA.e_gameplay_type.BONUS:

				if( _t_remain <= 0 && _hero_hp > 0 )
				{
					_b_victory = true;
					return true;
				}
				else if( _hero_hp <= 0 )
				{
					_b_victory = false;			
					return true;
				}
			break;
        }
        	
        return false;
    }

	// 슬롯설정에 따라, 바뀌는 화살 이미지가 있음.
	void set_ready_sprite()
	{
		// If the skill is not in the table, the previous frame list stays in use.
		info_skill info = table_skill.singleton.find_data( (int)_set_skill_in_battle._index );
		if( info != null )
		{
			switch( info.info_arrow_weapon_type )
			{
				case ZENVOVIA.e_arrow_weapon.NORMAL :		_list_sprite_ready = _list_sprite_atk_ready;		break;
				case ZENVOVIA.e_arrow_weapon.MULTI :		_list_sprite_ready = _list_sprite_Arrows_ready;		break;
				case ZENVOVIA.e_arrow_weapon.BOMB :		_list_sprite_ready = _list_sprite_Bomb_ready;		break;
				case ZENVOVIA.e_arrow_weapon.IRON :		_list_sprite_ready = _list_sprite_Iron_ready;		break;
				// MULTI_FIRE and MULTI_IRON share the same frame list.
				case ZENVOVIA.e_arrow_weapon.MULTI_FIRE :	_list_sprite_ready = _list_sprite_Irons_ready;		break;
				case ZENVOVIA.e_arrow_weapon.MULTI_IRON :	_list_sprite_ready = _list_sprite_Irons_ready;		break;
				case ZENVOVIA.e_arrow_weapon.MISSILE :		_list_sprite_ready = _list_sprite_Missile_ready;	break;
				case ZENVOVIA.e_arrow_weapon.MULTI_MISSILE:_list_sprite_ready = _list_sprite_Missiles_ready;	break;
				case ZENVOVIA.e_arrow_weapon.SLOW_SHOT :	_list_sprite_ready = _list_sprite_slow_ready;		break;
				case ZENVOVIA.e_arrow_weapon.ICESHOT :		_list_sprite_ready = _list_sprite_ice_ready;		break;
				case ZENVOVIA.e_arrow_weapon.MULTI_ICESHOT:_list_sprite_ready = _list_sprite_ices_ready;		break;
				case ZENVOVIA.e_arrow_weapon.WINDSHOT :	_list_sprite_ready = _list_sprite_wind_ready;		break;
				// default
				default : _list_sprite_ready = _list_sprite_atk_ready; break;
				
			}
		}
	}

    /// <summary>
    /// Steps through the frames and wraps to 0. With 4 frames the index runs 0, 1, 2, 3, 0.
    /// </summary>
    public void SetAtkReadySprite()
    { 
        _sp_ready.gameObject.GetComponent<SpriteRenderer>().sprite = _list_sprite_ready[_sp_atk_idx];
        _sp_atk_idx += 1;
        if (_sp_atk_idx >=_list_sprite_ready.Count)
        {
            _sp_atk_idx = 0;
        }       
    }

    /// <summary>
    /// Called while aiming. It shows the aim sprite, hides the parent's sprite, advances the draw
    /// frame and turns the aim. It does nothing during the cooldown, without arrows, or before
    /// Create_Ingame has found sp_stand.
    /// </summary>
    public void SetAtkReadySprite( int p_idx , float p_angle )
	{
		if( _arrow_shoot_time < _arrow_interval_ms )
		{
			return;
		}

		// HERO ARROW COUNT 
		if( _limit_arrow_count <= 0 && _b_unlimit_arrow == false )
		{
			string msg = string.Format( "Arrow is not enough" );
			mgr_gui.singleton.request_notice_lobby( 4.0f , msg );
			return;
		}
		
		if( _sp_ready == null )
		{
			return;
		}

		{
			_sp_ready.gameObject.SetActive( true );
			_sp_ready.parent.gameObject.GetComponent<SpriteRenderer>().enabled = false;
		}

		// Frame 0 is the rest pose set after each shot, so during a draw the index is clamped to 1
		// through Count-1.
		if( p_idx <= 0 )
		{
			p_idx = 1;
		}
		
		if( p_idx >= _list_sprite_ready.Count )
		{
			p_idx	= _list_sprite_ready.Count - 1;
		}

		if( p_idx >= _prev_sp_atk_idx )
		{
			_sp_ready.gameObject.GetComponent<SpriteRenderer>().sprite	= _list_sprite_ready[p_idx];
			_prev_sp_atk_idx											= p_idx;
		}
        

		// eulerAngles.z reads between 0 and 360, so the limits below keep the aim within 50
		// degrees one way and 60 degrees the other. For example, z 10 with p_angle -20 gives 30,
		// which is applied, while z 40 gives 60, which is ignored. A negative result such as -10
		// is outside 50 to 300, so it is applied and later reads back as 350.
		float angle = _sp_ready.rotation.eulerAngles.z;
		angle -= ( p_angle * _drag_coef );
		
		 if( angle > 50 && angle < 300 )
		 {
		 }
		else
        {
			_sp_ready.rotation = Quaternion.Euler(Vector3.forward * angle);
		}
	}

	/// <summary>
	/// The cooldown restarts before the arrow check, so a refused shot still waits a full interval
	/// before the next try.
	/// </summary>
	public void Attack()
	{
		if( _arrow_shoot_time < _arrow_interval_ms )
		{
			return;
		}

		_arrow_shoot_time = 0.0f;

        // HERO ARROW COUNT 
        if ( _limit_arrow_count <= 0 && _b_unlimit_arrow == false)
        {
	        // Trying to shoot with no arrows left sets HP to 0, which check_game_end counts as a
	        // defeat on its next tick.
	        string msg = string.Format( "Arrow is not enough" );
	        mgr_gui.singleton.request_notice_lobby( 4.0f , msg );
			_hero_hp = 0;
	        return;
        }

        Attack_Skill();

        // On stage 1, the first shot hides the hero's finger hint, which Create_Ingame showed.
        if( _info_quest.info_stage_num == 1 )
        {
            _obj_hero.GetComponent<HeroControl>().enable_finger(false);
        }
    }

    /// <summary>
    /// Fires the skill in hand from the aim sprite's position. The weapon type's integer value
    /// picks the prefab from _list_pf_arrow, and if there is no prefab at that index nothing is
    /// fired, though the aim is still reset.
    /// </summary>
    public void Attack_Skill()
    {
        info_skill info = table_skill.singleton.find_data( (int)_set_skill_in_battle._index );
        if( info == null )
        {
            Debug.Log( string.Format( "Error : info_skill is null - {0}", _set_skill_in_battle._index ));
            return;
        }

        int _button_index = (int)info.info_arrow_weapon_type;
		if(_list_pf_arrow.Count > _button_index)
		{

			GameObject _obj_skill_arrow 	= Instantiate( _list_pf_arrow[_button_index], _sp_ready.position, Quaternion.identity ) as GameObject;
			ArrowControl _ctrl_arrow 		= _obj_skill_arrow.GetComponent<ArrowControl>();

			// Arrows are spent once per shot, even when the weapon fires several projectiles.
			_limit_arrow_count 				-= info.info_need_arrow;
			Rigidbody2D rig  				= _obj_skill_arrow.GetComponent<Rigidbody2D>();

			_ctrl_arrow.set_info( _set_skill_in_battle );

			// Adding 180 degrees turns the aim sprite's rotation into the launch direction.
			// Velocity is the unit vector for that angle times the arrow's _speed.
			float ang 						= _sp_ready.eulerAngles.z + 180.0f;

			_ctrl_arrow._init_angle			= ang;

			float a 						= ang * Mathf.Deg2Rad;
			Vector2 dir 					= new Vector2( Mathf.Cos( a ), Mathf.Sin( a ) ) * _ctrl_arrow._speed;

			_ctrl_arrow._init_direction		= dir;

			rig.velocity 					= dir;

			if( info.info_arrow_weapon_type == ZENVOVIA.e_arrow_weapon.MISSILE ||
			    info.info_arrow_weapon_type == ZENVOVIA.e_arrow_weapon.MULTI_MISSILE )
			{
				_ctrl_arrow.set_missile_target();
			}
            
			// MULTI adds four more arrows at +5 and -5 degrees at 0.9 speed and at +10 and -10
			// degrees at 0.95 speed, five in all. These extra arrows do not set _init_angle or
			// _init_direction.
			if( info.info_arrow_weapon_type == ZENVOVIA.e_arrow_weapon.MULTI )
			{
				_obj_skill_arrow 						= Instantiate( _list_pf_arrow[_button_index], _sp_ready.position, Quaternion.identity ) as GameObject;
				_ctrl_arrow 							= _obj_skill_arrow.GetComponent<ArrowControl>();
				_ctrl_arrow.set_info( _set_skill_in_battle );
				float b 								= ( ang + 5.0f ) * Mathf.Deg2Rad;
				dir 									= new Vector2( Mathf.Cos( b ), Mathf.Sin( b ) ) * _ctrl_arrow._speed * 0.9f;
				_obj_skill_arrow.GetComponent<Rigidbody2D>().velocity 		= dir;
            
				// 2
				_obj_skill_arrow 						= Instantiate( _list_pf_arrow[_button_index], _sp_ready.position, Quaternion.identity ) as GameObject;
                _ctrl_arrow 							= _obj_skill_arrow.GetComponent<ArrowControl>();
				_ctrl_arrow.set_info( _set_skill_in_battle );
				b 											= ( ang + 10.0f ) * Mathf.Deg2Rad;
				dir 										= new Vector2( Mathf.Cos( b ), Mathf.Sin( b ) ) * _ctrl_arrow._speed * 0.95f;
				_obj_skill_arrow.GetComponent<Rigidbody2D>().velocity = dir;
            
				// 3
				_obj_skill_arrow 						= Instantiate( _list_pf_arrow[_button_index], _sp_ready.position, Quaternion.identity ) as GameObject;
                _ctrl_arrow 							= _obj_skill_arrow.GetComponent<ArrowControl>();
				_ctrl_arrow.set_info( _set_skill_in_battle );
				b 											= ( ang - 5.0f ) * Mathf.Deg2Rad;
				dir 										= new Vector2( Mathf.Cos( b ), Mathf.Sin( b ) ) * _ctrl_arrow._speed * 0.9f;
				_obj_skill_arrow.GetComponent<Rigidbody2D>().velocity = dir;
            
				// 4
				_obj_skill_arrow 						= Instantiate( _list_pf_arrow[_button_index], _sp_ready.position, Quaternion.identity ) as GameObject;
                _ctrl_arrow 							= _obj_skill_arrow.GetComponent<ArrowControl>();
				_ctrl_arrow.set_info( _set_skill_in_battle );
				b 											= ( ang - 10.0f ) * Mathf.Deg2Rad;
				dir 										= new Vector2( Mathf.Cos( b ), Mathf.Sin( b ) ) * _ctrl_arrow._speed * 0.95f;
				_obj_skill_arrow.GetComponent<Rigidbody2D>().velocity = dir;
			}

			// 멀티 3발.
			if( info.info_arrow_weapon_type == ZENVOVIA.e_arrow_weapon.MULTI_FIRE ||
			    info.info_arrow_weapon_type == ZENVOVIA.e_arrow_weapon.MULTI_MISSILE ||
			    info.info_arrow_weapon_type == ZENVOVIA.e_arrow_weapon.MULTI_ICESHOT ||
			    info.info_arrow_weapon_type == ZENVOVIA.e_arrow_weapon.MULTI_IRON )
			{
				// Each MULTI_ weapon adds two arrows, at +10 degrees with 0.9 speed and at -15
				// degrees with full speed. Only MULTI_MISSILE passes the missile checks inside
				// this block.
				_obj_skill_arrow 							= Instantiate( _list_pf_arrow[_button_index], _sp_ready.position, Quaternion.identity ) as GameObject;
                _ctrl_arrow 								= _obj_skill_arrow.GetComponent<ArrowControl>();
				_ctrl_arrow.set_info( _set_skill_in_battle );
				float ang_1 								= ( ang + 10.0f ) * Mathf.Deg2Rad;
				dir 										= new Vector2( Mathf.Cos( ang_1 ), Mathf.Sin( ang_1 ) ) * _ctrl_arrow._speed * 0.9f;
				_obj_skill_arrow.GetComponent<Rigidbody2D>().velocity = dir;

				if( info.info_arrow_weapon_type == ZENVOVIA.e_arrow_weapon.MISSILE ||
				    info.info_arrow_weapon_type == ZENVOVIA.e_arrow_weapon.MULTI_MISSILE )
				{
					_ctrl_arrow.set_missile_target();
				}
		
				_obj_skill_arrow 							= Instantiate( _list_pf_arrow[_button_index], _sp_ready.position, Quaternion.identity ) as GameObject;
                _ctrl_arrow 								= _obj_skill_arrow.GetComponent<ArrowControl>();
				_ctrl_arrow.set_info( _set_skill_in_battle );
				float ang_2 								= ( ang - 15.0f ) * Mathf.Deg2Rad;
				dir 										= new Vector2( Mathf.Cos( ang_2 ), Mathf.Sin( ang_2 ) ) * _ctrl_arrow._speed;
				_obj_skill_arrow.GetComponent<Rigidbody2D>().velocity = dir;
				if( info.info_arrow_weapon_type == ZENVOVIA.e_arrow_weapon.MISSILE ||
				    info.info_arrow_weapon_type == ZENVOVIA.e_arrow_weapon.MULTI_MISSILE )
				{
					_ctrl_arrow.set_missile_target();
				}
			}
		}
		
		// skill ready sprite reset;
		_sp_ready.gameObject.SetActive( false );
		// Returns the aim sprite to frame 0 and no rotation, and reverts to the normal skill, so
		// every special skill lasts one shot.
		_sp_ready.parent.gameObject.GetComponent<SpriteRenderer>().enabled = true;
		
		_sp_ready.gameObject.GetComponent<SpriteRenderer>().sprite = _list_sprite_ready[ 0 ];
		_prev_sp_atk_idx = 1;
		_sp_ready.rotation = Quaternion.Euler(Vector3.forward * 0);

		set_skill_in_battle( _normal_skill );
		mgr_gui.singleton._pl_hud_top_left.release_skill();
		mgr_sound.singleton.play_shoot_arrow_sound((int)info.info_arrow_weapon_type);
	}

	/// <summary>
	/// Clears per-battle counters, rewards, gates and the enemy list, but not arrow counts, HP or
	/// the timer flag; the quest loaders set those afterwards.
	/// </summary>
	void Initialize_battle_data()
	{
		_b_game_start				= false;
		_b_create_boss				= true;
		_b_boss_dead				= false;
		_kill_mob_count				= 0;
		_user_kill_count			= 0;
		_mis_mob_count				= 0;
		_appear_mob_count			= 0;
		_dungeon_clear_grade		= 0;
		_cur_time					= 0;
		_reward_coin				= 0;
		_reward_ruby				= 0;
		_reward_stamina				= 0;
        
		_list_enermy.Clear();
	}
	#endregion
	
	#region [INGAME]
	/// <summary>
	/// Nothing starts without a quest. timeScale is set back to 1 in case a pause set it to 0. The
	/// coroutine is started by name so Continue_Game can stop it by name.
	/// </summary>
	public void Game_Start()
	{
        if( _info_quest == null )
        {
			return;
		}

        Time.timeScale	= 1;

		Init_Data();
				
		Create_Ingame();
		
		StartCoroutine( "RefreshData" );
		
	}

	/// <summary>
	/// Restarts within the existing scene. It destroys living enemies at once, reloads quest values
	/// and resets skill slot cooldowns, but keeps the hero and _db_scene from Create_Ingame.
	/// </summary>
	public void Game_ReStart()
	{
        if( _info_quest == null )
        {
			return;
		}

        Time.timeScale	= 1;

        foreach( EnermyControl _em_control in _list_enermy )
        {
            DestroyImmediate( _em_control.gameObject );
        }

        _list_enermy.Clear();

		Initialize_battle_data();

		set_skill_in_battle( _normal_skill );
		
		if( _b_apply_test == false )
		{
			set_quest_data( _info_quest );
			_con_hero.get_hp_max();
		}
		else
		{
			set_test_data( _info_quest );
		}

		// Unlike Init_Data, ONESHOT here forces limited arrows and sets the count to 1 rather than
		// 10, and BOSS keeps its quest arrow count.
		if( _info_quest.info_gameplay_type == ZENVOVIA.e_gameplay_type.TIME_SURVIVAL ||
		    _info_quest.info_gameplay_type == ZENVOVIA.e_gameplay_type.BONUS  )
        {
			_info_quest.info_mob_count 	= 100;
			_limit_arrow_count 			= 200;
			_update_expire_time 		= true;
        }
        else if (_info_quest.info_gameplay_type == ZENVOVIA.e_gameplay_type.ONESHOT )
        {
		    _b_unlimit_arrow                = false;
		    _limit_arrow_count              = 1;
		    _info_quest.info_mob_count      = 1;
		}

        _b_game_start = true;
		
		{
			info_quest_form quest_form = table_quest_form.singleton.find_quest_form( _info_quest.info_quest_form_idx );
			if( quest_form != null )
			{
				_lst_enermy_pkg = table_enemy.singleton.get_lst_package( quest_form.enermy_package_idx );
			}
		}

        // set_quest_data and set_test_data reset the interval first, so repeated restarts do not
        // stack the reduction; the result clamps at 0.
        _arrow_interval_ms	= _arrow_interval_ms - ( (long)_normal_skill._level * 0.01f );
		// Clamped at 0 so the cooldown test always passes when the reduction exceeds the base.
		if( _arrow_interval_ms < 0 )
		{
			_arrow_interval_ms = 0;
		}

		_con_hero.set_hp( (int)_hero_hp );
		mgr_gui.singleton.request_ui_hero_hp( _con_hero, _con_hero.get_hp_ratio() );
		{
            ui_panel_hud_top_left top_left = mgr_gui.singleton._pl_hud_top_left;

            foreach( ui_ingame_slot_skill ingame_slot in top_left._lst_slot )
            {
                ingame_slot.reset_cooltime();
            }
		}

		StartCoroutine( "RefreshData" );
	}
	
	void Create_Ingame()
	{
		// HERO SET_POS;

		mgr_input.singleton.set_lock_control( false );

		// Without a scene database the hero is not created; RefreshData then skips spawning, and
		// later calls that use _sp_ready find it null.
		_db_scene = mgr_loader.singleton._db_scene;
		if( _db_scene == null )
		{
			return;
		}
		
		_obj_hero = Instantiate( _pf_hero ) as GameObject;
		if( _db_scene._tf_hero_position != null )
		{
			_obj_hero.transform.localPosition = _db_scene._tf_hero_position.localPosition;
		}
        _animator = _obj_hero.GetComponent<Animator>();
        _animator.SetBool( "attack", false);
        _animator.Play("Archer_Idle");

		{
            if (_info_quest.info_stage_num == 1)
            {
                _obj_hero.GetComponent<HeroControl>().enable_finger(true);
            }
        }

        // Must run before any aim or attack call, which use _sp_ready; it starts hidden until the
        // player draws.
        _sp_ready = _obj_hero.transform.Find( "sp_stand" );
        _sp_ready.gameObject.SetActive( false );
        obj_control _ctrl = mgr_obj.singleton.get_self_control();
        // Only the first friend slot is filled, and only when the player's team has at least one
        // friend.
        if(_ctrl._dic_team_friend.Count > 0)
        {
            _obj_friend_01 = Instantiate( _pf_hero ) as GameObject;
            if( _db_scene._tf_friend_pos_01 != null )
            {
                _obj_friend_01.transform.localPosition = _db_scene._tf_friend_pos_01.localPosition;
            }

            Transform tr_friend_ready = _obj_friend_01.transform.Find("sp_stand");
            tr_friend_ready.gameObject.SetActive(false);
        }
	}
	
	public void End_Game()
	{
		if( _obj_hero != null )
		{
			DestroyObject( _obj_hero );
		}	
	}

	/// <summary>
	/// Revives after a loss: HP is rebuilt from equipped skills, missed mobs are cleared so
	/// ALL_KILL is not lost again at once, and the quest's arrow count is added to what remains.
	/// The loop is stopped and restarted to resume spawning and end checks.
	/// </summary>
	public void Continue_Game( )
	{
        init_hp();

        Time.timeScale	= 1;
		
		_con_hero.set_init_hp( (int)_hero_hp );
		mgr_gui.singleton.request_ui_hero_hp( _con_hero, _con_hero.get_hp_ratio() );
		
		_mis_mob_count = 0;
		
		_limit_arrow_count += _info_quest.info_arrow_count;
		
		StopCoroutine( "RefreshData" );
		StartCoroutine( "RefreshData" );

		if( _info_quest.info_gameplay_type == ZENVOVIA.e_gameplay_type.ALL_KILL )
		{
			GameObject obj_exp = create_Expo( 1, singleton._con_hero.transform );
			
			mgr_sound.singleton.play_hit_arrow_sound( 1 );
			List<EnermyControl> remove_list = new List<EnermyControl>();
			foreach( EnermyControl ec in singleton._list_enermy )
			{
				// Distance is measured from this manager's transform, not the hero's, and
				// truncated to int, so 100.9 still counts as 100.
				int distance = (int)Vector3.Distance( ec.transform.position, this.transform.position );
				if( distance <= 100 )
				{
					remove_list.Add( ec );
				}
			}

			// Damage is applied only after the foreach over _list_enermy has finished, so changes
			// that Demage makes to that list cannot disturb the enumeration.
			for( int i = 0; i < remove_list.Count; i++ )
			{
				// list_remove
				remove_list[i].Demage( 10000 );
			}
		}
		else
		{
			// Outside ALL_KILL, nearby enemies are pushed back with Wind instead of being damaged.
			GameObject obj_exp = create_Expo( 3, singleton._con_hero.transform );
			
			mgr_sound.singleton.play_hit_arrow_sound( 13 );
			foreach( EnermyControl ec in singleton._list_enermy )
			{
				int distance = (int)Vector3.Distance( ec.transform.position, this.transform.position );
				if( distance <= 100 )
				{
					ec.Wind( 500.0f );
				}
			}
		}

	}
	
	/// <summary>
	/// p_idx must be a valid index into _list_effect; the effect is placed at p_trs's position with
	/// no rotation.
	/// </summary>
	public  GameObject create_Expo( int p_idx, Transform p_trs )
	{
		return Instantiate( _list_effect[p_idx], p_trs.position , Quaternion.identity ) as GameObject;	
	}
	
	/// <summary>
	/// Resets the stored stage to 1 and selects the first stage-1 quest met in dictionary order; if
	/// none exists, _info_quest keeps its previous value.
	/// </summary>
	public void start_init_stage()
	{
		mgr_storage.singleton.set_stage( 1 );
		foreach( info_quest quest in table_quest.singleton._dic_info.Values )
		{
			if( quest.info_stage_num == 1 )
			{
				_info_quest = quest;
				break;
			}
		}	
	}
	#endregion
}
