/*
 * Loads scene rows keyed by info_id, along with three link tables that map an id to a list of
 * scenes, and saves them back to a binary file. The link tables store only scene ids. On load,
 * each id is resolved through find_info, so the scene section must be read before the link
 * sections. Those sections come in a fixed order: avatar drops, item drops, consume-item drops.
 * All the find methods return null for an unknown key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using UnityEngine;

public class table_scene : MonoBehaviour 
{
    static private table_scene m_singleton = null;
    public string m_str_path;
    public string m_file;    
    public int m_infinit_index = -1;	

    public int _max_preload_group = 3;

    /// <summary>
    /// Every scene row keyed by info_id; the link tables hold references to these same objects.
    /// </summary>
    public Dictionary<int, scene_info> _dic_info = new Dictionary<int, scene_info>();


    /////////////////////////////////////////////////////////////////////////
    // 아바타를 드랍하는 원본 보스 스테이지 리스트 목록.
    // 
    /////////////////////////////////////////////////////////////////////////
    public Dictionary<int, List<scene_info>> _dic_info__avatar_drop_list = new Dictionary<int, List<scene_info>>();


    /////////////////////////////////////////////////////////////////////////
    // 은빛 깃털을 드랍하는 원본 보스 스테이지 리스트 목록.
    // 
    /////////////////////////////////////////////////////////////////////////
    public Dictionary<int, List<scene_info>> _dic_info__item_drop_list = new Dictionary<int, List<scene_info>>();
    /// <summary>
    /// Scenes linked to each consume-item id, as looked up by find_orig_scene_list__consume_item;
    /// stored and loaded like the other two link tables.
    /// </summary>
    public Dictionary<int, List<scene_info>> _dic_info__consume_item_drop_list = new Dictionary<int, List<scene_info>>();


    public table_scene() { }
    static public table_scene singleton { get { return m_singleton; } }

    public void save_data(string filePath)
    {
        System.IO.Stream stream = File.Open(filePath, FileMode.Create);
        using (BinaryWriter stream_writer = new BinaryWriter(stream))
        {
            // The scene rows come first, because load_data resolves the link ids against them.
            stream_writer.Write(_dic_info.Count);
            foreach (scene_info info in _dic_info.Values)
            {
                info.write_file(stream_writer);
            }

            ///////////////////////////////////////////
            /// 아바타 드랍 리스트 테이블 링크 정보 저장.
            ///////////////////////////////////////////
            stream_writer.Write(_dic_info__avatar_drop_list.Count);
            foreach (KeyValuePair<int, List<scene_info>> it in _dic_info__avatar_drop_list)
            {
                stream_writer.Write(it.Key);
                stream_writer.Write(it.Value.Count);
                for (int index = 0; index < it.Value.Count; ++index)
                {
                    // Only the linked scene's info_id is written, not the row, and
                    // load_drop_item_data turns it back into a reference.
                    stream_writer.Write(it.Value[index].info_id);
                }
            }

            ///////////////////////////////////////////
            /// 은빛 깃털 드랍 리스트 테이블 링크 정보 저장.
            ///////////////////////////////////////////
            stream_writer.Write(_dic_info__item_drop_list.Count);
            foreach (KeyValuePair<int, List<scene_info>> it in _dic_info__item_drop_list)
            {
                stream_writer.Write(it.Key);
                stream_writer.Write(it.Value.Count);
                for (int index = 0; index < it.Value.Count; ++index)
                {
                    stream_writer.Write(it.Value[index].info_id);
                }
            }

            // Third link section with the same layout: key count, then per key the key, a scene
            // count and the scene ids.
            stream_writer.Write(_dic_info__consume_item_drop_list.Count);
            foreach (KeyValuePair<int, List<scene_info>> it in _dic_info__consume_item_drop_list)
            {
                stream_writer.Write(it.Key);
                stream_writer.Write(it.Value.Count);
                for (int index = 0; index < it.Value.Count; ++index)
                {
                    stream_writer.Write(it.Value[index].info_id);
                }
            }
        }

        stream.Close();
    }

    public void load_data(string p_path)
    {
        var scene_table = mgr_resource.singleton.Load("game_data", p_path) as TextAsset;
        System.IO.Stream stream = new System.IO.MemoryStream(scene_table.bytes);
        int count = 0;
        using (System.IO.BinaryReader reader = new System.IO.BinaryReader(stream))
        {
            count = reader.ReadInt32();
            for (int count_i = 0; count_i < count; ++count_i)
            {
                scene_info info = new scene_info();
                info.read_file(reader);

                // Dictionary.Add throws on a repeated info_id, which stops the load.
                _dic_info.Add(info.info_id, info);
            }

            // These three calls must keep the order used in save_data, because each one reads its
            // section straight from the stream.
            load_drop_item_data(ref _dic_info__avatar_drop_list, reader);
            load_drop_item_data(ref _dic_info__item_drop_list, reader);
            load_drop_item_data(ref _dic_info__consume_item_drop_list, reader);
        }

        stream.Close();
    }

    public void Awake()
    {
        m_singleton = this;
    }

    /// <summary>
    /// Reads one link section: a key count, then per key a scene count and that many scene ids.
    /// </summary>
    private void load_drop_item_data(ref Dictionary<int, List<scene_info>> p_dic, BinaryReader p_reader)
    {
        int count = p_reader.ReadInt32();
        for (int count_i = 0; count_i < count; ++count_i)
        {
            int key = p_reader.ReadInt32();
            int value_count = p_reader.ReadInt32();
            
            List<scene_info> list = new List<scene_info>();
            for (int index = 0; index < value_count; ++index)
            {
                int link_index = p_reader.ReadInt32();
                // An id with no row in _dic_info gives null, and that null is still added, so the
                // lists returned by the find_orig_scene_list methods can hold null entries.
                scene_info info = find_info(link_index);
                list.Add(info);
            }
            // A repeated key throws here, as with any Dictionary.Add.
            p_dic.Add(key, list);
        }
    }

    private void make_episode_id_info()
    {
        foreach (scene_info info in _dic_info.Values)
        {
            int quest_index = info.info_quest_id;
            info_quest quest_info = table_quest.singleton.find_quest(quest_index);
            if (quest_info == null)
            {
                continue;
            }

            if (quest_info.info_quest_type != ZENVOVIA.e_quest_type.EPISODE_QUEST)
            {
                continue;
            }
        }  
    }

    public scene_info find_info(int p_index)
    {
        if (_dic_info.ContainsKey(p_index))
        {
            return _dic_info[p_index];
        }

        return null;
    }

    public int get_number_of_scenes()
    {
        return _dic_info.Count;
    }

    /// <summary>
    /// Builds a new list on each call from rows whose info_large_category equals p_quest_type. It
    /// is empty when none match, and the order follows the dictionary's enumeration.
    /// </summary>
    public List<scene_info> get_scene_info_list_with_quest_type(ZENVOVIA.e_quest_type p_quest_type)
    {        
        List<scene_info> list = new List<scene_info>();
        foreach(scene_info scene_info in _dic_info.Values) {
            if(scene_info.info_large_category == p_quest_type) {
                list.Add(scene_info);
            }
        }

        return list;
    }

    /// <summary>
    /// Returns the stored list itself, so changes a caller makes to it change the table.
    /// </summary>
    public List<scene_info> find_orig_scene_list__consume_item(int p_consume_item_table_id)
    {
        if (_dic_info__consume_item_drop_list.ContainsKey(p_consume_item_table_id) == false)
        {
            return null;
        }

        return _dic_info__consume_item_drop_list[p_consume_item_table_id];
    }


    public List<scene_info> find_orig_scene_list__item(int p_item_table_id)
    {
        if (_dic_info__item_drop_list.ContainsKey(p_item_table_id) == false)
        {
            return null;
        }

        return _dic_info__item_drop_list[p_item_table_id];
    }

    public List<scene_info> find_orig_scene_list__avatar(int p_avatar_table_id)
    {
        if (_dic_info__avatar_drop_list.ContainsKey(p_avatar_table_id) == false)
        {
            return null;
        }

        return _dic_info__avatar_drop_list[p_avatar_table_id];
    }
}
