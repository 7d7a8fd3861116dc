/*
 * Holds the tip string table as a scene singleton and looks up entries by index or by tip type.
 * load_data reads a count followed by that many string_tip records from a TextAsset and puts each
 * record into two maps: _dic_info keyed by _index and _mdic_tip grouped by _e_type. save_data
 * writes the same layout from _dic_info, so the two methods must stay in step with string_tip's
 * write_file and read_file. Text lookups return the Korean, English, Japanese or Chinese field,
 * and an empty string otherwise.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class table_tip : MonoBehaviour
{
    private static table_tip m_singleton = null;
    //===================================================================================
    //Method : static property
    public static table_tip singleton
    {
        get
        {
            return m_singleton;
        }
    }
    public string m_str_path;
    public string m_file;

    //tip 
    private MultiDictionary<e_tip_type, string_tip> _mdic_tip = new MultiDictionary<e_tip_type, string_tip>();
    public Dictionary<int, string_tip> _dic_info = new Dictionary<int, string_tip>();

    public void Awake()
    {
        // The static accessor returns null until this Awake has run, and the last instance to wake
        // replaces any earlier one.
        m_singleton = this;
    }

    //===================================================================================
    //Method : save_data
    //Summary : Save data to bytes file
    public void save_data(string filePath)
    {
        // FileMode.Create overwrites an existing file. Records are written in the enumeration
        // order of the dictionary values.
        FileStream fs = File.Open(filePath, FileMode.Create);

        using (BinaryWriter output = new BinaryWriter(fs))
        {
            Dictionary<int, string_tip>.ValueCollection lst_value = this._dic_info.Values;
            output.Write(lst_value.Count);
            foreach (string_tip info in lst_value)
            {
                info.write_file(output);
            }
        }

        fs.Close();
    }

    //===================================================================================
    //Method : load_data
    //Summary : Load data from bytes file
    public void load_data(string p_path)
    {
        // The resource must be a TextAsset, or the cast gives null and reading its bytes fails.
        TextAsset asset = mgr_resource.singleton.Load("game_data", p_path) as TextAsset;
        Stream ms = new MemoryStream(asset.bytes);

        int nQuestCount = 0;
        using (BinaryReader input = new BinaryReader(ms))
        {
            nQuestCount = input.ReadInt32();
            for (int i = 0; i < nQuestCount; i++)
            {
                string_tip info = new string_tip();
                info.read_file(input);

                // Nothing is cleared first, so entries pile up over repeated loads, and a repeated
                // _index makes Dictionary.Add throw partway through the data.
                this._dic_info.Add(info._index, info);
                this._mdic_tip.Add(info._e_type, info);
            }
        }

        ms.Close();
    }

    //===================================================================================
    //Method : find_info
    public string_tip find_info(int p_index)
    {
        if (this._dic_info.ContainsKey(p_index) == true)
        {
            return this._dic_info[p_index];
        }
        return null;
    }

    //===================================================================================
    //Method : get_lst_tip
    public List<string_tip> get_lst_tip(e_tip_type p_type)
    {
        return this._mdic_tip[p_type];
    }
    //===================================================================================
    //Method : get_version_tip
    public string get_version_tip()
    {
        List<string_tip> lst_tip = this._mdic_tip[e_tip_type._e_update_ver];
        if (lst_tip.Count == 0)
        {
            Debug.Log("get_rnd_tip count : 0");
            return string.Empty;
        }

        return lst_tip[0].get_string();
    }
    //===================================================================================
    //Method : get_rnd_tip
    public string get_rnd_tip(e_tip_type p_type)
    {
        // Shuffle's result is not kept, so the chosen tip is whatever element comes first in the
        // list after it runs.
        List<string_tip> lst_tip = this._mdic_tip[p_type];
        if (lst_tip.Count == 0)
        {            
            return string.Empty;
        }

        lst_tip.Shuffle();
        return lst_tip[0].get_string();
    }

    //===================================================================================
    //Method : get_string_by_keyname
    public string get_string_by_keyname(int p_index, e_language_type p_type)
    {
        if (this._dic_info.ContainsKey(p_index) == true)
        {
            // Any language value other than the four checked here, or an index that is not found,
            // returns an empty string.
            if (p_type == e_language_type._e_ko)
                return _dic_info[p_index]._ko_text;
            else if (p_type == e_language_type._e_en)
                return _dic_info[p_index]._en_text;
            else if (p_type == e_language_type._e_jp)
                return _dic_info[p_index]._jp_text;
            else if (p_type == e_language_type._e_ch)
                return _dic_info[p_index]._ch_text;
        }

        return string.Empty;
    }

    //===================================================================================
    //Method : get_string_by_keyname
    public string get_string_by_keyname(int p_index)
    {
        string _str = string.Empty;

        if (this._dic_info.ContainsKey(p_index) == true)
        {
            // Reads the language from mgr_gui.singleton at call time, so that singleton must exist
            // before this overload is used.
            if (mgr_gui.singleton.m_e_lan_type == e_language_type._e_ko)
                _str = _dic_info[p_index]._ko_text;
            else if (mgr_gui.singleton.m_e_lan_type == e_language_type._e_en)
                _str = _dic_info[p_index]._en_text;
            else if (mgr_gui.singleton.m_e_lan_type == e_language_type._e_jp)
                _str = _dic_info[p_index]._jp_text;
            else if (mgr_gui.singleton.m_e_lan_type == e_language_type._e_ch)
                _str = _dic_info[p_index]._ch_text;
        }

        return _str;
    }
}
