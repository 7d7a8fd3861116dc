/*
 * Wraps one st_party for slot edits and records what kind of data it holds, so edits only touch
 * slots when that kind is st_party. A wrapper built with no argument or from st_invasion.st_party
 * keeps the data type none. For such a wrapper, add and delete change no slots and swap does
 * nothing. Swapping is static and needs both wrappers to report the same data type.
 * _team_member_index records the slot of the last add and is reset to -1 by delete.
 */
using UnityEngine;
using FenteRio;

public class util_server_data_team
{
	#region enums

	/// <summary>
	/// none is 0, the value left in place by any constructor that does not set the type.
	/// </summary>
	public enum e_data_type
	{
		none = 0 ,
		st_party ,
	}
	#endregion

	#region members

	e_data_type _data_type;
	st_party _st_party;

	/// <summary>
	/// Written by add and delete only; swaps do not update it.
	/// </summary>
	int _team_member_index = -1;
	#endregion

	#region accessors

	// constructors

	public util_server_data_team( )
	{
		_data_type = e_data_type.none;
	}

	public util_server_data_team( st_party p_st_party )
	{
		_data_type = e_data_type.st_party;
		_st_party = p_st_party;
	}

	public util_server_data_team( st_invasion.st_party p_st_party )
	{

	}
	
	// retriever
	
	public e_data_type get_data_type( )
	{
		return _data_type;
	}

	public st_party get_st_party( )
	{
		return _st_party;
	}
	
	#endregion

	#region functions [ add | delete | swap ]

	/// <summary>
	/// For example, Count 1 and index 3 adds three empty entries before index 3 is set. _st_party
	/// is set only by the st_party constructor, which is the only case in which this is reached.
	/// </summary>
	void add_team_data__st_party( string p_avatar_db_id , int p_team_member_index )
	{
		// Adds empty slots until the index exists.
		while( _st_party._array.Count <= p_team_member_index )
		{
			_st_party._array.Add( string.Empty );
		}

		_st_party._array[ p_team_member_index ] = p_avatar_db_id;
	}

	public void add_team_data( string p_avatar_db_id , int p_team_member_index )
	{
		switch( _data_type )
		{
		case e_data_type.st_party :
			add_team_data__st_party( p_avatar_db_id , p_team_member_index );
			break;
		}

		// Recorded even when the data type is none and no slot was changed.
		_team_member_index = p_team_member_index;
	}

	/// <summary>
	/// Blanks the slot rather than removing it, so other members keep their indices; an index past
	/// the end of the array is logged and ignored.
	/// </summary>
	void delete_team_data__st_party( int p_team_member_index )
	{
		if( _st_party._array.Count <= p_team_member_index )
		{
			log_reporter.ReportError( "there is no team member in slot index = " + p_team_member_index );
			return;
		}

		_st_party._array[ p_team_member_index ] = string.Empty;
	}
	
	public void delete_team_data( int p_team_member_index )
	{
		switch( _data_type )
		{
		case e_data_type.st_party :
			delete_team_data__st_party( p_team_member_index );
			break;
		}
		
		_team_member_index = -1;
	}

	/// <summary>
	/// Both indices must already exist in their arrays; the two wrappers may share the same party
	/// object.
	/// </summary>
	static void swap_team_data__st_party( util_server_data_team p_server_data_team_1 , int p_team_member_index_1 , util_server_data_team p_server_data_team_2 , int p_team_member_index_2 )
	{
		st_party st_party_1 = p_server_data_team_1.get_st_party( );
		st_party st_party_2 = p_server_data_team_2.get_st_party( );

		string avatar_db_id_team_member_in_st_party_1 = st_party_1._array[ p_team_member_index_1 ];
		string avatar_db_id_team_member_in_st_party_2 = st_party_2._array[ p_team_member_index_2 ];

		st_party_1._array[ p_team_member_index_1 ] = avatar_db_id_team_member_in_st_party_2;
		st_party_2._array[ p_team_member_index_2 ] = avatar_db_id_team_member_in_st_party_1;
	}

	public static void swap_team_data( util_server_data_team p_server_data_team_1 , int p_team_member_index_1 , util_server_data_team p_server_data_team_2 , int p_team_member_index_2 )
	{
		// Mixed data types are logged and nothing is swapped.
		if( p_server_data_team_1.get_data_type( ) != p_server_data_team_2.get_data_type( ) )
		{
			log_reporter.ReportError( "p_server_data_team_1.get_data_type() != p_server_data_team_2.get_data_type()" );
			return;
		}

		switch( p_server_data_team_1.get_data_type( ) )
		{
		case e_data_type.st_party :
			swap_team_data__st_party( p_server_data_team_1 , p_team_member_index_1 , p_server_data_team_2 , p_team_member_index_2 );
			break;
		}
		
		return;
	}
	#endregion
}
