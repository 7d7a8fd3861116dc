/*
 * Shows the arrows left and five skill slots, with a marker over the selected slot. start_panel
 * fills the slots from the stored slot assignments and the user's skill list, then registers the
 * panel with mgr_gui. A coroutine refreshes the arrow count every 0.2 seconds. A chosen slot stays
 * in _selected_idx until release_skill puts it on cooldown.
 */
using UnityEngine;
using System.Collections;

using System.Collections.Generic;

public class ui_panel_hud_top_left : ui_panel_base {
	
	public	UILabel				_lbl_arrow_count;

	public	GameObject			_sp_select_slot;

	public	GameObject			_obj_arrow;

	public	List<ui_ingame_slot_skill>	_lst_slot	= new List<ui_ingame_slot_skill>();

	/// <summary>
	/// A value of -1 means no slot is selected.
	/// </summary>
	public	int					_selected_idx = -1;

	private	void	Awake() {
	}
	
	private	void	Start() {

		StartCoroutine( "CheckThread" );
	}
	
	private	void	Update() {

	}

	IEnumerator	CheckThread() {

		bool	bLoop = true;
		
		do {
			update_left_arrow_count();
			
			yield return new WaitForSeconds(0.2f);
			
		} while( bLoop );
			
	}
	
	public	void	update_left_arrow_count() {
		
		_lbl_arrow_count.text = mgr_ingame.singleton._limit_arrow_count.ToString();
		if( mgr_ingame.singleton._limit_arrow_count < 0 ) {
			_lbl_arrow_count.text = "0";
		}
	}
	
	/// <summary>
	/// Moves the marker to the slot's parent position. With no marker the index is not recorded, so
	/// release_skill then does nothing.
	/// </summary>
	public	void	update_ui_skill_slot( int p_index ) {
		if( null != _sp_select_slot ) {
			_sp_select_slot.transform.localPosition = _lst_slot[p_index].transform.parent.transform.localPosition;
			_sp_select_slot.gameObject.SetActive(true);
			
			_selected_idx = p_index;
		}
	}
	
	/// <summary>
	/// Puts the selected slot on cooldown and clears both the selection and the marker.
	/// </summary>
	public	void	release_skill() {
		
		if( -1 == _selected_idx ) {
			return;
		}
		
		_lst_slot[_selected_idx].set_cooltime();
		_selected_idx = -1;
		_sp_select_slot.gameObject.SetActive( false );
	}

	public	void	on_press() {
		if( null != mgr_input.singleton ) {
			mgr_input.singleton.set_lock_control( true );
		}
	}

	public override		void	end_panel() {
		if( null == m_tw_end_alpha ) {
			finish();
			return;
		}

		if( null == m_tw_end_pos ) {
			finish();
			return;
		}

		m_tw_end_alpha.from	= 1.0f;
		m_tw_end_alpha.to	= 0.0f;

		m_tw_end_alpha.ResetToBeginning();

		m_tw_end_alpha.enabled = true;


		m_tw_end_pos.method	= _tw_e_method;

		m_tw_end_pos.eventReceiver = gameObject;
		m_tw_end_pos.callWhenFinished = "finish";
		m_tw_end_pos.from	= _v_to;
		m_tw_end_pos.to		= _v_from;


		m_tw_end_pos.ResetToBeginning();
		
		m_tw_end_pos.enabled = true;	
	}

	public override		void	start_panel() {
		
		int layer = 10;
		mgr_gui.adjust_depth( gameObject, layer );


		update_left_arrow_count();

		// A stored value of 0 or below hides the slot. Otherwise every skill whose _index matches
		// is passed to set_info along with the slot number, so if several skills match, the last
		// one wins.
		for( int i=0 ; i<5 ; i++ ) {
			int v_index = mgr_storage.singleton.get_skill_slot( i );
			if( v_index <= 0 ) {
				_lst_slot[i].gameObject.SetActive( false );
				continue;
			}
			foreach( FenteRio.st_skill st_skill in FenteRio.web.singleton._user_info._st_skill_list ) {
				if( (int)st_skill._index == v_index ) {
					
					_lst_slot[i].set_info( st_skill, i );

					
				}
			}
		}
		
		
		if( null != mgr_gui.singleton ) {
			mgr_gui.singleton._pl_hud_top_left = this;
		}
		
		if( null == m_tw_end_alpha ) {
			finish();
			return;
		}
		
		if( null == m_tw_end_pos ) {
			finish();
			return;
		}
		
		m_tw_end_alpha.from	= 0.0f;
		m_tw_end_alpha.to	= 1.0f;
		
		m_tw_end_alpha.ResetToBeginning();
		
		m_tw_end_alpha.enabled = true;
		
		
		m_tw_end_pos.method	= _tw_s_method;
		
		m_tw_end_pos.eventReceiver = gameObject;
		m_tw_end_pos.callWhenFinished = "start";
		
		_v_from				= m_tw_end_pos.from;
		_v_to				= m_tw_end_pos.to;
		
		
		m_tw_end_pos.ResetToBeginning();
		
		m_tw_end_pos.enabled = true;
	}
	

	public override		void	start() {
		base.start();
	}

	public override void request_finish() {

		if( null != mgr_gui.singleton ) {
			mgr_gui.singleton._pl_hud_top_left = null;
		}
			
		base.request_finish();
	}	

	public override		void	finish() {
		base.finish();
	}

	/// <summary>
	/// Reports the fixed class name given by type_name.
	/// </summary>
	public override	string	type() {
		return type_name();
	}

	public static string	type_name() {
		return "ui_panel_hud_top_left";
	}
}
