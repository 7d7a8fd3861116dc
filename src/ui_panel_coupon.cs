/*
 * Shows a coupon web panel above a backing layer and closes it once the native web view reports
 * that it has closed. start_panel puts this panel at depth 45 and a background panel one depth
 * below it, then calls start. Start records the frame height and hooks load and close callbacks
 * into mgr_wrap_native. The back action closes the panel only after one of those callbacks has
 * fired. finish destroys the background layer before running the base finish.
 */
using UnityEngine;
using System;

public class ui_panel_coupon : ui_panel_base
{
    public GameObject _bg_layer;
    public UISprite _spr_frame;
    public UILabel _lbl_caption;
    private bool _b_load_web = false;

    public string _url = string.Empty;

    private int _frame_height = 100;

    private void Start()
    {
        if (null != _spr_frame)
        {
            _frame_height = _spr_frame.height;
        }

        string url = (string)FenteRio.service_info.singleton._coupon_url + FenteRio.web.singleton._user_info._aid;
        if (string.IsNullOrEmpty(url))
        {
            on_btn_close();
            return;
        }

        _b_load_web = false;
        mgr_wrap_native.singleton._qy_web_start = (query_empty)this.load_complete_web;
        mgr_wrap_native.singleton._qy_web_close = (query_empty)this.close_web;
    }

    private void Update()
    {
    }

    public void on_btn_close()
    {
        finish();

    }

    public void set_text()
    {
    }
    public void load_complete_web()
    {
        _b_load_web = true;
    }

    public void close_web()
    {
        // close되는 타이밍
        _b_load_web = true;
        // on_back closes the panel only when _b_load_web is true, which the line above ensures.
        on_back();
    }

    public override bool on_back()
    {
        // Back is ignored until the web view reports that it has loaded or closed. The method
        // returns true in both cases.
        if (false == _b_load_web)
            return true;
        on_btn_close();
        return true;
    }

    override public void start_panel()
    {
        int depth = 45;
        mgr_gui.adjust_depth(this.gameObject, depth);

        _bg_layer = mgr_gui.singleton.create_ui_by_path("res_ui_base/panel/panel_bg", e_ui_anchor._e_center);
        if (null != _bg_layer)
        {
            // The background takes this panel's layer and sits one depth below it, at 44 here.
            _bg_layer.layer = this.gameObject.layer;
            mgr_gui.adjust_depth(_bg_layer, depth - 1);
        }
        start();
    }

    override public void request_finish()
    {
        base.request_finish();
    }

    override public void start()
    {
        base.start();
    }

    override public void end_panel()
    {
        finish();
    }

    override public void finish()
    {
        // bg layer.
        if (null != _bg_layer)
        {
            UnityEngine.Object.DestroyObject(_bg_layer);
            _bg_layer = null;
        }

        base.finish();
    }

    override public string type()
    {
        return type_name();
    }
    static new public string type_name()
    {
        return "ui_panel_coupon";
    }
}
