/*
 * Flies a coin or chest icon from a world position to a UI target, then adds its value to the
 * matching counter. request_start stores the type and value, projects the start point into UI
 * space, sets the icon and the tween target, and raises _b_reset. The next Update consumes that
 * flag and restarts the position, scale and alpha tweens through set_ui. on_complete credits the
 * value through mgr_gui and destroys the object. In test mode, one gold request is fired from
 * _test_start and _test_end, and completing it only bumps _pl_reward by one.
 */
using UnityEngine;

public class ui_move_to_target : ui_hud{

    public enum type { 
        gold = 0,
        chest = 1,
    }

    public UILabel _lbl_damage = null;
    public float _t_delay = 0.0f;
    public TweenTransform _tw_pos = null;
    public TweenScale _tw_scale = null;
    public TweenAlpha _tw_alpha = null;
    public UISprite _spr_icon = null;
    public ui_panel_hud_reward _pl_reward = null;

    public float _limit_factor = 0.8f;

    public Camera _gcam = null;
    public Camera _uicam = null;

    public Vector3 _target = Vector3.zero;
    /// <summary>
    /// Type and value are kept for on_complete, which decides from them which counter to raise and
    /// by how much.
    /// </summary>
    type _type;
    int _value = 0;

    public bool _b_update = false;

    public bool _b_test = false;
    public bool _b_test_init = false;
    public Transform _test_start = null;
    public Transform _test_end = null;
    public string _test_string = "test";

    public bool _b_reset = false;

    void Start() {

        if (null != mgr_input.singleton)
        {
            _gcam = mgr_input.singleton.get_main_camera();
        }

        _uicam = NGUITools.FindCameraForLayer(gameObject.layer);

        if(null != _pl_reward)
        {
            _pl_reward.request_set_test_callback();
        }
    }
    void Update () {
        if (null != mgr_input.singleton
            && _gcam != mgr_input.singleton.get_main_camera())
        {

            _gcam = mgr_input.singleton.get_main_camera();
        }

        if (_b_test
            && _b_test_init)
        {
            // The test request always carries a value of 0.
            request_start(type.gold , _test_start, _test_end, 0);
            _b_test_init = false;
        }


        if (_b_reset)
        {
            _b_reset = false;
            set_ui();
        }

    }

    void LateUpdate()
    {
    }

    public void request_start( type p_type , Transform p_from, Transform p_to, int p_val )
    {
        _type = p_type;
        _value = p_val;
        _b_update = true;

        if (false == gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }

        if (_t_delay > 0.0f)
        {
            _tw_pos.delay = _t_delay;

        }

        // The tween starts from this object's own transform, which calc_world_pos then moves to
        // the projected start point.
        _tw_pos.from = this.gameObject.transform;

        calc_world_pos(p_from.position);

        _tw_pos.to = p_to;

        if (null != _spr_icon)
        {
            if (type.gold == _type)
            {
                _spr_icon.spriteName = "sp_coin_icon";
            }
            else if (_type == type.chest)
            {
                _spr_icon.spriteName = "ui_CR_TrBoxClose_icon";
            }
        }
        _b_reset = true;
    }


    public void set_ui()
    {
        if (null != _tw_pos)
        {
            _tw_pos.enabled = true;
            _tw_pos.ResetToBeginning();
        }


        if (null != _tw_scale)
        {
            _tw_scale.enabled = true;
            _tw_scale.ResetToBeginning();
        }

        if (null != _tw_alpha)
        {
            _tw_alpha.enabled = true;
            _tw_alpha.ResetToBeginning();
        }

    }

    public override void update_ui()
    {
    }

    public void finish()
    {
        if (_b_test)
        {
            return;
        }
        DestroyObject(this.gameObject);
    }

    /// <summary>
    /// Converts a world point to viewport coordinates through the game camera, then back to world
    /// coordinates through the UI camera, and zeroes z. A point centred on screen becomes viewport
    /// (0.5, 0.5) and lands at the UI camera's centre. If no game camera is found, the viewport
    /// point stays (0, 0, 0), which maps to the UI view's bottom-left corner.
    /// </summary>
    void calc_world_pos(Vector3 pos)
    {

        if (null != mgr_input.singleton)
        {
            _gcam = mgr_input.singleton.get_main_camera();
        }

        _uicam = NGUITools.FindCameraForLayer(gameObject.layer);

        if (null == _tw_pos)
            return;

        if (null == _uicam)
        {
            _uicam = NGUITools.FindCameraForLayer(gameObject.layer);
        }


        Vector3 _target = Vector3.zero;


        if (null != _gcam)
        {
            _target = _gcam.WorldToViewportPoint(pos);
        }

        _target = _uicam.ViewportToWorldPoint(_target);
        _target.z = 0.0f;

        // from is this object's own transform, so this line and the next move the same transform
        // to the same point.
        _tw_pos.from.position = _target;


        this.gameObject.transform.position = _target; 

        return;
    }

    public void on_complete()
    {
        // In test mode only the reward panel's coin count is raised by one, and the object is kept
        // for another run.
        if (_b_test)
        {
            if (null != _pl_reward)
            {
                _pl_reward.request_coin_up(1);
            }

            return;
        }


        // Gold adds _value to the coin count and chest adds it to the chest count; the object is
        // destroyed in both cases.
        if (type.gold == _type)
        {
            if (null != mgr_gui.singleton)
            {
                mgr_gui.singleton.request_coin_up(_value);
            }

        } else if (_type == type.chest)
        {
            if (null != mgr_gui.singleton)
            {
                mgr_gui.singleton.request_chestbox_up(_value);
            }
        }
        DestroyObject(this.gameObject);
    }



}
