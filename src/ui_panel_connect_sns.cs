using UnityEngine;

/// <summary>
/// Links the account to an SNS id (IdP change). mgr_gui hands it the server status and the
/// replies of the IdP change request.
/// </summary>
public class ui_panel_connect_sns : ui_panel_base
{
	bool _b_idp_change_pending;	// the "select required" box waits for the player's answer

	public static string type_name()
	{
		return "ui_panel_connect_sns";
	}

	public override string type()
	{
		return type_name();
	}

	//! the server status (latest and recommended server of this id) is loaded before the start button
	public override void start_panel()
	{
		mgr_gui.singleton._pl_connect_sns = this;
		FenteRio.service_info.singleton.load_server_status( mgr_wrap_native.singleton._login._id );
		base.start_panel();
	}

	public override bool on_back()
	{
		request_finish();
		return true;
	}

	//! while an IdP change is pending the panel stays until it is answered
	public void on_receive_server_status()
	{
		if( false == _b_idp_change_pending )
		{
			request_finish();
		}
		mgr_gui.singleton.request_show_btn_start();
	}

	/// <summary>
	/// The id is used by two accounts: the player keeps the current data (yes) or the past data (no).
	/// </summary>
	public void request_select_required()
	{
		_b_idp_change_pending = true;
		mgr_gui.singleton.show_msg( e_ui_msg_type._e_normal,
			table_coding_string.singleton.get_coding_string( ZENVOVIA.e_coding_string.ACCOUNTS_LINKED_PROGRESS ),
			e_ui_msg._e_yes_no, gameObject, "on_select_contents", "on_select_past" );
	}

	public void on_select_contents()
	{
		FenteRio.web.singleton.send_idp_change_req( mgr_wrap_native.singleton._login._id, "contents" );
	}

	public void on_select_past()
	{
		FenteRio.web.singleton.send_idp_change_req( mgr_wrap_native.singleton._login._id, "past" );
	}

	public void on_finish_idp_change_curr()
	{
		request_finish();
	}

	//! the past data replaces this session's: the game starts again from the title
	public void on_finish_idp_change_past()
	{
		request_finish();
		mgr_gui.singleton.request_checking_patch();
	}

	public override void finish()
	{
		if( mgr_gui.singleton._pl_connect_sns == this )
		{
			mgr_gui.singleton._pl_connect_sns = null;
		}
		base.finish();
	}
}
