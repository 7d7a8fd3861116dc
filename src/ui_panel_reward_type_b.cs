/*
 * Shows a quest reward screen in which reward cards (ui_panel_reward_select) arrive one by one,
 * the player picks one, and the cards then leave one by one. set_info_single takes local reward
 * packages and set_info takes a network content list. Both create card 0, and each card's arrival
 * callback creates the next, while _b_lock_select blocks picks. In network mode a pick asks the
 * server, and query_quest_rw_select grants the result and puts the server-chosen content on the
 * picked card. on_ok or on_cash starts the exit chain through query_finish_end, and a cash pick in
 * network mode opens a follow-up panel without the chosen entry. start_panel adds a background and
 * turns fog off, and finish undoes both.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class ui_panel_reward_type_b : ui_panel_base
{
    public obj_container _con_owner = null;
    public obj_avatar _ava_owner = null;

    public GameObject _ui_avatar = null;
    public GameObject _ui_frame = null;

    public GameObject _btn_ok = null;
    public GameObject _btn_cash = null;
    

    /// <summary>
    /// Cards in creation order. Card i is placed at _lst_center[i], so _lst_center needs at least
    /// as many entries as there are rewards.
    /// </summary>
    public List<ui_panel_reward_select> _lst_ui_rw_sel = new List<ui_panel_reward_select>();
    public List<Transform> _lst_center = new List<Transform>();

    public obj_quest _quest = null;
    public query_empty _query = null;

    public GameObject _bg_layer = null;
    
    public bool _b_init = false;
    
    public char_item _char_item = null;
   
    public GameObject _ui_grade = null;  
    public UISprite _spr_icon = null;   
    public UILabel _lbl_info = null;
    public UILabel _lbl_title = null;
    public UILabel _lbl_title_sel = null;
    public UILabel _lbl_cash_exp = null;
    public UILabel _lbl_complete = null;

    public GameObject _grade_pos = null;
    
    /// <summary>
    /// Reward sources: _lst_content for the network path, _lst_package for the single path.
    /// </summary>
    List<FenteRio.st_content> _lst_content = null;
    List<info_reward_package> _lst_package = null;

    /// <summary>
    /// The quest-end response is kept so it can be handed to a follow-up panel. The select response
    /// holds the cost checked by on_cash.
    /// </summary>
    FenteRio.packet_quest_end.response _quest_resp = null;
    FenteRio.packet_quest_reward_select.response _rw_resp = null;

    /// <summary>
    /// Target transform each card moves to when it leaves.
    /// </summary>
    public Transform _tf_end = null;
    public float _t_cur_duration = 0.0f;
    /// <summary>
    /// _select_index is the card slot the player picked. _real_select is the index into
    /// _lst_content chosen by the server.
    /// </summary>
    public int _select_index = 0;
    public float _t_duration_step = 1.0f;

    public int _real_select = 0;

    /// <summary>
    /// Blocks query_select while cards are arriving or leaving and after a pick has been accepted.
    /// </summary>
    public bool _b_lock_select = false;

    /// <summary>
    /// Index of the card currently being created or sent out. It goes back to 0 when a chain ends.
    /// </summary>
    public int _cur_process = -1;

    /// <summary>
    /// Set by on_cash and read by query_finish_end after the last card has left.
    /// </summary>
    public bool _b_cash_select = false;

    /// <summary>
    /// Rewards granted by content_create. The container is applied to the player's inventory in
    /// query_quest_rw_select and then cleared.
    /// </summary>
    public obj_container _comp_container = null;
    public char_item _comp_char_item = null;

    /// <summary>
    /// Indices of the contents the server did not choose, spread over the cards that were not
    /// picked.
    /// </summary>
    public List<int> _lst_shuffle = new List<int>();

    /// <summary>
    /// Fog setting saved in start_panel and restored in finish.
    /// </summary>
    private bool _b_fog = false;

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
    }

    void OnDestroy()
    {
    }
    
    /// <summary>
    /// Hides both buttons, locks picking and sends card 0 out. Each card that finishes leaving
    /// calls query_finish_end, which sends the next one. The picked card has its scale restored
    /// before it leaves.
    /// </summary>
    public void on_ok()
    {
        if (null != _btn_ok)
        {
            _btn_ok.SetActive(false);
        }

        if (null != _btn_cash)
        {
            _btn_cash.SetActive(false);
        }

        ui_panel_reward_select l_ui_sel = null;

        _b_lock_select = true;

        _cur_process = 0;

        l_ui_sel = _lst_ui_rw_sel[_cur_process];
        if(null != l_ui_sel)
        {
            if (_cur_process == _select_index)
            {
                l_ui_sel.restore_scale();
            }
            l_ui_sel.set_end(_tf_end, 0.0f, query_finish_end);
            l_ui_sel.request_finish();
        }

    }

    /// <summary>
    /// Checks the player's funds against the select response's cost before starting the same exit
    /// chain as on_ok. For example, a cost of 100 with only 80 Cash shows a notice and brings both
    /// buttons back. If no select response has arrived yet, it returns with both buttons hidden.
    /// </summary>
    public void on_cash()
    {
        if (null != _btn_ok)
        {
            _btn_ok.SetActive(false);
        }

        if (null != _btn_cash)
        {
            _btn_cash.SetActive(false);
        }

        if (null == _rw_resp)
        {
            return;
        }

        if (ZENVOVIA.e_cost_type.CASH == _rw_resp._e_cost_type)
        {
            if (FenteRio.web.singleton._user_info._cash < _rw_resp._cost)
            {
                string l_msg = "There is not enough Cash";
                mgr_gui.singleton.show_msg(e_ui_msg_type._e_notice, l_msg, e_ui_msg._e_ok, gameObject, null, null);

                if (null != _btn_ok) _btn_ok.SetActive(true);
                if (null != _btn_cash) _btn_cash.SetActive(true);

                return;
            }
        }
        else if (ZENVOVIA.e_cost_type.COIN == _rw_resp._e_cost_type)
        {
            if (FenteRio.web.singleton._user_info._coin < _rw_resp._cost)
            {
                string l_msg = "There is not enough Coin";
                mgr_gui.singleton.show_msg(e_ui_msg_type._e_notice, l_msg, e_ui_msg._e_ok, gameObject, null, null);

                if (null != _btn_ok) _btn_ok.SetActive(true);
                if (null != _btn_cash) _btn_cash.SetActive(true);

                return;
            }
        }

        // Cost types other than CASH and COIN skip the funds check.
        ui_panel_reward_select l_ui_sel = null;

        _b_lock_select = true;
        
        _cur_process = 0;
        
        l_ui_sel = _lst_ui_rw_sel[_cur_process];
        if(null != l_ui_sel)
        {
            l_ui_sel.set_end(_tf_end, 0.0f, query_finish_end);
            l_ui_sel.request_finish();
        }

        // query_finish_end reads this flag once the last card has left, to decide whether to open
        // a follow-up panel.
        _b_cash_select = true;

    }
    
    /// <summary>
    /// Shows _lbl_title_sel and hides _lbl_title at first. query_select swaps the two once a pick
    /// is accepted.
    /// </summary>
    public void set_text()
    {    
        if(null != _lbl_title)
        {
            string l_title = string.Empty;
            l_title = table_string.singleton.get_string_by_key(60000011/*No Selection*/);
            _lbl_title.text = string.Format("{0}", l_title);
            _lbl_title.enabled = false;
        }
        
        if(null != _lbl_title_sel)
        {
            string l_title = string.Empty;
            l_title = table_string.singleton.get_string_by_key(60000019/*Selection*/);
            _lbl_title_sel.text = string.Format("{0}", l_title);
            _lbl_title_sel.enabled = true;
        }
        

        if (null != _lbl_cash_exp)
        {
            string l_exp = string.Empty;
            l_exp = table_string.singleton.get_string_by_key(60000021/*Convert cash to X score*/);
            _lbl_cash_exp.text = string.Format("{0}", l_exp);
        }
                
        if (null != _lbl_complete)
        {
            string l_cplt = string.Empty;
            l_cplt = table_string.singleton.get_string_by_key(60000020/*Complete Quest*/);
            _lbl_complete.text = string.Format("{0}", l_cplt);
        }

    }

    /// <summary>
    /// A null or empty list closes the panel at once. Otherwise only card 0 is created here, and
    /// query_net_finish_start creates the rest as each card arrives.
    /// </summary>
    public void set_info(FenteRio.packet_quest_end.response _resp, List<FenteRio.st_content> p_lst)
    {
        _lst_content = p_lst;

        if (false == check_select_net(_lst_content))
        {
            request_finish();
            return;
        }

        _quest_resp = _resp;

        _b_lock_select = true;

        _cur_process = 0;
        FenteRio.st_content l_content = _lst_content[_cur_process];
        create_net_pl_rw_select(l_content, _cur_process);
    }

    bool check_select_net(List<FenteRio.st_content> p_lst)
    {
        if (null != p_lst && p_lst.Count > 0)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Handles the server's selection reply. It grants each created content, applies any new avatar
    /// container to the player's inventory, and then deals contents to the cards. For example, with
    /// 4 contents, _real_select 2, _select_index 1 and a shuffle of {3,0,1}: card 0 shows content
    /// 3, card 1 shows content 2, card 2 shows content 0 and card 3 shows content 1.
    /// </summary>
    public void query_quest_rw_select(FenteRio.packet_quest_reward_select.response _resp)
    {
        _rw_resp = _resp;

        foreach (FenteRio.st_content_create l_create in _resp._st_content_create_list)
        {
            content_create(l_create);
        }

        if (null != _comp_container)
        {
            obj_control _self = mgr_obj.singleton.get_self_control();
            if (null != _self)
            {
                _self.apply_inven_item_data(_comp_container);
            }

            _comp_char_item = null;
            _comp_container = null;
        }

        _real_select = (int)_resp._selected_index;

        _lst_shuffle.Clear();
        for (int ix = 0; ix < _lst_content.Count; ++ix)
        {
            if(ix != _real_select)
            {
                _lst_shuffle.Add(ix);
            }            
        }
        
        // Shuffle reorders the non-chosen indices, so the cards that were not picked show them in
        // varied order.
        _lst_shuffle.Shuffle();

        ui_panel_reward_select l_ui_sel = null;
        int l_shuffle_ix = 0;
        for (int ix = 0; ix < _lst_ui_rw_sel.Count; ++ix)
        {
            l_ui_sel = _lst_ui_rw_sel[ix];
            if (null != l_ui_sel)
            {
                l_ui_sel.reset();
            }
            // The picked card always shows the server-chosen content, and only that card gets
            // request_select.
            if (_select_index == ix)
            {
                l_ui_sel.set_info(_lst_content[_real_select], ix);
                l_ui_sel.request_rotate_frame(6.0f);
                l_ui_sel.request_select();
            }
            else
            {
                // There must be one shuffle entry for each card that was not picked, so the card
                // count must equal the content count.
                int l_shuffle = _lst_shuffle[l_shuffle_ix];

                l_ui_sel.set_info(_lst_content[l_shuffle], ix);
                l_ui_sel.request_rotate_frame(6.0f);
                ++l_shuffle_ix;
                
            }
        }

        if (null != _btn_ok)
        {
            _btn_ok.SetActive(true);
        }

        if (null != _btn_cash)
        {
            _btn_cash.SetActive(true);
        }
    }


    /// <summary>
    /// Avatar content builds a container and keeps it in _comp_container. Item content looks up the
    /// player's st_item by id and adds it to the inventory as _comp_char_item. Other content types
    /// create nothing.
    /// </summary>
    void content_create(FenteRio.st_content_create p_content) //지급받는 quest에 함수내부에 사용됨.
    {

        qt_condi l_qt_condi = mgr_quest.singleton._qt_reward_info;
        bool l_b_inven = false;
        if (null != l_qt_condi && l_qt_condi._res_idx > 0)
        {
            l_b_inven = true;
        }
        
        db_scene l_db = mgr_loader.singleton._db_scene;

        obj_control l_self = mgr_obj.singleton.get_self_control();

        obj_container l_con = null;
        switch (p_content._e_content_type)
        {
            case FenteRio.e_content_type.e_avatar:
                {
                    obj_avatar_team l_team = l_self.get_active_avatar_team();
                    
                    l_con = obj_control.create_avatar_container_with_st_content_create(p_content);
                    if (null != l_con)
                    {
                        _comp_container = l_con;
                    }
                }
                break;
            case FenteRio.e_content_type.e_item:
                Debug.Log("ui_panel_reward_type_a ---> item");

                FenteRio.st_item l_item = FenteRio.web.singleton._user_info.get_st_item(p_content._id);

                if (null != l_item)
                {
                    char_item l_char = mgr_inven.singleton.create_and_add_item_from_st_item(obj_control.get_user_aid(), l_item);
                    if (null != l_char)
                    {
                        _comp_char_item = l_char;
                    }
                }

                break;

        }
    }

    /// <summary>
    /// A null quest or an empty package list closes the panel at once. Otherwise card 0 is created
    /// and query_single_finish_start creates the rest.
    /// </summary>
    public void set_info_single(obj_quest p_quest, List<info_reward_package> p_lst)
    {
        _quest = p_quest;
        _lst_package = p_lst;

        if (null == _quest)
        {
            request_finish();
            return;
        }

        if (false == check_select(_lst_package))
        {
            request_finish();
            return;
        }

        ui_panel_reward_select l_ui_sel = null;

        _b_lock_select = true;

        _cur_process = 0;
        info_reward_package l_rw = _lst_package[_cur_process];
        create_single_pl_rw_select(l_rw, _cur_process);
    }

    bool check_select(List<info_reward_package> p_lst)
    {
        if (null != p_lst && p_lst.Count > 0)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// The new card is placed at _lst_center[p_idx]. Its arrival continues the creation chain and
    /// its pick goes to query_select.
    /// </summary>
    public void create_single_pl_rw_select(info_reward_package p_rw, int p_idx)
    {
        ui_panel_reward_select l_ui_rw_select = null;
        l_ui_rw_select = mgr_gui.singleton.request_ui_reward_select();
        if (null != l_ui_rw_select)
        {
            Transform l_tr = _lst_center[p_idx];
            l_ui_rw_select.set_arrive_query(query_single_finish_start);
            l_ui_rw_select.set_info_single(_quest, p_rw, p_idx, l_tr, 0.0f, query_select);
            l_ui_rw_select.start_panel();

            _lst_ui_rw_sel.Add(l_ui_rw_select);
        }
        
    }

    //net
    public void create_net_pl_rw_select(FenteRio.st_content p_content, int p_idx)
    {
        ui_panel_reward_select l_ui_rw_select = null;
        l_ui_rw_select = mgr_gui.singleton.request_ui_reward_select();
        if (null != l_ui_rw_select)
        {
            Transform l_tr = _lst_center[p_idx];
            l_ui_rw_select.set_arrive_query(query_net_finish_start);
            l_ui_rw_select.set_info(_quest, p_content, p_idx, l_tr, 0.0f, query_select);
            l_ui_rw_select.start_panel();

            _lst_ui_rw_sel.Add(l_ui_rw_select);
        }
        
    }
    
    public void on_go_xxx()
    {
        request_finish();
    }

    /// <summary>
    /// Runs each time a card finishes arriving. For example, with 3 packages the arrivals move
    /// _cur_process to 1, 2 and then 3, and at 3 picking is unlocked.
    /// </summary>
    public void query_single_finish_start()
    {
        ++_cur_process;
        if (_cur_process >= _lst_package.Count)
        {
            _b_lock_select = false;
            _cur_process = 0;
            return;
        }
        info_reward_package l_rw = _lst_package[_cur_process];
        create_single_pl_rw_select(l_rw, _cur_process);
    }

    //net
    public void query_net_finish_start()
    {
        ++_cur_process;
        if (_cur_process >= _lst_content.Count)
        {
            _b_lock_select = false;
            _cur_process = 0;
            return;
        }
        FenteRio.st_content l_content = _lst_content[_cur_process];
        create_net_pl_rw_select(l_content, _cur_process);
    }


    /// <summary>
    /// Runs each time a card finishes leaving. After the last card, a cash pick in network mode
    /// removes the chosen entry and opens a new reward panel with the remaining contents and this
    /// panel's callback. For example, 4 contents with index 2 removed leaves 3 for the new panel.
    /// An empty remainder makes that panel close straight away.
    /// </summary>
    public void query_finish_end()
    {
        ++_cur_process;
        if (_cur_process >= _lst_ui_rw_sel.Count)
        {
            _b_lock_select = false;
            _cur_process = 0;
            if(true == _b_cash_select)
            {
                if (mgr_network.singleton._b_single == true)
                {
                    //싱글 끝
                }
                else
                {
                    _lst_content.RemoveAt(_real_select);

                    ui_panel_reward_type_b l_reward = mgr_gui.singleton.request_quest_reward_type_b_2(_query);
                    if (null != l_reward)
                    {
                        l_reward.set_info(_quest_resp, _lst_content);
                        l_reward.start_panel();
                    }
                }

                // Clearing the callback means this panel's finish will not run it.
                _query = null;
            }

            request_finish();
            return;
        }

        ui_panel_reward_select l_ui_sel = null;

        l_ui_sel = _lst_ui_rw_sel[_cur_process];
        if (null != l_ui_sel)
        {
            if (_cur_process == _select_index)
            {                
                l_ui_sel.restore_scale();
            }
            l_ui_sel.set_end(_tf_end, 0.0f, query_finish_end);
            l_ui_sel.request_finish();
        }

    }
    
    /// <summary>
    /// p_value is the picked card's index. Picks are ignored while locked, and the first pick
    /// accepted locks out the rest. In single mode the buttons appear at once. In network mode the
    /// server is asked first, and query_quest_rw_select shows the buttons.
    /// </summary>
    public void query_select(int p_value)
    {
        Debug.Log(string.Format("------------> query_select {0}", p_value));

        if (_b_lock_select)
        {
            return;
        }

        if (null != _lbl_title)
        {
            _lbl_title.enabled = true;
        }

        if (null != _lbl_title_sel)
        {
            _lbl_title_sel.enabled = false;
        }

        _b_lock_select = true;

        _select_index = p_value;

        if (true == mgr_network.singleton._b_single)
        {
            if (null != _btn_ok)
            {
                _btn_ok.SetActive(true);
            }

            if (null != _btn_cash)
            {
                _btn_cash.SetActive(true);
            }
        }
        else
        {
            mgr_quest.singleton.request_qt_rw_select(query_quest_rw_select);            
        }

    }
    
    /// <summary>
    /// Plays the slide recorded by start_panel in reverse while fading out, and calls finish by
    /// name when it ends. If either tween is missing, finish runs at once.
    /// </summary>
    public override void end_panel()
    {
        if (null == m_tw_end_alpha)
        {
            finish();
            return;
        }

        if (null == m_tw_end_pos)
        {
            finish();
            return;
        }

        m_tw_end_alpha.from = 1.0f;
        m_tw_end_alpha.to = 0.0f;

        m_tw_end_alpha.ResetToBeginning();
        m_tw_end_alpha.enabled = true;

        m_tw_end_pos.method = _tw_e_method;
        m_tw_end_pos.eventReceiver = gameObject;
        m_tw_end_pos.callWhenFinished = "finish";
        m_tw_end_pos.from = _v_to;
        m_tw_end_pos.to = _v_from;


        m_tw_end_pos.ResetToBeginning();
        m_tw_end_pos.enabled = true;        
    }

    public override void start_panel()
    {        
        // The background gets depth 19, one below the panel, so it sits behind it.
        int l_v = 20;
        
        mgr_gui.adjust_depth(this.gameObject, l_v);

        _bg_layer = mgr_gui.singleton.create_ui_by_path("res_ui_base/panel/panel_bg", e_ui_anchor._e_center);
        _bg_layer.layer = this.gameObject.layer;
        mgr_gui.adjust_depth(_bg_layer, l_v-1);

        // The current fog setting is saved before fog is turned off, so finish can restore it.
        _b_fog = RenderSettings.fog;
        RenderSettings.fog = false;

        set_text();
        
        // Without both tweens the panel goes straight to start, with no intro animation.
        if (null == m_tw_end_alpha)
        {
            start();
            return;
        }

        if (null == m_tw_end_pos)
        {
            start();
            return;
        }

        m_tw_end_alpha.from = 0.0f;
        m_tw_end_alpha.to = 1.0f;

        m_tw_end_alpha.ResetToBeginning();
        m_tw_end_alpha.enabled = true;

        m_tw_end_pos.method = _tw_s_method;
        m_tw_end_pos.eventReceiver = gameObject;
        m_tw_end_pos.callWhenFinished = "start";
        _v_from = m_tw_end_pos.from;
        _v_to = m_tw_end_pos.to;

        m_tw_end_pos.ResetToBeginning();
        m_tw_end_pos.enabled = true;
        
    }

    public override void start()
    {
        base.start();
    }

    public override void request_finish()
    {
        base.request_finish();
    }

    /// <summary>
    /// Restores fog, destroys the background and turns off render-texture slot 0 on the camera. It
    /// then runs _query if one is set. An owner avatar outside the active team is unloaded, while
    /// one in the team is only deactivated.
    /// </summary>
    public override void finish()
    {
        RenderSettings.fog = _b_fog;

        if (null != _bg_layer)
        {
            DestroyObject(_bg_layer);
            _bg_layer = null;
        }

        dh_camera l_cam = mgr_loader.singleton._dh_cam;
        if (null != l_cam)
        {
            l_cam.set_active_rtt(0, false);
        }

        if (null != _query)
        {
            _query();
        }

        if(null != _con_owner)
        {
            if(false == _con_owner.is_belong_to_active_team())
            {
                _con_owner.unload_avatar();
            }
            else
            {
                _con_owner.set_active(false);
            }
        }
        
        base.finish();

    }
    

}
