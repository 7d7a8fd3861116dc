/*
 * Shows a panel that, once its opening animation ends, starts game-server access using the single
 * server group stored in mgr_gui's server info. start_panel registers the panel in
 * mgr_gui._pl_connect_gs. It then either runs start directly or plays an alpha fade-in with a
 * vertical scale-up whose finish callback is start. start calls on_connect_gs before base.start.
 * end_panel plays the reverse animation and lets the tween call finish, and request_finish clears
 * the mgr_gui registration.
 */
using UnityEngine;

public class ui_panel_connect_gs : ui_panel_base
{
    public UILabel m_lbl_explain;

    private void Awake()
    {

    }
    private void Start()
    {
    }

    public void on_connect_gs()
    {
        // Access goes ahead only when exactly one group is listed. With zero or several groups
        // nothing is sent, and this panel offers no choice between groups.
        if (mgr_gui.singleton._server_info._lst_info.Count == 1)
        {
            qualalio.gs_group_info gi = mgr_gui.singleton._server_info._lst_info[0];
            mgr_network.singleton.process_access_gs_without_select(gi, mgr_gui.singleton._server_info._id, mgr_gui.singleton._server_info._pw);
        }
    }
    public void on_request_friend()
    {
        GameObject go = mgr_gui.singleton.create_ui_by_path("res_ui_base/panel_request_friend", e_ui_anchor._e_center);
        if (null != go)
        {
            ui_panel_request_friend pl = go.GetComponent<ui_panel_request_friend>();
            if (null != pl)
            {
                pl.start_panel();
            }
        }
    }
    override public void start_panel()
    {
        mgr_gui.singleton._pl_connect_gs = this;

        // If either tween is unassigned, the animation is skipped and start runs at once, so the
        // connection attempt still happens.
        if (null == m_tw_end_alpha)
        {
            start();
            return;
        }
        if (null == m_tw_start_scale)
        {
            start();
            return;
        }

        m_tw_end_alpha.from = 0.0f;
        m_tw_end_alpha.to = 1.0f;
        m_tw_end_alpha.ResetToBeginning();
        m_tw_end_alpha.enabled = true;
        // in/out animation
        m_tw_start_scale.eventReceiver = this.gameObject;
        m_tw_start_scale.callWhenFinished = "start";	// 애니메이션이 끝나면 호출 할 함수. finish 또는 type callback (객체 함수) 이어야 한다.
        // Scale y goes from 0 to 1 while x and z stay at 1, so the panel opens vertically.
        m_tw_start_scale.from.x = 1.0f;
        m_tw_start_scale.from.y = 0.0f;
        m_tw_start_scale.from.z = 1.0f;
        m_tw_start_scale.to.x = 1.0f;
        m_tw_start_scale.to.y = 1.0f;
        m_tw_start_scale.to.z = 1.0f;
        m_tw_start_scale.ResetToBeginning();
        m_tw_start_scale.enabled = true;
    }
    override public void start()
    {
        on_connect_gs();
        base.start();
    }
    override public void request_finish()
    {
        mgr_gui.singleton._pl_connect_gs = null;
        base.request_finish();
    }
    override public void end_panel()
    {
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

        m_tw_end_alpha.from = 1.0f;
        m_tw_end_alpha.to = 0.0f;
        m_tw_end_alpha.ResetToBeginning();
        m_tw_end_alpha.enabled = true;
        // in/out animation
        m_tw_start_scale.eventReceiver = this.gameObject;
        m_tw_start_scale.callWhenFinished = "finish";	// 애니메이션이 끝나면 호출 할 함수. finish 또는 type callback (객체 함수) 이어야 한다.
        m_tw_start_scale.from.x = 1.0f;
        m_tw_start_scale.from.y = 1.0f;
        m_tw_start_scale.from.z = 1.0f;
        m_tw_start_scale.to.x = 1.0f;
        // Closing shrinks y from 1 to 0.01 and leaves x and z at 1. finish is reached through the
        // tween's named callback, not called here.
        m_tw_start_scale.to.y = 0.01f;
        m_tw_start_scale.to.z = 1.0f;
        m_tw_start_scale.ResetToBeginning();
        m_tw_start_scale.enabled = true;
    }
    override public void finish()
    {
        base.finish();
    }
}
