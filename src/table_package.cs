/*
 * Declares a base MonoBehaviour whose static singleton is shared by all six subclasses, none of
 * which add members.
 */
using UnityEngine;

public abstract class table_package_base : MonoBehaviour
{
	public static table_package_base singleton
	{
		get
		{
			return m_singleton;
		}
	}

	private static table_package_base m_singleton = null;

	public void Awake()
	{
		// The field lives in the base class, so the first instance of any subclass to wake becomes
		// the singleton, and every later Awake leaves it in place.
		if ( null == m_singleton)
		{
			m_singleton = this;
		}
	}
} //class table_package





public class table_package_avatar : table_package_base
{
	public table_package_avatar() { }


}

public class table_package_hidden_dungeon : table_package_base
{
	public table_package_hidden_dungeon() { }
}

public class table_package_quest : table_package_base
{
	public table_package_quest() { }
}

public class table_package_scene : table_package_base
{
	public table_package_scene() { }
}

public class table_package_season_reward : table_package_base
{
	public table_package_season_reward() { }
}

public class table_package_skill : table_package_base
{
	public table_package_skill() { }
}
