/*
 * Holds shop rows keyed by info_id. It fills them from a TextAsset that mgr_resource loads from
 * "game_data", and writes them back as an int count followed by each row's write_file output.
 * Awake publishes the instance through the static singleton.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using UnityEngine;


public class table_shop : MonoBehaviour
{
    static private table_shop m_singleton = null;
    public string m_str_path;
    public string m_file;
    
    public Dictionary<int, info_shop> _dic_info = new Dictionary<int, info_shop>();

    public table_shop() { }
    static public table_shop singleton { get { return m_singleton; } }

    public void save_data(string p_path)
    {
        System.IO.Stream stream = File.Open(p_path, FileMode.Create);
        using (BinaryWriter stream_writer = new BinaryWriter(stream))
        {
            stream_writer.Write(_dic_info.Count);
            Debug.Log("shop --------- " + _dic_info.Count);
            foreach (info_shop info in _dic_info.Values)
            {
                info.write_file(stream_writer);
            }
        }

        stream.Close();
    }

    public void load_data(string p_path)
    {
        var shop_table = mgr_resource.singleton.Load("game_data", p_path) as TextAsset;
        System.IO.Stream stream = new System.IO.MemoryStream(shop_table.bytes);
        using (System.IO.BinaryReader BReader = new System.IO.BinaryReader(stream))
        {
            int count = BReader.ReadInt32();
            for (int count_i = 0; count_i < count; ++count_i)
            {
                info_shop info = new info_shop();
                info.read_file(BReader);

                // A repeated info_id makes Add throw, which ends the load and keeps only the rows
                // read before it.
                _dic_info.Add(info.info_id, info);
            }
        }

        stream.Close();
    }

    public void Awake()
    {
        m_singleton = this;
    }

    /// <summary>
    /// Returns null for an unknown id.
    /// </summary>
    public info_shop find_info(int p_id)
    {
        if (_dic_info.ContainsKey(p_id))
        {
            return _dic_info[p_id];
        }

        return null;
    }    
}
