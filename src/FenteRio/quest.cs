/*
 * Reads one quest from a parsed JSON dictionary. idx is parsed as a uint and task is kept as raw
 * text; a missing key throws.
 */
using UnityEngine;
using System.Collections.Generic;


namespace FenteRio {
public class quest
{
	public uint		_idx			;
	public string	_task_json			;

	public						quest				() { }
	public void					read				(Dictionary<string, object> _dic)
	{
		_idx		= uint.Parse(_dic["idx"].ToString());
		_task_json	= _dic["task"].ToString();
		Debug.Log(string.Format("read st_quest({0},{1})",_idx,_task_json));
	}
}

}
