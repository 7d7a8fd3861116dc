/*
 * Manages the GUI manager's panel history, popup depths, message boxes, the server-wait popup and
 * tooltips. _current_ui_stack is a list used as a stack, and its last element is the visible
 * screen. Request methods may first finish live panels, then push a panel_stack_data entry with
 * its parameters; where an inner builder creates a panel, that panel is attached to the entry.
 * Back and hierarchy moves pop entries and let move_to_prev_ui rebuild the nearest base panel and
 * one popup above it. Server requests run in a coroutine that polls a check delegate, raises the
 * shared processing popup and reports a timeout through the callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using FenteRio;
using static FenteRio.web;

public partial class mgr_gui : MonoBehaviour
{
    #region _z_ Methods for depth management for popup and panels.
    /// <summary>
    /// Hands out the current depth and scales the stored value for the next caller, so nested
    /// popups get growing depths; return_popup_depth undoes one step by dividing. Example: with
    /// _popup_depth 10 and _popup_depth_mul 2, the call returns 10 and leaves 20, and the next call
    /// returns 20 and leaves 40. Calls must be paired with return_popup_depth in reverse order, and
    /// the multiplier must not be zero.
    /// </summary>
    public int create_popup_depth()
    {
        int _z_original_popup_depth = _popup_depth;
        _popup_depth = _popup_depth * _popup_depth_mul;
        return _z_original_popup_depth;
    }

    /// <summary>
    /// Fixed band for ordinary popups: 10 plus the offset, e.g. offset 5 gives 15.
    /// </summary>
    public int get_popup_depth_normal(int p_offset = 0)
    {
        return 10 + p_offset;
    }

    /// <summary>
    /// Band kept above the normal one: 20 plus the offset; request_arena_opponent_info passes 20
    /// and gets 40.
    /// </summary>
    public int get_popup_depth_front(int p_offset)
    {
        return 20 + p_offset;
    }

    
    /// <summary>
    /// Integer division reverses one create_popup_depth step exactly only while the multiplication
    /// did not overflow.
    /// </summary>
    private void return_popup_depth()
    {
        _popup_depth = _popup_depth / _popup_depth_mul;
    }

    /// <summary>
    /// Places a new popup one above the deepest UIPanel under the given panel, e.g. child depths 3
    /// and 7 give 8.
    /// </summary>
    public int create_popup_depth_by_panel_base(ui_panel_base p_ui_panel_base)
    {
        return get_max_panel_depth_in_child(p_ui_panel_base.gameObject) + 1;
    }

    public int get_max_panel_depth_in_child(GameObject p_gameobject)
    {
        // Starting at 0 means a hierarchy with no panels, or with only negative depths, yields 0.
        int _z_max_depth = 0;
        // Passing true includes inactive children, and GetComponentsInChildren also checks the
        // object itself.
        UIPanel[] _z_ar_s_ui_panels = p_gameobject.GetComponentsInChildren<UIPanel>(true);
        foreach (UIPanel _z_s_ui_panel in _z_ar_s_ui_panels)
        {
            _z_max_depth = Mathf.Max(_z_max_depth, _z_s_ui_panel.depth);
        }
        return _z_max_depth;
    }

    public int get_max_widget_depth_in_child(GameObject p_gameobject)
    {
        // Same scan as get_max_panel_depth_in_child but over UIWidget depths; the result is 0 when
        // no widget is found or all depths are negative.
        int _z_max_depth = 0;
        UIWidget[] _z_ar_s_ui_widgets = p_gameobject.GetComponentsInChildren<UIWidget>(true);
        foreach (UIWidget _z_s_ui_widget in _z_ar_s_ui_widgets)
        {
            _z_max_depth = Mathf.Max(_z_max_depth, _z_s_ui_widget.depth);
        }
        return _z_max_depth;
    }
    #endregion

    #region _z_ Arana request & response message box & server response wait popup
    /// <summary>
    /// With a threshold of 0 the coroutine raises the wait popup on its second loop pass: on the
    /// first pass Time.time still equals the start time, so the elapsed 0 is not greater than 0.
    /// </summary>
    public float get_server_response_wait_popup_threshold()
    {
        return 0.0f;
    }

    /// <summary>
    /// Polling interval for the server-wait coroutine and for the tooltip press delay; a failed
    /// response check is retried once per interval, so a timeout can be noticed up to one interval
    /// late.
    /// </summary>
    public float get_server_response_wait_popup_yield_wait_time()
    {
        return _server_response_wait_popup_yield_wait_time;
    }

    /// <summary>
    /// True between request_server_response_wait_popup and
    /// request_finish_server_response_wait_popup; while set, the coroutine does not raise another
    /// popup and request_esc ignores the key.
    /// </summary>
    public bool get_server_response_wait_popup_created()
    {
        return _server_response_wait_popup_created;
    }

    public void request_server_response_wait_popup(string p_msg)
    {
        // Uses the processing message type with no buttons or receiver, so the popup offers
        // nothing to answer and stays until hidden by type.
        mgr_gui.singleton.show_msg(e_ui_msg_type._e_processing, p_msg, e_ui_msg._e_none, null, null, null);
        _server_response_wait_popup_created = true;
    }

    public void request_finish_server_response_wait_popup()
    {
        // Hides by type rather than by id because request_server_response_wait_popup keeps no id
        // for the popup.
        mgr_gui.singleton.hide_type_msg(e_ui_msg_type._e_processing);
        _server_response_wait_popup_created = false;
    }

    #region Send and wait server response.
    /// <summary>
    /// Bundle of delegates and options for one request; the send, check and callback delegates must
    /// all be non-null or the request is refused with an error log.
    /// </summary>
    public class send_and_wait_server_response_parameters
    {
        public send_and_wait_server_response__send_packet _send_packet_func = null;
        public object[] _parameters_to_send_packet = null;
        public send_and_wait_server_response__check_get_server_response _check_get_server_response_func = null;
        public on_req__callback _callback = null;

        /// <summary>
        /// Any value at or below 0, including this default, makes the coroutine use a 10 second
        /// timeout.
        /// </summary>
        public float _wait_time = -1.0f;
    }

    public void send_and_wait_server_response(out bool p_var_check_get_server_response,
                                              send_and_wait_server_response_parameters p_parameters)
    {
        // The out value is always false on return, whether the request starts or is refused,
        // because the response is only known later inside the coroutine.
        p_var_check_get_server_response = false;

        if (null == p_parameters)
        {
            log_reporter.ReportError("send and wait server response faild. p_parameters is null.");
            return;
        }

        if (null == p_parameters._send_packet_func)
        {
            log_reporter.ReportError("send and wait server response faild. p_parameters._send_packet_func is null.");
            return;
        }

        if (null == p_parameters._check_get_server_response_func)
        {
            log_reporter.ReportError("send and wait server response faild. p_parameters._check_get_server_response_func is null.");
            return;
        }

        if (null == p_parameters._callback)
        {
            log_reporter.ReportError("send and wait server response faild. p_parameters._callback delegate is null.");
            return;
        }

        // Starting by name lets StopCoroutine with the same name cancel the wait; the parameters
        // object goes in as the coroutine's single argument.
        StartCoroutine("coroutine_send_and_wait_server_response", p_parameters);
    }

    /// <summary>
    /// Same checks as the parameters overload, but it builds the parameters object itself and
    /// carries the given timeout; the packet argument array may be null.
    /// </summary>
    public void send_and_wait_server_response_with_wait_time(out bool p_var_check_get_server_response,
                                                             send_and_wait_server_response__send_packet p_send_packet,
                                                             object[] p_parameters_to_send_packet,
                                                             send_and_wait_server_response__check_get_server_response p_check_get_server_response,
                                                             on_req__callback p_callback,
                                                             float p_wait_time)
    {
        p_var_check_get_server_response = false;

        if (null == p_send_packet)
        {
            log_reporter.ReportError("send and wait server response faild. send packet delegate is null.");
            return;
        }

        if (null == p_check_get_server_response)
        {
            log_reporter.ReportError("send and wait server response faild. check get server response is null.");
            return;
        }

        if (null == p_callback)
        {
            log_reporter.ReportError("send and wait server response faild. callback delegate is null.");
            return;
        }

        send_and_wait_server_response_parameters _z_parameters = new send_and_wait_server_response_parameters();

        _z_parameters._send_packet_func                 = p_send_packet;
        _z_parameters._parameters_to_send_packet        = p_parameters_to_send_packet;
        _z_parameters._check_get_server_response_func   = p_check_get_server_response;
        _z_parameters._callback                         = p_callback;
        _z_parameters._wait_time                        = p_wait_time;

        StartCoroutine("coroutine_send_and_wait_server_response", _z_parameters);
    }

    /// <summary>
    /// Passes -1 so the coroutine falls back to its 10 second default.
    /// </summary>
    public void send_and_wait_server_response(out bool p_var_check_get_server_response,
                                              send_and_wait_server_response__send_packet p_send_packet,
                                              object[] p_parameters_to_send_packet,
                                              send_and_wait_server_response__check_get_server_response p_check_get_server_response,
                                              on_req__callback p_callback)
    {
        float _z_wait_time = -1.0f;
        send_and_wait_server_response_with_wait_time(out p_var_check_get_server_response,
                                                     p_send_packet,
                                                     p_parameters_to_send_packet,
                                                     p_check_get_server_response,
                                                     p_callback,
                                                     _z_wait_time);
    }

    /// <summary>
    /// Sends once, then polls the check delegate every wait interval until it reports a response or
    /// the timeout passes. Only the timeout path invokes the callback. This coroutine never hides
    /// the wait popup or clears its flag; that is left to
    /// request_finish_server_response_wait_popup. Example: wait time 3, interval 0.5 and no
    /// response: the popup appears after 0.5 s, and the callback fires on the first check after 3
    /// s.
    /// </summary>
    private IEnumerator coroutine_send_and_wait_server_response(send_and_wait_server_response_parameters p_parameters)
    {
        send_and_wait_server_response__send_packet _z_send_packet = p_parameters._send_packet_func;
        object[] _z_parameters_to_send_packet = p_parameters._parameters_to_send_packet;
        send_and_wait_server_response__check_get_server_response _z_check_get_server_response = p_parameters._check_get_server_response_func;
        on_req__callback _z_callback = p_parameters._callback;

        _z_send_packet(_z_parameters_to_send_packet);

        float _z_wait_time = 10.0f;
        float _z_wait_start_time = Time.time;

        if (0.0f < p_parameters._wait_time)
        {
            _z_wait_time = p_parameters._wait_time;
        }

        // The check runs before the timeout test, so a response that arrives on the same pass as
        // the deadline still counts as success.
        while (false == _z_check_get_server_response())
        {
            // Fail to request.
            if (_z_wait_start_time + _z_wait_time < Time.time)
            {
                // The callback receives an object array whose first element false signals failure;
                // break ends the coroutine without further polling.
                object[] _z_parameters_to_callback = { false };
                _z_callback(_z_parameters_to_callback);
                break;
            }

            // Server response wait popup.
            if (false == mgr_gui.singleton.get_server_response_wait_popup_created())
            {
                if (Time.time - _z_wait_start_time > mgr_gui.singleton.get_server_response_wait_popup_threshold())
                {
                    // Raised only once per wait, because the created flag is tested first; the
                    // text comes from get_coding_string.
                    string _z_msg = get_coding_string.common.msg_requesting();
                    mgr_gui.singleton.request_server_response_wait_popup(_z_msg);
                }
            }

            // The interval is read on each pass, so changing it affects a wait that is already
            // running.
            yield return new WaitForSeconds(mgr_gui.singleton.get_server_response_wait_popup_yield_wait_time());
        }
    }
    #endregion

    /// <summary>
    /// Fixed text box with an OK button and no receiver, so pressing OK only closes it; the depth
    /// is passed through to request_message_box.
    /// </summary>
    public void request_messge_box_not_implemented(int p_depth)
    {
        mgr_gui.singleton.request_message_box("Under Construction.",
            e_ui_msg._e_ok,
            p_depth,
            null,
            null,
            null);
    }

    /// <summary>
    /// Same kind of box as the not-implemented one, at a fixed depth of 100; hide_result_panel and
    /// show_result_panel route here.
    /// </summary>
    public void request_messge_box_deprecated()
    {
        mgr_gui.singleton.request_message_box("Deprecated Code.",
            e_ui_msg._e_ok,
            100,
            null,
            null,
            null);
    }

    /// <summary>
    /// Forwards every argument unchanged to request_message_box and returns its id.
    /// </summary>
    public int request_message_box_temp_log(string p_str_msg,
                                            e_ui_msg p_type,
                                            int p_depth,
                                            GameObject p_receiver,
                                            string p_callback_ok,
                                            string p_callback_cancel)
    {
        return request_message_box(p_str_msg, p_type, p_depth, p_receiver, p_callback_ok, p_callback_cancel);
    }

    /// <summary>
    /// Also a direct forward with no extra fade handling here; the optional receiver and callback
    /// names default to null.
    /// </summary>
    public int request_message_box_fade_out(string p_str_msg,
                                                e_ui_msg p_type,
                                                int p_depth,
                                                GameObject p_receiver = null,
                                                string p_callback_ok = null,
                                                string p_callback_cancel = null)
    {
        return request_message_box(p_str_msg, p_type, p_depth, p_receiver, p_callback_ok, p_callback_cancel);
    }

    /// <summary>
    /// Shows the shared message panel and returns the id under which it is stored in m_dic_msg. It
    /// returns -1 when the prefab, its ui_panel_msg or its UIPanel is missing, or when the id is
    /// already taken. Only one box is tracked as current, and any previous one is hidden first.
    /// </summary>
    public int request_message_box(string p_str_msg,
                                      e_ui_msg p_type, 
                                      int p_depth,
                                      GameObject p_receiver = null,
                                      string p_callback_ok = null,
                                      string p_callback_cancel = null)
    {
        // -1 marks that no box is current; the previous box is hidden before the new one is
        // created so two boxes do not stack.
        if (m_cur_msg_id != -1)
        {
            hide_msg(m_cur_msg_id);
            m_cur_msg_id = -1;
        }

        GameObject _z_go_msg = create_ui_by_path("res_ui_base/panel/panel_msg", e_ui_anchor._e_center);

        if (null == _z_go_msg)
            return -1;

        ui_panel_msg _z_panel_msg = _z_go_msg.GetComponent<ui_panel_msg>();

        if (null == _z_panel_msg)
            return -1;

        UIPanel _z_ui_panel = _z_go_msg.GetComponent<UIPanel>();

        if (null == _z_ui_panel)
            return -1;

        #region Depth setting.
        // A negative depth turns custom depth off. A depth of 0 turns it on but leaves the prefab
        // depth as it is. A positive value such as 100 is written to the UIPanel.
        bool _z_use_custom_depth = ( 0 <= p_depth );
        _z_panel_msg.set_use_custon_depth(_z_use_custom_depth);
        if (0 < p_depth)
        {
            _z_ui_panel.depth = p_depth;
        }
        #endregion

        // Ids freed into m_lst_gen_msg_id are reused first, taking the front of the list;
        // otherwise the counter is raised, e.g. counter 3 with an empty list gives id 4.
        int _z_add_index = m_gen_msg_id;

        if (m_lst_gen_msg_id.Count > 0)
        {
            _z_add_index = m_lst_gen_msg_id[0];
            m_lst_gen_msg_id.Remove(_z_add_index);
        }
        else
        {
            m_gen_msg_id++;
            _z_add_index = m_gen_msg_id;
        }

        // Only a free id registers the panel; the panel also keeps the id in m_index, and the id
        // becomes the current message.
        if (false == m_dic_msg.ContainsKey(_z_add_index))
        {
            // Add message.
            m_dic_msg.Add(_z_add_index, _z_panel_msg);
            _z_panel_msg.m_index = _z_add_index;

            // Current message id.
            m_cur_msg_id = _z_add_index;

            // Show the UI message by type.
            _z_panel_msg.show_msg(p_type);
            _z_panel_msg.set_message(p_str_msg);

            // The receiver and callback method names are set only when a receiver is given;
            // without one, the panel keeps whatever values it already had.
            if (null != p_receiver)
            {
                _z_panel_msg.m_receiver = p_receiver;
                _z_panel_msg.m_callback_ok = p_callback_ok;
                _z_panel_msg.m_callback_cancel = p_callback_cancel;
            }

            return _z_add_index;
        }

        // On an id clash the new panel is destroyed so no unregistered box stays on screen, and -1
        // is returned.
        DestroyObject(_z_go_msg);
        m_gen_msg_id--;

        return -1;
    }
    #endregion

    /// <summary>
    /// Goes through get_top_stack_data, so on an empty stack this pushes a lobby entry as a side
    /// effect.
    /// </summary>
    public e_ui_panel_type get_current_ui_panel_type()
    {
        panel_stack_data _z_panel_stack_data = get_top_stack_data();
        return _z_panel_stack_data._panel_type;
    }

    /// <summary>
    /// The sound is chosen from the stack top, not from the given panel, so callers must push the
    /// entry before creating its panel, as the request methods here do.
    /// </summary>
    private void set_current_ui_panel_base(ui_panel_base p_current_ui_panel_base)
    {
        play_panel_bg_sound(get_current_ui_panel_type());
        _current_ui_panel_base = p_current_ui_panel_base;
    }

    /// <summary>
    /// Use when need to debug current ui stack.
    /// Debug.Log need some time cost so only use when test.
    /// </summary>
    public void debug_log_current_ui_stack()
    {
        string _z_log_msg = string.Empty;

        // Copies the list before building the text; entries print from bottom (index 0) to top, so
        // the visible screen is the last line.
        List<panel_stack_data> _z_stack_for_debug = new List<panel_stack_data>(_current_ui_stack.ToArray());

        _z_log_msg += "----------------------\n";

        foreach (panel_stack_data _z_data in _z_stack_for_debug)
        {
            e_ui_panel_type _z_ui_panel_type = _z_data._panel_type;
            _z_log_msg += _z_ui_panel_type.ToString();
            _z_log_msg += "\n";
        }

        _z_log_msg += "----------------------\n";

        Debug.Log(_z_log_msg);
    }

    /// <summary>
    /// Start-up setup: empties the stack and runs the popup data checks. Then, if a gui_variables
    /// prefab is assigned, it instantiates it under _gui_variable_parent.
    /// </summary>
    private void initialize_awake_bocos()
    {
        _current_ui_stack.Clear();

        initialize__check_popup_related_data();

        if (null == _prefab_gui_variabled)
            return;

        gui_variables _z_gui_variables = (gui_variables)GameObject.Instantiate(_prefab_gui_variabled);
        util_common.set_parent(_gui_variable_parent, _z_gui_variables.transform);
    }

    #region _z_ui Stack
    /// <summary>
    /// On an empty stack it logs an error and returns a fresh lobby entry that is not added to the
    /// list, so callers always get a non-null entry.
    /// </summary>
    public panel_stack_data pop_ui_stack()
    {
        if (_current_ui_stack.Count <= 0)
        {
            log_reporter.ReportError("current_ui_stack is empty.");
            panel_stack_data _z_data = new panel_stack_data();
            _z_data.set_panel_type(e_ui_panel_type.lobby);
            return _z_data;
        }

        int _z_last_index = _current_ui_stack.Count - 1;
        panel_stack_data _z_stack_data = _current_ui_stack[_z_last_index];

        _current_ui_stack.RemoveAt(_z_last_index);

        return _z_stack_data;
    }

    /// <summary>
    /// Removes only the topmost entry of that type and does not finish its panel; returns false if
    /// none matches.
    /// </summary>
    public bool remove_panel_stack(e_ui_panel_type p_panel_type)
    {
        for (int _z_process = _current_ui_stack.Count - 1; 0 <= _z_process; --_z_process)
        {
            panel_stack_data _z_s_stack_data = _current_ui_stack[_z_process];
            if (_z_s_stack_data._panel_type == p_panel_type)
            {
                _current_ui_stack.RemoveAt(_z_process);
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Unlike pop_ui_stack, this repairs an empty stack by pushing a non-popup lobby entry and
    /// returning it, so reads through this method never see an empty stack.
    /// </summary>
    private panel_stack_data get_top_stack_data()
    {
        if (_current_ui_stack.Count <= 0)
        {
            log_reporter.ReportError("current_ui_stack is empty.");
            push_current_ui(e_ui_panel_type.lobby, false, null);
            return _current_ui_stack[0];
        }

        int _z_top_index = _current_ui_stack.Count - 1;
        return _current_ui_stack[_z_top_index];
    }

    public e_ui_panel_type get_top_stack_panel_type()
    {
        panel_stack_data _z_panel_stack_data = get_top_stack_data();
        return _z_panel_stack_data._panel_type;
    }

    /// <summary>
    /// Searches from the top and returns the topmost entry of that type, or null when none exists.
    /// </summary>
    public panel_stack_data get_panel_stack_data_with_panel_type(e_ui_panel_type p_panel_type)
    {
        for (int _z_process = _current_ui_stack.Count - 1; 0 <= _z_process; --_z_process)
        {
            panel_stack_data _z_s_stack_data = _current_ui_stack[_z_process];
            if (_z_s_stack_data._panel_type == p_panel_type)
            {
                return _z_s_stack_data;
            }
        }

        return null;
    }   

    /// <summary>
    /// Returns none when there are fewer than two entries.
    /// </summary>
    public e_ui_panel_type get_2nd_from_top_panel_type()
    {
        if (_current_ui_stack.Count <= 1)
            return e_ui_panel_type.none;

        int _z_2nd_index = _current_ui_stack.Count - 2;
        return _current_ui_stack[_z_2nd_index]._panel_type;
    }

    /// <summary>
    /// Back to prev ui but not load panel.
    /// </summary>
    private void back_to_prev_ui_not_load_panel()
    {
        // Discards the top entry without finishing its panel or rebuilding the one below.
        pop_ui_stack();
    }

    /// <summary>
    /// Pops the top entry, then move_to_prev_ui rebuilds the entries below that have no live panel;
    /// the popped panel itself is not finished here.
    /// </summary>
    public void back_to_prev_ui()
    {
        pop_ui_stack();
        move_to_prev_ui(false, null);
    }

    /// <summary>
    /// 히스토리에 p_prev_ui_panel_type이 포함되어 있는지 여부를 반환.
    /// </summary>
    public bool ui_panel_type_is_in_stack(e_ui_panel_type p_prev_ui_panel_type)
    {
        bool _z_is_in_stack = false;

        foreach (panel_stack_data _z_s_stack_data in _current_ui_stack)
        {
            if (_z_s_stack_data._panel_type == p_prev_ui_panel_type)
            {
                _z_is_in_stack = true;
                break;
            }
        }

        return _z_is_in_stack;
    }

    /// <summary>
    /// Finishes and pops every entry above the topmost one of the given type, leaving that entry on
    /// top, and then rebuilds it by default. Example: with arena as the target, [lobby, arena,
    /// arena_shop, popup] has popup and arena_shop finished and becomes [lobby, arena]. If the type
    /// is not in the stack, only an error is logged and nothing is popped.
    /// </summary>
    public void move_to_prev_ui_in_hierarchy(e_ui_panel_type p_prev_ui_panel_type, bool p_request_panel = true)
    {
        bool _z_is_in_stack = ui_panel_type_is_in_stack(p_prev_ui_panel_type);

        panel_stack_data _z_panel_stack_data = new panel_stack_data();
        _z_panel_stack_data.set_panel_type(e_ui_panel_type.lobby);
        
        if (false == _z_is_in_stack)
        {
            log_reporter.ReportError("There is no prev ui in hierarchy : " + p_prev_ui_panel_type);
            _z_panel_stack_data = new panel_stack_data();
        }
        else
        {
            while (true)
            {
                // The empty-stack guard runs before get_top_stack_data, which would otherwise push
                // a lobby entry and let the loop continue.
                if (_current_ui_stack.Count <= 0)
                {
                    _z_panel_stack_data = new panel_stack_data();
                    _z_panel_stack_data.set_panel_type(e_ui_panel_type.lobby);
                    break;
                }

                _z_panel_stack_data = get_top_stack_data();

                if (p_prev_ui_panel_type == _z_panel_stack_data._panel_type)
                {
                    break;
                }
                else
                {
                    // The panel reference is cleared after finishing, so later walks treat the
                    // entry as not shown.
                    if (null != _z_panel_stack_data._panel)
                    {
                        _z_panel_stack_data._panel.request_finish();
                        _z_panel_stack_data._panel = null;
                    }

                    pop_ui_stack();
                }
            }
        }

        // When p_request_panel is false, the stack is trimmed but nothing is rebuilt.
        if (p_request_panel)
        {
            move_to_prev_ui(false, null);
        }
    }

    /// <summary>
    /// Walks down from the top to the first non-popup entry and rebuilds it through show_prev_ui if
    /// its panel is gone. It remembers the topmost popup passed on the way and shows that popup
    /// afterwards. Example: [lobby, arena, popupA, popupB] with no live panels shows arena, then
    /// popupB, while popupA only causes a warning.
    /// </summary>
    private void move_to_prev_ui(bool p_is_current_ui_popup, System.Object[] p_parameters)
    {
        bool _z_popup_activated = false;
        panel_stack_data _z_popup_panel_data = null;

        for (int _z_process = _current_ui_stack.Count - 1; 0 <= _z_process; --_z_process)
        {
            panel_stack_data _z_current_panel_data = _current_ui_stack[_z_process];
            if (null == _z_current_panel_data) continue;

            if (_z_popup_activated && _z_current_panel_data._is_popup)
            {
                log_reporter.ReportWarning("true == _z_popup_activated && true == _z_current_panel_data._is_popup");
                continue;
            }

            // A base entry whose panel still exists is not recreated, but it still ends the walk.
            if ((null == _z_current_panel_data._panel)
              && (false == _z_current_panel_data._is_popup))
            {
                show_prev_ui(_z_current_panel_data);
            }

            if (_z_current_panel_data._is_popup)
            {
                _z_popup_panel_data = _z_current_panel_data;
                _z_popup_activated = true;
            }

            if (false == _z_current_panel_data._is_popup)
            {
                break;
            }
        }

        // Shown last so the popup is created after the base panel it covers; it is also shown when
        // the walk found no base entry.
        if (null != _z_popup_panel_data)
        {
            show_prev_ui(_z_popup_panel_data);
        }
    }

    /// <summary>
    /// Clear current ui stack but not request finish panels.
    /// </summary>
    public void clear_all_current_ui_stack()
    {
        // Afterwards the stack is empty, so the next get_top_stack_data pushes a lobby entry.
        _current_ui_stack.Clear();
    }

    public void clear_current_ui_stack_and_push_lobby()
    {
        // clear_current_ui_stack already finishes all panels and pushes the lobby entry; nothing
        // is shown here.
        clear_current_ui_stack();
    }

    public void clear_current_ui_stack_and_request_lobby()
    {
        // After clearing, the stack is [lobby] with no panel, so the hierarchy move finds lobby at
        // once, pops nothing, and move_to_prev_ui rebuilds it.
        clear_current_ui_stack();
        mgr_gui.singleton.move_to_prev_ui_in_hierarchy(e_ui_panel_type.lobby);
    }

    /// <summary>
    /// move_out is never recorded, so navigating to it leaves the stack as it was; the parameters
    /// array is stored by reference on the entry.
    /// </summary>
    private void push_current_ui(e_ui_panel_type p_current_ui, bool p_is_popup, System.Object[] p_parameters)
    {
        if (e_ui_panel_type.move_out == p_current_ui)
            return;

        panel_stack_data _z_stack_data = new panel_stack_data();
        _z_stack_data.set_panel_type(p_current_ui);
        _z_stack_data._parameters = p_parameters;
        _z_stack_data._is_popup = p_is_popup;

        _current_ui_stack.Add(_z_stack_data);
    }

    /// <summary>
    /// Switches background music only for the listed panel types; any other type leaves the index
    /// at 0 and the current music playing.
    /// </summary>
    private void play_panel_bg_sound(e_ui_panel_type p_panel_type)
    {
        int _z_audio_data_idx = 0;

        switch (p_panel_type)
        {
            case e_ui_panel_type.ranking:
                _z_audio_data_idx = 83000016;
                break;

            case e_ui_panel_type.avatar_info_new:
                _z_audio_data_idx = 83000017;
                break;

            case e_ui_panel_type.inventory:
                _z_audio_data_idx = 83000018;
                break;

            case e_ui_panel_type.every_other_day_dungeon:
                _z_audio_data_idx = 83000023;
                break;

            case e_ui_panel_type.arena:
                _z_audio_data_idx = 83000024;
                break;

            case e_ui_panel_type.crusader:
                _z_audio_data_idx = 83000025;
                break;

            case e_ui_panel_type.personal_siege:
                _z_audio_data_idx = 83000026;
                break;

            case e_ui_panel_type.outland:
                _z_audio_data_idx = 83000027;
                break;

            case e_ui_panel_type.training_area:
                _z_audio_data_idx = 83000029;
                break;
        }

        if (0 < _z_audio_data_idx)
        {
            mgr_sound.singleton.play_bgmusic(_z_audio_data_idx, true);
        }
    }

    /// <summary>
    /// Attaches the live panel and the method that built it to the stack entry; the finish methods
    /// later null _panel, which makes move_to_prev_ui treat the entry as needing to be shown again.
    /// </summary>
    private void update_panel_stack_data__panel(panel_stack_data p_panel_stack_data, 
                                                ui_panel_base p_panel, 
                                                query_request_panel_inner p_callback__request_inner)
    {
        p_panel_stack_data._callback__request_inner = p_callback__request_inner;
        p_panel_stack_data._panel = p_panel;
    }

    #endregion

    /// <summary>
    /// Finishes every live panel from top to bottom, empties the list and leaves a single non-popup
    /// lobby entry with no panel.
    /// </summary>
    private void clear_current_ui_stack()
    {
        for (int _i_process = _current_ui_stack.Count - 1; 0 <= _i_process; --_i_process)
        {
            panel_stack_data _z_panel_stack_data = _current_ui_stack[_i_process];
            if (null == _z_panel_stack_data) continue;
            if (null == _z_panel_stack_data._panel) continue;

            _z_panel_stack_data._panel.request_finish();
            _z_panel_stack_data._panel = null;
        }

        _current_ui_stack.Clear();

        push_current_ui(e_ui_panel_type.lobby, false, null);
    }

    /// <summary>
    /// Closes avatar_info_final, and then achieve, if each is on top, unless it is the type to
    /// keep. The top is read again before the second test, so if closing avatar_info_final uncovers
    /// achieve, achieve is closed as well.
    /// </summary>
    public void request_finish_lobby_right_group_except(e_ui_panel_type p_ui_panel_type)
    {
        if (e_ui_panel_type.avatar_info_final != p_ui_panel_type)
        {
            e_ui_panel_type _z_top_stack_ui_panel_type = mgr_gui.singleton.get_current_ui_panel_type();
            if (e_ui_panel_type.avatar_info_final == _z_top_stack_ui_panel_type)
            {
                // Goes through the normal back path, so a panel that refuses to go back stays
                // open.
                mgr_gui.singleton.request_finish_current_ui_panel__to_back();
            }
        }

        if (e_ui_panel_type.achieve != p_ui_panel_type)
        {
            e_ui_panel_type _z_top_stack_ui_panel_type = mgr_gui.singleton.get_current_ui_panel_type();
            if (e_ui_panel_type.achieve == _z_top_stack_ui_panel_type)
            {
                mgr_gui.singleton.request_finish_achieve();
            }
        }
    }

    /// <summary>
    /// Ignored while the server-wait popup is up, so the back key cannot close screens during a
    /// request.
    /// </summary>
    public void request_esc()
    {
        if (get_server_response_wait_popup_created())
            return;

        panel_stack_data _z_panel_stack_data = get_top_stack_data();

        request_finish_current_ui_panel__to_back();
    }

    /// <summary>
    /// Return is success.
    /// </summary>
    public bool request_finish_current_ui_panel__to_back()
    {
        // Returns false when the top panel refuses to go back, or when a non-lobby entry has no
        // live panel. On lobby it asks to quit the application and returns true with the stack
        // unchanged. Otherwise it finishes the panel, pops the entry and rebuilds what lies below.
        panel_stack_data _z_panel_stack_data = get_top_stack_data();

        if (null == _z_panel_stack_data)
        {
            log_reporter.ReportError("request_finish_current_ui_panel to_back failed. current panel data is null.");
            return false;
        }

        // The panel's own veto comes before the lobby test, so a lobby panel can also block
        // quitting.
        if ((null != _z_panel_stack_data._panel) && (false == _z_panel_stack_data._panel.is_able_to_go_back()))
        {
            return false;
        }

        if (e_ui_panel_type.lobby == _z_panel_stack_data._panel_type)
        {
            request_quit_application();
        }
        else
        {
            if (null == _z_panel_stack_data._panel)
            {
                return false;
            }

            _z_panel_stack_data._panel.request_finish();
            _z_panel_stack_data._panel = null;

            pop_ui_stack();
            move_to_prev_ui(false, null);  
        }

        return true;
    }

    /// <summary>
    /// Assumes the top entry has a live panel; with a null _panel this throws a
    /// NullReferenceException. The screen below is not rebuilt.
    /// </summary>
    public void request_finish_current_ui_panel__to_back_not_load_panel()
    {
        panel_stack_data _z_panel_stack_data = get_top_stack_data();

        _z_panel_stack_data._panel.request_finish();
        _z_panel_stack_data._panel = null;
        pop_ui_stack();
    }

    /// <summary>
    /// Run before pushing a new entry. For a new popup it finishes only the popups above the top
    /// base panel, so the base stays visible underneath; otherwise it also finishes that base
    /// panel. Entries stay in the stack with _panel cleared, so move_to_prev_ui can show them
    /// again.
    /// </summary>
    public void rueqest_finish_current_ui_panel__with_new_ui_panel(bool p_is_new_panel_popup)
    {
        if (p_is_new_panel_popup)
        {
            for (int _process = _current_ui_stack.Count - 1; 0 <= _process; --_process)
            {
                panel_stack_data _z_panel_stack_data = _current_ui_stack[_process];
                if (null == _z_panel_stack_data) continue;
                // Entries with no live panel are skipped before the popup test, so the walk stops
                // only at a base entry whose panel is still alive.
                if (null == _z_panel_stack_data._panel) continue;

                if (false == _z_panel_stack_data._is_popup)
                {
                    break;
                }

                _z_panel_stack_data._panel.request_finish();
                _z_panel_stack_data._panel = null;
            }
        }
        else
        {
            for (int _process = _current_ui_stack.Count - 1; 0 <= _process; --_process)
            {
                panel_stack_data _z_panel_stack_data = _current_ui_stack[_process];
                if (null == _z_panel_stack_data) continue;
                if (null == _z_panel_stack_data._panel) continue;

                _z_panel_stack_data._panel.request_finish();
                _z_panel_stack_data._panel = null;

                // Popups are finished and passed over; the first live base panel is finished and
                // ends the walk.
                if (_z_panel_stack_data._is_popup)
                {
                    continue;
                }

                break;
            }
        }
    }

    /// <summary>
    /// Request one by one until it meets panel which is not popup.
    /// </summary>
    public void request_finish_current_ui_panel__step_into()
    {
        // Finishes popups and removes their entries, then finishes the first live base panel but
        // keeps its entry; e.g. [lobby, arena, popup] becomes [lobby, arena] with the arena and
        // popup panels closed. Removing at the current index does not shift entries still to be
        // visited, because the loop runs downwards.
        for (int _process = _current_ui_stack.Count - 1; 0 <= _process; --_process)
        {
            panel_stack_data _z_panel_stack_data = _current_ui_stack[_process];
            if (null == _z_panel_stack_data) continue;
            if (null == _z_panel_stack_data._panel) continue;

            _z_panel_stack_data._panel.request_finish();
            _z_panel_stack_data._panel = null;

            if (_z_panel_stack_data._is_popup)
            {
                _current_ui_stack.RemoveAt(_process);
            }
            else
            {
                break;
            }
        }
    }

    /// <summary>
    /// Request one by one until it meets panel which is not popup but keep popups in the stack.
    /// </summary>
    public void request_finish_current_ui_panel__step_into_not_close_popup()
    {
        // Same finishing walk as request_finish_current_ui_panel__step_into, but popup entries
        // stay in the stack with their panel cleared, so move_to_prev_ui can show them again.
        for (int _process = _current_ui_stack.Count - 1; 0 <= _process; --_process)
        {
            panel_stack_data _z_panel_stack_data = _current_ui_stack[_process];
            if (null == _z_panel_stack_data) continue;
            if (null == _z_panel_stack_data._panel) continue;

            _z_panel_stack_data._panel.request_finish();
            _z_panel_stack_data._panel = null;

            if (_z_panel_stack_data._is_popup)
            {
                continue;
            }
            else
            {
                break;
            }
        }
    }

    /// <summary>
    /// Does nothing while _pl_result is set. Otherwise it builds the result panel from its UI id,
    /// initializes it with the outcome before its first update and starts it; nothing is pushed
    /// onto the stack.
    /// </summary>
    public void request_game_result(bool p_success)
    {
        if (null != _pl_result)
            return;

        GameObject _z_go_popup = singleton.create_ui(43000023, e_ui_anchor._e_center);
        if (null != _z_go_popup)
        {
            ui_panel_result _zs_panel_result = _z_go_popup.GetComponent<ui_panel_result>();
            if (null != _zs_panel_result)
            {
                _zs_panel_result.initialize__before_first_update(p_success);
                _zs_panel_result.start_panel();
            }
        }
    }

    public void hide_result_panel()
    {
        singleton.request_messge_box_deprecated();
    }

    public void show_result_panel()
    {
        singleton.request_messge_box_deprecated();
    }

    #region _z_ request the others.
    private void request_avatar_growup_success__inner(panel_stack_data p_panel_stack_data, bool p_back_to_current)
    {

    }

    /// <summary>
    /// Packs the five values in a fixed order into the entry's parameters and pushes the entry as a
    /// popup without finishing the current panels.
    /// </summary>
    public void request_avatar_growup_success(util_avatar_stat.avatar_stat_data p_before_data, 
                                                util_avatar_stat.avatar_stat_data p_after_data,
                                                obj_container p_obj_container,
                                                bool p_is_lucky,
                                                int p_depth)
    {
        System.Object[] _z_parameters = new System.Object[5] 
        {
            p_before_data, 
            p_after_data, 
            p_obj_container,
            p_is_lucky,
            p_depth
        };

        // The entry is pushed first so that get_top_stack_data returns it for the inner method.
        push_current_ui(e_ui_panel_type.avatar_growup_success, true, _z_parameters);
        panel_stack_data _z_panel_stack_data = get_top_stack_data();
        request_avatar_growup_success__inner(_z_panel_stack_data, false);
    }

    /// <summary>
    /// Creates the level-up panel, hands it the stack entry, starts it and makes it current, then
    /// stores it on the entry with this method as its builder. If the prefab or the component is
    /// missing, the entry stays without a panel.
    /// </summary>
    private void request_user_levelup__inner(panel_stack_data p_panel_stack_data, bool p_back_to_current)
    {
        GameObject _z_go_popup = singleton.create_ui(43000030, e_ui_anchor._e_center);
        if (null != _z_go_popup)
        {
            ui_panel_user_levelup _zs_panel_user_levelup = _z_go_popup.GetComponent<ui_panel_user_levelup>();

            if (null != _zs_panel_user_levelup)
            {
                _zs_panel_user_levelup.initialize__before_first_update(p_panel_stack_data);
                _zs_panel_user_levelup.start_panel();

                set_current_ui_panel_base(_zs_panel_user_levelup);
                update_panel_stack_data__panel(p_panel_stack_data,
                                                _zs_panel_user_levelup,
                                                request_user_levelup__inner);
            }
        }
    }

    /// <summary>
    /// Closes the popups above the current base, then pushes a popup entry holding the before and
    /// after data at indices 0 and 1.
    /// </summary>
    public void request_user_levelup(util_user_data.user_data p_before_data, 
                                       util_user_data.user_data p_after_data)
    {
        bool _z_is_new_panel_popup = (true);
        rueqest_finish_current_ui_panel__with_new_ui_panel(_z_is_new_panel_popup);

        System.Object[] _z_parameters = new System.Object[2] 
        {
            p_before_data, 
            p_after_data
        };

        push_current_ui(e_ui_panel_type.user_levelup, _z_is_new_panel_popup, _z_parameters);
        panel_stack_data _z_panel_stack_data = get_top_stack_data();
        request_user_levelup__inner(_z_panel_stack_data, false);
    }

    /// <summary>
    /// Finishes the panel in _pl_user_levelup if one is set; the stack entry is not popped here.
    /// </summary>
    public void request_finish_panel_user_levelup()
    {
        if (null == _pl_user_levelup)
            return;

        _pl_user_levelup.request_finish();
    }

    #region _z_react Avatar insert energy
    private void request_avatar_insert_energy__inner(panel_stack_data p_panel_stack_data, bool p_back_to_current)
    {

    }
    #endregion

    #region _z_react Arena
    private void request_arena__inner(panel_stack_data p_panel_stack_data, bool p_back_to_current)
    {

    }

    /// <summary>
    /// Clears the popups and the current base panel, then pushes arena as a new base entry whose
    /// only parameter is the depth.
    /// </summary>
    public void request_arena(int p_depth)
    {
        request_finish_current_ui_panel__step_into();

        System.Object[] _z_parameters = new System.Object[1] 
        {
            p_depth
        };

        push_current_ui(e_ui_panel_type.arena, false, _z_parameters);
        panel_stack_data _z_panel_stack_data = get_top_stack_data();
        request_arena__inner(_z_panel_stack_data, false);
    }
    #endregion

    #region _z_react arena opponent info
    private void request_arena_opponent_info__inner(panel_stack_data p_panel_stack_data, bool p_back_to_current)
    {

    }

    /// <summary>
    /// Keeps a single opponent-info popup: one on top is closed first, and the request is dropped
    /// if that one refuses to close or if another stays deeper in the stack.
    /// </summary>
    public void request_arena_opponent_info(st_opponent p_st_opponent)
    {
        if (mgr_gui.e_ui_panel_type.arena_opponent_info == get_top_stack_panel_type())
        {
            if (false == request_finish_current_ui_panel__to_back())
            {
                return;
            }
        }

        if (null != get_panel_stack_data_with_panel_type(mgr_gui.e_ui_panel_type.arena_opponent_info))
        {
            return;
        }

        // Front band with offset 20, i.e. depth 40, stored as the second parameter.
        int _z_depth = get_popup_depth_front(20);

        System.Object[] _z_parameters = new System.Object[2] 
        {
            p_st_opponent,
            _z_depth
        };

        push_current_ui(e_ui_panel_type.arena_opponent_info, true, _z_parameters);
        panel_stack_data _z_panel_stack_data = get_top_stack_data();
        request_arena_opponent_info__inner(_z_panel_stack_data, false);
    }

    #endregion

    #region _z_react arena shop
    private void request_arena_shop__inner(panel_stack_data p_panel_stack_data, bool p_back_to_current)
    {

    }

    /// <summary>
    /// Pushes a non-popup entry without finishing the current panels, carrying the shop string as
    /// its only parameter.
    /// </summary>
    public void request_arena_shop(string p_shop_string)
    {
        bool _z_is_new_panel_popup = false;

        System.Object[] _z_parameters = new System.Object[1] 
        {
            p_shop_string
        };

        push_current_ui(e_ui_panel_type.arena_shop, _z_is_new_panel_popup, _z_parameters);
        panel_stack_data _z_panel_stack_data = get_top_stack_data();
        request_arena_shop__inner(_z_panel_stack_data, false);
    }

    private void request_arena_shop_buy_popup__inner(panel_stack_data p_panel_stack_data, bool p_back_to_current)
    {

    }
    #endregion
    #endregion

    #region _z_ request the others.
    /// <summary>
    /// Same create, initialize, start and register sequence as the level-up panel, applied to the
    /// team info panel.
    /// </summary>
    private void request_team_info__inner(panel_stack_data p_panel_stack_data, bool p_back_to_current)
    {
        GameObject _z_go_popup = singleton.create_ui(43000100, e_ui_anchor._e_center);
        if (null != _z_go_popup)
        {
            ui_panel_team_info _zs_panel_team_info = _z_go_popup.GetComponent<ui_panel_team_info>();
            if (null != _zs_panel_team_info)
            {
                _zs_panel_team_info.initialize__before_first_update(p_panel_stack_data);
                _zs_panel_team_info.start_panel();

                set_current_ui_panel_base(_zs_panel_team_info);
                update_panel_stack_data__panel(p_panel_stack_data,
                                                _zs_panel_team_info,
                                                request_team_info__inner);
            }
        }
    }

    /// <summary>
    /// Pushes a popup over the current screen without closing anything; the onclick callback
    /// travels in the parameters at index 2.
    /// </summary>
    public void request_team_info(ui_panel_team_info.user_info_data p_user_info_data,
                                    ui_panel_team_info.avatar_list_data p_avatar_list_data,
                                    query_parameters p_onclick_callback)
    {
        object[] _z_parameters = new object[3]
        {
            p_user_info_data, 
            p_avatar_list_data, 
            p_onclick_callback
        };

        push_current_ui(e_ui_panel_type.team_info, true, _z_parameters);
        panel_stack_data _z_panel_stack_data = get_top_stack_data();
        request_team_info__inner(_z_panel_stack_data, false);
    }

    /// <summary>
    /// One popup panel builder serves both the avatar and the item requests; the e_type stored
    /// first in the parameters is what tells the two apart.
    /// </summary>
    private void request_popup__inner(panel_stack_data p_panel_stack_data, bool p_back_to_current)
    {
        GameObject _z_go_popup = singleton.create_ui(43000103, e_ui_anchor._e_center);
        if (null != _z_go_popup)
        {
            ui_panel_popup _zs_panel_popup = _z_go_popup.GetComponent<ui_panel_popup>();
            if (null != _zs_panel_popup)
            {
                _zs_panel_popup.initialize__before_first_update(p_panel_stack_data);
                _zs_panel_popup.start_panel();

                set_current_ui_panel_base(_zs_panel_popup);
                update_panel_stack_data__panel(p_panel_stack_data,
                                                _zs_panel_popup,
                                                request_popup__inner);
            }
        }
    }


    /// <summary>
    /// Closes the popups above the base, then pushes a popup entry of type avatar together with the
    /// slot info.
    /// </summary>
    public void request_popup__avatar(util_avatar_slot_info p_avatar_slot_info)
    {
        bool _z_is_new_panel_popup = (true);
        rueqest_finish_current_ui_panel__with_new_ui_panel(_z_is_new_panel_popup);

        System.Object[] _z_parameters = new System.Object[2] 
        {
            ui_panel_popup.e_type.avatar, 
            p_avatar_slot_info
        };

        push_current_ui(e_ui_panel_type.popup, _z_is_new_panel_popup, _z_parameters);
        panel_stack_data _z_panel_stack_data = get_top_stack_data();
        request_popup__inner(_z_panel_stack_data, false);
    }

    /// <summary>
    /// Item counterpart of request_popup__avatar, with the same closing and pushing order.
    /// </summary>
    public void request_popup__item(util_item_slot_info p_item_slot_info)
    {
        bool _z_is_new_panel_popup = (true);
        rueqest_finish_current_ui_panel__with_new_ui_panel(_z_is_new_panel_popup);

        System.Object[] _z_parameters = new System.Object[2] 
        {
            ui_panel_popup.e_type.item, 
            p_item_slot_info
        };

        push_current_ui(e_ui_panel_type.popup, _z_is_new_panel_popup, _z_parameters);
        panel_stack_data _z_panel_stack_data = get_top_stack_data();
        request_popup__inner(_z_panel_stack_data, false);
    }
    #endregion
    #region _zs_for_tooltip.
    /// <summary>
    /// Starts the delayed 3D tooltip and keeps the coroutine in _coroutine__press_for_tooltip, the
    /// same field that request_tooltip__press uses.
    /// </summary>
    public void request_tooltip_3d_press(ui_panel_tooltip.parameter p_parameter)
    {
        _coroutine__press_for_tooltip = coroutine_3d_start_press(p_parameter);
        StartCoroutine(_coroutine__press_for_tooltip);
    }

    private IEnumerator coroutine_3d_start_press(ui_panel_tooltip.parameter p_parameter)
    {
        // The 0.2 second delay is checked once per wait interval, so the real delay rounds up to
        // the interval, e.g. 0.5 s with a 0.5 s interval.
        float _z_tooltip_time = Time.time + 0.2f;

        while (Time.time < _z_tooltip_time)
        {
            yield return new WaitForSeconds(_server_response_wait_popup_yield_wait_time);
        }

        mgr_gui.singleton.request_tooltip_3d(p_parameter);
    }

    /// <summary>
    /// Finishes any existing tooltip, then builds a new one under m_ui_3d_anchor, activates the
    /// anchor and moves the whole hierarchy to layer_ui_3d. GetComponent is not checked, so a
    /// prefab without ui_panel_tooltip throws. Returns the created object, or null when creation
    /// fails.
    /// </summary>
    public GameObject request_tooltip_3d(ui_panel_tooltip.parameter p_parameter)
    {
        if (null != _panel_tooltip)
        {
            _panel_tooltip.finish();
        }

        GameObject _z_go_popup = singleton.create_ui(43000085, m_ui_3d_anchor);
        if (null != _z_go_popup)
        {
            ui_panel_tooltip _zs_panel_tooltip = _z_go_popup.GetComponent<ui_panel_tooltip>();
            _zs_panel_tooltip.initialize(p_parameter);
            _zs_panel_tooltip.start_panel();

            _panel_tooltip = _zs_panel_tooltip;
            _tooltip_created = true;
            // Only z is changed; x and y keep the position that create_ui gave.
            _z_go_popup.transform.localPosition = new Vector3(_z_go_popup.transform.localPosition.x, _z_go_popup.transform.localPosition.y, 710.0f);

            m_ui_3d_anchor.SetActive(true);

            // NameToLayer returns -1 if the layer is not defined in the project.
            int _z_layer = LayerMask.NameToLayer(string.Format("layer_ui_3d"));
            mgr_obj.singleton.set_layer_recursively(_z_go_popup, _z_layer);
        }
        return _z_go_popup;
    }

    public void request_tooltip__press(ui_panel_tooltip.parameter p_parameter)
    {
        _coroutine__press_for_tooltip = coroutine__start_press(p_parameter);
        StartCoroutine(_coroutine__press_for_tooltip);
    }

    /// <summary>
    /// Same delayed start as coroutine_3d_start_press, ending in the 2D request_tooltip.
    /// </summary>
    private IEnumerator coroutine__start_press(ui_panel_tooltip.parameter p_parameter)
    {
        float _z_tooltip_time = Time.time + 0.2f;

        while (Time.time < _z_tooltip_time)
        {
            yield return new WaitForSeconds(_server_response_wait_popup_yield_wait_time);
        }

        mgr_gui.singleton.request_tooltip(p_parameter);
    }

    /// <summary>
    /// 2D variant: the same tooltip prefab at the centre anchor, with no z offset, layer change or
    /// anchor activation.
    /// </summary>
    public GameObject request_tooltip(ui_panel_tooltip.parameter p_parameter)
    {
        if (null != _panel_tooltip)
            _panel_tooltip.finish();

        GameObject _z_go_popup = singleton.create_ui(43000085, e_ui_anchor._e_center);
        if (null != _z_go_popup)
        {
            ui_panel_tooltip _zs_panel_tooltip = _z_go_popup.GetComponent<ui_panel_tooltip>();
            _zs_panel_tooltip.initialize(p_parameter);
            _zs_panel_tooltip.start_panel();

            _panel_tooltip = _zs_panel_tooltip;
            _tooltip_created = true;
        }
        return _z_go_popup;
    }
    #endregion
}
