/*
 * Runs the prologue tutorial through one scene singleton, set in Awake, that records whether
 * tutorial mode is on and keeps the friendly and enemy units taking part so they can be killed or
 * made to cast by position. Input steps use one-shot flags: each poll returns true once and clears
 * its flag. The drag and click polls also raise a request that checkSelectDragChar or
 * checkSelectClickChar must answer before a later poll succeeds. delay_act is a separate timer
 * that reports when a delay has passed.
 */
using UnityEngine;
using System.Collections.Generic;

public class delay_act
{
	public GameObject _obj;
	public float _t_delay;
	public float _t_cur;
	public bool _b_act;
	
	public delay_act()
	{
	}

	/// <summary>
	/// Adds each frame's Time.deltaTime to _t_cur and keeps returning true once it reaches
	/// _t_delay, since nothing here resets it; with _t_delay 0.5 and 0.2 s frames, the third call
	/// is the first true one (0.6).
	/// </summary>
	public bool check_act(float p_delta)
	{
		_t_cur += Time.deltaTime;
		if( _t_cur >= _t_delay)
		{
			return true;
		}
		return false;
	}
}

public class mgr_prologue : MonoBehaviour 
{
	static mgr_prologue m_singleton;
	public bool _b_isTutorial;
	public bool _b_SelectChar ;
	public bool _b_ReqSelectDragChar;
	public bool _b_SelectDragChar ;
	public bool _b_ReqSelectClickChar;
	public bool _b_SelectClickChar ;
	public bool _b_ClickSkill;
	public bool _b_is_notdead_friend;
	public bool _b_show_skill;
	public List<obj_container> _lst_tut_friend = new List<obj_container>();
	public List<obj_container> _lst_tut_enermy = new List<obj_container>();
	public mgr_prologue()
	{
		
	}

	static public mgr_prologue singleton
	{
		get
		{
			return m_singleton;
		}
	}

	void Awake()
	{
		m_singleton = this;
	}

	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{

	}

	/// <summary>
	/// Only ids 100000 and 100001 qualify; 100002 returns false.
	/// </summary>
	public bool isTutorial(int p_quest_id)
	{
		if(p_quest_id >= 100000 &&
			p_quest_id <= 100001)
		{
			return true;
		}
		return false;
	}

	public void add_tut_friend(obj_container p_con)
	{
		if(p_con == null)
		{
			return;
		}
		if(_lst_tut_friend != null)
		{
			_lst_tut_friend.Add(p_con);
		}
	}

	public void add_tut_enermy(obj_container p_con)
	{
		if(p_con == null)
		{
			return;
		}
		if(_lst_tut_enermy != null)
		{
			_lst_tut_enermy.Add(p_con);
		}
	}
	/// <summary>
	/// Both unit lists are emptied whether the mode turns on or off, so units must be added again
	/// afterward.
	/// </summary>
	public void set_Tutorial(bool p_val)
	{
		Debug.Log("set_Tutorial : " + p_val );
		_b_isTutorial = p_val;
		_lst_tut_friend.Clear();
		_lst_tut_enermy.Clear();
	}

	public bool is_Tutorial()
	{
		return _b_isTutorial;
	}


	public bool is_selectChar()
	{
		if(_b_SelectChar == true)
		{
			_b_SelectChar = false;
			return true;
		}
		return false;
	}
	

	/// <summary>
	/// A false result leaves the request raised; checkSelectDragChar then sets the selection, and
	/// the next call returns true and clears both selections and the request.
	/// </summary>
	public bool is_selectDragChar()
	{
		if(_b_SelectDragChar == true)
		{
			_b_SelectDragChar = false;
			_b_SelectClickChar = false;
			_b_ReqSelectDragChar = false;
			return true;
		}
		_b_ReqSelectDragChar = true;
		return false;
	}

	public bool is_selectClickChar()
	{
		if(_b_SelectClickChar == true)
		{
			_b_SelectClickChar = false;
			_b_SelectDragChar = false;
			_b_ReqSelectClickChar = false;
			return true;
		}
		_b_ReqSelectClickChar = true;
		return false;
	}

	public bool is_clickSkill()
	{
		if(_b_ClickSkill == true)
		{
			_b_ClickSkill = false;
			return true;
		}
		return false;
	}

	public bool is_notdead_friend()
	{
		return _b_is_notdead_friend;	
	}

	public void checkSelectDragChar()
	{
		if(_b_ReqSelectDragChar == true)
		{
			_b_SelectDragChar = true;
		}
	}

	public void checkSelectClickChar()
	{
		if(_b_ReqSelectClickChar == true)
		{
			_b_SelectClickChar = true;
		}
	}

	/// <summary>
	/// Returns false only for a friendship that is neither friend nor enemy, even when no unit
	/// dies. A nonzero idx is a 1-based position that counts null entries: with [A, null, B], idx 3
	/// kills B and idx 2 kills nothing.
	/// </summary>
	public bool set_dead_npc(int idx, e_friendship p_friendtype )
	{
		List<obj_container> _lst = null;
		if(p_friendtype == e_friendship._e_friend)
		{
			_lst = _lst_tut_friend;
		}
		else if(p_friendtype == e_friendship._e_enemy)
		{
			_lst = _lst_tut_enermy;
		}
		if(_lst == null)
		{
			return false;
		}
		
		if(idx == 0)
		{
			foreach(obj_container n in _lst)
			{
				if(n == null)
				{
					continue;
				}
				if(n.is_dead() == false)
				{
					n.set_hp(0);
					n.set_friend(p_friendtype);
					n.change_state_ai(StateID.ai_dead);
					
					
				}
			}
		}
		else
		{
			int iCount = 0;
			foreach(obj_container n in _lst)
			{
				iCount ++;
				if(n == null)
				{
					continue;
				}
				if(idx != iCount)
				{
					continue;
				}
				
				if(n.is_dead() == false)
				{
					n.set_hp(0);
					n.set_friend(p_friendtype);
					n.change_state_ai(StateID.ai_dead);
					break;
				}
			}
		}
		return true;
	}
	/// <summary>
	/// The tutorial's friendly unit at idx (as set_dead_npc counts them; 0 is every one) casts its
	/// active skill at once, its cost filled first.
	/// </summary>
	public void use_skill(int idx)
	{
		int iCount = 0;
		foreach(obj_container n in _lst_tut_friend)
		{
			iCount ++;
			// The count rises before this skip so positions match set_dead_npc even past null or
			// dead units.
			if(n == null || n.is_dead() || null == n._skill || null == n._skill._active)
			{
				continue;
			}
			if(idx != 0 && idx != iCount)
			{
				continue;
			}
			n._skill._active.fill_skill_cost();
			n._skill.apply_skill_instance(n._skill._active);
		}
	}

	/// <summary>
	/// Outside tutorial mode this does nothing; otherwise each registered friendly unit is
	/// deselected.
	/// </summary>
	public void reset_select_tut_team()
	{
		if(is_Tutorial() == false)
		{
			return;
		}

		foreach(obj_container n in _lst_tut_friend)
		{
			if(n == null)
			{
				continue;
			}
			n.active_sel_player(false);
		}
	}

}
