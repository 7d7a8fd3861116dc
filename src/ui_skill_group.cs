/*
 * Holds the skill slots that belong to one character. The group is bound to a character id (_cid)
 * by the first char_skill added, and later skills for other characters are refused. reset unbinds
 * the group and hides every slot. Many methods simply pass a call on to each slot. Methods that
 * need the character look it up through mgr_obj by _cid and do nothing when the group is unbound
 * or the character is not found. enable_skill_use is a two-phase check that uses
 * _b_check_enable_skill to remember that the active skill was once seen in use.
 */
using UnityEngine;
using System.Collections.Generic;

/**
* @brief 스킬 종류별 카테고리화.
*/

//-----------------------------------------------------------------------------
public class ui_skill_group : MonoBehaviour
{
    public GameObject _ui_char = null;
    public UISprite _spr_char_icon = null;
    public UISprite _spr_grade_back = null;

    public int _slot = -1;
    /// <summary>
    /// -1 means no character is bound. Every cid-based method treats any negative value this way.
    /// </summary>
    public int _cid = -1;
    /// <summary>
    /// Set from the last added skill whose equip type is ACTIVE, and cleared by reset.
    /// </summary>
    public char_skill _active_skill = null;

    public List<ui_slot_skill> _lst_slot = new List<ui_slot_skill>();

    /// <summary>
    /// Set once enable_skill_use has seen the active skill in use. Only set_enable_skill_use clears
    /// it.
    /// </summary>
    public bool _b_check_enable_skill = false;

    //-----------------------------------------------------------------------------
    void Start()
    {

    }

    //-----------------------------------------------------------------------------
    void Update()
    {
        
    }

    //-----------------------------------------------------------------------------
    public void reset()
    {
        _cid = -1;
        _active_skill = null;

        //-----------------------------------------------------------------------------
        foreach (ui_slot_skill slot in _lst_slot)
        {
            slot.reset();
            // Slots are hidden rather than removed, so the list keeps its size and
            // add_skill_in_empty can fill them again.
            slot.gameObject.SetActive(false);
        }
    }

    //-----------------------------------------------------------------------------
    public void apply_group_cool()
    {
        //  유효하지 않으면 그냥 리턴
        if (_cid < 0)
            return;

        obj_container obj = mgr_obj.singleton.get_obj_by_cid(_cid);
        if (null == obj)
            return;

        //-----------------------------------------------------------------------------
        obj.request_skill_update(true);

        //  모든 스킬에 쿨타임 처리
        foreach (ui_slot_skill slot in _lst_slot)
        {
            slot.apply_group_cool();
        }
    }

    //-----------------------------------------------------------------------------
    public void apply_toggle(char_skill p_skill)
    {
        if (p_skill._cid != _cid)
            return;

        //  담겨있는 슬롯 처리.
        //-----------------------------------------------------------------------------
        foreach (ui_slot_skill slot in _lst_slot)
        {
            // Only the first slot holding this exact skill instance is reset, after which the
            // method returns.
            if (slot._skill == p_skill)
            {
                slot.apply_reset_manual_skill();
                return;
            }

        }
    }

    //-----------------------------------------------------------------------------
    public void apply_reset_manual_skill(int p_cid, char_skill p_skill)
    {
        if (_cid != p_cid)
            return;

        //-----------------------------------------------------------------------------
        foreach (ui_slot_skill slot in _lst_slot)
        {
            slot.apply_reset_manual_skill(p_skill);
        }
    }

    //-----------------------------------------------------------------------------
    public void apply_reset_manual_skill()
    {
        //-----------------------------------------------------------------------------
        foreach (ui_slot_skill slot in _lst_slot)
        {
            // Parameterless variant: applies to all slots without checking the character.
            slot.apply_reset_manual_skill();
        }
    }

    //-----------------------------------------------------------------------------
    public void apply_manual_skill(char_skill p_skill)
    {
        //-----------------------------------------------------------------------------
        foreach (ui_slot_skill slot in _lst_slot)
        {
            slot.apply_manual_skill(p_skill);
        }
    }

    //-----------------------------------------------------------------------------
    public void on_apply_dragdrop()
    {
        //-----------------------------------------------------------------------------
        foreach (ui_slot_skill slot in _lst_slot)
        {
            slot.on_apply_dragdrop();
        }
    }

    //-----------------------------------------------------------------------------
    public void on_apply_release()
    {
        //-----------------------------------------------------------------------------
        foreach (ui_slot_skill slot in _lst_slot)
        {
            slot.on_apply_release();
        }
    }

    //-----------------------------------------------------------------------------
    public void on_apply_tut_release()
    {
        //-----------------------------------------------------------------------------
        foreach (ui_slot_skill slot in _lst_slot)
        {
            slot.on_apply_tut_release();
        }
    }

    //-----------------------------------------------------------------------------
    public void set_process_external(bool p_val)
    {
        //  유효하지 않으면 그냥 리턴
        if (_cid < 0)
            return;

        obj_container obj = mgr_obj.singleton.get_obj_by_cid(_cid);
        if (null == obj)
            return;

        obj.set_process_external_skill(p_val);
    }

    //-----------------------------------------------------------------------------
    public void process_external(float p_delta)
    {
        //  유효하지 않으면 그냥 리턴
        if (_cid < 0)
            return;

        obj_container obj = mgr_obj.singleton.get_obj_by_cid(_cid);
        if (null == obj)
            return;

        // Forwards the frame delta to the character's external skill processing, which
        // set_process_external switches on or off.
        obj.process_external_skill(p_delta);
    }

    //-----------------------------------------------------------------------------
    public void pre_setting()
    {
        //-----------------------------------------------------------------------------
        foreach (ui_slot_skill slot in _lst_slot)
        {
            slot.pre_setting();
        }
    }

    //-----------------------------------------------------------------------------
    public bool add_skill_in_empty(FenteRio.st_skill p_skill)
    {
        //-----------------------------------------------------------------------------
        foreach (ui_slot_skill slot in _lst_slot)
        {
            // Fills the first slot whose _skill is null and returns false when every slot is
            // taken. Unlike the char_skill overload, this one neither checks nor sets _cid.
            if (null != slot && null == slot._skill)
            {
                slot.set_info(p_skill);
                slot.gameObject.SetActive(true);
                return true;
            }
        }

        return false;
    }

    //-----------------------------------------------------------------------------
    public bool add_skill_in_empty(char_skill p_skill)
    {
        //  캐릭터가 다르면 어찌함?
        if ( _cid > -1 && false == (p_skill._cid == _cid) )
        {
            // Refused when the group is already bound to another character. An unbound group (_cid
            // -1) accepts any character.
            return false;
        }

        //-----------------------------------------------------------------------------
        foreach (ui_slot_skill slot in _lst_slot)
        {
            if (null != slot && null == slot._skill)
            {
                // The group is bound before the lookup. If the character object is not found, true
                // is still returned, but the slot stays empty and hidden.
                _cid = p_skill._cid;
                
                obj_container obj = mgr_obj.singleton.get_obj_by_cid(_cid);
                storage_char stor_char = null;

                if (null != obj)
                {
                    stor_char = obj._char;

                    if (null != _ui_char)
                    {
                        _ui_char.gameObject.SetActive(true);

                        // The icon and grade background are set only when the character has an
                        // atlas.
                        if (null != _spr_char_icon && null != stor_char.get_atlas())
                        {
                            _spr_char_icon.atlas = stor_char.get_atlas();
                            _spr_char_icon.spriteName = stor_char.get_icon();

                            string grade = get_grade(stor_char.get_grade());
                            if (null != _spr_grade_back)
                            {
                                _spr_grade_back.spriteName = grade;
                            }
                        }
                    }

                    //  익스클루시브 정보 넣기
                    if (p_skill.get_skill_equip() == ZENVOVIA.e_skill_equip.ACTIVE)
                    {
                        _active_skill = p_skill;
                    }

                    slot.set_info(p_skill);
                    slot.gameObject.SetActive(true);
                }
                
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Wraps each filled slot's skill in a st_group_skill, in slot order, skipping null slots and
    /// empty slots.
    /// </summary>
    public List<ZENVOVIA.st_group_skill> get_all_list()
    {
        List<ZENVOVIA.st_group_skill> lst = new List<ZENVOVIA.st_group_skill>();
        for (int i = 0; i < _lst_slot.Count; ++i)
        {
            if (null == _lst_slot[i] || null == _lst_slot[i]._skill)
                continue;

            ZENVOVIA.st_group_skill group_skill = new ZENVOVIA.st_group_skill();
            group_skill._skill = _lst_slot[i]._skill;
            lst.Add(group_skill);
        }
        return lst;
    }

    public char_skill get_active_skill()
    {
        return _active_skill;
    }

    public void set_auto_skill(bool p_val)
    {
        foreach (ui_slot_skill slot in _lst_slot)
        {
            slot.set_auto_skill(p_val);
        }
    }

    /// <summary>
    /// Maps grades 1 to 6 to background sprite names. Any other value, for example 0 or 7, returns
    /// string.Empty.
    /// </summary>
    public string get_grade(int p_val)
    {
        string grade = string.Empty;

        if (p_val == 1)
        {
            grade = "white";
        }
        else if (p_val == 2)
        {
            grade = "blue";
        }
        else if (p_val == 3)
        {
            grade = "green";
        }
        else if (p_val == 4)
        {
            grade = "puple";
        }
        else if (p_val == 5)
        {
            grade = "orange";
        }
        else if (p_val == 6)
        {
            grade = "gold";
        }

        return grade;
    }

    public void request_fill_skill_cost()
    {
        foreach (ui_slot_skill slot in _lst_slot)
        {
            slot.request_fill_skill_cost();
        }
    }

    public bool is_fill_skill_cost()
    {
        foreach (ui_slot_skill slot in _lst_slot)
        {
            // Answers from the first slot with a non-negative _cid only; later slots are not
            // consulted. The result is false when no slot has a character.
            if (slot._cid < 0)
                continue;

            return slot.is_fill_skill_cost();
        }

        return false;
    }

    public bool enable_skill_use()
    {
        if (_cid < 0)
            return false;

        obj_container obj = mgr_obj.singleton.get_obj_by_cid(_cid);
        if (null == obj)
            return false;

        // First phase: returns false on every call. The flag is raised once the applied skill is
        // active and the character reports a skill in use.
        if (false == _b_check_enable_skill)
        {
            bool active_skill = obj.is_active_skill(obj.get_apply_skill());

            //  스킬 쿨타임이 끝나고 사용 여부를 판단한지 1번이라도 했었는지.
            if (active_skill && obj.is_use_skill())
            {
                _b_check_enable_skill = true;
            }

            return false;
        }

        //  액티브스킬이 쿨이 다 돌고 판하나 늘어났을 때 쓴다.
        if (false == obj.is_use_skill())
        {
            // Second phase: returns true whenever the character no longer reports a skill in use.
            // The flag stays set, so this repeats until set_enable_skill_use(false).
            return true;
        }

        return false;
    }

    public void set_enable_skill_use(bool p_val)
    {
        _b_check_enable_skill = p_val;
    }

    public void set_force_cool(bool p_val)
    {
        foreach (ui_slot_skill slot in _lst_slot)
        {
            slot.set_force_cool(p_val);
        }
    }

    public void reqeust_hit_eff()
    {
        foreach (ui_slot_skill slot in _lst_slot)
        {
            slot.reqeust_hit_eff();
        }
    }

    public void reqeust_heal_eff()
    {
        foreach (ui_slot_skill slot in _lst_slot)
        {
            slot.reqeust_heal_eff();
        }
    }
}
