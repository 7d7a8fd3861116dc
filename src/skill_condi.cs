using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One condition on skill use; _lst_condi and _parent let conditions form a tree.
/// </summary>
public class skill_condi : MonoBehaviour {
	
	public enum e_condi : int {
		_e_none = 0,
		_e_auto,				// 자동
		_e_auto_manual,			// 반자동
		_e_agro_full,			// 전체 어그로
		_e_agro_top,			// 어그로 탑
		_e_last_hitter,			// 마지막 타격자
		_e_agro_check,			// 상대방을 쫒아가는 상태인지
		_e_distance,			// 거리 내에 있는지
		_e_class,				// 특징에 대한 검사
		_e_hp,					// hp 검사
		_e_death,				// 살았는지 죽었는지 검사
		_e_hold_auto_manual,	// 반자동 시 홀드 조작 여부
		_e_selected_target,		// 스킬창을 연 대상 여부
		_e_friendship,			// 친밀도 레벨
		_e_manual_target,		// 수동 타겟 여부
		_e_step,				// no test of its own: matches through its children
	}
	public enum e_operator : int {
		_e_none = 0,
		_e_equals,				// ==
		_e_greater_than,		// >
		_e_less_than,			// <
		_e_greater_than_or_equal,			// >=
		_e_less_than_or_equal,			// <=
		_e_sort_descending,		// grade sort descending
		_e_sort_ascending,		// grade sort ascending
	}

	public enum e_target : int {
		_e_none = 0,
		_e_self,				// 시전자 자신
		_e_enemy,				// 상대방
		_e_party,				// 파티 멤버 (몬스터 한정)
		_e_condi_selected,		// 제한 스킬인 경우 스킬창을 연 대상
	}
	
	public e_condi	_condi;						// 체크 대상
	public e_operator _op;						// 체크 옵션
	public e_target _target;					// 체크 대상
	public ZENVOVIA.e_class _value_class;			// 체크할 값 ( 클래스 형식 )
	public bool		_b_dead;					// 죽었는지 안죽었는지에 대한 설정값
	public bool		_b_value;					// 체크할 값에 대한 true false 값
	public bool		_b_percent;					// _value_a가 퍼센트인지
	public bool		_b_skill_dist;				// 스킬 거리 측정
	public float	_value_a;					// 체크할 값 입력 a
	public float	_value_b;					// 체크할 값 입력 b
	public StateID	_state_id;					// 체크할 상태값 id
	public int		_buff_id;					// 버프 id
	public int		_skill_id;					// 스킬 id
	public bool		_sub_skill;					// sub  스킬인가 아닌가?
	public List<skill_condi> _lst_condi = new List<skill_condi>();
	public skill_condi _parent;

	/// <summary>
	/// Applies _op as "p_a op p_b". Any other operator, including _e_none and the two sort
	/// operators, always yields false.
	/// </summary>
	public bool check_value( int p_a, int p_b )
	{
		bool b_ret = false;
		if( e_operator._e_equals == _op )
		{
			if( p_a == p_b )
			{
				b_ret = true;
			}
		}
		else if( e_operator._e_greater_than == _op )
		{
			if( p_a > p_b )
			{
				b_ret = true;
			}
		}
		else if( e_operator._e_less_than == _op )
		{
			if( p_a < p_b )
			{
				b_ret = true;
			}
		}
		else if( e_operator._e_greater_than_or_equal == _op )
		{
			if( p_a >= p_b )
			{
				b_ret = true;
			}
		}
		else if( e_operator._e_less_than_or_equal == _op )
		{
			if( p_a <= p_b )
			{
				b_ret = true;
			}
		}
		return b_ret;
	}

	/// <summary>
	/// Float form of check_value: equality uses Mathf.Approximately, so values within a tiny
	/// relative tolerance count as equal, and &gt;= and &lt;= accept that same near-equality.
	/// </summary>
	public bool check_value( float p_a, float p_b )
	{
		bool b_ret = false;
		if( e_operator._e_equals == _op )
		{
			// A plain == would fail on values such as 0.1f+0.2f versus 0.3f because of float
			// rounding.
			if( Mathf.Approximately(p_a, p_b))
			{
				b_ret = true;
			}
		}
		else if( e_operator._e_greater_than == _op )
		{
			if( p_a > p_b )
			{
				b_ret = true;
			}
		}
		else if( e_operator._e_less_than == _op )
		{
			if( p_a < p_b )
			{
				b_ret = true;
			}
		}
		else if( e_operator._e_greater_than_or_equal == _op )
		{
			if( p_a > p_b || Mathf.Approximately(p_a, p_b) )
			{
				b_ret = true;
			}
		}
		else if( e_operator._e_less_than_or_equal == _op )
		{
			if( p_a < p_b || Mathf.Approximately(p_a, p_b) )
			{
				b_ret = true;
			}
		}
		return b_ret;
	}

}
