/*
 * Shows one shop entry described by an info_shop and carries out its purchase. InitUnit picks the
 * ad or non-ad button from info_ad and fills the title, icon and price for the GOLD_CHARGE,
 * STAMINA_CHARGE or CASH category. on_purchase sends ad entries to on_view_ad, whose result
 * handlers grant the charge through Complete_Buy_By_AD and set a 200-second cooldown stored on
 * mgr_gui. Other entries go to on_shop_act, which either starts an in-app purchase or checks cash
 * and shows a confirmation that names Complete_Buy. Balances live on the web singleton's user info
 * and are written to mgr_storage after each change.
 */
using UnityEngine;
using System.Collections;
using ZENVOVIA;
using FenteRio;

using UnityEngine.Advertisements;
using System;
using CodeStage.AntiCheat.ObscuredTypes;


public class ui_unit_shop_cash : MonoBehaviour 
{
    public GameObject _obj_btn_ad  ;
	public GameObject _obj_btn_not_ad;

    public GameObject _cost_type;
    
	public UILabel lbl_price_not_ad;
	
	public UILabel  lbl_price       ;
	public UILabel  lbl_title       ;
	public UISprite spr_costtype    ;
	public UISprite spr_shopicon    ;

    public ui_panel_shop_cash parent_panel;

    public Transform _trs_button;

    public GameObject _obj_event;

	// for package
    public UILabel _lbl_desc;
    public UILabel _lbl_refreshtime;

	/// <summary>
	/// This stays null until InitUnit runs. The countdown code skips work while it is null, but
	/// on_purchase, Complete_Buy and the ad handlers read it directly, so InitUnit must come first.
	/// </summary>
	info_shop _shop_info = null;
	string _str_shop_icon;

    FenteRio.web.on_req__callback   _callback_func        =         null;
   
    private void Awake()
    {
    }
	void Start ()
    {
		CheckAdThread ();
	}

    void  Update()
    {
        CheckAdTime();
    }

    /// <summary>
    /// Cooldown deadlines are future DateTimes held on mgr_gui. While a deadline is later than now,
    /// the remaining span is shown as MM:SS. For example, 125 seconds left shows 02:05, and a fresh
    /// 200-second cooldown shows 03:20. Hours are not shown. Once the deadline passes, the label
    /// keeps its last text.
    /// </summary>
    void CheckAdTime()
    {
        if(_shop_info != null)
        {
            if(_shop_info.info_category == "GOLD_CHARGE")
            {
                if (mgr_gui.singleton._last_view_ad_gold.CompareTo(DateTime.Now) > 0)
                {
                    TimeSpan arr = mgr_gui.singleton._last_view_ad_gold.Subtract(DateTime.Now);
                    _lbl_refreshtime.text = string.Format("{0}:{1}", arr.Minutes.ToString("D2"), arr.Seconds.ToString("D2"));
                }
            }
            else if(_shop_info.info_category == "STAMINA_CHARGE")
            {
                if (mgr_gui.singleton._last_view_ad_stamina.CompareTo(DateTime.Now) > 0)
                {
                    TimeSpan arr = mgr_gui.singleton._last_view_ad_stamina.Subtract(DateTime.Now);
                    _lbl_refreshtime.text = string.Format("{0}:{1}", arr.Minutes.ToString("D2"), arr.Seconds.ToString("D2"));
                }
            }
        }
    }

    /// <summary>
    /// This runs the same countdown as CheckAdTime, repeated every half second when it runs as a
    /// coroutine. bLoop is never cleared, so the loop only ends when the coroutine is stopped or
    /// the object is destroyed.
    /// </summary>
    IEnumerator CheckAdThread()
    {
        bool bLoop = true;

		do {
            if (_shop_info != null)
            {
                if (_shop_info.info_category == "GOLD_CHARGE")
                {
                    if (mgr_gui.singleton._last_view_ad_gold.CompareTo(DateTime.Now) > 0)
                    {
                        TimeSpan arr = mgr_gui.singleton._last_view_ad_gold.Subtract(DateTime.Now);
                        _lbl_refreshtime.text = string.Format("{0}:{1}", arr.Minutes.ToString("D2"), arr.Seconds.ToString("D2"));
                    }
                }
                else if (_shop_info.info_category == "STAMINA_CHARGE")
                {
                    if (mgr_gui.singleton._last_view_ad_stamina.CompareTo(DateTime.Now) > 0)
                    {
                        TimeSpan arr = mgr_gui.singleton._last_view_ad_stamina.Subtract(DateTime.Now);
                        _lbl_refreshtime.text = string.Format("{0}:{1}", arr.Minutes.ToString("D2"), arr.Seconds.ToString("D2"));
                    }
                }
            }

            yield return new WaitForSeconds(0.5f);           
		} while(bLoop);
	}

    public void restart()
    {
        StopCoroutine(CheckAdThread());
        StartCoroutine(CheckAdThread());
    }

    public void InitUnit(info_shop gc_info, string p_catelogy) 
    { 

		_shop_info = gc_info;

		// price stays 0 for zero or negative costs, so the ulong cast below only ever sees a
		// positive value.
		ulong price = 0;

		if(gc_info.info_cost > 0)
		{
			price = (ulong)gc_info.info_cost;
		}


		// Buttons and labels are filled only when the description key resolves in table_string.
		// Otherwise the prefab defaults remain, but update_ui and update_currency still run.
		if (table_string.singleton.get_string_by_key(gc_info.info_desc_id) != null) 
		{
			// info_ad is compared with the exact strings ON and OFF. Any other value shows the
			// non-ad button here, yet the category branches below then set no non-ad price.
			if (gc_info.info_ad == "ON") 
			{
				_obj_btn_ad.SetActive (true);
				_obj_btn_not_ad.SetActive (false);
			} 
			else 
			{
				_obj_btn_ad.SetActive (false);
				_obj_btn_not_ad.SetActive (true);
			}
				
            if (p_catelogy == "GOLD_CHARGE")
            {
                lbl_title.text = table_coding_string.singleton.get_coding_string(e_coding_string.COIN);
                spr_shopicon.spriteName = "Money";
				// 골드
                lbl_price.text = gc_info.info_cost.ToString();
                spr_costtype.gameObject.SetActive(true);
                if (gc_info.info_ad == "OFF")
                {
                    _cost_type.SetActive(true);
                    lbl_price_not_ad.text = gc_info.info_cost.ToString();
                }
            }
            else if (p_catelogy == "STAMINA_CHARGE")
            {
                lbl_title.text = table_coding_string.singleton.get_coding_string(e_coding_string.GAIN_STAMINA_TEXT);
                spr_shopicon.spriteName = "lightning";
				lbl_price.text = gc_info.info_cost.ToString();
                spr_costtype.gameObject.SetActive(true);
                if (gc_info.info_ad == "OFF")
                {
                    _cost_type.SetActive(true);
                    lbl_price_not_ad.text = gc_info.info_cost.ToString();
                }
            }
            else if (p_catelogy == "CASH")
            {
                lbl_title.text = table_coding_string.singleton.get_coding_string(e_coding_string.RUBBY);
                // The cost is divided by 1000 for the dollar label. For example, a cost of 4990
                // shows as $4.99.
                string price_str = string.Format("${0}",gc_info.info_cost / 1000.0f);
                if (price_str != string.Empty)
                {
                    lbl_price_not_ad.text = price_str;
                }
                else
                {
                    lbl_price_not_ad.text = string.Format("\\{0:N0}", price);
                }
            }

            lbl_title.color = Color.gray;
            // The description shows the charge amount with an x prefix, so a charge of 500 shows
            // as x500.
            _lbl_desc.text = string.Format("x{0}", gc_info.info_charge);
		}
        update_ui();

        update_currency();
	}

	public void update_ui()
	{
	}

	public void SetActive_Buy(bool p_val)
	{
		// This toggles only the UIButton component on _trs_button; the button's game object stays
		// active.
		_trs_button.gameObject.GetComponent<UIButton>().enabled = p_val;
	}

    void update_currency()
    {
        // The cash shop panel's currency display is refreshed only when mgr_gui holds one.
        if (mgr_gui.singleton._pl_shop_cash != null)
        {
            mgr_gui.singleton._pl_shop_cash.update_currency();
        }
    }

	//----------------------------------
    public void on_purchase()
    {
        // This relies on InitUnit having set _shop_info. Only the exact value ON takes the ad
        // path.
        if (_shop_info.info_ad == "ON")        
            on_view_ad();                
        else
            on_shop_act();
    }

    public void on_shop_act()
	{
		if (_shop_info != null) 
		{
			// Any iap id other than the empty string, including null, sends the purchase to
			// mgr_charge as an in-app purchase. Otherwise the item is bought with in-game cash.
			if(_shop_info.info_iap_id != string.Empty)
			{				
				mgr_charge.singleton.PurchaseById((ObscuredUInt)_shop_info.info_id, _shop_info.info_iap_id, e_purchase_type.cash_shop);
			}
			else
			{
				// A cost above the current cash shows a shortage message and returns before
				// parent_panel is updated. A cost equal to the cash is allowed.
				if ((ulong)_shop_info.info_cost > FenteRio.web.singleton._user_info._cash )
				{
					string str_msg = table_coding_string.singleton.get_coding_string(e_coding_string.WARNING_MESSAGE_SHORTAGE_MONEY);
					mgr_gui.singleton.show_msg(e_ui_msg_type._e_normal, str_msg, e_ui_msg._e_ok, null, null, null);
					return;
				}
				else
				{
					string str_msg = table_coding_string.singleton.get_coding_string(e_coding_string.BUY);
					// show_msg receives this game object and the name Complete_Buy. The string has
					// to match that method's name.
					mgr_gui.singleton.show_msg(e_ui_msg_type._e_normal, str_msg, e_ui_msg._e_ok_cancel, gameObject, "Complete_Buy", null);
				}
			}
		}

        // This unit is recorded on the parent panel after every attempt that passed the cash
        // check, including in-app purchases and the case where _shop_info is null.
        parent_panel._unit_cash = this;
	}

	public void Complete_Buy()
	{
        // CASH only adds info_charge to cash. Gold and stamina add their charge and subtract
        // info_cost from cash. For example, with cash 100, cost 30 and charge 500, a gold purchase
        // leaves cash at 70 and adds 500 coin. Each new balance is cast to int before it is
        // stored.
        if (_shop_info.info_category == "CASH")
        {
            FenteRio.web.singleton._user_info._cash += (ulong)_shop_info.info_charge;
            mgr_storage.singleton.set_cash((int)FenteRio.web.singleton._user_info._cash);
        }
        else if (_shop_info.info_category == "GOLD_CHARGE")
        {
            FenteRio.web.singleton._user_info._coin += (ulong)_shop_info.info_charge;
            mgr_storage.singleton.set_gold((int)FenteRio.web.singleton._user_info._coin);

            FenteRio.web.singleton._user_info._cash -= (ulong)_shop_info.info_cost;
            mgr_storage.singleton.set_cash((int)FenteRio.web.singleton._user_info._cash);
        }
        else if(_shop_info.info_category == "STAMINA_CHARGE")
        {
            FenteRio.web.singleton._user_info._stamina += (ulong)_shop_info.info_charge;
            mgr_storage.singleton.set_stamina((int)FenteRio.web.singleton._user_info._stamina);

            FenteRio.web.singleton._user_info._cash -= (ulong)_shop_info.info_cost;
            mgr_storage.singleton.set_cash((int)FenteRio.web.singleton._user_info._cash);
        }
        


		string str_msg = table_coding_string.singleton.get_coding_string(e_coding_string.MSG_NORMAL_PURCHASE_COMPLETE);
		mgr_gui.singleton.show_msg(e_ui_msg_type._e_normal,str_msg, e_ui_msg._e_ok, null, null, null);

        update_currency();
	}

    public void Complete_Buy_By_AD()
    {
        // Ad rewards grant the same charges as Complete_Buy but never take cash.
        if (_shop_info.info_category == "CASH")
        {
            FenteRio.web.singleton._user_info._cash += (ulong)_shop_info.info_charge;
            mgr_storage.singleton.set_cash((int)FenteRio.web.singleton._user_info._cash);
        }
        else if (_shop_info.info_category == "GOLD_CHARGE")
        {
            FenteRio.web.singleton._user_info._coin += (ulong)_shop_info.info_charge;
            mgr_storage.singleton.set_gold((int)FenteRio.web.singleton._user_info._coin);
        }
        else if (_shop_info.info_category == "STAMINA_CHARGE")
        {
            FenteRio.web.singleton._user_info._stamina += (ulong)_shop_info.info_charge;
            mgr_storage.singleton.set_stamina((int)FenteRio.web.singleton._user_info._stamina);
        }



        string str_msg = table_coding_string.singleton.get_coding_string(e_coding_string.MSG_NORMAL_PURCHASE_COMPLETE);
        mgr_gui.singleton.show_msg(e_ui_msg_type._e_normal, str_msg, e_ui_msg._e_ok, null, null, null);

        update_currency();

		// web_pause_stop runs here, and the ad result handlers call it again after this method
		// returns.
		mgr_gui.singleton.web_pause_stop ();
    }
    //------------------------------------
    public void on_view_ad()
    {
        // While a category's deadline lies in the future, the request is ignored. GOLD_CHARGE uses
        // request_unity_ads_by_callback and logs an error when that returns false. STAMINA_CHARGE
        // uses show_admob. Other categories do nothing.
        if (_shop_info.info_category == "GOLD_CHARGE")
        {
            if (mgr_gui.singleton._last_view_ad_gold.CompareTo(DateTime.Now) > 0)
            {
                return;
            }

			mgr_gui.singleton.request_req_loading (4.0f, null);
            if (!mgr_ad_plugin.singleton.request_unity_ads_by_callback(HandleShowResult))
                Debug.LogError("Unity Advertisement.IsReady :::: NOT READY");


        }
		else if(_shop_info.info_category == "STAMINA_CHARGE")
		{
			if (mgr_gui.singleton._last_view_ad_stamina.CompareTo(DateTime.Now) > 0)
			{
				return;
			}

			mgr_gui.singleton.request_req_loading (4.0f, null);
			mgr_ad_plugin.singleton.show_admob (HandleShowResult_by_Admob);
        }
    }

	/// <summary>
	/// Finished grants the reward and starts a 200-second cooldown for the matching category.
	/// Skipped or Failed only writes a log message. web_pause_stop runs for every result.
	/// </summary>
	void HandleShowResult_by_Admob(ShowResult result)
	{
		if (result == ShowResult.Finished)
		{
			Complete_Buy_By_AD();

			if (_shop_info.info_category == "GOLD_CHARGE")
			{
				mgr_gui.singleton._last_view_ad_gold = System.DateTime.Now.AddSeconds(200);
			}
			else if (_shop_info.info_category == "STAMINA_CHARGE")
			{
				mgr_gui.singleton._last_view_ad_stamina = System.DateTime.Now.AddSeconds(200);
			}
		}
		else if (result == ShowResult.Skipped)
		{
			Debug.Log("video was skipped - Do Not reward the player.");
		}
		else if (result == ShowResult.Failed)
		{
			Debug.LogError("Video failed to show");
		}

		mgr_gui.singleton.web_pause_stop ();
	}
	/// <summary>
	/// This handles results the same way as HandleShowResult_by_Admob and serves the GOLD_CHARGE
	/// path of on_view_ad.
	/// </summary>
	void HandleShowResult(ShowResult result)
	{
		if (result == ShowResult.Finished)
		{
			Complete_Buy_By_AD();

			if (_shop_info.info_category == "GOLD_CHARGE")
			{
				mgr_gui.singleton._last_view_ad_gold = System.DateTime.Now.AddSeconds(200);
			}
			else if (_shop_info.info_category == "STAMINA_CHARGE")
			{
				mgr_gui.singleton._last_view_ad_stamina = System.DateTime.Now.AddSeconds(200);
			}
		}
		else if (result == ShowResult.Skipped)
		{
			Debug.Log("video was skipped - Do Not reward the player.");
		}
		else if (result == ShowResult.Failed)
		{
			Debug.LogError("Video failed to show");
		}

        mgr_gui.singleton.web_pause_stop ();
	}
    //--------------------------------------
}
