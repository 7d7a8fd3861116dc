/*
 * Edits and reads party slots held in a user_info, with behavior set by whichever set_data method
 * ran last. Each public party method dispatches on _data_type to a normal or a
 * personal_siege_plunder variant. The normal variants change, in place, the st_party arrays that
 * util_st_party returns for a team index. Until a set_data method runs, _data_type holds its
 * default user_info_normal and _user_info is null. The retrieval methods then fall back to an
 * empty string, false or level 1.
 */
using UnityEngine;
using FenteRio;

public class util_server_data_avatar
{
	/// <summary>
	/// Chooses which variant the party methods dispatch to.
	/// </summary>
	public enum e_data_type
	{
		user_info_normal ,
		user_info_personal_siege_plunder ,
	}

	public user_info _user_info;
	e_data_type _data_type;

	// constructors

	public util_server_data_avatar( ) { }

	// mutator

	public void set_data__user_info( user_info p_user_info )
	{
		_data_type = e_data_type.user_info_normal;
		_user_info = p_user_info;
	}

	public void set_data__user_info__personal_siege_plunder( user_info p_user_info )
	{
		_data_type = e_data_type.user_info_personal_siege_plunder;
		_user_info = p_user_info;
	}

	public void add_avatar_to_party( int p_team_index , int p_team_slot_index , string p_avatar_db_id )
	{
		switch( _data_type )
		{
		case e_data_type.user_info_normal :
			add_avatar_to_party__normal( p_team_index , p_team_slot_index , p_avatar_db_id );
			break;
		case e_data_type.user_info_personal_siege_plunder :
			add_avatar_to_party__personal_siege_plunder( p_team_index , p_team_slot_index , p_avatar_db_id );
			break;
		}
	}

	/// <summary>
	/// Writes the db id into the slot after padding the slot array with empty strings. For example,
	/// Count 2 and slot 4 give lack_count 4 - 2 + 1 = 3, so Count becomes 5, slot 4 is set and
	/// slots 2 and 3 stay empty.
	/// </summary>
	void add_avatar_to_party__normal( int p_team_index , int p_team_slot_index , string p_avatar_db_id )
	{
		st_party st_party = util_st_party.get_st_party_from_user_info( _user_info , p_team_index );
		if( null == st_party )
			return;

		if( st_party._array.Count <= p_team_slot_index )
		{
			int lack_count = p_team_slot_index - st_party._array.Count + 1;
			for( int i = 0; i < lack_count; ++i )
				st_party._array.Add( string.Empty );
		}

		st_party._array[ p_team_slot_index ] = p_avatar_db_id;
	}

	void add_avatar_to_party__personal_siege_plunder( int p_team_index , int p_team_slot_index , string p_avatar_db_id )
	{
	}

	public void delete_avatar_from_party( int p_team_index , int p_team_slot_index )
	{
		switch( _data_type )
		{
		case e_data_type.user_info_normal :
			delete_avatar_from_party__normal( p_team_index , p_team_slot_index );
			break;
		case e_data_type.user_info_personal_siege_plunder :
			delete_avatar_from_party__personal_siege_plunder( p_team_index , p_team_slot_index );
			break;
		}
	}

	/// <summary>
	/// Clears a slot by writing an empty string instead of removing it, so later slots keep their
	/// indices; a slot past the end of the array is logged and ignored.
	/// </summary>
	void delete_avatar_from_party__normal( int p_team_index , int p_team_slot_index )
	{
		st_party st_party = util_st_party.get_st_party_from_user_info( _user_info , p_team_index );
		if( null == st_party )
			return;

		if( st_party._array.Count <= p_team_slot_index )
		{
			log_reporter.ReportError( "there is no team member in slot index = " + p_team_slot_index );
			return;
		}

		st_party._array[ p_team_slot_index ] = string.Empty;
	}

	void delete_avatar_from_party__personal_siege_plunder( int p_team_index , int p_team_slot_index )
	{
	}

	public void swap_party_data( int p_from_team_index , int p_from_team_slot_index , int p_to_team_index , int p_to_team_slot_index )
	{
		switch( _data_type )
		{
		case e_data_type.user_info_normal :
			swap_party_data__normal( p_from_team_index , p_from_team_slot_index , p_to_team_index , p_to_team_slot_index );
			break;
		case e_data_type.user_info_personal_siege_plunder :
			swap_party_data__personal_siege_plunder( p_from_team_index , p_from_team_slot_index , p_to_team_index , p_to_team_slot_index );
			break;
		}
	}

	/// <summary>
	/// Exchanges two slot values, which may lie in the same party. Both slot indices must already
	/// exist, because no padding is done here and the list indexer throws on an out-of-range index.
	/// </summary>
	void swap_party_data__normal( int p_from_team_index , int p_from_team_slot_index , int p_to_team_index , int p_to_team_slot_index )
	{
		st_party to_st_party = util_st_party.get_st_party_from_user_info( _user_info , p_to_team_index );
		if( null == to_st_party )
			return;

		st_party from_st_party = util_st_party.get_st_party_from_user_info( _user_info , p_from_team_index );
		if( null == from_st_party )
			return;

		string to_avatar_db_id = to_st_party._array[ p_to_team_slot_index ];
		string from_avatar_db_id = from_st_party._array[ p_from_team_slot_index ];

		to_st_party._array[ p_to_team_slot_index ] = from_avatar_db_id;
		from_st_party._array[ p_from_team_slot_index ] = to_avatar_db_id;
	}

	void swap_party_data__personal_siege_plunder( int p_from_team_index , int p_from_team_slot_index , int p_to_team_index , int p_to_team_slot_index )
	{
	}
	// retriever

	public bool is_delegate_avatar( string p_db_id )
	{
		// The comparison is by string value against the player's delegate avatar id.
		if( null == _user_info )
			return false;

		return ( _user_info._st_player._delegate_avatar_id == p_db_id );
	}

	public string get_user_account_id( )
	{
		if( null == _user_info )
			return string.Empty;

		return _user_info._account_id;
	}

	public string get_user_aid( )
	{
		if( null == _user_info )
			return string.Empty;

		return _user_info._aid;
	}

	public int get_skill_level( int p_skill_table_index )
	{
		// Level 1 is the fallback both when no user info is set and when the player has no record
		// for this skill table index.
		if( null == _user_info )
			return 1;

		FenteRio.st_skill st_skill = _user_info.get_st_skill( ( uint )p_skill_table_index );
		if( null == st_skill )
			return 1;

		return ( int )st_skill._level;
	}
}
