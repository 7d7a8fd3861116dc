using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Decides whom a placed skill trigger hits: every living unit on the side the skill aims at that
/// lies inside the skill's area, measured from the trigger's position and facing. Each one becomes
/// a target of the trigger (trigger_skill.add_target), once.
/// </summary>
public class mgr_check_target
{
	private static mgr_check_target m_singleton = null;

	private List<obj_container> _lst_con = new List<obj_container>();

	public static mgr_check_target singleton
	{
		get
		{
			if (null == m_singleton)
			{
				m_singleton = new mgr_check_target();
			}
			return m_singleton;
		}
	}

	/// <summary>
	/// An ACTOR skill hits its caster, a PARTY skill the caster's side, any other skill the other
	/// side; ALLENEMY ignores the area. The trigger's owner (_con_owner) must be set.
	/// </summary>
	public void check_target(trigger_skill p_tri)
	{
		if (null == p_tri || null == p_tri._con_owner || null == mgr_obj.singleton)
		{
			return;
		}

		obj_container owner = p_tri._con_owner;
		ZENVOVIA.e_skill_type skill_type = p_tri._info.get_skill_type();

		_lst_con.Clear();
		mgr_obj.singleton.get_list_char_no_dead(ref _lst_con);
		if (false == _lst_con.Contains(owner) && false == owner.is_dead())
		{
			_lst_con.Add(owner);
		}

		foreach (obj_container con in _lst_con)
		{
			if (null == con)
			{
				continue;
			}

			if (ZENVOVIA.e_skill_type.ACTOR == skill_type)
			{
				if (con != owner)
				{
					continue;
				}
			}
			else if (ZENVOVIA.e_skill_type.PARTY == skill_type)
			{
				if (owner.is_enemy(con))
				{
					continue;
				}
			}
			else if (false == owner.is_enemy(con))
			{
				continue;
			}

			if (ZENVOVIA.e_skill_type.ALLENEMY != skill_type && ZENVOVIA.e_skill_type.ACTOR != skill_type
				&& false == is_in_area(p_tri.transform, p_tri._info, con))
			{
				continue;
			}

			// A unit already held by this trigger is not added twice.
			if (0 < p_tri.check_target(con.get_cid()).Count)
			{
				continue;
			}

			p_tri.add_target(con.get_cid(), new ZENVOVIA.buff_target());
		}

		_lst_con.Clear();
	}

	/// <summary>
	/// The same test as obj_skill.scan_area_of_skill, from the trigger: the distance to the unit's
	/// edge lies between the skill's near and far (a span under 0.01 means any distance), and for an
	/// ARC area the unit lies within fov degrees of the facing.
	/// </summary>
	private bool is_in_area(Transform p_tf, storage_skill p_info, obj_container p_con)
	{
		float f_near = p_info.get_near();
		float f_far = p_info.get_far();
		if (Mathf.Abs(f_far - f_near) < 0.01f)
		{
			return true;
		}

		Vector3 v_dir = p_con.get_pos() - p_tf.position;
		// A unit overlapping the trigger counts as distance 0.
		float f_dist = Mathf.Max(0f, v_dir.magnitude - p_con.get_radius());
		if (f_dist < f_near || f_dist > f_far)
		{
			return false;
		}

		if (ZENVOVIA.e_area.CIRCLE == p_info.get_area())
		{
			return true;
		}

		return Vector3.Angle(v_dir, p_tf.forward) <= p_info.get_fov();
	}
}
