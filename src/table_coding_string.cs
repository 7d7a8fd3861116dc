/*
 * Holds interface text keyed by ZENVOVIA.e_coding_string and loaded from a binary asset. The asset
 * is an Int32 record count followed by that many coding_string_info records, and save_data writes
 * the same layout. Lookups pick the text field that matches mgr_gui.singleton.m_e_lan_type. The
 * get_str_* helpers turn game enums or numbers into a key and then call get_coding_string. Awake
 * must run before singleton is read, and load_data must run before lookups; otherwise each lookup
 * logs an error and returns an empty string.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// Binary table of interface strings keyed by ZENVOVIA.e_coding_string, holding one text per supported
/// language; other code reaches it through singleton.
/// </summary>
public class table_coding_string : MonoBehaviour
{
	/// <summary>
	/// Set in Awake, so it stays null until a component instance has awoken; if several instances
	/// awake, the last one wins.
	/// </summary>
	private static table_coding_string m_singleton = null;

	/// <summary>
	/// Filled by load_data with each record's _key; Dictionary.Add throws on a repeated key, so a
	/// file with duplicate keys stops loading at that record.
	/// </summary>
	public Dictionary<ZENVOVIA.e_coding_string, coding_string_info> _dic_info = new Dictionary<ZENVOVIA.e_coding_string, coding_string_info>();
	public List<string> _list_enum = new List<string>();
	public List<string> _list_string = new List<string>();
	public string _path = string.Empty;

	public string m_str_path;
	public string m_file;

	private bool checking_byte_code = false;

	public bool _export_csv = false;

	public static table_coding_string singleton
	{
		get
		{
			return m_singleton;
		}
	}

	public void Awake()
	{
		m_singleton = this;
	}

	/// <summary>
	/// Writes the Int32 count and then each record in dictionary enumeration order; FileMode.Create
	/// replaces any existing file, and the layout must stay in step with load_data.
	/// </summary>
	public void save_data(string filePath)
	{
		FileStream file = File.Open(filePath, FileMode.Create);

		using (BinaryWriter brWriter = new BinaryWriter(file))
		{
			brWriter.Write(_dic_info.Count);
			Debug.Log(string.Format("string info {0} --------- {1}", filePath, _dic_info.Count));
			foreach (coding_string_info kvp in _dic_info.Values)
			{
				kvp.write_file(brWriter);
			}
		}

		file.Close();
	}

	public void load_data(string p_path)
	{
		// The asset comes from mgr_resource's "game_data" group; if the result is not a TextAsset,
		// the as-cast gives null and t.bytes throws.
		var obj = mgr_resource.singleton.Load("game_data", p_path);

		TextAsset t = obj as TextAsset;
		Stream mem_stream = new MemoryStream(t.bytes);
		int count = 0;
		using (BinaryReader brReader = new BinaryReader(mem_stream))
		{
			// Records are added to whatever is already in _dic_info, so loading the same data
			// twice throws on the first repeated key.
			count = brReader.ReadInt32();
			for (int idx = 0; idx < count; idx++)
			{
				coding_string_info info_tmp = new coding_string_info();
				info_tmp.read_file(brReader);
				_dic_info.Add(info_tmp._key, info_tmp);
			}
		}

		check_byte_data(true);
		mem_stream.Close();
	}

	public void check_byte_data(bool b_from_start_game)
	{
	}

	/// <summary>
	/// Fails soft: a missing key or a null entry is reported and returns string.Empty, so callers
	/// get an empty label rather than an exception.
	/// </summary>
	public string get_coding_string(ZENVOVIA.e_coding_string p_enum)
	{
		if (_dic_info.ContainsKey(p_enum) == false)
		{
			log_reporter.ReportError("failed to find coding string. (" + p_enum.ToString() + ")");
			return string.Empty;
		}
		coding_string_info info_temp = _dic_info[p_enum];
		if (info_temp == null)
		{
			log_reporter.ReportError(string.Format("can't find coding string in table. enum : {0}.", p_enum.ToString()));
			return string.Empty;
		}

		string t_str = string.Empty;

		// Each branch reads mgr_gui.singleton again, so the GUI manager must exist. A language
		// value not listed here falls through and returns string.Empty without logging; for
		// example, _e_jp returns _jp_text.
		if (mgr_gui.singleton.m_e_lan_type == e_language_type._e_ko)
		{
			t_str = info_temp._ko_text;
		}
		else if (mgr_gui.singleton.m_e_lan_type == e_language_type._e_en)
		{
			t_str = info_temp._en_text;
		}
		else if (mgr_gui.singleton.m_e_lan_type == e_language_type._e_jp)
		{
			t_str = info_temp._jp_text;
		}
		else if (mgr_gui.singleton.m_e_lan_type == e_language_type._e_ch)
		{
			t_str = info_temp._ch_text;
		}
		else if (mgr_gui.singleton.m_e_lan_type == e_language_type._e_idn)
		{
			t_str = info_temp._idn_text;
		}
		else if (mgr_gui.singleton.m_e_lan_type == e_language_type._e_th)
		{
			t_str = info_temp._th_text;
		}
		else if (mgr_gui.singleton.m_e_lan_type == e_language_type._e_french)
		{
			t_str = info_temp._french_text;
		}
		else if (mgr_gui.singleton.m_e_lan_type == e_language_type._e_italy)
		{
			t_str = info_temp._ita_text;
		}
		else if (mgr_gui.singleton.m_e_lan_type == e_language_type._e_dut)
		{
			t_str = info_temp._dut_text;
		}
		else if (mgr_gui.singleton.m_e_lan_type == e_language_type._e_spain)
		{
			t_str = info_temp._spa_text;
		}
		else if (mgr_gui.singleton.m_e_lan_type == e_language_type._e_portu)
		{
			t_str = info_temp._por_text;
		}
		else if (mgr_gui.singleton.m_e_lan_type == e_language_type._e_russia)
		{
			t_str = info_temp._rus_text;
		}
		else if (mgr_gui.singleton.m_e_lan_type == e_language_type._e_turky)
		{
			t_str = info_temp._tuk_text;
		}
		else if (mgr_gui.singleton.m_e_lan_type == e_language_type._e_ch_tr)
		{
			t_str = info_temp._ch_tr_text;
		}

		return t_str;
	}

	/// <summary>
	/// Returns the Korean text whatever the current language is, with the same missing-key handling
	/// as get_coding_string.
	/// </summary>
	public string get_coding_string_ko(ZENVOVIA.e_coding_string p_enum)
	{
		if (_dic_info.ContainsKey(p_enum) == false)
		{
			log_reporter.ReportError("failed to find coding string. (" + p_enum.ToString() + ")");
			return string.Empty;
		}
		coding_string_info info_temp = _dic_info[p_enum];
		if (info_temp == null)
		{
			log_reporter.ReportError(string.Format("can't find coding string in table. enum : {0}.", p_enum.ToString()));
			return string.Empty;
		}
		return info_temp._ko_text;
	}

	/// <summary>
	/// Any element value not listed in the cases returns string.Empty without a lookup.
	/// </summary>
	public string get_str_avatar_element(ZENVOVIA.e_elem info_element)
	{
		string t_str = string.Empty;
		switch (info_element)
		{
			case ZENVOVIA.e_elem.DARK:
				t_str = get_coding_string(ZENVOVIA.e_coding_string.DARK);
				return t_str;
			case ZENVOVIA.e_elem.FIRE:
				t_str = get_coding_string(ZENVOVIA.e_coding_string.FIRE);
				return t_str;
			case ZENVOVIA.e_elem.WATER:
				t_str = get_coding_string(ZENVOVIA.e_coding_string.WATER);
				return t_str;
			case ZENVOVIA.e_elem.LIGHT:
				t_str = get_coding_string(ZENVOVIA.e_coding_string.LIGHT);
				return t_str;
			case ZENVOVIA.e_elem.WOOD:
				t_str = get_coding_string(ZENVOVIA.e_coding_string.WOOD);
				return t_str;
		}
		return t_str;
	}

	/// <summary>
	/// Only the last two digits of skill_idx pick the element. For example, 1230 % 100 = 30 gives
	/// WOOD and 4550 gives DARK. A remainder outside 10, 20, 30, 40 and 50 (such as 1234, or a
	/// negative index like -1250, whose remainder is -50) returns string.Empty.
	/// </summary>
	public string get_str_avatar_element(int skill_idx)
	{
		int __div = skill_idx % 100;
		Debug.Log(string.Format("avatar_element : {0}, {1}", skill_idx, __div));
		string t_str = string.Empty;
		switch (__div)
		{
			case 50:
				t_str = get_coding_string(ZENVOVIA.e_coding_string.DARK);
				return t_str;
			case 10:
				t_str = get_coding_string(ZENVOVIA.e_coding_string.FIRE);
				return t_str;
			case 20:
				t_str = get_coding_string(ZENVOVIA.e_coding_string.WATER);
				return t_str;
			case 40:
				t_str = get_coding_string(ZENVOVIA.e_coding_string.LIGHT);
				return t_str;
			case 30:
				t_str = get_coding_string(ZENVOVIA.e_coding_string.WOOD);
				return t_str;
		}
		return t_str;
	}


	/// <summary>
	/// Maps weapons onto broader class labels, so several weapons share one key; for example,
	/// HAMMER and KNUCKLE both give CLASS_COM_ATK.
	/// </summary>
	public string get_str_avatar_class(ZENVOVIA.e_weapon info_weapon)
	{
		string t_str = string.Empty;
		switch (info_weapon)
		{
			case ZENVOVIA.e_weapon.SWORD_SHIELD:
				t_str = get_coding_string(ZENVOVIA.e_coding_string.CLASS_COM_DEF);
				return t_str;
			case ZENVOVIA.e_weapon.ONE_HAND_SWORD:
			case ZENVOVIA.e_weapon.DUAL_HAND_SWORD:
			case ZENVOVIA.e_weapon.TWO_HAND_SWORD:
			case ZENVOVIA.e_weapon.HAMMER:
			case ZENVOVIA.e_weapon.KNUCKLE:
				t_str = get_coding_string(ZENVOVIA.e_coding_string.CLASS_COM_ATK);
				return t_str;
			case ZENVOVIA.e_weapon.STAFF:
			case ZENVOVIA.e_weapon.GLOVE:
				t_str = get_coding_string(ZENVOVIA.e_coding_string.CLASS_MAGE);
				return t_str;
			case ZENVOVIA.e_weapon.WAND:
				t_str = get_coding_string(ZENVOVIA.e_coding_string.CLASS_CLERIC);
				return t_str;
			case ZENVOVIA.e_weapon.DUAL_GUN:
			case ZENVOVIA.e_weapon.RIFLE:
			case ZENVOVIA.e_weapon.BOW:
				t_str = get_coding_string(ZENVOVIA.e_coding_string.CLASS_GUN_ATK);
				return t_str;
			case ZENVOVIA.e_weapon.LAUNCHER:
				t_str = get_coding_string(ZENVOVIA.e_coding_string.CLASS_GUN_EXP);
				return t_str;
		}
		return t_str;
	}

	/// <summary>
	/// Unlike get_str_avatar_class, each weapon has its own CLASS_TYPE_ key; unlisted values return
	/// string.Empty.
	/// </summary>
	public string get_str_avatar_type(ZENVOVIA.e_weapon info_weapon)
	{
		string t_str = string.Empty;
		switch (info_weapon)
		{
			case ZENVOVIA.e_weapon.SWORD_SHIELD:
				t_str = get_coding_string(ZENVOVIA.e_coding_string.CLASS_TYPE_SWORD_SHIELD);
				return t_str;
			case ZENVOVIA.e_weapon.ONE_HAND_SWORD:
				t_str = get_coding_string(ZENVOVIA.e_coding_string.CLASS_TYPE_ONE_HAND_SWORD);
				return t_str;
			case ZENVOVIA.e_weapon.DUAL_HAND_SWORD:
				t_str = get_coding_string(ZENVOVIA.e_coding_string.CLASS_TYPE_DUAL_HAND_SWORD);
				return t_str;
			case ZENVOVIA.e_weapon.TWO_HAND_SWORD:
				t_str = get_coding_string(ZENVOVIA.e_coding_string.CLASS_TYPE_TWO_HAND_SWORD);
				return t_str;
			case ZENVOVIA.e_weapon.HAMMER:
				t_str = get_coding_string(ZENVOVIA.e_coding_string.CLASS_TYPE_HAMMER);
				return t_str;
			case ZENVOVIA.e_weapon.KNUCKLE:
				t_str = get_coding_string(ZENVOVIA.e_coding_string.CLASS_TYPE_KNUCKLE);
				return t_str;
			case ZENVOVIA.e_weapon.DUAL_GUN:
				t_str = get_coding_string(ZENVOVIA.e_coding_string.CLASS_TYPE_DUAL_GUN);
				return t_str;
			case ZENVOVIA.e_weapon.RIFLE:
				t_str = get_coding_string(ZENVOVIA.e_coding_string.CLASS_TYPE_RIFLE);
				return t_str;
			case ZENVOVIA.e_weapon.BOW:
				t_str = get_coding_string(ZENVOVIA.e_coding_string.CLASS_TYPE_BOW);
				return t_str;
			case ZENVOVIA.e_weapon.LAUNCHER:
				t_str = get_coding_string(ZENVOVIA.e_coding_string.CLASS_TYPE_LAUNCHER);
				return t_str;
			case ZENVOVIA.e_weapon.STAFF:
				t_str = get_coding_string(ZENVOVIA.e_coding_string.CLASS_TYPE_STAFF);
				return t_str;
			case ZENVOVIA.e_weapon.GLOVE:
				t_str = get_coding_string(ZENVOVIA.e_coding_string.CLASS_TYPE_GLOVE);
				return t_str;
			case ZENVOVIA.e_weapon.WAND:
				t_str = get_coding_string(ZENVOVIA.e_coding_string.CLASS_TYPE_WAND);
				return t_str;
		}
		return t_str;
	}

	/// <summary>
	/// Each weapon maps to the coding-string key with the same name; unlisted values return
	/// string.Empty.
	/// </summary>
	public string get_str_avatar_weapon(ZENVOVIA.e_weapon info_weapon)
	{
		string t_str = string.Empty;
		switch (info_weapon)
		{
			case ZENVOVIA.e_weapon.SWORD_SHIELD:
				t_str = get_coding_string(ZENVOVIA.e_coding_string.SWORD_SHIELD);
				return t_str;
			case ZENVOVIA.e_weapon.ONE_HAND_SWORD:
				t_str = get_coding_string(ZENVOVIA.e_coding_string.ONE_HAND_SWORD);
				return t_str;
			case ZENVOVIA.e_weapon.TWO_HAND_SWORD:
				t_str = get_coding_string(ZENVOVIA.e_coding_string.TWO_HAND_SWORD);
				return t_str;
			case ZENVOVIA.e_weapon.DUAL_HAND_SWORD:
				t_str = get_coding_string(ZENVOVIA.e_coding_string.DUAL_HAND_SWORD);
				return t_str;
			case ZENVOVIA.e_weapon.HAMMER:
				t_str = get_coding_string(ZENVOVIA.e_coding_string.HAMMER);
				return t_str;
			case ZENVOVIA.e_weapon.KNUCKLE:
				t_str = get_coding_string(ZENVOVIA.e_coding_string.KNUCKLE);
				return t_str;
			case ZENVOVIA.e_weapon.STAFF:
				t_str = get_coding_string(ZENVOVIA.e_coding_string.STAFF);
				return t_str;
			case ZENVOVIA.e_weapon.GLOVE:
				t_str = get_coding_string(ZENVOVIA.e_coding_string.GLOVE);
				return t_str;
			case ZENVOVIA.e_weapon.WAND:
				t_str = get_coding_string(ZENVOVIA.e_coding_string.WAND);
				return t_str;
			case ZENVOVIA.e_weapon.RIFLE:
				t_str = get_coding_string(ZENVOVIA.e_coding_string.RIFLE);
				return t_str;
			case ZENVOVIA.e_weapon.DUAL_GUN:
				t_str = get_coding_string(ZENVOVIA.e_coding_string.DUAL_GUN);
				return t_str;
			case ZENVOVIA.e_weapon.BOW:
				t_str = get_coding_string(ZENVOVIA.e_coding_string.BOW);
				return t_str;
			case ZENVOVIA.e_weapon.LAUNCHER:
				t_str = get_coding_string(ZENVOVIA.e_coding_string.LAUNCHER);
				return t_str;
		}
		return t_str;
	}

	/// <summary>
	/// Uses break instead of return, with the same result: an unlisted value leaves t_str empty.
	/// </summary>
	public string get_str_avatar_type_special(ZENVOVIA.e_avatar_special_type info_special)
	{
		string t_str = string.Empty;
		switch (info_special)
		{
			case ZENVOVIA.e_avatar_special_type.NONE:
				t_str = get_coding_string(ZENVOVIA.e_coding_string.TYPE_ADD_NONE);
				break;
			case ZENVOVIA.e_avatar_special_type.EVOLUTION:
				t_str = get_coding_string(ZENVOVIA.e_coding_string.TYPE_ADD_EVOLUTION);
				break;
			case ZENVOVIA.e_avatar_special_type.GROW:
				t_str = get_coding_string(ZENVOVIA.e_coding_string.TYPE_ADD_GROW);
				break;
		}

		return t_str;
	}

	/// <summary>
	/// Only grades 1 to 6 have text; 0, 7 or a negative grade returns string.Empty without logging.
	/// </summary>
	public string get_str_item_grade(int p_grade)
	{
		string t_str = string.Empty;
		switch (p_grade)
		{
			case 1:
				t_str = get_coding_string(ZENVOVIA.e_coding_string.GRADE_01);
				break;
			case 2:
				t_str = get_coding_string(ZENVOVIA.e_coding_string.GRADE_02);
				break;
			case 3:
				t_str = get_coding_string(ZENVOVIA.e_coding_string.GRADE_03);
				break;
			case 4:
				t_str = get_coding_string(ZENVOVIA.e_coding_string.GRADE_04);
				break;
			case 5:
				t_str = get_coding_string(ZENVOVIA.e_coding_string.GRADE_05);
				break;
			case 6:
				t_str = get_coding_string(ZENVOVIA.e_coding_string.GRADE_06);
				break;
		}
		return t_str;
	}

	/// <summary>
	/// Unlisted class values return string.Empty without any lookup.
	/// </summary>
	public string get_str_item_class(ZENVOVIA.e_class p_class)
	{
		string t_str = string.Empty;
		switch (p_class)
		{
			case ZENVOVIA.e_class.COMBATANT:
				t_str = get_coding_string(ZENVOVIA.e_coding_string.COMBATANT);
				break;
			case ZENVOVIA.e_class.GUNNER:
				t_str = get_coding_string(ZENVOVIA.e_coding_string.GUNNER);
				break;
			case ZENVOVIA.e_class.MAGE:
				t_str = get_coding_string(ZENVOVIA.e_coding_string.MAGE);
				break;
			case ZENVOVIA.e_class.CLERIC:
				t_str = get_coding_string(ZENVOVIA.e_coding_string.CLERIC);
				break;
		}
		return t_str;
	}
}
