/*
 * Test panel for previewing an avatar's animations and spawning effect prefabs at dummy
 * transforms. Start builds one list cell per animation clip of _avatar inside _ui_grid and
 * registers the panel as mgr_gui's test panel. create_effect picks a dummy and an effect prefab by
 * the same index. It spawns the prefab either attached to the dummy or free in world space, aimed
 * at a target dummy or along the dummy's forward direction. The lifecycle overrides are empty, so
 * calling start_panel, start, request_finish, finish or end_panel on this panel does nothing.
 */
using System.Collections.Generic;
using UnityEngine;

public class ui_panel_test : ui_panel_base
{
    public float _speed;
    //===
    [HideInInspector]
    public UIGrid _ui_grid;
    [HideInInspector]
    public UILabel _lbl_loop;
    [HideInInspector]
    public bool _b_loop;
    [HideInInspector]
    public Camera _main_cam;
    
    public GameObject _pf_lst;

    public obj_avatar _avatar;
    public List<GameObject> _lst_effect;
    /// <summary>
    /// Decides attachment only for prefabs without a data_test_eff component; prefabs that have one
    /// use their own flag.
    /// </summary>
    public bool _b_attach;
    /// <summary>
    /// Paired with _lst_effect by index in create_effect.
    /// </summary>
    public List<Transform> _lst_dummy;
    public WrapMode _ani_wrapmod;
    public test_collision _target;

    void Awake()
    {
    }

    void Start()
    {
        if (null != _avatar)
        {
            Animation ani = _avatar.get_animation();
            if (null != ani)
            {
                foreach (AnimationState s in ani)
                {
                    // _ui_grid is dereferenced for each clip, so it must be assigned whenever the
                    // avatar has an animation.
                    ui_lst_anim cell = create_lst_anim(_ui_grid.gameObject);
                    if (null != cell)
                    {
                        cell.set_info(ani, s.clip);
                    }
                }
            }
        }
        //---------------------------------
        if (null != _ui_grid)
        {
            // Lays out the cells after all of them are created.
            _ui_grid.Reposition();
        }

        if (null == mgr_gui.singleton)
            return;
        mgr_gui.singleton._pl_test = this;
    }

    void Update()
    {
        
    }

    public void on_loop()
    {
        // Each call flips between the looping wrap mode ("LOOP") and the default one ("DEFAULT")
        // and shows the choice on the label.
        _b_loop = !_b_loop;
        string temp_str = string.Empty;
        if (_b_loop)
        {
            temp_str = "LOOP";
            _ani_wrapmod = WrapMode.Loop;
        }
        else
        {
            temp_str = "DEFAULT";
            _ani_wrapmod = WrapMode.Default;
        }
        if (null != _lbl_loop)
        {
            _lbl_loop.text = temp_str;
        }
    }

    public void create_effect(int p_dummy)
    {
        // p_dummy must be non-negative; an index at or above either list count returns without
        // spawning. For example, with 3 dummies and 2 effects, index 2 passes the dummy check but
        // stops at the effect check.
        if (_lst_dummy.Count <= p_dummy)
        {
            return;
        }
        Transform tf_dummy = _lst_dummy[p_dummy];
        if (null == tf_dummy)
        {
            return;
        }
        if (_lst_effect.Count <= p_dummy)
        {
            return;
        }
        GameObject p_creator = null;
        GameObject pf_cell = _lst_effect[p_dummy];
        // The prefab's data_test_eff, if present, decides both attachment and aiming; the panel's
        // own _b_attach is used only when it is absent.
        data_test_eff test_eff = pf_cell.GetComponent<data_test_eff>();
        if (null != test_eff)
        {
            if (test_eff._b_attach)
            {
                p_creator = tf_dummy.gameObject;
            }
            if (test_eff._b_target)
            {
                if (null != _target)
                {
                    // Target aiming needs both _target and the target dummy named by the effect;
                    // if either is missing, nothing is spawned.
                    Transform tf_target = _target.get_dummy(test_eff._dm_idx_target);
                    if (null != tf_target)
                    {
                        // The normalized direction from the source dummy to the target dummy
                        // serves both as the spawn rotation and as the effect's direction.
                        Vector3 v_dir = tf_target.position - tf_dummy.position;
                        v_dir.Normalize();
                        data_test_eff test_eff2 = create_data_test_eff(pf_cell, tf_dummy.position, Quaternion.LookRotation(v_dir), p_creator);
                        if (null != test_eff2)
                        {
                            test_eff2.set_direction(v_dir);
                        }
                    }
                }
            }
            else
            {
                // Without targeting, the effect faces along the dummy's forward axis.
                Vector3 v_dir = tf_dummy.forward;
                v_dir.Normalize();
                data_test_eff test_eff2 = create_data_test_eff(pf_cell, tf_dummy.position, Quaternion.LookRotation(v_dir), p_creator);
                if (null != test_eff2)
                {
                    test_eff2.set_direction(v_dir);
                }
            }
            // Prefabs with data_test_eff return here and never reach the plain spawn below.
            return;
        }
        if (_b_attach)
        {
            p_creator = tf_dummy.gameObject;
        }
        // Plain prefabs take the dummy's rotation rather than a computed direction.
        GameObject GO_cell = create_effect(pf_cell, tf_dummy.position, tf_dummy.rotation, p_creator);
    }

    public ui_lst_anim create_lst_anim(GameObject p_parent)
    {
        GameObject GO_cell = GameObject.Instantiate(_pf_lst);
        if (null == GO_cell)
        {
            return null;
        }
        //---------------------------------
        if (null != p_parent)
        {
            Transform cell_tf = GO_cell.transform;
            // Setting Transform.parent keeps the world pose, so the prefab's own position,
            // rotation and scale are saved and written back as local values; a prefab at (0, 1, 0)
            // ends up one unit up in the parent's space.
            Vector3 v_pos = GO_cell.transform.position;
            Vector3 v_scale = GO_cell.transform.localScale;
            Quaternion q_rot = GO_cell.transform.localRotation;
            cell_tf.parent = p_parent.transform;
            cell_tf.localPosition = v_pos;
            cell_tf.localRotation = q_rot;
            cell_tf.localScale = v_scale;
        }
        if (null == GO_cell)
        {
            return null;
        }
        // The prefab must carry ui_lst_anim, since the avatar is set on it without a check.
        ui_lst_anim dc = GO_cell.GetComponent<ui_lst_anim>();
        dc._avatar = _avatar;
        return dc;
    }

    public GameObject create_effect(GameObject p_pf, Vector3 p_v_pos, Quaternion p_q_rot, GameObject p_parent)
    {
        GameObject GO_cell = GameObject.Instantiate(p_pf);
        if (null == GO_cell)
        {
            return null;
        }
        Transform tf_effect = GO_cell.transform;
        //---------------------------------
        if (null != p_parent)
        {
            // When attached, p_v_pos and p_q_rot are ignored and the prefab's own transform values
            // become local offsets from the parent; otherwise the given world position and
            // rotation are used.
            Vector3 v_pos = GO_cell.transform.position;
            Vector3 v_scale = GO_cell.transform.localScale;
            Quaternion q_rot = GO_cell.transform.localRotation;
            tf_effect.parent = p_parent.transform;
            tf_effect.localPosition = v_pos;
            tf_effect.localRotation = q_rot;
            tf_effect.localScale = v_scale;
        }
        else
        {
            tf_effect.position = p_v_pos;
            tf_effect.rotation = p_q_rot;
        }
        GO_cell.SetActive(true);
        return GO_cell;
    }

    public data_test_eff create_data_test_eff(GameObject p_pf, Vector3 p_v_pos, Quaternion p_q_rot, GameObject p_parent)
    {
        GameObject GO_cell = GameObject.Instantiate(p_pf);
        if (null == GO_cell)
        {
            return null;
        }
        Transform tf_effect = GO_cell.transform;
        //---------------------------------
        if (null != p_parent)
        {
            Vector3 v_pos = GO_cell.transform.position;
            Vector3 v_scale = GO_cell.transform.localScale;
            Quaternion q_rot = GO_cell.transform.localRotation;
            tf_effect.parent = p_parent.transform;
            tf_effect.localPosition = v_pos;
            tf_effect.localRotation = q_rot;
            tf_effect.localScale = v_scale;
        }
        else
        {
            tf_effect.position = p_v_pos;
            tf_effect.rotation = p_q_rot;
        }
        GO_cell.SetActive(true);
        // Returns null when the spawned object lacks data_test_eff, though the object itself stays
        // active in the scene.
        return GO_cell.GetComponent<data_test_eff>();
    }

    public override void end_panel()
    {
    }

    //====================================
    /// <summary>
    /// 기존 start_panel() 구현 부분
    /// </summary>
    //====================================
    public override void start_panel()
    {
    }

    public override void start()
    {
    }

    public override void request_finish()
    {
    }

    public override void finish()
    {
    }
}
