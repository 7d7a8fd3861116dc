using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Root of a loaded dialog script (the dgs prefab, loaded by mgr_dgs): holds its table row, the
/// line being shown, the dialog interface it opens, and the callbacks that follow the script.
/// A hidden-event notice starts at the line of the quest condition's grade instead.
/// </summary>
public class dgs_checker : MonoBehaviour
{
	public data_dgs				_dgs				= null;
	public qt_condi				_qt_condi			= null;
	public bool					_hidd_evt_notice	= false;
	public dgs_condi			_current			= null;		// first line, then the line shown
	public List<dgs_condi>		_lst_grade			= new List<dgs_condi>();	// first line by grade
	public GameObject			_interface			= null;

	public query_dgs_condi		_query				= null;
	public query_dgs_condi_qt	_query_qt			= null;

	void Awake()
	{
		foreach (dgs_condi condi in GetComponentsInChildren<dgs_condi>())
		{
			condi._checker = this;
		}
	}

	public dgs_condi get_current()
	{
		return _current;
	}

	public void set_current(dgs_condi p_condi)
	{
		_current = p_condi;
	}

	public dgs_condi get_dgs_by_grade(int p_grade)
	{
		if (p_grade < 0 || p_grade >= _lst_grade.Count)
		{
			return null;
		}
		return _lst_grade[p_grade];
	}

	public string get_title()
	{
		if (null == _dgs)
		{
			return string.Empty;
		}
		return _dgs.get_title();
	}

	/// <summary>
	/// Opens the dialog interface of the table row (_ui_res); a row without one opens none.
	/// </summary>
	public void request_load_interface()
	{
		if (null == _dgs || _dgs._ui_res <= 0)
		{
			return;
		}
		_interface = mgr_gui.singleton.create_ui(_dgs._ui_res, e_ui_anchor._e_center);
	}
}
