/*
 * Runs one live skill instance. It moves its owner transform, counts down a lifetime, and spawns
 * child instances on a timer. It also keeps per-target buff lists and precomputed damage keyed by
 * character id. Start handles delayed activation and the first interval spawn. Update then starts
 * a coroutine once, and that coroutine advances the timers, calls process_interval, moves the
 * transform, and destroys the object when its lifetime ends or _auto_destroy is set. add_target
 * fills the buff map and the calc map. The two request methods instantiate a prefab from _res_copy
 * and hand it the owner, target, skill info, targets and calcs.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using ZENVOVIA;

public class trigger_skill : MonoBehaviour
{
    public obj_container    _con_owner;
    /// <summary>
    /// Per-second movement direction. It is not normalized in request_projectile, so its length
    /// also scales the distance moved each frame.
    /// </summary>
    public Vector3          _v_dir = Vector3.zero;
    public float            _f_speed;
    public Transform        _tf_owner;
    public Transform        _tf_target;

    public float            _time_interval;
    /// <summary>
    /// Lifetime in seconds, measured against _time_cur. A value of 0 makes the coroutine destroy
    /// the object on its first tick.
    /// </summary>
    public float            _time_apply;
    /// <summary>
    /// A value above 0.001 makes Start deactivate the object and register it with mgr_obj as a
    /// delayed action.
    /// </summary>
    public float            _time_delay;

    float                   _time_cur;
    public float            _time_int_cur;

    /// <summary>
    /// Cap on interval spawns. A value of 0 or less means there is no cap.
    /// </summary>
    public int              _cnt_interval;
    int                     _cur_interval;

    /// <summary>
    /// Once set, is_active returns false and the coroutine destroys the object at its next
    /// end-of-frame check.
    /// </summary>
    public bool             _auto_destroy;
    public storage_skill    _info = new storage_skill();

    public string           _pf_eff_start_name = string.Empty;
    public string           _pf_eff_beaten_name = string.Empty;

    public GameObject       _obj_eff;

    public bool             _b_path_gen;
    public bool             _b_arc_ball;
    public float            _point_deviation = 3.0f;

    public List<Vector3>    _lst_path = new List<Vector3>();
    /// <summary>
    /// Character ids already handled by this skill. add_processed keeps each id at most once.
    /// </summary>
    public List<int>        _lst_processed = new List<int>();

    public int              _target_cid = -1;
    public int              _owner_cid = -1;

    public bool             _b_checker;
    public bool             _b_info_only;
    private bool            _b_init;

    public e_damage         _damage_type = e_damage.NORMAL;

    /// <summary>
    /// While true, the coroutine yields every frame without advancing time, movement or intervals.
    /// </summary>
    bool                    _b_pause;
    /// <summary>
    /// Stops OnDisable from destroying the object when Start deactivates it for the delay.
    /// </summary>
    bool                    _b_delay_wait;

    /// <summary>
    /// Buff entries per target character id. One id can hold several buff_target entries.
    /// </summary>
    MultiDictionary<int, buff_target>  
                            _mdic_target = new MultiDictionary<int, buff_target>();

    /// <summary>
    /// One calc_skill per target id. The first entry added for an id is kept and later ones are
    /// ignored.
    /// </summary>
    public Dictionary<int, calc_skill> 
                            _dic_calc = new Dictionary<int, calc_skill>();

    public bool                 _b_check_target = true;

    load_async_info             _async_info;

    public bool                 _b_load_res;
    private bool                _b_load_init;
    /// <summary>
    /// Resource table id of the prefab spawned by request_trigger_skill and
    /// request_trigger_skill_interval. A value of 0 or less disables both.
    /// </summary>
    public int                  _res_copy;

    /// <summary>
    /// When true and an interval is set, Start spawns one interval child immediately, before the
    /// first timed tick.
    /// </summary>
    public bool                 _b_first_dmg = true;

    public bool                 _b_divide_dmg;
    public float                _f_divide_dmg = 1.0f;
    public bool                 _b_act_boss;

    /// <summary>
    /// Interval tick that produced this instance. Start's immediate spawn gets 0 and timed spawns
    /// get 1, 2, 3 and so on.
    /// </summary>
    public int                  _idx_interval;

    /// <summary>
    /// get_evt_cam picks index 1 during an active boss fight when at least two cameras exist, and
    /// index 0 otherwise.
    /// </summary>
    public List<Camera>         _lst_cam = new List<Camera>();

    void Awake()
    {
    }

	// Use this for initialization
    void Start()
    {
        // Lets Update start the coroutine. Start runs before the first Update, so the coroutine
        // never begins earlier than this.
        _b_load_res = true;

        if (_time_delay > 0.001f) {
            mgr_obj.singleton.add_delay_act(gameObject, _time_delay, true);
            // The flag must be set before SetActive(false), because that call runs OnDisable at
            // once, and OnDisable would otherwise destroy the object.
            _b_delay_wait = true;
            gameObject.SetActive(false);
        }

        // Example: with _time_interval 0.5, _cnt_interval 3 and _b_first_dmg true, children spawn
        // here and at about 0.5, 1.0 and 1.5 seconds, which makes four in total.
        if (_time_interval > 0.001f && _b_first_dmg) {
            request_trigger_skill_interval();
        }

        // is active boss?
        if (null != mgr_quest.singleton) {
            var z_boss = mgr_quest.singleton.get_boss();
            if (null != z_boss && z_boss.is_act_boss()) {
                _b_act_boss = true;
            }
        }
    }

    void OnEnable()
    {
        // Any later disable after re-enabling destroys the object, because OnDisable only skips
        // destruction while this flag is true.
        _b_delay_wait = false;
    }

    void OnDisable()
    {
        // Calls remove_inst_buff with no argument on every target still present, then destroys the
        // object unless it is disabled only for the delay.
        foreach (int _key in _mdic_target.Keys) {
            obj_container _z_con = null;
            _z_con = mgr_obj.singleton.get_obj_by_cid(_key);
            if (null != _z_con) {
                _z_con.remove_inst_buff();
            }
        }
        if (false == _b_delay_wait) {
            DestroyObject(gameObject);
        }
    }

    void Update()
    {
        // The _b_load_init guard starts the coroutine only once, even though Update keeps running
        // each frame.
        if (true == _b_load_res && false == _b_load_init) {
            StartCoroutine(coroutine_update());
            _b_load_init = true;
        }
    }

    /// <summary>
    /// Removes this owner's instant buffs from every tracked target, then returns the fields to
    /// their defaults. It skips the removal when there is no owner or no targets. _res_copy,
    /// _time_delay, _b_first_dmg and the damage-division fields are left as they are.
    /// </summary>
    public void reset_info()
    {
        // skill buff 제거 
        if (null == _con_owner || false == is_exist_target()) {
        }
        else {
            foreach (int _key in _mdic_target.Keys) {
                obj_container _z_cont = mgr_obj.singleton.get_obj_by_cid(_key);
                if (null != _z_cont) {
                    _z_cont.remove_inst_buff(_con_owner);
                }
                else {
                }
            }
        }

        _con_owner = null;
        _info.clear();
        _f_speed = 0;
        _v_dir = Vector3.zero;
        _tf_owner = null;
        _tf_target = null;
        _time_interval = 0.0f;
        // With _time_apply at 0, the instance destroys itself on the next coroutine tick unless it
        // is set again.
        _time_apply = 0;

        _time_cur = 0.0f;
        _time_int_cur = 0.0f;

        _cnt_interval = 0;
        _cur_interval = 0;

        _auto_destroy = false;

        _pf_eff_start_name = string.Empty;
        _pf_eff_beaten_name = string.Empty;

        _obj_eff = null;
        _b_path_gen = false;
        _b_arc_ball = false;

        _point_deviation = 3.0f;

        _lst_path.Clear();
        _lst_processed.Clear();

        _target_cid = -1;
        _owner_cid = -1;

        _b_checker = false;
        _b_init = false;

        _damage_type = e_damage.NORMAL;

        _mdic_target.Clear();
        _dic_calc.Clear();
    }

    // info getter
    public info_skill get_skill_info()
    {
        if (_info == null) {
            return null;
        }
        if (_info._info == null) {
            return null;
        }

        return _info._info;
    }

    public info_skill_res get_skill_res()
    {
        if (_info == null) {
            return null;
        }
        if (_info._res == null) {
            return null;
        }

        return _info._res;
    }

    /// <summary>
    /// Reports false once force_stop or any other code has set _auto_destroy.
    /// </summary>
    public bool is_active()
    {
        if (_auto_destroy) {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Per-frame loop. In order, it handles the pause, advances the lifetime, runs the interval
    /// spawns, moves the transform, and then checks the two ways to end.
    /// </summary>
    IEnumerator coroutine_update()
    {
        while (true) {
            if (true == _b_pause) {
                yield return 0;
                continue;
            }

            bool _z_force_stop = false;

            // check target is valid...
            obj_container _z_target = null;
            if (true == _b_check_target) {
                if (null != mgr_obj.singleton) {
                    _z_target = mgr_obj.singleton.get_obj_by_cid(_target_cid);
                }
                if (null != _z_target) {
                    if (false == _z_target.is_dead()) {
                    }
                    else {
                    }
                }
            }

            // move target...
            float _z_delta = Time.smoothDeltaTime;
            // The lifetime uses smoothDeltaTime, while process_interval counts with
            // Time.deltaTime.
            _time_cur += _z_delta;

            process_interval();

            if (_tf_owner && _f_speed > 0.001f) {
                if (true == _z_force_stop) {
                    force_stop();
                    yield return 0;
                }

                if (true == _b_arc_ball) {
                    // arc 관련 추가 계산 
                    if (false == _z_force_stop && null != _tf_target) {
                        Vector3 _v_target = _tf_target.position - _tf_owner.position;
                        float _x = _v_target.magnitude;
                        float _z_x_h = UnityEngine.Random.Range(-_point_deviation, _point_deviation);
                        float _z_z_h = UnityEngine.Random.Range(-_point_deviation, _point_deviation);
                        float _z_x = _x / _z_x_h;

                        _v_dir.x += _z_x;

                        _z_x = _x / _z_z_h;
                        _v_dir.z += _z_x;

                        _v_target.Normalize();
                        _v_dir = _v_target;

                        _tf_owner.rotation = Quaternion.LookRotation(_v_dir);
                    }
                    else {
                        force_stop();
                        // force_stop has set the speed to 0 and _auto_destroy to true, so after
                        // this yield nothing moves and the _auto_destroy check below destroys the
                        // object.
                        yield return 0;
                    }
                }

                // always update move vector.
                Vector3 _v_movement = _v_dir * _f_speed * _z_delta;
                // Example: with _v_dir (0,0,1), _f_speed 10 and a 0.02 second frame, the transform
                // moves 0.2 units along z.
                _tf_owner.position += _v_movement;
            }

            // 종료 조건은 시간 지나면 끝내거나, auto_destroy
            if (_time_cur >= _time_apply) {
                force_destroy();
                yield break;
            }

            if (_auto_destroy) {
                force_destroy();
                yield break;
            }

            yield return 0;
        }
    }

    // move stuffs.
    // 날아가는 녀석들
    public void request_projectile(Vector3 p_dir, float p_speed)
    {
        // Stores the direction as given, so the caller must normalize it for _f_speed to be a true
        // units-per-second value.
        _v_dir = p_dir;
        _f_speed = p_speed;
    }

    // 타겟이 정해진 녀석들.
    public void request_move_dt(Vector3 p_target, float p_speed)
    {
        // Needs _tf_owner to be set. It aims from the owner's position to p_target and rotates
        // this transform to face that way.
        _v_dir = p_target - _tf_owner.position;
        _v_dir.Normalize();
        _f_speed = p_speed;

        transform.rotation = Quaternion.LookRotation(_v_dir);
    }

    // 정해진 방향으로 진행.
    public void request_move_dt_in_dir(Vector3 p_dir, float p_speed)
    {
        _f_speed = p_speed;
        _v_dir = p_dir;

        transform.rotation = Quaternion.LookRotation(p_dir);
    }

    /// <summary>
    /// Counts up to _time_interval and spawns one interval child each time the count is passed,
    /// until _cnt_interval spawns have happened when a cap is set. An interval under 0.001 turns
    /// this off.
    /// </summary>
    public void process_interval()
    {
        if (_time_interval < 0.001f) {
            return;
        }

        _time_int_cur += Time.deltaTime;
        if (_time_int_cur > _time_interval) {
            bool    _z_bool = false;

            // count check
            if (_cnt_interval > 0) {
                if (_cur_interval < _cnt_interval) {
                    _z_bool = true;
                    // The counter goes up before the spawn, so the child's _idx_interval starts at
                    // 1 for timed ticks.
                    ++_cur_interval;
                }
                else {
                }
            }
            else {
                _z_bool = true;
            }

            if (true == _z_bool) {
                request_trigger_skill_interval();
            }

            // Resetting to zero throws away the overshoot. Example: with an interval of 0.5 and a
            // tick landing at 0.52, the next spawn waits another full 0.5 seconds.
            _time_int_cur = 0.0f;
        }
    }

    /// <summary>
    /// Needs _con_owner to be set, because it reads _con_owner.gameObject.
    /// </summary>
    public bool is_owner(GameObject p_obj)
    {
        return (p_obj == _con_owner.gameObject);
    }

    public bool is_owner(obj_container p_con)
    {
        return (p_con == _con_owner);
    }

    public void force_destroy()
    {
        DestroyObject(gameObject);
    }

    /// <summary>
    /// Ends the skill. It hides the effect, stops movement, spawns a copy when _res_copy allows,
    /// and plays the explosion at the target. Setting _auto_destroy makes the coroutine destroy the
    /// object on its next check.
    /// </summary>
    public void force_stop()
    {
        if (null != _obj_eff) {
            _obj_eff.SetActive(false);
        }

        _f_speed = 0.0f;
        _auto_destroy = true;

        request_trigger_skill();

        if (_tf_target != null) {
            create_eff_explosion(_tf_target.position, Quaternion.identity);
        }
    }

    // Skill apply done, stop move skill.
    public void on_compl_trigger()
    {
        // Only stops movement. _auto_destroy stays false, so the instance lives until _time_apply
        // runs out.
        if (null != _obj_eff) {
            _obj_eff.SetActive(false);
        }

        _f_speed = 0.0f;
    }

    /// <summary>
    /// Needs _tf_owner to be set, because the effect is placed at its position.
    /// </summary>
    public GameObject create_eff_start(GameObject p_parent)
    {
        GameObject _z_go = mgr_obj.singleton.create_effect(_info.get_strat_eff(), _tf_owner.position, Quaternion.identity, p_parent);
        return _z_go;
    }

    public GameObject create_eff_beaten(Vector3 p_pos, Quaternion p_dir)
    {
        GameObject _z_go = mgr_obj.singleton.create_effect(_info.get_beaten_eff(), p_pos, p_dir);
        return _z_go;
    }

    public GameObject create_eff_beaten(e_friendship p_e_type, Vector3 p_pos, Quaternion p_dir)
    {
        GameObject _z_go = null;
        if (p_e_type == e_friendship._e_friend) {
            _z_go = mgr_obj.singleton.create_effect(_info.get_beaten_eff_friend(), p_pos, p_dir);
        }
        else {
            _z_go = mgr_obj.singleton.create_effect(_info.get_beaten_eff_enemy(), p_pos, p_dir);
        }

        return _z_go;
    }

    /// <summary>
    /// Unlike the other two overloads, this one goes through load_async_res with a scale and
    /// returns nothing.
    /// </summary>
    public void create_eff_beaten(e_friendship p_e_type, Vector3 p_scale, Vector3 p_pos, Quaternion p_dir)
    {
        if (p_e_type == e_friendship._e_friend) {
            mgr_obj.singleton.load_async_res(e_res_type._effect, _info.get_beaten_eff_friend(), p_scale, p_pos, p_dir);
        }
        else {
            mgr_obj.singleton.load_async_res(e_res_type._effect, _info.get_beaten_eff_enemy(), p_scale, p_pos, p_dir);
        }
    }

    public void create_eff_explosion(Vector3 p_pos, Quaternion p_dir)
    {
        // An explosion id of 0 or less means no explosion effect.
        if (_info.get_eff_explosion() <= 0) {
            return;
        }

        mgr_obj.singleton.load_async_res(e_res_type._effect, _info.get_eff_explosion(), Vector3.one, p_pos, p_dir);
    }

    private void generate_random_path()
    {
    }

    public bool is_processed(int p_cid)
    {
        if (_lst_processed.Contains(p_cid)) {
            return true;
        }

        return false;
    }

    public void add_processed(int p_cid)
    {
        // duplicated contain check
        if (_lst_processed.Contains(p_cid)) {
            return;
        }

        _lst_processed.Add(p_cid);
    }

    public void clear_processed()
    {
        _lst_processed.Clear();
    }

    /// <summary>
    /// Clears only the owner transform and the buff map. _dic_calc and _lst_processed stay as they
    /// are.
    /// </summary>
    public void clear()
    {
        _tf_owner = null;

        _mdic_target.Clear();
    }

    /// <summary>
    /// Stores a new buff_target filled from p_buff rather than the caller's instance. When the
    /// target exists, it sets the owner's skill level on the stored buff, which needs _con_owner.
    /// It creates the target's calc_skill only once, so the hit roll and critical roll happen only
    /// for the first buff added for that id.
    /// </summary>
    public void add_target(int p_cid, buff_target p_buff)
    {
        buff_target _z_buff = new buff_target();
        _z_buff.copy(p_buff);

        obj_container _z_obj = mgr_obj.singleton.get_obj_by_cid(p_cid);
        if (null != _z_obj) {
            _z_buff._skill_level = _con_owner.get_skill_level(_info.get_skill_id());

            // 계산된 damage가 없을 때만 적용하도록 한다.
            calc_skill  _z_calc;
            _z_calc = get_calc_skill_by_cid(p_cid);
            if (null == _z_calc) {
                _z_calc = new calc_skill();
                _z_calc._cid = p_cid;
                _z_calc._b_hit_rate = mgr_formula.singleton.calc_hit_rate(_con_owner, _z_obj);

                // The critical roll only runs on a hit. _damage_type holds the result from the
                // most recent new calc.
                if (true == _z_calc._b_hit_rate) {
                    _z_calc._damage_type = mgr_formula.singleton.check_critical(_con_owner, _z_obj);
                    _damage_type = _z_calc._damage_type;
                }

                add_calc_skill(p_cid, _z_calc);
            }
        }

        // The buff is stored even when the target object is not found, in which case it has no
        // calc entry.
        _mdic_target.Add(p_cid, _z_buff);
    }

    /// <summary>
    /// For each target, applies the SKILL_USE buffs and recalculates the stored damage. The damage
    /// is recalculated once per buff entry, so the value from the last entry is the one kept.
    /// </summary>
    public void calc_buff_all()
    {
        foreach (var _z_cid in _mdic_target.Keys) {
            var _z_lst = _mdic_target[_z_cid];
            foreach (var _z_buff in _z_lst) {
                obj_container _z_obj = null;

                // apply buff on SKILL_USE.
                if (e_buff_push.SKILL_USE == _z_buff._e_push) {
                    _z_obj = mgr_obj.singleton.get_obj_by_cid(_z_cid);
                    if (null != _z_obj) {
                        _z_obj.add_buff(_z_buff);
                    }
                }

                // apply damage.
                _z_obj = mgr_obj.singleton.get_obj_by_cid(_z_cid);
                if (null != _z_obj) {
                    var _z_calc = get_calc_skill_by_cid(_z_cid);
                    if (null != _z_calc) {
                        _z_calc._damage = mgr_formula.singleton.calc_damage(_con_owner, _z_obj, true, _z_calc._b_hit_rate, ref _z_calc._damage_type);
                    }
                }
            }
        }
    }

    public List<buff_target> check_target(int p_cid)
    {
        return _mdic_target[p_cid];
    }

    public calc_skill get_calc_skill_by_cid(int p_cid)
    {
        if (true == _dic_calc.ContainsKey(p_cid)) {
            return _dic_calc[p_cid];
        }

        return null;
    }

    /// <summary>
    /// The first calc_skill for an id wins, and later ones for the same id are silently dropped.
    /// </summary>
    public void add_calc_skill(int p_cid, calc_skill p_calc)
    {
        // overlap check! _dic_calc.
        calc_skill _z_calc = get_calc_skill_by_cid(p_cid);
        if (null == _z_calc) {
            _dic_calc.Add(p_cid, p_calc);
            return;
        }
    }

    /// <summary>
    /// Like add_calc_skill, but it first writes a fresh damage value into p_calc when the target
    /// still exists.
    /// </summary>
    public void add_calc_skill_with_precalc(int p_cid, calc_skill p_calc)
    {
        // overlap check! _dic_calc.
        calc_skill _z_calc = get_calc_skill_by_cid(p_cid);
        if (null != _z_calc) {
            return;
        }

        // pre-calc damage.
        obj_container _z_obj = mgr_obj.singleton.get_obj_by_cid(p_cid);
        if (null != _z_obj) {
            p_calc._damage = mgr_formula.singleton.calc_damage(_con_owner, _z_obj, true, p_calc._b_hit_rate, ref p_calc._damage_type);
        }

        _dic_calc.Add(p_cid, p_calc);
    }

    // 복사!!!
    public void copy_buff_target(trigger_skill p_tri)
    {
        // Applies the SKILL_USE buffs from this instance, then gives p_tri the same calc_skill and
        // buff_target objects. Because the recalculation inside add_calc_skill_with_precalc
        // changes the shared calc object, it also updates this instance's entry.
        foreach (var _z_cid in _mdic_target.Keys) {
            var _z_lst = _mdic_target[_z_cid];
            foreach (var _z_buff in _z_lst) {
                if (e_buff_push.SKILL_USE == _z_buff._e_push) {
                    // apply skill BUFF.
                    obj_container _z_obj = mgr_obj.singleton.get_obj_by_cid(_z_cid);
                    if (null != _z_obj) {
                        obj_buff    _z_obj_buff = _z_obj.add_buff(_z_buff);
                    }
                }

                var _z_calc = get_calc_skill_by_cid(_z_cid);
                if (null != _z_calc) {
                    p_tri.add_calc_skill_with_precalc(_z_cid, _z_calc);
                }

                p_tri.add_target_direct(_z_cid, _z_buff);
            }
        }
    }

    // class informations copy
    public void add_target_direct(int p_cid, buff_target p_buff)
    {
        // Stores the caller's object without copying it, and does not create a calc_skill.
        _mdic_target.Add(p_cid, p_buff);
    }

    /// <summary>
    /// Recalculates the damage for every calc whose target still exists. Calcs for missing targets
    /// keep their old damage.
    /// </summary>
    public void calc_pre_damage_all()
    {
        foreach (calc_skill _z_calc in _dic_calc.Values) {
            if (null != _z_calc) {
                // pre-calc damage.
                obj_container _z_obj = mgr_obj.singleton.get_obj_by_cid(_z_calc._cid);
                if (null != _z_obj) {
                    _z_calc._damage = mgr_formula.singleton.calc_damage(_con_owner, _z_obj, true, _z_calc._b_hit_rate, ref _z_calc._damage_type);
                }
            }
            else {
            }
        }
    }

    // 데미지 계산...
    public int calc_pre_damage(int p_cid)
    {
        // Writes the recalculated damage into the stored calc_skill. The returned value is always
        // 0, so the result must be read from _dic_calc.
        calc_skill _z_calc = get_calc_skill_by_cid(p_cid);
        if (null != _z_calc) {
            // pre-calc damage.
            obj_container _z_obj = mgr_obj.singleton.get_obj_by_cid(p_cid);
            if (null != _z_obj) {
                _z_calc._damage = mgr_formula.singleton.calc_damage(_con_owner, _z_obj, true, _z_calc._b_hit_rate, ref _z_calc._damage_type);
            }
        }
        else {
        }

        return 0;
    }

    public bool is_exist_target()
    {
        if (_mdic_target.m_count > 0) {
            return true;
        }
        else {
        }

        return false;
    }

    // processed skill
    // looping check in main loop.
    public void end_process()
    {
        // Only NORMAL force skills stop here. Any other force value keeps the instance running.
        e_skill_force _z_force = _info.get_skill_force();
        if (e_skill_force.NORMAL == _z_force) {
            // stop force
            force_stop();
        }
    }

    /// <summary>
    /// Applies only the entries with push type SKILL_USE, and does nothing when the target is gone.
    /// </summary>
    public void apply_buff_skill_use(int p_cid, ref List<buff_target> p_lst)
    {
        obj_container _z_obj = mgr_obj.singleton.get_obj_by_cid(p_cid);
        if (null == _z_obj) {
            return;
        }
        foreach (var _z_buff in p_lst) {
            if (e_buff_push.SKILL_USE == _z_buff._e_push) {
                _z_obj.add_buff(_z_buff);
            }
        }
    }

    /// <summary>
    /// Applies only the entries with push type COLLISION, and does nothing when the target is gone.
    /// </summary>
    public void apply_buff_collision(int p_cid, ref List<buff_target> p_lst)
    {
        obj_container _z_obj = mgr_obj.singleton.get_obj_by_cid(p_cid);
        if (null == _z_obj) {
            return;
        }

        foreach (var _z_buff in p_lst) {
            var _z_info = table_buff.singleton.find_buff(_z_buff._buff);

            if (e_buff_push.COLLISION == _z_buff._e_push) {
                _z_obj.add_buff(_z_buff);
            }
        }
    }

    /// <summary>
    /// Deregisters this instance from its owner, but only while the scene skill-effect flag is on.
    /// </summary>
    void OnDestroy()
    {
        if (Constant.OnWorking._scene_skill_effect) {
            if (null != _con_owner) {
                _con_owner.remove_trigger_skill(this);
            }
        }
    }

    /// <summary>
    /// Freezes the coroutine's timers and movement, and pauses or resumes the iTween animations on
    /// this GameObject.
    /// </summary>
    public void set_pause_skill(bool p_value)
    {
        _b_pause = p_value;

        if (true == _b_pause) {
            iTween.Pause(gameObject);
        }
        else {
            iTween.Resume(gameObject);
        }
    }

    public Camera get_evt_cam()
    {
        if (_lst_cam.Count == 0) {
            return null;
        }

        if (_lst_cam.Count > 1 && _b_act_boss) {
            return _lst_cam[1];
        }
        // not boss.
        else {
            return _lst_cam[0];
        }
    }

    /// <summary>
    /// Spawns a follow-up copy of this skill. Instantiate returns before the child's Start runs, so
    /// the fields set below are in place when the child starts.
    /// </summary>
    public void request_trigger_skill()
    {
        if (_res_copy <= 0) {
            return;
        }

        // Instances with an interval spawn through request_trigger_skill_interval instead.
        if (_time_interval > 0.01f) {
            return;
        }

        var _z_res = table_resource.singleton.find_info(_res_copy);
        if (null == _z_res) {
            return;
        }

        GameObject  _z_obj;
        _z_obj = Instantiate(mgr_resource.singleton.Load(_z_res._bundle_name, _z_res._name)) as GameObject;
        var _z_tri = _z_obj.GetComponent<trigger_skill>();
        if (null == _z_tri) {
            return;
        }

        // The child gets the target only when this instance has one. Otherwise it keeps the
        // prefab's target fields.
        if (null != _tf_target) {
            _z_tri._tf_target = _tf_target;
            _z_tri._target_cid = _target_cid;
        }

        // member copy...
        _z_tri._con_owner = _con_owner;
        _z_tri._owner_cid = _owner_cid;
        _z_tri._info.copy(_info);

        _z_tri.transform.position = transform.position;

        // valid target.
        foreach (int _key in _mdic_target.Keys) {
            List<buff_target>   _z_lst = _mdic_target[_key];
            foreach (var _z_target in _z_lst) {
                _z_tri.add_target_direct(_key, _z_target);
            }
        }

        // calculated damage.
        foreach (calc_skill _z_calc in _dic_calc.Values) {
            if (null != _z_calc) {
                // The calc_skill objects are shared with the child, so damage recalculated on
                // either side changes both.
                _z_tri.add_calc_skill(_z_calc._cid, _z_calc);
            }
        }

        _z_tri._lst_processed.AddRange(_lst_processed);

        _z_tri._b_divide_dmg = _b_divide_dmg;
        _z_tri._f_divide_dmg = _f_divide_dmg;
    }

    /// <summary>
    /// Spawns a child that lives for exactly one interval and finds its own targets.
    /// </summary>
    public void request_trigger_skill_interval()
    {
        if (_res_copy <= 0) {
            return;
        }

        var _z_res = table_resource.singleton.find_info(_res_copy);
        if (null == _z_res) {
            return;
        }

        GameObject  _z_obj;
        _z_obj = Instantiate(mgr_resource.singleton.Load(_z_res._bundle_name, _z_res._name)) as GameObject;
        var _z_tri = _z_obj.GetComponent<trigger_skill>();
        if (null == _z_tri) {
            return;
        }

        if (null != _tf_target) {
            _z_tri._tf_target = _tf_target;
            _z_tri._target_cid = _target_cid;
        }

        // member copy...
        _z_tri._con_owner = _con_owner;
        _z_tri._owner_cid = _owner_cid;
        _z_tri._info.copy(_info);
        _z_tri._time_apply = _time_interval;
        // Setting this to 0 makes both request methods return early in the child. Even if the
        // prefab has an interval, the child's Start spawns nothing, so the spawning does not
        // recurse.
        _z_tri._res_copy = 0;

        _z_tri._idx_interval = _cur_interval;

        _z_tri.transform.position = transform.position;

        // target check
        mgr_check_target.singleton.check_target(_z_tri);

        // pre-calc all
        _z_tri.calc_pre_damage_all();

        _z_tri._b_divide_dmg = _b_divide_dmg;
        _z_tri._f_divide_dmg = _f_divide_dmg;
    }
}
