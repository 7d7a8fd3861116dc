/*
 * Keeps hidden-reward rows keyed by info_id, loaded from a TextAsset and saved to a binary file.
 * The file is an int count followed by each row in the form write_file produces. On load, a
 * repeated id is reported through log_reporter and skipped, so the first row with an id is kept
 * and the load goes on.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class table_season_reward : MonoBehaviour
{
    static private table_season_reward m_singleton = null;

    public Dictionary<int, info_hidden_reward> _dic_info__hidden_reward = new Dictionary<int, info_hidden_reward>();

    public table_season_reward() { }
    static public table_season_reward singleton { get { return m_singleton; } }

    public void save_data(string p_path)
    {        
        System.IO.Stream stream = File.Open(p_path, FileMode.Create);
        using (BinaryWriter stream_writer = new BinaryWriter(stream))
        {
            stream_writer.Write(_dic_info__hidden_reward.Count);
            Debug.Log("achieve --------- " + _dic_info__hidden_reward.Count);
            foreach (info_hidden_reward info in _dic_info__hidden_reward.Values)
            {
                info.write_file(stream_writer);
            }
        }

        stream.Close();
    }

    public void load_data(string p_path)
    {        
        var season_reward_table = mgr_resource.singleton.Load("game_data", p_path) as TextAsset;
        System.IO.Stream stream = new System.IO.MemoryStream(season_reward_table.bytes);
        using (System.IO.BinaryReader reader = new System.IO.BinaryReader(stream))
        {
            // The count says how many rows follow; each row reads itself through
            // info_hidden_reward.read_file.
            int count = reader.ReadInt32();
            for (int count_i = 0; count_i < count; ++count_i)
            {
                info_hidden_reward info = new info_hidden_reward();
                info.read_file(reader);

                // Skipping here, rather than calling Add, avoids the exception a duplicate key
                // would throw.
                if (_dic_info__hidden_reward.ContainsKey(info.info_id))
                {
                    log_reporter.ReportError("already has key. info_hidden_reward.id = " + info.info_id.ToString());
                    continue;
                }
                _dic_info__hidden_reward.Add(info.info_id, info);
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
    public info_hidden_reward find_info_hidden_reward(int p_id)
    {
        if (_dic_info__hidden_reward.ContainsKey(p_id) == false)
        {            
            return null;
        }
        
        return _dic_info__hidden_reward[p_id];
    }    
}
