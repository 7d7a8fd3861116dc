/*
 * Loads buff records from a count-prefixed binary game-data asset into a dictionary keyed by
 * info_id, writes the same layout back, and answers lookups. Awake publishes the instance as the
 * singleton. check_buff_condition passes when no buff is required; otherwise it asks a container
 * for a present buff of the listed kind.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.IO;

public class table_buff : MonoBehaviour
{
    public string m_str_path;
    public string m_file;

    public Dictionary<int, info_buff> _dic_buff = new Dictionary<int, info_buff>();

    public table_buff()
    {

    }
    private static table_buff m_singleton = null;
    public static table_buff singleton
    {
        get { return m_singleton; }
    }

    /// <summary>
    /// Writes the count first, then each record; load_data reads the same order.
    /// </summary>
    public void save_data(string p_path)
    {
        Stream stream = File.Open(p_path, FileMode.Create);

        using (BinaryWriter writer = new BinaryWriter(stream))
        {
            writer.Write(_dic_buff.Count);

            foreach (var info in _dic_buff.Values)
            {
                info.write_file(writer);
            }
        }
        stream.Close();
    }

    public void load_data(string p_path)
    {
        TextAsset ta = mgr_resource.singleton.Load("game_data", p_path) as TextAsset;
        Stream stream = new MemoryStream(ta.bytes);

        int list_count;

        using (BinaryReader reader = new BinaryReader(stream))
        {
            list_count = reader.ReadInt32();

            // A repeated info_id makes Dictionary.Add throw.
            for (int i = 0; i < list_count; i++)
            {
                info_buff info = new info_buff();
                info.read_file(reader);

                _dic_buff.Add(info.info_id, info);
            }
        }
        stream.Close();
    }

    public void Awake()
    {
        m_singleton = this;
    }

    void Start()
    {

    }

    void Update()
    {

    }

    public info_buff find_buff(int p_index)
    {
        if (_dic_buff.ContainsKey(p_index))
        {
            return _dic_buff[p_index];
        }

        return null;
    }

    public bool check_buff_condition(int p_index, obj_container p_con)
    {
        // An index of zero or below needs no buff, so the check passes. Otherwise a missing
        // container, an unknown record or an absent buff fails it.
        if (0 < p_index)
        {
            if (null == p_con)
            {
                return false;
            }

            info_buff info = find_buff(p_index);

            if (info == null)
            {
                return false;
            }

            // info_value_a is cast to the buff kind and paired with info_type to query the
            // container.
            obj_buff buff = p_con.find_buff((ZENVOVIA.e_buff)info.info_value_a, info.info_type);
            if (null == buff)
            {
                return false;
            }
        }

        return true;
    }
}
