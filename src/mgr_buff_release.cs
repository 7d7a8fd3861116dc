/*
 * Runs the clean-up for a buff when it ends on its owner, then plays the buff's end effect. Awake
 * fills a table that maps each buff kind to a handler and publishes the instance as the shared
 * singleton, so it must run before anything calls release_buff. release_buff looks up the handler
 * for the buff's key and runs it unless the buff says to skip it. It then picks an anchor
 * transform through get_start_type and asks mgr_obj to load the end effect there. The PT_ handlers
 * move the owner's AI out of the matching status state, and AF_AGGRO_FULL clears the caster's
 * aggro entry.
 */
using System.Collections.Generic;
using UnityEngine;
using ZENVOVIA;
using Lidgren.Network;

/// <summary>
/// A scene component whose instance is reached through the static singleton property; its handlers
/// take the ending buff and the container it was applied to.
/// </summary>
public class mgr_buff_release : MonoBehaviour
{
    private obj_buff _cur_buff;
    /// <summary>
    /// Set in Awake, so if several instances wake, the one that woke last is the one callers reach.
    /// </summary>
    private static mgr_buff_release m_singleton;
    /// <summary>
    /// Keyed by buff kind, each key with one handler bound to this instance. Dictionary.Add throws
    /// on a repeated key, so a buff kind can be registered only once. A kind with no entry gets
    /// neither a handler nor an end effect in release_buff.
    /// </summary>
    public Dictionary<ZENVOVIA.e_buff, query_buff> _dic_func = new Dictionary<ZENVOVIA.e_buff, query_buff>();
    /// <summary>
    /// Null until some instance's Awake has run; callers in other components' Awake may see null,
    /// depending on execution order.
    /// </summary>
    public static mgr_buff_release singleton { get { return m_singleton; } }  

    //-------------------------------------------------------
    private void Awake()
    {
        // Set before the table is filled, so the property is already non-null even if a later Add
        // throws and stops Awake.
        m_singleton = this;

        // Each method group converts to the query_buff delegate; the handler order here has no
        // effect on lookups.
        _dic_func.Add(ZENVOVIA.e_buff.GD_ADD_PHY_DAMAGE, GD_ADD_PHY_DAMAGE);
        _dic_func.Add(ZENVOVIA.e_buff.GD_ADD_MAG_DAMAGE, GD_ADD_MAG_DAMAGE);
        _dic_func.Add(ZENVOVIA.e_buff.GD_ATK, GD_ATK);
        _dic_func.Add(ZENVOVIA.e_buff.GD_ATK_SPEED, GD_ATK_SPEED);

        _dic_func.Add(ZENVOVIA.e_buff.GD_COOL_TIME_GROUP, GD_COOL_TIME_GROUP);
        _dic_func.Add(ZENVOVIA.e_buff.GD_CRITICAL_RATE, GD_CRITICAL_RATE);
        _dic_func.Add(ZENVOVIA.e_buff.GD_CRITICAL_DAMAGE, GD_CRITICAL_DAMAGE);
        _dic_func.Add(ZENVOVIA.e_buff.GD_DAMAGE_RATE, GD_DAMAGE_RATE);

        _dic_func.Add(ZENVOVIA.e_buff.GD_PHY_DEF, GD_PHY_DEF);

        _dic_func.Add(ZENVOVIA.e_buff.GD_MAG_DEF, GD_MAG_DEF);
        _dic_func.Add(ZENVOVIA.e_buff.GD_DDEF, GD_DDEF);
        _dic_func.Add(ZENVOVIA.e_buff.GD_DODGE_RATE, GD_DODGE_RATE);

        _dic_func.Add(ZENVOVIA.e_buff.GD_FIGHTBACK, GD_FIGHTBACK);
        _dic_func.Add(ZENVOVIA.e_buff.GD_HIT_RATE, GD_HIT_RATE);

        _dic_func.Add(ZENVOVIA.e_buff.GD_HP, GD_HP);
         
        _dic_func.Add(ZENVOVIA.e_buff.GD_HP_FROM_ATK, GD_HP_FROM_ATK);
        _dic_func.Add(ZENVOVIA.e_buff.GD_HP_FROM_DAM, GD_HP_FROM_DAM);

        _dic_func.Add(ZENVOVIA.e_buff.GD_HP_MAX, GD_HP_MAX);

        _dic_func.Add(ZENVOVIA.e_buff.GD_MOVE_SPEED, GD_MOVE_SPEED);

        _dic_func.Add(ZENVOVIA.e_buff.GD_LUCKY_COIN, GD_LUCKY_COIN);

        _dic_func.Add(ZENVOVIA.e_buff.GD_LUCKY_AVATAR, GD_LUCKY_AVATAR);
        _dic_func.Add(ZENVOVIA.e_buff.GD_LUCKY_ITEM, GD_LUCKY_ITEM);
        _dic_func.Add(ZENVOVIA.e_buff.GD_LUCKY_EXP, GD_LUCKY_EXP);
        _dic_func.Add(ZENVOVIA.e_buff.GD_LUCKY_EXP_RANK, GD_LUCKY_EXP_RANK);
        _dic_func.Add(ZENVOVIA.e_buff.GD_COST, GD_COST);
        _dic_func.Add(ZENVOVIA.e_buff.GD_REDUCE_DAMAGE_RATE, GD_REDUCE_DAMAGE_RATE);

        // The PT_ entries below restore the AI after a status effect (blind, shock, freeze,
        // knockback, knockdown, petrify, silence, stun, sleep) ends.
        _dic_func.Add(ZENVOVIA.e_buff.PT_BLIND, PT_BLIND);
        _dic_func.Add(ZENVOVIA.e_buff.PT_ELECTRICSHOCK, PT_ELECTRICSHOCK);
        _dic_func.Add(ZENVOVIA.e_buff.PT_FREEZING, PT_FREEZING);
        _dic_func.Add(ZENVOVIA.e_buff.PT_KNOCKBACK, PT_KNOCKBACK);
        _dic_func.Add(ZENVOVIA.e_buff.PT_KNOCKDOWN, PT_KNOCKDOWN);
        _dic_func.Add(ZENVOVIA.e_buff.PT_PETRIFY, PT_PETRIFY);
        _dic_func.Add(ZENVOVIA.e_buff.PT_SILENCE, PT_SILENCE);

        _dic_func.Add(ZENVOVIA.e_buff.PT_STUN, PT_STUN);
        _dic_func.Add(ZENVOVIA.e_buff.PT_SLEEP, PT_SLEEP);

        // The AF_ entries cover the remaining buff kinds. Of these handlers, only AF_AGGRO_FULL
        // changes the owner when the buff is released.
        _dic_func.Add(ZENVOVIA.e_buff.AF_ATTACK, AF_ATTACK);
        _dic_func.Add(ZENVOVIA.e_buff.AF_BE_ATTACKED, AF_BE_ATTACKED);
        _dic_func.Add(ZENVOVIA.e_buff.AF_AGGRO_FULL, AF_AGGRO_FULL);
        _dic_func.Add(ZENVOVIA.e_buff.AF_CANCLE_BUFF_ALL, AF_CANCLE_BUFF_ALL);
        _dic_func.Add(ZENVOVIA.e_buff.AF_CANCLE_DEBUFF_ALL, AF_CANCLE_DEBUFF_ALL);   
        _dic_func.Add(ZENVOVIA.e_buff.AF_HP_ATTACKER, AF_HP_ATTACKER);
        _dic_func.Add(ZENVOVIA.e_buff.AF_HP_BE_ATTACKED, AF_HP_BE_ATTACKED);
        _dic_func.Add(ZENVOVIA.e_buff.AF_HP_LIMITED, AF_HP_LIMITED);
        _dic_func.Add(ZENVOVIA.e_buff.AF_IGNORE_DEF, AF_IGNORE_DEF);        
        _dic_func.Add(ZENVOVIA.e_buff.AF_IGNORE_SKILL_DAMAGE, AF_IGNORE_SKILL_DAMAGE);
        _dic_func.Add(ZENVOVIA.e_buff.AF_IMMUNITY, AF_IMMUNITY);
        _dic_func.Add(ZENVOVIA.e_buff.AF_INVINCIBLE, AF_INVINCIBLE);

        _dic_func.Add(ZENVOVIA.e_buff.AF_RESURGENT, AF_RESURGENT);
        _dic_func.Add(ZENVOVIA.e_buff.AF_RESURGENT_RESERVED, AF_RESURGENT_RESERVED);
        _dic_func.Add(ZENVOVIA.e_buff.AF_SUB_ELEMENT, AF_SUB_ELEMENT);
        _dic_func.Add(ZENVOVIA.e_buff.AF_SUMMON_NPC, AF_SUMMON_NPC);
        _dic_func.Add(ZENVOVIA.e_buff.AF_SUMMON_QUEST, AF_SUMMON_QUEST);


        _dic_func.Add(ZENVOVIA.e_buff.AF_IMMOLATION_ENEMY, AF_IMMOLATION_ENEMY);
        _dic_func.Add(ZENVOVIA.e_buff.AF_IMMOLATION_PARTY, AF_IMMOLATION_PARTY);
        _dic_func.Add(ZENVOVIA.e_buff.AF_ADD_BUFF_CONDITION, AF_ADD_BUFF_CONDITION);

    }

    /// <summary>
    /// Resolves which transform on the owner an effect is anchored to. Avatar types map to the
    /// owner's root, top and "beaten" transforms. Hand types go through the owner's dummy items:
    /// slot 0 for HAND_R and BONE_H_R, slot 1 for HAND_L. Every branch falls back to
    /// p_owner.get_tf(), and so does any type not listed. p_owner must not be null.
    /// </summary>
    public Transform get_start_type(e_skill_start p_type, obj_container p_owner)
    {
        if (p_type == ZENVOVIA.e_skill_start.AVA_BOT)
        {
            return p_owner.get_tf();
        }
        else if (p_type == ZENVOVIA.e_skill_start.AVA_TOP)
        {
            return p_owner.get_tf_ava_top();
        }
        else if (p_type == ZENVOVIA.e_skill_start.AVA_MID)
        {
            return p_owner.get_beaten();
        }
        else if (p_type == e_skill_start.BONE_H_R)
        {
            // BONE_H_R is the only type that looks one level deeper, at the item's first dummy
            // object. Example: the item has an _attach but get_dummy(0) returns null, so the
            // result is _attach.transform.
            obj_item item = p_owner.get_dummy_item(0);
            if (null != item)
            {
                if (null != item._attach)
                {
                    // When a dummy exists it wins over the attach point. This lets the effect
                    // start at a marked point on the attached object rather than at its root.
                    GameObject dummy = item.get_dummy(0);
                    if (null != dummy)
                    {
                        return dummy.transform;
                    }
                    return item._attach.transform;
                }
                // If the item has no attach object, the item's own transform is used.
                return item.gameObject.transform;
            }
            // If the slot holds no item, the anchor is the owner's root, not null.
            return p_owner.get_tf();
        }
        else if (p_type == e_skill_start.HAND_R)
        {
            // Same as BONE_H_R but without the dummy lookup. The order is _attach, then the item
            // itself, then the owner's root.
            obj_item item = p_owner.get_dummy_item(0);
            if (null != item)
            {
                if (null != item._attach)
                {
                    return item._attach.transform;
                }
                return item.gameObject.transform;
            }
            return p_owner.get_tf();
        }
        else if (p_type == e_skill_start.HAND_L)
        {
            // Slot 1 is read here, while the right-hand types read slot 0. Swapping the indices
            // would anchor left and right hand effects on the wrong items.
            obj_item item = p_owner.get_dummy_item(1);
            if (null != item)
            {
                if (null != item._attach)
                {
                    return item._attach.transform;
                }
                return item.gameObject.transform;
            }
            return p_owner.get_tf();
        }
        return p_owner.get_tf();
    }


    /// <summary>
    /// 버프종료엔드 이펙트
    /// </summary>
    public void release_buff(obj_buff p_buff, obj_container p_owner)
    {
        // Only p_buff is null-checked; p_owner is used unchecked by the handlers, by
        // get_start_type and by the effect load.
        if (null == p_buff) return;
        info_buff info = p_buff._info_buff;
        // An unregistered key returns here, before the end effect. Adding a new buff kind needs an
        // Awake entry even if its handler does nothing, or its end effect never plays.
        if (!_dic_func.ContainsKey(info.info_key)) return;
        // _skip_release suppresses only the handler; the end effect below still plays. Example: a
        // buff with _skip_release true and info_res_end 5 runs no AI change but still spawns
        // effect resource 5.
        if (!p_buff._skip_release)
        {
            // The delegate is bound to this instance, so the handler runs with the same shared
            // state as release_buff.
            _dic_func[info.info_key](p_buff, p_owner);
        }
        // A resource id of zero or less means there is no end effect. For example, info_res_end 0
        // returns here after the handler has already run.
        if (p_buff._info_buff.info_res_end <= 0) return;
        // info_endeff picks the anchor. The position is read once at spawn, so the effect does not
        // follow the transform through this call.
        Transform tf = get_start_type(p_buff._info_buff.info_endeff, p_owner);
        // get_start_type returns null only if one of the owner's or item's lookups does. In that
        // case the effect is spawned at the world origin instead of being skipped.
        if (null != tf)
        {
            // The effect uses unit scale and identity rotation. The owner's gameObject is passed
            // as the last argument of the async load.
            mgr_obj.singleton.load_async_res(e_res_type._effect, p_buff._info_buff.info_res_end, Vector3.one, tf.position, Quaternion.identity, p_owner.gameObject);
        }
        else
        {
            mgr_obj.singleton.load_async_res(e_res_type._effect, p_buff._info_buff.info_res_end, Vector3.one, Vector3.zero, Quaternion.identity, p_owner.gameObject);
        }
    }

    #region functions

    /// <summary>
    /// gd_add_phy_damage    	// 공격력 고정치
    /// </summary>
    public void GD_ADD_PHY_DAMAGE(obj_buff p_buff, obj_container p_owner)
    {

    }

    /// <summary>
    /// gd_add_mag_damage		// 주문력 고정치
    /// </summary>
    /// <param name="p_owner">버프 오너</param>
    public void GD_ADD_MAG_DAMAGE(obj_buff p_buff, obj_container p_owner)
    {

    }

    /// <summary>
    /// gd_atk					// 통합공격력
    /// </summary>
    /// <param name="p_owner">버프 오너</param>
    public void GD_ATK(obj_buff p_buff, obj_container p_owner)
    {
    }

    /// <summary>
    /// 공속 
    /// gd_atk_speed
    /// </summary>
    /// <param name="p_owner">버프 오너</param>
    public void GD_ATK_SPEED(obj_buff p_buff, obj_container p_owner)
    {

    }

    /// <summary>
    ///  gd_cool_time_group    	// 쿨타임 군
    /// </summary> 
    /// <param name="p_owner">버프 오너</param>
    public void GD_COOL_TIME_GROUP(obj_buff p_buff, obj_container p_owner)
    {}

    /// <summary>
    /// gd_critical_rate		// 치명타확률
    /// </summary>
    /// <param name="p_owner">버프 오너</param>
    public void GD_CRITICAL_RATE(obj_buff p_buff, obj_container p_owner)
    {}

    /// <summary>
    /// gd_critical_damage	// 치명타 데미지
    /// </summary>
    public void GD_CRITICAL_DAMAGE(obj_buff p_buff, obj_container p_owner)
    {}

    
    /// <summary>
    /// gd_damage_rate 데미지 흡혈(MP 확률로 흡혈) 
    /// </summary>
    public void GD_DAMAGE_RATE(obj_buff p_buff, obj_container p_owner)
    {}

    /// <summary>
    ///  gd_phy_def			// 물리방어력
    /// </summary>
    public void GD_PHY_DEF(obj_buff p_buff, obj_container p_owner)
    {}

    /// <summary>
    ///  gd_mag_def
    /// </summary>
    public void GD_MAG_DEF(obj_buff p_buff, obj_container p_owner)
    {}

    /// <summary>
    /// gd_ddef				// 방어력
    /// </summary>
    public void GD_DDEF(obj_buff p_buff, obj_container p_owner)
    {}

    
    /// <summary>
    ///  gd_dodge_rate			// 회피율
    /// </summary>
    public void GD_DODGE_RATE(obj_buff p_buff, obj_container p_owner)
    {}

    /// <summary>
    ///  gd_fightback			// 반격
    /// </summary>
    public void GD_FIGHTBACK(obj_buff p_buff, obj_container p_owner)
    {}

    /// <summary>
    ///  gd_hit_rate			// 명중율
    /// </summary>
    public void GD_HIT_RATE(obj_buff p_buff, obj_container p_owner)
    {}

    /// <summary>
    ///  gd_hp					// HP 변경
    /// </summary>
    public void GD_HP(obj_buff p_buff, obj_container p_owner)
    {}

    /// <summary>
    ///  gd_hp_from_atk			// 공격시 MP 획득
    /// </summary>
    public void GD_HP_FROM_ATK(obj_buff p_buff, obj_container p_owner)
    {}

    /// <summary>
    ///  gd_hp_from_dam			// 피격시 MP 획득
    /// </summary>
    public void GD_HP_FROM_DAM(obj_buff p_buff, obj_container p_owner)
    {}

    /// <summary>
    ///  gd_hp_max				// HP 최대치 증가<퍼센트 방식, ex> 기본 100, 10 증가시 110
    /// </summary>
    public void GD_HP_MAX(obj_buff p_buff, obj_container p_owner)
    {}

    
    /// <summary>
    ///  gd_move_speed
    /// </summary>
    public void GD_MOVE_SPEED(obj_buff p_buff, obj_container p_owner)
    {}

    /// <summary>
    /// Releasing this buff changes nothing on the owner here. Only the end effect from release_buff
    /// follows; the same holds for the other GD_ handlers with empty bodies above.
    /// </summary>
    public void GD_LUCKY_COIN(obj_buff p_buff, obj_container p_owner)
    {
    }

    /// <summary>
    /// Same as GD_LUCKY_COIN: the table entry exists so that release_buff reaches the end-effect
    /// step.
    /// </summary>
    public void GD_LUCKY_AVATAR(obj_buff p_buff, obj_container p_owner)
    {
    }

    /// <summary>
    /// Same as GD_LUCKY_COIN: no owner change on release, only the end effect.
    /// </summary>
    public void GD_LUCKY_ITEM(obj_buff p_buff, obj_container p_owner)
    {
    }

    /// <summary>
    /// 전투시 경험치 획득 보너스
    /// </summary>
    public void GD_LUCKY_EXP(obj_buff p_buff, obj_container p_owner)
    {
    }

    /// <summary>
    /// 전투시 프리미엄 경험치 획득 보너스
    /// </summary>
    public void GD_LUCKY_EXP_RANK(obj_buff p_buff, obj_container p_owner)
    {
    }

    /// <summary>
    /// 보드 진행시 사용되는 RP 감소
    /// </summary>
    public void GD_COST(obj_buff p_buff, obj_container p_owner)
    {
    }

    //-- reduce
    public void GD_REDUCE_DAMAGE_RATE(obj_buff p_buff, obj_container p_owner)
    {

    }
    #endregion


    #region PT_

    //-------------------------------------------------------
    public void PT_BLIND(obj_buff p_buff, obj_container p_owner)
    {

    }
    /// <summary>
    /// pt_electricshock
    /// </summary>
    public void PT_ELECTRICSHOCK(obj_buff p_buff, obj_container p_owner)
    {
        if(p_owner.get_cur_ai_state_id() == StateID.ai_waiting)
        {
        }
        // While the owner is using a skill, the AI state is left as it is, so the skill is not cut
        // off by the status ending.
        if(p_owner.is_use_skill())
        {
        }
        else
        {
            // An invincible owner is sent to ai_waiting whatever state it is in.
            if(p_owner.is_invincibility())
            {
                p_owner.change_state_ai(StateID.ai_waiting);
            }
            else 
            {
                // Only an owner still in ai_electricshock is moved to ai_targeting. Any other
                // state the AI has moved into since the shock started is left untouched.
                if(p_owner.get_cur_ai_state_id() == StateID.ai_electricshock)
                {
                    p_owner.change_state_ai(StateID.ai_targeting);
                    return;
                }
            }
        }
    }

    /// <summary>
    /// pt_freezing		// 얼림(냉기계 스킬)
    /// </summary>
    public void PT_FREEZING(obj_buff p_buff, obj_container p_owner)
    {
        
        if(p_owner.get_cur_ai_state_id() == StateID.ai_waiting)
        {
        }
        // Same guard as PT_ELECTRICSHOCK: if the owner is mid-skill, nothing changes.
        if(p_owner.is_use_skill())
        {
        }
        else
        {
            if(p_owner.is_invincibility())
            {
                p_owner.change_state_ai(StateID.ai_waiting);
            }
            else 
            {
                // The state check is against ai_freeze. Example: a frozen owner that is not
                // invincible and not mid-skill moves from ai_freeze to ai_targeting.
                if(p_owner.get_cur_ai_state_id() == StateID.ai_freeze)
                {
                    p_owner.change_state_ai(StateID.ai_targeting);
                    return;
                }
            }
        }
    }

    /// <summary>
    ///  pt_knockback
    /// </summary>
    public void PT_KNOCKBACK(obj_buff p_buff, obj_container p_owner)
    {
        
        if(p_owner.get_cur_ai_state_id() == StateID.ai_waiting)
        {
        }
        // Same pattern as the other PT_ handlers, keyed on ai_knockback.
        if(p_owner.is_use_skill())
        {
        }
        else
        {
            if(p_owner.is_invincibility())
            {
                p_owner.change_state_ai(StateID.ai_waiting);
            }
            else 
            {
                // If the owner is no longer in ai_knockback, the release leaves the AI alone.
                if(p_owner.get_cur_ai_state_id() == StateID.ai_knockback)
                {
                    p_owner.change_state_ai(StateID.ai_targeting);
                    return;
                }
            }
        }
    }

    /// <summary>
    ///  pt_knockdown		// 넉다운
    /// </summary>
    public void PT_KNOCKDOWN(obj_buff p_buff, obj_container p_owner)
    {
        
        if(p_owner.get_cur_ai_state_id() == StateID.ai_waiting)
        {
        }
        // Same pattern, keyed on ai_knockdown.
        if(p_owner.is_use_skill())
        {
        }
        else
        {
            if(p_owner.is_invincibility())
            {
                p_owner.change_state_ai(StateID.ai_waiting);
            }
            else 
            {
                // Only the ai_knockdown state is turned back into ai_targeting.
                if(p_owner.get_cur_ai_state_id() == StateID.ai_knockdown)
                {
                    p_owner.change_state_ai(StateID.ai_targeting);
                    return;
                }
            }
        }
    }

    /// <summary>
    ///  pt_petrify			// 석화
    /// </summary>
    public void PT_PETRIFY(obj_buff p_buff, obj_container p_owner)
    {
        
        if(p_owner.get_cur_ai_state_id() == StateID.ai_waiting)
        {
        }
        // Same pattern, keyed on ai_petrify.
        if(p_owner.is_use_skill())
        {
        }
        else
        {
            if(p_owner.is_invincibility())
            {
                p_owner.change_state_ai(StateID.ai_waiting);
            }
            else 
            {
                // A petrified owner that is not invincible and not mid-skill resumes targeting.
                if(p_owner.get_cur_ai_state_id() == StateID.ai_petrify)
                {
                    p_owner.change_state_ai(StateID.ai_targeting);
                    return;
                }
            }
        }
    }

    /// <summary>
    /// pt_silence			// 침묵
    /// </summary>
    public void PT_SILENCE(obj_buff p_buff, obj_container p_owner)
    {
        
        if(p_owner.get_cur_ai_state_id() == StateID.ai_waiting)
        {
        }
        // The silence flag is cleared before the skill check. Unlike the AI state, it is therefore
        // cleared even while the owner is mid-skill.
        p_owner.set_silence(false);
        if (p_owner.is_use_skill())
        {
        }
        else
        {
            // Invincibility still forces ai_waiting, as in the other PT_ handlers.
            if (p_owner.is_invincibility())
            {
                p_owner.change_state_ai(StateID.ai_waiting);
            }
            else
            {
                // Unlike the other PT_ handlers, an owner in ai_silence is not moved to
                // ai_targeting. It stays in ai_silence, and only the flag above changes.
                if (p_owner.get_cur_ai_state_id() == StateID.ai_silence)
                {
                    
                    return;
                }
            }
        }
    }

    /// <summary>
    /// pt_stun				// 스턴
    /// </summary>
    public void PT_STUN(obj_buff p_buff, obj_container p_owner)
    {
        
        if(p_owner.get_cur_ai_state_id() == StateID.ai_waiting)
        {
        }
        info_buff buf = p_buff._info_buff;
        // Same guard as the other PT_ handlers: a skill in progress keeps its AI state.
        if (p_owner.is_use_skill())
        {
        }
        else
        {
            if (p_owner.is_invincibility())
            {
                p_owner.change_state_ai(StateID.ai_waiting);
            }
            else 
            {
                // Only an owner still in ai_stun is switched to ai_targeting.
                if (p_owner.get_cur_ai_state_id() == StateID.ai_stun)
                {
                    p_owner.change_state_ai(StateID.ai_targeting);
                    return;
                }
            }
        }
    }

    /// <summary>
    /// pt_sleep			// 잠듬
    /// </summary>
    public void PT_SLEEP(obj_buff p_buff, obj_container p_owner)
    {
        
        if(p_owner.get_cur_ai_state_id() == StateID.ai_waiting)
        {
        }
        info_buff buf = p_buff._info_buff;
        // Same pattern, keyed on ai_sleep.
        if (p_owner.is_use_skill())
        {
        }
        else
        {
            if (p_owner.is_invincibility())
            {
                p_owner.change_state_ai(StateID.ai_waiting);
            }
            else 
            {
                // A sleeping owner that is not invincible and not mid-skill moves from ai_sleep to
                // ai_targeting.
                if (p_owner.get_cur_ai_state_id() == StateID.ai_sleep)
                {
                    p_owner.change_state_ai(StateID.ai_targeting);
                    return;
                }
            }
        }
    }

    #endregion


    #region AF_
    /// <summary>
    /// af_attack		// 특정상태에서 공격 했을경우	조건 값 : AI(0 == 공격에 관계 없이)		Caster or Target
    /// </summary>
    public void AF_ATTACK(obj_buff p_buff, obj_container p_owner)
    {
        
        if(p_owner.get_cur_ai_state_id() == StateID.ai_waiting)
        {
        }
    }
    /// <summary>
    ///  af_be_attacked		// 특정상태에서 피격 당했을경우	조건 값 : AI(0 == 피격에 관계 없이)	Caster or Target
    /// </summary>
    public void AF_BE_ATTACKED(obj_buff p_buff, obj_container p_owner)
    {
        
        if(p_owner.get_cur_ai_state_id() == StateID.ai_waiting)
        {
        }
    }

    /// <summary>
    ///  af_aggro_full		// 1획득 헤이트 테이블 Full로 만드는 버프
    /// </summary>
    public void AF_AGGRO_FULL(obj_buff p_buff, obj_container p_owner)
    {
        
        if(p_owner.get_cur_ai_state_id() == StateID.ai_waiting)
        {
        }
        // Uses the caster's id to clear that caster's aggro entry on the owner when the buff ends.
        // p_buff._caster must be non-null here, or this throws.
        p_owner.remove_agro_info_full(p_buff._caster.get_cid());
    }

    /// <summary>
    /// 변수0 AF_CANCLE_BUFF_ALL = 0	// <모든 버프 등급 취소> 
    /// </summary>
    public void AF_CANCLE_BUFF_ALL(obj_buff p_buff, obj_container p_owner)
    {
        
        if(p_owner.get_cur_ai_state_id() == StateID.ai_waiting)
        {
        }
    }

    /// <summary>
    /// 변수0 AF_CANCLE_DEBUFF_ALL		// <모든 디버프 등급 취소>
    /// </summary>
    public void AF_CANCLE_DEBUFF_ALL(obj_buff p_buff, obj_container p_owner)
    {
        
        if(p_owner.get_cur_ai_state_id() == StateID.ai_waiting)
        {
        }
        info_buff buf = p_buff._info_buff;
        
    }
        
    /// <summary>
    ///  af_hp_attacker		// 상대 전투 불능의 확률에 따라서 대상 전투 불능상태로 만들지를 결정
    /// </summary>
    public void AF_HP_ATTACKER(obj_buff p_buff, obj_container p_owner)
    {
        if(p_owner.get_cur_ai_state_id() == StateID.ai_waiting)
        {
        }
        info_buff buf = p_buff._info_buff;
        
    }

    /// <summary>
    ///  af_hp_be_attacked		// 피격에 따라서 대상 전투 불능상태로 만들지를 결정
    /// </summary>
    public void AF_HP_BE_ATTACKED(obj_buff p_buff, obj_container p_owner)
    {
        
        if(p_owner.get_cur_ai_state_id() == StateID.ai_waiting)
        {
        }
    }

    /// <summary>
    ///  af_hp_limited			// 데미지 0 상태가 됨 (*HP 보너스 연산 : + - / %)
    /// </summary>
    public void AF_HP_LIMITED(obj_buff p_buff, obj_container p_owner)
    {
        
        if(p_owner.get_cur_ai_state_id() == StateID.ai_waiting)
        {
        }
    }

    /// <summary>
    ///  af_ignore_def		// 방어력 무시
    /// </summary>
    public void AF_IGNORE_DEF(obj_buff p_buff, obj_container p_owner)
    {

    }

    /// <summary>
    ///  af_ignore_skill_damage	// 방어구가 가진 백분율 무시
    /// </summary>
    public void AF_IGNORE_SKILL_DAMAGE(obj_buff p_buff, obj_container p_owner)
    {
    }

    /// <summary>
    ///  af_immunity			// 버프 디버프 면역
    /// </summary>
    public void AF_IMMUNITY(obj_buff p_buff, obj_container p_owner)
    {
    }
    /// <summary>
    ///  af_invincible			// 무적
    /// </summary>
    public void AF_INVINCIBLE(obj_buff p_buff, obj_container p_owner)
    {
        
    }

    /// <summary>
    ///  af_resurgent			// HP 부활
    /// </summary>
    public void AF_RESURGENT(obj_buff p_buff, obj_container p_owner)
    {
        
    }
    /// <summary>
    ///  af_resurgent_reserved // HP 부활예약상태 (사망 후 즉사상태에서 돌아왔을때만 부활) 
    /// </summary>
    public void AF_RESURGENT_RESERVED(obj_buff p_buff, obj_container p_owner)
    {
        
    }

    /// <summary>
    ///  af_sub_element			// 평타날라가는 무기에 속성 강제 부여
    /// </summary>
    public void AF_SUB_ELEMENT(obj_buff p_buff, obj_container p_owner)
    {
    }

    /// <summary>
    /// af_summon_npc			// 엘더그림 소환
    /// </summary>
    public void AF_SUMMON_NPC(obj_buff p_buff, obj_container p_owner)
    {
        
    }

    /// <summary>
    /// af_summon_quest
    /// </summary>
    public void AF_SUMMON_QUEST(obj_buff p_buff, obj_container p_owner)
    {
        
    }

    /// <summary>
    /// af_immolation_enemy 
    /// </summary>
    public void AF_IMMOLATION_ENEMY(obj_buff p_buff, obj_container p_owner)
    {
    }
    /// <summary>
    /// af_immolation_party 
    /// </summary>
    public void AF_IMMOLATION_PARTY(obj_buff p_buff, obj_container p_owner)
    {
    }

    /// <summary>
    /// af_add_buff_condition 
    /// </summary>
    public void AF_ADD_BUFF_CONDITION(obj_buff p_buff, obj_container p_owner)
    {
    }



    #endregion
}
