/*
 * Shows the player's point balance for one point shop and the time until that shop refreshes. A
 * coroutine started in Start or restart reads the balance and refresh time every half second. Once
 * the time has passed it clears the countdown, stops updating by clearing bRefresh and requests
 * the shop list again. setpoint records which shop, PP or TP, later requests go to.
 */
using System.Collections;
using UnityEngine;
using System;

public class ui_point_menu : MonoBehaviour
{
	public UILabel			_lbl_point;
	public UILabel			_lbl_refreshtime;
	public UILabel			lbl_title;

	public GameObject		obj_parent;

	public query_empty		_query_exit;

	//.............................
	public bool				bRefresh = true;
	string					pointshop_type = string.Empty;
	string					_str_point = string.Empty;

	void Awake()
	{

 	}

	// Use this for initialization
    void Start()
    {
		if( false == mgr_network.singleton._b_single)
			StartCoroutine ("RefreshData");
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	public void restart()
	{
		if(false == mgr_network.singleton._b_single)
			StartCoroutine ("RefreshData");
	}

	IEnumerator RefreshData()
	{
		bool bLoop = true;
		while(bLoop)
		{
			if (bRefresh)
			{
				DateTime	refreshtime;

				// Any type other than PP takes the else branch, so the initial empty type becomes
				// TP on the first pass.
				if( pointshop_type == "PP")
				{
					setpoint( "PP", FenteRio.web.singleton._user_info._st_player._st_mode_coin._PP);

					refreshtime = FenteRio.web.singleton._user_info._next_pvp_refreshtime;
				}
				else
				{
					setpoint( "TP", FenteRio.web.singleton._user_info._st_player._st_mode_coin._TP);

					refreshtime = FenteRio.web.singleton._user_info._next_rvr_refreshtime;
				}

				_lbl_point.text = _str_point;

				DateTime today = FenteRio.util.server_now( );
				int	 compare = DateTime.Compare (refreshtime, today);

				// TotalHours keeps spans over a day visible; 26 h 5 m 3 s shows as 26, 05 and 03.
				if (compare > 0)
				{
					TimeSpan	span = refreshtime.Subtract( today);

					// Total hours, minutes and seconds are shown.
					_lbl_refreshtime.text = string.Format("남은시간: {0} 시간 {1} 분 {2}초",	 ((int)span.TotalHours).ToString("D2"), span.Minutes.ToString("D2"), span.Seconds.ToString("D2"));

					bRefresh = true;
				}
				else
				{
					_lbl_refreshtime.text = string.Empty;

					// Updates stop here until bRefresh is set true again from outside; the loop
					// itself keeps waiting.
					bRefresh = false;

					if( pointshop_type == "PP")
					{
						FenteRio.web.singleton.send_point_shop_pd_list_req( "PVP", false, null);
					}
					else if( pointshop_type == "TP")
					{
						FenteRio.web.singleton.send_point_shop_pd_list_req( "TPVP", false, null);
					}
				}
			}

			yield return new WaitForSeconds(0.5f);
		}
	}

	public void setpoint( string str_type, long p_point)
	{
		pointshop_type = str_type;

		_str_point = string.Format("{0} : {1}", str_type, p_point.ToString());
	}

	public void	on_refreshtime()
	{
		int		common_gold		= (int)table_common.singleton.get_constant( ZENVOVIA.e_constant.CONSTANT_POINT_SHOP_RESET_COST);

		string	cost_text		= table_coding_string.singleton.get_coding_string( ZENVOVIA.e_coding_string.NEW_SUPPLY_TEXT);

		// Shows an OK/Cancel notice that names send_refreshtime on this game object as its
		// callback.
		mgr_gui.singleton.show_msg( e_ui_msg_type._e_notice, cost_text, e_ui_msg._e_ok_cancel, gameObject,
									"send_refreshtime",
									null);
	}

	void send_refreshtime()
	{
		if( pointshop_type == "PP")
		{
			// Passes true, where the countdown passes false; the type maps PP to PVP and TP to
			// TPVP.
			FenteRio.web.singleton.send_point_shop_pd_list_req("PVP", true, null);
		}
		else if( pointshop_type == "TP")
		{
			FenteRio.web.singleton.send_point_shop_pd_list_req("TPVP", true, null);
		}
	}

	//
	public void on_exit()
	{
		Debug.Log("ui_point_menu : on_exit");

		if (_query_exit != null)
		{
			_query_exit();
		}
	}
}
