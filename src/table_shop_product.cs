/*
 * Loads shop product rows keyed by info_id and builds two more lookups from them during the load.
 * Rows whose category is GOLD_CHARGE or STAMINA_CHARGE are also kept in _gold_charge and
 * _stamina_charge. Rows with a non-empty in-app id go into _dic_inapp_shop. save_data writes only
 * _dic_info, and the other lookups are rebuilt from it on each load.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using UnityEngine;


public class table_shop_product : MonoBehaviour
{
    static private table_shop_product m_singleton = null;

    /// <summary>
    /// Set during load_data; stays null when no row has category GOLD_CHARGE.
    /// </summary>
    public info_shop _gold_charge;
    public info_shop _stamina_charge;

    public Dictionary<int, info_shop> _dic_info = new Dictionary<int, info_shop>();
    public Dictionary<string, info_shop> _dic_inapp_shop = new Dictionary<string, info_shop>(); // 인앱상품 조회를 위한 테이블

    public table_shop_product() { }
    static public table_shop_product singleton { get { return m_singleton; } }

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

                _dic_info.Add(info.info_id, info);

                if (info.info_category == "GOLD_CHARGE")
                {
                    // When several rows share this category, the last one read wins; the same
                    // holds for STAMINA_CHARGE below.
                    _gold_charge = info;
                }

                if(info.info_category == "STAMINA_CHARGE")
                {
                    _stamina_charge = info;
                }

                // Only the empty string is filtered out, and a repeated in-app id makes Add throw.
                if (info.info_iap_id != string.Empty) { // 빈값이 아니면,
                    _dic_inapp_shop.Add(info.info_iap_id, info);
                }
            }
        }

        stream.Close();
    }

    public void Awake()
    {
        m_singleton = this;
    }

    public info_shop find_info(int p_id)
    {
        if (_dic_info.ContainsKey(p_id))
        {
            return _dic_info[p_id];
        }

        return null;
    }

    /// <summary>
    /// Looks up a row by its in-app id string; returns null when the id is not in _dic_inapp_shop.
    /// </summary>
    public info_shop find_inap_info(string p_iap_id)
    {
        if (_dic_inapp_shop.ContainsKey(p_iap_id))
        {
            return _dic_inapp_shop[p_iap_id];
        }

        return null;
    }
}
