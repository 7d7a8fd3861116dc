/*
 * Shows a tutorial pointer over one control of another panel and finishes once that control is
 * used. set_info binds the pointer to an owner panel and a quest condition, then registers it with
 * mgr_gui under the quest id. Each frame, Update asks the owner panel for the control's transform,
 * moves _ui_index onto it and raises this panel above the control's UIPanel the first time. It
 * hides the pointer while another quest claims the explanation, in preview, when the target is
 * inactive, or while a tutorial index panel is open. A press locks input; on_btn_apply unlocks it,
 * completes the condition, applies it to the owner and finishes, which unregisters the pointer.
 */
using UnityEngine;

public class ui_panel_tuto_inst_idx : ui_panel_base {
    public int _id_quest = 0;
    public Collider _col = null;
    public GameObject _ui_index = null;
    public qt_condi _condi = null;
    public ui_panel_base _pl_ui = null;
    public Transform _tf_target = null;
    public bool _b_select_target = false;
    public bool _b_init = false;
    public bool _b_test = false;
    public bool _lock_button = false;

    public int _depth = 0;
    public UIPanel _find_parent = null;
    
    public int _id = -1;

  private void Awake() {
        
    }

  private void Start() {
    
    }

    void Update() {
        if(_b_test) {
            _b_test = false;
        }

        if(_pl_ui != null && _condi != null) {
            // A null transform means the owner has no control for this code, and the next line
            // hides the pointer.
            _tf_target = _pl_ui.get_ui_tf_by_index (_condi._code);
            util_common.set_active(_ui_index.gameObject, _tf_target != null);

            if(_tf_target != null) {
                _ui_index.transform.position = _tf_target.position;

                // The parent lookup runs once; _depth is the parent's depth plus 5 (parent 10
                // gives 15), and start_panel reuses this value.
                if ( _find_parent == null ) {
                    _find_parent = NGUITools.FindInParents<UIPanel>(_tf_target.gameObject);
                    _depth = _find_parent.depth + 5;

                    mgr_gui.adjust_depth(gameObject, _depth);
                }   

                ui_panel_tuto_index _pl_tuto = (ui_panel_tuto_index)mgr_gui.singleton.get_ui_pl(ui_panel_tuto_index.type_name());
                ui_panel_qt_dialog _pl_dialog = (ui_panel_qt_dialog)mgr_gui.singleton.get_ui_pl(ui_panel_qt_dialog.type_name());

                // the button stays locked while a quest dialog is open
                _lock_button = (_pl_dialog != null);

                bool _b_show = true;
                // A positive _idx_condi_explain is a quest id claimed by a condition with
                // _turn_off_another_explain; only that quest's pointer may show then.
                if (mgr_gui.singleton._idx_condi_explain > 0 && mgr_gui.singleton._idx_condi_explain != _id_quest) {
                    _b_show = false;
                }
                if (mgr_blackboard.singleton.is_preview()) {
                    _b_show = false;
                }
                if (_tf_target.gameObject.activeSelf == false) {
                    _b_show = false;
                }
                if (_find_parent.gameObject.activeSelf == false) {
                    _b_show = false;
                }

                if (!_b_show || _pl_tuto != null || !mgr_quest.singleton._b_explain_quest_act) {
                    if (_ui_index.activeSelf) {
                        _ui_index.SetActive(false);
                    }
                } else if (!_ui_index.activeSelf) {
                    _ui_index.SetActive(true);
                }

                // Set on the first frame a target is found; from then on set_info returns without
                // rebinding.
                _b_init = true;
            }
        }

    }

    public void set_info(ui_panel_base p_owner, qt_condi p_condi, int p_depth) {
        if (_b_init) {
            return;
        }

        _pl_ui = p_owner;
        _condi = p_condi;

        if (p_condi._turn_off_another_explain) {
            mgr_gui.singleton._idx_condi_explain = _condi._qt_tran._owner.get_quest_id();
        }

        // The owner's callback now runs query_ui, so the owner can mark this condition complete
        // without a press.
        _pl_ui._callback = query_ui;
        // event receiver : trigger -> parent object based on ownership
        _condi._evt_reciver = _pl_ui.gameObject;

        if (null != _ui_index) { 
            _ui_index.SetActive( false );
        }
        // register to custom ui list
        _id_quest = _condi._qt_tran._owner.get_quest_id();
        // request_finish removes the entry under this same quest id.
        mgr_gui.singleton.add_tuto_inst_idx( _id_quest, this );
    }

    /// <summary>
    /// Input is locked on press and unlocked in on_btn_apply; a press while the button is locked
    /// locks nothing, as on_btn_apply then returns before the unlock.
    /// </summary>
    public void on_press() {        
        if (null != mgr_input.singleton && !_lock_button) {
            mgr_input.singleton.set_lock_control(true);
        }
    }

    public void on_btn_apply() {
        Debug.Log("ui_panel_tuto_inst_idx : on_btn_apply");
        if(_lock_button) {
            return;
        }
        if (null != mgr_input.singleton) {
            mgr_input.singleton.set_lock_control(false);
        }

        if(_condi != null) {            
            _condi._complete = true;

            if (_pl_ui != null && _condi != null) {
                // The owner is applied twice, first by the condition's code and then with the
                // condition object itself.
                _pl_ui.apply_ui_by_index(_condi._code);
                _pl_ui.apply_ui_by_index(_condi);
            }
        }

        mgr_sound.singleton.play_btn_click_sound();
        request_finish();
    }

    public override bool on_back() {
        return true;
    }

    public void query_ui(ui_panel_base p_ui) {
        if(_condi != null) {
            _condi._complete = true;
        }
    }

    public override void start_panel() {
        mgr_gui.adjust_depth(gameObject, _depth);
        start();
    }

    public override void start() {
        base.start();
    }

    public override void request_finish() {
        if(null != _condi) {
            if(_condi._turn_off_another_explain) {
                // Resets the claim to -1 only if this condition made it, so other quests' pointers
                // show again.
                mgr_gui.singleton._idx_condi_explain = -1;
            }
            mgr_gui.singleton.remove_tuto_inst_idx( _id_quest );
        }

        base.request_finish();
    }

    public override void end_panel() {
        finish();
    }

    public override void finish() {
        base.finish();
    }
}
