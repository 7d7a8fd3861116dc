using UnityEngine;

/// <summary>
/// Terms of use shown from the title; it opens and closes as every panel does. Its view button
/// opens the terms pages the service info names, and agreeing goes on to the web login.
/// </summary>
public class ui_panel_termsofuse : ui_panel_base
{
	public void on_view_terms()
	{
		if( null == FenteRio.service_info.singleton._terms_url_list )
			return;

		foreach( string _url in FenteRio.service_info.singleton._terms_url_list )
			Application.OpenURL( _url );
	}

	public void on_agree()
	{
		request_finish();

		if( null != mgr_gui.singleton._pl_enter_game )
			mgr_gui.singleton._pl_enter_game.on_connect_web_server();
	}
}
