/*
 * Resolves a hit from a skill trigger volume into damage, buffs, UI text, effects and an AI state
 * change for the container that owns this object. Start finds the owning obj_container, either on
 * the same GameObject or through an obj_avatar. OnTriggerEnter then runs one long pipeline per
 * skill contact: filter and mark the hit, gather damage from the trigger's per-target calculation,
 * apply after-attack and immolation buffs, subtract fightback, and apply damage with HP floors. It
 * then shows camera shake, damage text and hit effects, and finally chooses dead, beaten or
 * targeting state. The shared state is the owner container plus the trigger_skill's processed set,
 * which keeps a trigger from hitting the same container twice.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using ZENVOVIA;

public class obj_collision : MonoBehaviour
{
    public obj_container _con_owner;

    /// <summary>
    /// Duration passed to request_beaten for the small push a beaten target receives.
    /// </summary>
    private float _f_t_punch = 0.15f;
    /// <summary>
    /// Distance the target is pushed away from the caster in that push.
    /// </summary>
    private float _f_punch = 0.3f;
    public Vector3 _v_vibration = new Vector3(0.2f, 0.2f, 0.2f);

    private float _f_t_punch_2x = 0.5f;
    private Vector3 _v_vibration_2X = new Vector3(0.2f, 0.2f, 0.2f);

    /// <summary>
    /// Holds the last computed push destination; it is rewritten on each new beaten hit.
    /// </summary>
    private Vector3 _v_vib = Vector3.up;
	// Use this for initialization
	void Start ()
    {
        // If neither this component nor an obj_avatar supplies a container, _con_owner stays null
        // and OnTriggerEnter ignores every hit.
        _con_owner = gameObject.GetComponent<obj_container>();
        if (null == _con_owner)
        {
            obj_avatar o_avatar = gameObject.GetComponent<obj_avatar>();
            if (null != o_avatar)
            {
                _con_owner = o_avatar.get_container();
            }
        }
	
	}

    // Update is called once per frame
    void Update ()
    {
	
	}

    /// <summary>
    /// Handles one skill contact. The order of steps matters, because later checks overwrite
    /// earlier results. The damage description is set first from the element, then replaced by
    /// DEFLECT on a miss, then by INVINCIBLE on a guard. Each early return before add_processed
    /// leaves the trigger free to hit this container again later.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (null == _con_owner)
        {
            return;
        }

        // Only objects on the "layer_skill" layer are treated as skill hits.
        if (LayerMask.LayerToName(other.gameObject.layer) != "layer_skill")
        {
            return;
        }

        global::trigger_skill o_skill = other.gameObject.GetComponent<trigger_skill>();
        if (null == o_skill)
        {
            return;
        }

        if (!o_skill.is_active())
        {
            return;
        }

        // The trigger decides which buff targets apply to this container's cid; an empty list
        // means the skill has nothing to do to it.
        List<buff_target> l_trg = o_skill.check_target(_con_owner.get_cid());
        if (0 == l_trg.Count)
        {
            return;
        }

        // The cid is marked as processed before the dead check, so a dead container also consumes
        // the hit and is never handled twice by the same trigger.
        if (o_skill.is_processed(_con_owner.get_cid()))
        {
            return;
        }
        o_skill.add_processed(_con_owner.get_cid());

        if (_con_owner.is_dead())
        {
            return;
        }

        obj_container o_caster = o_skill._con_owner;
        info_skill  o_info_skill = o_skill.get_skill_info();
        if (null == o_info_skill)
        {
            return;
        }

        bool b_enemy = false;
        // b_enemy is true only when the two sides differ; it gates enemy damage numbers, camera
        // shake choice and aggro.
        if (_con_owner.get_friend_ship() != o_caster.get_friend_ship())
        {
            b_enemy = true;
        }

        // While the caster still reports this skill as active, its scene effects are cleared by
        // caster.
        if (null != o_caster._skill && o_caster._skill.is_active_skill(o_info_skill.info_id))
        {
            mgr_skill_scene_effect.singleton.remove_skill_scene_effect_element_by_caster(o_caster);
        }

        //------------------------------------------------------------------------
        o_skill.apply_buff_collision(_con_owner.get_cid(), ref l_trg);
        
        //------------------------------------------------------------------------
        int i_damage = 0;

        bool b_attack = false;
        e_damage e_damage_type = e_damage.NORMAL;
        bool i_hit_rate = false;
        
        trigger_skill o_trigger_skill = o_skill;
        if (null != o_trigger_skill)
        {
            // Damage, type and hit flag come from the trigger's precomputed result for this cid.
            // With no result, damage stays 0, the type stays NORMAL and the hit flag stays false,
            // which later turns the description into DEFLECT.
            calc_skill o_calc_skill = o_trigger_skill.get_calc_skill_by_cid(_con_owner.get_cid());
            if (null != o_calc_skill)
            {
                e_damage_type = o_calc_skill._damage_type;
                i_hit_rate = o_calc_skill._b_hit_rate;
                i_damage = o_calc_skill._damage;
            }
        }
        

        e_damage_desc e_damage_desc = e_damage_desc.BEATEN;
        e_atk e_sub_logic_result = e_atk.ALL;
        e_elem e_sub_logic_result_elem = e_elem.ALL;

        // A hit counts as an attack only when this container carries an AF_ATTACK buff cast by
        // this same caster. Without it, the hit skips the buff chain and instead calls calc_hp
        // with the caster.
        obj_buff o_buff_after_attack = _con_owner.find_buff(e_buff.AF_ATTACK, o_caster);
        if ((null != o_buff_after_attack) && (o_buff_after_attack._caster == o_caster))
        {
            b_attack = true;

            // On positive damage the buff's _value_a is applied, plus both values of any
            // AF_BE_ATTACKED buff. On zero or negative damage only _value_b is applied.
            if (0 < i_damage)
            {
                _con_owner.add_buff(o_buff_after_attack._value_a, o_caster, o_buff_after_attack._skill_level);

                obj_buff o_buff_after_be_attack = _con_owner.find_buff(e_buff.AF_BE_ATTACKED, 0);
                if (null != o_buff_after_be_attack)
                {
                    _con_owner.add_buff(o_buff_after_be_attack._value_a, o_caster, o_buff_after_be_attack._skill_level);
                    _con_owner.add_buff(o_buff_after_be_attack._value_b, o_caster, o_buff_after_be_attack._skill_level);
                }

                int i_change = 0;

                // The target's active skill cost is set to 1. For SWORD-equip skills the caster's
                // is set to i_change, which is 0 here.
                _con_owner.set_active_skill_cost(1);

                if ((e_info_skill_equip.SWORD == (e_info_skill_equip)o_info_skill.info_equip_type) && (null != o_caster))
                {
                    o_caster.set_active_skill_cost(i_change);
                }
            }
            else
            {
                _con_owner.add_buff(o_buff_after_attack._value_b, o_caster, o_buff_after_attack._skill_level);
            }
        }
        else
        {
            _con_owner._stat.calc_hp(o_caster);
        }

        // This looks up AF_IMMOLATION_ENEMY on the caster. Both buff values are applied to the
        // target only when the caster also cast the buff itself.
        obj_buff o_buff_immolation_my_party = o_caster.find_buff(e_buff.AF_IMMOLATION_ENEMY, o_caster);
        if ((null != o_buff_immolation_my_party) && (o_buff_immolation_my_party._caster == o_caster))
        {
            _con_owner.add_buff(o_buff_immolation_my_party._value_a, o_caster, o_buff_immolation_my_party._skill_level);
            _con_owner.add_buff(o_buff_immolation_my_party._value_b, o_caster, o_buff_immolation_my_party._skill_level);
        }

        obj_buff o_buff_immolation_enemy = o_caster.find_buff(e_buff.AF_IMMOLATION_PARTY, o_caster);
        if ((null != o_buff_immolation_enemy) && (o_buff_immolation_enemy._caster == o_caster))
        {
            _con_owner.add_buff(o_buff_immolation_enemy._value_a, o_caster, o_buff_immolation_enemy._skill_level);
            _con_owner.add_buff(o_buff_immolation_enemy._value_b, o_caster, o_buff_immolation_enemy._skill_level);
        }

        // The sign of the element multiplier picks the description: positive gives REVERSE_ELE_UP,
        // negative gives REVERSE_ELE_DOWN, and zero leaves BEATEN.
        float f_multiple_element = mgr_formula.singleton.find_multiple_element(o_caster, _con_owner);
        if (f_multiple_element > 0)
        {
            e_damage_desc = e_damage_desc.REVERSE_ELE_UP;
        }
        else if (f_multiple_element < 0)
        {
            e_damage_desc = e_damage_desc.REVERSE_ELE_DOWN;
        }

        if (!i_hit_rate)
        {
            e_damage_desc = e_damage_desc.DEFLECT;
        }

        e_sub_logic_result_elem = o_caster.get_element();
        if (b_attack)
        {
            // check_invincible returns -1 when no guard applies. Any other value is read as the
            // e_atk kind that was blocked, and it overrides the description with INVINCIBLE.
            int i_guard = _con_owner.check_invincible(o_caster);
            if (-1 < i_guard)
            {
                e_sub_logic_result = (e_atk)i_guard;
                e_damage_desc = e_damage_desc.INVINCIBLE;
            }
        }
        
        int i_fightback = 0;
        obj_buff o_buff_fightback = _con_owner.find_buff(e_buff.GD_FIGHTBACK, 0);
        if (null != o_buff_fightback)
        {
            if (0 < o_buff_fightback._probability)
            {

                // Fightback applies only when the RndRange(1001) result is greater than
                // _probability. A buff with zero or negative probability always fights back.
                if (RandFuncs.RndRange(1001) > o_buff_fightback._probability)
                {
                    // The reflected share is taken from the pre-fightback damage. For example, 200
                    // damage with _fightback 0.25 sends 50 to the caster and leaves 150 for the
                    // target.
                    i_fightback = (int)(i_damage * _con_owner._stat._stat_result._fightback);
                }

            }
            else
            {
                i_fightback = (int)(i_damage * _con_owner._stat._stat_result._fightback);
            }
        }

        if ((0 < i_fightback) && (null != o_caster))
        {
            o_caster.calc_hp_from_fightback_dam(i_fightback);
        }

        i_damage -= i_fightback;


        //------------------------------------------------------------------------
        if (o_trigger_skill._b_divide_dmg && (0 < o_trigger_skill._f_divide_dmg))
        {
            // The damage is split by the divisor and then truncated: 100 divided by 3 gives 33.33,
            // so 33 damage is dealt.
            float f_divide = i_damage / o_trigger_skill._f_divide_dmg;
            i_damage = (int)f_divide;
        }

        // HP is captured before calc_damage so that the AF_HP_LIMITED check can compare the
        // pre-hit HP with the damage.
        int i_hp_org = _con_owner._stat._hp;
        int i_cur_hp = _con_owner.calc_damage(i_damage);

        if (b_attack)
        {
            if (0 < i_cur_hp)
            {
                // The threshold is _value_a * 0.1 compared with the HP ratio. A positive 5 fires
                // at a ratio of at least 0.5; a negative -3 fires below 0.3.
                obj_buff o_buff_after_attack_hp = o_caster.find_buff(e_buff.AF_HP_ATTACKER);
                if (null != o_buff_after_attack_hp)
                {
                    if (0 <= o_buff_after_attack_hp._value_a)
                    {
                        if (o_caster.get_hp_ratio() >= (o_buff_after_attack_hp._value_a * 0.1f))
                        {
                            o_caster.add_buff(o_buff_after_attack_hp._value_b, o_caster, o_buff_after_attack_hp._skill_level);
                        }
                    }
                    else if (0 > o_buff_after_attack_hp._value_a)
                    {
                        if (o_caster.get_hp_ratio() < (-1.0f * (o_buff_after_attack_hp._value_a * 0.1f)))
                        {
                            o_caster.add_buff(o_buff_after_attack_hp._value_b, o_caster, o_buff_after_attack_hp._skill_level);
                        }
                    }
                }

                // This is the same threshold rule as the caster's, applied to this container's
                // AF_HP_BE_ATTACKED buff. The target itself is passed as caster of the granted
                // buff.
                obj_buff o_buff_after_be_attack_hp = _con_owner.find_buff(e_buff.AF_HP_BE_ATTACKED);
                if (null != o_buff_after_be_attack_hp)
                {
                    if (0 <= o_buff_after_be_attack_hp._value_a)
                    {
                        if (_con_owner.get_hp_ratio() >= (o_buff_after_be_attack_hp._value_a * 0.1f))
                        {
                            _con_owner.add_buff(o_buff_after_be_attack_hp._value_b, _con_owner, o_buff_after_be_attack_hp._skill_level);
                        }
                    }
                    else if (0 > o_buff_after_be_attack_hp._value_a)
                    {
                        if (_con_owner.get_hp_ratio() < (-1.0f * (o_buff_after_be_attack_hp._value_a * 0.1f)))
                        {
                            _con_owner.add_buff(o_buff_after_be_attack_hp._value_b, _con_owner, o_buff_after_be_attack_hp._skill_level);
                        }
                    }
                }
            }
        }

        // A lethal hit can be survived once through AF_HP_LIMITED, whose values are in thousandths
        // of max HP. With hp_max 2000 and _value_a 500, pre-hit HP must be at least 1000. A
        // _value_b of 100 then leaves 200 HP, and the buff is removed either way.
        if (i_hp_org <= i_damage)
        {
            obj_buff o_buff_cur_hp = _con_owner.find_buff(ZENVOVIA.e_buff.AF_HP_LIMITED);
            if (null != o_buff_cur_hp)
            {
                if (i_hp_org >= (int)(o_buff_cur_hp._value_a * _con_owner._stat._stat_result._hp_max * 0.001f))
                {
                    if (0 < o_buff_cur_hp._value_b)
                    {
                        _con_owner._stat._hp = (int)(o_buff_cur_hp._value_b * (_con_owner._stat._stat_result._hp_max * 0.001f));
                        _con_owner.request_ui_info_hp();

                        i_cur_hp = _con_owner._stat._hp;
                    }

                    _con_owner.remove_buff(o_buff_cur_hp);
                }
            }
        }

        //////////////////////////////////////////////////////////////////////////
        bool b_dead = false;
        // During the prologue, friendly containers at 10 HP or less are reset to 100 HP, so they
        // cannot die there.
        if ((mgr_prologue.singleton.is_notdead_friend()) && (e_friendship._e_friend == _con_owner._e_frinedship) && (10 >= i_cur_hp))
        {
            i_cur_hp = 100;
            _con_owner.set_hp(i_cur_hp);
        }

        // _hold_hp is a percentage floor of max HP. With a max of 1000 and a _hold_hp of 20, HP
        // below 200 is raised to 200.
        if (0 < _con_owner._hold_hp)
        {
            float f_hold_hp = i_cur_hp / _con_owner.get_hp_max() * 100f;
            if (f_hold_hp < _con_owner._hold_hp)
            {
                f_hold_hp = _con_owner.get_hp_max() * _con_owner._hold_hp / 100f;
				_con_owner.set_hp((int)f_hold_hp);
                i_cur_hp = (int)f_hold_hp;
            }
        }

        // Death is decided from the final HP, after the prologue and hold floors. A kill also sets
        // the caster's active skill cost to 10.
        if (0 >= i_cur_hp)
        {
            b_dead = true;

            if (null != o_caster)
            {
                o_caster.set_active_skill_cost(10);
            }
        }

        bool b_knockback = true;


        // Invincibility cancels both death and knockback. Preview mode cancels death, and the
        // previewed container is pinned at 10 HP.
        if (_con_owner.is_invincibility())
        {
            b_dead = false;
            b_knockback = false;
        }


        if (mgr_blackboard.singleton.is_preview())
        {
            b_dead = false;
            if (mgr_blackboard.singleton.is_preveiw_con(_con_owner))
            {
                i_cur_hp = 10;
                _con_owner.set_hp(i_cur_hp);

            }
        }



        if (_con_owner.is_beaten())
        {
            b_knockback = false;
        }

        if (_con_owner.is_use_skill())
        {
            b_knockback = false;
        }

        if (null == o_caster)
        {
            return;
        }
        // This is the flat direction from the target toward the caster. It is used to orient the
        // hit effect and is replaced by the target's facing in the case tested below.
        Vector3 v_vector = o_caster.get_pos() - _con_owner.get_pos();
        v_vector.y = 0f;
        v_vector.Normalize();

        if (Mathf.Approximately(v_vector.magnitude, 0.01f))
        {
            v_vector = _con_owner.get_dir();
        }

        //////////////////////////////////////////////////////////////////////////

        dh_camera o_dh_cam = mgr_loader.singleton._dh_cam;

        // Only critical attack hits with positive damage shake the camera. The shake amount and
        // time come from the blackboard, with separate enemy and friend settings.
        if ((e_damage.CRITICAL == e_damage_type) && (b_attack) && (0 < i_damage))
        {
            if (b_enemy)
            {
                if (mgr_blackboard.singleton._b_critical_vib_enemey)
                {
                    o_dh_cam._orbit_cam.request_shake(mgr_blackboard.singleton._v_amount_enemy, mgr_blackboard.singleton._t_vib_enemy);
                    o_dh_cam._orbit_cam._b_processing_shake = true;
                }
            }
            else
            {
                if (mgr_blackboard.singleton._b_critical_vib_friend)
                {
                    o_dh_cam._orbit_cam.request_shake(mgr_blackboard.singleton._v_amount_friend, mgr_blackboard.singleton._t_vib_friend);
                    o_dh_cam._orbit_cam._b_processing_shake = true;
                }
            }
        }
        //////////////////////////////////////////////////////////////////////////        
        Vector3 v_effect_pos = _con_owner.get_pos();
        info_skill_res o_skill_res = o_skill.get_skill_res();
        if (null != o_skill_res)
        {
            // A posbeaten value below 1 places the hit effect at the container's beaten point
            // instead of its base position.
            if (1 > o_skill_res.info_posbeaten_use)
            {
                v_effect_pos = _con_owner.get_pos_beaten();
            }
        }

        /////////////////////////////////////////////////////////////////////////
        // @data UI
        if (_con_owner.get_cur_ai_state_id() == StateID.ai_sleep)
        {
            // While the container sleeps, the damage is also stored through add_save_damage.
            _con_owner.add_save_damage(i_damage);
        }

        string str_color = string.Empty;
        string str_damage_description = "-";
        string str_elem = string.Empty;
        ui_damage o_ui_dmg = null;

        str_color = mgr_formula.singleton.get_color_dmg(_con_owner, e_damage_type, e_damage_desc);
        string _coding_string_element = mgr_formula.singleton.get_color_element(_con_owner, e_damage_type, e_sub_logic_result_elem);
        // Damage numbers appear only for attack hits with positive damage. They are shown only
        // against enemies, and criticals use their own widget.
        if (b_attack && (0 < i_damage))
        {
            if (b_enemy)
            {
                if (e_damage.CRITICAL == e_damage_type)
                {
                    o_ui_dmg = mgr_gui.singleton.request_critical(null);
                }
                else
                {
                    o_ui_dmg = mgr_gui.singleton.request_damage(null);
                }

                if (e_damage_desc.REVERSE_ELE_UP == e_damage_desc)
                {
                    str_elem = string.Format("{0}", table_coding_string.singleton.get_coding_string(e_coding_string.REVERSE_ELEMENT));
                }
                else if (e_damage_desc.REVERSE_ELE_DOWN == e_damage_desc)
                {
                    str_elem = string.Format("{0}", table_coding_string.singleton.get_coding_string(e_coding_string.REVERSE_ELEMENT));
                }
                else if (e_damage_desc.DEFLECT == e_damage_desc)
                {
                    // A miss swaps the element colour for the WHITE_COLOR string and labels the
                    // text DEFLECT.
                    _coding_string_element = table_coding_string.singleton.get_coding_string(e_coding_string.WHITE_COLOR);
                    str_elem = string.Format("{0}", table_coding_string.singleton.get_coding_string(e_coding_string.DEFLECT));
                }

                // Each text is its colour prefix followed by the value; the trailing [-] closes
                // that colour prefix.
                string str_damage = string.Format("{0}{1}[-]", str_color, i_damage);
                string str_other = string.Format("{0}{1}[-]", _coding_string_element, str_elem);

                if (null != o_ui_dmg)
                {
                    o_ui_dmg.request_update(str_damage, str_other, _con_owner.get_beaten_start(), _con_owner.get_beaten_end());
                }
            }

            info_skill_res o_info_skill_res = o_skill.get_skill_res();
            if (null != o_info_skill_res)
            {
                // The alpha is written into the skill resource's stored beaten colour before the
                // material tint is requested with it.
                o_info_skill_res.info_beatem_color.a = 0.3f;
                _con_owner.request_matcolor(o_info_skill_res.info_beatem_color, o_info_skill_res.info_beaten_time);
                mgr_sound.singleton.play_sfx(o_info_skill_res.info_beaten_sd);
            }
            else
            {
                _con_owner.request_matcolor(Color.white, 0.1f);
            }
        }
        else if (e_damage_desc.INVINCIBLE == e_damage_desc)
        {
            // Guarded hits show no number. They show only the blocked attack kind (physic, magic
            // or plain) followed by the invincible label.
            string str_description = string.Empty;
            if (e_atk.PHYSIC == e_sub_logic_result)
            {
                str_description = string.Format("{0} {1}", table_coding_string.singleton.get_coding_string(e_coding_string.PHYSIC),
                                                table_coding_string.singleton.get_coding_string(e_coding_string.INVINCIBLE));
            }
            else if (e_atk.MAGIC == e_sub_logic_result)
            {
                str_description = string.Format("{0} {1}", table_coding_string.singleton.get_coding_string(e_coding_string.MAGIC),
                                                table_coding_string.singleton.get_coding_string(e_coding_string.INVINCIBLE));
            }
            else
            {
                str_description = string.Format("{0}", table_coding_string.singleton.get_coding_string(e_coding_string.INVINCIBLE));
            }

            if (e_elem.FIRE == e_sub_logic_result_elem)
            {
                str_elem = string.Format("({0})", table_coding_string.singleton.get_coding_string(e_coding_string.FIRE));
            }
            else if (e_elem.WATER == e_sub_logic_result_elem)
            {
                str_elem = string.Format("({0})", table_coding_string.singleton.get_coding_string(e_coding_string.WATER));
            }
            else if (e_elem.WOOD == e_sub_logic_result_elem)
            {
                str_elem = string.Format("({0})", table_coding_string.singleton.get_coding_string(e_coding_string.WOOD));
            }
            else if (e_elem.LIGHT == e_sub_logic_result_elem)
            {
                str_elem = string.Format("({0})", table_coding_string.singleton.get_coding_string(e_coding_string.LIGHT));
            }
            else if (e_elem.DARK == e_sub_logic_result_elem)
            {
                str_elem = string.Format("({0})", table_coding_string.singleton.get_coding_string(e_coding_string.DARK));
            }


            o_ui_dmg = mgr_gui.singleton.request_damage(null);
            str_damage_description = string.Format("{0}{1}[-]", _coding_string_element, str_description);

            if (null != o_ui_dmg)
            {
                o_ui_dmg.request_update(string.Empty, str_damage_description, _con_owner.get_beaten_start(), _con_owner.get_beaten_end());
            }
        }

        /////////////////////////////////////////////////////////////////////////
        // @data effect
        if (Mathf.Approximately(v_vector.magnitude, 0.0f))
        {
            o_skill.create_eff_beaten(_con_owner.get_friend_ship(), v_effect_pos, Quaternion.identity);
        }
        else
        {
            o_skill.create_eff_beaten(_con_owner.get_friend_ship(), v_effect_pos, Quaternion.LookRotation(v_vector));
        }
        // end_process follows the effect creation, so the trigger is closed only after the hit
        // effect exists.
        o_skill.end_process();

        /////////////////////////////////////////////////////////////////////////
        // @data process

        _con_owner.set_caster(o_caster);
        // Both caster and last hitter are recorded before the state decision, whether the
        // container dies or not.
        _con_owner.set_last_hitter(o_caster);

        /////////////////////////////////////////////////////////////////////////
        // @data change state

        bool b_new_beaten = true;
        // The new-beaten rules are applied in order, and later rules win. Same side and
        // _b_ignore_btn clear it, a PT_STUN buff forces it back on, and AI tracking or an
        // INVINCIBLE result clear it again.
        if (_con_owner.get_friend_ship() == o_caster.get_friend_ship())
        {
            b_new_beaten = false;
        }

        if (_con_owner._b_ignore_btn)
        {
            b_new_beaten = false;
        }

        if (_con_owner.is_exist_buff_key(e_buff.PT_STUN))
        {
            b_new_beaten = true;
        }

        if (_con_owner.get_cur_ai_state_id() == StateID.ai_tracking)
        {
            b_new_beaten = false;
        }

        if (e_damage_desc.INVINCIBLE == e_damage_desc)
        {
            b_new_beaten = false;
        }

        if ((null != _con_owner) && (b_new_beaten))
        {
            Transform o_camera_me = _con_owner.get_tf();
            // The push runs only when mgr_gui's _b_2x is off. A caster at the origin and a target
            // at (2,0,0) give a push destination of (2.3,0,0) over 0.15.
            if (!mgr_gui.singleton._b_2x)
            {
                o_camera_me = _con_owner._avatar.transform;

                Vector3 v_dir = _con_owner.get_pos() - o_caster.get_pos();
                v_dir.y = 0f;
                v_dir.Normalize();

                _v_vib = _con_owner.get_pos() + v_dir * _f_punch;
                _con_owner.request_beaten(_v_vib, _f_t_punch);
            }
        }

        /////////////////////////////////////////////////////////////////////////
        obj_control o_ctrl = mgr_obj.singleton.get_self_control();

        /////////////////////////////////////////////////////////////////////////
        if (b_dead)
        {
            // The dead container turns to face its killer. This branch returns early, so a kill
            // never adds aggro or enters beaten or targeting state.
            _con_owner._v_dir_dead = o_caster.get_pos() - _con_owner.get_pos();
            _con_owner._v_dir_dead.y = 0f;
            _con_owner._v_dir_dead.Normalize();

            _con_owner.force_lookat(_con_owner._v_dir_dead);

            if (null != o_caster)
            {
                if (o_caster.get_friend_ship() == e_friendship._e_friend)
                {
                    // A kill by a friend is recorded as the quest's last hitter. Drop rewards are
                    // calculated only when a friend kills an enemy character that has enemy data.
                    mgr_quest.singleton._con_last_hitter = o_caster;
                }
            }

            if (null != mgr_quest.singleton)
            {
                if (_con_owner._char._b_enemy)
                {
                    if ((null != o_caster) && (o_caster.get_friend_ship() == e_friendship._e_friend))
                    {
                        info_enemy o_enemy = _con_owner._char._enemy;
                        if (null != o_enemy)
                        {
                            mgr_quest.singleton.calc_drop_reward(_con_owner);
                        }
                    }

                    // Every enemy death adds one hunt count for the dead container's side and
                    // character id, whoever the killer was.
                    mgr_quest.singleton.calc_perform(_con_owner.get_friend_ship(), e_qt_condi._e_hunt, _con_owner._char._id, 1);
                    
                }
            }


            if (null != _con_owner)
            {
                _con_owner.change_state_ai(StateID.ai_dead);
                _con_owner.reserved_resurgent();
            }

            return;
        }


        if (null != o_caster)
        {
            if(b_enemy)
            {    
            	// Aggro uses the damage that remains after fightback and division.
            	_con_owner.calc_agro_info(o_caster.get_cid(), (float)i_damage, false);
            }
        }

        if (_con_owner.get_cur_ai_state_id() == StateID.ai_tracking)
        {
            b_knockback = false;
        }

        // A beaten state needs every listed condition. If it is not entered, a knockback that is
        // still allowed sends the AI to targeting.
        if ((b_new_beaten) && (!_con_owner.is_use_skill()) && (_con_owner.is_enable_beaten()) && (!_con_owner.is_invincibility()) && (!_con_owner.is_dead()))
        {
            _con_owner.change_state_ai(StateID.ai_beaten);
            return;
        }

        if (b_knockback)
        {
            _con_owner.change_state_ai(StateID.ai_targeting);
        }
    }

    void OnCollisionEnter(Collision collision)
    {
        if (LayerMask.LayerToName(collision.gameObject.layer) != "layer_skill")
        {
            return;
        }
    }

    void OnCollisionExit(Collision collisionInfo)
    {
    }

    /// <summary>
    /// Returns true only when the other object is on "layer_char" or "layer_enemy" and the owner is
    /// in the run state.
    /// </summary>
    bool process_collision(GameObject p_col_obj)
    {
        if (LayerMask.LayerToName(p_col_obj.layer) != "layer_char"
            && LayerMask.LayerToName(p_col_obj.layer) != "layer_enemy")
        {
            return false;
        }

        if (_con_owner.get_cur_state_id() == StateID.run)
        {
            return true;
        }

        return false;
    }
}
