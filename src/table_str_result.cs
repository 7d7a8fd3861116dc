/*
 * Groups result-string rows by info_condi, each key holding a list of rows. get_result_str picks
 * one row from a key's list at random and turns its info_str_code into text through table_string.
 * Saving writes the number of lists, then each list's count and rows. Loading regroups the rows by
 * their own info_condi rather than by the list they were written in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using UnityEngine;

public class table_str_result : MonoBehaviour
{
    static private table_str_result m_singleton = null;

    /// <summary>
    /// Rows grouped by info_condi; a list exists only once at least one row with that key has been
    /// read.
    /// </summary>
    public Dictionary<int, List<info_str_result>> _dic_info = new Dictionary<int, List<info_str_result>>();

    public table_str_result() { }
    static public table_str_result singleton { get { return m_singleton; } }

    public void save_data(string p_path)
    {
        System.IO.Stream stream = File.Open(p_path, FileMode.Create);
        using (BinaryWriter stream_writer = new BinaryWriter(stream))
        {
            stream_writer.Write(_dic_info.Count);
            Debug.Log("achieve --------- " + _dic_info.Count);
            foreach (List<info_str_result> info_list in _dic_info.Values)
            {
                stream_writer.Write(info_list.Count);

                for(int index = 0 ; index < info_list.Count; ++index)
                {
                    info_str_result info = info_list[index];
                    if (info == null)
                    {
                        continue;
                    }
                    
                    info.write_file(stream_writer);
                }
            }
        }

        stream.Close();
    }

    public void load_data(string p_path)
    {
        var titleTable = mgr_resource.singleton.Load("game_data", p_path) as TextAsset;
        System.IO.Stream stream = new System.IO.MemoryStream(titleTable.bytes);
        using (System.IO.BinaryReader BReader = new System.IO.BinaryReader(stream))
        {
            int count = BReader.ReadInt32();
            for (int count_i = 0; count_i < count; ++count_i)
            {
                // Each block's count only limits the inner loop; the block boundaries are not
                // kept.
                int count2 = BReader.ReadInt32();
                for (int count_i2 = 0; count_i2 < count2; ++count_i2)
                {
                    info_str_result info = new info_str_result();
                    info.read_file(BReader);

                    List<info_str_result> lst_info = null;
                    // The first row with a new info_condi creates its list, and later rows with
                    // the same key are appended to it.
                    if (_dic_info.ContainsKey(info.info_condi))
                    {
                        lst_info = _dic_info[info.info_condi];
                    } else {
                        lst_info = new List<info_str_result>();
                        _dic_info.Add(info.info_condi, lst_info);
                    }
                    lst_info.Add(info);
                }
            }
        }

        stream.Close();
    }

    public void Awake()
    {
        m_singleton = this;
    }

    /// <summary>
    /// Returns the stored list itself, or null for an unknown key.
    /// </summary>
    public List<info_str_result> find_info_list(int p_info_condi)
    {
        if (_dic_info.ContainsKey(p_info_condi))
        {
            return _dic_info[p_info_condi];
        }

        return null;
    }

    public string get_result_str(int p_info_condi)
    {
        List<info_str_result> list = find_info_list(p_info_condi);
        if (list == null)
        {
            return string.Empty;
        }

        // 0~idx-1까지 분배.
        int count = list.Count;
        // Random.Range with int arguments excludes the upper bound. Example: with count 3, idx is
        // 0, 1 or 2, each equally likely.
        int idx = UnityEngine.Random.Range(0, count);

        int string_index = list[idx].info_str_code;

        // An info_str_code that table_string does not know gives an empty string.
        return table_string.singleton.get_string_by_key(string_index);
    }
}
