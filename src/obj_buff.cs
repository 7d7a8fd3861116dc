/*
 * Runs one buff on a character (_con_owner) as its own GameObject, which is destroyed when the
 * buff ends. set_buff and recalc_buff derive duration, interval, values and probability from
 * info_buff plus growth per skill level. Update then times a DURABLE buff in seconds, or fires an
 * AFTERSHOCK buff every _t_interval seconds and counts the ticks against _t_duration. Each tick
 * recalculates values, rebuilds the owner's aftershock stats, and applies healing or physical or
 * magical damage, including the kill path with its quest, drop and siege bookkeeping. finish
 * restores textures, asks mgr_buff_release to undo the effect and destroys the object; force_stop
 * defers that to the next Update.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class obj_buff : MonoBehaviour
{
    // 버프 주인 ... 초기화 시랑 해제 시와 .. 영향력 행사 할 놈
    public obj_container _con_owner = null;

    public info_buff _info_buff = null;

    public int m_index = -1;

    // 값 들 
    public int _skill_level = 1;

    // 당연히 활성화 상태 
    public bool _b_active = true;

    /* 일단 시행 될 것이고 푸는 방식에 대해서는 강제로 부여한 상태에서 기간이 지나면 
    회복 시킨다. */
    public ZENVOVIA.buff_target _buff_target = null;

    public char_item _item = null;

    public Transform m_tf_owner = null;

    // 지속 시간은 변화 시킬 수 있음, 허나 이 것은 일반 지속형일 뿐이지 
    // 지연형일 떄는 변화가 없음 
    private float _t_current = 0.0f;
    /// <summary>
    /// _t_current holds seconds for DURABLE buffs but a tick count for AFTERSHOCK buffs;
    /// _t_cur_inter holds seconds since the last tick.
    /// </summary>
    private float _t_cur_inter = 0.0f;

    // 기본 값, 할당 해놓은 값이며 이게 설정된 값일 것이고
    // 이를 벗어나려 하는 값이 들어오면 예외처리 해야함 ( 최대 최소 )
    public float _base_value = 0.0f;

    // 멈춰야하고 
    public bool _b_stop = false;
    // 해줄 것이고 
    public bool _b_first_apply = false;

    // 지속 시간 ( 초 ) 
    public float _t_duration = 0;
    // 지연 되는 시간을 알려준다. ( 초 )
    public float _t_interval = 0;

    // 어떤 것인지는 이하 따로
    public int _value_a = 0;
    public int _value_b = 0;

    // 일정 확률로서 적용 될 것인지
    public int _probability = 0;

    /// <summary>
    /// Caster of the buff; aftershock ticks do nothing while it is null, and it is passed to the
    /// owner's invincibility and skill-immunity checks.
    /// </summary>
    public obj_container _caster = null;

    // 제대로 구현 됬을 때만 넣자.
    public bool _skip_release = false;



    // 우선 여기에 이펙트나 뭐 그런걸 생성해서 켜주거나
    public bool _b_change_texture = false;
    /// <summary>
    /// Texture handed to the owner by change_texture, used only when _b_change_texture is set.
    /// </summary>
    public Texture _ch_texture = null;
    private Dictionary<Material, Texture2D> _lst_sav_tex = new Dictionary<Material, Texture2D>();

    // Use this for initialization
    void Start()
    {
        _t_current = 0.0f;
    }

    // Update is called once per frame
    void Update()
    {
        // Inactive buffs do no timing. They end only once force_stop has also set _b_stop, and the
        // next Update then finishes them. UNLIMITED and KEEP buffs start inactive from set_buff,
        // so they stay until stopped.
        if (!_b_active)
        {
            if (_b_stop)
            {
                finish();
            }
            return;
        }

        // All timers freeze while the owner is paused.
        if (_con_owner.is_in_state_pause())
        {
            return;
        }
        if (_info_buff != null)
        {
            // A knockdown buff ends as soon as the owner reports is_finish, whatever time is left.
            if (_info_buff.info_key == ZENVOVIA.e_buff.PT_KNOCKDOWN && null != _con_owner)
            {
                if (_con_owner.is_finish())
                {
                    finish();
                    return;
                }
            }
        }

        // 내구형의 경우에는 시간을 측정해서 버프 힘을 풀어야하기 때문에 강제력을 되찾은 경우
        // 오브젝트를 초기화해준다. 관리를 위해 이 버프가 붙어있던 곳을 초기화해줘야함... 그 곳을 풀어줌
        if (_info_buff.info_durable_type == ZENVOVIA.e_buff_durable.DURABLE)
        {
            // Example: with _t_duration 5, the buff ends on the first Update at or after 5
            // seconds.
            _t_current += Time.deltaTime;
            if (_t_current >= _t_duration)
            {
                _b_active = false;
                // 이렇게 날릴 때 연계된 다른 버프들은? 스킬 유지를 위한 버프의 경우 걔도 풀어줘야함
                // -> 강제로 종료 시키는 방식 -> obj_contriander.cs -> update_utilzation
                _con_owner.remove_buff(this);

                finish();
            }
        }
        // 유지형이면 유지하는 타임만큼 계속 가지다가 
        else if (_info_buff.info_durable_type == ZENVOVIA.e_buff_durable.AFTERSHOCK)
        {
            // Example: interval 1 and duration 3 give ticks at about 1, 2 and 3 seconds, and the
            // buff ends right after the third tick.
            _t_cur_inter += Time.deltaTime;
            if (_t_cur_inter >= _t_interval)
            {
                _t_cur_inter = 0.0f;
                apply_buff_intaval();
                _t_current += 1;
                // 종료 시점
                if (_t_current >= _t_duration)
                {
                    // 일반 버프가 아닌 강제로 강요한 버프일 때는 강제력을 얻지 못했지만
                    // 강제로 날아가게 되는 친구를 비롯해서 영향력을 풀어줘야함.
                    // 강제력 또한 되찾지 못했기 때문에
                    if (_con_owner != null)
                    {
                        _con_owner.remove_buff(this);
                    }
                    _b_active = false;

                    // 이렇게 날릴 때 연계된 다른 버프들은? 스킬 유지를 위한 버프의 경우 걔도 풀어줘야함
                    // -> 강제로 종료 시키는 방식 -> obj_contriander.cs -> update_utilzation
                    finish();
                }
            }
        }

    }
    #region || public function ||-----------------------------------------
    /// <summary>
    /// Order: texture first, then release, then removal, then destroy. Without an owner nothing is
    /// released and the object is simply destroyed. The release is skipped for dead owners, when no
    /// mgr_buff_release exists, or after force_stop_with_skip_release. Buffs that mgr_buff reports
    /// as abnormal are also taken off the owner's list.
    /// </summary>
    public void finish()
    {
        return_texture();

        if (null == _con_owner)
        {
            UnityEngine.Object.DestroyObject(this.gameObject);
            return;
        }

        // 버프 해제 시행해줌, 물론 각각의 캔슬 처리 방식을 따라 행동 해제 이후에 진행하고있는 처리에 대해서 어떻게하느냐를 판가름한다.
        if (!_con_owner.is_dead()
            && null != mgr_buff_release.singleton
            && !_skip_release
            )
        {
            mgr_buff_release.singleton.release_buff(this, _con_owner);
        }

        // 비정상 효과인 버프... 는 강제로 날리기 ㄱㄱ
        if (mgr_buff.singleton.is_abnormal(_info_buff.info_key))
        {
            _con_owner.remove_buff(this);
        }

        UnityEngine.Object.DestroyObject(this.gameObject);
    }

    /// <summary>
    /// Deferred stop: Update sees the buff inactive with _b_stop set and calls finish on its next
    /// run.
    /// </summary>
    public void force_stop()
    {
        _b_active = false;
        _b_stop = true;
    }

    /// <summary>
    /// Same deferred stop, but finish will not call mgr_buff_release.
    /// </summary>
    public void force_stop_with_skip_release()
    {
        _b_active = false;
        _b_stop = true;
        _skip_release = true;
    }

    public void set_active(bool p_val)
    {
        _b_active = p_val;
    }
    // 이 버프를 적용 시킨 (대상) 객체에 이 버프의 적용 시점을 넣어준다.
    public void apply_buff_intaval()
    {
        // One aftershock tick; it does nothing without an owner or a caster, or when the owner is
        // dead.
        if (null == _con_owner)
        {
            return;
        }
        if (null == _caster)
        {
            return;
        }

        if (_con_owner.is_dead())
        {
            return;
        }


        // A level of 0 keeps the current skill level; because the setters take max or min,
        // recalculation never lowers duration, interval or probability.
        recalc_buff(_info_buff, 0);

        // 아예 value의 설정값에 따라서만 지속시간만큼 
        _con_owner.build_buff_after_shock();

        // reserve 방식으로 변경되면서 내부에서 상적또한 해야함
        if (_info_buff.info_key == ZENVOVIA.e_buff.GD_HP)
        {
            // GD_HP ticks go through the stat's own aftershock HP calculation; every other key may
            // deal damage.
            _con_owner._stat.calc_hp_after_shock();
        }
        else
        {
            bool _b_physical = false;
            bool _b_magical = false;
            // check_invincible result: 0 blocks both kinds, 1 blocks physical, 2 blocks magical;
            // negative or other values block neither.
            int _n_result = _con_owner.check_invincible(_caster);
            if (-1 < _n_result)
            {
                switch (_n_result)
                {
                    case 0:
                        {
                            _b_physical = true;
                            _b_magical = true;
                        }
                        break;
                    case 1:
                        {
                            _b_physical = true;
                            break;
                        }
                    case 2:
                        {
                            _b_magical = true;
                            break;
                        }
                }
            }

            bool _b_skill_by_physical = false;
            bool _b_skill_by_magical = false;
            // Same encoding for skill-damage immunity; a tick lands only if neither check blocks
            // its kind.
            _n_result = _con_owner.check_ignore_skill_damage(_caster);
            if (-1 < _n_result)
            {
                switch (_n_result)
                {
                    case 0:
                        {
                            _b_skill_by_physical = true;
							_b_skill_by_magical = true;
                        }
                        break;
                    case 1:
                        {
                            _b_skill_by_physical = true;
                            break;
                        }
                    case 2:
                        {
                            _b_skill_by_magical = true;
                            break;
                        }
                }
            }

            // Physical tick. The amount is the point value, replaced by the percent value when
            // that is also positive.
            if (!_b_physical && !_b_skill_by_physical && _info_buff.info_key == ZENVOVIA.e_buff.GD_ADD_PHY_DAMAGE)
            {
                int _n_temp = 0;
                if (0 < _con_owner._stat._after_shock._point.GD_ADD_PHY_DAMAGE)
                {
                    _n_temp = (int)_con_owner._stat._after_shock._point.GD_ADD_PHY_DAMAGE;
                }
                if (0 < _con_owner._stat._after_shock._percent.GD_ADD_PHY_DAMAGE)
                {
                    _n_temp = (int)_con_owner._stat._after_shock._percent.GD_ADD_PHY_DAMAGE;
                }

                // A calc_damage result at or below zero is treated as a kill, except in preview
                // mode.
                int _n_damage = _con_owner.calc_damage(_n_temp);

                if (_n_damage <= 0 && !mgr_blackboard.singleton.is_preview())
                {
                    if (null != _caster)
                    {
                        if (_caster.get_friend_ship() == e_friendship._e_friend)
                        {
                            // A friendly caster is recorded as the quest system's last hitter.
                            mgr_quest.singleton._con_last_hitter = _caster;
                        }
                    }

                    if (null != mgr_quest.singleton)
                    {
                        // Enemy kills count toward hunt quests; drop rewards are rolled only when
                        // a friendly caster kills an enemy that has info_enemy.
                        if (_con_owner._char._b_enemy)
                        {
                            if (null != _caster)
                            {
                                if (_caster.get_friend_ship() == e_friendship._e_friend)
                                {
                                    info_enemy _info_enemy = _con_owner._char._enemy;
									if(null != _info_enemy) {
		                                mgr_quest.singleton.calc_drop_reward(_con_owner);
									}
                                }
                            }
                            mgr_quest.singleton.calc_perform(
                                _con_owner.get_friend_ship(),
                                e_qt_condi._e_hunt,
                                _con_owner._char._id
                                );
                        }
                    }
					// A friendly owner that dies is taken out of the siege roster.
					if(_con_owner.get_friend_ship() == e_friendship._e_friend) {
						mgr_loader.singleton.remove_obj_from_siege(_con_owner);
					}

                    if (null != _con_owner)
                    {
                        // The owner switches to the dead AI state and a resurrection is reserved.
                        _con_owner.change_state_ai(StateID.ai_dead);
                        _con_owner.reserved_resurgent();
                    }
                }

                // The UI receives the tick amount, not calc_damage's result, and receives it even
                // when the tick did not kill.
                _con_owner._stat.request_ui_changed_hp_aftershock_value(_n_temp);
            }

            else if (!_b_magical && !_b_skill_by_magical && _info_buff.info_key == ZENVOVIA.e_buff.GD_ADD_MAG_DAMAGE)
            {
                // Magical tick, mirroring the physical branch with the GD_ADD_MAG_DAMAGE values
                // and the magical immunity flags.
                int _n_temp = 0;
                if (0 < _con_owner._stat._after_shock._point.GD_ADD_MAG_DAMAGE)
                {
                    _n_temp = (int)_con_owner._stat._after_shock._point.GD_ADD_MAG_DAMAGE;
                }
                if (0 < _con_owner._stat._after_shock._percent.GD_ADD_MAG_DAMAGE)
                {
                    _n_temp = (int)_con_owner._stat._after_shock._percent.GD_ADD_MAG_DAMAGE;
                }

                int _n_damage = _con_owner.calc_damage(_n_temp);

                if (_n_damage <= 0 && !mgr_blackboard.singleton.is_preview())
                {
                    if (null != _caster)
                    {
                        if (_caster.get_friend_ship() == e_friendship._e_friend)
                        {
                            mgr_quest.singleton._con_last_hitter = _caster;
                        }
                    }

                    if (null != mgr_quest.singleton)
                    {
                        if (_con_owner._char._b_enemy)
                        {
                            if (null != _caster)
                            {
                                if (_caster.get_friend_ship() == e_friendship._e_friend)
                                {
                                    info_enemy _info_enemy = _con_owner._char._enemy;
									if(null != _info_enemy) {
		                                mgr_quest.singleton.calc_drop_reward(_con_owner);
									}
                                }
                            }
                            mgr_quest.singleton.calc_perform(
                                _con_owner.get_friend_ship(),
                                e_qt_condi._e_hunt,
                                _con_owner._char._id
                                );
                        }
                    }
					if(_con_owner.get_friend_ship() == e_friendship._e_friend) {
						mgr_loader.singleton.remove_obj_from_siege(_con_owner);
					}

                    if (null != _con_owner)
                    {
                        _con_owner.change_state_ai(StateID.ai_dead);
                        _con_owner.reserved_resurgent();
                    }
                }

                _con_owner._stat.request_ui_changed_hp_aftershock_value(_n_temp);
            }

        }

        // After each tick that passes the guards, the start effect is loaded asynchronously for
        // this buff's object at its local scale.
        if ( _info_buff != null && _info_buff.info_res_start > 0) {
			mgr_obj.singleton.load_async_res(e_res_type._eff_buff, _info_buff.info_res_start, transform.localScale, new Vector3(0.0f,0.0f,0.0f), Quaternion.identity, this.gameObject);
		}
    }

    public void apply_buff(obj_container p_con_owner)
    {

    }

    public void apply_death()
    {

    }

    public void reset_time()
    {
        // Zeroes elapsed time and the interval. An AFTERSHOCK buff then ticks on the next Update,
        // and if that tick passes its guards, its recalc_buff restores the interval through
        // set_interval.
        _t_current = 0;
        _t_interval = 0;
    }
    public void create_damage(float p_damage)
    {
        if (null == _con_owner)
        {
            return;
        }
    }
    public void create_mp(float p_mp)
    {

    }

    #endregion

    #region || 속성 정리 ||-----------------------------------------
    public int get_id()
    {
        // Returns -1 when no buff info is set.
        if (_info_buff == null)
        {
            return -1;
        }
        else
        {
            return _info_buff.info_id;
        }
    }
    /// <summary>
    /// 정보 표시 갱신 시 사용
    /// </summary>
    public void clear_value()
    {
        // Zeroes the derived values so the max and min setters start fresh; the elapsed timers are
        // not touched.
        _t_duration = 0;
        _t_interval = 0;
        _value_a = 0;
        _value_b = 0;
        _probability = 0;
    }

    // 가져오기보다는 한번 적용 해준거 더 하지 않는것이 좋고
    // 다른 스킬을 통해 버프의 수준이 강화될 수 있는 여지는 성립되지 않는다?
    // 그 때 마다 갈아치우려면 코드를 좀 손봐야한다.
    public void set_duration()
    {
        // 쎈걸로 갱신
        _t_duration = Mathf.Max(_t_duration, (_info_buff.info_duration + ((_skill_level - 1) * (_info_buff.info_duration_lvup))));
    }

    // 그리고 값들도 max값을 계산하게 해준다. 성장에는 관여 하지 않기 때문에...
    public void set_interval()
    {
        // The interval only grows: recalculation keeps the larger of the current value and
        // info_interval, with no level growth.
        _t_interval = Mathf.Max(_t_interval, _info_buff.info_interval);
    }
    /// <summary>
    /// A zero value is seeded from base plus (level-1) times growth, with the growth cast to int.
    /// After that, a negative base keeps the more negative of old and new, and a positive base
    /// keeps the larger. Example: base -10, growth -2 and level 3 give -14; an existing -12 becomes
    /// -14.
    /// </summary>
    public void set_value_a()
    {
        if (_value_a == 0)
        {
            _value_a = (_info_buff.info_value_a + (int)((_skill_level - 1) * (_info_buff.info_value_a_lvup)));
        }
        else if (_info_buff.info_value_a < 0)
        {
            _value_a = Mathf.Min(_value_a, _info_buff.info_value_a + (int)((_skill_level - 1) * (_info_buff.info_value_a_lvup)));
        }
        else if (_info_buff.info_value_a > 0)
        {
            _value_a = Mathf.Max(_value_a, _info_buff.info_value_a + (int)((_skill_level - 1) * (_info_buff.info_value_a_lvup)));
        }
    }
    /// <summary>
    /// Same rules as set_value_a, except that the min/max check also runs right after seeding,
    /// where it compares the value with itself and leaves it unchanged.
    /// </summary>
    public void set_value_b()
    {
        if (_value_b == 0)
        {
            _value_b = (_info_buff.info_value_b + (int)((_skill_level - 1) * (_info_buff.info_value_b_lvup)));
        }
        if (_info_buff.info_value_b < 0)
        {
            _value_b = Mathf.Min(_value_b, _info_buff.info_value_b + (int)((_skill_level - 1) * (_info_buff.info_value_b_lvup)));
        }
        else if (_info_buff.info_value_b > 0)
        {
            _value_b = Mathf.Max(_value_b, _info_buff.info_value_b + (int)((_skill_level - 1) * (_info_buff.info_value_b_lvup)));
        }
    }
    public void set_probability()
    {
        // Example: base 20, growth 5 and level 3 give 30, which is kept only if it is above the
        // current _probability.
        _probability = Mathf.Max(_probability, (int)(_info_buff.info_probability + (_skill_level - 1) * (_info_buff.info_probability_lvup)));
    }
    #endregion

    #region  || 속성 정리 2 ||-----------------------------------------
    public ZENVOVIA.e_buff get_buff_key()
    {
        // Assumes _info_buff is set.
        return _info_buff.info_key;
    }
    public ZENVOVIA.e_buff_durable get_durable()
    {
        if (_info_buff == null)
        {
            // With no info set, the buff reports UNLIMITED.
            return ZENVOVIA.e_buff_durable.UNLIMITED;
        }

        return _info_buff.info_durable_type;
    }
    #endregion
    #region || 속성 정리 IV ||-----------------------------------------
    public void set_buff(info_buff p_buff, obj_container p_owner, int p_skill_level)
    {
        // Builds the buff fresh. A null info leaves everything unchanged, and a level of 0 or less
        // keeps the current _skill_level. Values are cleared and rederived, and UNLIMITED and KEEP
        // buffs start inactive, so Update neither times nor ticks them. Other types keep whatever
        // _b_active already held.
        if (p_buff == null)
        {
            return;
        }
        _info_buff = p_buff;
        if (p_skill_level > 0)
        {
            _skill_level = p_skill_level;
        }

        clear_value();

        set_duration();
        set_interval();
        set_value_a();
        set_value_b();
        set_probability();

        if (_info_buff.info_durable_type == ZENVOVIA.e_buff_durable.UNLIMITED)
        {
            _b_active = false;
        }
        else if (_info_buff.info_durable_type == ZENVOVIA.e_buff_durable.KEEP)
        {
            _b_active = false;
        }

        _con_owner = p_owner;
        _buff_target = null;
    }

    public void set_buff(ZENVOVIA.buff_target p_buff_target, info_buff p_buff, obj_container p_owner)
    {
        // Variant that takes its level from the buff target, without the positive check, and
        // stores the target; a null argument of either kind leaves the buff unchanged.
        if (p_buff_target == null)
        {
            return;
        }
        if (p_buff == null)
        {
            return;
        }
        _info_buff = p_buff;
        _skill_level = p_buff_target._skill_level;

        clear_value();

        set_duration();
        set_interval();
        set_value_a();
        set_value_b();
        set_probability();

        if (_info_buff.info_durable_type == ZENVOVIA.e_buff_durable.UNLIMITED)
        {
            _b_active = false;
        }
        else if (_info_buff.info_durable_type == ZENVOVIA.e_buff_durable.KEEP)
        {
            _b_active = false;
        }
        _con_owner = p_owner;
        _buff_target = p_buff_target;
    }

    /// <summary>
    /// 정보 표시 갱신 시 사용.. 가감이 있을 수 있으므로 값 갱신할 수 있도록 처리함
    /// </summary>
    /// <param name="p_buff"></param>
    /// <param name="p_skill_level"></param>
    public void recalc_buff(info_buff p_buff, int p_skill_level)
    {
        if (p_buff == null)
        {
            return;
        }
        _info_buff = p_buff;
        if (p_skill_level > 0)
        {
            _skill_level = p_skill_level;
        }

        // Unlike set_buff there is no clear_value, so values change only by the max and min rules,
        // and the owner and target stay as they are.
        set_duration();
        set_interval();
        set_value_a();
        set_value_b();
        set_probability();

        // This also deactivates UNLIMITED and KEEP buffs on every recalculation.
        if (_info_buff.info_durable_type == ZENVOVIA.e_buff_durable.UNLIMITED)
        {
            _b_active = false;
        }
        else if (_info_buff.info_durable_type == ZENVOVIA.e_buff_durable.KEEP)
        {
            _b_active = false;
        }
    }

    public void change_texture()
    {
        // Swaps the owner's texture only for buffs flagged _b_change_texture; return_texture
        // undoes the swap and finish always calls it.
        if (!_b_change_texture)
        {
            return;
        }
        _con_owner.change_texture(_ch_texture);
    }
    public void return_texture()
    {
        if (!_b_change_texture)
        {
            return;
        }
        _con_owner.return_texture();
    }
    
    #endregion

}
