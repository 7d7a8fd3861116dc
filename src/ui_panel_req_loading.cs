/*
 * Loading panel that closes itself after fWaitTime seconds, or sooner when an animation event
 * calls finish_loading. On finish it first runs the process callback. If _b_time_out is set, it
 * then passes _pid to the timeout callback. It switches off the loader camera's render-texture
 * output before the base class finishes.
 */
using UnityEngine;

public class ui_panel_req_loading : ui_panel_base
{
    public UnityEngine.Transform _trs_loaling = null;
    public Vector3 pos;

    public query_empty _query_process = null;
    public string _pid = null;
    public bool _b_time_out = false;
    public query_string _time_out_callback = null;
    public bool bGo = true;

    public float fWaitTime = 4f;
    public int speed = 5;

    /// <summary>
    /// Seconds since the panel started updating. Update calls request_finish on every frame once
    /// this exceeds fWaitTime.
    /// </summary>
    private float _acc_time = 0.0f;

    private bool _b_finish = false;

    void Awake()
    {

    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        _acc_time += Time.deltaTime;
        if (fWaitTime < _acc_time)
        {
            request_finish();
        }
    }

    public void InitScene()
    {
    }

    //  애니메이션에서 직접 호출하는 방식
    public void finish_loading()
    {
        // Adding the whole wait time pushes the counter past the limit. Example: with fWaitTime 4
        // and 1.5 seconds elapsed, the counter becomes 5.5, so the next Update requests the
        // finish.
        _acc_time += fWaitTime;
    }

    public void on_finish_scale()
    {
    }

    public override void start_panel()
    {
        int depth = 1190;
        mgr_gui.adjust_depth(this.gameObject, depth);

        // If either tween is missing, the panel finishes at once and start is never reached.
        if (null == m_tw_end_alpha)
        {
            finish();
            return;
        }

        if (null == m_tw_start_scale)
        {
            finish();
            return;
        }

        start();
    }

    public override void request_finish()
    {
        Debug.Log("request_req_loading ------------------------request_finish , time : " + fWaitTime);
        base.request_finish();
    }

    public override void end_panel()
    {
        // Every branch of end_panel ends in finish, whether or not the tweens exist.
        if (null == m_tw_end_alpha)
        {
            finish();
            return;
        }

        if (null == m_tw_start_scale)
        {
            finish();
            return;
        }

        finish();
    }

    public override void start()
    {
        InitScene(); 

        base.start();
    }

    public override void finish()
	{
        if (null != _query_process)
        {
            _query_process();
        }

        //  타임아웃 처리.
        if (_b_time_out && null != _time_out_callback)
        {
            _time_out_callback(_pid);
        }

        //  강제로 카메라 끄기.
        dh_camera dh = mgr_loader.singleton._dh_cam;
        if (null != dh)
        {
            dh.set_active_rtt(false);
        }

        base.finish();
    }
}
