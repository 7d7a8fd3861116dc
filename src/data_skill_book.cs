/*
 * Keeps storage_skill entries keyed by an int id.
 */
using System.Collections.Generic;
using qualalio;

public class data_skill_book
{
	public data_skill_book()
	{
	}

	public storage_skill get_skill(int p_id)
	{
		if (!this._dic_skill.ContainsKey(p_id))
		{
			return null;
		}
		return this._dic_skill[p_id];
	}

	/// <summary>
	/// A new id is stored as the given object and marked open. For an existing id, only _level is
	/// copied from p_skill, and the stored object stays in place.
	/// </summary>
	public void add_skill(int p_id, storage_skill p_skill)
	{
		if (!this._dic_skill.ContainsKey(p_id))
		{
			p_skill._b_open = true;
			this._dic_skill.Add(p_id, p_skill);
		}
		else
		{
			storage_skill storage_skill = this._dic_skill[p_id];
			storage_skill._level = p_skill._level;
		}
	}

	public Dictionary<int, storage_skill> _dic_skill = new Dictionary<int, storage_skill>();
}
