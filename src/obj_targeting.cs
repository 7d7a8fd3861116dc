/*
 * Keeps a list of enemy containers that are inside this object's trigger collider and picks the
 * nearest living one the owner can lock. OnTriggerEnter filters colliders by three layers, then by
 * owner, death and enmity before add_target, while OnTriggerExit removes them again and OnDisable
 * empties the list. get_target returns null while _block is set; otherwise it sorts the list by
 * distance to _con_owner, takes the first usable entry and stores it in _con_target.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class obj_targeting : MonoBehaviour
{
    /// <summary>
    /// Entries are checked only when they enter, so the list can later hold dead or null
    /// containers; selec_target skips them.
    /// </summary>
    public List<obj_container> _lst_target;
    public obj_container _con_owner;
    public bool _block;
    public obj_container _con_target;

    //---------------------------------------------------------

    void Start()
    {

    }

    //---------------------------------------------------------

    void Update()
    {
        
    }

    //--------------------------------------------------------
    void OnEnable()
    {
        
    }

    //--------------------------------------------------------

    void OnDisable()
    {
        _lst_target.Clear();
    }

    //------------------------------------------------

    public int compare_dist(obj_container _left, obj_container _right)
    {
        // The owner's transform is read before the null checks, so _con_owner must be set whenever
        // the list is sorted.
        Transform tf_owner = _con_owner.get_tf();

        // A null entry compares equal to anything, so its place in the sorted list does not follow
        // distance.
        if (null == _right || null == _left)
            return 0;

        float l_left_dist = Vector3.Distance(tf_owner.position, _left.get_pos());
        float l_right_dist = Vector3.Distance(tf_owner.position, _right.get_pos());

        // Sorts ascending by distance to the owner: left at 3 and right at 5 gives -1, so left
        // comes first.
        if (l_left_dist > l_right_dist)
            return 1;
        else
        if (l_left_dist < l_right_dist)
            return -1;
        return 0;
    }

    //---------------------------------------------------------

    /// <summary>
    /// 순위 정렬
    /// </summary>
    public obj_container selec_target()
    {
        obj_container l_con_target = null;

        if (_lst_target.Count == 0)
            return null;

        // Sorts the shared list in place; List.Sort is not stable, so equally distant targets may
        // swap order between calls.
        _lst_target.Sort(compare_dist);

        obj_container l_con_aggro = null;
        for (int i = 0; i < _lst_target.Count; ++i)
        {
            l_con_target = _lst_target[i];

            if (null == l_con_target)
                continue;

            if (l_con_target.is_dead())
                continue;

            // A null result from is_enable_lock means the owner cannot lock this target; the first
            // lockable, living entry after sorting wins.
            if (null == l_con_target.is_enable_lock(_con_owner))
                continue;
            l_con_aggro = l_con_target;
            break;
        }

        return l_con_aggro;
    }

    //---------------------------------------------------------

    public void add_target(obj_container p_target)
    {
        // The lookup acts as a duplicate guard, so a container that re-enters the trigger is
        // listed only once.
        obj_container l_master = _lst_target.Find(o => o == p_target);
        if (null == l_master)
            _lst_target.Add(p_target);
    }

    //---------------------------------------------------------

    public void remove_target(obj_container p_target)
    {
        _lst_target.Remove(p_target);
    }

    //---------------------------------------------------------

    public void clear_all_target()
    {
        _lst_target.Clear();
    }

    //--------------------------------------------------------

    public obj_container get_target()
    {
        // While blocked, _con_target is left untouched, so it keeps the last selection.
        if (_block)
            return null;

        _con_target = selec_target();
        return _con_target;
    }

    //------------------------------------------------------------------

    void OnTriggerEnter(Collider other)
    {
        // NameToLayer returns -1 for an unknown layer name, so a missing layer simply matches no
        // collider.
        int l_layer_own_idx = LayerMask.NameToLayer("layer_char");
        int l_layer_target_idx = LayerMask.NameToLayer("layer_enemy");
        int l_layer_movable_idx = LayerMask.NameToLayer("layer_movable");

        if (other.gameObject.layer != l_layer_own_idx && other.gameObject.layer != l_layer_target_idx && other.gameObject.layer != l_layer_movable_idx)
            return;

        if (null == _con_owner)
            return;

        obj_container l_other = other.gameObject.GetComponent<obj_container>();
        if (null == l_other)
            return;

        // The owner's own collider is ignored even though it may sit on one of the accepted
        // layers.
        if (_con_owner == l_other)
            return;

        if (l_other.is_dead())
            return;

        if (!_con_owner.is_enemy(l_other))
            return;

        add_target(l_other);
    }

    //--------------------------------------------------------------------

    void OnTriggerExit(Collider other)
    {
        int l_layer_own_idx = LayerMask.NameToLayer("layer_char");
        int l_layer_target_idx = LayerMask.NameToLayer("layer_enemy");
        int l_layer_movable_idx = LayerMask.NameToLayer("layer_movable");

        // Exit skips the owner, death and enmity checks; removing a container that was never added
        // changes nothing.
        if (other.gameObject.layer != l_layer_own_idx && other.gameObject.layer != l_layer_target_idx && other.gameObject.layer != l_layer_movable_idx)
            return;

        obj_container l_o = other.gameObject.GetComponent<obj_container>();
        if (null == l_o)
            return;

        remove_target(l_o);
    }

}
