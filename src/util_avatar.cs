/*
 * Static helpers that look up the local player's avatars and avatar table entries, and order
 * avatar lists for display. Party lookups start from the self control returned by mgr_obj and map
 * each db id in an st_party to an obj_container. Group helpers compare avatars by the evolution
 * group id of their table entries. sort_avatar_list moves avatars flagged new to the front with
 * compare__new. It then sorts only the remaining tail with one of the nested comparers and can
 * pull same-group avatars together before reattaching the tail.
 */
using System.Collections.Generic;
using FenteRio;

public class util_avatar
{

	/// <summary>
	/// False, with the list untouched, only when there is no self control. Otherwise the list is
	/// cleared and refilled in party slot order. Ids with no matching container are logged and
	/// skipped, so the result can be shorter than the party, or empty, while still returning true.
	/// </summary>
	public static bool get_exist_avatar_list_from_st_party(FenteRio.st_party p_st_party, ref List<obj_container> p_avatar_list)
	{
		obj_control local_control = mgr_obj.singleton.get_self_control();
		if (null == local_control)
		{
			return false;
		}
		p_avatar_list.Clear();
		for (int index = 0; index < p_st_party._array.Count; ++index)
		{
			string db_id = p_st_party._array[index];
			obj_container p_container = local_control.find_obj_container_with_db_id(db_id);
			if (null == p_container)
			{
				log_reporter.ReportError("can't find avatar with dbid : " + db_id);
				continue;
			}
			p_avatar_list.Add(p_container);
		}
		return true;
	}

	/// <summary>
	/// Both ids must exist in the table. If either is missing the answer is false, even when the
	/// two ids are equal.
	/// </summary>
	public static bool is_same_group(int p_avatar_table_id_1, int p_avatar_table_id_2)
	{
		var info1 = table_avatar.singleton.get_avatar(p_avatar_table_id_1);
		var info2 = table_avatar.singleton.get_avatar(p_avatar_table_id_2);

		if ((info1 == null) || (info2 == null))
			return false;

		if (info1._evolution_group_id == info2._evolution_group_id)
			return true;

		return false;
	}

	public static List<info_avatar> find_info_avatar_list_in_same_group(int p_ingroup_avatar_index)
	{
		var info = table_avatar.singleton.get_avatar(p_ingroup_avatar_index);
		if (info == null)
			return null;

		return table_avatar.singleton.find_avatar_list_with_same_evolution_group(info._evolution_group_id);
	}

	public static bool find_max_grade_in_same_group(int p_ingroup_avatar_index, ref int p_max_grade)
	{
		var info = find_max_grade_avatar_in_same_group(p_ingroup_avatar_index);
		if (info == null)
			return false;

		p_max_grade = info.info_grade;
		return true;
	}

	/// <summary>
	/// The last entry of the group list is taken as the highest grade. The result is right only
	/// when find_avatar_list_with_same_evolution_group returns the group with its highest grade
	/// last. Null for an unknown index or an empty group.
	/// </summary>
	public static info_avatar find_max_grade_avatar_in_same_group(int p_ingroup_avatar_index)
	{
		var info_avatar_list = find_info_avatar_list_in_same_group(p_ingroup_avatar_index);
		if ((info_avatar_list == null) || (info_avatar_list.Count <= 0))
			return null;

		var info = info_avatar_list[info_avatar_list.Count - 1];

		return info;
	}

	/// <summary>
	/// Returns the first member, in list order, whose grade matches. p_avatar_index is written only
	/// on success; otherwise it keeps its old value.
	/// </summary>
	public static bool find_avatar_in_same_group_with_grade(int p_ingroup_avatar_index, int p_finding_grade, ref int p_avatar_index)
	{
		var list = find_info_avatar_list_in_same_group(p_ingroup_avatar_index);

		if (list == null)
			return false;

		for (int index = 0; index < list.Count; index++)
		{
			var info = list[index];
			if (info == null)
				continue;

			if (info.info_grade == p_finding_grade)
			{
				p_avatar_index = info.info_id;
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Resolves the avatar to its set and returns that set's skill index array. Either failed
	/// lookup is logged and gives null.
	/// </summary>
	public static int[] get_set_skill_index_array(int p_ingroup_avatar_index)
	{
		var info = table_avatar.singleton.find_avatar(p_ingroup_avatar_index);

		if (info == null)
		{
			log_reporter.ReportError("[DesignTeamCheck] There is no info_avatar for avatar id = " + p_ingroup_avatar_index.ToString());
			return null;
		}

		var info_set = table_avatar.singleton.find_avatar_set(info.info_set_id);
		if (info_set == null)
		{
			log_reporter.ReportError("[DesignTeamCheck] There is no info_avatar_set for set id = " + info.info_set_id.ToString());
			return null;
		}

		return info_set.info_skill;
	}

	/// <summary>
	/// Null when there is no self control, active team or party, and also when every slot is null
	/// or empty, so callers never receive an empty list. Example: slots a, empty, b give the list
	/// a, b.
	/// </summary>
	public static List<string> get_current_dungeon_team_avatar_db_id_list()
	{
		obj_control local_control = mgr_obj.singleton.get_self_control();
		if (null == local_control)
		{
			return null;
		}
		obj_avatar_team team = local_control.get_active_avatar_team();
		if (null == team)
		{
			return null;
		}
		st_party st_party = team.get_st_party();
		if (null == st_party)
		{
			return null;
		}
		bool is_valid = false;
		for (int index = 0;
			index < st_party._array.Count;
			++index)
		{
			if (false == string.IsNullOrEmpty(st_party._array[index]))
			{
				is_valid = true;
			}
		}
		if (false == is_valid)
		{
			return null;
		}

		List<string> list = new List<string>();
		for (int index = 0;
			index < st_party._array.Count;
			++index)
		{
			if (false == string.IsNullOrEmpty(st_party._array[index]))
			{
				list.Add(st_party._array[index]);
			}
		}
		return list;
	}

	/// <summary>
	/// Sorts the caller's list in place; the ref parameter is never reassigned. Example: five
	/// avatars with two new ones put the new pair at indices 0 and 1, so i_last is 1, count_rest is
	/// 3 and rest_start_index is 2. With no new avatar, i_last is -1 and the whole list becomes the
	/// tail. The new block keeps compare__new order and is not sorted by the chosen key.
	/// </summary>
	public static void sort_avatar_list(e_avatar_sort_by p_sort_by, e_sort_order p_sort_order, bool p_same_avatar_grouping, bool p_same_class_grouping, ref List<obj_container> p_avatar_list)
	{
		var list = p_avatar_list;
		list.Sort(util_avatar.compare__new);
		
		var i_last = list.FindLastIndex(x => FenteRio.web.singleton._user_info._lobby_ui_new_info.is_hero_avatar_new(x.get_avatar_db_id()));
		int new_index = 0;
		if (0 <= i_last)
		{
			new_index = i_last + 1;
		}

		int count_rest = list.Count - new_index;
		if (count_rest <= 0)
			return;

		// The tail is cut out into its own list, so the sort helpers below get start 0 and the
		// tail length rather than offsets into the full list.
		var rest_start_index = i_last + 1;
		obj_container[] rest = new obj_container[count_rest];			
		list.CopyTo(rest_start_index, rest, 0, count_rest);

		List<obj_container> rest_list = new List<obj_container>(rest);
		list.RemoveRange(rest_start_index, count_rest);
		
		switch (p_sort_by)
		{
			case e_avatar_sort_by.grade:
				sort_avatar_list__by_grade(p_sort_order, ref rest_list, 0, count_rest);
				break;
			case e_avatar_sort_by.level:
				sort_avatar_list__by_level(p_sort_order, ref rest_list, 0, count_rest);
				break;
			case e_avatar_sort_by.enchant:
				sort_avatar_list__by_enchant(p_sort_order, ref rest_list, 0, count_rest);
				break;
			default:
				// An unknown key is only logged. The tail is still appended in the order it had
				// after compare__new.
				log_reporter.ReportError(string.Format("sort_avatar_list failed. there is no enum {0}.", p_sort_by));
				break;
		}

		if (p_same_avatar_grouping == true)
		{
			sort_avatar_list__grouping(ref rest_list, rest_start_index, count_rest);
		}

		list.AddRange(rest_list);
	}

	/// <summary>
	/// The start and count arguments are not read; the whole list is rebuilt. For each node, every
	/// later node in the same evolution group is unlinked and reinserted directly after it. Members
	/// become adjacent, but in reverse of their scan order. Example: A, B, A2, C, A3, with the A's
	/// in one group, becomes A, A3, A2, B, C.
	/// </summary>
	private static void sort_avatar_list__grouping(ref List<obj_container> p_avatar_list, int p_start_index, int p_count)
	{
		LinkedList<obj_container> data = new LinkedList<obj_container>(p_avatar_list);
		
		LinkedListNode<obj_container> next;
		for (LinkedListNode<obj_container> current = data.First;
			current != null;
			current = next)
		{
			// next is taken before the inner loop moves nodes, so the outer scan resumes from the
			// node that followed current at that moment.
			next = current.Next;
			if (next == null)
				break;

			LinkedListNode<obj_container> next_node;
			for (var node = current.Next; node != null; node = next_node)
			{
				// next_node is saved before Remove, because a removed node no longer links to the
				// rest of the list.
				next_node = node.Next;
				var same_group = is_same_group(current.Value.get_avatar_table_id(), node.Value.get_avatar_table_id());

				if (same_group)
				{
					data.Remove(node);
					data.AddAfter(current, node);
				}

			}
		}

		// A new list is assigned through ref, which is why sort_avatar_list appends rest_list only
		// after this call.
		p_avatar_list = new List<obj_container>(data);
	}

	private static void sort_avatar_list__by_grade(e_sort_order p_sort_order, ref List<obj_container> p_avatar_list, int p_start_index, int p_count)
	{
		AvatarComparer__Grade avatar_comparer = new AvatarComparer__Grade();
		avatar_comparer.set_order(p_sort_order);
		p_avatar_list.Sort(p_start_index, p_count, avatar_comparer);
	}

	private static void sort_avatar_list__by_level(e_sort_order p_sort_order, ref List<obj_container> p_avatar_list, int p_start_index, int p_count)
	{
		AvatarComparer__Level avatar_comparer = new AvatarComparer__Level();
		avatar_comparer.set_order(p_sort_order);
		p_avatar_list.Sort(p_start_index, p_count, avatar_comparer);
	}

	private static void sort_avatar_list__by_enchant(e_sort_order p_sort_order, ref List<obj_container> p_avatar_list, int p_start_index, int p_count)
	{
		AvatarComparer__Enchant avatar_comparer = new AvatarComparer__Enchant();
		avatar_comparer.set_order(p_sort_order);
		p_avatar_list.Sort(p_start_index, p_count, avatar_comparer);
	}

	/// <summary>
	/// The factor starts at -1, which reverses CompareTo and gives descending order by default.
	/// set_order sets it to 1 for ascending and never resets it, so it must be called on a fresh
	/// comparer.
	/// </summary>
	public class AvatarComparer__Grade : IComparer<obj_container>
	{
		private int _order_factor = -1;
		
		public void set_order(e_sort_order p_sort_order)
		{
			if (e_sort_order.ascending == p_sort_order)
			{
				this._order_factor = 1;
			}
		}

		/// <summary>
		/// Example with the default factor: grades 3 and 5 give CompareTo of -1. Multiplied by -1
		/// that becomes 1, so grade 5 sorts ahead of 3.
		/// </summary>
		public int Compare(obj_container p_data_1, obj_container p_data_2)
		{
			int v1 = p_data_1.get_avatar_grade();
			int v2 = p_data_2.get_avatar_grade();

			return _order_factor * v1.CompareTo(v2);
		}
	}

	/// <summary>
	/// Same factor scheme as the grade comparer, keyed on avatar level.
	/// </summary>
	public class AvatarComparer__Level : IComparer<obj_container>
	{
		private int _order_factor = -1;
		
		public void set_order(e_sort_order p_sort_order)
		{
			if (e_sort_order.ascending == p_sort_order)
			{
				this._order_factor = 1;
			}
		}

		public int Compare(obj_container p_data_1, obj_container p_data_2)
		{
			int v1 = p_data_1.get_avatar_level();
			int v2 = p_data_2.get_avatar_level();

			return _order_factor * v1.CompareTo(v2);
		}
		
	}

	/// <summary>
	/// Same factor scheme, keyed on enchant step.
	/// </summary>
	public class AvatarComparer__Enchant : IComparer<obj_container>
	{
		private int _order_factor = -1;
		
		public void set_order(e_sort_order p_sort_order)
		{
			if (e_sort_order.ascending == p_sort_order)
			{
				this._order_factor = 1;
			}
		}

		public int Compare(obj_container p_data_1, obj_container p_data_2)
		{
			int v1 = p_data_1.get_avatar_enchant_step();
			int v2 = p_data_2.get_avatar_enchant_step();

			return _order_factor * v1.CompareTo(v2);
		}
		
	}

	/// <summary>
	/// Avatars flagged new sort ahead of the rest. Two avatars with the same flag compare equal,
	/// leaving their order to the sort.
	/// </summary>
	public static int compare__new(obj_container p_data_1, obj_container p_data_2)
	{
		var v1 = FenteRio.web.singleton._user_info._lobby_ui_new_info.is_hero_avatar_new(p_data_1.get_avatar_db_id());
		var v2 = FenteRio.web.singleton._user_info._lobby_ui_new_info.is_hero_avatar_new(p_data_2.get_avatar_db_id());

		if (v1 == v2)
			return 0;

		if (v1 == true)
			return -1;
			
		return 1;
		
	}

		/// <summary>
		/// Only grade is handled; any other key is logged and the list is left unsorted. The list
		/// is sorted in place.
		/// </summary>
		public static void sort_avatar_list__info_avatar(e_sort_by p_sort_by, e_sort_order p_sort_order, ref List<info_avatar> p_list)
	{
		switch (p_sort_by)
		{
			case e_sort_by.grade:
				sort_info_avatar_list__by_grade(p_sort_order, p_list);
				break;
			default:
				log_reporter.ReportError(string.Format("sort_item_list failed. there is no enum {0}.", p_sort_by));
				break;
		}
	}
	private static void sort_info_avatar_list__by_grade(e_sort_order p_sort_order, List<info_avatar> p_list)
	{
		AvatarComparer__Grade__info_avatar avatar_comparer = new AvatarComparer__Grade__info_avatar();
		avatar_comparer.set_order(p_sort_order);
		p_list.Sort(avatar_comparer);
	}

	/// <summary>
	/// Same factor scheme as the grade comparer, reading info_grade straight from table entries.
	/// </summary>
	public class AvatarComparer__Grade__info_avatar : IComparer<info_avatar>
	{
		private int _order_factor = -1;
		
		public void set_order(e_sort_order p_sort_order)
		{
			if (e_sort_order.ascending == p_sort_order)
			{
				this._order_factor = 1;
			}
		}

		public int Compare(info_avatar p_data_1, info_avatar p_data_2)
		{
			int v1 = p_data_1.info_grade;
			int v2 = p_data_2.info_grade;

			return _order_factor * v1.CompareTo(v2);
		}
	}
}
