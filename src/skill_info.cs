using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// table skill 의 접근용
/// 데이터 정보 저장용도
/// </summary>
public class skill_info : MonoBehaviour {

	public int 					_id = -1;
	public List<int>			_lst_ani					= new List<int>();
	public string				_pf_name					= string.Empty;
	// 액션 후딜레이(액션이 끝난 후 다음 액션을 실행시키기 까지의 대기 시간
	// 원래 localTime 이라고 되어있으나 서버에 맞추기 위해 _t_cool 로 변경)
	public float				_t_cool						= 1f;
	// 스킬 타입 type_piercing = 관통형 아닌건 전부 대인형, type_etc : 몬스터용 기타
	public int					_type						= -1;
	public bool					_b_move						= false;
	// 스킬 타겟 타입
	public e_skill_target		_type_target				= e_skill_target._e_none;
	// 스킬 시전 방향
	public e_skill_dir			_type_dir					= e_skill_dir._e_skill_pos;
	// 액션을 실행시키는 쿨타임
	public float				_time_cool					= 1.0f;
	// 스킬 범위 타입
	public e_skill_area			_e_area						= e_skill_area._e_base;
	// 액션이 실행되는 거리
	public float				_near						= 0;
	// 액션이 실행되는 거리
	public float				_far						= 0;
	/// <summary>
	/// 액션이 실행되는 시야각 (전체 시야 각에서 반 / 일반 몬스터 기준 60도에서 실행시 30 전체 시야 60, 반 30)
	/// </summary>
	public float				_fov						= 0;
	public int			 		_required_level				= -1;
	public int					_required_skill_index		= -1;
	public int					_consum_mana				= 0;
	public int					_skill_group				= -1;
	public int					_skill_slot					= -1;
	public string				_str_res					= string.Empty;
	public string				_str_res_1					= string.Empty;
	public string				_str_eff_beaten				= string.Empty;
	public string				_str_eff_hit				= string.Empty;
	public int					_idx_res					= -1;
	public e_obj_class			_e_class_code				= e_obj_class._e_none;
	// enum _e_skill_pos
	public e_skill_pos			_e_skill_pos				= e_skill_pos._e_skill_pos;
	// 이름, 설명, 분류
	public string				_str_skill_name				= string.Empty;				// 현제 사용되는 이름
	public string				_str_skill_name_en			= string.Empty;
	public string				_str_skill_name_jp			= string.Empty;
	public string				_str_skill_name_ch			= string.Empty;
	public string				_str_explain				= string.Empty;				// 현제 사용되는 설명
	public string				_str_explain_en				= string.Empty;
	public string				_str_explain_jp				= string.Empty;
	public string				_str_explain_ch				= string.Empty;
	public e_type_skill			_e_skill_type				= e_type_skill.e_passive;
	/// <summary>
	///	몬스터가 가지고 스킬의 아이콘을 특정 이미지명으로 
	///	사용하게 해야 해서 추가되었다
	///	스킬 보관 여부
	/// </summary>
	public bool					_b_store					= false;
	/// <summary>
	/// 스킬 아톨라스 이미지 이름 
	/// </summary>
	public string				_str_sprite_name			= string.Empty;
	public string				_str_atlas_name				= string.Empty;	// 몬스터용 스킬 아이콘 용
	/// <summary>
	/// 몬스터 전용 스킬 관련 데이터 필드
	/// 스킬 구입 가격
	/// 스킬 증폭 데미지
	/// 스킬 전수 확률(10점 만점준으로 처리 10점 만점에 몬스터 테이블의 레벨을 나누어서 쏜다)
	///  - 클라이언트에서는 10점 만점이라는 것만 알고 있지 실제 저장된 값에 대해서는 알지 않게 처리하자
	///  - 그리고 10/10 이어야 10/10 + 2 의 퀄리티 기대치를 가질 수 있다
	///  - 예를 들어 6/10 이면 6/10 + 2 의 퀄리티의 스킬을 받을 수 있는 것이다
	/// </summary>
	public ulong				_required_price				= 0;
	public float				_up_damage					= 25f;
	public int					_open;
	public int					_abnormal					= -1;

	public bool is_enable( obj_container p_con )
	{
		return true;
	}

	public int get_ani_idx( e_skill_ani p_ani )
	{
		// Indexes _lst_ani by the enum's integer value, so the list must hold an entry at every
		// e_skill_ani position used; otherwise this throws ArgumentOutOfRangeException.
		return _lst_ani[(int)p_ani];
	}

	/// <summary>
	/// Spawns the skill prefab and binds it to the owner and the owner's current target. Returns
	/// null when _pf_name is empty; p_con_owner must not be null.
	/// </summary>
	public trigger_skill create_trigger_skill( obj_container p_con_owner )
	{
		Transform tf_owner = null;
		// Read before the prefab check, so a null owner throws even when no prefab is set.
		tf_owner = p_con_owner.get_tf();

		if( string.IsNullOrEmpty(_pf_name) )
		{
			return null;
		}
		
		GameObject go_obj = null;
		go_obj = Instantiate(mgr_resource.singleton.Load( "prefabs", _pf_name )) as GameObject;

		// The prefab must carry a trigger_skill component, or ts is null and the next assignments
		// throw.
		trigger_skill ts = go_obj.GetComponent<trigger_skill>();
		obj_container con_target = p_con_owner.get_target();
		if( null != con_target ) {
			// With no target, _tf_target stays at whatever the prefab holds.
			ts._tf_target		= con_target.get_tf();
		}
		ts._con_owner		= p_con_owner;
		Transform tf_skill	= go_obj.transform;
		// The prefab's own rotation and position are treated as offsets local to the owner: a
		// prefab at (0,0,2) ends up 2 units in front of the owner.
		tf_skill.rotation	= tf_owner.rotation * tf_skill.rotation;
		tf_skill.position	= tf_owner.TransformPoint( tf_skill.position );
		return ts;
	}
}
