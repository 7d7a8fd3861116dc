/*
 * Holds weekly dungeon entries as a scene singleton, keyed by info_id. load_data reads an Int32
 * count followed by that many info_weekly_dungeon records, reports a repeated id and keeps the
 * first record with that id. save_data writes the same count-then-records layout.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class table_weekly_dungeon : MonoBehaviour
{
    //weekly dungeon
    public Dictionary<int, info_weekly_dungeon> _dic_info = new Dictionary<int, info_weekly_dungeon>();
    static table_weekly_dungeon m_singleton = null;
    public static table_weekly_dungeon singleton
    {
        get { return m_singleton; }
    }

    public void save_data(string p_path)
    {
        FileStream fs = File.Open(p_path, FileMode.Create);

        using (BinaryWriter output = new BinaryWriter(fs))
        {
            output.Write(this._dic_info.Count);
            Debug.Log("achieve --------- " + this._dic_info.Count);
            foreach (var cur in _dic_info.Values)
            {
                cur.write_file(output);
            }
        }

        fs.Close();
    }

    public void load_data(string p_path)
    {
        TextAsset asset = mgr_resource.singleton.Load("game_data", p_path) as TextAsset;
        Stream ms = new MemoryStream(asset.bytes);

        int id_count = 0;

        using (BinaryReader input = new BinaryReader(ms))
        {
            id_count = input.ReadInt32();

            for (int i = 0; i < id_count; i++)
            {
                info_weekly_dungeon info = new info_weekly_dungeon();
                info.read_file(input);
                
                // A repeated id is reported and skipped, so the first record read with that id
                // stays in the table.
                if (_dic_info.ContainsKey(info.info_id) == true)
                {
                    log_reporter.ReportError("already has key. info_weekly_dungeon.info_id = " + info.info_id);
                    continue;
                }

                _dic_info.Add(info.info_id, info);
            }
        }
        ms.Close();
    }

    public void Awake()
    {
        m_singleton = this;
    }

    /// <summary>
    /// The argument is matched against the info_id keys stored at load. A missing key gives null.
    /// </summary>
    public info_weekly_dungeon get_info_weekly_dungeon(int p_medium_category)
    {
        if (_dic_info.ContainsKey(p_medium_category) == false)
            return null;

        return _dic_info[p_medium_category];
    }
}
