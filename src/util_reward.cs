/*
 * Builds lists of reward_element entries from three sources: server content lists, server
 * player-update and reward packets, and quest reward tables. Player updates become exp, skill
 * point, cash and coin entries. These come either straight from increments or as differences
 * against a prev_data_for_st_reward snapshot. Reward packets also create the new avatars and items
 * on the client while listing them. Quest rewards are followed from quest to reward table to
 * gachapon packages. Callers pass the group by ref and every method here only appends, so
 * clear_data must be called to start a fresh list.
 */
using UnityEngine;
using System.Collections.Generic;
using ZENVOVIA;

public class util_reward
{
	#region enums

	/// <summary>
	/// Kinds of reward an element can describe; none is 0, so it is also the value of an unset
	/// _type field.
	/// </summary>
	public enum e_reward_type
	{
		none = 0,
		avatar,
		item,
		consume_item,
		player_exp,
		cash,
		coin,
		skill_point,
	}
	#endregion

	#region functions [get_reward_data_group]

	#region st_content

	/// <summary>
	/// Appends one element per non-null content, in list order; a null or empty list leaves the
	/// group untouched. The conversion itself is done by create_reward_element__from_st_content,
	/// which maps only coin and cash contents.
	/// </summary>
	public static void apply_reward_data_group__from_st_content_list( List< FenteRio.st_content > p_st_content_list ,
	                                                         ref reward_data_group p_reward_data )
	{
		if( null == p_st_content_list ||
		   0 >= p_st_content_list.Count )
			return;

		for( int i = 0; i < p_st_content_list.Count; ++i )
		{
			FenteRio.st_content st_content = p_st_content_list[ i ];
			if( null == st_content )
				continue;

			reward_element reward_element = reward_element.create_reward_element__from_st_content( st_content );
			p_reward_data.add_element( reward_element );
		}
		return;
	}
	#endregion

	#region st_player_update & st_reward

	/// <summary>
	/// Baseline of the player's exp, skill points, coin and cash, used when a player update carries
	/// new totals instead of gained amounts.
	/// </summary>
	public class prev_data_for_st_reward
	{
		public int _player_exp;
		public int _skill_point;
		public int _coin;
		public int _cash;

		public prev_data_for_st_reward( )
		{
		}
		/// <summary>
		/// Reads the shared user_info of FenteRio.web and narrows each value to int; skill points
		/// come from the game coin manager under the "SP" key. For the differences computed later
		/// to show gains, the snapshot must hold the values from before the change being rewarded.
		/// </summary>
		public void set_data__from_user_info( )
		{
			FenteRio.user_info userinfo = FenteRio.web.singleton._user_info;

			_player_exp		= ( int )userinfo._exp;
			_skill_point	= ( int )userinfo._game_coin_mng.get_game_coin( "SP" )._count;
			_coin			= ( int )userinfo._coin;
			_cash			= ( int )userinfo._cash;
		}
	}

	/// <summary>
	/// Adds up to four elements, in the order player_exp, skill_point, cash, coin, each only when
	/// its amount is above zero. A null update adds nothing.
	/// </summary>
	public static void apply_reward_data_group__from_st_player_update( prev_data_for_st_reward p_prev_data_for_st_reward ,
	                                                                   FenteRio.st_player_update p_st_player_update ,
	                                                                   ref reward_data_group p_reward_data )
	{
		if( null == p_st_player_update )
			return;

		// With _b_inc set, the update fields already hold the gained amounts, so they are used as
		// they are and the snapshot is not needed.
		if( true == p_st_player_update._b_inc )
		{
			// 증가된 값과 비교
			if( 0 < p_st_player_update._exp.CompareTo( 0 ) )
			{
				reward_element reward_element = reward_element.create_reward_element( e_reward_type.player_exp , 0 , ( int )p_st_player_update._exp , false );
				p_reward_data.add_element( reward_element );
			}

			if( 0 < p_st_player_update._skillpoint.CompareTo( 0 ) )
			{
				reward_element reward_element = reward_element.create_reward_element( e_reward_type.skill_point , 0 , ( int )p_st_player_update._skillpoint , false );
				p_reward_data.add_element( reward_element );
			}

			if( 0 < p_st_player_update._cash.CompareTo( 0 ) )
			{
				reward_element reward_element = reward_element.create_reward_element( e_reward_type.cash , 0 , ( int )p_st_player_update._cash , false );
				p_reward_data.add_element( reward_element );
			}

			if( 0 < p_st_player_update._coin.CompareTo( 0 ) )
			{
				reward_element reward_element = reward_element.create_reward_element( e_reward_type.coin , 0 , ( int )p_st_player_update._coin , false );
				p_reward_data.add_element( reward_element );
			}
		}
		else
		{
			// Otherwise the fields are new totals and each gain is total minus snapshot. For
			// example, snapshot coin 100 and update coin 150 give a coin element of 50, while an
			// update coin of 90 gives no element because losses are skipped.
			if( null == p_prev_data_for_st_reward )
			{
				log_reporter.ReportError( "failed to process get_reward_data_group_from_st_reward. null == p_prev_data_for_st_reward." );
				return;
			}

			int diff = ( int )p_st_player_update._exp - p_prev_data_for_st_reward._player_exp;
			if( 0 < diff )
			{
				reward_element element = reward_element.create_reward_element( e_reward_type.player_exp , 0 , diff , false );
				p_reward_data.add_element( element );
			}

			diff = ( int )p_st_player_update._skillpoint - p_prev_data_for_st_reward._skill_point;
			if( 0 < diff )
			{
				reward_element element = reward_element.create_reward_element( e_reward_type.skill_point , 0 , diff , false );
				p_reward_data.add_element( element );
			}

			diff = ( int )p_st_player_update._cash - p_prev_data_for_st_reward._cash;
			if( 0 < diff )
			{
				reward_element element = reward_element.create_reward_element( e_reward_type.cash , 0 , diff , false );
				p_reward_data.add_element( element );
			}

			diff = ( int )p_st_player_update._coin - p_prev_data_for_st_reward._coin;
			if( 0 < diff )
			{
				reward_element element = reward_element.create_reward_element( e_reward_type.coin , 0 , diff , false );
				p_reward_data.add_element( element );
			}
		}
		return;
	}

	/// <summary>
	/// Handles the player update first, which returns early on a null _st_player_update, then walks
	/// the created-content list. p_st_reward itself must not be null.
	/// </summary>
	public static void apply_reward_data_group__from_st_reward( prev_data_for_st_reward p_prev_data_for_st_reward ,
	                                                            FenteRio.st_reward p_st_reward ,
	                                                            ref reward_data_group p_reward_data )
	{
		#region st_player_update

		apply_reward_data_group__from_st_player_update( p_prev_data_for_st_reward , p_st_reward._st_player_update , ref p_reward_data );

		#endregion

		#region st_content_create

		if( null != p_st_reward._reward_package_st_content_create_list )
		{
			for( int i = 0; i < p_st_reward._reward_package_st_content_create_list.Count; ++i )
			{
				FenteRio.st_content_create st_content_create = p_st_reward._reward_package_st_content_create_list[ i ];
				if( null == st_content_create )
					continue;

				// Every non-null created content is listed, then avatars and items are also
				// created on the client; other content types are only listed.
				reward_element reward_element = reward_element.create_reward_element__from_st_content_create( st_content_create );
				p_reward_data.add_element( reward_element );

				if( FenteRio.e_content_type.e_avatar == st_content_create._e_content_type )
				{
					// The returned container is not used further in this method.
					obj_container avatar_container = obj_control.create_avatar_container_with_st_content_create( st_content_create );
				}
				else if( FenteRio.e_content_type.e_item == st_content_create._e_content_type )
				{
					// The server's database id and the content _code, used as item table id, go
					// into a storage_item, which the inventory manager then adds under the current
					// user's aid.
					storage_item item = new storage_item( );
					item._db_id = st_content_create._id;					// db_id
					item.set_item_table_id( ( int )st_content_create._code );	// "item_table_id" is code

					mgr_inven.singleton.create_and_add_item_from_storage_item( obj_control.get_user_aid( ) , item , null );
				}
			}
		}
		#endregion

		return;
	}

	#endregion

	#region quest

	// item_orig
	public static void apply_reward_data_group__item_orig( scene_info p_scene_info , ref reward_data_group p_reward_data )
	{
		// Follows the quest's reward chain: the quest id gives an info_quest, its info_reward
		// gives an info_reward_normal, and its info_confirm gives the list of reward packages. If
		// any link cannot be found, it is logged and nothing is added.
		int quest_id = p_scene_info.info_quest_id;

		info_quest info = table_quest.singleton.find_quest( quest_id );
		if( null == info )
		{
			log_reporter.ReportError( string.Format( "fail to open reward list. quest is null. quest id = {0}." , quest_id ) );
			return;
		}

		int id_info_reward = info.info_reward;

		info_reward_normal info_reward_normal = table_reward.singleton.find_data( id_info_reward );
		if( null == info_reward_normal )
		{
			log_reporter.ReportError( string.Format( "fail to find info_reward_normal from table reward. reward id = {0}." , id_info_reward ) );
			return;
		}

		int id_confirm = info_reward_normal.info_confirm;

		List< info_reward_package > info_reward_package_list = table_reward.singleton.get_lst_package( id_confirm );
		if( null == info_reward_package_list )
		{
			log_reporter.ReportError( string.Format( "fail to find info_reward_package from table reward. reward normal's info_confirm = {0}." , id_confirm ) );
			return;
		}

		// Packages with zero or negative probability are skipped and only gachapon drops are
		// expanded; each surviving package's drop id is resolved by get_reward_info__gachapon.
		for( int i = 0; i < info_reward_package_list.Count; ++i )
		{
			info_reward_package info_reward_package = info_reward_package_list[ i ];
			if( null == info_reward_package )
				continue;

			if( 0 >= info_reward_package.info_prob )
				continue;

			if( e_package_drop.GACHAPON != info_reward_package.info_drop_type )
				continue;	// 가챠폰만 보상으로 해석한다. 요구사항임.

			get_reward_info__gachapon( info_reward_package.info_drop_id , ref p_reward_data );
		}
		return;
	}

	/// <summary>
	/// Resolves a gachapon drop id through info_package_id to its package list; an unknown drop id
	/// or an empty list adds nothing and logs nothing.
	/// </summary>
	static void get_reward_info__gachapon( int p_drop_id , ref reward_data_group p_reward_data )
	{
		info_gachapon info_gacha = table_gachapon.singleton.find_info( p_drop_id );
		if( null == info_gacha )
			return;

		List< info_gachapon_package > info_gachapon_package_list = table_gachapon.singleton.get_lst_package( info_gacha.info_package_id );
		if( null == info_gachapon_package_list ||
		   0 >= info_gachapon_package_list.Count )
			return;

		add_dungeon_reward_list( info_gachapon_package_list , ref p_reward_data );

		return;
	}

	/// <summary>
	/// Turns each gachapon package with positive probability into a display element of quantity 1.
	/// Its table id comes from the avatar, consumable or item group the package points to. The list
	/// must not be null, since only its count is checked.
	/// </summary>
	static void add_dungeon_reward_list( List< info_gachapon_package > p_info_gachapon_package_list , ref reward_data_group p_reward_data )
	{
		if( 0 >= p_info_gachapon_package_list.Count )
			return;

		foreach( info_gachapon_package info_gacha_pack in p_info_gachapon_package_list )
		{
			if( 0 >= info_gacha_pack.info_prob )
				continue;

			reward_element reward_element = null;
			switch( info_gacha_pack.info_drop_type )
			{
			// Each drop type reads its own group table, but all three use info_drop_group_id as
			// the key.
			case e_package_drop.AVATAR :
				{
					List< info_avatar_group > info_avatar_groups = table_gachapon.singleton.get_lst_avatar( info_gacha_pack.info_drop_group_id );
					if( null == info_avatar_groups )
					{
						log_reporter.ReportError( string.Format( "can't find info_avatar_group. id = {0}." , info_gacha_pack.info_drop_group_id ) );
						// A missing group list returns from the whole method, so packages later in
						// the list are not added either.
						return;
					}

					for( int i = 0; i < info_avatar_groups.Count; ++i )
					{
						info_avatar_group info_avatar_group = info_avatar_groups[ i ];
						if( null == info_avatar_group )
							continue;

						reward_element = reward_element.create_reward_element( e_reward_type.avatar , info_avatar_group.info_avatar_id , 1 , false );
					}
				}
				break;
			case e_package_drop.CONSUME :
				{
					List< info_item_group > info_item_groups = table_gachapon.singleton.get_lst_consume_item( info_gacha_pack.info_drop_group_id );
					if( null == info_item_groups )
					{
						log_reporter.ReportError( string.Format( "can't find info_item_group. id = {0}." , info_gacha_pack.info_drop_group_id ) );
						return;
					}

					for( int i = 0; i < info_item_groups.Count; ++i )
					{
						info_item_group info_item_group = info_item_groups[ i ];
						if( null == info_item_group )
							continue;

						reward_element = reward_element.create_reward_element( e_reward_type.consume_item , info_item_group.info_item_id , 1 , false );
					}
				}
				break;
			case e_package_drop.ITEM :
				{
					List< info_item_group > info_item_groups = table_gachapon.singleton.get_lst_item( info_gacha_pack.info_drop_group_id );
					if( null == info_item_groups )
					{
						log_reporter.ReportError( string.Format( "can't find info_item_group. id = {0}." , info_gacha_pack.info_drop_group_id ) );
						return;
					}

					for( int i = 0; i < info_item_groups.Count; ++i )
					{
						info_item_group info_item_group = info_item_groups[ i ];
						if( null == info_item_group )
							continue;

						reward_element = reward_element.create_reward_element( e_reward_type.item , info_item_group.info_item_id , 1 , false );
					}
				}
				break;
			// An unknown drop type leaves the element null, so nothing is added for that package.
			default :
				log_reporter.ReportError( "ZENVOVIA.e_package_drop type error." );
				break;
			}

			if( null != reward_element )
				p_reward_data.add_element( reward_element );
		}

		return;
	}
	#endregion

	#endregion

	#region container class

	/// <summary>
	/// Keeps elements in the order they were added; entries are neither merged nor deduplicated, so
	/// two coin rewards stay as two entries.
	/// </summary>
	public class reward_data_group
	{
		public List< reward_element > _reward_element_list = new List< reward_element >( );

		public void clear_data( )
		{
			_reward_element_list.Clear( );
		}

		public void add_element( reward_element p_reward_element )
		{
			_reward_element_list.Add( p_reward_element );
		}
	}

	/// <summary>
	/// One reward line made of type, table id and quantity; the factories below give table id 0 for
	/// coin, cash, exp and skill points.
	/// </summary>
	public class reward_element
	{
		public e_reward_type	_type;
		public int				_table_id;
		public int				_quantity;

		public bool				_ui_only;	// 스킬 상세정보 window 에서 보여주는 reward 정보인지... 서버로 API 를 요청해서 받은 데이터가 아니라, 클라이언트에서 실시간으로 판별한 데이터인지...

		// avatar' = 1' , 'item' = 2' , ' 'consume' = 3

		public static reward_element create_reward_element( e_reward_type p_reward_type , int p_table_id , int p_quantity , bool p_ui_only )
		{
			// Plain factory used by every other creation path; the four values are copied without
			// checks.
			reward_element reward_element = new reward_element
			( ) {
				_type		= p_reward_type ,
				_table_id	= p_table_id ,
				_quantity	= p_quantity ,
				_ui_only	= p_ui_only ,
			};

			return reward_element;
		}

		/// <summary>
		/// Maps only coin and cash contents, taking the amount from the content's _code; any other
		/// type is logged and gives null.
		/// </summary>
		public static reward_element create_reward_element__from_st_content( FenteRio.st_content p_content )
		{
			reward_element reward_element = null;
			switch( p_content._e_content_type )
			{
			case FenteRio.e_content_type.e_coin :
				reward_element = create_reward_element( e_reward_type.coin , 0 , ( int )p_content._code , false );
				break;
			case FenteRio.e_content_type.e_cash :
				reward_element = create_reward_element( e_reward_type.cash , 0 , ( int )p_content._code , false );
				break;
			default :
				{
					log_reporter.ReportError( "create_reward_element__from_st_content failed. not implemented content type. content type : " + p_content._e_content_type.ToString( ) );
				}
				break;
			}

			return reward_element;
		}

		/// <summary>
		/// Avatars and items use _code as table id, while coin, cash and exp use table id 0. Each
		/// takes _count as quantity, with items adjusted below. Other content types are logged and
		/// give null.
		/// </summary>
		public static reward_element create_reward_element__from_st_content_create( FenteRio.st_content_create p_content_create )
		{
			reward_element reward_element = null;
			switch( p_content_create._e_content_type )
			{
			case FenteRio.e_content_type.e_avatar :
				reward_element = create_reward_element( e_reward_type.avatar , ( int )p_content_create._code , p_content_create._count , false );
				break;
			case FenteRio.e_content_type.e_item :
				{
					// A count of zero or less is shown as 1, so a count of 0 becomes a quantity of
					// 1; avatar counts are not adjusted this way.
					int count = p_content_create._count;
					if( 0 >= count )
						count = 1;
					reward_element = create_reward_element( e_reward_type.item , ( int )p_content_create._code , count , false );
				}
				break;
			case FenteRio.e_content_type.e_coin :
				reward_element = create_reward_element( e_reward_type.coin , 0 , p_content_create._count , false );
				break;
			case FenteRio.e_content_type.e_cash :
				reward_element = create_reward_element( e_reward_type.cash , 0 , p_content_create._count , false );
				break;
			case FenteRio.e_content_type.e_exp :
				reward_element = create_reward_element( e_reward_type.player_exp , 0 , p_content_create._count , false );
				break;
			default :
				{
					log_reporter.ReportError( "create_reward_element_from_st_content_create failed. not implemented content type. content type : " + p_content_create._e_content_type.ToString( ) );
				}
				break;
			}

			return reward_element;
		}
	}
	#endregion
}
