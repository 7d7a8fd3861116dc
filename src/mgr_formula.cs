/*
 * Computes combat damage and the chance rolls behind it, and picks text colour codes for damage
 * numbers. calc_damage is the entry point: it refreshes both sides' buffs, then combines
 * find_multiple_element, calc_hit_rate, check_critical and calc_lvl_correction with defence and
 * buff adjustments. Rates from obj_stat are mostly per-thousand values, and the critical, defence
 * and dodge curves share one shape, x / (x + weight * level + correction) * 1000, with two
 * constants from table_common. The colour helpers return strings from the string tables by damage
 * type or element.
 */
using UnityEngine;
using ZENVOVIA;

public class mgr_formula : MonoBehaviour
{
	private static mgr_formula m_singleton;

	public Vector3 _v_amount = new Vector3(1.0f, 1.0f, 1.0f);

	//----------------------------------------------

	public static mgr_formula singleton
	{
		get
		{
			return m_singleton;
		}			
	}

	//----------------------------------------------

	private void Awake()
	{
		m_singleton = this;
	}

	// Use this for initialization
	private void Start()
	{
	}

	private void Update()
	{
	}

	/// <summary>
	/// Returns base damage plus extra physical and magical damage, or 0 for null inputs, self-hits
	/// and non-enemies. When p_calc_ext is true, the caller's p_hit_rate and p_damage_type are used
	/// as given; otherwise they are rolled here and p_damage_type is written back.
	/// </summary>
	public int calc_damage(obj_container p_attacker, obj_container p_victim, bool p_calc_ext, bool p_hit_rate, ref e_damage p_damage_type)
	{
		if (null == p_attacker) {
			return 0;
		}
		if (null == p_victim)
		{
			return 0;
		}

		info_avatar _z_att_info = p_attacker.get_info_avatar();
		if (null == _z_att_info)
		{
			return 0;
		}
		info_avatar _z_vic_info = p_victim.get_info_avatar();
		if (null == _z_vic_info)
		{
			return 0;
		}

		// Buffs of both sides are recalculated before the self and enemy checks, so this runs even
		// for calls that then return 0.
		p_attacker.recalc_buff_all();
		p_victim.recalc_buff_all();

		obj_stat _z_stat_attacker = p_attacker._stat;
		obj_stat _z_stat_victim = p_victim._stat;

		if (p_attacker == p_victim || !p_attacker.is_enemy(p_victim))
			return 0;

		float _z_ele = find_multiple_element(p_attacker, p_victim);

		int _z_def = 0;

		// Extra damage is clamped at zero so that a negative stat cannot reduce the total.
		float _z_add_phy = _z_stat_attacker._stat_result._add_phy_damage;
		float _z_add_mag = _z_stat_attacker._stat_result._add_mag_damage;

		if (_z_add_phy < 0)
			_z_add_phy = 0;
		if (0 > _z_add_mag)
			_z_add_mag = 0;

		// A result below zero means no invincibility. 0 cancels both extra damages, 1 only the
		// physical one, 2 only the magical one.
		int _flg = p_victim.check_invincible(p_attacker);

		if (-1 < _flg)
		{
			if (_flg == 0) { _z_add_phy = 0.0f; _z_add_mag = 0.0f; }
			else if (_flg == 1) { _z_add_phy = 0.0f; }
			else if (_flg == 2) { _z_add_mag = 0.0f; }
		}

		// Base damage is computed when the victim is not invincible, or when a positive flag
		// differs from the attacker's attack type as an int. A flag of 0 skips base damage
		// entirely, leaving only extra damage.
		if (0 > _flg || (0 < _flg && (int)p_attacker.get_atk_type() != _flg))
		{
			bool _z_hit = p_hit_rate;

			// On a miss the critical roll is skipped, so p_damage_type keeps whatever value the
			// caller passed in.
			if (!p_calc_ext)
			{
				_z_hit = calc_hit_rate(p_attacker, p_victim);

				if (_z_hit)
				{
					p_damage_type = check_critical(p_attacker, p_victim);
				}
			}

			// Example: atk 100, atk_rate 200 (per thousand) gives 120; victim damage_rate 0 and
			// element 0.5 give 120 * 1 * 1.5 = 180.
			float _z_attack		= _z_stat_attacker._stat_result._atk * (1.0f + (_z_stat_attacker._stat_result._atk_rate * 0.001f)) * (1.0f + _z_stat_victim._stat_result._damage_rate) * (1.0f + _z_ele);
			float _z_minimum	= (float)table_common.singleton.get_constant(e_constant.CONSTANT_PVE_DAMAME_LEVELGAP_CORRECTION);
			// Scales the attack by the level gap, floored by the table constant passed as the
			// minimum.
			float _z_correct	= calc_lvl_correction(p_attacker.get_lvl(), p_victim.get_lvl(), _z_minimum);

			_z_def = (int)(_z_attack * _z_correct);

			if (p_damage_type == e_damage.CRITICAL)
			{
				float _z_add_critical_dam		= p_attacker._stat._stat_result._critical_damage;
				float _z_vic_lvl				= (float)p_victim.get_lvl();
				float _z_constant_weighth		= (float)table_common.singleton.get_constant(e_constant.CONSTANT_CALC_HIT_RATE_LEVEL_WEIGHT);
				float _z_constant_correction	= (float)table_common.singleton.get_constant(e_constant.CONSTANT_CALC_HIT_RATE_LEVEL_CORRECTION);

				float _z_calc = 1;

				// Example: critical damage 100 with weight * victim level + correction = 100 gives
				// 100 / 200 * 1000 = 500, so the next line multiplies damage by 1.5.
				float _z_calc_result = _z_add_critical_dam / (_z_calc * _z_add_critical_dam + _z_constant_weighth * _z_vic_lvl + _z_constant_correction) * 1000.0f;

				_z_def = (int)(_z_def * (1.0f * 1000 + _z_calc_result) / 1000);
			}

			bool _z_ignore_pdef		= false;
			bool _z_ignore_mdef		= false;

			// buff reform
			obj_buff _z_buff = p_victim.find_buff(e_buff.AF_IGNORE_DEF, 0);

			if(null != _z_buff)
			{
				bool _z_type_chk = false;

				// A non-positive _value_a applies the buff to every attack. Above 5 it applies
				// only when the element bonus is positive; otherwise it applies when it equals the
				// attacker's element as an int.
				if (0 < _z_buff._value_a)
				{
					if (5 < _z_buff._value_a)
					{
						if (0 < _z_ele) { _z_type_chk = true; }
					}
					else if ((int)_z_att_info.info_element == _z_buff._value_a) { _z_type_chk = true; }
				}
				else { _z_type_chk = true; }

				if (_z_type_chk)
				{
					// _value_b selects what is ignored: 0 both defences, 1 physical only, 2
					// magical only.
					if (_z_buff._value_b == 0)
					{
						_z_ignore_pdef = true; _z_ignore_mdef = true;
					}
					else if (_z_buff._value_b == 1)
					{
						_z_ignore_pdef = true;
					}
					else if (_z_buff._value_b == 2)
					{
						_z_ignore_mdef = true;
					}
				}
			}

			if (p_attacker.get_atk_type() == e_atk.PHYSIC)
			{
				if (!_z_ignore_pdef)
				{
					float _z_vic_def = p_victim._stat._stat_result._phy_def;

					if (0 > _z_vic_def)
						_z_vic_def = 0;

					float _z_atk_lvl				= p_attacker.get_lvl();
					float _z_constant_weighth		= (float)table_common.singleton.get_constant(e_constant.CONSTANT_CALC_HIT_RATE_LEVEL_WEIGHT);
					float _z_constant_correction	= (float)table_common.singleton.get_constant(e_constant.CONSTANT_CALC_HIT_RATE_LEVEL_CORRECTION);

					float _z_calc = 1;
					// Example: defence 100 with weight * attacker level + correction = 300 gives
					// 250, so damage is multiplied by 0.75. In PvP the 0.6 scaling makes it 150,
					// giving 0.85.
					float _z_calc_result			= _z_vic_def / (_z_calc * _z_vic_def + _z_constant_weighth * _z_atk_lvl + _z_constant_correction) * 1000.0f;

					if (mgr_utill_ref.is_pvp_contents())
						_z_calc_result = _z_calc_result * 0.6f;

					_z_def = (int)(_z_def * (1.0f * 1000 - _z_calc_result) / 1000);
				}
			}
			else
			{
				if (!_z_ignore_mdef)
				{
					float _z_vic_def = p_victim._stat._stat_result._mag_def;

					if (0 > _z_vic_def)
						_z_vic_def = 0;

					float _z_atk_lvl				= p_attacker.get_lvl();
					float _z_constant_weighth		= (float)table_common.singleton.get_constant(e_constant.CONSTANT_CALC_HIT_RATE_LEVEL_WEIGHT);
					float _z_constant_correction	= (float)table_common.singleton.get_constant(e_constant.CONSTANT_CALC_HIT_RATE_LEVEL_CORRECTION);

					float _z_calc = 1;

					float _z_calc_result = _z_vic_def / (_z_calc * _z_vic_def + _z_constant_weighth * _z_atk_lvl + _z_constant_correction) * 1000.0f;

					if (mgr_utill_ref.is_pvp_contents())
						_z_calc_result = _z_calc_result * 0.6f;

					_z_def = (int)(_z_def * (1.0f * 1000 - _z_calc_result) / 1000);
				}
			}

			// A miss still deals damage, halved by the right shift, after every other modifier
			// above.
			if (!_z_hit)
			{
				_z_def = _z_def >> 1;
			}

			// reduce_damage_rate is per thousand: 100 removes 10% of the damage.
			_z_def -= (int)(_z_def * _z_stat_victim._stat_result._reduce_damage_rate * 0.001f);

			// Called on the attacker's stat with the final base damage, before extra damage is
			// added.
			_z_stat_attacker.calc_hp_from_dam(_z_def);
		}

		int _z_add_damage = 0;
		bool _z_p_skip = false;
		bool _z_m_skip = false;

		// The same 0/1/2 pattern as invincibility, applied to extra damage whether or not base
		// damage was computed.
		_flg = p_victim.check_ignore_skill_damage(p_attacker);
		if (-1 < _flg)
		{
			if (_flg == 0) { _z_p_skip = true; _z_m_skip = true; }
			else if (_flg == 1) { _z_p_skip = true; }
			else if (_flg == 2) { _z_m_skip = true; }
		}

		// Extra damage is scaled by the element multiplier but not by hit, critical, defence or
		// level.
		if (0 < _z_add_phy && !_z_p_skip)
		{
			_z_add_damage += (int)(_z_add_phy * (1.0f + _z_ele));
		}

		if (0 < _z_add_mag && !_z_m_skip)
		{
			_z_add_damage += (int)(_z_add_mag * (1.0f + _z_ele));
		}

		return _z_def + _z_add_damage;
	}

	public float find_multiple_element(obj_container _attacker, obj_container _victim)
	{
		float _z_ele = 0.0f;

		// A positive table value gets the attacker's per-thousand element bonus added: 0.3 with a
		// bonus of 200 gives 0.5. A negative value is kept unchanged, and zero stays 0.
		float _z_elem = table_avatar.singleton.find_element(_attacker.get_info_avatar().info_element, _victim.get_info_avatar().info_element);

		if (0.0f < _z_elem)
		{
			_z_ele = _z_elem + _attacker._stat._stat_result._multiple_element * 0.001f;
		}
		else if (0.0f > _z_elem)
		{
			_z_ele = _z_elem;
		}

		return _z_ele;
	}

	public float calc_lvl_correction(int p_atk_lvl, int p_vic_lvl, float p_min)
	{
		// The gap is victim level minus attacker level, so a stronger victim lowers the result and
		// a weaker one raises it.
		float _z_correction = (float)((p_vic_lvl - p_atk_lvl) * table_common.singleton.get_constant(e_constant.CONSTANT_MIN_PVE_LEVELGAP_CORRECTION));
		float _z_result = (float)(1.0 - (_z_correction * table_common.singleton.get_constant(e_constant.CONSTANT_PVE_LEVELGAP_WEIGHT)));

		// The result is clamped to the range [p_min, 1]. If the product of the two constants is
		// 0.05 and the victim is 4 levels higher, the result is 0.8.
		if (1.0f < _z_result)
		{
			return 1.0f;
		}
		else
		{
			if (_z_result < p_min) { return p_min; }
		}

		return _z_result;
	}

	public e_damage check_critical(obj_container p_attacker, obj_container p_victim)
	{
		float p_cri_rate		= p_attacker._stat._stat_result._critical_rate;
		float p_vic_lvl			= (float)p_victim.get_lvl();
		float p_constant1		= (float)table_common.singleton.get_constant(e_constant.CONSTANT_CALC_HIT_RATE_LEVEL_WEIGHT);
		float p_constant2		= (float)table_common.singleton.get_constant(e_constant.CONSTANT_CALC_HIT_RATE_LEVEL_CORRECTION);

		float _z_calc = 1;

		// Critical chance per thousand, reduced by the victim's level: a rate of 100 against
		// weight * level + correction = 900 gives 100.
		int _z_calc_intp		= (int)(p_cri_rate / (_z_calc * p_cri_rate + p_constant1 * p_vic_lvl + p_constant2) * 1000.0f);

		int _z_hit				= RandFuncs.RndRange(1001);

		if (_z_hit < _z_calc_intp) { return e_damage.CRITICAL; }

		return e_damage.NORMAL;
	}

	//	몬스터나 유저의 각각의 회피율/명중률을 받아다가서...
	//	true 면 명중.. (회피에게 실패한거쥬....;;;)
	public bool calc_hit_rate(obj_container p_attacker, obj_container p_victim)
	{
		obj_stat _z_stat_attacker	= p_attacker._stat;
		obj_stat _z_stat_victim		= p_victim._stat;

		float _z_vic_dodge	= _z_stat_victim._stat_result._dodge_rate;
		float _z_att_dodge	= _z_stat_attacker._stat_result._hit_rate;

		// Dodge is the victim's dodge rate minus the attacker's hit rate; a value of zero or less
		// always hits.
		float _z_calc		= _z_vic_dodge - _z_att_dodge;

		//	일단 회피율이 0이거나 마이너스면 true(명중)
		if (0 >= _z_calc) { return true; }

		if (0 < _z_calc)
		{
			// Converts the dodge excess to a per-thousand chance that shrinks as the attacker's
			// level rises.
			int _z_calc_intp = (int)(_z_calc / (1.0 * _z_calc + table_common.singleton.get_constant(e_constant.CONSTANT_CALC_HIT_RATE_LEVEL_WEIGHT) * p_attacker.get_lvl() + table_common.singleton.get_constant(e_constant.CONSTANT_CALC_HIT_RATE_LEVEL_CORRECTION)) * 1000.0f);

			int _z_hit = RandFuncs.RndRange(1001);

			//	랜덤값이 계산된 회피율보다 적으면 회피(false)
			if (_z_hit < _z_calc_intp) { return false; }
		}

		return true;
	}

	public string get_color_dmg(obj_container p_con, e_damage p_damage_type, e_damage_desc p_desc)
	{
		System.String _z_col;

		// A critical hit uses a colour string from table_string, ahead of the heal and default
		// colours.
		if (p_damage_type == e_damage.CRITICAL) {
			_z_col = table_string.singleton.get_string_by_key(60000064);
		}
		else if (p_desc == e_damage_desc.UP_HP)
		{
			_z_col = table_coding_string.singleton.get_coding_string(e_coding_string.GREEN_COLOR);
		}
		else {
			_z_col = table_coding_string.singleton.get_coding_string(e_coding_string.WHITE_COLOR);
		}

		return _z_col;
	}

	public string get_color_element(obj_container p_con, e_damage p_damage_type, e_elem p_ele)
	{
		if (p_damage_type == e_damage.CRITICAL)
		{
			return table_string.singleton.get_string_by_key(60000064);
		}

		System.String _z_col = table_coding_string.singleton.get_coding_string(e_coding_string.WHITE_COLOR);

		// Elements not listed keep the white colour set above.
		if (p_ele == e_elem.FIRE)
		{
			_z_col = table_coding_string.singleton.get_coding_string(e_coding_string.RED_COLOR);
		}
		else if (p_ele == e_elem.WATER)
		{
			_z_col = table_coding_string.singleton.get_coding_string(e_coding_string.BLUE_COLOR);
		}
		else if (p_ele == e_elem.WOOD)
		{
			_z_col = table_coding_string.singleton.get_coding_string(e_coding_string.GREEN_COLOR);
		}
		else if (p_ele == e_elem.LIGHT)
		{
			_z_col = table_coding_string.singleton.get_coding_string(e_coding_string.YELLOW_COLOR);
		}
		else if (p_ele == e_elem.DARK)
		{
			_z_col = table_coding_string.singleton.get_coding_string(e_coding_string.PURPLE_COLOR);
		}

		return _z_col;
	}
}
