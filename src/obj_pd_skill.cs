/*
 * Holds the inspector data for one skill presentation: camera and target transforms, timed event
 * keys, and hold, time-scale and easing settings. Callers poll get_enable_evt_key with the current
 * playback frame, and clear_evt_key re-arms every key. build_fov, build_angle and build_near each
 * append one Vector3 per usable camera transform to a list the caller supplies, in _lst_prod_cam
 * order.
 */
using UnityEngine;
using System.Collections.Generic;

public class obj_pd_skill : MonoBehaviour
{
    public Transform                    _prod_look_target;
    public Transform                    _prod_look_fov;
    public List<Transform>              _lst_prod_cam = new List<Transform>();
    public List<Transform>              _lst_prod_target = new List<Transform>();
    public List<obj_pd_key>             _lst_key = new List<obj_pd_key>();
    public float                        _t_hold = 2.0f;
    public float                        _t_normal_hold = 2.0f;
    public float                        _t_start_hold = 2.0f;
    public float                        _t_idle_hold = 2.0f;
    public float                        _t_func_delaytime = 0.5f;
    public Color                        _backgroud = Color.black;
    public bool                         _b_loop;
    public bool                         _b_scale_delta;  // 타임 스케일 변경
    public float                        _t_scale_delta = 1; // 타임 스케일 변경
    public iTween.EaseType              _type = iTween.EaseType.easeInOutCubic;
    public bool                         _b_forceIntro;

    #region PUBLIC_FUNC

    // Use this for initialization
    void Start()
    {
      
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    // 이벤트 가능한 키를 받는다 
    public obj_pd_key get_enable_evt_key(float p_frame)
    {
        // Returns the first key in list order that has reached its frame and is not marked used,
        // so list order decides which key fires when several qualify.
        foreach (obj_pd_key _key in _lst_key)
        {
            if (_key.is_enable(p_frame))
            {
                return _key;
            }
        }
        return null;
    }

    // 이벤트 키들을 리셋 
    public void clear_evt_key()
    {
        foreach (obj_pd_key _key in _lst_key)
        {
            // Resets each key's running and used flags; it does not restore a time scale that a
            // begun key changed.
            _key.clear();           
        }
    }

    public void remove_key( obj_pd_key p_key )
    {
        // Keys without _self_destroy stay in the list and can fire again after clear_evt_key. For
        // the others, the obj_pd_key component is destroyed, not its GameObject.
        if( p_key._self_destroy )
        {
            _lst_key.Remove(p_key);
            Object.DestroyObject(p_key);
        }
    }
    
    public Transform get_cam_prod_skill_tf(int p_idx)
    {
        // Null when the list is empty or the index is at or past its end.
        if (_lst_prod_cam.Count == 0 || _lst_prod_cam.Count <= p_idx)
        {
            return null;
        }

        return _lst_prod_cam[p_idx];
    }

    public void build_fov(ref List<Vector3> p_lst)
    {
        // Only x carries the field of view; y and z stay zero. Null transforms and transforms
        // without a Camera are skipped, so output positions can differ from _lst_prod_cam
        // positions.
        foreach (Transform _tf in _lst_prod_cam)
        {
            if (null != _tf)
            {
                Camera _cam = _tf.gameObject.GetComponent<Camera>();
                if (null != _cam)
                {
                    float _fFov = _cam.fieldOfView;
                    Vector3 _v = Vector3.zero;
                    _v.x = _fFov;
                    p_lst.Add(_v);
                }
            }
        }
    }

    public void build_angle(ref List<Vector3> p_lst)
    {
        foreach (Transform _tf in _lst_prod_cam)
        {
            if (null != _tf)
            {
                // Needs no Camera component, so this list can be longer than the fov and near
                // lists built from the same transforms.
                p_lst.Add(_tf.up);
            }
        }
    }

    public void build_near(ref List<Vector3> p_lst)
    {
        foreach (Transform _tf in _lst_prod_cam)
        {
            if (null != _tf)
            {
                Camera _cam = _tf.gameObject.GetComponent<Camera>();
                if (null != _cam)
                {
                    float _fNear = _cam.nearClipPlane;
                    Vector3 _v = Vector3.zero;
                    _v.x = _fNear;
                    p_lst.Add(_v);
                }
            }
        }
    }

    #endregion PUBLIC_FUNC

    public void reset()
    {
        // Empties the three lists but leaves the hold times, colour and time-scale settings as
        // they are.
        _lst_prod_cam.Clear();
        _lst_prod_target.Clear();
        _lst_key.Clear();
    }

    public void add_pos_camera(Transform p_tran)
    {
        _lst_prod_cam.Add(p_tran);
    }

    public void add_pos_target(Transform p_tran)
    {
        _lst_prod_target.Add(p_tran);
    }
}
