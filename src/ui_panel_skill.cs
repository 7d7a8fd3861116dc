/*
 * Builds and runs the skill list panel. start_panel sets the depth, passes false to
 * check_main_scene_and_set_active_lobby_main and plays quest music; only when both tweens exist
 * does it register with mgr_gui and call start, which adds a top menu and then rebuilds the list.
 * drawUnit creates a fresh scroll view, resets its extension, installs skill_init as the per-row
 * initializer and adds one row per skill through drawList and CreateUnit. Start locks input
 * control, and request_finish releases it; both on_exit and the back button lead there.
 */
using UnityEngine;

using System.Collections.Generic;

using ZENVOVIA;
using FenteRio;


using CodeStage.AntiCheat.ObscuredTypes;

public class ui_panel_skill : ui_panel_base 
{
	public GameObject pf_topmenu;
	public GameObject pf_scrollview;
	
	public GameObject obj_scroll;

	public List<UILabel> textList;
	public UILabel _lbl_title;

    enum e_button_mapping
    {
        back = 0,
    }
	
	//--------------------
	public Transform _transform_back;
	
	/// <summary>
	/// -1 means no depth has been assigned yet. set_depth ignores negative values, so once a depth
	/// is set it can only be replaced by another value of 0 or more. With the default, the scroll
	/// view gets depth 0 and its inner child gets depth 1.
	/// </summary>
	public int _panel_depth = -1;

	void Awake () 
	{
	}
	void Start () 
	{
		mgr_input.singleton.set_lock_control (true);

        set_text();
	}
	// Update is called once per frame
	void Update ()
	{
	}

	public void set_depth(int p_depth)
	{
		if (p_depth < 0) 
		{
			return;
		}
		
		_panel_depth = p_depth;
	}
	private void set_text() 
	{
		_lbl_title.text = table_coding_string.singleton.get_coding_string (e_coding_string.WEAPON_SKILL);
	}
	
	//---------------------------------------------
	private void createScrollView(GameObject p_scrollview)
	{
		// Any earlier scroll view is destroyed first, so repeated drawUnit calls leave only one
		// instance under this panel.
		if (obj_scroll != null)
		{
			Object.Destroy (obj_scroll);
		}
		
		obj_scroll = NGUITools.AddChild (gameObject, p_scrollview);
		// Depths stack on the panel depth. For example, with _panel_depth 10 the scroll view root
		// gets 11 and its ScrollView child gets 12, which keeps the list above the panel.
		mgr_gui.adjust_depth (obj_scroll, _panel_depth + 1);
		
		UIScrollViewExtension extends = obj_scroll.GetComponent<UIScrollViewExtension> ();
		
		// The prefab needs a child named ScrollView. Without it, objScrollView is never assigned
		// and the child depth is not adjusted, even though drawList later looks up the same child
		// by name.
		Transform trs_child = obj_scroll.transform.Find ("ScrollView");
		if (trs_child == null)
		{
			Debug.Log ("null scrollview");
			return;
		}
		extends.objScrollView = trs_child.gameObject;
		
		mgr_gui.adjust_depth (trs_child.gameObject, _panel_depth + 2);
	}
	
	private void InitScene()
	{
		GameObject obj = NGUITools.AddChild (gameObject, pf_topmenu);
		ui_top_menu m = obj.GetComponent<ui_top_menu> ();
		
		m.obj_parent = gameObject;
		// Closing from the top menu goes through on_exit, the same path the back button takes.
		m._query_exit = new query_empty (on_exit);
		m.lbl_title.text = table_coding_string.singleton.get_coding_string (e_coding_string.SKILL_LIST);
		
		drawUnit ();
	}
	
	
	void drawList ()
	{
		UnityEngine.Transform trs_tst = obj_scroll.transform.Find ("ScrollView");
		
		UIScrollViewExtension extend = obj_scroll.GetComponent<UIScrollViewExtension>();
		int index = 0;
		
		// Each skill in the user's list becomes one row, indexed from 0 in list order. An empty
		// list creates no rows and only resets the scroll position.
		List<FenteRio.st_skill> list = FenteRio.web.singleton._user_info._st_skill_list;
		foreach (FenteRio.st_skill lll in list)
		{
			CreateUnit(index, lll, extend, trs_tst.GetComponent<UIScrollView>());
			index++;
		}

		Debug.Log ("list skill : " + list.Count);
		
		trs_tst.GetComponent<UIScrollView> ().ResetPosition();
	}
	
	void skill_init(GameObject root, GameObject obj, int idx, int p_code)
	{
		if(obj != null)
		{
			// root is the row whose container CreateUnit filled with a skill. That container's
			// _skill initializes the unit in normal mode with this panel as its owner, and the
			// unit is then linked back to the container.
			ui_skill_row_container container = root.GetComponent<ui_skill_row_container>(); 
			ui_unit_skill c_unit_skill = obj.GetComponent<ui_unit_skill>();
			c_unit_skill.Init_normal(container._skill, this);
			container._unit_skill = c_unit_skill;
		}
	}
	
	void CreateUnit(int p_index, FenteRio.st_skill p_skill, UIScrollViewExtension sve, UIScrollView scr)
	{
		ui_unit_skill up;
		// addRowUnit may return null. In that case no container is filled for that index, but the
		// scroll position is still reset.
		GameObject obj = sve.addRowUnit(p_index);
		if(obj != null)
		{
			ui_skill_row_container container = obj.GetComponent<ui_skill_row_container>();
			container.InitUnit(p_index, p_skill);
			
			int rowindex;
			if(sve.columnSize > 1)
				rowindex = p_index % sve.columnSize;
			else
				rowindex = 0;
		}
		
		scr.ResetPosition();
	}

	bool drawUnit()
	{
		createScrollView (pf_scrollview);
		UIScrollViewExtension extend = obj_scroll.GetComponent<UIScrollViewExtension> ();
		// The load state is cleared before rows are deleted and rebuilt, and it is only marked
		// finished after drawList returns.
		extend.mLoadFinish = false;
		extend.mpreScrollValue = -1.0f;
		
		extend.DeleteItemAll ();
		// This must be assigned before SetUnitInfo and drawList so that rows created there go
		// through skill_init.
		extend.func_unit_init = skill_init;
		extend.SetUnitInfo ();
		drawList ();
		
		extend.mLoadFinish = true;
		
		return true;
	}
	
	//---------------------------------
	public void on_exit()
	{
		mgr_gui.singleton.check_main_scene_and_set_active_lobby_main (true);
		request_finish ();
	}
	
	public void on_finish_scale()
	{
	}
	
	//------------------------------------
	public override void start_panel()
	{
		mgr_gui.adjust_depth(gameObject, _panel_depth);
		mgr_gui.singleton.check_main_scene_and_set_active_lobby_main (false);
		mgr_sound.singleton.play_quest_bgmusic ();
		
		// Without either tween, the panel finishes at once and never registers with mgr_gui or
		// builds its contents.
		if (null == m_tw_end_alpha)
		{
			finish ();
			return;
		}
		
		if (null == m_tw_start_scale)
		{
			finish ();
			return;
		}
		
		if (null != mgr_gui.singleton) 
		{
			mgr_gui.singleton._pl_skill = this;
		}
		
		start ();
	}
	
	public override void request_finish()
	{
		// This releases the input lock taken in Start before the base class handles the finish.
		mgr_input.singleton.set_lock_control (false);
		
		base.request_finish ();
	}
	
	/// <summary>
	/// Every branch ends in finish. The tween checks only decide whether to return early.
	/// </summary>
	public override void end_panel()
	{
		if (null == m_tw_end_alpha)
		{
			finish ();
			return;
		}
		
		if (null == m_tw_start_scale)
		{
			finish ();
			return;
		}
		
		finish ();
	}
	
	public override void start()
	{
		// The menu and list are built before base.start runs.
		InitScene ();
		
		base.start ();
	}
	
	public override void finish()
	{
		dh_camera l_main_cam = mgr_loader.singleton._dh_cam;
		// When the loader has a camera, set_active_rtt is called on it with false.
		if (null != l_main_cam)
		{
			l_main_cam.set_active_rtt (false);
		}
		
		base.finish ();
	}

	//--------------------------------
	// button index
	public override Transform get_ui_tf_by_index( int p_idx )
	{
		// Only index 0 (back) maps to a transform. Any other index is reported as an error and
		// yields null.
		e_button_mapping l_bm = (e_button_mapping)p_idx;
		switch (l_bm)
		{
		case e_button_mapping.back:			return _transform_back;
		}

		log_reporter.ReportError( "ui_panel_skill : get_ui_tf_by_index : invalid button index." );
		return null;
	}
	
	public override void apply_ui_by_index( int p_idx )
	{
		e_button_mapping l_bm = (e_button_mapping)p_idx;
		switch (l_bm)
		{
		// Indices other than back are ignored without a report.
		case e_button_mapping.back:				on_exit();			break;
		}
	}

	//--------------------------------
	// type id
	public override string type () 	{	return type_name();		}

	/// <summary>
	/// The type string that type() returns for this panel.
	/// </summary>
	public static string type_name(){return "pl_skill";}
}
