using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The stack of UI states of the top menus (mail ...) and the prefabs their top-menu panels are
/// made from. A state is asked for by triggering its command.
/// </summary>
public class ui_state_mgr : MonoBehaviour
{
	public class state
	{
		public string	_state_command	= string.Empty;	//!< event that asks for the state
		public bool		isCommandFlag	= false;		//!< its command was triggered while it was on the stack
	}

	static ui_state_mgr m_singleton;

	public static ui_state_mgr singleton
	{
		get
		{
			return m_singleton;
		}
	}

	// top menu prefabs
	public GameObject	_ui_top_menu_mail__center;
	public GameObject	_ui_top_menu_mail__right;
	public GameObject	_ui_back_from_state;

	public state		_ui_top_menu__mail	= new state();

	List<state>			_lst_stack			= new List<state>();

	void Awake()
	{
		m_singleton = this;
	}

	public void clear_state()
	{
		_lst_stack.Clear();
	}

	public void stack_push( state p_state )
	{
		_lst_stack.Add( p_state );
	}

	public ui_state_mgr get_context()
	{
		return this;
	}

	//! flags the states on the stack whose command this is
	public void TriggerEvent( string p_command )
	{
		foreach( state l_state in _lst_stack )
		{
			if( l_state._state_command == p_command )
			{
				l_state.isCommandFlag = true;
			}
		}
	}
}
