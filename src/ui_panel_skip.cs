/*
 * Skip panel that sits at a high draw depth, registers itself with mgr_gui while open and starts
 * at once without an opening animation. Selecting it disables the enter collider and requests
 * finish, which unregisters the panel. end_panel fades the panel out and finishes when the fade
 * ends, and finish fires the _query callback first.
 */
using UnityEngine;

public class ui_panel_skip : ui_panel_base
{
    public query_empty _query;
    public GameObject m_ui_start;
    public UILabel m_lbl_start;
    
    public GameObject _ui_top_layer;
    public Collider _col_enter;

    void Awake()
    {
    }

    void Start()
    {
        if (null != m_ui_start)
        {
        }
    }

    void Update()
    {
    }

    public void on_select_process()
    {
        if (null != _col_enter)
        {
            // Disabling the collider first keeps further presses from selecting again while the
            // panel closes.
            _col_enter.enabled = false;
        }
        request_finish();
    }

    public override void end_panel()
    {
        if (null == m_tw_end_alpha)
        {
            finish();
            return;
        }
        //---------------------------------
        m_tw_end_alpha.from = 1.0f;
        m_tw_end_alpha.to = 0.0f;
        // The fade tween calls finish by name once alpha reaches 0; without the tween the panel
        // finishes at once.
        m_tw_end_alpha.eventReceiver = gameObject;
        m_tw_end_alpha.callWhenFinished = "finish";
        m_tw_end_alpha.ResetToBeginning();
        m_tw_end_alpha.enabled = true;
    }

    //====================================
    /// <summary>
    /// 기존 start_panel() 구현 부분
    /// </summary>
    //====================================
    public override void start_panel()
    {
        int start_depth = 25;
        // The final depth is 25 + 131 = 156.
        mgr_gui.adjust_depth(gameObject, start_depth + 131);
        if (null != mgr_gui.singleton)
        {
            mgr_gui.singleton._pl_skip = this;
        }
        // Starts directly, with no opening tween.
        start();
    }

    public override void start()
    {
        base.start();
    }

    public override void request_finish()
    {
        if (null != mgr_gui.singleton)
        {
            mgr_gui.singleton._pl_skip = null;
        }
        base.request_finish();
    }

    public override void finish()
    {
        if (_query != null)
        {
            _query.Invoke();
        }
        base.finish();
    }
}
