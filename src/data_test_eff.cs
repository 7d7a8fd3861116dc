/*
 * Moves a spawned effect object in a straight line for a fixed lifetime, then removes it and
 * spawns an optional explosion. On its first Update it aims at _tm_target if one is set, then
 * starts a coroutine that moves the object and counts elapsed time every frame. To aim at a
 * target, call request_projectile before that first Update; set_direction can still change the
 * direction afterwards. test_collision instead calls create_eff_beaten and destroy_collision on a
 * hit.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class data_test_eff : MonoBehaviour
{
    public bool _b_attach = false;
    public bool _b_target = false;
    public int _dm_idx_target = 0;
    
    public GameObject _eff_beaten;
    /// <summary>
    /// Index into the hit object's dummy list where the beaten effect appears; an index past the
    /// end of that list falls back to the hit object's own position.
    /// </summary>
    public int _dm_idx_beaten = 0;
    public GameObject _eff_explosion;

    public float _f_speed = 0f;
    public float _time_apply = 0f;
    private float _time_cur = 0f;

    private bool _init = false;

    [HideInInspector]
    public Transform _tm_target;
    public Transform _tm_caster;
    private Vector3 _v_dir = Vector3.zero;

    void Awake ()
    {
        
    }

    void Start ()
    {
        
    }

	void Update ()
    {
        // Runs once, so the direction to the target is taken only on the first frame. With no
        // target, _v_dir keeps the value from set_direction, or zero, which means no movement.
        if (false == _init)
        {
            if (null != _tm_target)
            {
                _v_dir = _tm_target.position - this.transform.position;
                _v_dir.Normalize();
            }
            StartCoroutine(coroutine_update());
            _init = true;
        }
    }

    IEnumerator coroutine_update()
    {
        while (true)
        {
            // Example: speed 10 and a 0.02 s smoothed frame move the object 0.2 units and add 0.02
            // to the timer.
            float _z_delta = Time.smoothDeltaTime;
            _time_cur += _z_delta;
            
            if (_f_speed > 0.001f)
            {
                Vector3 _diff_dir = _v_dir * _f_speed * _z_delta;
                this.transform.position += _diff_dir;
            }
            
            // 시간 종료는 파괴
            if (_time_cur >= _time_apply)
            {
                // Checked after moving, so a _time_apply of zero still moves the object one step
                // before it is destroyed.
                destroy_expire();
                yield break;
            }

            yield return 0;
        }
    }

    public void request_projectile(Transform p_target)
    {
        _tm_target = p_target;
    }

    public void set_direction(Vector3 p_dir)
    {
        _v_dir = p_dir;
    }

    public void destroy_expire()
    {
        create_eff_explosion(this.transform.position, Quaternion.identity);
        GameObject.DestroyObject(this.gameObject);
    }

    public void destroy_collision()
    {
        GameObject.DestroyObject(this.gameObject);
    }

    public void create_eff_explosion(Vector3 p_pos, Quaternion p_dir)
    {
        if (_eff_explosion == null)
        {
            return;
        }

        create_effect(_eff_explosion, Vector3.one, p_pos, p_dir, null);
    }

    public void create_eff_beaten(Vector3 p_pos, Quaternion p_dir)
    {
        if (_eff_beaten == null)
        {
            return;
        }

        create_effect(_eff_beaten, Vector3.one, p_pos, p_dir, null);
    }

    public GameObject create_effect(GameObject p_obj, Vector3 p_v_scale, Vector3 p_v_pos, Quaternion p_q_rot, GameObject p_parent)
    {
        GameObject _go_obj = GameObject.Instantiate(p_obj);
        if (null == _go_obj)
        {
            return null;
        }

        Transform _tm_obj = _go_obj.transform;
        // With a parent, the instance's own spawned position, rotation and scale are reapplied as
        // local values, and p_v_pos and p_q_rot are ignored.
        if (null != p_parent)
        {
            Vector3 _v_pos = _go_obj.transform.position;
            Vector3 _v_sca = _go_obj.transform.localScale;
            Quaternion _q_rot = _go_obj.transform.localRotation;

            _tm_obj.parent = p_parent.transform;
            _tm_obj.localPosition = _v_pos;
            _tm_obj.localRotation = _q_rot;
            _tm_obj.localScale = _v_sca;
        }
        else
        {
            _tm_obj.position          = p_v_pos;
            _tm_obj.rotation          = p_q_rot;
        }

        // This runs in both branches, so p_v_scale replaces the scale restored for a parented
        // object.
        _tm_obj.localScale        = p_v_scale;

        return _go_obj;
    }
}
