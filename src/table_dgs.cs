/*
 * data_dgs is a record with an index, two resource ids, a data string and texts for five
 * languages, serialized in a fixed field order. table_dgs holds these records keyed by _index. It
 * loads them from an Int32 count followed by the records and saves them in the same way. find_info
 * returns null for unknown indexes.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

[System.Serializable]
public class data_dgs
{
	public int _index;
	public int _res;
	/// <summary>
	/// Stays -1 unless assigned, and is written and read like any other field.
	/// </summary>
	public int _ui_res = -1;
	public string _data_string;

	public string _ko_text = string.Empty;
	public string _en_text = string.Empty;
	public string _jp_text = string.Empty;
	public string _ch_text = string.Empty;
	public string _idn_text = string.Empty;

	/// <summary>
	/// The field order here must match read_file exactly. BinaryWriter.Write(string) throws on
	/// null, and _data_string has no default, so it must be set before saving.
	/// </summary>
	public void write_file(BinaryWriter p_writer)
	{
		p_writer.Write(_index);
		p_writer.Write(_res);
		p_writer.Write(_ui_res);
		p_writer.Write(_data_string);
		p_writer.Write(_ko_text);
		p_writer.Write(_en_text);
		p_writer.Write(_jp_text);
		p_writer.Write(_ch_text);
		p_writer.Write(_idn_text);
	}

	public void read_file(BinaryReader p_reader)
	{
		_index = p_reader.ReadInt32();
		_res = p_reader.ReadInt32();
		_ui_res = p_reader.ReadInt32();
		_data_string = p_reader.ReadString();
		_ko_text = p_reader.ReadString();
		_en_text = p_reader.ReadString();
		_jp_text = p_reader.ReadString();
		_ch_text = p_reader.ReadString();
		_idn_text = p_reader.ReadString();
	}

	/// <summary>
	/// Covers only five languages; any other language setting returns string.Empty.
	/// </summary>
	public string get_title()
	{
		string t_str = string.Empty;

		if (mgr_gui.singleton.m_e_lan_type == e_language_type._e_ko)
		{
			t_str = _ko_text;
		}
		else if (mgr_gui.singleton.m_e_lan_type == e_language_type._e_en)
		{
			t_str = _en_text;
		}
		else if (mgr_gui.singleton.m_e_lan_type == e_language_type._e_jp)
		{
			t_str = _jp_text;
		}
		else if (mgr_gui.singleton.m_e_lan_type == e_language_type._e_ch)
		{
			t_str = _ch_text;
		}
		else if (mgr_gui.singleton.m_e_lan_type == e_language_type._e_idn)
		{
			t_str = _idn_text;
		}

		return t_str;
	}
}

public class table_dgs : MonoBehaviour
{
	private static table_dgs m_singleton = null;

	public string _str_path;
	public string _file;
	public Dictionary<int, data_dgs> _dic_info = new Dictionary<int, data_dgs>();

	public static table_dgs singleton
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
			
			foreach (data_dgs kvp in _dic_info.Values)
			{
				kvp.write_file(brWriter);
			}
		}

		file.Close();
	}

	public void load_data(string p_path)
	{
		var obj = mgr_resource.singleton.Load("game_data", p_path);

		TextAsset t = obj as TextAsset;
		Stream mem_stream = new MemoryStream(t.bytes);

		int count = 0;
		using (BinaryReader brReader = new BinaryReader(mem_stream))
		{
			count = brReader.ReadInt32();
			for (int idx = 0; idx < count; ++idx)
			{
				data_dgs info_tmp = new data_dgs();
				info_tmp.read_file(brReader);
				// Add throws if two records share an _index, and loading again without clearing
				// repeats every key.
				_dic_info.Add(info_tmp._index, info_tmp);
			}
		}

		mem_stream.Close();
	}

	public data_dgs find_info(int p_index)
	{
		if (_dic_info.ContainsKey(p_index))
			return _dic_info[p_index];
		return null;
	}
}
