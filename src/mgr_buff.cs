/*
 * Applies buffs and status effects to game objects by looking up a handler for each buff key and
 * running it. Awake registers the instance as the shared singleton and fills _dic_func with one
 * handler per supported key. apply_buff is the entry point: it drops null or unregistered buffs,
 * lets the owner accept or refuse status ailments and replaces any existing one, swaps the buff's
 * texture, then calls the handler. GD handlers add _value_a into the owner's percent or point stat
 * totals, PT handlers change the owner's AI state or silence it, and AF handlers act once at apply
 * time: aggro, mass buff removal, revival, summoning or granting a further buff.
 */
using UnityEngine;
using System.Collections.Generic;
//ZENVOVIA e_buff

public class mgr_buff : MonoBehaviour
{
	/// <summary>
	/// Set only in Awake, so it is null until this component has woken; if several instances wake,
	/// the last one wins.
	/// </summary>
	private static mgr_buff m_singleton;
	private obj_buff _cur_buff;
	/// <summary>
	/// Maps each buff key to its handler; a key missing from here makes apply_buff ignore that buff
	/// entirely, with no texture change. Public, so other code can read or add entries at run time.
	/// </summary>
	public Dictionary<ZENVOVIA.e_buff, query_buff> _dic_func = new Dictionary<ZENVOVIA.e_buff, query_buff>();
	/// <summary>
	/// Read-only access to the instance registered in Awake; callers must not use it before Awake
	/// has run.
	/// </summary>
	public static mgr_buff singleton
	{
		get
		{
			return m_singleton;
		}
	}
	/// <summary>
	/// The singleton is assigned before the table is filled. Dictionary.Add throws on a repeated
	/// key, so each new buff needs its own enum value and exactly one registration here.
	/// </summary>
	void Awake()
	{
		mgr_buff.m_singleton = this;
		
		//gun
		_dic_func.Add(ZENVOVIA.e_buff.GD_ADD_PHY_DAMAGE,					GD_ADD_PHY_DAMAGE);
		_dic_func.Add(ZENVOVIA.e_buff.GD_ADD_MAG_DAMAGE,					GD_ADD_MAG_DAMAGE);
		_dic_func.Add(ZENVOVIA.e_buff.GD_ATK,								GD_ATK);								
		_dic_func.Add(ZENVOVIA.e_buff.GD_ATK_SPEED,						GD_ATK_SPEED);						
		_dic_func.Add(ZENVOVIA.e_buff.GD_COOL_TIME_GROUP,					GD_COOL_TIME_GROUP);					
		_dic_func.Add(ZENVOVIA.e_buff.GD_CRITICAL_RATE,					GD_CRITICAL_RATE);					
		_dic_func.Add(ZENVOVIA.e_buff.GD_CRITICAL_DAMAGE,					GD_CRITICAL_DAMAGE);					
		_dic_func.Add(ZENVOVIA.e_buff.GD_DAMAGE_RATE,						GD_DAMAGE_RATE);						
		_dic_func.Add(ZENVOVIA.e_buff.GD_PHY_DEF,							GD_PHY_DEF);							
		_dic_func.Add(ZENVOVIA.e_buff.GD_MAG_DEF,							GD_MAG_DEF);							
		_dic_func.Add(ZENVOVIA.e_buff.GD_DODGE_RATE,						GD_DODGE_RATE);						
		_dic_func.Add(ZENVOVIA.e_buff.GD_FIGHTBACK,						GD_FIGHTBACK);						
		_dic_func.Add(ZENVOVIA.e_buff.GD_HIT_RATE,							GD_HIT_RATE);							
		_dic_func.Add(ZENVOVIA.e_buff.GD_HP,								GD_HP);								
		_dic_func.Add(ZENVOVIA.e_buff.GD_HP_FROM_ATK,						GD_HP_FROM_ATK);						
		_dic_func.Add(ZENVOVIA.e_buff.GD_HP_FROM_DAM,						GD_HP_FROM_DAM);						
		_dic_func.Add(ZENVOVIA.e_buff.GD_HP_MAX,							GD_HP_MAX);							
		_dic_func.Add(ZENVOVIA.e_buff.GD_MOVE_SPEED,						GD_MOVE_SPEED);						
		_dic_func.Add(ZENVOVIA.e_buff.GD_MULTI_ELEMENT,					GD_MULTI_ELEMENT);
		_dic_func.Add(ZENVOVIA.e_buff.GD_RECOVERY_HP,						GD_RECOVERY_HP);
		_dic_func.Add(ZENVOVIA.e_buff.GD_LUCKY_COIN,						GD_LUCKY_COIN);						
		_dic_func.Add(ZENVOVIA.e_buff.GD_LUCKY_AVATAR,						GD_LUCKY_AVATAR);						
		_dic_func.Add(ZENVOVIA.e_buff.GD_LUCKY_ITEM,						GD_LUCKY_ITEM);						
		_dic_func.Add(ZENVOVIA.e_buff.GD_LUCKY_EXP,						GD_LUCKY_EXP);						
		_dic_func.Add(ZENVOVIA.e_buff.GD_LUCKY_EXP_RANK,					GD_LUCKY_EXP_RANK);					
		_dic_func.Add(ZENVOVIA.e_buff.GD_COST,								GD_COST);								
		_dic_func.Add(ZENVOVIA.e_buff.GD_REDUCE_DAMAGE_RATE,				GD_REDUCE_DAMAGE_RATE);				
		
		//OY
		_dic_func.Add(ZENVOVIA.e_buff.PT_BLIND,							PT_BLIND);							
		// The ailment keys registered in this group are the same nine keys is_abnormal reports, so
		// each of them passes through the owner's accept-and-replace step in apply_buff before its
		// handler runs.
		_dic_func.Add(ZENVOVIA.e_buff.PT_ELECTRICSHOCK,					PT_ELECTRICSHOCK);					
		_dic_func.Add(ZENVOVIA.e_buff.PT_FREEZING,							PT_FREEZING);							
		_dic_func.Add(ZENVOVIA.e_buff.PT_KNOCKBACK,						PT_KNOCKBACK);						
		_dic_func.Add(ZENVOVIA.e_buff.PT_KNOCKDOWN,						PT_KNOCKDOWN);						
		_dic_func.Add(ZENVOVIA.e_buff.PT_PETRIFY,							PT_PETRIFY);							
		_dic_func.Add(ZENVOVIA.e_buff.PT_SILENCE,							PT_SILENCE);							
		_dic_func.Add(ZENVOVIA.e_buff.PT_STUN,								PT_STUN);								
		_dic_func.Add(ZENVOVIA.e_buff.PT_SLEEP,							PT_SLEEP);							
		
		//AF
		_dic_func.Add(ZENVOVIA.e_buff.AF_ATTACK,							AF_ATTACK);							
		// AF entries act once when applied. Registering a key whose handler is empty still lets
		// apply_buff accept the buff and change its texture.
		_dic_func.Add(ZENVOVIA.e_buff.AF_BE_ATTACKED,						AF_BE_ATTACKED);						
		_dic_func.Add(ZENVOVIA.e_buff.AF_AGGRO_FULL,						AF_AGGRO_FULL);						
		_dic_func.Add(ZENVOVIA.e_buff.AF_CANCLE_BUFF_ALL,					AF_CANCLE_BUFF_ALL);					
		_dic_func.Add(ZENVOVIA.e_buff.AF_CANCLE_DEBUFF_ALL,				AF_CANCLE_DEBUFF_ALL);				
		_dic_func.Add(ZENVOVIA.e_buff.AF_HP_ATTACKER,						AF_HP_ATTACKER);						
		_dic_func.Add(ZENVOVIA.e_buff.AF_HP_BE_ATTACKED,					AF_HP_BE_ATTACKED);					
		_dic_func.Add(ZENVOVIA.e_buff.AF_HP_LIMITED,						AF_HP_LIMITED);						
		_dic_func.Add(ZENVOVIA.e_buff.AF_IGNORE_DEF,						AF_IGNORE_DEF);						
		_dic_func.Add(ZENVOVIA.e_buff.AF_IGNORE_SKILL_DAMAGE,				AF_IGNORE_SKILL_DAMAGE);				
		_dic_func.Add(ZENVOVIA.e_buff.AF_IMMUNITY,							AF_IMMUNITY);							
		_dic_func.Add(ZENVOVIA.e_buff.AF_INVINCIBLE,						AF_INVINCIBLE);						
		_dic_func.Add(ZENVOVIA.e_buff.AF_RESURGENT,						AF_RESURGENT);						
		_dic_func.Add(ZENVOVIA.e_buff.AF_RESURGENT_RESERVED,				AF_RESURGENT_RESERVED);				
		_dic_func.Add(ZENVOVIA.e_buff.AF_SUB_ELEMENT,						AF_SUB_ELEMENT);						
		_dic_func.Add(ZENVOVIA.e_buff.AF_SUMMON_NPC,						AF_SUMMON_NPC);						
		_dic_func.Add(ZENVOVIA.e_buff.AF_SUMMON_QUEST,						AF_SUMMON_QUEST);						
		_dic_func.Add(ZENVOVIA.e_buff.AF_IMMOLATION_ENEMY,					AF_IMMOLATION_ENEMY);					
		_dic_func.Add(ZENVOVIA.e_buff.AF_IMMOLATION_PARTY,					AF_IMMOLATION_PARTY);					
		_dic_func.Add(ZENVOVIA.e_buff.AF_ADD_BUFF_CONDITION,				AF_ADD_BUFF_CONDITION);				
	}

	//===================================================================
	//全域呼叫
	public void apply_buff(obj_buff p_buff,obj_container p_owner)
    {
		// A null buff is ignored. p_owner is not checked here, and the ailment branch and the
		// handlers all dereference it.
		if(null == p_buff)
			return;

		info_buff info = p_buff._info_buff;
		// Unknown keys return before any side effect, so an unregistered buff neither changes
		// texture nor touches stats.
		if(false == _dic_func.ContainsKey(info.info_key))
			return;

		if(true == is_abnormal(info.info_key))
		{
			// For ailments the owner decides first; a refusal returns before the texture change.
			// On acceptance, the owner's existing copy is removed without running its release, so
			// the new ailment replaces the old one rather than stacking.
			if(false == p_owner.is_apply_abnormal(info.info_key))
				return;

			//已經有這個buff則替換
			p_owner.remove_abnormal_buff_skip_release(p_buff);
		}

		//套用對應特效
		p_buff.change_texture();
		// The indexer cannot miss here because ContainsKey was checked above. The texture change
		// always happens before the handler, so a handler that exits early still leaves the new
		// texture.
		_dic_func[info.info_key](p_buff,p_owner);
	}

	/// <summary>
	/// Returns true for exactly the nine PT keys. A new ailment added to the table must also be
	/// added here, or apply_buff will skip the owner's accept-and-replace step for it.
	/// </summary>
	public bool is_abnormal(ZENVOVIA.e_buff p_key)
	{
		if(p_key == ZENVOVIA.e_buff.PT_BLIND				||
		   p_key == ZENVOVIA.e_buff.PT_ELECTRICSHOCK		||
		   p_key == ZENVOVIA.e_buff.PT_FREEZING			||
		   p_key == ZENVOVIA.e_buff.PT_KNOCKBACK			||
		   p_key == ZENVOVIA.e_buff.PT_KNOCKDOWN			||
		   p_key == ZENVOVIA.e_buff.PT_PETRIFY				||
		   p_key == ZENVOVIA.e_buff.PT_SILENCE				||
		   p_key == ZENVOVIA.e_buff.PT_STUN				||
		   p_key == ZENVOVIA.e_buff.PT_SLEEP)
		{
			return true;
		}
		else
		{
			return false;
		}
	}

	//0 자신의 조건, 1 시전자의 조건
	private bool check_condition(obj_buff p_buff,obj_container p_owner)
	{
		// info_type 0 tests condition info_value_b against the target of the owner's current
		// trigger skill, and passes when the owner has no trigger skill. For example, with
		// info_type 0 and _trigger_skill null, the result is true without any table lookup.
		if(0 == p_buff._info_buff.info_type)
		{
			if(null != p_owner._trigger_skill &&
			   false == table_buff.singleton.check_buff_condition(p_buff._info_buff.info_value_b,mgr_obj.singleton.get_obj_by_cid(p_owner._trigger_skill._target_cid)))
			{
				return false;
			}
			return true;
		}

		// Any info_type other than 0 tests the condition against the owner itself, so a condition
		// table entry can give a different result depending on this flag.
		return table_buff.singleton.check_buff_condition(p_buff._info_buff.info_value_b,p_owner);
	}
	
	//套用gun
	public void GD_ADD_PHY_DAMAGE(obj_buff p_buff,obj_container p_owner)	/*加減物攻?%*/
	{
		// Adds _value_a into the percent or point total chosen by info_sign; any other sign adds
		// nothing. Totals accumulate, so buffs of 10 and 5 percent give 15. This handler,
		// GD_ADD_MAG_DAMAGE and GD_ATK_SPEED skip check_condition.
		obj_stat stat = p_owner._stat;
		if(null == stat || null == p_buff || null == p_buff._info_buff)
			return;

		if(ZENVOVIA.e_buff_sign.PERCENT == p_buff._info_buff.info_sign)
			stat._buff_percent.GD_ADD_PHY_DAMAGE += p_buff._value_a;
		else if(ZENVOVIA.e_buff_sign.POINT == p_buff._info_buff.info_sign)
			stat._buff_point.GD_ADD_PHY_DAMAGE += p_buff._value_a;
	}

	/// <summary>
	/// Same accumulation into GD_ADD_MAG_DAMAGE, with no condition check.
	/// </summary>
	public void GD_ADD_MAG_DAMAGE(obj_buff p_buff,obj_container p_owner)	/*加減魔攻?%*/
	{
		obj_stat stat = p_owner._stat;
		if(null == stat || null == p_buff || null == p_buff._info_buff)
			return;

		if(ZENVOVIA.e_buff_sign.PERCENT == p_buff._info_buff.info_sign)
			stat._buff_percent.GD_ADD_MAG_DAMAGE += p_buff._value_a;
		else if(ZENVOVIA.e_buff_sign.POINT == p_buff._info_buff.info_sign)
			stat._buff_point.GD_ADD_MAG_DAMAGE += p_buff._value_a;
	}

	/// <summary>
	/// The condition is checked after the null checks, and a failed condition leaves both totals
	/// unchanged.
	/// </summary>
	public void GD_ATK(obj_buff p_buff,obj_container p_owner)				/*加減所有攻?%*/
	{
		obj_stat stat = p_owner._stat;
		if(null == stat || null == p_buff || null == p_buff._info_buff)
			return;

		if(false == check_condition(p_buff,p_owner))
			return;

		if(ZENVOVIA.e_buff_sign.PERCENT == p_buff._info_buff.info_sign)
			stat._buff_percent.GD_ATK += p_buff._value_a;
		else if(ZENVOVIA.e_buff_sign.POINT == p_buff._info_buff.info_sign)
			stat._buff_point.GD_ATK += p_buff._value_a;
	}

	/// <summary>
	/// Unconditional, like the damage-add handlers above.
	/// </summary>
	public void GD_ATK_SPEED(obj_buff p_buff,obj_container p_owner)		/*攻速?%*/
	{
		obj_stat stat = p_owner._stat;
		if(null == stat || null == p_buff || null == p_buff._info_buff)
			return;

		if(ZENVOVIA.e_buff_sign.PERCENT == p_buff._info_buff.info_sign)
			stat._buff_percent.GD_ATK_SPEED += p_buff._value_a;
		else if(ZENVOVIA.e_buff_sign.POINT == p_buff._info_buff.info_sign)
			stat._buff_point.GD_ATK_SPEED += p_buff._value_a;
	}

	/// <summary>
	/// Conditional accumulation into GD_COOL_TIME_GROUP; the percent and point totals are kept
	/// apart and combined only where obj_stat reads them.
	/// </summary>
	public void GD_COOL_TIME_GROUP(obj_buff p_buff,obj_container p_owner)	/*群?能量*/
	{
		obj_stat stat = p_owner._stat;
		if(null == stat || null == p_buff || null == p_buff._info_buff)
			return;

		if(false == check_condition(p_buff,p_owner))
			return;

		if(ZENVOVIA.e_buff_sign.PERCENT == p_buff._info_buff.info_sign)
			stat._buff_percent.GD_COOL_TIME_GROUP += p_buff._value_a;
		else if(ZENVOVIA.e_buff_sign.POINT == p_buff._info_buff.info_sign)
			stat._buff_point.GD_COOL_TIME_GROUP += p_buff._value_a;
	}

	/// <summary>
	/// Conditional accumulation into the critical-rate totals.
	/// </summary>
	public void GD_CRITICAL_RATE(obj_buff p_buff,obj_container p_owner)	/*要害?%*/
	{
		obj_stat stat = p_owner._stat;
		if(null == stat || null == p_buff || null == p_buff._info_buff)
			return;

		if(false == check_condition(p_buff,p_owner))
			return;

		if(ZENVOVIA.e_buff_sign.PERCENT == p_buff._info_buff.info_sign)
			stat._buff_percent.GD_CRITICAL_RATE += p_buff._value_a;
		else if(ZENVOVIA.e_buff_sign.POINT == p_buff._info_buff.info_sign)
			stat._buff_point.GD_CRITICAL_RATE += p_buff._value_a;
	}

	/// <summary>
	/// Writes to the critical-damage fields, which are separate from the rate fields written by
	/// GD_CRITICAL_RATE.
	/// </summary>
	public void GD_CRITICAL_DAMAGE(obj_buff p_buff,obj_container p_owner)	/*要害?%*/
	{
		obj_stat stat = p_owner._stat;
		if(null == stat || null == p_buff || null == p_buff._info_buff)
			return;

		if(false == check_condition(p_buff,p_owner))
			return;

		if(ZENVOVIA.e_buff_sign.PERCENT == p_buff._info_buff.info_sign)
			stat._buff_percent.GD_CRITICAL_DAMAGE += p_buff._value_a;
		else if(ZENVOVIA.e_buff_sign.POINT == p_buff._info_buff.info_sign)
			stat._buff_point.GD_CRITICAL_DAMAGE += p_buff._value_a;
	}

	/// <summary>
	/// Conditional accumulation into GD_DAMAGE_RATE.
	/// </summary>
	public void GD_DAMAGE_RATE(obj_buff p_buff,obj_container p_owner)		/*傷害?%*/
	{
		obj_stat stat = p_owner._stat;
		if(null == stat || null == p_buff || null == p_buff._info_buff)
			return;

		if(false == check_condition(p_buff,p_owner))
			return;

		if(ZENVOVIA.e_buff_sign.PERCENT == p_buff._info_buff.info_sign)
			stat._buff_percent.GD_DAMAGE_RATE += p_buff._value_a;
		else if(ZENVOVIA.e_buff_sign.POINT == p_buff._info_buff.info_sign)
			stat._buff_point.GD_DAMAGE_RATE += p_buff._value_a;
	}

	/// <summary>
	/// Conditional accumulation into physical defense.
	/// </summary>
	public void GD_PHY_DEF(obj_buff p_buff,obj_container p_owner)			/*物防?%*/
	{
		obj_stat stat = p_owner._stat;
		if(null == stat || null == p_buff || null == p_buff._info_buff)
			return;

		if(false == check_condition(p_buff,p_owner))
			return;

		if(ZENVOVIA.e_buff_sign.PERCENT == p_buff._info_buff.info_sign)
			stat._buff_percent.GD_PHY_DEF += p_buff._value_a;
		else if(ZENVOVIA.e_buff_sign.POINT == p_buff._info_buff.info_sign)
			stat._buff_point.GD_PHY_DEF += p_buff._value_a;
	}

	/// <summary>
	/// Conditional accumulation into magic defense.
	/// </summary>
	public void GD_MAG_DEF(obj_buff p_buff,obj_container p_owner)			/*魔防?%*/
	{
		obj_stat stat = p_owner._stat;
		if(null == stat || null == p_buff || null == p_buff._info_buff)
			return;

		if(false == check_condition(p_buff,p_owner))
			return;

		if(ZENVOVIA.e_buff_sign.PERCENT == p_buff._info_buff.info_sign)
			stat._buff_percent.GD_MAG_DEF += p_buff._value_a;
		else if(ZENVOVIA.e_buff_sign.POINT == p_buff._info_buff.info_sign)
			stat._buff_point.GD_MAG_DEF += p_buff._value_a;
	}

	/// <summary>
	/// Conditional accumulation into the dodge-rate totals.
	/// </summary>
	public void GD_DODGE_RATE(obj_buff p_buff,obj_container p_owner)		/*逃?%*/
	{
		obj_stat stat = p_owner._stat;
		if(null == stat || null == p_buff || null == p_buff._info_buff)
			return;

		if(false == check_condition(p_buff,p_owner))
			return;

		if(ZENVOVIA.e_buff_sign.PERCENT == p_buff._info_buff.info_sign)
			stat._buff_percent.GD_DODGE_RATE += p_buff._value_a;
		else if(ZENVOVIA.e_buff_sign.POINT == p_buff._info_buff.info_sign)
			stat._buff_point.GD_DODGE_RATE += p_buff._value_a;
	}

	/// <summary>
	/// Conditional accumulation into the fight-back totals.
	/// </summary>
	public void GD_FIGHTBACK(obj_buff p_buff,obj_container p_owner)		/*反?%*/
	{
		obj_stat stat = p_owner._stat;
		if(null == stat || null == p_buff || null == p_buff._info_buff)
			return;

		if(false == check_condition(p_buff,p_owner))
			return;

		if(ZENVOVIA.e_buff_sign.PERCENT == p_buff._info_buff.info_sign)
			stat._buff_percent.GD_FIGHTBACK += p_buff._value_a;
		else if(ZENVOVIA.e_buff_sign.POINT == p_buff._info_buff.info_sign)
			stat._buff_point.GD_FIGHTBACK += p_buff._value_a;
	}

	/// <summary>
	/// Conditional accumulation into the hit-rate totals.
	/// </summary>
	public void GD_HIT_RATE(obj_buff p_buff,obj_container p_owner)			/*命中?%*/
	{
		obj_stat stat = p_owner._stat;
		if(null == stat || null == p_buff || null == p_buff._info_buff)
			return;

		if(false == check_condition(p_buff,p_owner))
			return;

		if(ZENVOVIA.e_buff_sign.PERCENT == p_buff._info_buff.info_sign)
			stat._buff_percent.GD_HIT_RATE += p_buff._value_a;
		else if(ZENVOVIA.e_buff_sign.POINT == p_buff._info_buff.info_sign)
			stat._buff_point.GD_HIT_RATE += p_buff._value_a;
	}

	/// <summary>
	/// Unlike the handlers using check_condition, this one always tests the condition against the
	/// owner, whatever info_type says.
	/// </summary>
	public void GD_HP(obj_buff p_buff,obj_container p_owner)				/*HP半分率?%*/
	{
		obj_stat stat = p_owner._stat;
		if(null == stat || null == p_buff || null == p_buff._info_buff)
			return;

		if(false == table_buff.singleton.check_buff_condition(p_buff._info_buff.info_value_b,p_owner))
			return;

		if(ZENVOVIA.e_buff_sign.PERCENT == p_buff._info_buff.info_sign)
			stat._buff_percent.GD_HP += p_buff._value_a;
		else if(ZENVOVIA.e_buff_sign.POINT == p_buff._info_buff.info_sign)
			stat._buff_point.GD_HP += p_buff._value_a;
	}

	public void GD_HP_FROM_ATK(obj_buff p_buff,obj_container p_owner)		/*攻撃力依存、HP吸?*/
	{
		obj_stat stat = p_owner._stat;
		if(null == stat || null == p_buff || null == p_buff._info_buff)
			return;

		if(false == check_condition(p_buff,p_owner))
			return;

		// Ignores info_sign and always writes the point total, scaled by the caster's resulting
		// attack in thousandths. For example, attack 500 and _value_a 200 give 500 × 200 × 0.001 =
		// 100. This needs p_buff._caster and its stats to be set.
		stat._buff_point.GD_HP_FROM_ATK += p_buff._caster._stat._stat_result._atk * p_buff._value_a * 0.001f;
	}

	/// <summary>
	/// Conditional accumulation into GD_HP_FROM_DAM, using the usual sign split rather than the
	/// caster-scaled formula above.
	/// </summary>
	public void GD_HP_FROM_DAM(obj_buff p_buff,obj_container p_owner)		/*與えたCDF依存、HP吸?*/
	{
		obj_stat stat = p_owner._stat;
		if(null == stat || null == p_buff || null == p_buff._info_buff)
			return;

		if(false == check_condition(p_buff,p_owner))
			return;

		if(ZENVOVIA.e_buff_sign.PERCENT == p_buff._info_buff.info_sign)
			stat._buff_percent.GD_HP_FROM_DAM += p_buff._value_a;
		else if(ZENVOVIA.e_buff_sign.POINT == p_buff._info_buff.info_sign)
			stat._buff_point.GD_HP_FROM_DAM += p_buff._value_a;
	}

	/// <summary>
	/// Conditional accumulation into maximum HP totals.
	/// </summary>
	public void GD_HP_MAX(obj_buff p_buff,obj_container p_owner)			/*HP?*/
	{
		obj_stat stat = p_owner._stat;
		if(null == stat || null == p_buff || null == p_buff._info_buff)
			return;

		if(false == check_condition(p_buff,p_owner))
			return;

		if(ZENVOVIA.e_buff_sign.PERCENT == p_buff._info_buff.info_sign)
			stat._buff_percent.GD_HP_MAX += p_buff._value_a;
		else if(ZENVOVIA.e_buff_sign.POINT == p_buff._info_buff.info_sign)
			stat._buff_point.GD_HP_MAX += p_buff._value_a;
	}

	/// <summary>
	/// Conditional accumulation into move speed totals.
	/// </summary>
	public void GD_MOVE_SPEED(obj_buff p_buff,obj_container p_owner)		/*移動速度?%有効、?%无?*/
	{
		obj_stat stat = p_owner._stat;
		if(null == stat || null == p_buff || null == p_buff._info_buff)
			return;

		if(false == check_condition(p_buff,p_owner))
			return;

		if(ZENVOVIA.e_buff_sign.PERCENT == p_buff._info_buff.info_sign)
			stat._buff_percent.GD_MOVE_SPEED += p_buff._value_a;
		else if(ZENVOVIA.e_buff_sign.POINT == p_buff._info_buff.info_sign)
			stat._buff_point.GD_MOVE_SPEED += p_buff._value_a;
	}

	/// <summary>
	/// Conditional accumulation into GD_MULTI_ELEMENT.
	/// </summary>
	public void GD_MULTI_ELEMENT(obj_buff p_buff,obj_container p_owner)		/*属性追加攻撃*/
	{
		obj_stat stat = p_owner._stat;
		if(null == stat || null == p_buff || null == p_buff._info_buff)
			return;

		if(false == check_condition(p_buff,p_owner))
			return;

		if(ZENVOVIA.e_buff_sign.PERCENT == p_buff._info_buff.info_sign)
			stat._buff_percent.GD_MULTI_ELEMENT += p_buff._value_a;
		else if(ZENVOVIA.e_buff_sign.POINT == p_buff._info_buff.info_sign)
			stat._buff_point.GD_MULTI_ELEMENT += p_buff._value_a;
	}

	/// <summary>
	/// Conditional accumulation into GD_RECOVERY_HP.
	/// </summary>
	public void GD_RECOVERY_HP(obj_buff p_buff,obj_container p_owner)		/*HP回復*/
	{
		obj_stat stat = p_owner._stat;
		if(null == stat || null == p_buff || null == p_buff._info_buff)
			return;

		if(false == check_condition(p_buff,p_owner))
			return;

		if(ZENVOVIA.e_buff_sign.PERCENT == p_buff._info_buff.info_sign)
			stat._buff_percent.GD_RECOVERY_HP += p_buff._value_a;
		else if(ZENVOVIA.e_buff_sign.POINT == p_buff._info_buff.info_sign)
			stat._buff_point.GD_RECOVERY_HP += p_buff._value_a;
	}

	/// <summary>
	/// Conditional accumulation into GD_LUCKY_COIN; the four handlers after it follow the same
	/// pattern for their own fields.
	/// </summary>
	public void GD_LUCKY_COIN(obj_buff p_buff,obj_container p_owner)		/*幸?、金*/
	{
		obj_stat stat = p_owner._stat;
		if(null == stat || null == p_buff || null == p_buff._info_buff)
			return;

		if(false == check_condition(p_buff,p_owner))
			return;

		if(ZENVOVIA.e_buff_sign.PERCENT == p_buff._info_buff.info_sign)
			stat._buff_percent.GD_LUCKY_COIN += p_buff._value_a;
		else if(ZENVOVIA.e_buff_sign.POINT == p_buff._info_buff.info_sign)
			stat._buff_point.GD_LUCKY_COIN += p_buff._value_a;
	}

	public void GD_LUCKY_AVATAR(obj_buff p_buff,obj_container p_owner)	/*幸?、素材*/
	{
		obj_stat stat = p_owner._stat;
		if(null == stat || null == p_buff || null == p_buff._info_buff)
			return;

		if(false == check_condition(p_buff,p_owner))
			return;

		if(ZENVOVIA.e_buff_sign.PERCENT == p_buff._info_buff.info_sign)
			stat._buff_percent.GD_LUCKY_AVATAR += p_buff._value_a;
		else if(ZENVOVIA.e_buff_sign.POINT == p_buff._info_buff.info_sign)
			stat._buff_point.GD_LUCKY_AVATAR += p_buff._value_a;
	}

	public void GD_LUCKY_ITEM(obj_buff p_buff,obj_container p_owner)		/*幸?、消耗品*/
	{
		obj_stat stat = p_owner._stat;
		if(null == stat || null == p_buff || null == p_buff._info_buff)
			return;

		if(false == check_condition(p_buff,p_owner))
			return;

		if(ZENVOVIA.e_buff_sign.PERCENT == p_buff._info_buff.info_sign)
			stat._buff_percent.GD_LUCKY_ITEM += p_buff._value_a;
		else if(ZENVOVIA.e_buff_sign.POINT == p_buff._info_buff.info_sign)
			stat._buff_point.GD_LUCKY_ITEM += p_buff._value_a;
	}

	public void GD_LUCKY_EXP(obj_buff p_buff,obj_container p_owner)		/*幸?、経験値*/
	{
		obj_stat stat = p_owner._stat;
		if(null == stat || null == p_buff || null == p_buff._info_buff)
			return;

		if(false == check_condition(p_buff,p_owner))
			return;

		if(ZENVOVIA.e_buff_sign.PERCENT == p_buff._info_buff.info_sign)
			stat._buff_percent.GD_LUCKY_EXP += p_buff._value_a;
		else if(ZENVOVIA.e_buff_sign.POINT == p_buff._info_buff.info_sign)
			stat._buff_point.GD_LUCKY_EXP += p_buff._value_a;
	}

	public void GD_LUCKY_EXP_RANK(obj_buff p_buff,obj_container p_owner)	/*幸?、ランク値*/
	{
		obj_stat stat = p_owner._stat;
		if(null == stat || null == p_buff || null == p_buff._info_buff)
			return;

		if(false == check_condition(p_buff,p_owner))
			return;

		if(ZENVOVIA.e_buff_sign.PERCENT == p_buff._info_buff.info_sign)
			stat._buff_percent.GD_LUCKY_EXP_RANK += p_buff._value_a;
		else if(ZENVOVIA.e_buff_sign.POINT == p_buff._info_buff.info_sign)
			stat._buff_point.GD_LUCKY_EXP_RANK += p_buff._value_a;
	}

	/// <summary>
	/// Conditional accumulation into GD_COST.
	/// </summary>
	public void GD_COST(obj_buff p_buff,obj_container p_owner)			/*?COST数値を下がる*/
	{
		obj_stat stat = p_owner._stat;
		if(null == stat || null == p_buff || null == p_buff._info_buff)
			return;

		if(false == check_condition(p_buff,p_owner))
			return;

		if(ZENVOVIA.e_buff_sign.PERCENT == p_buff._info_buff.info_sign)
			stat._buff_percent.GD_COST += p_buff._value_a;
		else if(ZENVOVIA.e_buff_sign.POINT == p_buff._info_buff.info_sign)
			stat._buff_point.GD_COST += p_buff._value_a;
	}

	/// <summary>
	/// Conditional accumulation into GD_REDUCE_DAMAGE_RATE.
	/// </summary>
	public void GD_REDUCE_DAMAGE_RATE(obj_buff p_buff,obj_container p_owner)	/*?%被ダメ*/
	{
		obj_stat stat = p_owner._stat;
		if(null == stat || null == p_buff || null == p_buff._info_buff)
			return;

		if(false == check_condition(p_buff,p_owner))
			return;

		if(ZENVOVIA.e_buff_sign.PERCENT == p_buff._info_buff.info_sign)
			stat._buff_percent.GD_REDUCE_DAMAGE_RATE += p_buff._value_a;
		else if(ZENVOVIA.e_buff_sign.POINT == p_buff._info_buff.info_sign)
			stat._buff_point.GD_REDUCE_DAMAGE_RATE += p_buff._value_a;
	}
    //套用狀態
    //套用OY    

    public void PT_BLIND(obj_buff p_buff,obj_container p_owner)			/*失明。各行別判定攻撃が60％外れる。反の場合判定、再判[40％以下で判定]*/
	{ 
		if(null == p_buff || null == p_buff._info_buff)
			return;

		//不能對無敵目標施放
		if(p_owner.is_invincibility())
			return;
	}

	public void PT_ELECTRICSHOCK(obj_buff p_buff,obj_container p_owner)	/*電撃状態(本人：移動不?兇?て攻?がでな℃皐Ｚ被?ノ常態)*/
	{
		// Each AI-state ailment handler switches the owner to its matching state. By this point
		// apply_buff has already removed any earlier ailment of the owner.
		p_owner.change_state_ai(StateID.ai_electricshock);
	}

	public void PT_FREEZING(obj_buff p_buff,obj_container p_owner)		/*凍結(本人：移動攻??不?兇虜ㄐЖ老)*/
	{
		p_owner.change_state_ai(StateID.ai_freeze);
	}

	public void PT_KNOCKBACK(obj_buff p_buff,obj_container p_owner)		/*禰敷き、禰錮き(本人：入力挨不?兇を届い、被悦嬬や?宋を君い)*/
	{
		p_owner.change_state_ai(StateID.ai_knockback);
	}

	public void PT_KNOCKDOWN(obj_buff p_buff,obj_container p_owner)		/*ダウン(本人：移動不?兇?て攻?がでな℃皐Ｚダウン常態)*/
	{
		p_owner.change_state_ai(StateID.ai_knockdown);
	}

	public void PT_PETRIFY(obj_buff p_buff,obj_container p_owner)			/*石と健(本人：入力挨不?兇を届い、華友宋を君い)*/
	{
		p_owner.change_state_ai(StateID.ai_petrify);
	}
	

	public void PT_SILENCE(obj_buff p_buff,obj_container p_owner)			/*沈黙(特技攻撃振惨親紊今半勣筝挫)*/
	{
		// Silence sets a flag instead of changing AI state, so the owner keeps its current state.
		p_owner.set_silence(true);
	}

	public void PT_STUN(obj_buff p_buff,obj_container p_owner)			/*スタン(癖嬬や?、培嗣伏絡佩??哘?誤だ)*/
	{
		p_owner.change_state_ai(StateID.ai_stun);
	}

	public void PT_SLEEP(obj_buff p_buff,obj_container p_owner)			/*睡眠(眠??た悶乃?誤だ)*/
	{
		p_owner.change_state_ai(StateID.ai_sleep);
	}


    ///AF

    public void AF_ATTACK(obj_buff p_buff,obj_container p_owner)				/*通常攻撃狭宜で機淦*/
	{
	}
	
	public void AF_BE_ATTACKED(obj_buff p_buff,obj_container p_owner)				/*通常攻撃狭宜で機淦*/
	{
	}

    /// <summary>
    /// Raises the owner's aggro toward the caster, found by the caster's cid; _caster must be set.
    /// </summary>
    public void AF_AGGRO_FULL(obj_buff p_buff,obj_container p_owner)		/*佩??最。↓弌抬け*/
	{
		//增加仇恨
		p_owner.calc_agro_info(p_buff._caster.get_cid(),0, true);
	}

	/// <summary>
	/// Removes every buff of type BUFF from the owner.
	/// </summary>
	public void AF_CANCLE_BUFF_ALL(obj_buff p_buff,obj_container p_owner)		/*窟医勣筝、fA1興璽汽*/
	{ 
		//清除所有正面效果
		p_owner.remove_buff_all_by_type(ZENVOVIA.e_buff_type.BUFF);
	}

	/// <summary>
	/// Removes all of the owner's debuffs through the owner's own method instead of by type.
	/// </summary>
	public void AF_CANCLE_DEBUFF_ALL(obj_buff p_buff,obj_container p_owner)	/*窟医勣筝、fZ1興璽汽*/
	{
		//清除所有負面效果
		p_owner.remove_debuff_all();
	}

	public void AF_HP_BE_ATTACKED(obj_buff p_buff,obj_container p_owner)	/*被ダメージ響傷*/
	{
	}

	public void AF_HP_ATTACKER(obj_buff p_buff,obj_container p_owner)		/*被ダメージ諮涕*/
	{
	}

	public void AF_HP_LIMITED(obj_buff p_buff,obj_container p_owner)		/*HP指定心?楕甸/*HP戟協*/
	{
		//太占效能了 沒人在用 回復時計算
	}

    public void AF_IGNORE_DEF(obj_buff p_buff,obj_container p_owner)		/*ダメージ圭転[1=粕。峅律、2=指。峅律、3=栽持つ魂冲、4=栽持つ頼啾弌
														   5=廠唯IDF、6=融。IDF、7=概俳IDF、8=恷。IDF、9=径。IDF、10=鯉IDF]*/
	{
		//兇腎兆屬性除穴戻斤 或 成引飼兇一揖杭れぼ﹀さ?
		if(0 < p_buff._value_a)
		{
			if(5 < p_buff._value_a)
			{
				obj_container caster = p_buff._caster;
				if((null != p_owner && null != caster)
				&& (p_owner.get_element() != caster.get_element()))
				{
					return;
				}
			}
			else
			{
				if(null != p_owner && (int)p_owner.get_element() != p_buff._value_a)
				{
					return;
				}
			}
		}
	}

	public void AF_IGNORE_SKILL_DAMAGE(obj_buff p_buff,obj_container p_owner)/*スキルのダメージを受けない*/
	{
	}

	public void AF_IMMUNITY(obj_buff p_buff,obj_container p_owner)			/*BS梨わせのBS転mガ加人は不?倖を陋す*/
	{
	}

	public void AF_INVINCIBLE(obj_buff p_buff,obj_container p_owner)		/*む悶喇*/
	{
	}

	/// <summary>
	/// Revives only an owner that is already dead. hp is a share of maximum HP in thousandths:
	/// _value_a when owner and caster share an element, otherwise _value_b. For example, max HP
	/// 2000 and _value_a 500 give 1000.
	/// </summary>
	public void AF_RESURGENT(obj_buff p_buff,obj_container p_owner)			/*犯窒喇(imageは犬に竃ち傘違う)*/
	{
		//不會被復活immage
		if(true == p_owner.is_dead())
		{
			obj_container caster = p_buff._caster;

			//1001
			int hp = 0;
			if(null != p_owner && null != caster)
			{
				if(p_owner.get_element() == caster.get_element())
					hp = (int)(p_owner.get_hp_max() * p_buff._value_a * 0.001f);
				else
					hp = (int)(p_owner.get_hp_max() * p_buff._value_b * 0.001f);
			}
			else
			{	
				// Without a caster, the other-element rate _value_b is used.
				hp = (int)(p_owner.get_hp_max() * p_buff._value_b * 0.001f);
			}

			// A rate above 1000 is clamped to full HP. A negative result cancels the revival,
			// while exactly 0 still calls set_resurgent with 0 HP.
			if(hp > p_owner.get_hp_max())
				hp = (int)p_owner.get_hp_max();
			else if(0 > hp)
				return;

			p_owner.set_resurgent(true,hp);
		}
	}

	public void AF_RESURGENT_RESERVED(obj_buff p_buff,obj_container p_owner)//データベースが岻麼だ
	{
	}




	public void AF_SUB_ELEMENT(obj_buff p_buff,obj_container p_owner)		/*屬性枠強?*/
	{		
		//攻撃力を癖わせるのみ?氏攻?の慌伏屈卞?楕登兇
	}


	public void AF_SUMMON_NPC(obj_buff p_buff,obj_container p_owner)		/*心?NPC呼び圭す[騒兀匈弌火70][1機肉だけ]*/
	{
		// The avatar _value_a joins the owner's side where the owner stands.
		summon(mgr_quest.singleton.create_char_by_avatar(p_buff._value_a, p_owner.get_friend_ship(), 0, 0, null), p_owner);
	}

	public void AF_SUMMON_QUEST(obj_buff p_buff,obj_container p_owner)		/*呼び訪す*/
	{
		// The enemy-table npc _value_a joins the owner's side and, like the npcs of
		// qt_transition.create_npc, belongs to the current stage, which removes it when it ends.
		obj_container con = summon(mgr_quest.singleton.create_char(p_buff._value_a, p_owner.get_friend_ship(), 0, 0, null), p_owner);
		// The summon is tied to the stage only when an active quest and a current transition
		// exist; otherwise nothing registers it for removal.
		obj_quest quest = mgr_quest.singleton.get_active();
		if(null != con && null != quest && null != quest.get_curr_transition())
			quest.get_curr_transition().add_delete(con);
	}

	// As qt_transition.create_npc sets up what it spawns: placed, waiting to fight, on the
	// blackboard's skill list when friendly, on the enemy preview (bosses enlarged) otherwise.
	obj_container summon(obj_container p_con, obj_container p_owner)
	{
		// Passes on a failed creation as null, which AF_SUMMON_QUEST checks before registering it.
		if(null == p_con)
			return null;

		p_con.set_tf(p_owner.get_tf());
		// The new character starts targeting on its next AI update.
		p_con.set_load_next_ai_state(StateID.ai_targeting);
		// Allies register both their active and assistant skills when present. A friendship that
		// is neither friend nor enemy gets no blackboard entry at all.
		if(p_con.get_friend_ship() == e_friendship._e_friend && null != p_con._skill)
		{
			if(null != p_con._skill._active)
				mgr_blackboard.singleton.add_use_skill(p_con._skill._active);
			if(null != p_con._skill._assistant)
				mgr_blackboard.singleton.add_use_skill(p_con._skill._assistant);
		}
		else if(p_con.get_friend_ship() == e_friendship._e_enemy)
		{
			// Enemies go onto the preview list, and bosses are enlarged after being added.
			mgr_blackboard.singleton._lst_con_preview.Add(p_con);
			if(p_con.is_boss())
				p_con.set_expand_boss_size();
		}
		return p_con;
	}

	public void AF_IMMOLATION_ENEMY(obj_buff p_buff,obj_container p_owner)	/*自爆。本人死亡時、廠唯IDF*****％※住棧ガ朖影栽持つ悶喇になった奬垢難汲晩悶橋。鯖瞥為鯑喘　*/
	{ 
	}

	public void AF_IMMOLATION_PARTY(obj_buff p_buff,obj_container p_owner)	/*自爆。本人死亡時、栽持つ頼啾弌*****％※住棧ガ刈狭の忖仟にいる惚力にしか肢喘悶橋。鯖瞥為鯑喘　*/
	{  
	}
	

	/// <summary>
	/// 유저가 디버프를 가지고 있을 때 일회성으로 무시하는 효과
	/// debuff를 가지고 있을 때만 적용할 버프를 추가하는 효과
	/// </summary>
	public void AF_ADD_BUFF_CONDITION(obj_buff p_buff,obj_container p_owner)
	{ 
		// Uses the same condition rule as check_condition, written out inline. The caster is
		// required here, since it becomes the caster of the granted buff.
		obj_container caster = p_buff._caster;
		if(null == p_owner || null == caster ||
		   null == p_buff || null == p_buff._info_buff)
			return;

		//0 자신의 조건
		if(0 == p_buff._info_buff.info_type)
		{
			//대상의 조건이 다를때 무시
			if(null != p_owner._trigger_skill &&
			   false == table_buff.singleton.check_buff_condition(p_buff._info_buff.info_value_b,mgr_obj.singleton.get_obj_by_cid(p_owner._trigger_skill._target_cid)))
			{
				return;
			}
		}
		//1 시전자의 조건
		else
		{
			//시전자의 조건이 다를때 무시
			if(false == table_buff.singleton.check_buff_condition(p_buff._info_buff.info_value_b,p_owner))
				return;
		}
		
		// _value_a is used as the key of the buff to grant, not as an amount. The owner's add path
		// receives this buff's caster and skill level.
		p_owner.add_buff(p_buff._value_a,caster,p_buff._skill_level);
	}
}
