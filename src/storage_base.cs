using System.Collections.Generic;
using FenteRio;

/// <summary>
/// Builds the save messages of stored units.
/// </summary>
public static class storage_base
{
	/// <summary>
	/// The unit's avatar and its owned skills, as the JSON text of one save message.
	/// </summary>
	public static void trans_save_message_avatar(ref string p_message, storage_char p_char)
	{
		List<object> skills = new List<object>();
		List<st_skill> owned = p_char.get_list_owned_skill();
		for (int i = 0; i < owned.Count; ++i)
		{
			Dictionary<string, object> skill = new Dictionary<string, object>();
			skill["ckey"] = owned[i].ckey;
			skill["seq"] = owned[i].seq;
			skill["level"] = owned[i].level;
			skills.Add(skill);
		}

		Dictionary<string, object> message = new Dictionary<string, object>();
		message["cid"] = p_char._cid;
		message["avatar"] = p_char._id_avatar;
		message["skills"] = skills;
		p_message = MiniJSON.Json.Serialize(message);
	}
}
