/*
 * Holds the hero data tables read from one binary game-data asset and answers lookups on them.
 * Awake publishes the instance as the singleton. load_data then reads the element effects, eight
 * section counts and the sections in the order save_data writes them, skipping CLOSE-released
 * heroes and sets. While loading it builds derived indexes: per-element hero lists sorted by grade
 * and weapon, a collection map of grade-6 heroes per set group, set-group lists, and several
 * evolution maps that also write group ids back onto hero rows. The find and get methods only read
 * these dictionaries and lists, returning null, 0 or false when a key is missing.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System;
using CodeStage.AntiCheat.ObscuredTypes;

public class table_avatar : MonoBehaviour
{
    public string m_str_path;
    public string m_file;

    /// <summary>
    /// Keyed by info_id. load_data stores only heroes whose release is not CLOSE, and the evolution
    /// pass checks membership here.
    /// </summary>
    public Dictionary<int, info_avatar> _dic_info = new Dictionary<int, info_avatar>();
    public Dictionary<int, info_avatar_level> _dic_level = new Dictionary<int, info_avatar_level>();
    public Dictionary<int, info_avatar_enchant> _dic_enchant = new Dictionary<int, info_avatar_enchant>();

    /// <summary>
    /// Level rows in file order. find_avatar_exp__current walks this list from the front and stops
    /// at the first higher threshold, so it relies on info_exp rising along the list.
    /// </summary>
    public List<info_avatar_exp> _avatar_exp_list__level = new List<info_avatar_exp>();
    public List<info_avatar_grade_exp> _avatar_grade_exp_list = new List<info_avatar_grade_exp>();

    //Dictionary<key:info_avatar_enchant의 info_id, value:info_avatar_enchant_material>
    private Dictionary<int, List<info_avatar_enchant_material>> _dic_avatar_enchant_material = new Dictionary<int, List<info_avatar_enchant_material>>();

    public Dictionary<int, info_avatar_set> _dic_avatar_set = new Dictionary<int, info_avatar_set>();

    /// <summary>
    /// Maps an attacker element to its list of effect values. It is the first section of the file,
    /// and find_element scans it.
    /// </summary>
    private MultiDictionary<ZENVOVIA.e_elem, ZENVOVIA.info_elem_value> _mdic_elem = new MultiDictionary<ZENVOVIA.e_elem, ZENVOVIA.info_elem_value>();
    private List<info_enchant_prob> _lst_enchant_prob = new List<info_enchant_prob>();
	private static table_avatar m_singleton = null;

    //아바타 진화 정보 관련 변수.
    private Dictionary<int, List<info_avatar_evolution>> _dic_avatar_evolution = new Dictionary<int, List<info_avatar_evolution>>(); //Dictionary<key:원본 아바타의 테이블 아이디, value:진화 정보>
    private Dictionary<int, info_avatar_evolution> _dic_avatar_evolution__target_is_grademax = new Dictionary<int, info_avatar_evolution>(); //Dictionary<key:타겟(진화) 아바타의 테이블 아이디, value:진화 정보>
    private Dictionary<int, List<info_avatar_evolution>> _dic_avatar_evolution_pre = new Dictionary<int, List<info_avatar_evolution>>(); //Dictionary<key:타겟(진화) 아바타의 테이블 아이디, value:진화 정보>
    private Dictionary<int, List<info_avatar_evolution>> _dic_avatar_evolution_group = new Dictionary<int, List<info_avatar_evolution>>(); //Dictionary<key:그룹 번호, value:아바타 테이블 데이터>
    private Dictionary<int, List<info_avatar>> _dic_avatar_list_with_same_evolution_group = new Dictionary<int, List<info_avatar>>(); //Dictionary<key:evolution 그룹, value:아바타 테이블 정보 리스트>

    //아바타 세트 관련 변수
    private Dictionary<int, List<info_avatar>> _dic_avatar_list_with_same_set_group = new Dictionary<int, List<info_avatar>>(); //Dictionary<key:그룹 번호, value:아바타 테이블 정보 리스트>

    public List<info_avatar> _lst_info = new List<info_avatar>();
    /// <summary>
    /// Maps an element to its heroes. load_data fills each list in ascending info_index order, then
    /// sort_hero reorders the lists of the five elements it handles in place.
    /// </summary>
    public Dictionary<ZENVOVIA.e_elem, List<info_avatar>> _dic_avatar_elem = new Dictionary<ZENVOVIA.e_elem, List<info_avatar>>();
    /// <summary>
    /// Maps a set group id to the first grade-6 hero met in ascending info_index order. Later
    /// grade-6 heroes of the same group are not added.
    /// </summary>
    public Dictionary<int, info_avatar> _dic_collection_info = new Dictionary<int, info_avatar>();

    public table_avatar()
    {
    }

    public static table_avatar singleton
    {
        get { return m_singleton; }
    }

    /// <summary>
    /// Writes the layout load_data reads: element effects, eight counts, then each section in count
    /// order. FileMode.Create replaces any existing file at p_path.
    /// </summary>
    public void save_data(string p_path)
    {
        Stream stream = File.Open(p_path, FileMode.Create);

        using (BinaryWriter writer = new BinaryWriter(stream))
        {
            //속성별 효과
            writer.Write(_mdic_elem.list_count);
            foreach (var key in _mdic_elem.Keys)
            {
                writer.Write((byte)key);
                List<ZENVOVIA.info_elem_value> values = _mdic_elem[key];
                writer.Write(values.Count);
                foreach (var value in values)
                {
                    value.write_file(writer);
                }
            }

            int list_count_dic_info = _dic_info.Count;
            int list_count_dic_level = _dic_level.Count;
            int list_count_dic_enchant = _dic_enchant.Count;
            int list_count_dic_avatar_enchant_material = _dic_avatar_enchant_material.Count;
            int list_count_dic_avatar_evolution = _dic_avatar_evolution.Count;
            int list_count_dic_avatar_set = _dic_avatar_set.Count;

            int list_count_avatar_exp_list__level_list = _avatar_exp_list__level.Count;
            int list_count_avatar_grade_exp_list = _avatar_grade_exp_list.Count;

            writer.Write(list_count_dic_info);
            writer.Write(list_count_dic_level);
            writer.Write(list_count_dic_enchant);
            // For the enchant material and evolution sections, these counts are numbers of
            // dictionary keys. Each group written below carries its own inner count.
            writer.Write(list_count_dic_avatar_enchant_material);
            writer.Write(list_count_dic_avatar_evolution);
            writer.Write(list_count_dic_avatar_set);
            writer.Write(list_count_avatar_exp_list__level_list);
            writer.Write(list_count_avatar_grade_exp_list);

            // Rows with a CLOSE release were dropped on load, so saving a loaded table writes
            // only released heroes.
            foreach (var info in _dic_info.Values)
            {
                // Records follow dictionary enumeration order; load_data re-sorts heroes by
                // info_index regardless.
                info.write_file(writer);
            }
            foreach (var info in _dic_level.Values)
            {
                info.write_file(writer);
            }
            foreach (var info in _dic_enchant.Values)
            {
                info.write_file(writer);
            }

            // One group is written per key, without the key itself. load_data regroups the entries
            // by the info_enchant_id read from each record.
            foreach (var info_list in _dic_avatar_enchant_material.Values)
            {
                int enchant_material_info_count = info_list.Count;
                writer.Write(enchant_material_info_count);

                foreach (var info in info_list)
                {
                    info.write_file(writer);
                }
            }

            // Same group layout as the enchant materials. On load, entries are regrouped by
            // info_avatar_id, and entries whose source hero is absent are dropped.
            foreach (var avatar_evolution_list in _dic_avatar_evolution.Values)
            {
                int avatar_evolution_count = avatar_evolution_list.Count;
                writer.Write(avatar_evolution_count);

                foreach (var avatar_evolution_info in avatar_evolution_list)
                {
                    avatar_evolution_info.write_file(writer);
                }
            }

            foreach (var info in _dic_avatar_set.Values)
            {
                info.write_file(writer);
            }

            foreach (info_avatar_exp info in _avatar_exp_list__level)
            {
                info.write_file(writer);
            }

            foreach (info_avatar_grade_exp info in _avatar_grade_exp_list)
            {
                info.write_file(writer);
            }
        }
        stream.Close();
    }

    /// <summary>
    /// Writes only the level table as a count and records, the layout load_avatar_level reads back.
    /// </summary>
    public void save_avatar_level(string p_path)
    {
        Stream stream = File.Open(p_path, FileMode.Create);

        using (BinaryWriter writer = new BinaryWriter(stream))
        {
            writer.Write(_dic_level.Count);

            foreach (var info in _dic_level.Values)
            {
                info.write_file(writer);
            }
        }
        stream.Close();
    }

    /// <summary>
    /// Writes only the enchant table as a count and records, matching load_avatar_enchant.
    /// </summary>
    public void save_avatar_enchant(string p_path)
    {
        Stream stream = File.Open(p_path, FileMode.Create);

        using (BinaryWriter writer = new BinaryWriter(stream))
        {
            writer.Write(_dic_enchant.Count);

            foreach (var info in _dic_enchant.Values)
            {
                info.write_file(writer);
            }
        }
        stream.Close();
    }

    /// <summary>
    /// 영웅 정렬 코드(예: 6성타개검영웅-6성도끼암영웅-6성지팡이암영웅 순서..........-5성타개검영웅-5성도끼암영웅.....)
    /// </summary>
    /// <param name="p_avatar_list"></param>
    private void sort_hero(List<info_avatar> p_avatar_list)
    {
        // Rebuilds the list in place from grade 6 down to grade 1, each grade ordered by
        // sort_hero_by_class. CLOSE heroes and grades outside 1 to 6 are left out of the rebuilt
        // list. Each bucket keeps its incoming order, so heroes of one grade and weapon stay in
        // the order they arrived, which is ascending info_index when called from load_data.
        List<info_avatar> LiGrade_1 = new List<info_avatar>();
        List<info_avatar> LiGrade_2 = new List<info_avatar>();
        List<info_avatar> LiGrade_3 = new List<info_avatar>();
        List<info_avatar> LiGrade_4 = new List<info_avatar>();
        List<info_avatar> LiGrade_5 = new List<info_avatar>();
        List<info_avatar> LiGrade_6 = new List<info_avatar>();

        foreach (info_avatar avatar in p_avatar_list)
        {
            if (avatar.info_release == ZENVOVIA.e_collection_type.CLOSE)
            {
                continue;
            }

            if(avatar.info_grade == 1)
            {
                LiGrade_1.Add(avatar);
            }
            else if (avatar.info_grade == 2)
            {
                LiGrade_2.Add(avatar);
            }
            else if(avatar.info_grade == 3)
            {
                LiGrade_3.Add(avatar);
            }
            else if(avatar.info_grade == 4)
            {
                LiGrade_4.Add(avatar);
            }
            else if(avatar.info_grade == 5)
            {
                LiGrade_5.Add(avatar);
            }
            else if(avatar.info_grade == 6)
            {
                LiGrade_6.Add(avatar);
            }
        }

        sort_hero_by_class(LiGrade_1);
        sort_hero_by_class(LiGrade_2);
        sort_hero_by_class(LiGrade_3);
        sort_hero_by_class(LiGrade_4);
        sort_hero_by_class(LiGrade_5);
        sort_hero_by_class(LiGrade_6);

        // Clearing and refilling the caller's list is what makes the sort visible: in load_data
        // this list is the same object stored in _dic_avatar_elem.
        p_avatar_list.Clear();
        p_avatar_list.AddRange(LiGrade_6);
        p_avatar_list.AddRange(LiGrade_5);
        p_avatar_list.AddRange(LiGrade_4);
        p_avatar_list.AddRange(LiGrade_3);
        p_avatar_list.AddRange(LiGrade_2);
        p_avatar_list.AddRange(LiGrade_1);
    }

    /// <summary>
    /// 영웅 정렬 코드(예: 타검-도-지팡이 순서)
    /// </summary>
    /// <param name="p_avatar_list"></param>
    private void sort_hero_by_class(List<info_avatar> p_avatar_list)
    {
        // Splits heroes into SWORD_SHIELD, then WAND, then every other weapon type, keeping order
        // within each bucket; CLOSE heroes are dropped here as well. Example: input [other A,
        // SWORD_SHIELD B, WAND C, SWORD_SHIELD D] becomes [B, D, C, A].
        List<info_avatar> LiWeaponType_1 = new List<info_avatar>();
        List<info_avatar> LiWeaponType_2 = new List<info_avatar>();
        List<info_avatar> LiWeaponType_3 = new List<info_avatar>();

        foreach (info_avatar avatar in p_avatar_list)
        {
            if (avatar.info_release == ZENVOVIA.e_collection_type.CLOSE)
            {
                continue;
            }

            if(avatar.info_weapon_type == ZENVOVIA.e_weapon.SWORD_SHIELD)
            {
                LiWeaponType_1.Add(avatar);
            }
            else if (avatar.info_weapon_type == ZENVOVIA.e_weapon.WAND)
            {
                LiWeaponType_2.Add(avatar);
            }
            else
            {
                LiWeaponType_3.Add(avatar);
            }
        }

        p_avatar_list.Clear();
        p_avatar_list.AddRange(LiWeaponType_1);
        p_avatar_list.AddRange(LiWeaponType_2);
        p_avatar_list.AddRange(LiWeaponType_3);
    }

    /// <summary>
    /// Reads the asset named p_path from the game_data resources. Every read is positional, so the
    /// byte layout must match save_data section by section. Awake must have set the singleton
    /// first, because evolution entries are resolved through singleton.find_avatar. A second call
    /// on the same instance adds into the same dictionaries, so repeated ids make Dictionary.Add
    /// throw.
    /// </summary>
    public void load_data(string p_path)
    {
        TextAsset ta = mgr_resource.singleton.Load("game_data", p_path) as TextAsset;
        Stream stream = new MemoryStream(ta.bytes);

        int list_count;

        using (BinaryReader reader = new BinaryReader(stream))
        {
            //속성별 효과
            list_count = reader.ReadInt32();
            // Here list_count is the number of element groups, not the number of values.
            for (int i = 0; i < list_count; i++)
            {
                ZENVOVIA.e_elem elem = (ZENVOVIA.e_elem)reader.ReadByte();
                int list_count_in_one_elem = reader.ReadInt32();
                for (int j = 0; j < list_count_in_one_elem; j++)
                {
                    ZENVOVIA.info_elem_value value = new ZENVOVIA.info_elem_value();
                    value.read_file(reader);
                    _mdic_elem.Add(elem, value);
                }
            }

            int list_count_info = reader.ReadInt32();
            int list_count_level = reader.ReadInt32();
            int list_count_enchant = reader.ReadInt32();
            int list_count_avatar_enchant_material = reader.ReadInt32();
            int list_count_avatar_evolution = reader.ReadInt32();
            int list_count_avatar_set = reader.ReadInt32();
            int list_count_avatar_exp_list__level = reader.ReadInt32();
            int list_count_avatar_grade_exp_list = reader.ReadInt32();

            //읽기 전에 정렬
            SortedDictionary<int, info_avatar> sd = new SortedDictionary<int, info_avatar>();
            // Rows are collected by info_index first, so the passes below visit heroes in
            // ascending index whatever their file order. A repeated info_index makes
            // SortedDictionary.Add throw.
            for (int i = 0; i < list_count_info; i++)
            {
                info_avatar info = new info_avatar();
                info.read_file(reader);

                sd.Add(info.info_index, info);
            }

            foreach (var info in sd.Values)
            {
                // CLOSE heroes are dropped before any index is built, so no lookup or derived list
                // can return them.
                if (info.info_release == ZENVOVIA.e_collection_type.CLOSE)
                {
                    continue;
                }

                // A duplicate info_id among released rows throws here.
                _dic_info.Add(info.info_id, info);

                //도감 리스트 생성
                if(!_dic_collection_info.ContainsKey(info.info_set_group_id))
                {
                    // Only grade 6 registers. If a set group holds heroes of grade 4, 5 and 6, the
                    // grade-6 one becomes the collection entry; among several grade-6 heroes, the
                    // lowest info_index wins.
                    if(info.info_grade == 6)
                    {
                        _dic_collection_info.Add(info.info_set_group_id, info);
                    }
                }

                //속성별 리스트 생성
                List<info_avatar> info_list;
                // An element list is created on first use, so only elements with at least one
                // released hero get a key.
                if (_dic_avatar_elem.ContainsKey(info.info_element))
                {
                    info_list = _dic_avatar_elem[info.info_element];
                }
                else
                {
                    info_list = new List<info_avatar>();
                    _dic_avatar_elem.Add(info.info_element, info_list);
                }

                info_list.Add(info);

                //세트 그룹별 리스트 생성
                if (0 < info.info_set_group_id)
                {
                    List<info_avatar> info_list_with_set_group;
                    if (_dic_avatar_list_with_same_set_group.ContainsKey(info.info_set_group_id))
                    {
                        info_list_with_set_group = _dic_avatar_list_with_same_set_group[info.info_set_group_id];
                    }
                    else
                    {
                        info_list_with_set_group = new List<info_avatar>();
                        _dic_avatar_list_with_same_set_group.Add(info.info_set_group_id, info_list_with_set_group);
                    }
                    info_list_with_set_group.Add(info);
                }
            }

            //******************************************
            //영웅 정렬(속성에 의한 정렬)
            //******************************************
            // 암-화-광-수-목 순으로 정렬
            List<info_avatar> info_list__sort = find_attr_avatar_list(ZENVOVIA.e_elem.DARK);
            // The null check covers elements with no released hero. Each non-null list is sorted
            // in place inside _dic_avatar_elem.
            if (info_list__sort != null)
            {
                sort_hero(info_list__sort);
            }

            info_list__sort = find_attr_avatar_list(ZENVOVIA.e_elem.FIRE);
            if(info_list__sort != null)
            {
                sort_hero(info_list__sort);
            }

            info_list__sort = find_attr_avatar_list(ZENVOVIA.e_elem.LIGHT);
            if(info_list__sort != null)
            {
                sort_hero(info_list__sort);
            }

            info_list__sort = find_attr_avatar_list(ZENVOVIA.e_elem.WATER);
            if (info_list__sort != null)
            {
                sort_hero(info_list__sort);
            }

            info_list__sort = find_attr_avatar_list(ZENVOVIA.e_elem.WOOD);
            if (info_list__sort != null)
            {
                sort_hero(info_list__sort);
            }

            // Level, enchant and the later sections come after the hero rows because the stream is
            // positional.
            for (int i = 0; i < list_count_level; i++)
            {
                info_avatar_level info = new info_avatar_level();
                info.read_file(reader);

                // Duplicate level ids throw on Add.
                _dic_level.Add(info.info_id, info);
            }

            for (int i = 0; i < list_count_enchant; i++)
            {
                info_avatar_enchant info = new info_avatar_enchant();
                info.read_file(reader);

                _dic_enchant.Add(info.info_id, info);
            }

            // The outer count is the number of groups save_data wrote; each group begins with its
            // own entry count.
            for (int i = 0; i < list_count_avatar_enchant_material; ++i)
            {
                //int 타입 정수 value로 List<info_avatar_enchant_material> 리스트 카운트를 불러옴.
                int list_enchant_material_info_count = reader.ReadInt32();

                //읽어들인 정수만큼 루프를 돌면서 info_avatar_enchant_material 데이터 정보 불러옴.
                for (int inner_idx = 0; inner_idx < list_enchant_material_info_count; ++inner_idx)
                {
                    info_avatar_enchant_material info = new info_avatar_enchant_material();
                    info.read_file(reader);

                    List<info_avatar_enchant_material> info_list;                    
                    //Dictionary에 없는 key일 경우는 새롭게 생성해주고, 기존 key일 경우는 value인(info_avatar_enchant_material 리스트) 불러옴.
                    if (_dic_avatar_enchant_material.ContainsKey(info.info_enchant_id))
                    {
                        info_list = _dic_avatar_enchant_material[info.info_enchant_id];
                    }
                    else
                    {
                        info_list = new List<info_avatar_enchant_material>();
                        _dic_avatar_enchant_material.Add(info.info_enchant_id, info_list);
                    }

                    info_list.Add(info);
                }
            }

            for (int i = 0; i < list_count_avatar_evolution; i++)
            {
                //int 타입 정수 value로 List<info_avatar_evolution> 리스트 카운트를 불러옴.
                int avatar_evolution_list_count = reader.ReadInt32();

                //읽어들인 정수만큼 루프를 돌면서 info_avatar_evolution 데이터 정보 불러옴.
                for (int inner_idx = 0; inner_idx < avatar_evolution_list_count; ++inner_idx)
                {
                    info_avatar_evolution info = new info_avatar_evolution();
                    info.read_file(reader);

                    // Entries whose source hero is CLOSE or unknown are skipped only after
                    // read_file. Their bytes are still consumed, so the stream stays aligned for
                    // the set section.
                    info_avatar info_avatar_tmp = singleton.find_avatar(info.info_avatar_id);
                    if (info_avatar_tmp == null)
                        continue;

                    List<info_avatar_evolution> info_list;
                    //Dictionary에 없는 key일 경우는 새롭게 생성해주고, 기존 key일 경우는 value인(info_avatar_evolution 리스트) 불러옴.
                    if (_dic_avatar_evolution.ContainsKey(info.info_avatar_id))
                    {
                        info_list = _dic_avatar_evolution[info.info_avatar_id];
                    }
                    else
                    {
                        info_list = new List<info_avatar_evolution>();
                        _dic_avatar_evolution.Add(info.info_avatar_id, info_list);
                    }

                    info_list.Add(info);
                }
            }

            //아바타 id정보를 이용해 진화 정보를 찾아 인포 데이터 정리
            foreach(List<info_avatar_evolution> info_list in _dic_avatar_evolution.Values)
            {
                // Example with heroes 10, 20 and 30 in group 7, and entries 10 to 20 and 20 to 30.
                // Hero 20 is a key of _dic_avatar_evolution, so only 30 enters the grade-max map.
                // The pre map gets 20 and 30, each with one entry, and group 7 gets both entries.
                // Visiting the entries in that order builds the group hero list [10, 20, 30],
                // while 30 receives _evolution_group_id 7.
                for (int idx_size = 0; idx_size < info_list.Count; idx_size++)
                {
                    info_avatar_evolution info = info_list[idx_size];

                    info_avatar info_avatar_tmp = singleton.find_avatar(info.info_target_avatar_id);

                    // A target counts as the last stage when it is a loaded hero with no evolution
                    // of its own. The first entry reaching it is kept.
                    if (info_avatar_tmp != null)
                    {
                        if (_dic_avatar_evolution.ContainsKey(info.info_target_avatar_id) == false
                            && _dic_avatar_evolution__target_is_grademax.ContainsKey(info.info_target_avatar_id) == false)
                        {
                            _dic_avatar_evolution__target_is_grademax.Add(info.info_target_avatar_id, info);
                        }
                    }

                    // Keyed by target, so a target reached from several sources collects all of
                    // their entries. The target is not required to be a loaded hero here.
                    List<info_avatar_evolution> info_list_by_pre_cha;
                    if (_dic_avatar_evolution_pre.ContainsKey(info.info_target_avatar_id))
                    {
                        info_list_by_pre_cha = _dic_avatar_evolution_pre[info.info_target_avatar_id];
                    }
                    else
                    {
                        info_list_by_pre_cha = new List<info_avatar_evolution>();
                        _dic_avatar_evolution_pre.Add(info.info_target_avatar_id, info_list_by_pre_cha);
                    }

                    info_list_by_pre_cha.Add(info);

                    List<info_avatar_evolution> info_list_by_group;
                    if(_dic_avatar_evolution_group.ContainsKey(info.info_group))
                    {
                        info_list_by_group = _dic_avatar_evolution_group[info.info_group];
                    }
                    else
                    {
                        info_list_by_group = new List<info_avatar_evolution>();
                        _dic_avatar_evolution_group.Add(info.info_group, info_list_by_group);
                    }
                    info_list_by_group.Add(info);

                    List<info_avatar> info_list_with_same_group;
                    if (_dic_avatar_list_with_same_evolution_group.ContainsKey(info.info_group))
                    {
                        info_list_with_same_group = _dic_avatar_list_with_same_evolution_group[info.info_group];
                    }
                    else
                    {
                        info_list_with_same_group = new List<info_avatar>();
                        _dic_avatar_list_with_same_evolution_group.Add(info.info_group, info_list_with_same_group);
                    }

                    // Source heroes were checked with find_avatar when the entries were read, so
                    // this lookup finds them.
                    info_avatar info_avatar_for_evolution = singleton.find_avatar(info.info_avatar_id);
                    if (info_avatar_for_evolution != null)
                    {
                        info_list_with_same_group.Add(info_avatar_for_evolution);

                        //진화의 마지막 단계의 영웅에도 evolution_group_id를 심어줌.
                        if (info_avatar_tmp != null)
                        {
                            // Only a final-stage target is appended here. An intermediate target
                            // joins the list when its own entry is visited as a source.
                            if (_dic_avatar_evolution.ContainsKey(info.info_target_avatar_id) == false)
                            {
                                info_avatar_tmp._evolution_group_id = info.info_group;
                                info_list_with_same_group.Add(info_avatar_tmp);
                            }
                        }

                        // A source with several entries keeps the last one visited as its
                        // info_avatar_evolution.
                        info_avatar_for_evolution.info_avatar_evolution = info;
                        info_avatar_for_evolution._evolution_group_id = info.info_group;
                    }
                }
            }

            for(int i = 0; i < list_count_avatar_set; ++i)
            {
                info_avatar_set info = new info_avatar_set();
                info.read_file(reader);

                // CLOSE sets are read but not stored, like CLOSE heroes.
                if (info.info_release == ZENVOVIA.e_collection_type.CLOSE)
                {
                    continue;
                }

                // A duplicate set id throws on Add.
                _dic_avatar_set.Add(info.info_id, info);
            }

            for (int i = 0; i < list_count_avatar_exp_list__level; i++)
            {
                info_avatar_exp info = new info_avatar_exp();
                info.read_file(reader);

                // Kept in file order with no sorting, so the exp lookups depend on the asset's row
                // order.
                _avatar_exp_list__level.Add(info);
            }

            for (int i = 0; i < list_count_avatar_grade_exp_list; i++)
            {
                info_avatar_grade_exp info = new info_avatar_grade_exp();
                info.read_file(reader);

                _avatar_grade_exp_list.Add(info);
            }
        }
        stream.Close();
    }

    /// <summary>
    /// Loads a standalone level file written by save_avatar_level into _dic_level. Ids already
    /// present from load_data make Add throw.
    /// </summary>
    public void load_avatar_level(string p_path)
    {
        TextAsset ta = mgr_resource.singleton.Load("game_data", p_path) as TextAsset;
        Stream stream = new MemoryStream(ta.bytes);

        int list_count = 0;

        using (BinaryReader reader = new BinaryReader(stream))
        {
            list_count = reader.ReadInt32();

            for (int i = 0; i < list_count; i++)
            {
                info_avatar_level info = new info_avatar_level();
                info.read_file(reader);

                _dic_level.Add(info.info_id, info);
            }
        }
        stream.Close();
    }

    /// <summary>
    /// Loads a standalone enchant file written by save_avatar_enchant into _dic_enchant. Ids
    /// already present make Add throw.
    /// </summary>
    public void load_avatar_enchant(string p_path)
    {
        TextAsset ta = mgr_resource.singleton.Load("game_data", p_path) as TextAsset;
        Stream stream = new MemoryStream(ta.bytes);

        int list_count = 0;

        using (BinaryReader reader = new BinaryReader(stream))
        {
            list_count = reader.ReadInt32();

            for (int i = 0; i < list_count; i++)
            {
                info_avatar_enchant info = new info_avatar_enchant();
                info.read_file(reader);

                _dic_enchant.Add(info.info_id, info);
            }
        }
        stream.Close();
    }

    /// <summary>
    /// Must run before load_data, whose evolution pass reads heroes through singleton. The last
    /// instance to wake becomes the singleton.
    /// </summary>
    public void Awake()
    {
        m_singleton = this;
    }

    /// <summary>
    /// Returns null for unknown ids and for CLOSE heroes, which were never stored.
    /// </summary>
    public info_avatar find_avatar(int p_id)
    {
        if (_dic_info.ContainsKey(p_id))
        {
            return _dic_info[p_id];
        }
        return null;
    }

    /// <summary>
    /// Same lookup as find_avatar.
    /// </summary>
    public info_avatar get_avatar(int p_id)
    {
        if (_dic_info.ContainsKey(p_id))
        {
            return _dic_info[p_id];
        }

        return null;
    }

    /// <summary>
    /// Looks up the hero whose info_id is 0, not the first inserted entry.
    /// </summary>
    public info_avatar get_avatar_in_dic_0()
    {
        if (_dic_info.Count <= 0)
            return null;
        return _dic_info[0];
    }

    /// <summary>
    /// Returns the stored list itself, so changes made by callers change the index. Only positive
    /// set group ids have lists.
    /// </summary>
    public List<info_avatar> get_avatar_list_with_same_set_group(int p_set_group_id)
    {
        if (!_dic_avatar_list_with_same_set_group.ContainsKey(p_set_group_id))
        {
            return null;
        }
        return _dic_avatar_list_with_same_set_group[p_set_group_id];
    }

    /// <summary>
    /// Builds a client-side avatar from a create packet. It returns null for a null packet, a
    /// non-avatar type or an unknown hero code. It needs FenteRio.web.singleton._user_info to be set.
    /// </summary>
    public FenteRio.st_avatar create_avatar(FenteRio.st_content_create _st_content_create)
    {
        if (_st_content_create == null)
        {
            Debug.Log("return null 1");
            return null;
        }

        if (_st_content_create._e_content_type != FenteRio.e_content_type.e_avatar)
        {
            Debug.Log("return null 2");
            return null;
        }
        // The content code is cast to int and used as the hero info_id, so a CLOSE hero also
        // yields null.
        info_avatar info = find_avatar((int)_st_content_create._code);
        if (info == null)
        {
            Debug.Log("return null 3");
            return null;
        }

        FenteRio.st_avatar _st_avatar = new FenteRio.st_avatar();
        _st_avatar._info_avatar = info;
        _st_avatar._id = _st_content_create._id;
        _st_avatar._aid = FenteRio.web.singleton._user_info._aid;
        // _index stores the same code that selected the table row.
        _st_avatar._index = _st_content_create._code;
        _st_avatar._exp = _st_content_create._exp;
        _st_avatar._enchant_step = _st_content_create._enchant_step;

        _st_avatar._st_equips = new FenteRio.st_equips();
        _st_avatar._st_equips._weapon_st_item = _st_content_create._weapon_st_item;
        // The socket count comes from _sock_max, and the socket item list starts empty.
        _st_avatar._st_equips._sock_count = _st_content_create._sock_max;
        _st_avatar._st_equips._sock_item_id_lst = new System.Collections.Generic.List<string>();

        // Both timestamps come from the server time helpers in FenteRio.util.
        _st_avatar._insert_date = FenteRio.util.server_now();
        _st_avatar._insert_unxs = FenteRio.util.server_unix_now_sec();

        return _st_avatar;      
    }

    public info_avatar_level find_avatar_level(int p_id)
    {
        if (_dic_level.ContainsKey(p_id))
        {
            return _dic_level[p_id];
        }

        return null;
    }

    public info_avatar_enchant find_avatar_enchant(int p_id)
    {
        if (_dic_enchant.ContainsKey(p_id))
        {
            return _dic_enchant[p_id];
        }

        return null;
    }

    /// <summary>
    /// 아바타 강화 재료 정보와 가격 정보를 리턴한다.
    /// </summary>
    /// <param name="p_enchant_id"> info_avatar에 정의된 info_enchant값</param>
    /// <param name="p_current_enchant_grade">아바타의 강화수치 값</param>
    /// <returns>결과 info_avatar_enchant_material</returns>
    public info_avatar_enchant_material find_avatar_enchant_material_info(int p_enchant_id, int p_current_enchant_grade)
    {
        // Two-step lookup: the enchant id picks the group built by load_data, then the first entry
        // whose info_current_enchant_grade equals the given step is returned. Example: enchant id
        // 5 at step 2 returns the group-5 entry with grade 2, or null when the group or the step
        // is missing.
        if (!_dic_avatar_enchant_material.ContainsKey(p_enchant_id))
        {
            return null;
        }

        List<info_avatar_enchant_material> info_list = _dic_avatar_enchant_material[p_enchant_id];
        info_avatar_enchant_material result = info_list.Find(p_info => p_current_enchant_grade == p_info.info_current_enchant_grade);
        if(result == null)
        {
            return null;
        }

        return result;
    }

    public info_avatar_set find_avatar_set(int p_id)
    {
        if (_dic_avatar_set.ContainsKey(p_id))
        {
            return _dic_avatar_set[p_id];
        }

        return null;
    }

    /// <summary>
    /// Scans the attacker's value list for the first entry naming the victim and returns its
    /// _f_value. A list without the victim gives 0.
    /// </summary>
    public float find_element(ZENVOVIA.e_elem p_attacker, ZENVOVIA.e_elem p_victim)
    {
        List<ZENVOVIA.info_elem_value> values = _mdic_elem[p_attacker];
        foreach (var value in values)
        {
            if (value._e_elem == p_victim)
            {
                return value._f_value;
            }
        }

        return 0;
    }

    //속성별 영웅 정보 리턴
    public List<info_avatar> find_attr_avatar_list(ZENVOVIA.e_elem p_elem)
    {
        // Returns the stored list, which load_data has already sorted for the five elements it
        // handles.
        if (_dic_avatar_elem.ContainsKey(p_elem))
        {
            return _dic_avatar_elem[p_elem];
        }

        return null;
    }

    //중복 컬렉션 번호가 없는 리스트로 만든 도감 정보 리스트 리턴
    public Dictionary<int, info_avatar> find_set_group_avatar_list()
    {
        // Returns the stored map itself: one grade-6 hero per set group.
        return _dic_collection_info; 
    }
  
    //컬렉션의 세트 아이디에 의한 컬렉션의 지정된 단계(6성) 정보 리턴
    public info_avatar find_set_group_avatar(int p_id)
    {
        // p_id is a set group id, not a hero id.
        if(_dic_collection_info.ContainsKey(p_id))
        {
            return _dic_collection_info[p_id];
        }

        return null;
    }

    //아바타 진화 정보 관련 함수
    /// <summary>
    /// 원본 아바타의 테이블 아이디를 key로 하는 info_avatar_evolution 리턴
    /// </summary>
    /// <param name="p_orig_avatar_table_id">원본 아바타의 테이블 아이디</param>
    /// <returns>원본 아바타의 테이블 아이디를 key로 하는 info_avatar_evolution</returns>
    public List<info_avatar_evolution> find_avatar_evolution_info_list(int p_orig_avatar_table_id)
    {
        // Keyed by source hero id; the list holds every evolution entry that starts from that
        // hero.
        if (_dic_avatar_evolution.ContainsKey(p_orig_avatar_table_id))
        {
            return _dic_avatar_evolution[p_orig_avatar_table_id];
        }

        return null;
    }

    /// <summary>
    /// Returns the entry that reaches p_avatar_table_id as a final stage. Intermediate heroes and
    /// sources return null.
    /// </summary>
    public info_avatar_evolution find_avatar_evolution_info__target_is_grademax(int p_avatar_table_id)
    {
        if (_dic_avatar_evolution__target_is_grademax.ContainsKey(p_avatar_table_id))
        {
            return _dic_avatar_evolution__target_is_grademax[p_avatar_table_id];
        }

        return null;
    }

    //주어진 아바타 테이블 아이디에 의한 선행 진화 정보를 리턴
    public List<info_avatar_evolution> find_avatar_pre_evolution_info_list(int p_orig_avatar_table_id) 
    {
        // The id is matched as an evolution target, so the result lists the entries that lead into
        // that hero.
        if (_dic_avatar_evolution_pre.ContainsKey(p_orig_avatar_table_id))
        {
            return _dic_avatar_evolution_pre[p_orig_avatar_table_id];
        }

        return null;
    }

    //주어진 그룹 번호에 의한 진화 정보를 리턴
    public List<info_avatar_evolution> find_avatar_group_evolution_info_list(int p_group)
    {
        if (_dic_avatar_evolution_group.ContainsKey(p_group))
        {
            return _dic_avatar_evolution_group[p_group];
        }

        return null;
    }

    /// <summary>
    /// 주어진 evolution그룹에 의한 아바타 테이블 리스트를 리턴
    /// </summary>
    /// <param name="p_group">evolution 그룹</param>
    /// <returns>아바타 테이블 리스트</returns>
    public List<info_avatar> find_avatar_list_with_same_evolution_group(int p_group)
    {
        // The list holds the group's source heroes and its final-stage hero.
        if(_dic_avatar_list_with_same_evolution_group.ContainsKey(p_group))
        {
            return _dic_avatar_list_with_same_evolution_group[p_group];
        }

        return null;
    }

    /// <summary>
    /// 아바타 p_exp에 대한 아바타 테이블 경험치 정보를 리턴
    /// </summary>
    /// <param name="p_exp">아바타 경험치</param>
    public info_avatar_exp find_avatar_exp__current(int p_exp)
    {
        // Walks the level list and keeps the last entry whose info_exp is at most p_exp, stopping
        // at the first higher threshold. Example with thresholds 0, 100 and 250 for levels 1 to 3:
        // 120 returns level 2, and 250 returns level 3.
        info_avatar_exp ret_info = null;

        int idx = 0;
        for(; idx < _avatar_exp_list__level.Count; idx++)
        {
            info_avatar_exp info = _avatar_exp_list__level[idx];
            if (info == null)
                continue;

            if(p_exp < info.info_exp)
            {
                break;
            }

            ret_info = info;
        }

        // No entry qualified, as when p_exp is below the first threshold. The last list entry is
        // returned, and an error is reported unless the loop ended at the final index.
        if(ret_info == null)
        {
            if (idx != _avatar_exp_list__level.Count-1)
            {
                log_reporter.ReportError("find_avatar_exp__next failed. There is no data with some level.");
            }
            return _avatar_exp_list__level[_avatar_exp_list__level.Count - 1];
        }

        return ret_info;
    }

    /// <summary>
    /// 아바타 p_exp에 대한 다음 레벨의 아바타 테이블 경험치 정보를 리턴
    /// </summary>
    /// <param name="p_exp">아바타 경험치</param>
    public info_avatar_exp find_avatar_exp__next(int p_exp)
    {
        // Builds on find_avatar_exp__current, then searches for the row with the next level.
        // Example: a current level of 3 looks up level 4; at the top level nothing is found and
        // null is returned.
        info_avatar_exp info_avatar_exp_current = find_avatar_exp__current(p_exp);

        int avatar_max_level = util_avatar_stat.get_avatar_max_level_in_system();
        // A negative system max level returns the current row instead of searching.
        if(avatar_max_level < 0)
        {
            return info_avatar_exp_current;
        }
        else
        {
            int next_level = info_avatar_exp_current.info_level + 1;
            info_avatar_exp info_avatar_exp_next = _avatar_exp_list__level.Find(p_data => p_data.info_level == next_level);
            return info_avatar_exp_next;
        }
    }

    public bool get_min_exp_in_level(int p_level, ref int p_exp)
    {
        // A level's minimum exp is its own threshold, e.g. 100 for level 2 with thresholds 0, 100
        // and 250.
        info_avatar_exp info = _avatar_exp_list__level.Find(p_data => p_data.info_level == p_level);
        if (info == null)
        {
            log_reporter.ReportError("failed to find info_avatar_exp. level = " + p_level);
            return false;
        }

        //최소 경험치 정보로 info_avatar_exp에 입력된 경혐치 정보를 리턴
        p_exp = info.info_exp;

        return true;
    }

    /// <summary>
    /// The maximum is one below the next level's threshold: for level 2 with level 3 at 250, p_exp
    /// becomes 249. Without a next-level row, p_exp falls back to the level's minimum.
    /// </summary>
    public bool get_max_exp_in_level(int p_level, ref int p_exp)
    {
        int exp_min = 0;
        bool ret = get_min_exp_in_level(p_level, ref exp_min);
        int exp_next_level = p_level + 1;

        info_avatar_exp info_next = _avatar_exp_list__level.Find(p_data => p_data.info_level == exp_next_level);
        if(info_next == null)
        {
            p_exp = exp_min; //경험치 하한치임.
            return true;
        }

        p_exp = info_next.info_exp - 1; //최대 경험치 정보이기 때문에 미리 1을 마이너스 해준다.
        return true;
    }

    /// <summary>
    /// 아바타의 등급에 의한 등급 경험치를 찾아 돌려줌.
    /// </summary>
    /// <param name="p_grade">아바타 등급</param>
    /// <returns>등급 경험치 값</returns>
    public int find_avatar_grade_exp(int p_grade)
    {
        // Returns the grade exp of the first row with the given grade. A missing grade is reported
        // and yields 0.
        info_avatar_grade_exp info = _avatar_grade_exp_list.Find(obj => obj.info_grade == p_grade);
        if (info == null)
        {
            log_reporter.ReportError("failed to find info_avatar_grade_exp. grade = " + p_grade);
            return 0;
        }
        return info.info_grade_exp;
    }
}
