/*
 * Pools grade-star UISprite instances made from one prefab so they can be reused instead of
 * created each time. Idle sprites sit on a stack under _inactive_parent; get_grade_star moves one
 * into the used list, growing the pool by 16 when it is empty, and return_grade_star moves it
 * back. set_capacity and clear destroy every sprite of the pool, including ones currently handed
 * out.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class mgr_grade_star_pool : MonoBehaviour
{
	public UISprite _prefab_grade_star		= null;
	public GameObject _inactive_parent			= null;
	/// <summary>
	/// Number of sprites created whenever get_grade_star finds the idle stack empty.
	/// </summary>
	private static int _increase_capacity_size	= 16;

	[SerializeField] 
	private Stack<UISprite> _unused_grade_star_list = new Stack<UISprite>();
	private List<UISprite> _used_grade_star_list	= new List<UISprite>();

	private static mgr_grade_star_pool m_singleton;

	public static mgr_grade_star_pool singleton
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

	public void set_capacity(int p_capacity)
	{
		clear();
		increase_capacity(p_capacity);
	}

	public void increase_capacity(int p_capacity)
	{
		for (int _z_ix = 0; _z_ix < p_capacity; ++_z_ix)
		{
			// Each new sprite is parked under the inactive parent before it is pushed onto the
			// idle stack.
			UISprite _z_new_sprite = (UISprite)Instantiate(_prefab_grade_star);
			if (null == _z_new_sprite)
			{
				log_reporter.ReportError("failed to instantiating _z_new_sprite in mgr_grade_star_pool.");
				continue;
			}

			_z_new_sprite.transform.parent = _inactive_parent.transform;
			_unused_grade_star_list.Push(_z_new_sprite);
		}
	}

	public void clear()
	{
		while (0 < _unused_grade_star_list.Count)
		{
			UISprite _z_sprite = _unused_grade_star_list.Pop();
			// DestroyImmediate removes objects at once, so references held by callers to
			// handed-out sprites point to destroyed objects after clear.
			DestroyImmediate(_z_sprite.gameObject);
		}
		for (int _z_ix = 0; _z_ix < _used_grade_star_list.Count; ++_z_ix)
		{
			UISprite _z_sprite = _used_grade_star_list[_z_ix];
			DestroyImmediate(_z_sprite.gameObject);
		}
		_used_grade_star_list.Clear();
	}

	public UISprite get_grade_star()
	{
		// Grows the pool on demand; if every instantiation fails the stack stays empty and null is
		// returned.
		if (0 >= _unused_grade_star_list.Count)
		{
			increase_capacity(_increase_capacity_size);
		}

		if (0 >= _unused_grade_star_list.Count)
		{
			return null;
		}

		UISprite _z_sprite = _unused_grade_star_list.Pop();
		_used_grade_star_list.Add(_z_sprite);
		return _z_sprite;
	}

	public void return_grade_star(UISprite p_avatar_slot)
	{
		// Only sprites this pool handed out are accepted; any other sprite, or one already
		// returned, is ignored.
		if (false == _used_grade_star_list.Contains(p_avatar_slot))
		{
			return;
		}
		// The sprite is reparented back under the inactive parent before it becomes available
		// again.
		p_avatar_slot.transform.parent = _inactive_parent.transform;
		_used_grade_star_list.Remove(p_avatar_slot);
		_unused_grade_star_list.Push(p_avatar_slot);
	}
}
