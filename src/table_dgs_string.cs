/*
 * data_dgs_string is a record with an index, a name, texts for five languages, a list of
 * replacement strings and a sound id. table_dgs_string holds these records keyed by _index.
 * load_data adds to the dictionary, so reloading needs clear_all first to avoid duplicate-key
 * exceptions. find_info returns null for unknown indexes.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class data_dgs_string
{
	public int _index;
	public string _name = string.Empty;

	public string _ko_text = string.Empty;
	public string _en_text = string.Empty;
	public string _jp_text = string.Empty;
	public string _ch_text = string.Empty;
	public string _idn_text = string.Empty;

	public List<string> _lst_replace = new List<string>();

	public int _sound;

	public void write_file(BinaryWriter p_writer)
	{
		p_writer.Write(_index);
		p_writer.Write(_name);
		p_writer.Write(_ko_text);
		p_writer.Write(_en_text);
		p_writer.Write(_jp_text);
		p_writer.Write(_ch_text);
		p_writer.Write(_idn_text);

		// The list is stored as an Int32 count followed by that many strings, which read_file
		// reads back in the same order.
		p_writer.Write(_lst_replace.Count);
		foreach(string val in _lst_replace)
		{
			p_writer.Write(val);
		}

		p_writer.Write(_sound);
	}

	public void read_file(BinaryReader p_reader)
	{
		_index = p_reader.ReadInt32();
		_name = p_reader.ReadString();
		_ko_text = p_reader.ReadString();
		_en_text = p_reader.ReadString();
		_jp_text = p_reader.ReadString();
		_ch_text = p_reader.ReadString();
		_idn_text = p_reader.ReadString();

		// Appends to _lst_replace, so reading into a reused instance would stack lists; load_data
		// creates a fresh instance for each record.
		int count = p_reader.ReadInt32();
		for( int idx = 0; idx < count; ++idx )
		{
			string temp = p_reader.ReadString();
			_lst_replace.Add(temp);
		}

		_sound = p_reader.ReadInt32();
	}

	/// <summary>
	/// Same language choice as data_dgs.get_title: only five languages return text, and others
	/// return string.Empty.
	/// </summary>
	public string get_text()
	{
		string t_str = string.Empty;

		if (mgr_gui.singleton.m_e_lan_type == e_language_type._e_ko)
		{
			t_str = _ko_text;
		}
		else if(mgr_gui.singleton.m_e_lan_type == e_language_type._e_en)
		{
			t_str = _en_text;
		}
		else if(mgr_gui.singleton.m_e_lan_type == e_language_type._e_jp)
		{
			t_str = _jp_text;
		}
		else if(mgr_gui.singleton.m_e_lan_type == e_language_type._e_ch)
		{
			t_str = _ch_text;
		}
		else if(mgr_gui.singleton.m_e_lan_type == e_language_type._e_idn)
		{
			t_str = _idn_text;
		}

		return t_str;
	}
}

public class table_dgs_string : MonoBehaviour
{
	private static table_dgs_string m_singleton = null;

	public int _max_replace = 5;
	public List<string> _lst_sheet = new List<string>();

	public Dictionary<int, data_dgs_string> _dic_info = new Dictionary<int, data_dgs_string>();

	public static table_dgs_string singleton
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

	public void save_data(string filePath)
	{
		FileStream file = File.Open(filePath, FileMode.Create);

		using (BinaryWriter brWriter = new BinaryWriter(file))
		{
			brWriter.Write(_dic_info.Count);

			foreach (data_dgs_string kvp in _dic_info.Values)
			{
				kvp.write_file(brWriter);
			}
		}

		file.Close();
	}

	public void load_data(string p_path)
	{
		var obj = mgr_resource.singleton.Load("game_data", p_path);
		// A null resource is logged and skipped; a non-null object that is not a TextAsset makes t
		// null, and t.bytes then throws.
		if (null == obj)
		{
			Debug.Log("#### error table_dgs_string " + p_path);
			return;
		}

		TextAsset t = obj as TextAsset;
		Stream mem_stream = new MemoryStream(t.bytes);

		int count = 0;
		using (BinaryReader brReader = new BinaryReader(mem_stream))
		{
			count = brReader.ReadInt32();
			for (int idx = 0; idx < count; ++idx)
			{
				data_dgs_string info_tmp = new data_dgs_string();
				info_tmp.read_file(brReader);
				_dic_info.Add(info_tmp._index, info_tmp);
			}
		}

		mem_stream.Close();
	}

	/// <summary>
	/// Empties the table so load_data can run again without duplicate-key failures.
	/// </summary>
	public void clear_all()
	{
		_dic_info.Clear();
	}

	public data_dgs_string find_info(int p_index)
	{
		if (_dic_info.ContainsKey(p_index))
			return _dic_info[p_index];
		return null;
	}
}
