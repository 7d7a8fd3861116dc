/*
 * Keeps one character's skills as char_skill objects and chooses which one its AI uses next. The
 * builders first call reset_all_skill and then create a fresh char_skill for each non-zero skill
 * id. The ids come from the avatar table or the stored character record. Each skill goes into a
 * role field and, if its id is new, into _dic_skill. Ticking through Update or process_external
 * advances the skills in _dic_skill while _update is set, and stops once all of them report a
 * finished cooldown. check_skill_all takes candidates from get_lst_enable_skill, and the first one
 * whose check passes becomes the owner's selected skill. The owner's AI state then switches to
 * using it or to tracking a target. scan_area_of_skill does the range and facing test.
 */
using UnityEngine;
using System.Collections.Generic;

public class obj_skill : MonoBehaviour
{
    /// <summary>
    /// Slot skills built by build_add_skill from the character's _lst_skill, in list order. Each
    /// one is also in _dic_skill. select_skill tries them in this order, ahead of the active,
    /// assistant and base skills.
    /// </summary>
    public List<char_skill> _lst_add_skill = new List<char_skill>();
    /// <summary>
    /// Every built skill keyed by get_skill_id. A skill goes in only when its id is not present
    /// yet, so the first role to claim an id wins. A later role with the same id keeps its own
    /// char_skill in its field but is not in this dictionary. Such a skill is not ticked, cleared,
    /// switched by change_weapon or flagged by request_skill_wait.
    /// </summary>
    public Dictionary<int, char_skill> _dic_skill = new Dictionary<int, char_skill>();

    /// <summary>
    /// Checked last in select_skill. In check_skill_all and the check_skill_target variants it may
    /// be swapped for _base_sub when its checker reports a sub skill.
    /// </summary>
    public char_skill _base;
    /// <summary>
    /// Built with _b_base_sub set. The shown selection code reaches it only by redirecting from
    /// _base after _base passes its check, with the check result copied over.
    /// </summary>
    public char_skill _base_sub;
    public char_skill _leader;
    /// <summary>
    /// Compared by reference in is_active_skill. When apply_skill fires it, its cost is reset and,
    /// for a friendly owner, the GUI manual-skill slot is reset. The AI offers it only while
    /// _b_auto_skill is set.
    /// </summary>
    public char_skill _active;
    /// <summary>
    /// Offered by select_skill and get_lst_enable_skill. apply_skill_only_cool and
    /// request_cast_time act on it alone, and clear_skill_cost and apply_group_cool_active_skill
    /// include it with _active.
    /// </summary>
    public char_skill _assistant;
    public char_skill _passive;
    /// <summary>
    /// get_lst_enable_skill offers it only when its skill equip type is ACTIVE.
    /// </summary>
    public char_skill _weapon; 
    public char_skill _sub_element;
    /// <summary>
    /// Set from outside this class; reset_all_skill only clears it. The animation lookup, trigger
    /// helpers, check_apply_skill_ai and apply_skill_ai read it and return -1, null or false when
    /// it is null.
    /// </summary>
    public char_skill _apply_skill;

    /// <summary>
    /// Gates ticking. apply_skill and request_update(true) set it. A tick clears it once every
    /// skill in _dic_skill has _b_finish_cool, so idle characters cost no per-frame work.
    /// </summary>
    public bool _update;

    // for ai -------------------------
    public obj_container    _con_owner;
    /// <summary>
    /// Scratch list reused by check_skill_all. get_lst_enable_skill refills it each call.
    /// </summary>
    List<char_skill>        _lst_sel_skill = new List<char_skill>();
    /// <summary>
    /// The skill the AI intends to use. select_skill and set_select_skill set it, and apply_skill,
    /// tracking_selected_skill, check_dist_selected_skill and apply_skill_ai read it. A failed
    /// select_skill leaves the previous value in place.
    /// </summary>
    public char_skill       _select_skill;
    /// <summary>
    /// When false, select_skill skips _active and get_lst_enable_skill never puts _active in front.
    /// </summary>
    public bool _b_auto_skill;
    /// <summary>
    /// A one-shot request. select_skill uses it and clears it only when its checks pass; otherwise
    /// it stays for the next call. While it equals _active, get_lst_enable_skill leaves _active
    /// out.
    /// </summary>
    public char_skill _manual_skill;

    /// <summary>
    /// When true, Update returns at once and the owner must call process_external with its own
    /// delta.
    /// </summary>
    public bool _b_external = false;
    public int _text_type;
    /// <summary>
    /// build_pre_load appends to it without removing duplicates, so ids shared by several skills
    /// appear more than once. reset_all_skill empties it.
    /// </summary>
    public List<int> _pre_load = new List<int>();               // 슬롯 스킬에 의한 프리로드 대상인 .. avatar.db idx

    /// <summary>
    /// Shuffle buffer reused between calls to get_lst_enable_skill to avoid allocating a list each
    /// time.
    /// </summary>
    List<char_skill> _lst_rnd_skill = new List<char_skill>();

    //------------------------------------------------------------------------
    public obj_skill ()
    {
        
    }
    //------------------------------------------------------------------------
    void Start () 
    {
	
	}
    //------------------------------------------------------------------------
	void Update () 
    {
        // Externally driven skills are ticked only through process_external, so they are not
        // advanced twice in one frame.
        if (_b_external)
            return;

        if (false == _update)
            return;

        // While a skill scene effect is in progress no time is added. Time.deltaTime for those
        // frames is dropped, not saved up, so cooldowns pause for the effect's length.
        if (mgr_skill_scene_effect.singleton.is_in_progress())
            return;

        // isEnd starts true, and any skill still cooling turns it false. With an empty dictionary
        // the first tick clears _update at once.
        bool isEnd = true;
        foreach (char_skill skill in _dic_skill.Values)
        {
            // process runs before _b_finish_cool is read, so a skill whose cooldown ends in this
            // frame already counts as finished.
            skill.process(Time.deltaTime);
            if (false == skill._b_finish_cool)
                isEnd = false;
        }

        if (true == isEnd)
        {
            // Ticking resumes only when apply_skill or request_update(true) sets _update again.
            _update = false;
        }
	}
    //------------------------------------------------------------------------
    public void process_external(float p_delta)
    {
        // Same loop as Update, but with a caller-supplied delta and no _b_external check. For
        // example, p_delta 0.5 advances every skill in _dic_skill by 0.5 in one call.
        if (false == _update)
            return;

        if (mgr_skill_scene_effect.singleton.is_in_progress())
            return;

        bool isEnd = true;
        foreach (char_skill skill in _dic_skill.Values)
        {
            skill.process(p_delta);
            if (false == skill._b_finish_cool)
                isEnd = false;
        }

        if (true == isEnd)
        {
            _update = false;
        }
    }
    //------------------------------------------------------------------------
    public void request_update(bool p_val)
    {
        // Passing false halts ticking even while skills are still cooling. Their remaining
        // cooldown stays frozen until ticking resumes.
        _update = p_val;
    }
    //------------------------------------------------------------------------
    public void reset_all_skill()
    {
        // Only drops references. The char_skill objects being discarded are not cleared here;
        // clear_all_skill does that. _update, _b_auto_skill and _b_external keep their values.
        _base = null;
        _base_sub = null;
        _leader = null;
        _active = null;
        _assistant = null;
        _passive = null;
        _weapon = null;
        _sub_element = null;

        _lst_add_skill.Clear();
        _dic_skill.Clear();

        _apply_skill = null;

        // The AI selection state is cleared too, so a stale _select_skill cannot point at a
        // discarded object after a rebuild.
        _lst_sel_skill.Clear();
        _select_skill = null;

        _manual_skill = null;

        // Preload ids are tied to the skill set, so they are emptied with it and must be rebuilt
        // with build_pre_load.
        _pre_load.Clear();
    }
    //------------------------------------------------------------------------
    public void add_all_char_skill()
    {
    }
    //------------------------------------------------------------------------
    public void clear_all_skill()
    {
        // Walks only _dic_skill, so a role skill left out because of a duplicate id is not
        // cleared. Null entries are skipped.
        foreach (char_skill skill in _dic_skill.Values)
        {
            if (null == skill)
                continue;

            skill.clear();

            // Cost is reset after clear, so the skill comes back with both its state and its cost
            // reset.
            skill.reset_skill_cost();
        }
    }
    //------------------------------------------------------------------------
    public void add_all_base_skill()
    {
        // Returns before reset_all_skill, so a missing owner leaves the current skills untouched.
        if (null == _con_owner)
            return;

        // The reset happens before infoData is checked. If the avatar data is missing, the
        // character ends with no skills at all, not its old ones.
        reset_all_skill();

        // The weapon type picks per-weapon skill resources. The currently equipped item wins over
        // the character's own weapon, and NONE is used if neither exists. _con_owner._char must be
        // non-null here.
        ZENVOVIA.e_weapon eWp = ZENVOVIA.e_weapon.NONE;
        if (null != _con_owner._cur_weapon_item)
            eWp = _con_owner._cur_weapon_item.get_type();
        else if(null != _con_owner._char.get_weapon())
            eWp = _con_owner._char.get_weapon().info_type;

        info_avatar infoData = _con_owner._char.get_data();
        // Returning here also skips build_add_skill, so no slot skills are built either.
        if (null == infoData)
            return;

        info_skill info_skill = null;
        char_skill charSkill = null;
        storage_skill stoSkill = null;
        // base
        if (0 < infoData.info_base_skill)
        {
            // Each role gets its own new storage_skill and char_skill, so no two roles share
            // cooldown or cost state. An id of zero or less means the role is empty and its field
            // stays null.
            charSkill = new char_skill();
            stoSkill = new storage_skill();
            stoSkill.set_info(infoData.info_base_skill, eWp);
            charSkill.set_info(stoSkill);
            charSkill.set_owner(_con_owner);

            // The role field is set even when the id is already in the dictionary. For example, if
            // base and active both use id 1001, _base is stored under 1001. _active is then a
            // separate object that is never ticked.
            _base = charSkill;

            // First role with an id wins. Roles are built in the order base, base_sub, leader,
            // active, assistant, passive, weapon, sub-element.
            if (false == _dic_skill.ContainsKey(charSkill.get_skill_id()))
                _dic_skill.Add(charSkill.get_skill_id(), charSkill);

        }

        // base_sub
        if (0 < infoData.info_base_sub_skill)
        {
            charSkill = new char_skill();
            stoSkill = new storage_skill();
            stoSkill.set_info(infoData.info_base_sub_skill, eWp);
            charSkill.set_info(stoSkill);
            charSkill.set_owner(_con_owner);
            // Marks this char_skill as the sub variant that _base can hand its checker result to.
            charSkill._b_base_sub = true;

            _base_sub = charSkill;
            if (false == _dic_skill.ContainsKey(charSkill.get_skill_id()))
                _dic_skill.Add(charSkill.get_skill_id(), charSkill);

        }

        // leader
        if (0 < infoData.info_leader_skill)
        {
            charSkill = new char_skill();
            stoSkill = new storage_skill();
            stoSkill.set_info(infoData.info_leader_skill, eWp);
            charSkill.set_info(stoSkill);
            charSkill.set_owner(_con_owner);

            _leader = charSkill;
            if (false == _dic_skill.ContainsKey(charSkill.get_skill_id()))
                _dic_skill.Add(charSkill.get_skill_id(), charSkill);
        }

        // active
        if (0 < infoData.info_active_skill)
        {
            charSkill = new char_skill();
            stoSkill = new storage_skill();
            stoSkill.set_info(infoData.info_active_skill, eWp);
            charSkill.set_info(stoSkill);
            charSkill.set_owner(_con_owner);

            _active = charSkill;
            if (false == _dic_skill.ContainsKey(charSkill.get_skill_id()))
                _dic_skill.Add(charSkill.get_skill_id(), charSkill);
        }

        // assistant
        if (0 < infoData.info_assistant_skill)
        {
            charSkill = new char_skill();
            stoSkill = new storage_skill();
            stoSkill.set_info(infoData.info_assistant_skill, eWp);
            charSkill.set_info(stoSkill);
            charSkill.set_owner(_con_owner);

            _assistant = charSkill;
            if (false == _dic_skill.ContainsKey(charSkill.get_skill_id()))
                _dic_skill.Add(charSkill.get_skill_id(), charSkill);
        }

        // passive
        if (0 < infoData.info_passive_skill)
        {
            charSkill = new char_skill();
            stoSkill = new storage_skill();
            stoSkill.set_info(infoData.info_passive_skill, eWp);
            charSkill.set_info(stoSkill);
            charSkill.set_owner(_con_owner);

            _passive = charSkill;
            if (false == _dic_skill.ContainsKey(charSkill.get_skill_id()))
                _dic_skill.Add(charSkill.get_skill_id(), charSkill);

        }


        // weapon
        if (0 < infoData.info_weapon_skill)
        {
            charSkill = new char_skill();
            stoSkill = new storage_skill();
            stoSkill.set_info(infoData.info_weapon_skill, eWp);
            charSkill.set_info(stoSkill);

            charSkill.set_owner(_con_owner);

            _weapon = charSkill;
            if (false == _dic_skill.ContainsKey(charSkill.get_skill_id()))
                _dic_skill.Add(charSkill.get_skill_id(), charSkill);

            info_skill = charSkill.get_skill_info();

        }

        // subelement
        if (0 < infoData.info_subelement_skill)
        {
            charSkill = new char_skill();
            stoSkill = new storage_skill();
            stoSkill.set_info(infoData.info_subelement_skill, eWp);
            charSkill.set_info(stoSkill);

            charSkill.set_owner(_con_owner);

            _sub_element = charSkill;
            if (false == _dic_skill.ContainsKey(charSkill.get_skill_id()))
                _dic_skill.Add(charSkill.get_skill_id(), charSkill);
        }

        // Runs after the role skills are in _dic_skill, so slot entries with the same id as a role
        // skill are skipped rather than built twice.
        build_add_skill();
    }
    //------------------------------------------------------------------------
    public void add_all_base_skill_by_storage()
    {
        // Same construction as add_all_base_skill, except that skill ids come from the stored
        // character's fields rather than from the avatar table. The avatar data must still exist,
        // or the method returns with nothing built.
        if (null == _con_owner)
            return;

        reset_all_skill();

        ZENVOVIA.e_weapon eWp = ZENVOVIA.e_weapon.NONE;
        if (null != _con_owner._cur_weapon_item)
            eWp = _con_owner._cur_weapon_item.get_type();
        else if (null != _con_owner._char.get_weapon())
            eWp = _con_owner._char.get_weapon().info_type;


        // storageData and _con_owner._char are the same object. Its fields supply the ids and its
        // _lst_skill supplies the slot skills later.
        storage_char storageData = _con_owner._char;
        info_avatar infoData = _con_owner._char.get_data();
        if (null == infoData)
            return;

        info_skill info_skill = null;
        char_skill charSkill = null;
        storage_skill stoSkill = null;
        // base
        if (0 < storageData._base_skill)
        {
            charSkill = new char_skill();
            stoSkill = new storage_skill();
            stoSkill.set_info(storageData._base_skill, eWp);
            charSkill.set_info(stoSkill);
            charSkill.set_owner(_con_owner);

            _base = charSkill;

            if (false == _dic_skill.ContainsKey(charSkill.get_skill_id()))
                _dic_skill.Add(charSkill.get_skill_id(), charSkill);
        }

        // base_sub
        if (0 < storageData._base_sub_skill)
        {
            charSkill = new char_skill();
            stoSkill = new storage_skill();
            stoSkill.set_info(storageData._base_sub_skill, eWp);
            charSkill.set_info(stoSkill);
            charSkill.set_owner(_con_owner);
            charSkill._b_base_sub = true;

            _base_sub = charSkill;
            if (false == _dic_skill.ContainsKey(charSkill.get_skill_id()))
                _dic_skill.Add(charSkill.get_skill_id(), charSkill);
        }

        // leader
        if (0 < storageData._leader_skill)
        {
            charSkill = new char_skill();
            stoSkill = new storage_skill();
            stoSkill.set_info(storageData._leader_skill, eWp);
            charSkill.set_info(stoSkill);
            charSkill.set_owner(_con_owner);

            _leader = charSkill;
            if (false == _dic_skill.ContainsKey(charSkill.get_skill_id()))
                _dic_skill.Add(charSkill.get_skill_id(), charSkill);
        }

        // active
        if (0 < storageData._active_skill)
        {
            charSkill = new char_skill();
            stoSkill = new storage_skill();
            stoSkill.set_info(storageData._active_skill, eWp);
            charSkill.set_info(stoSkill);
            charSkill.set_owner(_con_owner);

            _active = charSkill;
            if (false == _dic_skill.ContainsKey(charSkill.get_skill_id()))
                _dic_skill.Add(charSkill.get_skill_id(), charSkill);
        }

        // assistant
        if (0 < storageData._assistant_skill)
        {
            charSkill = new char_skill();
            stoSkill = new storage_skill();
            stoSkill.set_info(storageData._assistant_skill, eWp);
            charSkill.set_info(stoSkill);
            charSkill.set_owner(_con_owner);

            _assistant = charSkill;
            if (false == _dic_skill.ContainsKey(charSkill.get_skill_id()))
                _dic_skill.Add(charSkill.get_skill_id(), charSkill);
        }

        // passive
        if (0 < storageData._passive_skill)
        {
            charSkill = new char_skill();
            stoSkill = new storage_skill();
            stoSkill.set_info(storageData._passive_skill, eWp);
            charSkill.set_info(stoSkill);
            charSkill.set_owner(_con_owner);

            _passive = charSkill;
            if (false == _dic_skill.ContainsKey(charSkill.get_skill_id()))
                _dic_skill.Add(charSkill.get_skill_id(), charSkill);
        }


        // weapon
        if (0 < storageData._weapon_skill)
        {
            charSkill = new char_skill();
            stoSkill = new storage_skill();
            stoSkill.set_info(storageData._weapon_skill, eWp);
            charSkill.set_info(stoSkill);

            charSkill.set_owner(_con_owner);

            _weapon = charSkill;
            if (false == _dic_skill.ContainsKey(charSkill.get_skill_id()))
                _dic_skill.Add(charSkill.get_skill_id(), charSkill);

            info_skill = charSkill.get_skill_info();
        }

        // subelement
        if (0 < storageData._subelement_skill)
        {
            charSkill = new char_skill();
            stoSkill = new storage_skill();
            stoSkill.set_info(storageData._subelement_skill, eWp);
            charSkill.set_info(stoSkill);

            charSkill.set_owner(_con_owner);

            _sub_element = charSkill;
            if (false == _dic_skill.ContainsKey(charSkill.get_skill_id()))
                _dic_skill.Add(charSkill.get_skill_id(), charSkill);
        }

        // Slot skills are added after the stored role skills, so a slot id equal to a stored role
        // id is skipped.
        build_add_skill();
    }
    //------------------------------------------------------------------------
    public void add_base_skill()
    {
        // Builds only the base and base_sub skills. build_add_skill is not called, so
        // _lst_add_skill and the other role fields stay empty after the reset.
        if (null == _con_owner)
            return;

        reset_all_skill();

        ZENVOVIA.e_weapon eWp = ZENVOVIA.e_weapon.NONE;
        if (null != _con_owner._cur_weapon_item)
            eWp = _con_owner._cur_weapon_item.get_type();
        else if (null != _con_owner._char.get_weapon())
            eWp = _con_owner._char.get_weapon().info_type;

        info_avatar infoData = _con_owner._char.get_data();
        if (null == infoData)
            return;
        
        // Created before the id check so the base branch can use them directly. The base_sub
        // branch makes new ones so the two skills do not share an object.
        char_skill charSkill = new char_skill();
        storage_skill stoSkill = new storage_skill();
        // base
        if (0 < infoData.info_base_skill)
        {
            stoSkill.set_info(infoData.info_base_skill, eWp);
            charSkill.set_info(stoSkill);
            charSkill.set_owner(_con_owner);

            _base = charSkill;

            if (false == _dic_skill.ContainsKey(charSkill.get_skill_id()))
                _dic_skill.Add(charSkill.get_skill_id(), charSkill);
        }

        // base_sub
        if (0 < infoData.info_base_sub_skill)
        {
            charSkill = new char_skill();
            stoSkill = new storage_skill();
            stoSkill.set_info(infoData.info_base_sub_skill, eWp);
            charSkill.set_info(stoSkill);
            charSkill.set_owner(_con_owner);
            charSkill._b_base_sub = true;

            _base_sub = charSkill;
            if (false == _dic_skill.ContainsKey(charSkill.get_skill_id()))
                _dic_skill.Add(charSkill.get_skill_id(), charSkill);
        }
    }
    //------------------------------------------------------------------------
    public void build_add_skill()
    {
        // Appends to what is already built and does not reset. Callers reset and build the role
        // skills first. _con_owner must be non-null, since there is no guard.
        storage_char storageData = _con_owner._char;
        info_avatar infoData = storageData.get_data();
        if (null == infoData)
            return;

        ZENVOVIA.e_weapon eWp = ZENVOVIA.e_weapon.NONE;
        if (null != _con_owner._cur_weapon_item)
            eWp = _con_owner._cur_weapon_item.get_type();
        else if (null != _con_owner._char.get_weapon())
            eWp = _con_owner._char.get_weapon().info_type;

        info_skill info_skill = null;
        char_skill charSkill = null;
        storage_skill stoSkill = null;

        for (int i = 0; i < storageData._lst_skill.Count; ++i)
        {
            int skillId = storageData._lst_skill[i];
            // Ids of zero or less are empty slots.
            if (0 >= skillId)
                continue;

            // Skips ids already built, whether by a role or by an earlier list entry. For example,
            // the list [2001, 0, 2001] yields one skill.
            if (true == _dic_skill.ContainsKey(skillId))
                continue;


            charSkill = new char_skill();
            stoSkill = new storage_skill();
            stoSkill.set_info(skillId, eWp);
            charSkill.set_info(stoSkill);
            charSkill.set_owner(_con_owner);
            _dic_skill.Add(skillId, charSkill);
            // The list keeps storage order, and that order is the priority select_skill uses.
            _lst_add_skill.Add(charSkill);
            info_skill = charSkill.get_skill_info();
        }
    }
    //------------------------------------------------------------------------
    public char_skill get_skill(int p_idx)
    {
        // Returns null for an unknown id, so callers must check before use.
        if (_dic_skill.ContainsKey(p_idx) == false)
            return null;

        return _dic_skill[p_idx];
    }
    //------------------------------------------------------------------------
    public int get_ani_apply_skill(e_skill_ani p_ain)
    {
        // -1 means there is no applied skill to take an animation from.
        if (null == _apply_skill)
            return -1;

        // The enum's numeric value is the index handed to the skill info's animation table.
        int ani = (int)p_ain;
        return _apply_skill._info.get_ani(ani);
    }
    //------------------------------------------------------------------------
    public int get_ani_active_skill(e_skill_ani p_ain)
    {
        if (null == _active)
            return -1;

        int ani = (int)p_ain;
        return _active._info.get_ani(ani);
    }
    //------------------------------------------------------------------------
    public trigger_skill create_trigger_by_apply_skill(obj_container p_con_owner, obj_container p_target) 
    {
        // Null when no skill is applied. The copy variant below does nothing in that case.
        if (null == _apply_skill)
            return null;

        return _apply_skill.create_trigger_skill(p_con_owner, p_target);
    }
    //------------------------------------------------------------------------
    public void copy_trigger_skill_by_apply_skill(trigger_skill p_trigger, obj_container p_con_owner, obj_container p_target)
    {
        if (null == _apply_skill)
            return;

        _apply_skill.copy_trigger_skill(p_trigger, p_con_owner, p_target);
    }
    //------------------------------------------------------------------------
    public trigger_skill create_trigger_skill(obj_container p_con_owner, int p_idx)
    {
        // Targets the owner's current target. Null when the id is not in _dic_skill.
        char_skill charSkill = get_skill(p_idx);
        if (null == charSkill)
            return null;

        return charSkill.create_trigger_skill(p_con_owner, p_con_owner.get_target());
    }
    //------------------------------------------------------------------------
    public void set_manual_skill(char_skill p_skill)
    {
        _manual_skill = p_skill;
    }
    //------------------------------------------------------------------------
    public char_skill get_manual_skill()
    {
        return _manual_skill;
    }
    //------------------------------------------------------------------------
    public void set_auto_skill(bool p_val)
    {
        _b_auto_skill = p_val;
    }
    //------------------------------------------------------------------------
    public bool select_skill(obj_container p_target)
    {
        // The manual request comes first. It needs a positive id, must pass check_skill_no_checker
        // for this target and must be enabled. It is consumed only when used.
        if (null != _manual_skill && 0 < _manual_skill.get_skill_id() && _manual_skill.check_skill_no_checker(p_target)
            && _manual_skill.is_enable())
        {
            _select_skill = _manual_skill;
            set_manual_skill(null);
            return true;
        }


        // Slot skills come next, in list order, and the first usable one wins.
        foreach (char_skill skill in _lst_add_skill)
        {

            if (skill.check_skill_no_checker(p_target) == true)
            {
                if (skill.is_enable())
                {
                    _select_skill = skill;

                    return true;
                }
            }
        }

        // The active skill is considered only when auto skill is on. After it come assistant and
        // then base.
        if (true == _b_auto_skill)
        {
            if (null != _active && _active.check_skill_no_checker(p_target) &&
                _active.is_enable())
            {
                _select_skill = _active;

                return true;
            }
        }
        


        if (null != _assistant && _assistant.check_skill_no_checker(p_target) &&
            _assistant.is_enable())
        {
            _select_skill = _assistant;

            return true;
        }

        if (null != _base && _base.check_skill_no_checker(p_target) &&
            _base.is_enable())
        {
            _select_skill = _base;

            return true;
        }

            // Returning false does not clear _select_skill, so callers must rely on the return
            // value.
            return false;
    }
    //------------------------------------------------------------------------
    public bool check_skill_ai()
    {
        // Returns false for NONE and SELF targets. For the three targeted kinds, the skill's own
        // check_ai decides. Any other interface target value also returns false.
        if (null == _select_skill)
            return false;

        info_skill info_skill = _select_skill.get_skill_info();
        if (null == info_skill)
            return false;

        if (ZENVOVIA.e_interface_target.NONE == info_skill.info_interface_target)
        {
            return false;
        }
        else if (ZENVOVIA.e_interface_target.SELF == info_skill.info_interface_target)
        {
            return false;
        }
        else if (ZENVOVIA.e_interface_target.TARGET_ANY == info_skill.info_interface_target)
        {
            if (true == _select_skill.check_ai())
            {
                return true;
            }            
        }
        else if (ZENVOVIA.e_interface_target.TARGET_ENEMY == info_skill.info_interface_target)
        {
            if (true == _select_skill.check_ai())
            {
                return true;
            }
        }
        else if (ZENVOVIA.e_interface_target.TARGET_PARTY == info_skill.info_interface_target)
        {
            if (true == _select_skill.check_ai())
            {
                return true;
            }
        }

        return false;
    }
    //------------------------------------------------------------------------
    public bool check_apply_skill_ai()
    {
        // Same rule as check_skill_ai, but applied to _apply_skill instead of the selected skill.
        if (null == _apply_skill)
            return false;

        info_skill info_skill = _apply_skill.get_skill_info();
        if (null == info_skill)
            return false;

        if (ZENVOVIA.e_interface_target.NONE == info_skill.info_interface_target)
        {
            return false;
        }
        else if (ZENVOVIA.e_interface_target.SELF == info_skill.info_interface_target)
        {
            return false;
        }
        else if (ZENVOVIA.e_interface_target.TARGET_ANY == info_skill.info_interface_target)
        {
            if (true == _apply_skill.check_ai())
            {
                return true;
            }
        }
        else if (ZENVOVIA.e_interface_target.TARGET_ENEMY == info_skill.info_interface_target)
        {
            if (true == _apply_skill.check_ai())
            {
                return true;
            }
        }
        else if (ZENVOVIA.e_interface_target.TARGET_PARTY == info_skill.info_interface_target)
        {
            if (true == _apply_skill.check_ai())
            {
                return true;
            }
        }
        return false;
    }
    //------------------------------------------------------------------------
    public bool is_active_skill(int p_id)
    {
        // Matches by id, so a different char_skill object with the same id as _active also counts.
        if (null == _active)
            return false;

        if (p_id == _active.get_skill_id())
            return true;

        return false;
    }
    //------------------------------------------------------------------------
    public bool is_active_skill(char_skill p_skill)
    {
        // Reference comparison. If both p_skill and _active are null, this returns true.
        if (p_skill == _active)
            return true;

        return false;
    }
    //------------------------------------------------------------------------
    public bool is_active_skill_except_assistant(char_skill p_skill)
    {
        // Same comparison as is_active_skill(char_skill).
        if (p_skill == _active)
            return true;

        return false;
    }
    //------------------------------------------------------------------------
    public bool check_select_skill()
    {
        // Returns false only when there is no selection or it has no info. For NONE and SELF the
        // skill is fired in place. Every other interface target sends the owner to tracking, and
        // all of these paths return true.
        if (null == _select_skill)
            return false;

        info_skill info_skill = _select_skill.get_skill_info();
        if (null != info_skill)
        {
            if (ZENVOVIA.e_interface_target.NONE == info_skill.info_interface_target)
            {
                _con_owner.apply_sel_skill();
                _con_owner.stop_move();
                _con_owner.change_state_ai(StateID.ai_use_skill);
                return true;
            }
            else if (ZENVOVIA.e_interface_target.SELF == info_skill.info_interface_target)
            {
                _con_owner.apply_sel_skill();
                _con_owner.stop_move();
                _con_owner.change_state_ai(StateID.ai_use_skill);
                return true;
            }
            else
            {
                // Reached for every interface target other than NONE and SELF, not only the three
                // targeted kinds.
                _con_owner.change_state_ai(StateID.ai_tracking);
                return true;
            }
        }
        

        return false;
    }
    //------------------------------------------------------------------------
    public void set_select_skill(char_skill p_skill)
    {
        _select_skill = p_skill;
    }
    //------------------------------------------------------------------------
    public bool tracking_selected_skill(obj_container p_target)
    {
        // A disabled or missing selection returns false without a range check. The Debug.Log runs
        // on every successful call.
        bool ret = false;
        if (null != _select_skill && true == _select_skill.is_enable())
        {
            Debug.Log(string.Format("tracking_selected_skill {0}, {1}, {2}, {3}, {4}, {5}", _select_skill.get_cool_time(),
                _select_skill.get_skill_id(), _select_skill.get_min(), _select_skill.get_max(), 
                _select_skill.get_interface_target(), _select_skill.get_area()));
            ret = scan_area_of_skill(p_target, _select_skill.get_area(), _select_skill.get_fov(),
            _select_skill.get_min(), _select_skill.get_max());
        }
        return ret;
    }
    //------------------------------------------------------------------------
    public bool scan_area_of_skill(obj_container p_target, ZENVOVIA.e_area p_e_area, float p_fov, 
        float p_min, float p_max)
    {
        if (null == p_target)
            return false;

        // Targeting itself always counts as in range, whatever the area settings.
        if (p_target == _con_owner)
        {
            return true;
        }


        
        // A near-zero band means no range limit. For example, min 2 and max 2.005 accept a target
        // at any distance.
        float rng = Mathf.Abs(p_min - p_max);

        
        if (rng < 0.01f)
        {
            return true;
        }

        bool isCircle = false;
        if (ZENVOVIA.e_area.CIRCLE == p_e_area)
        {
            isCircle = true;
        }


        Transform tf = _con_owner.get_tf();
        Vector3 minPos = tf.position + (tf.forward * p_min);
        Vector3 maxPos = tf.position + (tf.forward * p_max);
        // dir is measured from the owner's position to the target and is used only for the facing
        // test below.
        Vector3 dir = p_target.get_pos() - tf.position;
        float dist = Vector3.Distance(tf.position, p_target.get_pos());

        float targetRaidus = p_target.get_radius();

        // Distance is measured to the target's edge. For example, a centre distance of 5 and a
        // radius of 1.5 give 3.5, which fits min 0, max 4.
        dist -= targetRaidus;

        // Negative when the owner is inside the target's radius, such as a centre distance of 1
        // with radius 1.5. That case fails even when min is 0.
        if (dist < 0)
            return false;


        // Both ends of the band are inclusive.
        if (p_min <= dist && dist <= p_max)
        {
            if (true == isCircle)
            {
                // Circle areas ignore facing, so any target inside the band passes.
                return true;
            }


            // Vector3.Angle returns an unsigned 0 to 180 degrees, so p_fov acts as a half-width. A
            // p_fov of 45 accepts targets up to 45 degrees to either side of forward.
            float fov = Vector3.Angle(dir, tf.forward);
            if (fov <= p_fov)
            {
                return true;
            }
        }

        return false;
    }
    //------------------------------------------------------------------------
    public void apply_skill_ai( bool p_select)
    {
        // With p_select false the applied skill is resolved, and with true the selected skill is.
        // A missing skill sends the owner back to targeting instead.
        if (false == p_select)
        {
            if (null == _apply_skill)
            {
                _con_owner.change_state_ai(StateID.ai_targeting);
                return;
            }

            _apply_skill.apply_condi_result();

        }
        else
        {
            if (null == _select_skill)
            {
                _con_owner.change_state_ai(StateID.ai_targeting);
                return;
            }




            _select_skill.apply_condi_result();
        }


    }
    //------------------------------------------------------------------------
    public void apply_skill()
    {
        // Does nothing without a selection, and then _update is not set either.
        if (null == _select_skill)
            return;

        _select_skill.apply();
        

        // Turns ticking back on so the cooldown just started is advanced.
        _update = true;

        // Only the active skill has its cost reset and the GUI informed.
        if (_select_skill != _active)
            return;

        _select_skill.reset_skill_cost();

        // The GUI manual slot is reset only for friendly owners.
        if (_con_owner.get_friend_ship() != e_friendship._e_friend)
            return;

        mgr_gui.singleton.request_reset_manual_skill(_select_skill);
    }
    //------------------------------------------------------------------------
    public void apply_group_cool()
    {
    }
    //------------------------------------------------------------------------
    public void rebuild_buff()
    {
        info_skill info_skill = null;
        bool isReset = false;

        // isReset becomes true when the owner has no avatar entry in user info. It also becomes
        // true when the equipped weapon item is found in the inventory, is not a default weapon
        // and is exclusive to this avatar.
        FenteRio.st_avatar stAvatar = _con_owner.get_st_avatar_in_user_info();
        if (null != stAvatar)
        {
            if (null != stAvatar._st_equips)
            {

                FenteRio.st_equips stEquip = stAvatar._st_equips;

                if (null != stEquip)
                {
                    info_avatar infoAvatar = table_avatar.singleton.find_avatar(_con_owner.get_avatar_table_id());
                    char_item itemWeapon = null;
                    string strAid = _con_owner.get_user_aid();

                    if (null != stEquip._weapon_st_item)
                    {
                        itemWeapon = mgr_inven.singleton.find_item(strAid, stEquip._weapon_st_item._id);
                        if (null != itemWeapon && false == itemWeapon.is_default_weapon() && 
                            true == itemWeapon.is_exclusive_weapon(infoAvatar))
                        {
                            isReset = true;
                        }
                    }

                   
                }
            }
        }
        else
        {
            isReset = true;
        }
    }
    //------------------------------------------------------------------------
    public void change_weapon(ZENVOVIA.e_weapon p_weapon)
    {
        // Reaches only skills in _dic_skill, so they can switch to the resources for the new
        // weapon type.
        foreach (char_skill cskill in _dic_skill.Values)
        {
            cskill.change_res_info(p_weapon);
        }
    }
    //------------------------------------------------------------------------
    public void apply_skill_only_cool()
    {
        // Applies the assistant skill alone, which starts its cooldown. Nothing here sets _update.
        if (null != _assistant)
            _assistant.apply();
    }
    //------------------------------------------------------------------------
    public void request_cast_time()
    {
        if (null != _assistant)
            _assistant.request_cast_time();
    }
    //------------------------------------------------------------------------
    public void request_skill_wait(bool p_val)
    {
        // Sets the wait flag on every skill in _dic_skill; null entries are skipped.
        foreach (char_skill skill in _dic_skill.Values)
        {
            if (null == skill)
                continue;

            skill._b_wait = p_val;
        }
    }
    //------------------------------------------------------------------------
    public void request_leader_skill(ZENVOVIA.e_buff_push p_push)
    {
        if (null == _con_owner)
            return;
    }
    //------------------------------------------------------------------------
    public void request_set_skill(ZENVOVIA.e_buff_push p_push,
        info_skill p_info,
        int p_level )
    {
        if (null == _con_owner)
            return;
    }
    //------------------------------------------------------------------------
    public void build_pre_load()
    {
        // Appends to _pre_load without clearing it, so calling this twice lists every id twice.
        // Ids come from the avatar table, not the stored character fields, even when the skills
        // were built from storage.
        info_avatar infoData = _con_owner._char.get_data();
        if (null == infoData)
            return;

        info_skill info_skill = null;
        info_skill_res info_res = null;
        // Same weapon-type choice as the builders, so the preloaded resources match the skills
        // built.
        ZENVOVIA.e_weapon eWp = ZENVOVIA.e_weapon.NONE;
        if (null != _con_owner._cur_weapon_item)
            eWp = _con_owner._cur_weapon_item.get_type();
        else if (null != _con_owner._char.get_weapon())
            eWp = _con_owner._char.get_weapon().info_type;


        // base
        if (0 < infoData.info_base_skill)
        {
            info_skill = table_skill.singleton.find_data(infoData.info_base_skill);
            // Skills missing from the table, or with a non-positive id, add nothing.
            if (null != info_skill && 0 < info_skill.info_id)
            {
                // Adds both the skill's own preload ids and those of its resource entry for the
                // current weapon type.
                _pre_load.AddRange(info_skill._pre_load);

                info_res = info_skill.get_res_by_weapon(eWp);
                if(null != info_res)
                    _pre_load.AddRange(info_res._pre_load);
                
            }
        }

        // base_sub
        if (0 < infoData.info_base_sub_skill)
        {
            info_skill = table_skill.singleton.find_data(infoData.info_base_sub_skill);
            if (null != info_skill && 0 < info_skill.info_id)
            {
                _pre_load.AddRange(info_skill._pre_load);

                info_res = info_skill.get_res_by_weapon(eWp);
                if (null != info_res)
                    _pre_load.AddRange(info_res._pre_load);
            }
        }

        // leader
        if (0 < infoData.info_leader_skill)
        {
            info_skill = table_skill.singleton.find_data(infoData.info_leader_skill);
            if (null != info_skill && 0 < info_skill.info_id)
            {
                _pre_load.AddRange(info_skill._pre_load);

                info_res = info_skill.get_res_by_weapon(eWp);
                if (null != info_res)
                    _pre_load.AddRange(info_res._pre_load);
            }
        }

        // active
        if (0 < infoData.info_active_skill)
        {
            info_skill = table_skill.singleton.find_data(infoData.info_active_skill);
            if (null != info_skill && 0 < info_skill.info_id)
            {
                _pre_load.AddRange(info_skill._pre_load);

                info_res = info_skill.get_res_by_weapon(eWp);
                if (null != info_res)
                    _pre_load.AddRange(info_res._pre_load);
            }
        }

        // assistant
        if (0 < infoData.info_assistant_skill)
        {
            info_skill = table_skill.singleton.find_data(infoData.info_assistant_skill);
            if (null != info_skill && 0 < info_skill.info_id)
            {
                _pre_load.AddRange(info_skill._pre_load);

                info_res = info_skill.get_res_by_weapon(eWp);
                if (null != info_res)
                    _pre_load.AddRange(info_res._pre_load);
            }
        }

        // passive
        if (0 < infoData.info_passive_skill)
        {
            info_skill = table_skill.singleton.find_data(infoData.info_passive_skill);
            if (null != info_skill && 0 < info_skill.info_id)
            {
                _pre_load.AddRange(info_skill._pre_load);

                info_res = info_skill.get_res_by_weapon(eWp);
                if (null != info_res)
                    _pre_load.AddRange(info_res._pre_load);
            }
        }

        // weapon
        if (0 < infoData.info_weapon_skill)
        {
            info_skill = table_skill.singleton.find_data(infoData.info_weapon_skill);
            if (null != info_skill && 0 < info_skill.info_id)
            {
                _pre_load.AddRange(info_skill._pre_load);

                info_res = info_skill.get_res_by_weapon(eWp);
                if (null != info_res)
                    _pre_load.AddRange(info_res._pre_load);
            }
        }

        // subelement
        if (0 < infoData.info_subelement_skill)
        {
            info_skill = table_skill.singleton.find_data(infoData.info_subelement_skill);
            if (null != info_skill && 0 < info_skill.info_id)
            {
                _pre_load.AddRange(info_skill._pre_load);

                info_res = info_skill.get_res_by_weapon(eWp);
                if (null != info_res)
                    _pre_load.AddRange(info_res._pre_load);
            }
        }

        // 슬롯 스킬 .. 
        for (int i = 0; i < _con_owner._char._lst_skill.Count; ++i)
        {
            // For slot skills only the weapon resource's preload ids are added, not the
            // skill-level _pre_load.
            int skillId = _con_owner._char._lst_skill[i];
            if (0 >= skillId)
                continue;

            info_skill = table_skill.singleton.find_data(skillId);
            if (null != info_skill && 0 < info_skill.info_id)
            {
                info_res = info_skill.get_res_by_weapon(eWp);
                if(null != info_res)
                    _pre_load.AddRange(info_res._pre_load);
            }
        }
    }
    //------------------------------------------------------------------------
    /// <summary>
    /// 배틀필드 진입시 기본기, 초월스킬 체크
    /// </summary>
    public bool check_skill_target()
    {
        ui_panel_info save_pl_info = mgr_blackboard.singleton._save_pl_info;

        if (_con_owner.get_friend_ship() == e_friendship._e_friend)
        {
        }

        // In a siege, skills are checked only while the siege battle is running; before that,
        // nothing is chosen.
        if (null != save_pl_info && save_pl_info._e_type == ui_panel_info.e_type._siege)
        {
            if (false == mgr_blackboard.singleton.is_siege_in_battle())
                return false;
        }



        return check_skill_all();
    }
    //------------------------------------------------------------------------
    public bool get_lst_enable_skill(ref List<char_skill> p_lst)
    {
        // Fills p_lst with the active skill first when it qualifies, then every other usable skill
        // in shuffled order. Returns true exactly when something was added.
        bool ret = false;
        p_lst.Clear();
        // Cleared at the start, so a call that finds nothing leaves both lists empty.
        _lst_rnd_skill.Clear();

        if (true == _b_auto_skill &&  null != _active && true == _active.is_enable() )
        {
            // When the manual request is the active skill it is left out here, so it is not
            // offered twice.
            if (_manual_skill == _active)
            {

            }
            else
            {
                // The active skill is auto-offered only for owners that are not friendly.
                if (_con_owner.get_friend_ship() != e_friendship._e_friend)
                {
                    {
                        ret = true;
                        p_lst.Add(_active);
                    }
                   
                }
                
            }
        }

        foreach (char_skill skill in _lst_add_skill)
        {
            if (true == skill.is_enable())
            {
                // Both branches add the skill, so for slot, assistant and weapon skills friendship
                // makes no difference.
                if (_con_owner.get_friend_ship() == e_friendship._e_friend)
                {
                        {
                            ret = true;
                            _lst_rnd_skill.Add(skill);
                        }

                }
                else
                {
                    ret = true;
                    _lst_rnd_skill.Add(skill);
                }
            }
        }

        if (null != _assistant && true == _assistant.is_enable())
        {
            if (_con_owner.get_friend_ship() == e_friendship._e_friend)
            {
                {
                    ret = true;
                    _lst_rnd_skill.Add(_assistant);
                }

            }
            else
            {
                ret = true;
                _lst_rnd_skill.Add(_assistant);
            }
        }

        // The weapon skill counts only when its equip type is ACTIVE.
        if (null != _weapon && ZENVOVIA.e_skill_equip.ACTIVE == _weapon.get_skill_equip() && true == _weapon.is_enable())
        {
            if (_con_owner.get_friend_ship() == e_friendship._e_friend)
            {
                {
                    ret = true;
                    _lst_rnd_skill.Add(_weapon);
                }
                    
            }
            else
            {
                ret = true;
                _lst_rnd_skill.Add(_weapon);
            }
        }


        if (null != _base && true == _base.is_enable())
        {
            ret = true;
            _lst_rnd_skill.Add(_base);
        }

        // Only the non-active candidates are shuffled, so a qualifying active skill stays at the
        // front of p_lst.
        list_extension.Shuffle(_lst_rnd_skill);

        for(int i = 0; i < _lst_rnd_skill.Count; ++i)
        {
            p_lst.Add(_lst_rnd_skill[i]);
        }


        return ret;
    }
    //------------------------------------------------------------------------
    public bool check_skill_all()
    {
        // Tries the candidates in get_lst_enable_skill order and commits the first whose
        // check_skill passes. Returns false when none passes or none exists.
        _lst_sel_skill.Clear();
        bool ret = false;
        if (true == get_lst_enable_skill(ref _lst_sel_skill))
        {
            ret = true;
        }
        if(0 == _lst_sel_skill.Count)
            return false;

        if (true == ret)
        {
            // The character list is refreshed once before any candidate's check runs.
            mgr_obj.singleton.build_lst_char();
            obj_container target = _con_owner.get_target();

            foreach (char_skill skill in _lst_sel_skill)
            {
                if (null != target)
                {

                }

                info_skill info_skill = skill.get_skill_info();
                if (null == info_skill)
                    continue;



                // NONE and SELF skills are fired in place: they are selected, applied, movement
                // stops, and the AI switches to use-skill.
                if (ZENVOVIA.e_interface_target.NONE == info_skill.info_interface_target)
                {
                    char_skill checkSkill = skill;

                    if (skill.check_skill())
                    {
                        // For the base skill, a positive sub-skill result from its checker
                        // redirects the choice to _base_sub, which gets a copy of the checker
                        // result. checkSkill tracks whichever skill was actually chosen.
                        if (skill == _base)
                        {
                            if (skill.is_checker_sub_skill() && null != _base_sub)
                            {
                                checkSkill = _base_sub;
                                _base_sub.copy_result_from_checker(skill);
                                _con_owner.set_select_skill(_base_sub);
                            }
                            else
                            {
                                _con_owner.set_select_skill(skill);
                            }
                        }
                        else
                        {
                            _con_owner.set_select_skill(skill);
                        }

                        
                        _con_owner.apply_sel_skill();
                        _con_owner.stop_move();
                        _con_owner.change_state_ai(StateID.ai_use_skill);

                        // The blackboard is told about the choice only when the chosen skill is
                        // the active one.
                        if (is_active_skill(checkSkill))
                        {
                            mgr_blackboard.singleton.select_skill(checkSkill);
                        }

                        // The first passing candidate ends the search, so list order is the
                        // priority.
                        return true;
                    }
                }
                else if (ZENVOVIA.e_interface_target.SELF == info_skill.info_interface_target)
                {
                    char_skill checkSkill = skill;
                    if (skill.check_skill())
                    {
                        if (skill == _base)
                        {
                            if (skill.is_checker_sub_skill() && null != _base_sub)
                            {
                                checkSkill = _base_sub;
                                _base_sub.copy_result_from_checker(skill);
                                _con_owner.set_select_skill(_base_sub);
                            }
                            else
                            {
                                _con_owner.set_select_skill(skill);
                            }
                        }
                        else
                        {
                            _con_owner.set_select_skill(skill);
                        }

                        _con_owner.apply_sel_skill();
                        _con_owner.stop_move();
                        _con_owner.change_state_ai(StateID.ai_use_skill);

                        if (true == is_active_skill(checkSkill))
                        {
                            mgr_blackboard.singleton.select_skill(checkSkill);
                        }

                      


                        return true;
                    }
                }
                else if (info_skill.info_interface_target == ZENVOVIA.e_interface_target.TARGET_ANY
                   || info_skill.info_interface_target == ZENVOVIA.e_interface_target.TARGET_ENEMY
                   || info_skill.info_interface_target == ZENVOVIA.e_interface_target.TARGET_PARTY)
                {
                    char_skill checkSkill = skill;
                   
                    if (skill.check_skill())
                    {
                        if (skill == _base)
                        {
                            if (skill.is_checker_sub_skill() && null != _base_sub)
                            {
                                checkSkill = _base_sub;
                                _base_sub.copy_result_from_checker(skill);
                                _con_owner.set_select_skill(_base_sub);
                            }
                            else
                            {
                                _con_owner.set_select_skill(skill);
                            }
                        }
                        else
                        {
                            _con_owner.set_select_skill(skill);
                        }

                        // Targeted skills are not fired yet. The owner takes the checker's chosen
                        // object as its target and switches to tracking, where range is checked
                        // later.
                        _con_owner.set_target(skill._checker._select);
                        _con_owner.change_state_ai(StateID.ai_tracking);

                        if (true == is_active_skill(checkSkill))
                        {
                            mgr_blackboard.singleton.select_skill(checkSkill);
                        }


                        return true;
                    }
                }
            }
        }

        return false;
    }
    //------------------------------------------------------------------------
    public bool check_skill_target(char_skill p_skill)
    {
            // Runs the check_skill_all commit logic for one given skill, without siege gating or
            // enable filtering. p_skill must be non-null.
            obj_container target = _con_owner.get_target();

                info_skill info_skill = p_skill.get_skill_info();

                if (null == info_skill)
                    return false;

            // Refreshed before check_skill so the check works on the current character list.
            mgr_obj.singleton.build_lst_char();

                if (ZENVOVIA.e_interface_target.NONE == info_skill.info_interface_target)
                {
                    char_skill checkSkill = p_skill;
                    if (p_skill.check_skill())
                    {
                        if (p_skill == _base)
                        {
                            if (p_skill.is_checker_sub_skill() && null != _base_sub)
                            {
                                checkSkill = _base_sub;
                                _base_sub.copy_result_from_checker(p_skill);
                                _con_owner.set_select_skill(_base_sub);
                            }
                            else
                            {
                                _con_owner.set_select_skill(p_skill);
                            }
                        }
                        else
                        {
                            _con_owner.set_select_skill(p_skill);
                        }

                     
                        _con_owner.apply_sel_skill();
                        _con_owner.stop_move();
                        _con_owner.change_state_ai(StateID.ai_use_skill);

                     
                        if (is_active_skill(checkSkill))
                        {
                            mgr_blackboard.singleton.select_skill(checkSkill);
                        }

                        return true;
                    }
                }
                else
                {
                    if (info_skill.info_interface_target == ZENVOVIA.e_interface_target.SELF)
                    {
                        char_skill checkSkill = p_skill;
                        if (p_skill.check_skill())
                        {
                            if (p_skill == _base)
                            {
                                if (p_skill.is_checker_sub_skill() && null != _base_sub)
                                {
                                    checkSkill = _base_sub;
                                    _base_sub.copy_result_from_checker(p_skill);
                                    _con_owner.set_select_skill(_base_sub);
                                }
                                else
                                {
                                    _con_owner.set_select_skill(p_skill);
                                }
                            }
                            else
                            {
                                _con_owner.set_select_skill(p_skill);
                            }

                            _con_owner.apply_sel_skill();
                            _con_owner.stop_move();
                            _con_owner.change_state_ai(StateID.ai_use_skill);

                            if (is_active_skill(checkSkill))
                            {
                                mgr_blackboard.singleton.select_skill(checkSkill);
                            }

                            return true;
                        }

                        // For SELF skills this returns true whether or not check_skill passed.
                        // When it failed, nothing is selected or applied.
                        return true;
                    }
                    else if (info_skill.info_interface_target == ZENVOVIA.e_interface_target.TARGET_ANY
                        || info_skill.info_interface_target == ZENVOVIA.e_interface_target.TARGET_ENEMY
                        || info_skill.info_interface_target == ZENVOVIA.e_interface_target.TARGET_PARTY)
                    {
                        char_skill checkSkill = p_skill;
                        if (p_skill.check_skill())
                        {
                            if (p_skill == _base)
                            {
                                if (p_skill.is_checker_sub_skill() && null != _base_sub)
                                {
                                    checkSkill = _base_sub;
                                    _base_sub.copy_result_from_checker(p_skill);
                                    _con_owner.set_select_skill(_base_sub);
                                }
                                else
                                {
                                    _con_owner.set_select_skill(p_skill);
                                }
                            }
                            else
                            {
                                _con_owner.set_select_skill(p_skill);
                            }

                            _con_owner.set_target(p_skill._checker._select);
                            _con_owner.change_state_ai(StateID.ai_tracking);

                            if (is_active_skill(checkSkill))
                            {
                                mgr_blackboard.singleton.select_skill(checkSkill);
                            }

                            return true;
                        }
                    }
                }
            
        

        return false;
    }
    //------------------------------------------------------------------------
    public bool check_skill_target_no_select_skill(char_skill p_skill)
    {
        // Same flow as check_skill_target(char_skill), but it never notifies mgr_blackboard of an
        // active-skill choice.
        obj_container target = _con_owner.get_target();

        info_skill info_skill = p_skill.get_skill_info();

        if (null == info_skill)
            return false;

        mgr_obj.singleton.build_lst_char();

        if (ZENVOVIA.e_interface_target.NONE == info_skill.info_interface_target)
        {
            char_skill checkSkill = p_skill;
            if (p_skill.check_skill())
            {
                if (p_skill == _base)
                {
                    if (p_skill.is_checker_sub_skill() && null != _base_sub)
                    {
                        checkSkill = _base_sub;
                        _base_sub.copy_result_from_checker(p_skill);
                        _con_owner.set_select_skill(_base_sub);
                    }
                    else
                    {
                        _con_owner.set_select_skill(p_skill);
                    }
                }
                else
                {
                    _con_owner.set_select_skill(p_skill);
                }


                _con_owner.apply_sel_skill();
                _con_owner.stop_move();
                _con_owner.change_state_ai(StateID.ai_use_skill);

                return true;
            }
        }
        else
        {
            if (info_skill.info_interface_target == ZENVOVIA.e_interface_target.SELF)
            {
                char_skill checkSkill = p_skill;
                if (p_skill.check_skill())
                {
                    if (p_skill == _base)
                    {
                        if (p_skill.is_checker_sub_skill() && null != _base_sub)
                        {
                            checkSkill = _base_sub;
                            _base_sub.copy_result_from_checker(p_skill);
                            _con_owner.set_select_skill(_base_sub);
                        }
                        else
                        {
                            _con_owner.set_select_skill(p_skill);
                        }
                    }
                    else
                    {
                        _con_owner.set_select_skill(p_skill);
                    }

                    _con_owner.apply_sel_skill();
                    _con_owner.stop_move();
                    _con_owner.change_state_ai(StateID.ai_use_skill);

                    return true;
                }

                // As in check_skill_target(char_skill), a SELF skill returns true even when
                // check_skill failed and nothing was selected.
                return true;
            }
            else if (info_skill.info_interface_target == ZENVOVIA.e_interface_target.TARGET_ANY
                || info_skill.info_interface_target == ZENVOVIA.e_interface_target.TARGET_ENEMY
                || info_skill.info_interface_target == ZENVOVIA.e_interface_target.TARGET_PARTY)
            {
                char_skill checkSkill = p_skill;
                if (p_skill.check_skill())
                {
                    if (p_skill == _base)
                    {
                        if (p_skill.is_checker_sub_skill() && null != _base_sub)
                        {
                            checkSkill = _base_sub;
                            _base_sub.copy_result_from_checker(p_skill);
                            _con_owner.set_select_skill(_base_sub);
                        }
                        else
                        {
                            _con_owner.set_select_skill(p_skill);
                        }
                    }
                    else
                    {
                        _con_owner.set_select_skill(p_skill);
                    }

                    _con_owner.set_target(p_skill._checker._select);
                    _con_owner.change_state_ai(StateID.ai_tracking);

                    return true;
                }
            }
        }



        return false;
    }
    //------------------------------------------------------------------------
    public bool check_dist_selected_skill(obj_container p_target)
    {
        // Range test of the selected skill against p_target. Without a selection it returns false.
        bool ret = false;


        if (null == _select_skill)
            return ret;

        ret = scan_area_of_skill(p_target, _select_skill.get_area(), _select_skill.get_fov(),
                _select_skill.get_min(), _select_skill.get_max());



        return ret;
    }
    //------------------------------------------------------------------------
    public bool check_dist_selected_skill(obj_container p_target, char_skill p_skill)
    {
        // Same range test for a given skill; a null p_skill returns false.
        bool ret = false;


        if (null == p_skill)
            return ret;

        ret = scan_area_of_skill(p_target, p_skill.get_area(), p_skill.get_fov(),
                p_skill.get_min(), p_skill.get_max());



        return ret;
    }
    //------------------------------------------------------------------------
    public bool is_enable_seleced_skill()
    {
        if (null == _select_skill)
            return false;

        return _select_skill.is_enable();
    }
    //------------------------------------------------------------------------
    public void apply_group_cool_active_skill()
    {
        // Starts the group cooldown on both the active and the assistant skills, whichever exist.
        if (null != _active)
            _active.apply_group();

        if (null != _assistant)
            _assistant.apply_group();
    }
    //------------------------------------------------------------------------
    /// <summary>
    /// 엔진 가능 체크, pc전용, ai사용불가
    /// </summary>
    public bool is_enable_skill(char_skill p_skill)
    {

        // This gate fails only when both flags are false. A skill under group cooldown but not
        // enabled still passes.
        if (false == p_skill._b_group_cool && false == p_skill._b_enable)
            return false;

        // Cost is checked only for ACTIVE equip skills; other equip types skip it.
        if (ZENVOVIA.e_skill_equip.ACTIVE == p_skill.get_skill_equip())
        {
            if (false == p_skill.is_cost())
                return false;
        }
            



        // 쿨타임, 코스트 체크 UI에 표시가 되어있다는 전재하에 제외

        info_skill info_skill = p_skill.get_skill_info();
        if (null == info_skill)
        {
            return false;
        }

        mgr_obj.singleton.build_lst_char();

        bool checkPre = false;

        // NONE and targeted skills must pass check_skill_pre. SELF skills return true at once,
        // skipping the pre-check and the range check.
        if (ZENVOVIA.e_interface_target.NONE == info_skill.info_interface_target)
        {

            if (true == p_skill.check_skill_pre())
            {
                checkPre = true;

            }
        }
        else
        {
            if (info_skill.info_interface_target == ZENVOVIA.e_interface_target.SELF)
            {

                return true;
            }
            else if (info_skill.info_interface_target == ZENVOVIA.e_interface_target.TARGET_ANY
                || info_skill.info_interface_target == ZENVOVIA.e_interface_target.TARGET_ENEMY
                || info_skill.info_interface_target == ZENVOVIA.e_interface_target.TARGET_PARTY)
            {

                if (true == p_skill.check_skill_pre())
                {
                    checkPre = true;
                }
            }
        }

        if (false == checkPre)
            return false;

        // The skill's checker must have picked an object, and it must be in range, judged through
        // the owner container.
        obj_container target = get_selected_in_skill_dist(p_skill);
        if (null == target)
        {
            return false;
        }



        return true;
    }
    //------------------------------------------------------------------------
    /// <summary>
    /// 즉시 시전
    /// </summary>
    public bool is_enable_skill_inst(char_skill p_skill)
    {
        // Differs from is_enable_skill by rejecting owners that are already using a skill, being
        // hit or dead, and by not checking cost.
        if (true == _con_owner.is_use_skill())
            return false;
        if (true == _con_owner.is_beaten() || true == _con_owner.is_dead())
            return false;


        if (false == p_skill._b_group_cool && false == p_skill._b_enable)
            return false;

        // 쿨타임, 코스트 체크 UI에 표시가 되어있다는 전재하에 제외

        info_skill info_skill = p_skill.get_skill_info();
        if (null == info_skill)
        {
            return false;
        }

        mgr_obj.singleton.build_lst_char();

        bool checkPre = false;

        if (ZENVOVIA.e_interface_target.NONE == info_skill.info_interface_target)
        {

            if (true == p_skill.check_skill_pre())
            {
                checkPre = true;

            }
        }
        else
        {
            if (info_skill.info_interface_target == ZENVOVIA.e_interface_target.SELF)
            {

                return true;
            }
            else if (info_skill.info_interface_target == ZENVOVIA.e_interface_target.TARGET_ANY
                || info_skill.info_interface_target == ZENVOVIA.e_interface_target.TARGET_ENEMY
                || info_skill.info_interface_target == ZENVOVIA.e_interface_target.TARGET_PARTY)
            {

                if (true == p_skill.check_skill_pre())
                {
                    checkPre = true;
                }
            }
        }

        if (false == checkPre)
            return false;

        obj_container target = get_selected_in_skill_dist(p_skill);
        if (null == target)
        {
            return false;
        }

       

        return true;
    }
    //------------------------------------------------------------------------
    public obj_container get_selected_in_skill_dist(char_skill p_skill)
    {
        // Returns null when there is no checker, no checked object, or the object is out of range.
        // Otherwise it returns that object.
        if (null == p_skill._checker)
            return null;

        if (null == p_skill._checker._select)
        {
            return null;
        }

        bool ret = _con_owner.check_dist_selected_skill(p_skill._checker._select, p_skill);
        if (false == ret)
        {
            return null;
        }



        return p_skill._checker._select;
    }
    //------------------------------------------------------------------------
    /// <summary>
    /// 즉시 시전 
    /// </summary>
    public void apply_skill_instance(char_skill p_skill)
    {
        // Forces the target to the checker's chosen object when there is one, then fires the skill
        // in place. No enable or range check is made here.
        if (null != p_skill._checker)
            _con_owner.set_force_target(p_skill._checker._select);

        _con_owner.set_select_skill(p_skill);
        _con_owner.apply_sel_skill();
        _con_owner.stop_move();
        _con_owner.change_state_ai(StateID.ai_use_skill);
    }
    //------------------------------------------------------------------------
    public void clear_skill_cost()
    {
        // Resets cost only for the active and assistant skills.
        if (null != _active)
            _active.reset_skill_cost();

        if (null != _assistant)
            _assistant.reset_skill_cost();
    }
    //------------------------------------------------------------------------
    /// <summary>
    /// 모바일 가능 체크, 모바일용, ai사용불가
    /// </summary>
    public bool is_enable_skill_mt(char_skill p_skill)
    {
        // Stricter than is_enable_skill: only _b_enable counts, and group cooldown does not. Every
        // interface target, SELF included, must pass check_skill_pre and the range check.
        if (false == p_skill._b_enable)
            return false;

        if (ZENVOVIA.e_skill_equip.ACTIVE == p_skill.get_skill_equip())
        {
            if (false == p_skill.is_cost())
                return false;
        }


        info_skill info_skill = p_skill.get_skill_info();
        if (null == info_skill)
        {
            return false;
        }

        mgr_obj.singleton.build_lst_char();

        bool checkPre =  p_skill.check_skill_pre();

        if (false == checkPre)
            return false;

        obj_container target = get_selected_in_skill_dist(p_skill);
        if (null == target)
        {
            return false;
        }

        // Rejected when the chosen target is in the control-moving or waiting AI state.
        if (target.get_cur_ai_state_id() == StateID.ai_control_moving || target.get_cur_ai_state_id() == StateID.ai_waiting)
        {
            return false;
        }


        return true;
    }
    //------------------------------------------------------------------------
    /// <summary>
    /// 모바일 시전중 스킬사용체크
    /// </summary>
    public bool is_enable_skill_mt_test__(char_skill p_skill)
    {
        // Only ACTIVE or BASE equip skills qualify. The owner's current target must be alive, and
        // no range check is made.
        if (p_skill.get_skill_equip() != ZENVOVIA.e_skill_equip.ACTIVE && p_skill.get_skill_equip() != ZENVOVIA.e_skill_equip.BASE)
        {
            return false;
        }

        info_skill info_skill = p_skill.get_skill_info();
        if (null == info_skill)
        {
            return false;
        }

        obj_container target = _con_owner.get_target();
        if (null == target || target.is_dead())
        {
            return false;
        }


        mgr_obj.singleton.build_lst_char();

        bool checkPre = p_skill.check_skill_pre();
        if (false == checkPre)
            return false;

        return true;
    }
    //------------------------------------------------------------------------
    /// <summary>
    /// 모바일 시전중 스킬사용체크
    /// </summary>
    public bool is_enable_skill_mt_test(char_skill p_skill)
    {

        // Returns true once the skill info exists and the owner's current target is alive.
        info_skill info_skill = p_skill.get_skill_info();
        if (null == info_skill)
        {
            return false;
        }

        obj_container target = _con_owner.get_target();
        if (null == target || target.is_dead())
        {
            return false;
        }


        mgr_obj.singleton.build_lst_char();
        bool checkPre = p_skill.check_skill_pre();

        return true;
    }
    //------------------------------------------------------------------------
    public void clear_base_skill()
    {
        // Clears only the base and base_sub skills and leaves their costs and every other skill as
        // they were.
        if(null != _base)
            _base.clear();

        if (null != _base_sub)
            _base_sub.clear();
    }
    //------------------------------------------------------------------------
}
