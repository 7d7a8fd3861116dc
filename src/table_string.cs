/*
 * Holds localized UI strings. string_info is one row with an int index, a key name, a root name
 * and text in fifteen languages. table_string keeps the rows keyed by index and returns a row's
 * text for a given or current language. A lookup by index is a dictionary hit, while a lookup by
 * key name scans every row.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class string_info
{
    public int _index = 0;
    public string _control_name = string.Empty;
    public string _root_name = string.Empty;
    /// <summary>
    /// Every text field starts as string.Empty, so write_file can write a row even when some
    /// languages were never filled in.
    /// </summary>
    public string _ko_text = string.Empty;
    public string _en_text = string.Empty;
    public string _jp_text = string.Empty;
    public string _ch_text = string.Empty;
    public string _idn_text = string.Empty; // 인도네시아
    public string _th_text = string.Empty; // 태국
    public string _french_text = string.Empty; // 프랑스
    public string _ita_text = string.Empty; // 이탈리아
    public string _dut_text = string.Empty; // 네덜란드
    public string _spa_text = string.Empty; // 스페인
    public string _por_text = string.Empty; // 포루투갈
    public string _rus_text = string.Empty; // 러시아
    public string _tuk_text = string.Empty; // 터키
    public string _vnm_text = string.Empty; // 베트남
    public string _ch_tr_text = string.Empty; // 중국 번체

    public string_info() { }

    /// <summary>
    /// The write order must match read_file exactly: the index, then seventeen strings in the order
    /// listed.
    /// </summary>
    public void write_file(BinaryWriter p_writer)
    {
        p_writer.Write(_index);
        p_writer.Write(_control_name);
        p_writer.Write(_root_name);
        p_writer.Write(_ko_text);
        p_writer.Write(_en_text);
        p_writer.Write(_jp_text);
        p_writer.Write(_ch_text);
        p_writer.Write(_idn_text);
        p_writer.Write(_th_text);
        p_writer.Write(_french_text);
        p_writer.Write(_ita_text);
        p_writer.Write(_dut_text);
        p_writer.Write(_spa_text);
        p_writer.Write(_por_text);
        p_writer.Write(_rus_text);
        p_writer.Write(_tuk_text);
        p_writer.Write(_vnm_text);
        p_writer.Write(_ch_tr_text);
    }

    public void read_file(BinaryReader p_reader)
    {
        _index = p_reader.ReadInt32();
        _control_name = p_reader.ReadString();
        _root_name = p_reader.ReadString();
        _ko_text = p_reader.ReadString();
        _en_text = p_reader.ReadString();
        _jp_text = p_reader.ReadString();
        _ch_text = p_reader.ReadString();
        _idn_text = p_reader.ReadString();
        _th_text = p_reader.ReadString();
        _french_text = p_reader.ReadString();
        _ita_text = p_reader.ReadString();
        _dut_text = p_reader.ReadString();
        _spa_text = p_reader.ReadString();
        _por_text = p_reader.ReadString();
        _rus_text = p_reader.ReadString();
        _tuk_text = p_reader.ReadString();
        _vnm_text = p_reader.ReadString();
        _ch_tr_text = p_reader.ReadString();
    }
}

public class table_string : MonoBehaviour
{
    static private table_string m_singleton = null;
    public string m_str_path;
    public string m_file;
    public bool _export_csv_all = false; // 번역 모든 테이블/필드 리스팅을 위한 파일생성
    public bool _export_csv_base_str = false; // 미리 작성된 때문에 선별함
    public bool _export_csv_str = false; // string_table를 위한 파일 생성

    public List<string> _lst_sheet = new List<string>();
    public Dictionary<int, string_info> _dic_info = new Dictionary<int, string_info>();

    public string _path_base_str = string.Empty;
    public string _path_str = string.Empty;

    public table_string() { }
    static public table_string singleton { get { return m_singleton; } }

    public void Awake()
    {
        m_singleton = this;
    }

    // Use this for initialization
    void Start()
    {

    }

    public void save_data(string filePath)
    {
        System.IO.Stream stream = File.Open(filePath, FileMode.Create);
        using (BinaryWriter stream_writer = new BinaryWriter(stream))
        {
            // The file holds a row count followed by the rows in dictionary order.
            stream_writer.Write(_dic_info.Count);
            Debug.Log(string.Format("string info {0} --------- {1}", filePath, _dic_info.Count));
            foreach (string_info info in _dic_info.Values)
            {
                info.write_file(stream_writer);
            }
        }

        stream.Close();
    }

    public void load_data(string p_path)
    {
        var title_table = mgr_resource.singleton.Load("game_data", p_path) as TextAsset;
        System.IO.Stream stream = new System.IO.MemoryStream(title_table.bytes);
        int count = 0;
        using (System.IO.BinaryReader BReader = new System.IO.BinaryReader(stream))
        {
            count = BReader.ReadInt32();
            for (int count_i = 0; count_i < count; ++count_i)
            {
                string_info info = new string_info();
                info.read_file(BReader);

                // A repeated index is dropped without a message, so the first row read with that
                // index is kept.
                if (_dic_info.ContainsKey(info._index))
                {
                    continue;
                }
                // load_data adds to whatever is already loaded, so rows from an earlier load keep
                // their indexes unless clear_all runs first.
                _dic_info.Add(info._index, info);
            }
        }

        stream.Close();
    }

    public void clear_all()
    {
        _dic_info.Clear();
    }

    /// <summary>
    /// Lookup by key name (the row's _control_name); null when no row has it.
    /// </summary>
    public string_info find_info(string p_index)
    {
        // A linear scan over all rows; if several rows share a key name, which one is returned
        // depends on the dictionary's enumeration order.
        foreach (string_info info in _dic_info.Values)
        {
            if (info._control_name == p_index)
            {
                return info;
            }
        }

        return null;
    }


    public string_info find_info(int p_index)
    {
        if (_dic_info.ContainsKey(p_index))
        {
            return _dic_info[p_index];
        }

        return null;
    }

    public string get_string_by_keyname(string p_index, e_language_type p_type)
    {
        string_info info = find_info(p_index);
        if (null == info)
        {
            // An unknown key name gives an empty string, never null.
            return string.Empty;
        }

        return get_text(info, p_type);
    }

    public string get_string_by_keyname(string p_index)
    {
        // Uses the language currently set on mgr_gui.singleton.
        string returnString = get_string_by_keyname(p_index, mgr_gui.singleton.m_e_lan_type);

        return returnString;
    }

    /// <summary>
    /// Returns an empty string for an unknown key or an unmatched language.
    /// </summary>
    public string get_string_by_key(int p_index)
    {
        string returnString = string.Empty;
        if (_dic_info.ContainsKey(p_index))
        {
            returnString = get_text(_dic_info[p_index], mgr_gui.singleton.m_e_lan_type);
        }

        return returnString;
    }

    /// <summary>
    /// The row's text in the language p_type (Vietnamese has no e_language_type).
    /// </summary>
    string get_text(string_info p_info, e_language_type p_type)
    {
        // Stays empty for any p_type not covered by the fourteen branches below.
        string returnString = string.Empty;
        if (p_type == e_language_type._e_ko)
        {
            returnString = p_info._ko_text;
        }
        else if (p_type == e_language_type._e_en)
        {
            returnString = p_info._en_text;
        }
        else if (p_type == e_language_type._e_jp)
        {
            returnString = p_info._jp_text;
        }
        else if (p_type == e_language_type._e_ch)
        {
            returnString = p_info._ch_text;
        } else if(p_type == e_language_type._e_idn) {
            returnString = p_info._idn_text;
        } else if(p_type == e_language_type._e_th) {
            returnString = p_info._th_text;
        } else if(p_type == e_language_type._e_french) {
            returnString = p_info._french_text;
        } else if(p_type == e_language_type._e_italy) {
            returnString = p_info._ita_text;
        } else if(p_type == e_language_type._e_dut) {
            returnString = p_info._dut_text;
        } else if(p_type == e_language_type._e_spain) {
            returnString = p_info._spa_text;
        } else if(p_type == e_language_type._e_portu) {
            returnString = p_info._por_text;
        } else if(p_type == e_language_type._e_russia) {
            returnString = p_info._rus_text;
        } else if(p_type == e_language_type._e_turky) {
            returnString = p_info._tuk_text;
        } else if(p_type == e_language_type._e_ch_tr) {
            returnString = p_info._ch_tr_text;
        }

        return returnString;
    }
}
