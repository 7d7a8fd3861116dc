/*
 * Floats a damage number and optional message from a source transform using position, scale and
 * alpha tweens. A request_update overload writes the text, sets the position tween's start and
 * camera, activates the object and raises _b_reset. The next Update sees that flag and restarts
 * all three tweens through set_ui. update_ui drives the position tween each time it is called, and
 * finish destroys the object except in test mode. Test mode fires one request from _test_start and
 * _test_end when _b_test_init is set, and advances the tween in LateUpdate.
 */
using UnityEngine;

public class ui_damage : ui_hud{

    public UILabel _lbl_damage = null;
    public UILabel _lbl_msg = null;
    public float _t_delay = 0.0f;
    public TweenWorldTransform _tw_pos = null;
    public TweenScale _tw_scale = null;
    public TweenAlpha _tw_alpha = null;

    public Camera _gcam = null;
    public Camera _uicam = null;

    public Vector3 _target = Vector3.zero;
    public Vector3 _v_pos = Vector3.zero;
    public Vector3 _v_to = Vector3.zero;
    Transform _tf_pos = null;
    bool _visible = false;

    public obj_container m_container = null;

    public bool _b_update = false;

    public bool _b_test = false;
    public bool _b_test_init = false;
    public Transform _test_start = null;
    public Transform _test_end = null;
    public string _test_string = "test";

    /// <summary>
    /// Defers the tween restart to Update, after request_update has written the label and the
    /// tween's start and camera.
    /// </summary>
    bool _b_reset = false;

    void Start() {

        _tf_pos = transform;

        if (null != mgr_input.singleton) {
            _gcam = mgr_input.singleton.get_main_camera();
        }
      
        _uicam = NGUITools.FindCameraForLayer(gameObject.layer);
    }
    void Update () {

        if (null != mgr_gui.singleton) {
            mgr_gui.singleton.add_hud(this);
        }

        // When mgr_input reports a different main camera, both the cached camera and the position
        // tween's camera are switched so the label keeps projecting through the current view.
        if (null != mgr_input.singleton
            &&  _gcam != mgr_input.singleton.get_main_camera())
        {

            _gcam = mgr_input.singleton.get_main_camera();

            if (null != _tw_pos)
            {
                _tw_pos._gcam = _gcam;
            }
        }

        if (_b_test 
            && _b_test_init)
        {
            request_update(_test_string, _test_start, _test_end);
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
        if (_b_test 
            && null != _tw_pos 
            && _tw_pos.enabled)
        {
            _tw_pos.update_ui();
        }
    }

    public void request_update(string p_value, Transform p_from, Transform p_to ) {


        _b_update = true;
        _b_reset = true;

        // Reactivates a deactivated instance so its Update runs and picks up _b_reset.
        if (false == gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }
       
        if (_lbl_damage != null)
        {
            _lbl_damage.text = p_value;
        }
        
        // The tween's delay is overwritten only when _t_delay is positive; at zero the tween keeps
        // the delay it already had.
        if (_t_delay > 0.0f) {
            _tw_pos.delay = _t_delay;
        }
        _tw_pos.from = p_from;

        // When the loader singleton exists, the tween uses mgr_input's main camera; otherwise it
        // uses the camera cached in Start.
        if (null != mgr_loader.singleton )
        {
            _tw_pos._gcam = mgr_input.singleton.get_main_camera();
        }else
        {
            _tw_pos._gcam = _gcam;
        }
        
    }

    public void request_update(string p_value, Transform p_from, float p_offset)
    {
        _b_update = true;
        _b_reset = true;

        if (false == gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }

        if (_lbl_damage != null)
        {
            _lbl_damage.text = p_value;
        }

        if (_t_delay > 0.0f)
        {
             _tw_pos.delay = _t_delay;
        }
        _tw_pos.from = p_from;
        // The tween's own _v_to.y is scaled in place, so repeated calls on one instance compound:
        // y 1.0 scaled twice by 1.5 becomes 2.25.
        _tw_pos._v_to.y = _tw_pos._v_to.y * p_offset;

        if (null != mgr_loader.singleton)
        {
            _tw_pos._gcam = mgr_input.singleton.get_main_camera();
        }
        else
        {
            _tw_pos._gcam = _gcam;
        }
    }

    public void request_update(string p_value, string p_msg, Transform p_from, Transform p_to)
    {


        _b_update = true;
        _b_reset = true;

        if (false == gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }
        
        if (_lbl_damage != null)
        {
            // An empty value hides the damage label. An empty message leaves the message label in
            // whatever state it was already in.
            if ( false == string.IsNullOrEmpty(p_value) )
            {
                _lbl_damage.text = p_value;
            }
            else
            {
                _lbl_damage.gameObject.SetActive(false);
            }
            
        }

        if (_lbl_msg != null && false == string.IsNullOrEmpty(p_msg)  )
        {
            _lbl_msg.gameObject.SetActive(true);
            _lbl_msg.text = p_msg;
        }

        if (_t_delay > 0.0f) {
            _tw_pos.delay = _t_delay;
        }

        
        _tw_pos.from = p_from;

        if (null != mgr_loader.singleton)
        {
            _tw_pos._gcam = mgr_input.singleton.get_main_camera();
        }
        else
        {
            _tw_pos._gcam = _gcam;
        }
    }

    /// <summary>
    /// Enables each tween present and rewinds it to its start, so a reused label replays from the
    /// beginning.
    /// </summary>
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

    public override void update_ui() {
        if(null != _tw_pos)
            _tw_pos.update_ui();
    }

    public void finish()
    {
        // In test mode the object is kept so the test can be fired again.
        if (_b_test) {
            return;
        }
        DestroyObject(this.gameObject);
    }
}
