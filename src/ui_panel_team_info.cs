/*
 * Shows a team popup that fills avatar slots from one party of the given avatar list data and
 * offers close and start actions. initialize__before_first_update takes three parameters from the
 * panel stack data in a fixed order: user info, avatar list and a start callback. It then sets the
 * popup depth, builds the close button and creates one slot per collected avatar. For a
 * st_match_mine list it also works out _all_members_dead, which on_click_start checks before it
 * calls the callback. start_panel locks input, and on_click_back pops the panel and unlocks it
 * again.
 */
using System.Collections.Generic;
using UnityEngine;

public class ui_panel_team_info : ui_panel_base
{
	// component
	public UIPanel _panel;

	// UIWidget
	public UIWidget _transforminfo__close;
	/// <summary>
	/// Sized to the maximum team size. initialize__avatar_slots parents the i-th slot under the
	/// i-th widget, so the number of collected slot infos has to stay within this length.
	/// </summary>
	public UIWidget[] _transforminfo__avatar_slot = new UIWidget[ Constant.Logic._max_number_of_team_members ];

	// private
	private ui_button _button_close;
	private user_info_data _user_info_data;
	private avatar_list_data _avatar_list_data;
	private List< ui_avatar_slot_base > _avatar_slot_list = new List< ui_avatar_slot_base >();
	private query_parameters _onclick_callback;
	/// <summary>
	/// True only in the st_match_mine case, when at least one avatar had a status and every avatar
	/// with a status had hp 0 or less. For example, statuses with hp 0 and 0 give true, hp 0 and 5
	/// give false, and no statuses at all give false.
	/// </summary>
	private bool _all_members_dead;

	public ui_panel_team_info()
	{
	}

	public void initialize__before_first_update( mgr_gui.panel_stack_data p_panel_stack_data )
	{
		// The casts expect the parameter order user info, avatar list, callback. A parameter of
		// another type throws InvalidCastException.
		_user_info_data = ( user_info_data )p_panel_stack_data._parameters[ 0 ];
		_avatar_list_data = ( avatar_list_data )p_panel_stack_data._parameters[ 1 ];
		_onclick_callback = ( query_parameters )p_panel_stack_data._parameters[ 2 ];

		int depth = mgr_gui.singleton.get_popup_depth_front( 0 );
		mgr_gui.adjust_depth( gameObject, depth );

		// Reset before initialize__avatar_slots, because only the st_match_mine path sets it
		// again.
		_all_members_dead = false;

		initialize__static_text();
		initialize__ui_button();
		initialize__avatar_slots();
	}

	public void initialize__after_first_update()
	{
	}

	private void initialize__static_text()
	{
	}

	/// <summary>
	/// Collects the avatars of the party keyed by _server_party_index from the match data. Where a
	/// status exists, it adds hp and energy and computes _all_members_dead. A null match,
	/// dictionary, party or avatar list leaves the list unchanged.
	/// </summary>
	private void initialize__avatar_slots_st_match_mine( ref List< util_avatar_slot_info > p_avatar_slot_info_list )
	{
		if( _avatar_list_data._st_match_mine == null
			|| _avatar_list_data._st_match_mine._st_party_dic == null )
		{
			return;
		}

		// The party index is cast to uint to match the dictionary key. If the key is missing, no
		// slot infos are added and no slots are shown.
		if( _avatar_list_data._st_match_mine._st_party_dic.ContainsKey( ( uint )_avatar_list_data._server_party_index ) == false )
		{
			return;
		}

		FenteRio.st_invasion.st_party _st_party = _avatar_list_data._st_match_mine._st_party_dic[ ( uint )_avatar_list_data._server_party_index ];

		if( _st_party._st_avatar_list == null )
		{
			return;
		}

		// Starts true and is cleared by the first status with hp above 0. Avatars without a status
		// do not take part.
		_all_members_dead = true;
		bool _at_least_one_member_alive = false;

		for( int i = 0; i < _st_party._st_avatar_list.Count; ++i )
		{
			FenteRio.st_avatar _st_avatar = _st_party._st_avatar_list[ i ];

			if( _st_avatar == null )
			{
				continue;
			}
			util_avatar_slot_info _info = new util_avatar_slot_info();
			_info.set_data__st_avatar( _st_avatar );

			// The status is looked up by the avatar's db id. An empty or missing dictionary skips
			// hp and energy display for this avatar.
			if( _avatar_list_data._st_match_mine._st_avatar_status_dic != null
				&& 0 < _avatar_list_data._st_match_mine._st_avatar_status_dic.Count
				&& _avatar_list_data._st_match_mine._st_avatar_status_dic.ContainsKey( _info.get_db_id() ) )
			{
				FenteRio.st_avatar_status _st_avatar_status = _avatar_list_data._st_match_mine._st_avatar_status_dic[ _info.get_db_id() ];

				if( _st_avatar_status != null )
				{
					_info.set_show_hp_and_energy( true );
					_info.set_update_hp( _st_avatar_status._hp );
					// The energy shown is taken from the status's _cost field.
					_info.set_update_energy( _st_avatar_status._cost );

					if( _all_members_dead
						&& 0 < _info.get_update_hp() )
					{
						_all_members_dead = false;
					}
					// Set for any avatar with a status, whatever its hp, so that the check after
					// the loop can tell "no statuses" apart from "all statuses at 0 hp".
					_at_least_one_member_alive = true;
				}
			}
			p_avatar_slot_info_list.Add( _info );
		}

		// Without any status the team is not counted as defeated, so on_click_start is not
		// blocked.
		if( _at_least_one_member_alive == false )
		{
			_all_members_dead = false;
		}
	}

	/// <summary>
	/// Collects the avatars of the keyed party from _st_mine without status data, so these slots
	/// show no hp or energy and _all_members_dead stays false.
	/// </summary>
	private void initialize__avatar_slots_st_mine( ref List< util_avatar_slot_info > p_avatar_slot_info_list )
	{
		if( _avatar_list_data._st_mine == null
			|| _avatar_list_data._st_mine._st_party_dic == null )
		{
			return;
		}

		if( _avatar_list_data._st_mine._st_party_dic.ContainsKey( ( uint )_avatar_list_data._server_party_index ) == false )
		{
			return;
		}

		FenteRio.st_invasion.st_party _st_party = _avatar_list_data._st_mine._st_party_dic[ ( uint )_avatar_list_data._server_party_index ];

		for( int i = 0; i < _st_party._st_avatar_list.Count; ++i )
		{
			FenteRio.st_avatar _st_avatar = _st_party._st_avatar_list[ i ];

			if( _st_avatar == null )
			{
				continue;
			}

			util_avatar_slot_info _info = new util_avatar_slot_info();
			_info.set_data__st_avatar( _st_avatar );

			p_avatar_slot_info_list.Add( _info );
		}
	}

	private void initialize__avatar_slots()
	{
		List< util_avatar_slot_info > _avatar_slot_info_list = new List< util_avatar_slot_info >();

		// Only st_match_mine and st_mine fill the list. obj_container and st_avatar reach default
		// and produce no slots.
		switch( _avatar_list_data._type )
		{
			case e_avatar_list_data_type.st_match_mine:
				initialize__avatar_slots_st_match_mine( ref _avatar_slot_info_list );
				break;
			case e_avatar_list_data_type.st_mine:
				initialize__avatar_slots_st_mine( ref _avatar_slot_info_list );
				break;
			
			default:
				break;
		}

		// The position i in the info list chooses the widget in _transforminfo__avatar_slot.
		for( int i = 0; i < _avatar_slot_info_list.Count; ++i )
		{
			util_avatar_slot_info _avatar_slot_info = _avatar_slot_info_list[ i ];

			if( _avatar_slot_info == null )
			{
				continue;
			}

			// Each slot comes from mgr_gui, is parented under its widget, gets its data and is
			// kept in _avatar_slot_list.
			ui_avatar_slot_base _avatar_slot = mgr_gui.singleton.get_ui_avatar_slot_type1();
			util_common.set_parent( _transforminfo__avatar_slot[ i ].transform, _avatar_slot.transform );
			_avatar_slot.set_data( _avatar_slot_info );

			_avatar_slot_list.Add( _avatar_slot );
		}
	}

	private void initialize__ui_button()
	{
		_button_close = mgr_gui.singleton.get_ui_button_close();
		util_common.set_parent( _transforminfo__close.transform, _button_close.transform );
		// The click is routed by the method name "on_click_back" on this object, so renaming that
		// method breaks the close button.
		_button_close.set_data( null, _transforminfo__close, this, "on_click_back" );
	}

	private void release_resources()
	{
	}

	public void on_click_back()
	{
		// Input was locked in start_panel, and this releases it after the panel is popped.
		mgr_gui.singleton.request_finish_current_ui_panel__to_back();
		mgr_input.singleton._lock = false;
	}

	public void on_click_start()
	{
		// A defeated team gets a message box instead of the callback. Its depth is taken with
		// argument 20 rather than the 0 used for the panel.
		if( _all_members_dead == true )
		{
			int depth = mgr_gui.singleton.get_popup_depth_front( 20 ); //아무런 이름없는 팝업을 위해 depth 를 만들어서 return 시킵니다.
			mgr_gui.singleton.request_message_box( get_coding_string.common.msg_team_info_popup__already_defeat(), e_ui_msg._e_ok, depth, null, null, null );
			return;
		}

		// The callback is called with null. If no callback was passed, the start click does
		// nothing.
		if( _onclick_callback != null )
		{
			_onclick_callback( null );
		}
	}

	public override void request_finish()
	{
		release_resources();

		base.request_finish();
	}

	public override void start_panel()
	{
		// Input stays locked from here until on_click_back.
		mgr_input.singleton._lock = true;

		base.start_panel();
	}

	public override void start()
	{
		base.start();

		// The after-first-update hook runs only after base.start.
		initialize__after_first_update();
	}

	public override void end_panel()
	{
		base.end_panel();
	}

	public override Transform get_ui_tf_by_index( int p_idx )
	{
		return null;
	}

	public override void apply_ui_by_index( int p_idx )
	{

	}

	public override string type()
	{
		return type_name();
	}

	public static string type_name()
	{
		// type() reports this fixed string, not the class name.
		return "pl_crusader_opponent_popup";
	}

	#region internal_class_definition

	public enum e_user_info_data_type
	{
		st_invasion_st_player,
		user_info,
	}

	public enum e_avatar_list_data_type
	{
		obj_container,
		st_avatar,
		st_match_mine,
		st_mine,
	}

	public class user_info_data
	{
		public e_user_info_data_type _type = e_user_info_data_type.st_invasion_st_player;

		public FenteRio.st_invasion.st_player _st_player;
		// 외부에서 응답받은 user_info 형태의 정보도 처리할 수 있도록 한다.
		public FenteRio.user_info _user_info;
	}

	/// <summary>
	/// This panel reads _type, _st_match_mine, _st_mine and _server_party_index from this data.
	/// _type defaults to obj_container, which shows no slots.
	/// </summary>
	public class avatar_list_data
	{
		public e_avatar_list_data_type _type = e_avatar_list_data_type.obj_container;

		public List< obj_container > _obj_container_list;
		public List< FenteRio.st_avatar > _st_avatar_list;

		public FenteRio.st_invasion.st_match_mine _st_match_mine;
		public FenteRio.st_invasion.st_party _st_invasion__st_party;
		public FenteRio.st_invasion.st_mine _st_mine;

		public int _server_party_index = 0;
		public int _ui_index = 0;
		public int _party_index = 0;
	}
	#endregion //internal_class_definition
}
