/// <summary>
/// A popup queued by mgr_gui (push_check_popup_data) and shown later, one per
/// check__check_popup_data call.
/// </summary>
public abstract class check_popup_data
{
	public abstract void show_ui();

	//! "new best record" message: the record before and the new one
	protected void show_new_best_record( int p_prev_best_record, int p_new_best_record )
	{
		string _msg = string.Format( "{0}\n{1} : {2}\n{3} : {4}",
			table_coding_string.singleton.get_coding_string( ZENVOVIA.e_coding_string.RENEW_HIGHEST_RECORD ),
			table_coding_string.singleton.get_coding_string( ZENVOVIA.e_coding_string.PRE_BEST_RANKING ), p_prev_best_record,
			table_coding_string.singleton.get_coding_string( ZENVOVIA.e_coding_string.BEST_RANKING ), p_new_best_record );

		mgr_gui.singleton.request_message_box( _msg, e_ui_msg._e_ok, mgr_gui.singleton.get_popup_depth(), null, null, null );
	}
}
