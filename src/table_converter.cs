/*
 * table_converter__check_icon is a static checker that validates icon references. check_icon loads
 * the resource table first, because every per-record check resolves atlas ids through it. It then
 * reloads the avatar, item, consumable and skill tables and passes each record's atlas id and icon
 * name to check_icon__atlas_and_icon, which logs an error for each record that fails. The table
 * singletons must already exist, so their components must have awoken.
 */
using UnityEngine;

public class table_converter : MonoBehaviour
{
}

public class table_converter__check_icon
{
	static public void check_icon()
	{
		table_resource.singleton.load_data("game_data/info_resource");

		check_icon__avatar();
		check_icon__item();
		check_icon__consume_item();
		check_icon__skill();
	}

	/// <summary>
	/// For each level entry, looks up the entry for one experience point below that level's
	/// info_exp and logs the level found, or logs an error when none is found.
	/// </summary>
	static private void test()
	{
		table_avatar.singleton.load_data("game_data/info_avatar");
		for (int i = 0; i < table_avatar.singleton._avatar_exp_list__level.Count; ++i)
		{
			info_avatar_exp info_level = table_avatar.singleton._avatar_exp_list__level[i];

			int _exp_count = info_level.info_exp - 1;
			info_avatar_exp _z_found = table_avatar.singleton.find_avatar_exp__next(_exp_count);
			if (null == _z_found)
			{
				Debug.LogError("null == _z_found");
				continue;
			}
			Debug.Log("exp : " + _exp_count + ", level : " + _z_found.info_level);
		}
	}

	static private void check_icon__avatar()
	{
		// Reloads the avatar table before scanning, so every avatar record in _dic_info is
		// checked.
		table_avatar.singleton.load_data("game_data/info_avatar");

		Debug.Log("\n");
		Debug.Log(" --- [begin] check_icon__avatar ---------------------------------------------");
		foreach (info_avatar a in table_avatar.singleton._dic_info.Values)
		{
			string _msg = "avatar(id:" + a.info_id + ")";
			check_icon__atlas_and_icon(_msg, a.info_atlas, a.info_icon);

		}
		Debug.Log(" --- [end] check_icon__avatar ---------------------------------------------");
	}

	static private void check_icon__item()
	{
		table_item.singleton.load_item("game_data/info_item");

		Debug.Log("\n");
		Debug.Log(" --- [begin] check_icon__item ---------------------------------------------");
		foreach (info_item a in table_item.singleton._dic_item.Values)
		{
			string _msg = "item(id:" + a.info_id + ")";
			check_icon__atlas_and_icon(_msg, a.info_atlas, a.info_icon);
		}
		Debug.Log(" --- [end] check_icon__item ---------------------------------------------");

	}

	static private void check_icon__consume_item()
	{
		// table_consume_item.load_data adds to its dictionary with Add, so running this when the
		// table is already loaded throws on the first repeated id.
		table_consume_item.singleton.load_data("game_data/info_consume");

		Debug.Log("\n");
		Debug.Log(" --- [begin] check_icon__consume_item ---------------------------------------------");
		foreach (info_consume_item a in table_consume_item.singleton._dic_info.Values)
		{
			string _msg = "consume_item(id:" + a.info_id + ")";
			check_icon__atlas_and_icon(_msg, a.info_atlas, a.info_icon);
		}
		Debug.Log(" --- [end] check_icon__consume_item ---------------------------------------------");
	}

	static private void check_icon__skill()
	{
		table_skill.singleton.load_data("game_data/info_skill");

		Debug.Log("\n");
		Debug.Log(" --- [begin] check_icon__skill ---------------------------------------------");
		foreach (info_skill a in table_skill.singleton._dic_skill.Values)
		{
			string _msg = "skill(id:" + a.info_id + ")";
			check_icon__atlas_and_icon(_msg, a.info_atlas, a.info_icon);
		}
		Debug.Log(" --- [end] check_icon__skill ---------------------------------------------");
	}
	

	/// <summary>
	/// Checks run in order and return at the first failure, so each record logs at most one error;
	/// a record with atlas 0 or below is never checked for its icon. A record that passes logs
	/// nothing.
	/// </summary>
	static private void check_icon__atlas_and_icon(string p_msg, int p_atlas, string p_icon)
	{
		if (p_atlas <= 0)
		{
			Debug.LogError(p_msg + " : info_atlas value is 0.");
			return;
		}

		if (string.IsNullOrEmpty(p_icon))
		{
			Debug.LogError(p_msg + " : info_icon value is 0.");
			return;
		}

		// The atlas id must resolve to a resource entry whose _name is the path handed to
		// Resources.Load.
		data_resource ddd = table_resource.singleton.find_info(p_atlas);
		if (null == ddd)
		{
			Debug.LogError(p_msg + " : resource does not exist. info_atlas = " + p_atlas);
			return;
		}

		string atlas_name = ddd._name;
		if (string.IsNullOrEmpty(atlas_name))
		{
			Debug.LogError(p_msg + " : resource's info_name is null. info_atlas = " + p_atlas);
			return;
		}

		// Resources.Load with a type returns null when no UIAtlas exists at that path, which the
		// next check reports.
		UIAtlas _z_atlas = (UIAtlas)Resources.Load(atlas_name, typeof(UIAtlas));
		if (null == _z_atlas)
		{
			Debug.LogError(p_msg + " : failed to load atlas. atlas name = " + atlas_name);
			return;
		}

		// The icon string must match a sprite name inside that atlas.
		UISpriteData temp = _z_atlas.GetSprite(p_icon);
		if (null == temp)
		{
			Debug.LogError(p_msg + " : failed to load sprite data. atlas resource id = " + p_atlas + ", atlas name = " + atlas_name + ", sprite name = " + p_icon);
			return;
		}
	}
}
