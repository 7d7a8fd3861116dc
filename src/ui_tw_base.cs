/*
 * Plays one list of NGUI tweeners to show a UI element and another to hide it, and records in
 * _state which was last requested. start_ui activates the object first, then restarts each start
 * tweener from its beginning. end_ui does the same for the end list without touching activation.
 * set_delay_start also hooks finish_start onto the first start tweener, which requests a GUI
 * effect and then deactivates the object. The _b_test flags trigger start_ui and end_ui from the
 * inspector.
 */
using UnityEngine;
using System.Collections.Generic;

public class ui_tw_base : MonoBehaviour
{
	//===========================================
	public enum e_st : int
	{
		_none=0,
		_start,
		_end,
	};
	//===========================================
	public bool _b_test;
	public bool _b_test_end;
	public e_st _state;
	
	public ui_panel_pd_mov _pl_move;
	public bool _b_last = false;

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(_b_test)
		{
			_b_test = false;
			start_ui();
		}
		
		if(_b_test_end)
		{
			_b_test_end = false;
			end_ui();
		}
	}

	public List<UITweener> _lst_tw_start = new List<UITweener>();
	public List<UITweener> _lst_tw_end = new List<UITweener>();
	
	EventDelegate _evt_finish_start = new EventDelegate();
	
	//[ function ]===============================================
	public void set_delay_start(float p_val)
	{
		_evt_finish_start.Set(this, "finish_start");
		for(int _i = 0; _i < _lst_tw_start.Count; _i++)
		{
			UITweener _item = _lst_tw_start[_i];
			// Only index 0 receives finish_start, so it fires when the first tweener finishes even
			// if others run longer; finish_start is not hooked until this method is called.
			if(0 == _i)
			{
				_item.AddOnFinished(_evt_finish_start);
			}
			
			_item.delay = p_val;
		}
	}
	
	public void set_delay_end(float p_val)
	{
		for(int _i = 0; _i < _lst_tw_end.Count; _i++)
		{
			UITweener _item = _lst_tw_end[_i];
			_item.delay = p_val;
		}
	}
	
	public void start_ui()
	{
		if(false == gameObject.activeSelf)
		{
			gameObject.SetActive(true);
		}
		
		_state = e_st._start;
		if(_lst_tw_start.Count == 0)
		{
			return;
		}

		for(int _i = 0; _i < _lst_tw_start.Count; _i++)
		{
			UITweener _item = _lst_tw_start[_i];
			_item.ResetToBeginning();
			_item.enabled = true;
		}
	}
	
	public void end_ui()
	{
		_state = e_st._end;
		if(_lst_tw_end.Count == 0)
		{
			return;
		}

		for(int _i = 0; _i < _lst_tw_end.Count; _i++)
		{
			UITweener _item = _lst_tw_end[_i];
			_item.ResetToBeginning();
			_item.enabled = true;
		}
	}
	//[ function ]===============================================
	//[ callback ] ///////////////////////////////////////////////
	public void finish_start()
	{
		if(null != _pl_move && null != mgr_gui.singleton)
		{
			if(_b_last)
			{
				mgr_gui.singleton.request_fx_mix_ligth_1(_pl_move._root_drop_1);
			}
			else
			{
				mgr_gui.singleton.request_fx_mix_drop_1(_pl_move._root_drop_1);
			}
		}
		
		// The object is deactivated even when no effect is requested.
		gameObject.SetActive(false);
	}
	
	public void set_callback_start(int p_idx, MonoBehaviour p_mono, string p_func)
	{
		if(_lst_tw_start.Count == 0 || _lst_tw_start.Count <= p_idx)
		{
			return;
		}

		EventDelegate _evt = new EventDelegate(p_mono, p_func);
		UITweener _item = _lst_tw_start[p_idx];
		// SetOnFinished replaces the tweener's existing callbacks, so for index 0 it also drops
		// finish_start; add_callback_start appends instead.
		_item.SetOnFinished(_evt);
	}
	
	public void add_callback_start(int p_idx, MonoBehaviour p_mono, string p_func)
	{
		if(_lst_tw_start.Count == 0 || _lst_tw_start.Count <= p_idx)
		{
			return;
		}

		EventDelegate _evt = new EventDelegate(p_mono, p_func);
		UITweener _item = _lst_tw_start[p_idx];
		_item.AddOnFinished(_evt);
	}
	
	public void set_callback_end(int p_idx, MonoBehaviour p_mono, string p_func)
	{
		if(_lst_tw_end.Count == 0 || _lst_tw_end.Count <= p_idx)
		{
			return;
		}

		EventDelegate _evt = new EventDelegate(p_mono, p_func);
		UITweener _item = _lst_tw_end[p_idx];
		_item.SetOnFinished(_evt);
	}
	//[ callback ] ///////////////////////////////////////////////
}
