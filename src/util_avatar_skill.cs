/*
 * Skill display helpers look up skills in table_skill by index and feed their name, description
 * and icon into UI labels and sprites. avatar_skill_slot_info looks up one skill when it is built
 * and answers from that cached entry.
 */
using FenteRio;

public class util_avatar_skill
{
	public static string get_skill_name(int p_skill_index)
	{
		info_skill skill = table_skill.singleton.find_data(p_skill_index);
		if (skill == null)
		{
			return string.Empty;
		}
		return skill.get_skill_name();
	}

	/// <summary>
	/// A missing skill leaves the sprite untouched. A missing atlas is logged after the sprite's
	/// atlas has already been set to null, and its sprite name stays as before.
	/// </summary>
	public static void get_skill_sprite(int p_skill_index, ref UISprite p_sprite)
	{
		info_skill skill = table_skill.singleton.find_data(p_skill_index);
		if (skill == null)
		{
			return;
		}
		int get_atlas_id = skill.info_atlas;
		p_sprite.atlas = mgr_gui.singleton.get_ui_atlas(get_atlas_id);
		if (null == p_sprite.atlas)
		{
			log_reporter.ReportError(string.Format("fail to get ui atlas. id = {0}.", get_atlas_id));
			return;
		}
		p_sprite.spriteName = skill.info_icon;
	}

	public class avatar_skill_slot_info
	{
		public int _skill_index;
		public int _width;
		public int _height;
		private info_skill _info_skill;

		/// <summary>
		/// Indexes of zero or below mean an empty slot: no lookup is made, and the getters that
		/// check for a missing skill return their fallback.
		/// </summary>
		public avatar_skill_slot_info(int p_skill_index)
		{
			this._skill_index = p_skill_index;
			if (0 < this._skill_index)
			{
				this._info_skill = table_skill.singleton.find_data(this._skill_index);
				if (this._info_skill == null)
				{
					log_reporter.ReportError("[기획팀체크] info_skill이 없습니다. index = " + this._skill_index.ToString());
					return;
				}
			}
		}

		public ZENVOVIA.e_skill_equip get_skill_type()
		{
			if (this._info_skill == null)
			{
				return ZENVOVIA.e_skill_equip.BASE;
			}

			return ZENVOVIA.e_skill_equip.BASE;
		}

		public string get_skill_name()
		{
			if (this._info_skill == null)
			{
				return string.Empty;
			}
			return this._info_skill.get_skill_name();
		}

		public string get_skill_type_name()
		{
			if (this._info_skill == null)
			{
				return string.Empty;
			}
			return string.Empty;
		}

		public string get_skill_desc()
		{
			if (this._info_skill == null)
			{
				return string.Empty;
			}
			// Descriptions are built at value rate level 1.
			const int get_value_rate_level = 1;
			string temp_desc = util_skill.get_skill_desc__from_info_skill(this._info_skill, get_value_rate_level);
			return temp_desc;
		}

		/// <summary>
		/// _info_skill is read without a check, so call this only for a slot whose skill was found.
		/// </summary>
		public void get_skill_sprite(ref UISprite p_sprite)
		{
			int get_atlas_id = this._info_skill.info_atlas;
			p_sprite.atlas = mgr_gui.singleton.get_ui_atlas(get_atlas_id);
			if (null == p_sprite.atlas)
			{
				log_reporter.ReportError(string.Format("fail to get ui atlas. id = {0}.", get_atlas_id));
				return;
			}
			p_sprite.spriteName = this._info_skill.info_icon;
		}

		/// <summary>
		/// Copies the shared skill frame from mgr_gui; the result does not depend on the slot's
		/// skill.
		/// </summary>
		public void get_skill_frame_sprite(ref UISprite p_frame_sprite)
		{
			p_frame_sprite.atlas = mgr_gui.singleton._skill_frame.atlas;
			p_frame_sprite.spriteName = mgr_gui.singleton._skill_frame.spriteName;
		}
	}
}
