/*
 * Decides whether one avatar skill can be upgraded and should be flagged, using table data, the
 * player's server skill record and currencies. skill_setting_slot_data wraps a
 * util_skill.skill_slot_info for display values. It fetches the server skill record lazily, so
 * level checks can see a record that shows up after construction. has_notice_point chains the
 * checks and fails at the first unmet one. Level limits come from avatar grade at 10 levels per
 * grade, and costs come from table_skill_price for the next level.
 */
using UnityEngine;
using System.Collections.Generic;
using ZENVOVIA;

public class util_skill_setting
{
	public class skill_setting_slot_data
	{
		util_skill.skill_slot_info _skill_slot_info;
		FenteRio.st_skill _st_skill;
		/// <summary>
		/// Cached result of the avatar grade check; it stays null until is_avatar_grade_satisfied
		/// first runs for a non-active skill.
		/// </summary>
		System.Nullable< bool > _is_avatar_grade_satisfied;
		info_avatar _info_avatar;
		obj_container _owner_avatar;

		info_skill _info_skill;
		int _skill_index;
		e_skill_type _skill_type;

		public query_parameters _callback__skill_lv_up;
		public query_empty _callback__update_whole_skill_ui;

		/// <summary>
		/// Stops after logging when either the avatar info or the skill table entry is missing,
		/// leaving the slot info and skill record unset.
		/// </summary>
		public skill_setting_slot_data( obj_container p_orig_avatar , skill_data p_skill_data )
		{
			_skill_index = p_skill_data._id;
			_skill_type = p_skill_data._type;
			_owner_avatar = p_orig_avatar;

			_info_avatar = _owner_avatar.get_info_avatar( );
			if( null == _info_avatar )
			{
				log_reporter.ReportError( "[기획팀체크] info_avatar 없습니다. index = " + p_orig_avatar.get_avatar_table_id( ) );
				return;
			}

			_info_skill = table_skill.singleton.find_data( _skill_index );
			if( null == _info_skill )
			{
				log_reporter.ReportError( "[기획팀체크] info_skill이 없습니다. index = " + _skill_index );		return;
			}

			_skill_slot_info = new util_skill.skill_slot_info( p_orig_avatar.get_avatar_table_id( ) , _skill_index , _skill_type );

			upate_data__st_skill( );
		}

		public obj_container get_owner_avatar( )
		{
			return _owner_avatar;
		}

		/// <summary>
		/// Fetches the record from the shared user_info only while none is held. Once found it is
		/// reused and passed to the slot info, so both report the same level.
		/// </summary>
		void upate_data__st_skill( )
		{
			if( null != _st_skill )
				return;

			_st_skill = FenteRio.web.singleton._user_info.get_st_skill( ( uint )_skill_index );
			_skill_slot_info.set_st_skill( _st_skill );
		}

		public int get_owner_avatar_index( )
		{
			return _skill_slot_info._owner_avatar_index;
		}

		public int get_skill_index( )
		{
			return _skill_index;
		}

		public e_skill_type get_skill_type( )
		{
			return _skill_type;
		}

		public string get_name( )
		{
			return _skill_slot_info.get_skill_name( );
		}

		public util_skill.skill_slot_info get_skill_slot_info( )
		{
			return _skill_slot_info;
		}

		/// <summary>
		/// Refreshes the record first, so a skill learned after construction is picked up; without
		/// a record the level is 1.
		/// </summary>
		public int get_level( )
		{
			upate_data__st_skill( );

			if( null == _st_skill )
				return 1;

			return ( int )_st_skill._level;
		}

		public bool is_player_level_satisfied( )
		{
			return true;
		}

		/// <summary>
		/// Compares the next level's cost with the player's coin; for example, a cost of 500 with
		/// 499 coin fails.
		/// </summary>
		public bool is_cost_satisfied( )
		{
			int cost = get_upgrade_cost( );

			return ( cost <= ( int )FenteRio.web.singleton._user_info._coin );
		}

		/// <summary>
		/// True at levels 10, 20, 30 and so on, the last level of each grade.
		/// </summary>
		public bool is_max_skill_level_in_this_skill_grade( )
		{
			int skill_level = get_level( );
			return ( 0 == skill_level % 10 );
		}

		/// <summary>
		/// The result depends only on the level and the avatar-grade limit, so it matches
		/// is_max_skill_level_in_this_avatar_grade.
		/// </summary>
		public bool is_max_skill_grade( )
		{
			int skill_grade = _skill_slot_info.get_skill_grade( );
			int max_skill_level = get_max_skill_level_in_this_avatar_grade( );

			// Compares the skill level with the level limit: with avatar grade 3 the limit is 30.
			return ( max_skill_level <= get_level( ) );
		}

		/// <summary>
		/// An avatar of grade 5 allows skill levels up to 50.
		/// </summary>
		public int get_max_skill_level_in_this_avatar_grade( )
		{
			int avatar_grade = _info_avatar.info_grade;

			return ( 10 * avatar_grade );
		}

		public bool is_max_skill_level_in_this_avatar_grade( )
		{
			return ( get_max_skill_level_in_this_avatar_grade( ) <= get_level( ) );
		}

		/// <summary>
		/// Non-weapon skills always pass; a weapon skill needs an equipped weapon that is exclusive
		/// to the owner avatar.
		/// </summary>
		public bool is_weapon_skill_satisfied( )
		{
			switch( _skill_type )
			{
			case e_skill_type.weapon :
				break;
			default :
				return true;
			}

			char_item equipped_weapon = _owner_avatar.get_equip_weapon( );
			if( null == equipped_weapon ||
			   false == equipped_weapon.is_exclusive_weapon( _owner_avatar.get_info_avatar( ) ) )
				return false;

			return true;
		}

		/// <summary>
		/// Active skills always pass. For other types, the first avatar in the owner's group with a
		/// positive skill index for this type sets the needed grade: needed grade 3 with owner
		/// grade 2 gives false. With no match or no group list the result stays false. The result
		/// is cached, and p_needed_grade is written only on the first call that computes it.
		/// </summary>
		public bool is_avatar_grade_satisfied( ref int p_needed_grade )
		{
			switch( _skill_type )
			{
			case e_skill_type.active :
				return true;
			default :
				break;
			}

			if( false == _is_avatar_grade_satisfied.HasValue )
			{
				_is_avatar_grade_satisfied = false;

				if( null != _info_avatar )
				{
					List< info_avatar > avatars = util_avatar.find_info_avatar_list_in_same_group( _skill_slot_info._owner_avatar_index );
					if( null != avatars )
					{
						// 스킬을 가지고 있는 자식 캐릭터중에, 제일 낮은 등급을 구한다.
						int grade_avatar_with_skill = -1;

						for( int i = 0; i < avatars.Count; ++i )
						{
							info_avatar avatar = avatars[ i ];
							if( null == avatar )
								continue;

							int skill_index = avatar.get_skill_index( _skill_type );
							if( 0 >= skill_index )
								continue;

							grade_avatar_with_skill = avatar.info_grade;
							break;
						}

						if( 0 < grade_avatar_with_skill )
						{
							p_needed_grade = grade_avatar_with_skill;

							// 스킬을 가지고 있는 자식 캐릭터의 등급을 충족했는지를 검사한다.
							if( grade_avatar_with_skill <= _info_avatar.info_grade )
								_is_avatar_grade_satisfied = true;
						}
					}
				}
			}

			return _is_avatar_grade_satisfied.Value;
		}

		/// <summary>
		/// Looks up the price of the next level by equip type, so a level 4 skill is priced at
		/// level 5.
		/// </summary>
		public int get_upgrade_cost( )
		{
			int skill_level__next = get_level( ) + 1;
			int cost = table_skill_price.singleton.get_cost( _skill_slot_info.get_skill_type( ) , skill_level__next );
			return cost;
		}

		/// <summary>
		/// A next-level cost of zero or less means there is no further level to buy.
		/// </summary>
		public bool is_upgradable_skill( )
		{
			int skill_level__next = get_level( ) + 1;
			int cost = table_skill_price.singleton.get_cost( _skill_slot_info.get_skill_type( ) , skill_level__next );
			return ( 0 < cost );
		}

		/// <summary>
		/// Player level the table requires for the next skill level.
		/// </summary>
		public int get_restrict_player_level( )
		{
			int skill_level__next = get_level( ) + 1;
			int restrict_level = table_skill_price.singleton.get_restrict_level( _skill_slot_info.get_skill_type( ) , skill_level__next );

			return restrict_level;
		}

		public string get_type_string( )
		{
			return _skill_slot_info.get_skill_type_name( );
		}

		public Color get_type_color( )
		{
			return _skill_slot_info.get_skill_type_color( );
		}

		public ZENVOVIA.e_skill_equip get_type( )
		{
			return _skill_slot_info.get_skill_type( );
		}

		/// <summary>
		/// Each condition must hold in turn: below the level limit, a priced next level, enough
		/// coin, at least one skill point, the weapon rule, the avatar grade rule and the player
		/// level rule.
		/// </summary>
		public bool has_notice_point( )
		{
			if( true == is_max_skill_grade( ) )
				return false;

			if( false == is_upgradable_skill( ) )
				return false;

			if( false == is_cost_satisfied( ) )
				return false;

			int sp = ( int )FenteRio.web.singleton._user_info._game_coin_mng.get_game_coin( "SP" )._count;
			if( 0 >= sp )
				return false;

			if( false == is_weapon_skill_satisfied( ) )
				return false;

			int needed_avatar_grade = 0;
			if( false == is_avatar_grade_satisfied( ref needed_avatar_grade ) )
				return false;

			if( false == is_player_level_satisfied( ) )
				return false;

			return true;
		}
	}
}
