/*
 * Static helpers read skill table data for display: names, icon sprites, descriptions and whether
 * an avatar has a skill worth flagging. skill_slot_info holds one slot's table entry, an optional
 * server skill record and a click target. From these it derives level, grade, type text and color.
 * The level falls back to 1 when no server record is set. has_noticable_skill builds
 * util_skill_setting.skill_setting_slot_data objects, and each of these wraps its own
 * skill_slot_info.
 */
using UnityEngine;
using FenteRio;
using System.Collections.Generic;
using ZENVOVIA;

public class util_skill
{
	#region functions [ get_skill info ]

	public static string get_skill_name( int p_skill_index )
	{
		info_skill info_skill = table_skill.singleton.find_data( p_skill_index );
		if( null == info_skill )
			return string.Empty;

		return info_skill.get_skill_name( );
	}

	/// <summary>
	/// An unknown skill leaves the sprite unchanged. A missing atlas leaves the atlas null and the
	/// old sprite name in place, because the name is set only after the atlas check.
	/// </summary>
	public static void get_skill_sprite( int p_skill_index , ref UISprite p_sprite )
	{
		info_skill info_skill = table_skill.singleton.find_data( p_skill_index );
		if( null == info_skill )
			return;

		int id_info_atlas_ui = info_skill.info_atlas;
		p_sprite.atlas = mgr_gui.singleton.get_ui_atlas( id_info_atlas_ui );
		if( null == p_sprite.atlas )
		{
			log_reporter.ReportError( string.Format( "fail to get ui atlas. id = {0}." , id_info_atlas_ui ) );
			return;
		}
		p_sprite.spriteName = info_skill.info_icon;
	}

	// diff

	public static string get_skill_desc_diff__from_info_skill( info_skill p_info_skill , int p_skill_level__prev , int p_skill_level__next )
	{
		if( null == p_info_skill )
			return string.Empty;

		string desc_diff = string.Empty;

		bool is_desc_diff_needed = true;
		string msg_add = string.Empty;

		return desc_diff;
	}
	#endregion

	#region functions [ skill desc ]

	public static string get_skill_desc__from_info_skill( info_skill p_info_skill , int p_skill_level )
	{
		if( null == p_info_skill )
			return string.Empty;

		string desc = string.Empty;

		return desc;
	}
	#endregion

	#region functions [ noticable skill ]

	/// <summary>
	/// Returns false at once when the player holds no skill points under the "SP" game coin.
	/// Otherwise it checks each skill of the avatar with a positive id and stops at the first whose
	/// has_notice_point is true. p_avatar and its info_avatar must not be null.
	/// </summary>
	public static bool has_noticable_skill( obj_container p_avatar )
	{
		int sp = ( int )FenteRio.web.singleton._user_info._game_coin_mng.get_game_coin( "SP" )._count;
		if( 0 >= sp )
			return false;

		info_avatar info = p_avatar.get_info_avatar( );

		List< skill_data > skill_data_list = info.get_skill_data_list( );
		if( null == skill_data_list ||
		   0 >= skill_data_list.Count )
			return false;

		List< util_skill_setting.skill_setting_slot_data > skill_setting_slot_data_list = new List< util_skill_setting.skill_setting_slot_data >( );

		for( int i = 0; i < skill_data_list.Count; ++i )
		{
			skill_data skill_data = skill_data_list[ i ];
			if( null == skill_data ||
			    0 >= skill_data._id )
				continue;

			util_skill_setting.skill_setting_slot_data skill_setting_slot_data = new util_skill_setting.skill_setting_slot_data( p_avatar , skill_data );
			if( false == skill_setting_slot_data.has_notice_point( ) )
				continue;

			return true;
		}

		return false;
	}
	#endregion

	#region container class

	/// <summary>
	/// The table entry is looked up once in the constructor; the server skill record and click
	/// target are supplied afterwards through setters.
	/// </summary>
	public class skill_slot_info
	{
		string _on_click_funcion_name = string.Empty;
		public int _owner_avatar_index;
		public int _skill_index;
		/// <summary>
		/// Slot category used for the type name and color, separate from the equip type that
		/// get_skill_type returns.
		/// </summary>
		public e_skill_type _skill_type;
		public int _width;
		public int _height;
		private info_skill _info_skill;
		private FenteRio.st_skill _st_skill;
		private UnityEngine.MonoBehaviour _on_click_target;

		public skill_slot_info( int p_avatar_index , int p_skill_index , e_skill_type p_skill_type )
		{
			_owner_avatar_index = p_avatar_index;
			_skill_index = p_skill_index;
			_skill_type = p_skill_type;

			_info_skill = table_skill.singleton.find_data( _skill_index );
			// A missing entry is logged, and the getters that need it then fall back to an empty
			// string or BASE.
			if( null == _info_skill )
			{
				log_reporter.ReportError( "[기획팀체크] info_skill이 없습니다. index = " + _skill_index );		return;
			}
		}

		public void set_st_skill( FenteRio.st_skill p_st_skill )
		{
			_st_skill = p_st_skill;
		}

		/// <summary>
		/// Stores a component and a method name for a click handler; both are returned unchanged by
		/// the two getters below.
		/// </summary>
		public void set_on_click_event( MonoBehaviour p_target , string p_funcion_name )
		{
			_on_click_target = p_target;
			_on_click_funcion_name = p_funcion_name;
		}

		public MonoBehaviour get_on_click_target( )
		{
			return _on_click_target;
		}

		public string get_on_click_function_name( )
		{
			return _on_click_funcion_name;
		}

		public info_skill get_info_skill( )
		{
			return _info_skill;
		}

		public ZENVOVIA.e_skill_equip get_skill_type( )
		{
			if( null == _info_skill )
				return ZENVOVIA.e_skill_equip.BASE;

			return _info_skill.info_equip_type;
		}

		public string get_skill_name( )
		{
			if( null == _info_skill )
				return string.Empty;

			return _info_skill.get_skill_name( );
		}

		/// <summary>
		/// Active, leader and passive names come from the coding string table, assistant and weapon
		/// names from get_coding_string.common, and any other type gives an empty string.
		/// </summary>
		public string get_skill_type_name( )
		{
			switch( _skill_type )
			{
			case e_skill_type.active :
				return table_coding_string.singleton.get_coding_string( ZENVOVIA.e_coding_string.ACTIVE );
			case e_skill_type.assistant :
				return get_coding_string.common.assist_skill( );
			case e_skill_type.leader :
				return table_coding_string.singleton.get_coding_string( ZENVOVIA.e_coding_string.LEADER );
			case e_skill_type.passive :
				return table_coding_string.singleton.get_coding_string( ZENVOVIA.e_coding_string.PASSIVE );
			case e_skill_type.weapon :
				return get_coding_string.common.weapon_skill( );
			default :
				return string.Empty;
			}
		}

		/// <summary>
		/// Colors come from the shared GUI manager; unlisted types get cyan.
		/// </summary>
		public Color get_skill_type_color( )
		{
			switch( _skill_type )
			{
			case e_skill_type.active :
				return mgr_gui.singleton._color_active_skill;
			case e_skill_type.assistant :
				return mgr_gui.singleton._color_assist_skill;
			case e_skill_type.leader :
				return mgr_gui.singleton._color_leader_skill;
			case e_skill_type.passive :
				return mgr_gui.singleton._color_passive_skill;
			case e_skill_type.weapon :
				return mgr_gui.singleton._color_weapon_skill;
			default :
				return Color.cyan;
			}
		}

		public string get_skill_desc( )
		{
			if( null == _info_skill )
				return string.Empty;

			int skill_level = get_skill_level( );
			return util_skill.get_skill_desc__from_info_skill( _info_skill , skill_level );
		}

		/// <summary>
		/// Level 1 applies until set_st_skill supplies a record.
		/// </summary>
		public int get_skill_level( )
		{
			int skill_level = 1;
			if( null != _st_skill )
				skill_level = ( int )_st_skill._level;
			return skill_level;
		}

		/// <summary>
		/// Every 10 levels make one grade by integer division: levels 1 to 10 give grade 1, 11 to
		/// 20 give grade 2, and 21 gives grade 3.
		/// </summary>
		public int get_skill_grade( )
		{
			int skill_level = get_skill_level( );
			int skill_grade = 1 + ( skill_level - 1 ) / 10;
			return skill_grade;
		}

		/// <summary>
		/// Copies the shared frame atlas and sprite name from the GUI manager, so every skill gets
		/// the same frame.
		/// </summary>
		public void get_skill_frame_sprite( ref UISprite p_frame_sprite )
		{
			p_frame_sprite.atlas = mgr_gui.singleton._skill_frame.atlas;
			p_frame_sprite.spriteName = mgr_gui.singleton._skill_frame.spriteName;
		}
	}
	#endregion
}
