using System.Collections.Generic;
using FenteRio;

/// <summary>
/// The user data shared by the screens; storage keeps the skills that the next save uploads, one
/// entry per skill key.
/// </summary>
public class down
{
	static down m_singleton = new down();
	public static down singleton { get { return m_singleton; } }

	public skill_storage storage = new skill_storage();

	public class skill_storage
	{
		public List<st_skill> _lst_skill = new List<st_skill>();

		public void up_skill(st_skill p_skill)
		{
			_lst_skill.RemoveAll(s => s.ckey == p_skill.ckey);
			_lst_skill.Add(p_skill);
		}
	}
}
