/*
 * Loads reward tables from a binary TextAsset into three stores: normal rewards and reward groups
 * keyed by info_id, and package entries collected per package id in a MultiDictionary and also in
 * one flat list. save_data writes the same three sections in the same order that load_data reads
 * them. The roll methods sort a set of entries by info_prob, ascending. They draw a single number
 * and return the first entry whose info_prob is at least that number, so each info_prob works as a
 * cumulative upper bound. The grouped roll does this once per distinct group id and shares two
 * scratch lists held on the instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System.IO;

public class table_reward : MonoBehaviour
{
    static private table_reward m_singleton = null;
    public string m_str_path;
    public string m_file;

    /// <summary>
    /// Reward groups keyed by info_id; load_data fills this in the third section.
    /// </summary>
    public Dictionary<int, info_reward_group> _dic_rw_group = new Dictionary<int, info_reward_group>();

    public Dictionary<int, info_reward_normal> _dic_rw_normal = new Dictionary<int, info_reward_normal>();
    /// <summary>
    /// Package entries keyed by package id; one key holds every entry of that package, in file
    /// order.
    /// </summary>
    private MultiDictionary<int, info_reward_package> _mdic_rw_package = new MultiDictionary<int, info_reward_package>();
    /// <summary>
    /// Every package entry from every package in load order, with no key.
    /// </summary>
    public List<info_reward_package> _lst_reward_pkg = new List<info_reward_package>();

    /// <summary>
    /// Scratch list for the grouped roll; it is cleared at the start of each call, so its contents
    /// only hold during one call.
    /// </summary>
    private List<int> _lst_group = new List<int>();
    /// <summary>
    /// Scratch list for calc_reward_prob(list, group); it is cleared on each call.
    /// </summary>
    private List<info_reward_package> _lst_temp_reward = new List<info_reward_package>();
    
    public table_reward() { }
    static public table_reward singleton { get { return m_singleton; } }

    public void save_data(string p_path)
    {
        System.IO.Stream stream = File.Open(p_path, FileMode.Create);
        using (BinaryWriter stream_writer = new BinaryWriter(stream))
        {
            // Section 1: the number of normal rewards, then each row in dictionary order.
            stream_writer.Write(_dic_rw_normal.Count);
            foreach (info_reward_normal info in _dic_rw_normal.Values)
            {
                info.write_file(stream_writer);
            }

            // Section 2 begins with this value, which load_data reads as the number of key blocks
            // that follow; each block is a key, an entry count and the entries.
            stream_writer.Write(_mdic_rw_package.list_count);
            foreach (int key in _mdic_rw_package.Keys) 
            {
                stream_writer.Write(key);

                List<info_reward_package> lst = _mdic_rw_package[key];
                stream_writer.Write(lst.Count);
                foreach (info_reward_package info in lst)
                {
                    info.write_file(stream_writer);
                }
            }

            // Section 3: the number of groups, then each group row.
            stream_writer.Write(_dic_rw_group.Count);
            foreach (info_reward_group info in _dic_rw_group.Values)
            {
                info.write_file(stream_writer);
            }
        }

        stream.Close();
    }

    public void load_data(string p_path)
    {
        var reward_table = mgr_resource.singleton.Load("game_data", p_path) as TextAsset;
        System.IO.Stream stream = new System.IO.MemoryStream(reward_table.bytes);
        int count = 0;
        using (System.IO.BinaryReader BReader = new System.IO.BinaryReader(stream))
        {
            count = BReader.ReadInt32();
            for (int count_i = 0; count_i < count; ++count_i)
            {
                info_reward_normal info = new info_reward_normal();
                info.read_file(BReader);

                // Dictionary.Add throws on a repeated info_id, so a duplicate in the data stops
                // the load partway.
                _dic_rw_normal.Add(info.info_id, info);
            }

            int rw_count = BReader.ReadInt32();
            for (int rw_index = 0; rw_index < rw_count; ++rw_index)
            {
                int key = BReader.ReadInt32();

                int count_rw = BReader.ReadInt32();
                for (int count_rw_i = 0; count_rw_i < count_rw; ++count_rw_i)
                {
                    info_reward_package info = new info_reward_package();
                    info.read_file(BReader);

                    // Each entry goes into both the keyed store and the flat list.
                    _mdic_rw_package.Add(key, info);
                    _lst_reward_pkg.Add(info);
                }
            }

            count = BReader.ReadInt32();
            for (int count_i = 0; count_i < count; ++count_i)
            {
                info_reward_group info = new info_reward_group();
                info.read_file(BReader);

                _dic_rw_group.Add(info.info_id, info);
            }
        }

        stream.Close();
    }

    /// <summary>
    /// Publishes this instance; table_reward.singleton stays null until Awake has run.
    /// </summary>
    public void Awake()
    {        
        m_singleton = this;
    }

	// Use this for initialization
    void Start()
    {
    }

	// Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Returns null for an unknown id instead of throwing.
    /// </summary>
    public info_reward_normal find_data(int p_index)
    {
        if (_dic_rw_normal.ContainsKey(p_index))
        {
            return _dic_rw_normal[p_index];
        }

        return null;
    }

    public info_reward_group find_group_data(int p_index)
    {
        if (_dic_rw_group.ContainsKey(p_index))
        {
            return _dic_rw_group[p_index];
        }

        return null;
    }

    public List<info_reward_package> get_lst_package(int p_package_id)
    {
        return _mdic_rw_package[p_package_id];
    }

    /// <summary>
    /// Comparer for List.Sort that orders entries by info_prob, lowest first, so the roll loops
    /// test the smallest thresholds first.
    /// </summary>
    public int order_prob(info_reward_package _left, info_reward_package _right)
    {
        if (_left.info_prob > _right.info_prob)
        {
            return (1);
        }
        else if (_left.info_prob < _right.info_prob)
        {
            return (-1);
        }

        return (0);
    }
    /// <summary>
    /// Comparer that orders results by info_group_id, lowest first.
    /// </summary>
    public int order_group(info_reward_package _left, info_reward_package _right)
    {
        if (_left.info_group_id > _right.info_group_id)
        {
            return (1);
        }
        else if (_left.info_group_id < _right.info_group_id)
        {
            return (-1);
        }

        return (0);
    }

    /// <summary>
    /// One draw over the whole package, with group ids ignored. Example: with thresholds 300000 and
    /// 1000000, a draw of 450000 skips the first entry and returns the second. A draw above every
    /// threshold returns null.
    /// </summary>
    public info_reward_package calc_reward_package_prob(int p_package_id)
    {                
        List<info_reward_package> val_list = get_lst_package(p_package_id);        
        if (val_list.Count == 0)
        {
            return null;
        }

        // group에 연결된 아이템 숫자가 1개만 있는경우(확률 무시), 복불복 선택은 꽝, 아이템만 가능으로 가정함.
        if (val_list.Count == 1)
        {
            return val_list[0];
        }
        // The sort must come before the loop; with an unsorted list, a larger threshold listed
        // early would catch draws meant for smaller ones.
        val_list.Sort(order_prob);

        int random = RandFuncs.RndRange(0, 1000001);

        foreach (info_reward_package info in val_list)
        {
            if (random <= info.info_prob)
            {
                return info;
            }
        }

        return null;
    }

    /// <summary>
    /// Fills p_lst_val with at most one entry per group id, and each group gets its own independent
    /// draw. It returns false when the package is empty or when every group's draw misses. On true,
    /// the list is ordered by group id.
    /// </summary>
    public bool calc_reward_package_prob(int p_package_id, ref List<info_reward_package> p_lst_val)
    {
        // The caller's list is cleared first, so on a false return it is left empty.
        p_lst_val.Clear();
        _lst_group.Clear();

        List<info_reward_package> package_list = get_lst_package(p_package_id);
        if (package_list.Count == 0)
        {
            return false;
        }

        // group에 연결된 아이템 숫자가 1개만 있는경우(확률 무시), 복불복 선택은 꽝, 아이템만 가능으로 가정함.
        if (package_list.Count == 1)
        {
            p_lst_val.Add(package_list[0]);
            return true;
        }

        // Each group id is recorded once, even when its entries are not adjacent in the package
        // list, so every group is rolled a single time.
        int old_group = -1;
        foreach (info_reward_package info in package_list)
        {
            if(old_group != info.info_group_id && !_lst_group.Contains(info.info_group_id)) {
                // old_group only skips the Contains search while the same group id repeats; the
                // Contains check is what keeps the list distinct.
                _lst_group.Add(info.info_group_id);
                old_group = info.info_group_id;
            }
        }

        // 그룹의 개수만큼 확률을 검사함.
        foreach (int group_id in _lst_group) {
            info_reward_package info = calc_reward_prob(package_list, group_id);
            if(info != null) {
                // Groups whose draw misses add nothing, so the result can hold fewer entries than
                // there are groups.
                p_lst_val.Add(info);
            }
        }

        if (p_lst_val.Count == 0)
        {
            return false;
        }

        p_lst_val.Sort(order_group);

        return true;
    }

    /// <summary>
    /// Collects the entries of p_group_id into the scratch list and rolls among them. Sorting the
    /// scratch list leaves the order of p_lst_val untouched. It returns null when the group has no
    /// entries or the draw exceeds every threshold in the group.
    /// </summary>
    public info_reward_package calc_reward_prob(List<info_reward_package> p_lst_val, int p_group_id) {
        _lst_temp_reward.Clear();
        foreach (info_reward_package info in p_lst_val)
        {
            if (info.info_group_id == p_group_id)
            {
                _lst_temp_reward.Add(info);
            }
        }

        if(_lst_temp_reward.Count == 0)
        {
            return null;
        }

        if(_lst_temp_reward.Count == 1)
        {
            // A group with a single entry is returned without a draw, whatever its info_prob.
            return _lst_temp_reward[0];
        }


        _lst_temp_reward.Sort(order_prob);

        // Thresholds are compared only against entries of this group, so each group's info_prob
        // values form their own cumulative scale.
        int random = RandFuncs.RndRange(0, 1000001);

        foreach (info_reward_package info in _lst_temp_reward)
        {
            if (random <= info.info_prob)
            {
                return info;
            }
        }

        return null;
    }

    /// <summary>
    /// Same single draw over the whole package as calc_reward_package_prob(int), with group ids
    /// ignored.
    /// </summary>
    public info_reward_package calc_reward_prob(int p_package_id)
    {        
        List<info_reward_package> val_list = get_lst_package(p_package_id);
        if (val_list.Count == 0)
        {
            return null;
        }

        // group에 연결된 아이템 숫자가 1개만 있는경우(확률 무시), 복불복 선택은 꽝, 아이템만 가능으로 가정함.
        if (val_list.Count == 1)
        {
            return val_list[0];
        }
        val_list.Sort(order_prob);

        int random = RandFuncs.RndRange(0, 1000001);

        foreach (info_reward_package info in val_list)
        {
            if (random <= info.info_prob)
            {
                return info;
            }
        }

        return null;
    }
}
