/*
 * Loads a dgs prefab by table index, or clones an existing dgs_checker, parents it under _root,
 * and hands the configured dgs_checker to a caller callback over a few frames. Each request_dgs
 * overload stores the callback and optional qt_condi in fields, then starts a coroutine that reads
 * those fields as it runs. The index path goes from the table_dgs entry to a table_resource entry
 * and loads the asset through mgr_resource. Both paths then attach the condition, reload
 * table_dgs_string from the entry's string data and call request_load_interface before reporting
 * success. Every failure reports through the same callback with null.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class mgr_dgs : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so the property returns the instance whose Awake ran most recently, or
    /// null before any has run.
    /// </summary>
    private static mgr_dgs m_singleton;

    /// <summary>
    /// When set, every instantiated dgs object is reparented under this transform; when null, the
    /// new object keeps the parent Instantiate gave it.
    /// </summary>
    public GameObject _root = null;

    /// <summary>
    /// Shared by all request overloads and both coroutines, so a newer request replaces the
    /// callback that an earlier coroutine still running will invoke.
    /// </summary>
    private query_dgs_load _query_load = null;

    private qt_condi _qt_condi = null;

    //----------------------------------------------

    public static mgr_dgs singleton
    {
        get
        {
            return m_singleton;
        }			
    }

    //----------------------------------------------

    private void Awake()
    {
        m_singleton = this;
    }

    private void Start()
    {
    }

    //----------------------------------------------

    /// <summary>
    /// { request dgs state
    /// </summary>    
    public void request_dgs(int p_idx, query_dgs_load p_query)
    {
        // Checks the table before starting the coroutine so that a missing entry reports null at
        // once. _qt_condi is cleared so the hidden-event step in load_dgs is skipped for this
        // overload.
        data_dgs _z_dgs = table_dgs.singleton.find_info(p_idx);
        _query_load = p_query;
        _qt_condi = null;

        if (null == _z_dgs) {

            if (null != _query_load) {
                _query_load(null);
            }

            return;
        }
        StartCoroutine(load_dgs(p_idx));
    }

    public void request_dgs(int p_idx, query_dgs_load p_query, qt_condi p_condi)
    {
        data_dgs _z_dgs = table_dgs.singleton.find_info(p_idx);
        _query_load = p_query;
        _qt_condi = p_condi;

        // Unlike the two-argument overload, a missing entry here also marks the passed condition
        // complete before the callback.
        if (null == _z_dgs)
        {
            if (null != p_condi) {
                p_condi._complete = true;
            }
            if (null != _query_load)
            {
                _query_load(null);
            }

            return;
        }
        StartCoroutine(load_dgs(p_idx));
    }

    /// <summary>
    /// The callback fires with null on every failure; a failed bundle load also logs and marks a
    /// passed condition complete.
    /// </summary>
    public IEnumerator load_dgs(int p_idx)
    {
        // The lookup is repeated because load_dgs is public and can be started directly, without
        // going through request_dgs.
        data_dgs _z_dgs = table_dgs.singleton.find_info(p_idx);

        if (null == _z_dgs)
        {
            if (null != _query_load)
            {
                _query_load(null);
            }

            yield break;
        }

        data_resource _z_resource = table_resource.singleton.find_info(_z_dgs._res);

        if (null == _z_resource)
        {
            if (null != _query_load)
            {
                _query_load(null);
            }

            yield break;
        }

        // The resource entry supplies the bundle name and asset name passed to mgr_resource.
        UnityEngine.Object _z_obj = mgr_resource.singleton.Load(_z_resource._bundle_name, _z_resource._name);

        if (null == _z_obj)
        {
            Debug.Log(string.Format("################### load_dgs error  {0} {1}", _z_resource._bundle_name, _z_resource._name));
            if (null != _qt_condi)
            {
                _qt_condi._complete = true;
            }
            if (null != _query_load)
            {
                _query_load(null);
            }
            yield break;
        }

        // The 'as' cast yields null when the loaded asset is not a GameObject, which the next
        // check reports as a failure.
        GameObject _z_new_dgs = GameObject.Instantiate(_z_obj, Vector3.zero, Quaternion.identity) as GameObject;

        if (null == _z_new_dgs) {

            if (null != _query_load) {
                _query_load(null);
            }

            yield break;
        }

        if (null != _root)  {
            _z_new_dgs.transform.parent = _root.transform;
        }

        // Waits one frame after instantiation before the checker component is read and configured.
        yield return 0;

        dgs_checker _checker = _z_new_dgs.GetComponent<dgs_checker>();

        if (null == _checker) {

            if (null != _query_load) {
                _query_load(null);
            }

            yield break;
        }

        _checker._dgs = _z_dgs;

        // Assigned even when null, so a checker from a plain request carries no condition.
        _checker._qt_condi = _qt_condi;

        // Only when both a condition and the checker's _hidd_evt_notice flag are present does the
        // checker switch to the entry chosen by the condition's hidden-event grade.
        if (null != _qt_condi &&
            _checker._hidd_evt_notice) {
           dgs_condi _z_hidd_evt_cond = _checker.get_dgs_by_grade(_qt_condi._grade_hidd_evt_notice);
            _checker.set_current(_z_hidd_evt_cond);
        }

        // The string table is emptied and refilled, so only the strings of the most recently
        // loaded dgs remain.
        table_dgs_string.singleton.clear_all();
        table_dgs_string.singleton.load_data(_z_dgs._data_string);

        yield return 0;

        _checker.request_load_interface();

        yield return 0;

        // Success is reported only after request_load_interface has run and one more frame has
        // passed.
        if (null != _query_load)
        {
            _query_load(_checker);
        }
    }

    public void request_dgs(dgs_checker p_checker, query_dgs_load p_query)
    {
        _query_load = p_query;
        // Clearing the condition means the clone never takes the hidden-event branch below.
        _qt_condi = null;

        StartCoroutine(load_dgs_checker(p_checker));
    }

    public IEnumerator load_dgs_checker(dgs_checker p_checker)
    {
        // The direct cast throws if Instantiate returns something other than a GameObject; the
        // null check below handles only a null result.
        GameObject _z_new_dgs = (GameObject)GameObject.Instantiate(p_checker.gameObject, Vector3.zero, Quaternion.identity);

        if (null == _z_new_dgs)
        {
            if (null != _query_load)
            {
                _query_load(null);
            }

            yield break;
        }

        if (null != _root)
        {
            _z_new_dgs.transform.parent = _root.transform;
        }

        yield return 0;

        dgs_checker _checker = _z_new_dgs.GetComponent<dgs_checker>();

        if (null == _checker)
        {
            if (null != _query_load)
            {
                _query_load(null);
            }

            yield break;
        }

        _checker._qt_condi = _qt_condi;

        if (null != _qt_condi &&
            _checker._hidd_evt_notice)
        {
            dgs_condi _z_hidd_evt_cond = _checker.get_dgs_by_grade(_qt_condi._grade_hidd_evt_notice);
            _checker.set_current(_z_hidd_evt_cond);
        }

        table_dgs_string.singleton.clear_all();
        // The string data comes from the _dgs held by the cloned checker rather than from a table
        // lookup.
        table_dgs_string.singleton.load_data(_checker._dgs._data_string);

        yield return 0;

        _checker.request_load_interface();

        yield return 0;

        if (null != _query_load)
        {
            _query_load(_checker);
        }
    }


    //----------------------------------------------
}
