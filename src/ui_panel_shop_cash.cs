/*
 * Shows the shop panel: a horizontal scroll list of products from the product table, plus labels
 * for the user's cash, coin and stamina. start_panel locks input and calls start, which registers
 * the panel with mgr_gui and runs InitScene to set depths and build the list through DrawUnit.
 * Each list unit gets this panel as parent_panel. Closing goes through request_finish, which
 * releases the input lock, and finish turns off the loader camera's render-to-texture.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ui_panel_shop_cash : ui_panel_base
{
	public int _panel_depth;
	public UILabel _lbl_title;
	public UILabel labelKey;
	public UILabel labelGold;
	public UILabel labelCash;
	
	public ui_unit_shop_cash _req_unit = null;
	
	public GameObject _obj_scroll = null;
	public ui_unit_shop_cash _unit_cash = null;
	/// <summary>
	/// Collects every unit DrawUnit creates.
	/// </summary>
	private List<ui_unit_shop_cash> _list_unit_shop = new List<ui_unit_shop_cash>();
	
	// Use this for initialization
	void Awake()
	{
	}
	
	void Start()
	{
	}
	
	// Update is called once per frame
	void Update()
	{
	}
	
	private IEnumerator RefreshData()
	{
		bool bLoop = true;
		
		do
		{			
			labelCash.text = string.Format("{0:N0}" , FenteRio.web.singleton._user_info._cash);
			labelGold.text = string.Format("{0:N0}" , FenteRio.web.singleton._user_info._coin);
			labelKey.text = string.Format("{0:N0}" , FenteRio.web.singleton._user_info._stamina);
			yield return new WaitForSeconds(0.3f);			
		}
		while(bLoop);	
	}
	
	public void update_currency()
	{
		// The N0 format adds group separators and no decimals; 12345 shows as 12,345 under an
		// English culture.
		labelCash.text = string.Format("{0:N0}" , FenteRio.web.singleton._user_info._cash);
		labelGold.text = string.Format("{0:N0}" , FenteRio.web.singleton._user_info._coin);
		labelKey.text = string.Format("{0:N0}" , FenteRio.web.singleton._user_info._stamina);		
	}

	
	public void set_text()
	{
		_lbl_title.text = table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.SHOP);
	}
	
	
	/// <summary>
	/// Refreshes only the single unit held in _unit_cash, not the units in _list_unit_shop.
	/// </summary>
	public void UpdateInfo()
	{
		if (_unit_cash != null)
		{
			_unit_cash.update_ui();
		}
	}
	
	private void InitScene()
	{
		set_text();
		
		// A depth of 0 becomes 10. The scroll container then sits one above the panel and its
		// ScrollView child two above, so 10 gives 11 and 12.
		if (_panel_depth == 0)
		{
			_panel_depth = 10;
		}
		int depth = _panel_depth + 1;
		mgr_gui.adjust_depth(_obj_scroll, depth);
		
		UIScrollViewExtension ext = _obj_scroll.GetComponent<UIScrollViewExtension>();
		
		Transform trans = _obj_scroll.transform.Find("ScrollView");
		// Without a ScrollView child, nothing is drawn and objScrollView is left as it was.
		if (trans == null)
		{
			Debug.Log("null scrollview");
			return;
		}
		
		ext.objScrollView = trans.gameObject;
		
		depth = _panel_depth + 2;
		mgr_gui.adjust_depth(trans.gameObject, depth);
		
		DrawUnit();
	}
	
	public void DrawUnit()
	{
		GameObject go;
		
		UIScrollViewExtension ext = _obj_scroll.GetComponent<UIScrollViewExtension>();
		
		// Existing scroll items are removed first, so calling DrawUnit again rebuilds the list.
		ext.DeleteItemAll();
		
		int index = 0;
		ui_unit_shop_cash scriptTo;
		foreach(info_shop v in table_shop_product.singleton._dic_info.Values)
		{
			// Products marked OFF are skipped in every category.
			if (v.info_open == "OFF") continue;
			
			if (v.info_category == "CASH")
			{
				// CASH products show only for the market held by mgr_charge; categories other than
				// CASH, GOLD_CHARGE and STAMINA_CHARGE are not listed.
				if (v.info_market_type != mgr_charge.singleton._e_market) continue;
				
				// index counts only added units, so positions stay consecutive with no gaps for
				// skipped products.
				go = ext.addUnitInHorizon(index, 0);
				scriptTo = go.GetComponent<ui_unit_shop_cash>();
				scriptTo.InitUnit(v, "CASH");
				scriptTo.parent_panel = this;
				_list_unit_shop.Add(scriptTo);
				index++;
			}
			else if (v.info_category == "GOLD_CHARGE" || v.info_category == "STAMINA_CHARGE")
			{
				go = ext.addUnitInHorizon(index, 0);
				scriptTo = go.GetComponent<ui_unit_shop_cash>();
				scriptTo.InitUnit(v, v.info_category);
				scriptTo.parent_panel = this;
				_list_unit_shop.Add(scriptTo);
				index++;
			}
		}
		
		Transform objScroll = _obj_scroll.transform.Find("ScrollView"); 
		// The scroll position resets after filling so the list starts at its first unit.
		objScroll.GetComponent<UIScrollView>().ResetPosition();
	}

	
	
	public void set_depth(int p_depth)
	{
		if (p_depth < 0) return;
		
		_panel_depth = p_depth;
		
		// Besides storing the value, the depth is applied to the UIPanel on this object when one
		// exists.
		UIPanel panel = (UIPanel)GetComponent(typeof(UIPanel));
		if ((bool)panel)
		{
			panel.depth = p_depth;
		}
	}
	
	public void on_exit()
	{
		Debug.Log("ui_panel_shop_cash ----------------------- on_exit");
		request_finish();
	}
	
	public override void start_panel()
	{
		// The ad plugin is told the store opened only when its singleton exists.
		if (null != mgr_ad_plugin.singleton)
		{
			mgr_ad_plugin.singleton.store_open();
		}
		
		// Input stays locked until request_finish releases it, or, when the panel finishes at once
		// below, until that finish.
		mgr_input.singleton.set_lock_control(true);
		
		if (null == m_tw_end_alpha)
		{
			// The lock is released before this early finish because request_finish, which normally
			// releases it, does not run on this path.
			mgr_input.singleton.set_lock_control(false);
			finish();
			return;			
		}
		
		if (null == m_tw_start_scale)
		{
			mgr_input.singleton.set_lock_control(false);
			finish();
			return;			
		}
		
		start();
	}
	
	public override void request_finish()
	{
		mgr_input.singleton.set_lock_control(false);
		base.request_finish();
	}
	
	public override void end_panel()
	{
		if (null == m_tw_end_alpha)
		{
			finish();
			return;			
		}
		
		if (null == m_tw_start_scale)
		{
			finish();
			return;			
		}
		
		finish();
	}

	public override void start()
	{		
		mgr_gui.singleton._pl_shop_cash = this;
		
		InitScene();
		
		base.start();
	}
	
	public override void finish()
	{
		dh_camera cam = mgr_loader.singleton._dh_cam;
		if (null != cam)
		{
			cam.set_active_rtt(false);
		}
		
		base.finish();
	}
	
	/**on_back
	@return : true (해당 UI의 종료를 책임짐), false (UI의 종료를 책임지지 않음)*/
	public override bool on_back()
	{
		request_finish();
		
		return true;
	}
	
	public override Transform get_ui_tf_by_index(int p_idx)
	{
		return null;
	}
	
	public override void apply_ui_by_index(int p_idx)
	{
		Transform tf = get_ui_tf_by_index(p_idx);
		if (tf == null) return;
		
		if (p_idx == 0)
		{
			on_exit();
		}
	}
	
	public override void apply_ui_by_index(qt_condi p_condi)
	{
		Transform tf = get_ui_tf_by_index(p_condi._code);
		if (tf == null) return;
	}

	public override string type()
	{
		return type_name();
	}
	
	public static string type_name()
	{
		return "pl_shop_cash";
	}
}
