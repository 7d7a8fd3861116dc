using System.IO;

namespace ZENVOVIA
{
	/// <summary>
	/// A buff (info_buff id) that an item, skill or quest puts on a target when its push event comes.
	/// Stored rows hold the buff, the target and the push; the skill level and caster are set when it
	/// is handed on.
	/// </summary>
	public class buff_target
	{
		public int _buff;
		public e_target _e_target;
		public e_buff_push _e_push;
		public int _skill_level = 1;
		public int _caster_cid;

		public void copy(buff_target p_src)
		{
			_buff = p_src._buff;
			_e_target = p_src._e_target;
			_e_push = p_src._e_push;
			_skill_level = p_src._skill_level;
			_caster_cid = p_src._caster_cid;
		}

		/// <summary>
		/// The buff's text with its replace tokens filled, in order, by value a, value b, duration and
		/// probability at p_level, grown as obj_buff grows them.
		/// </summary>
		public string get_complete_text_with_skill_level(data_dgs_string p_dgs, int p_level)
		{
			string t_str = p_dgs.get_text();
			info_buff t_info = table_buff.singleton.find_buff(_buff);
			if (null == t_info)
			{
				return t_str;
			}

			int t_lv = p_level - 1;
			object[] t_values = {
				t_info.info_value_a + (int)(t_lv * t_info.info_value_a_lvup),
				t_info.info_value_b + (int)(t_lv * t_info.info_value_b_lvup),
				t_info.info_duration + t_lv * t_info.info_duration_lvup,
				t_info.info_probability + (int)(t_lv * t_info.info_probability_lvup),
			};
			for (int i = 0; i < p_dgs._lst_replace.Count && i < t_values.Length; ++i)
			{
				t_str = t_str.Replace(p_dgs._lst_replace[i], t_values[i].ToString());
			}
			return t_str;
		}

		public void write_file(BinaryWriter p_writer)
		{
			p_writer.Write(_buff);
			p_writer.Write((byte)_e_target);
			p_writer.Write((byte)_e_push);
		}

		public void read_file(BinaryReader p_reader)
		{
			_buff = p_reader.ReadInt32();
			_e_target = (e_target)p_reader.ReadByte();
			_e_push = (e_buff_push)p_reader.ReadByte();
		}
	}
}
