/*
 * Evaluates ordered lists of skill conditions for one owner object to decide whether a skill or AI
 * step applies, which targets it picks, and which skill, buff or AI state to record. check_skill
 * and check_ai run check_codi over one of two lists. Each top-level condition runs its own test,
 * which builds or narrows the shared _lst_select, then recurses through check_sub over its child
 * conditions, and the first full match writes its ids through set_condi_result. Callers then read
 * the winner with selec_target and pass the recorded state to the owner with apply_condi_result,
 * which also clears the ids. _lst_select, _lst_temp and the result fields are instance state
 * shared by every step, so a check's picks and ids stay in place until a later check or apply
 * changes them.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


/// <summary>
/// One instance evaluates conditions for a single owner. Every check and comparer reads _owner, so
/// it must be assigned before any of them runs.
/// </summary>
public class skill_checker : MonoBehaviour
{
    public skill_condi _sel_condi = null;
    /// <summary>
    /// Object whose side, targets, hp, agro and AI state the conditions read; the distance
    /// comparers measure from its position.
    /// </summary>
    public obj_container _owner = null;
    /// <summary>
    /// Last target returned by selec_target; check_codi resets it to null at the start of each
    /// evaluation of a non-empty list.
    /// </summary>
    public obj_container _select = null;
    public char_skill _skill = null;
    public ZENVOVIA.e_skill_equip _e_type = ZENVOVIA.e_skill_equip.Q;

    /// <summary>
    /// Conditions evaluated by check_skill, tried in list order; the first one that matches ends
    /// the check.
    /// </summary>
    public List<skill_condi> _lst_condi = new List<skill_condi>();
    /// <summary>
    /// Conditions evaluated by check_ai, with the same first-match order.
    /// </summary>
    public List<skill_condi> _lst_condi_ai = new List<skill_condi>();

    public int _view_skill_id = 0;
    public string _view_skill_name = string.Empty;

    /// <summary>
    /// Candidate targets built by the condition tests. Within one check it carries over from
    /// condition to condition, and selec_target reads its first entry afterwards.
    /// </summary>
    public List<obj_container> _lst_select = new List<obj_container>();
    /// <summary>
    /// Scratch list used to filter _lst_select in the _e_condi_selected branches; it is cleared
    /// before each use.
    /// </summary>
    public List<obj_container> _lst_temp = new List<obj_container>();
   
    /// <summary>
    /// Scratch vectors overwritten on every distance comparison; they carry nothing between calls.
    /// </summary>
    private Vector3 _v_base = Vector3.zero;
    private Vector3 _v_comp  = Vector3.zero;

    /// <summary>
    /// Result of the last match. NullStateID, 0 and false mean nothing was set. set_condi_result
    /// writes only non-empty values, and apply_condi_result clears the three ids.
    /// </summary>
    public StateID _state_id = StateID.NullStateID;
    public int _buff_id = 0;
    public int _skill_id = 0;
    /// <summary>
    /// Matches and copies only ever set this to true. check_skill resets it to false; check_ai and
    /// apply_condi_result do not.
    /// </summary>
    public bool _sub_skill = false;


    public bool _b_heal_skill = false;


    /// <summary>
    /// Comparer for List.Sort that orders by distance from the owner along the x axis only, nearest
    /// first. y and z are zeroed on both sides. For example, owner x=2, left x=5 and right x=-1
    /// give 3 and 3 and return 0, while left x=3 would return -1.
    /// </summary>
    public int compare_dist_ascending(obj_container _left, obj_container _right)
    {
        // The owner transform is fetched before the null test, so _owner must be set even when an
        // entry is null.
        Transform tf_owner = _owner.get_tf();

        // A null entry compares equal to anything, so nulls stay wherever the sort leaves them;
        // the select methods skip them afterwards.
        if (_right == null || _left == null) return 0;

        _v_base = tf_owner.position;
        _v_base.y = 0;
        _v_base.z = 0;

        _v_comp = _left.get_pos();
        _v_comp.y = 0;
        _v_comp.z = 0;
        float dist_l = Vector3.Distance(_v_base, _v_comp);

        _v_comp = _right.get_pos();
        _v_comp.y = 0;
        _v_comp.z = 0;
        float dist_r = Vector3.Distance(_v_base, _v_comp);

        // Returning 1 when left is farther moves farther objects toward the end of the list.
        if (dist_l > dist_r)
            return 1;
        else if (dist_l < dist_r)
            return -1;
        else
            return 0;
    } // compare_dist_ascending


    /// <summary>
    /// Mirror of compare_dist_ascending: the same x-only distance, with the signs swapped so the
    /// farthest object sorts first.
    /// </summary>
    public int compare_dist_descending(obj_container _left, obj_container _right)
    {
        Transform tf_owner = _owner.get_tf();

        if (_right == null || _left == null) return 0;

        _v_base = tf_owner.position;
        _v_base.y = 0;
        _v_base.z = 0;

        _v_comp = _left.get_pos();
        _v_comp.y = 0;
        _v_comp.z = 0;
        float dist_l = Vector3.Distance(_v_base, _v_comp);

        _v_comp = _right.get_pos();
        _v_comp.y = 0;
        _v_comp.z = 0;
        float dist_r = Vector3.Distance(_v_base, _v_comp);

        // A nearer left returns 1. With owner x=0, left x=2 and right x=7, the right object sorts
        // ahead.
        if (dist_l < dist_r)
            return 1;
        else if (dist_l > dist_r)
            return -1;
        else
            return 0;
    } // compare_dist_descending

    /// <summary>
    /// Orders by raw get_hp value, lowest first, so after sorting _lst_select, selec_target returns
    /// the lowest-hp candidate. Null entries compare equal.
    /// </summary>
    public int compare_hp_ascending(obj_container _left, obj_container _right)
    {
        if (_right == null || _left == null) return 0;

        int i_left = _left.get_hp();
        int i_right = _right.get_hp();


        // Example: hp 80, 20, 50 sorts to 20, 50, 80.
        if (i_left > i_right)
            return 1;                    
        else if (i_left < i_right)
            return -1;
        else
           return 0;
    } // compare_hp_ascending

    /// <summary>
    /// Orders by raw get_hp, highest first, so hp 80, 20, 50 sorts to 80, 50, 20.
    /// </summary>
    public int compare_hp_descending(obj_container _left, obj_container _right)
    {
        if (_right == null || _left == null) return 0;

        int i_left = _left.get_hp();
        int i_right = _right.get_hp();


        if (i_left < i_right)
            return 1;
        else if (i_left > i_right)
            return -1;
        else
            return 0;
    } // compare_hp_descending

    /// <summary>
    /// Returns the nearest object in p_lst by x distance that is alive and lockable. It returns
    /// null when the list is empty or nothing qualifies. The sort reorders the caller's list in
    /// place; in check_codi and check_sub that list is the manager's own side list.
    /// </summary>
    public obj_container selec_target_ascending(ref List<obj_container> p_lst)
    {
        obj_container obj = null;
        if (p_lst.Count == 0) return null;

        p_lst.Sort(compare_dist_ascending);

        bool b = false;

        obj_container select = null;

        for (int i = 0; i < p_lst.Count; ++i)
        {
            obj = p_lst[i];
            if (null == obj) continue;
            if (obj.is_dead()) continue;

            // Skips null entries, dead objects, and any object whose is_enable_lock for the owner
            // returns null. The first survivor in sorted order is the nearest usable one.
            if(null == obj.is_enable_lock(_owner)) continue;

            select = obj;
            break;

        }

        // Null here means every entry was skipped.
        return select;

    } // selec_target_ascending

    /// <summary>
    /// Same as selec_target_ascending, but sorted farthest first, so it returns the farthest alive,
    /// lockable object.
    /// </summary>
    public obj_container selec_target_descending(ref List<obj_container> p_lst)
    {
        obj_container obj = null;
        if (p_lst.Count == 0) return null;

        p_lst.Sort(compare_dist_descending);

        bool b = false;
        obj_container select = null;

        for (int i = 0; i < p_lst.Count; ++i)
        {
            obj = p_lst[i];
            if (null == obj) continue;
            if (obj.is_dead()) continue;
            if (null == obj.is_enable_lock(_owner)) continue;

            select = obj;
            break;

        }

        return select;

    } // selec_target_descending


    // check weapon ai.
    public bool check_ai()
    {
        // Runs the AI condition list. It leaves _sub_skill as it was, so a true value from an
        // earlier match can carry into this check.
        return check_codi(ref _lst_condi_ai);

    } // check_ai 

    // check weapon skill.
    public bool check_skill()
    {
        // Cleared here so that only this run's matches can set it.
        _sub_skill = false;
        return check_codi(ref _lst_condi);

    } // check_skill 


    /// <summary>
    /// Tries each top-level condition in order. A condition matches when its own test passes and
    /// check_sub over its children returns true. On the first match, the children's results are
    /// written first, inside check_sub, and then this condition's, so a non-empty id on the parent
    /// overrides a child's. Returns false when nothing matches or the list is empty.
    /// </summary>
    public bool check_codi(ref List<skill_condi> p_lst)
    {
        // Result ids are reset even for an empty list, but the picks are only cleared when the
        // list has entries.
        _state_id = StateID.NullStateID;
        _buff_id = 0;
        _skill_id = 0;

        int i_cnt = p_lst.Count;
        if (i_cnt == 0) return false;

        // Picks are not cleared between conditions. Branches that only append leave a failed
        // condition's picks in _lst_select for the next condition to see.
        _lst_select.Clear();
        _select = null;

        for (int i = 0; i < i_cnt; ++i)
        {

            skill_condi condi = p_lst[i];

            // _e_step has no test of its own and matches whenever a child chain matches. A step
            // with no children always matches, because check_sub returns true for an empty list.
            if (condi._condi == skill_condi.e_condi._e_step)
            {
                bool b = check_sub(condi);
                if (b)
                {
                    set_condi_result(condi);
                    return true;
                }
            }
            else if (condi._condi == skill_condi.e_condi._e_auto)
            {
                bool b = false;

                // Matches when the flag equals the owner's auto mode, so _b_value false selects
                // manual mode; no target is added.
                if (condi._b_value == _owner.is_auto_skill())
                {
                    b = true;
                }

                if (b == false) continue;

                b = check_sub(condi);
                if (b)
                {
                    set_condi_result(condi);
                    return true;
                }
            }
            else if (condi._condi == skill_condi.e_condi._e_auto_manual)
            {
                bool b = false;


                // Requires auto mode and a manual target. At this top level the manual target is
                // not added to _lst_select, whereas the version in check_sub adds it.
                if (_owner.is_auto_skill() && (_owner.get_manual_target() != null))
                {
                    b = true;
                }


                if (b == false) continue;

                b = check_sub(condi);
                if (b)
                {
                    set_condi_result(condi);
                    return true;
                }
            }
            else if (condi._condi == skill_condi.e_condi._e_hold_auto_manual)
            {
                bool b = false;

                // Passes while the owner's _t_auto_cur_manual_sel is at most _value_a, adding the
                // manual target if there is one. It still passes when there is no manual target.
                if (_owner._t_auto_cur_manual_sel <= condi._value_a)
                {
                    if (_owner.get_manual_target() != null)
                        _lst_select.Add(_owner.get_manual_target());
                    b = true;
                }

                // Once the value exceeds _value_a, the owner's manual target is cleared as a side
                // effect and the loop moves on to the next condition.
                if (b == false)
                    _owner.set_manual_target(null);
                else
                {
                    b = check_sub(condi);
                    if (b)
                    {
                        set_condi_result(condi);
                        return true;
                    }
                }
            }
            else if (condi._condi == skill_condi.e_condi._e_agro_full)
            {
                bool b = false;
                // Needs the top agro entry to be flagged full and its cid to resolve to an object
                // in the manager; that object is appended to _lst_select.
                agro_info at_info = _owner.get_top_agro_info();

                if (at_info != null)
                {
                    if (at_info._b_full)
                    {
                        // If the cid no longer resolves to an object, the condition fails and
                        // nothing is appended.
                        obj_container obj = mgr_obj.singleton.get_obj_by_cid(at_info._cid);
                        if (null != obj)
                        {
                            _lst_select.Add(obj);
                            b = true;
                        }
                    }
                }

                if (b == false) continue;

                b = check_sub(condi);
                if (b)
                {
                    set_condi_result(condi);
                    return true;
                }
            }

            else if (condi._condi == skill_condi.e_condi._e_last_hitter)
            {
                bool b = false;
                // Appends the owner's last hitter, if any, without clearing earlier picks.
                obj_container at_obj = _owner.get_last_hitter();

                if (at_obj != null)
                {
                    _lst_select.Add(at_obj);
                    b = true;
                }

                if (b == false) continue;

                b = check_sub(condi);
                if (b)
                {
                    set_condi_result(condi);
                    return true;
                }
            }
            else if (condi._condi == skill_condi.e_condi._e_agro_top)
            {
                bool b = false;
                // Like _e_agro_full, but takes the top agro entry whether or not it is full.
                agro_info at_info = _owner.get_top_agro_info();

                if (at_info != null)
                {
                    obj_container obj = mgr_obj.singleton.get_obj_by_cid(at_info._cid);
                    if (null != obj)
                    {
                        _lst_select.Add(obj);
                        b = true;
                    }
                }

                if (b == false) continue;

                b = check_sub(condi);
                if (b)
                {
                    set_condi_result(condi);
                    return true;
                }
            }

            else if (condi._condi == skill_condi.e_condi._e_class)
            {
                // Selects by class and dead state. _target chooses the pool: the owner, the
                // opposing side, the owner's side, the current _lst_select, or otherwise the
                // owner's current target.
                List<obj_container> lst_target = null;
                bool b = false;
                _lst_temp.Clear();

                if (condi._target == skill_condi.e_target._e_self)
                {
  
                    // Both the class and the dead flag must match, so _b_dead true looks for dead
                    // objects of that class.
                    if (_owner.get_class() == condi._value_class && _owner.is_dead() == condi._b_dead)
                    {
                        _lst_select.Add(_owner);
                        b = true;
                    }
                }
                else if (condi._target == skill_condi.e_target._e_enemy)
                {
                    // Sides are relative to the owner. An owner on _e_enemy treats the manager's
                    // friend list as its enemies; any other owner uses the enemy list.
                    if (_owner.get_friend_ship() == e_friendship._e_enemy)
                        lst_target = mgr_obj.singleton._lst_friend;
                    else
                        lst_target = mgr_obj.singleton._lst_enemy;

                    // Every match on that side is appended after any earlier picks, so several
                    // objects can be selected.
                    foreach (obj_container obj in lst_target)
                    {

                        if (obj.get_class() == condi._value_class && obj.is_dead() == condi._b_dead)
                        {
                            _lst_select.Add(obj);
                            b = true;
                        }
                    }
                }

                else if (condi._target == skill_condi.e_target._e_party)
                {
                    // The owner's side is the mirror choice: the enemy list for an _e_enemy owner,
                    // the friend list otherwise.
                    if (_owner.get_friend_ship() == e_friendship._e_enemy)
                        lst_target = mgr_obj.singleton._lst_enemy;
                    else
                        lst_target = mgr_obj.singleton._lst_friend;

                    foreach (obj_container obj in lst_target)
                    {
                        if (obj.get_class() == condi._value_class && obj.is_dead() == condi._b_dead)
                        {
                            _lst_select.Add(obj);
                            b = true;
                        }
                    }

                }
                else if (condi._target == skill_condi.e_target._e_condi_selected)
                {
                    // Filters the existing picks through _lst_temp. If none match, _lst_select is
                    // left as it was and the condition fails.
                    foreach (obj_container obj in _lst_select)
                    {
                        if (obj.get_class() == condi._value_class && obj.is_dead() == condi._b_dead)
                        {
                            _lst_temp.Add(obj);
                            b = true;
                        }
                    }
                    if (b == true)
                    {
                        // The filtered entries are copied back, so _lst_select stays the same list
                        // object.
                        _lst_select.Clear();
                        _lst_select.AddRange(_lst_temp);
                    }

                }
                else
                {
                    // Any other _target value tests only the owner's current target.
                    obj_container obj = _owner.get_target();
                    if (obj != null && obj.get_class() == condi._value_class && obj.is_dead() == condi._b_dead)
                    {
                        _lst_select.Add(obj);
                        b = true;
                    }
                }


                if (b == false) continue;

                b = check_sub(condi);
                if (b)
                {
                    set_condi_result(condi);
                    return true;
                }

            }
            else if (condi._condi == skill_condi.e_condi._e_hp)
            {
                // Selects by hp compared with _value_a through check_value. It uses
                // calc_hp_percent when _b_percent is set and get_hp otherwise; _value_a is cast to
                // int before the comparison.
                List<obj_container> lst_target = null;
                bool b = false;
                _lst_temp.Clear();
                int i_hp = 0;

                if (condi._target == skill_condi.e_target._e_self)
                {
                    if (condi._b_percent)
                        i_hp = _owner.calc_hp_percent();
                    else
                        i_hp = _owner.get_hp();

                    // The self test appends the owner without clearing earlier picks.
                    if (condi.check_value(i_hp, (int)condi._value_a)
                        && condi._b_dead == _owner.is_dead())
                    {
                        _lst_select.Add(_owner);
                        b = true;
                    }
                }
                else if (condi._target == skill_condi.e_target._e_enemy)
                {
                    // Enemy and party hp tests replace the picks with every matching object on
                    // that side.
                    _lst_select.Clear();

                    if (_owner.get_friend_ship() == e_friendship._e_enemy)
                        lst_target = mgr_obj.singleton._lst_friend;
                    else
                        lst_target = mgr_obj.singleton._lst_enemy;

                    foreach (obj_container obj in lst_target)
                    {
                        if (condi._b_percent)
                            i_hp = obj.calc_hp_percent();
                        else
                            i_hp = obj.get_hp();

                        if (condi.check_value(i_hp, (int)condi._value_a)
                            && condi._b_dead == obj.is_dead())
                        {
                            _lst_select.Add(obj);
                            b = true;
                        }
                    }
                }
                else if (condi._target == skill_condi.e_target._e_party)
                {
                    _lst_select.Clear();

                    if (_owner.get_friend_ship() == e_friendship._e_enemy)
                        lst_target = mgr_obj.singleton._lst_enemy;
                    else
                        lst_target = mgr_obj.singleton._lst_friend;

                    foreach (obj_container obj in lst_target)
                    {
                        if (condi._b_percent)
                            i_hp = obj.calc_hp_percent();
                        else
                            i_hp = obj.get_hp();

                        if (condi.check_value(i_hp, (int)condi._value_a)
                            && condi._b_dead == obj.is_dead())
                        {
                            _lst_select.Add(obj);
                            b = true;
                        }
                    }

                }
                else if (condi._target == skill_condi.e_target._e_condi_selected)
                {

                    // Sort operators on _e_condi_selected do not filter. They reorder the current
                    // picks by raw get_hp, without regard to _b_percent, and pass whenever there
                    // is at least one pick, so selec_target then returns the highest or lowest.
                    if (condi._op == skill_condi.e_operator._e_sort_descending)
                    {
                        if (_lst_select.Count > 0)
                        {
                            _lst_select.Sort(compare_hp_descending);
                            b = true;
                        }
                    }
                    else if (condi._op == skill_condi.e_operator._e_sort_ascending)
                    {
                        if (_lst_select.Count > 0)
                        {
                            _lst_select.Sort(compare_hp_ascending);
                            b = true;
                        }
                    }
                    else
                    {
                        // Any other operator keeps only picks whose hp passes check_value and
                        // whose dead state matches. With no survivors the picks stay as they were
                        // and the condition fails.
                        foreach (obj_container obj in _lst_select)
                        {
                            if (condi._b_percent)
                                i_hp = obj.calc_hp_percent();
                            else
                                i_hp = obj.get_hp();

                            if (condi.check_value(i_hp, (int)condi._value_a)
                                && condi._b_dead == obj.is_dead())
                            {
                                _lst_temp.Add(obj);
                                b = true;
                            }

                        }
                        if (b == true)
                        {
                            _lst_select.Clear();
                            _lst_select.AddRange(_lst_temp);
                        }
                    }

                }
                else
                {

                }

                // An unhandled _target leaves b false, so the condition is skipped.
                if (b == false) continue;

                b = check_sub(condi);
                if (b)
                {
                    set_condi_result(condi);
                    return true;
                }

            }
            else if (condi._condi == skill_condi.e_condi._e_selected_target)
            {
                bool b = false;
                // Tests the owner's current target. With _b_value true, the target must exist and
                // match the dead flag, and for _e_enemy or _e_party it must differ from or share
                // the owner's friendship. It then becomes the only pick.
                obj_container obj = _owner.get_target();
                if (condi._b_value)
                {
                    if (obj != null)
                    {
                        if (condi._target == skill_condi.e_target._e_enemy)
                        {
                            if (obj.get_friend_ship() != _owner.get_friend_ship()
                                && obj.is_dead() == condi._b_dead)
                            {
                                _lst_select.Clear();
                                _lst_select.Add(obj);
                                b = true;
                            }
                        }
                        else if (condi._target == skill_condi.e_target._e_party)
                        {
                            if (obj.get_friend_ship() == _owner.get_friend_ship()
                                && obj.is_dead() == condi._b_dead)
                            {
                                _lst_select.Clear();
                                _lst_select.Add(obj);
                                b = true;
                            }
                        }
                        else
                        {
                            if (obj.is_dead() == condi._b_dead)
                            {
                                _lst_select.Clear();
                                _lst_select.Add(obj);
                                b = true;
                            }
                        }
                    }
                }
                else
                {
                    // With _b_value false, the condition passes only when the owner has no target,
                    // and _lst_select is left as it was.
                    if (obj == null)
                        b = true;
                }


                if (b == false) continue;

                b = check_sub(condi);
                if (b)
                {
                    set_condi_result(condi);
                    return true;
                }
            }
            else if (condi._condi == skill_condi.e_condi._e_death)
            {
                // Selects by dead state, compared with _b_value rather than _b_dead.
                List<obj_container> lst_target = null;
                bool b = false;
                _lst_temp.Clear();
                int i_id = 0;
                if (condi._target == skill_condi.e_target._e_self)
                {
                    // The self case clears the picks even when the owner's state does not match.
                    _lst_select.Clear();

                    if (_owner.is_dead() == condi._b_value)
                    {
                        _lst_select.Add(_owner);
                        b = true;
                    }
                }
                else if (condi._target == skill_condi.e_target._e_enemy)
                {
                    _lst_select.Clear();

                    if (_owner.get_friend_ship() == e_friendship._e_enemy)
                        lst_target = mgr_obj.singleton._lst_friend;
                    else
                        lst_target = mgr_obj.singleton._lst_enemy;

                    foreach (obj_container obj in lst_target)
                    {
                        if (obj.is_dead() == condi._b_value)
                        {
                            _lst_select.Add(obj);
                            b = true;
                        }
                    }
                }
                else if (condi._target == skill_condi.e_target._e_party)
                {
                    _lst_select.Clear();

                    if (_owner.get_friend_ship() == e_friendship._e_enemy)
                        lst_target = mgr_obj.singleton._lst_enemy;
                    else
                        lst_target = mgr_obj.singleton._lst_friend;

                    foreach (obj_container obj in lst_target)
                    {
                        if (obj.is_dead() == condi._b_value)
                        {
                            _lst_select.Add(obj);
                            b = true;
                        }
                    }

                }
                else if (condi._target == skill_condi.e_target._e_condi_selected)
                {
                    // Keeps picks whose dead state equals _b_value; this top-level version also
                    // logs each kept object with the owner's cid.
                    foreach (obj_container obj in _lst_select)
                    {

                        if (obj.is_dead() == condi._b_value)
                        {
                            UnityEngine.Debug.Log(string.Format(" *************** avatar cid {0} , {1}, {2}, {3}, {4} ",
                                _owner.get_cid(), condi._condi, condi._b_value, obj.get_cid(), obj.is_dead()));

                            _lst_temp.Add(obj);
                            b = true;
                        }
                    }
                    if (b == true)
                    {
                        _lst_select.Clear();
                        _lst_select.AddRange(_lst_temp);
                    }
                }

                if (b == false) continue;

                b = check_sub(condi);
                if (b)
                {
                    set_condi_result(condi);
                    return true;
                }

            }
            else if (condi._condi == skill_condi.e_condi._e_distance)
            {
                // Chooses opposing-side targets by distance; _lst_select is always cleared first,
                // whatever the operator.
                bool b = false;
                List<obj_container> lst_target = null;
                obj_container selected = null;
                _lst_select.Clear();

                if (_owner.get_friend_ship() == e_friendship._e_enemy)
                    lst_target = mgr_obj.singleton._lst_friend;
                else
                    lst_target = mgr_obj.singleton._lst_enemy;


                // Sort operators pick the farthest or nearest alive, lockable opponent by x
                // distance. b is set even when nothing qualifies, so the condition can pass with
                // an empty _lst_select, and selec_target then returns null.
                if (condi._op == skill_condi.e_operator._e_sort_descending)
                {
                    selected = selec_target_descending(ref lst_target);
                    if (null != selected)
                    {
                        _lst_select.Clear();
                        _lst_select.Add(selected);
                    }
                    b = true;

                }
                else if (condi._op == skill_condi.e_operator._e_sort_ascending)
                {
                    // The ascending pick is the opponent with the smallest x distance from the
                    // owner.
                    selected = selec_target_ascending(ref lst_target);
                    if (null != selected)
                    {
                        _lst_select.Clear();
                        _lst_select.Add(selected);
                    }
                    b = true;
                }
                else
                {
                    // Otherwise the owner's current target is measured by full 3D distance, unlike
                    // the x-only sort, and nothing is added to _lst_select.
                    obj_container obj = _owner.get_target();
                    if (obj != null)
                    {
                        Vector3 v = obj.get_tf().position - _owner.get_tf().position;

                        // With _b_skill_dist, the limit is get_max() of the owner's selected
                        // skill, and the test fails when no skill is selected.
                        if (condi._b_skill_dist)
                        {
                            char_skill char_sk = _owner.get_select_skill();

                            if(null != char_sk)
                            {
                                if (condi.check_value(v.magnitude, char_sk.get_max()))
                                {
                                    b = true;
                                }

                            }                        
                        }
                        else
                        {

                            // Without _b_skill_dist, the fixed limit _value_a is used.
                            if (condi.check_value(v.magnitude, condi._value_a))
                            {
                                b = true;
                            }
                        }

                    }
                }


                if (b == false) continue;

                b = check_sub(condi);
                if (b)
                {
                    set_condi_result(condi);
                    return true;
                }

            }
            else if (condi._condi == skill_condi.e_condi._e_manual_target)
            {
                bool b = false;
                bool b_enable = false;
                // With no manual target, the condition is skipped at once.
                obj_container selected = _owner.get_manual_target();
                if (selected == null) continue;

                // The _e_self case sets nothing, so a self manual-target condition never matches.
                if (condi._target == skill_condi.e_target._e_self)
                {

                }

                else if (condi._target == skill_condi.e_target._e_enemy)
                {
                    // Enemy requires the dead flag to match and is_enemy to be true; party
                    // requires the same dead flag with is_enemy false.
                    if (selected.is_dead() == condi._b_dead)
                    {
                        if(_owner.is_enemy(selected))
                            b = true;
                    }
                }
                else if (condi._target == skill_condi.e_target._e_party)
                {
                    if (selected.is_dead() == condi._b_dead)
                    {
                        if (_owner.is_enemy(selected) == false)
                            b = true;
                    }
                }
                else if (condi._target == skill_condi.e_target._e_condi_selected)
                {
                    if (selected.is_dead() == condi._b_dead)
                            b = true;
                }
                else
                {
                    if (selected.is_dead() == condi._b_dead)
                        b = true;
                }

                if (b == false) continue;

                // After a match, the manual target becomes the only pick before the children are
                // checked.
                _lst_select.Clear();
                _lst_select.Add(selected);

                b = check_sub(condi);
                if (b)
                {
                    set_condi_result(condi);
                    return true;
                }
            }
            else if (condi._condi == skill_condi.e_condi._e_friendship)
            {
                List<obj_container> lst_target = null;
                bool b = false;
                _lst_temp.Clear();
                int i_id = 0;
                // Self appends the owner without clearing and always passes.
                if (condi._target == skill_condi.e_target._e_self)
                {
                    _lst_select.Add(_owner);
                    b = true;
                }
                else if (condi._target == skill_condi.e_target._e_enemy)
                {
                    _lst_select.Clear();

                    if (_owner.get_friend_ship() == e_friendship._e_enemy)
                        lst_target = mgr_obj.singleton._lst_friend;
                    else
                        lst_target = mgr_obj.singleton._lst_enemy;

                    // Enemy and party select every object on that side whose dead state equals
                    // _b_dead, replacing earlier picks.
                    foreach (obj_container obj in lst_target)
                    {
                        if (condi._b_dead == obj.is_dead())
                        {
                            _lst_select.Add(obj);
                            b = true;
                        }
                    }
                }
                else if (condi._target == skill_condi.e_target._e_party)
                {
                    _lst_select.Clear();

                    if (_owner.get_friend_ship() == e_friendship._e_enemy)
                        lst_target = mgr_obj.singleton._lst_enemy;
                    else
                        lst_target = mgr_obj.singleton._lst_friend;

                    foreach (obj_container obj in lst_target)
                    {
                        if (condi._b_dead == obj.is_dead())
                        {
                            _lst_select.Add(obj);
                            b = true;
                        }
                    }

                }
                else if (condi._target == skill_condi.e_target._e_condi_selected)
                {
                }

                // _e_condi_selected leaves b false, so that target never matches here.
                if (b == false) continue;

                b = check_sub(condi);
                if (b)
                {
                    set_condi_result(condi);
                    return true;
                }
            }
            else
            {
            }

        }


        // No condition matched. The ids stay at the values reset above, while _lst_select keeps
        // whatever the failed conditions left.
        return false;


    } // check_codi


    /// <summary>
    /// Merges another checker's result into this one by the same rule as set_condi_result. Only
    /// positive ids, a non-null state and a true _sub_skill overwrite, so an empty result never
    /// erases a value here.
    /// </summary>
    public void copy_result_from_checker(skill_checker p_checker)
    {
        if (p_checker._skill_id > 0)
        {
            _skill_id = p_checker._skill_id;
        }

        if (p_checker._buff_id > 0)
        {
            _buff_id = p_checker._buff_id;
        }

        if (p_checker._state_id != StateID.NullStateID)
        {
            _state_id = p_checker._state_id;
        }

        if (p_checker._sub_skill)
        {
            _sub_skill = p_checker._sub_skill;
        }


    } // copy_result_from_checker


    /// <summary>
    /// Writes a condition's non-empty results into the checker. check_sub calls this for the
    /// matching child before check_codi calls it for the parent. With child skill 5 and parent
    /// skill 0 the result is 5; with parent skill 7 it becomes 7.
    /// </summary>
    public void set_condi_result(skill_condi p_condi)
    {
        if (p_condi._skill_id > 0)
        {
            _skill_id = p_condi._skill_id;
        }

        if (p_condi._buff_id > 0)
        {
            _buff_id = p_condi._buff_id;
        }

        if (p_condi._state_id != StateID.NullStateID)
        {
            _state_id = p_condi._state_id;
        }

        if (p_condi._sub_skill)
        {
            _sub_skill = p_condi._sub_skill;
        }


    } // set_condi_result


    public void apply_condi_result()
    {

        if (_skill_id > 0)
        {
        }

        if (_buff_id > 0)
        {
        }

        // Passes the recorded state to the owner's AI, falling back to StateID.ai_targeting when
        // no condition set a state.
        if (_state_id != StateID.NullStateID)
        {
            _owner.change_state_ai(_state_id);
        }
        else
        {
            _owner.change_state_ai(StateID.ai_targeting);
        }

        // The ids are cleared after applying, so a second call without a new match switches to
        // ai_targeting; _sub_skill is not reset here.
        _skill_id = 0;
        _buff_id = 0;
        _state_id = StateID.NullStateID;


    } // apply_condi_result

    /// <summary>
    /// Returns the first pick in _lst_select and stores it in _select, or null for an empty list.
    /// The order is whatever the last matched conditions left, such as an hp sort or a single
    /// distance pick.
    /// </summary>
    public obj_container selec_target()
    {

        _select = null;        

        if (_lst_select.Count == 0) return null;

        _select = _lst_select[0];






        return _select;

    } // selec_target



    /// <summary>
    /// Applies the same dispatch as check_codi to p_condi's children, recursing to any depth. It
    /// returns true on the first child chain that matches. It does not reset the result fields or
    /// _lst_select, so children see and refine the parent's picks.
    /// </summary>
    public bool check_sub(skill_condi p_condi)
    {

        int i_cnt = p_condi._lst_condi.Count;
        // With no children, the parent's own test alone decides the match.
        if (i_cnt == 0) return true;


        for (int i = 0; i < i_cnt; ++i)
        {
            skill_condi condi = p_condi._lst_condi[i];

            // A child step passes only through its own children, so nested steps act as
            // alternatives tried in order.
            if (condi._condi == skill_condi.e_condi._e_step)
            {
                bool b = check_sub(condi);
                if (b)
                {
                    set_condi_result(condi);
                    return true;
                }
            }
            else if (condi._condi == skill_condi.e_condi._e_auto)
            {
                bool b = false;

                // Passes on the auto-mode flag alone, as at the top level.
                if (condi._b_value == _owner.is_auto_skill())
                {
                    b = true;
                }

                if (b == false) continue;

                b = check_sub(condi);
                if (b)
                {
                    set_condi_result(condi);
                    return true;
                }
            }
            else if (condi._condi == skill_condi.e_condi._e_auto_manual)
            {
                bool b = false;

                // Unlike the top-level version, this one appends the manual target to the picks
                // when auto mode and a manual target are both present.
                if (_owner.is_auto_skill() && (_owner.get_manual_target() != null))
                {
                    _lst_select.Add(_owner.get_manual_target());
                    b = true;
                }

                if (b == false) continue;

                b = check_sub(condi);
                if (b)
                {
                    set_condi_result(condi);
                    return true;
                }
            }
            else if (condi._condi == skill_condi.e_condi._e_hold_auto_manual)
            {
                bool b = false;

                // Same window test as in check_codi, including clearing the owner's manual target
                // once _t_auto_cur_manual_sel exceeds _value_a.
                if (_owner._t_auto_cur_manual_sel <= condi._value_a)
                {
                    if (_owner.get_manual_target() != null)
                        _lst_select.Add(_owner.get_manual_target());
                    b = true;
                }

                if (b == false)
                    _owner.set_manual_target(null);
                else
                {
                    b = check_sub(condi);
                    if (b)
                    {
                        set_condi_result(condi);
                        return true;
                    }
                }
            }
            else if (condi._condi == skill_condi.e_condi._e_agro_full)
            {
                bool b = false;
                // Agro, last-hitter and agro-top children append to the parent's picks without
                // clearing them.
                agro_info at_info = _owner.get_top_agro_info();

                if (at_info != null)
                {
                    if (at_info._b_full)
                    {
                        obj_container obj = mgr_obj.singleton.get_obj_by_cid(at_info._cid);
                        if (null != obj)
                        {
                            _lst_select.Add(obj);
                            b = true;
                        }
                    }
                }

                if (b == false) continue;

                b = check_sub(condi);
                if (b)
                {
                    set_condi_result(condi);
                    return true;
                }
            }

            else if (condi._condi == skill_condi.e_condi._e_last_hitter)
            {
                bool b = false;
                obj_container at_obj = _owner.get_last_hitter();

                if (at_obj != null)
                {
                    _lst_select.Add(at_obj);
                    b = true;
                }

                if (b == false) continue;

                b = check_sub(condi);
                if (b)
                {
                    set_condi_result(condi);
                    return true;
                }
            }
            else if (condi._condi == skill_condi.e_condi._e_agro_top)
            {
                bool b = false;
                agro_info at_info = _owner.get_top_agro_info();

                if (at_info != null)
                {
                    obj_container obj = mgr_obj.singleton.get_obj_by_cid(at_info._cid);
                    if (null != obj)
                    {
                        _lst_select.Add(obj);
                        b = true;
                    }
                }

                if (b == false) continue;

                b = check_sub(condi);
                if (b)
                {
                    set_condi_result(condi);
                    return true;
                }
            }

            else if (condi._condi == skill_condi.e_condi._e_class)
            {
                // Class children work as at the top level; _e_condi_selected here narrows whatever
                // the parent condition selected.
                List<obj_container> lst_target = null;
                bool b = false;
                _lst_temp.Clear();

                if (condi._target == skill_condi.e_target._e_self)
                {

                    if (_owner.get_class() == condi._value_class && _owner.is_dead() == condi._b_dead)
                    {
                        _lst_select.Add(_owner);
                        b = true;
                    }
                }
                else if (condi._target == skill_condi.e_target._e_enemy)
                {
                    // Same owner-relative side choice: an _e_enemy owner targets the friend list.
                    if (_owner.get_friend_ship() == e_friendship._e_enemy)
                        lst_target = mgr_obj.singleton._lst_friend;
                    else
                        lst_target = mgr_obj.singleton._lst_enemy;

                    foreach (obj_container obj in lst_target)
                    {

                        if (obj.get_class() == condi._value_class && obj.is_dead() == condi._b_dead)
                        {
                            _lst_select.Add(obj);
                            b = true;
                        }
                    }
                }

                else if (condi._target == skill_condi.e_target._e_party)
                {
                    if (_owner.get_friend_ship() == e_friendship._e_enemy)
                        lst_target = mgr_obj.singleton._lst_enemy;
                    else
                        lst_target = mgr_obj.singleton._lst_friend;

                    foreach (obj_container obj in lst_target)
                    {
                        if (obj.get_class() == condi._value_class && obj.is_dead() == condi._b_dead)
                        {
                            _lst_select.Add(obj);
                            b = true;
                        }
                    }

                }
                else if (condi._target == skill_condi.e_target._e_condi_selected)
                {
                    foreach (obj_container obj in _lst_select)
                    {
                        if (obj.get_class() == condi._value_class && obj.is_dead() == condi._b_dead)
                        {
                            _lst_temp.Add(obj);
                            b = true;
                        }
                    }
                    if (b == true)
                    {
                        _lst_select.Clear();
                        _lst_select.AddRange(_lst_temp);
                    }

                }
                else
                {
                    obj_container obj = _owner.get_target();
                    if (obj != null && obj.get_class() == condi._value_class && obj.is_dead() == condi._b_dead)
                    {
                        _lst_select.Add(obj);
                        b = true;
                    }
                }


                if (b == false) continue;

                b = check_sub(condi);
                if (b)
                {
                    set_condi_result(condi);
                    return true;
                }

            }
            else if (condi._condi == skill_condi.e_condi._e_hp)
            {
                // Hp children follow the top-level rules: enemy and party targets replace the
                // parent's picks, and self appends the owner.
                List<obj_container> lst_target = null;
                bool b = false;
                _lst_temp.Clear();
                int i_hp = 0;

                if (condi._target == skill_condi.e_target._e_self)
                {
                    if(condi._b_percent)
                        i_hp = _owner.calc_hp_percent();
                    else
                        i_hp = _owner.get_hp();

                    if (condi.check_value(i_hp, (int)condi._value_a)
                        && condi._b_dead == _owner.is_dead())
                    {
                        _lst_select.Add(_owner);
                        b = true;
                    }
                }
                else if (condi._target == skill_condi.e_target._e_enemy)
                {
                    _lst_select.Clear();

                    if (_owner.get_friend_ship() == e_friendship._e_enemy)
                        lst_target = mgr_obj.singleton._lst_friend;
                    else
                        lst_target = mgr_obj.singleton._lst_enemy;

                    foreach (obj_container obj in lst_target)
                    {
                        if (condi._b_percent)
                            i_hp = obj.calc_hp_percent();
                        else
                            i_hp = obj.get_hp();

                        if (condi.check_value(i_hp, (int)condi._value_a)
                            && condi._b_dead == obj.is_dead())
                        {
                            _lst_select.Add(obj);
                            b = true;
                        }
                    }
                }
                else if (condi._target == skill_condi.e_target._e_party)
                {
                    _lst_select.Clear();

                    if (_owner.get_friend_ship() == e_friendship._e_enemy)
                        lst_target = mgr_obj.singleton._lst_enemy;
                    else
                        lst_target = mgr_obj.singleton._lst_friend;

                    foreach (obj_container obj in lst_target)
                    {
                        if (condi._b_percent)
                            i_hp = obj.calc_hp_percent();
                        else
                            i_hp = obj.get_hp();

                        if (condi.check_value(i_hp, (int)condi._value_a)
                            && condi._b_dead == obj.is_dead())
                        {
                            _lst_select.Add(obj);
                            b = true;
                        }
                    }

                }
                else if (condi._target == skill_condi.e_target._e_condi_selected)
                {

                    // A sort child reorders the parent's picks by raw hp so that selec_target
                    // returns the lowest or highest, without removing any.
                    if (condi._op == skill_condi.e_operator._e_sort_descending)
                    {
                        if (_lst_select.Count > 0)
                        {
                            _lst_select.Sort(compare_hp_descending);
                            b = true;
                        }
                    }
                    else if (condi._op == skill_condi.e_operator._e_sort_ascending)
                    {
                        if (_lst_select.Count > 0)
                        {
                            _lst_select.Sort(compare_hp_ascending);
                            b = true;
                        }
                    }
                    else
                    {
                        foreach (obj_container obj in _lst_select)
                        {
                            if (condi._b_percent)
                                i_hp = obj.calc_hp_percent();
                            else
                                i_hp = obj.get_hp();

                            if (condi.check_value(i_hp, (int)condi._value_a)
                                && condi._b_dead == obj.is_dead())
                            {
                                _lst_temp.Add(obj);
                                b = true;
                            }

                        }
                        if (b == true)
                        {
                            _lst_select.Clear();
                            _lst_select.AddRange(_lst_temp);
                        }
                    }

                }
                else
                {

                }

                if (b == false) continue;

                b = check_sub(condi);
                if (b)
                {
                    set_condi_result(condi);
                    return true;
                }

            }
            else if (condi._condi == skill_condi.e_condi._e_selected_target)
            {
                bool b = false;
                // Current-target test with the same rules as at the top level; a match replaces
                // the parent's picks with that target.
                obj_container obj = _owner.get_target();
                if (condi._b_value)
                {
                    if (obj != null)
                    {
                        if (condi._target == skill_condi.e_target._e_enemy)
                        {
                            if (obj.get_friend_ship() != _owner.get_friend_ship()
                                && obj.is_dead() == condi._b_dead)
                            {
                                _lst_select.Clear();
                                _lst_select.Add(obj);
                                b = true;
                            }
                        }
                        else if (condi._target == skill_condi.e_target._e_party)
                        {
                            if (obj.get_friend_ship() == _owner.get_friend_ship()
                                && obj.is_dead() == condi._b_dead)
                            {
                                _lst_select.Clear();
                                _lst_select.Add(obj);
                                b = true;
                            }
                        }
                        else
                        {
                            if (obj.is_dead() == condi._b_dead)
                            {
                                _lst_select.Clear();
                                _lst_select.Add(obj);
                                b = true;
                            }
                        }
                    }                    
                }
                else
                {
                    if (obj == null)
                        b = true;
                }


                if (b == false) continue;

                b = check_sub(condi);
                if (b)
                {
                    set_condi_result(condi);
                    return true;
                }
            }
            else if (condi._condi == skill_condi.e_condi._e_death)
            {
                // Death test against _b_value; the _e_condi_selected branch here narrows the
                // parent's picks without logging.
                List<obj_container> lst_target = null;
                bool b = false;
                _lst_temp.Clear();
                int i_id = 0;
                if (condi._target == skill_condi.e_target._e_self)
                {
                    _lst_select.Clear();

                    if (_owner.is_dead() == condi._b_value)
                    {
                        _lst_select.Add(_owner);
                        b = true;
                    }
                }
                else if (condi._target == skill_condi.e_target._e_enemy)
                {
                    _lst_select.Clear();

                    if (_owner.get_friend_ship() == e_friendship._e_enemy)
                        lst_target = mgr_obj.singleton._lst_friend;
                    else
                        lst_target = mgr_obj.singleton._lst_enemy;

                    foreach (obj_container obj in lst_target)
                    {
                        if (obj.is_dead() == condi._b_value)
                        {
                            _lst_select.Add(obj);
                            b = true;
                        }
                    }
                }
                else if (condi._target == skill_condi.e_target._e_party)
                {
                    _lst_select.Clear();

                    if (_owner.get_friend_ship() == e_friendship._e_enemy)
                        lst_target = mgr_obj.singleton._lst_enemy;
                    else
                        lst_target = mgr_obj.singleton._lst_friend;

                    foreach (obj_container obj in lst_target)
                    {
                        if (obj.is_dead() == condi._b_value)
                        {
                            _lst_select.Add(obj);
                            b = true;
                        }
                    }

                }
                else if (condi._target == skill_condi.e_target._e_condi_selected)
                {
                    foreach (obj_container obj in _lst_select)
                    {

                        if (obj.is_dead() == condi._b_value)
                        {
                            _lst_temp.Add(obj);                            
                            b = true;
                        }
                    }
                    if(b == true)
                    {
                        _lst_select.Clear();
                        _lst_select.AddRange(_lst_temp);
                    }
                }

                if (b == false) continue;

                b = check_sub(condi);
                if (b)
                {
                    set_condi_result(condi);
                    return true;
                }

            }
            else if (condi._condi == skill_condi.e_condi._e_distance)
            {
                // Distance children discard the parent's picks first, so any target gathered above
                // is replaced by the distance choice or left empty.
                bool b = false;
                List<obj_container> lst_target = null;
                obj_container selected = null;
                _lst_select.Clear();

                if (_owner.get_friend_ship() == e_friendship._e_enemy)
                    lst_target = mgr_obj.singleton._lst_friend;
                else
                    lst_target = mgr_obj.singleton._lst_enemy;


                if (condi._op == skill_condi.e_operator._e_sort_descending)
                {
                    // This sort also reorders the manager's side list in place.
                    selected = selec_target_descending(ref lst_target);
                    if (null != selected)
                    {
                        _lst_select.Clear();
                        _lst_select.Add(selected);
                    }
                    b = true;

                }
                else if (condi._op == skill_condi.e_operator._e_sort_ascending)
                {
                    selected = selec_target_ascending(ref lst_target);
                    if (null != selected)
                    {
                        _lst_select.Clear();
                        _lst_select.Add(selected);
                    }
                    b = true;
                }
                else
                {
                    obj_container obj = _owner.get_target();
                    if (obj != null)
                    {
                        Vector3 v = obj.get_tf().position - _owner.get_tf().position;


                        if (condi._b_skill_dist)
                        {
                            char_skill char_sk = _owner.get_select_skill();

                            if (null != char_sk)
                            {
                                if (condi.check_value(v.magnitude, char_sk.get_max()))
                                {
                                    b = true;
                                }

                            }
                        }
                        else
                        {
                            if (condi.check_value(v.magnitude, condi._value_a))
                            {
                                b = true;
                            }
                        }
                    }
                }


                if (b == false) continue;

                b = check_sub(condi);
                if (b)
                {
                    set_condi_result(condi);
                    return true;
                }

            }
            else if (condi._condi == skill_condi.e_condi._e_manual_target)
            {
                bool b = false;
                bool b_enable = false;
                // Manual-target child: skipped without a manual target, never matches for _e_self,
                // and on a match replaces the picks with the manual target.
                obj_container selected = _owner.get_manual_target();
                if (selected == null) continue;
                
                if (condi._target == skill_condi.e_target._e_self)
                {

                }

                else if (condi._target == skill_condi.e_target._e_enemy)
                {
                    if (selected.is_dead() == condi._b_dead)
                    {
                        if(_owner.is_enemy(selected))
                            b = true;
                    }
                }
                else if (condi._target == skill_condi.e_target._e_party)
                {
                    if (selected.is_dead() == condi._b_dead)
                    {
                        if (_owner.is_enemy(selected) == false)
                            b = true;
                    }
                }
                else if (condi._target == skill_condi.e_target._e_condi_selected)
                {
                    if (selected.is_dead() == condi._b_dead)
                        b = true;
                }
                else
                {
                    if (selected.is_dead() == condi._b_dead)
                        b = true;
                }

                if (b == false) continue;

                _lst_select.Clear();
                _lst_select.Add(selected);

                b = check_sub(condi);
                if (b)
                {
                    set_condi_result(condi);
                    return true;
                }
            }
            else if (condi._condi == skill_condi.e_condi._e_friendship)
            {
                // Friendship child as at the top level: self appends the owner, enemy and party
                // replace the picks, and _e_condi_selected never matches.
                List<obj_container> lst_target = null;
                bool b = false;
                _lst_temp.Clear();
                int i_id = 0;
                if (condi._target == skill_condi.e_target._e_self)
                {
                    _lst_select.Add(_owner);
                    b = true;
                }
                else if (condi._target == skill_condi.e_target._e_enemy)
                {
                    _lst_select.Clear();

                    if (_owner.get_friend_ship() == e_friendship._e_enemy)
                        lst_target = mgr_obj.singleton._lst_friend;
                    else
                        lst_target = mgr_obj.singleton._lst_enemy;

                    foreach (obj_container obj in lst_target)
                    {
                        if (condi._b_dead == obj.is_dead())
                        {
                            _lst_select.Add(obj);
                            b = true;
                        }
                    }
                }
                else if (condi._target == skill_condi.e_target._e_party)
                {
                    _lst_select.Clear();

                    if (_owner.get_friend_ship() == e_friendship._e_enemy)
                        lst_target = mgr_obj.singleton._lst_enemy;
                    else
                        lst_target = mgr_obj.singleton._lst_friend;

                    foreach (obj_container obj in lst_target)
                    {
                        if (condi._b_dead == obj.is_dead())
                        {
                            _lst_select.Add(obj);
                            b = true;
                        }
                    }

                }
                else if (condi._target == skill_condi.e_target._e_condi_selected)
                {
                }

                if (b == false) continue;

                b = check_sub(condi);
                if (b)
                {
                    set_condi_result(condi);
                    return true;
                }
            }
            else
            {
               
            }

        }


        // No child matched, so the caller's condition fails even if its own test passed. Picks
        // added by the failed children remain in _lst_select.
        return false;


    } // check_sub



} // skill_checker
