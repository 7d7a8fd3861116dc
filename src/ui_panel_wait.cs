/*
 * Shows a wait message until an acknowledgement arrives. start_panel fills the labels, then start
 * sends a load-complete notice through mgr_wrap_net and arms polling. Update checks mgr_obj each
 * frame for acknowledgement 20003; once it arrives it invokes _query_result and requests finish.
 * end_panel fades the panel and squashes it vertically, and finish runs when the scale tween ends.
 */
using System.Linq;

public class ui_panel_wait : ui_panel_base {
    public UILabel _lbl_title = null;
    public UILabel _lbl_explain = null;
    public query_empty _query_result = null;

    bool _b_check = false;

    private void Awake() { }

    private void Start() {       
    }

    private void Update() {
        if (_b_check) {
            if (mgr_obj.singleton.is_complete_ack(20003) == true) {
                if (_query_result != null) {
                    _query_result.Invoke();
                }

                request_finish();
                // Clearing the flag makes the callback and request_finish run only once.
                _b_check = false;
            }
        }
    }

    void set_text() {
        if (null != _lbl_title) {
            _lbl_title.text = table_string.singleton.get_string_by_keyname("txt_wait_player");
        }
       
        if (null != _lbl_explain) {
            _lbl_explain.text = table_string.singleton.get_string_by_keyname(string.Empty);
        }
    }

    public override void end_panel() {
        // Without either tween there is nothing to animate, so the panel finishes at once.
        if (null == m_tw_end_alpha) {
            finish();
            return;
        }

        if (null == m_tw_start_scale) {
            finish();
            return;
        }

        m_tw_end_alpha.from = 1f;
        m_tw_end_alpha.to = 0f;
        m_tw_end_alpha.ResetToBeginning();
        m_tw_end_alpha.enabled = true;

        m_tw_start_scale.eventReceiver = gameObject;
        // The scale tween calls finish by name when it ends; the alpha tween has no callback, so
        // both tweens must exist.
        m_tw_start_scale.callWhenFinished = "finish";
        m_tw_start_scale.from.x = 1f;
        m_tw_start_scale.from.y = 1f;
        m_tw_start_scale.from.z = 1f;
        m_tw_start_scale.to.x = 1f;
        // Only height shrinks, from 1 to 0.01, squashing the panel into a line.
        m_tw_start_scale.to.y = 0.01f;
        m_tw_start_scale.to.z = 1f;
        m_tw_start_scale.ResetToBeginning();
        m_tw_start_scale.enabled = true;        
    }

    public override void start_panel() {
        set_text();
        base.start_panel();
    }

    public override void start() {
        _b_check = true;
        mgr_wrap_net.singleton.send_uu_dh_cb_comp_load();
        base.start();
    }

    public override void request_finish() {
        base.request_finish();
    }

    public override void finish() {
        base.finish();
    }
}
