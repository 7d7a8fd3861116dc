/*
 * Holds per-battle context for a specific quest initialization and reports whether a quest is
 * currently active.
 */
using UnityEngine;


public class util_battle 
{
	public class inbattle_data
	{
		public e_specific_quest_initialization_type _spacific_type;

		public FenteRio.user_info _user_info;

		public inbattle_data()
		{
		}

		public void release_data()
		{
			_user_info = null;
		}

		/// <summary>
		/// Records the user and marks the initialization type as personal_siege.
		/// </summary>
		public void initialize__personal_siege_plunder(FenteRio.user_info p_user_info, FenteRio.st_invasion.st_match_mine p_st_match_mine, int p_party_index)
		{
			_user_info = p_user_info;
			_spacific_type = e_specific_quest_initialization_type.personal_siege;
		}
	}

    /// <summary>
    /// True while mgr_quest has an active quest.
    /// </summary>
    public static bool is_in_battle()
	{
		return null != mgr_quest.singleton._active_quest;
	}
}
