using UnityEngine;
using System.Collections.Generic;

using FenteRio;
									
public class ui_panel_reward_type_a : ui_panel_base
{
	// private variables --------------
	public obj_container _con_owner = null;

	// for character
	public obj_avatar _ava_owner = null; // for set portrait
	public GameObject _ui_avatar = null;
	public GameObject _ui_frame = null;

	public GameObject _eff_back = null;


	// UI for portrait
	public GameObject _tex_ava_rtt = null;
	public int _slot_id = 0;
	public UITexture _tex_avater = null;

    // to team insert
    public obj_quest _quest = null;

    public query_empty _query = null;

    public GameObject _bg_layer = null;

    public bool _b_init = false;
    //---------------


    public char_item _char_item = null;

	//-------------------------
	public GameObject _ui_grade = null;

	//-------------------------
	public UISprite _spr_icon = null;
	public UILabel _lbl_info = null;

	//-------------------------
	public UILabel _lbl_coin = null;

	//-------------------------
	public UISprite _spr_coin = null;


	//-------------------------
	public GameObject _grade_pos = null;
	public List<UISprite> _lst_grade = new List<UISprite>();

	//-------------------------
	public UISprite _spr_grade_5 = null;

	//-------------------------
	public UISprite _spr_grade_back = null;

	// roation portrait
	bool _on_press = false;
	Vector3 _touch_position_prev_on_press = Vector3.zero;
	public float _rotate_portrait_factor = 10.0f; // 회전 민감도. 초당 10도회전

	//-------------------------
	private obj_item _lc_item = null;

	public UISprite _spr_star = null;
	public UILabel _lbl_name = null;

    // content type 이 avatar 나 char 는 전부를 레벨1 로 변경하여 취급한다. 
    // 내가 가지고 있는 avatar 를 반환하는 컨텐츠가 있기 때문에
    // item, coin 등 avatar,char 가 아닌 것으로 reward 처리 끝나면 이것을 true 로 한다.
    public bool _b_reward_finish = false;


    //------------------ for arcball
    ArcBall _arcball = null;

    bool _b_fog = false;

    // for lobby main
    bool _b_lobby_main = false;

    private bool _b_save_3d_info = false;

    private List<obj_container> _lst_con = new List<obj_container>();

	// member functions ---------------
	void Awake()
	{
	}
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
        if (null == mgr_loader.singleton)
        {
            return;
        }

        // One-time setup, run on the first frame the avatar has finished loading. Loading can be
        // started from set_info, so this cannot be done there.
        if (!_b_init && null != _con_owner && _con_owner.is_loaded())
        {
            db_scene ds = mgr_loader.singleton._db_scene;

            // tex 컨테이너는 그대로 유지
            if (null != _ui_avatar)
            {
                _ui_avatar.SetActive(true);
            }


            // ui object 때문에 3d 는 끔
            _con_owner.active_ui_info(false); // push 버튼과 겹치므로 hp, skill, grade 이펙트 끔.

            _con_owner.play_ani_rand(e_anim._e_idle, WrapMode.Loop, 1.0f, 0.3f);

            // set avatar tex
            {
                set_avatar_portrait_enable();
            }


            //----------------------------------------------------------------
            Transform pt = _spr_star.gameObject.transform;
            GameObject obj = null;

            // grade of this container
            {
                // Shifts the star row left by half its total span so the stars centre on the
                // template position, scaled down by 1.5. Example: grade 5 with star width 30 gives
                // (4 * 30 / 1.5) / 2 = 40 units left.
                float perspective_factor = (float)((_con_owner._char.get_grade() - 1) * _spr_star.width / 1.5f / 2.0f);
                pt.transform.localPosition = new Vector3(pt.localPosition.x - perspective_factor, pt.localPosition.y, 0);

                // 별을 붙인다.
                for (int i = 0; i < _con_owner._char.get_grade(); ++i)
                {
                    obj = NGUITools.AddChild(this.gameObject, _spr_star.gameObject);

                    if (null != obj)
                    {
                        obj.transform.localPosition = new Vector3(pt.localPosition.x + (i * _spr_star.width), pt.localPosition.y, 0);

                        // 시작 위치 강제 설정 및 나타남.
                        obj.SetActive(true);

                        ui_pd_star pds = obj.GetComponent<ui_pd_star>();

                        if (null != pds)
                        {
                            // Each star starts 0.3 s after the previous one, the first at 0.8 s,
                            // so the stars appear one by one from left to right.
                            float t = 0.5f + ((i + 1) * 0.3f);
                            pds.set_info(t);
                            pds.start_ui();
                        }
                    }
                }
            }
            //----------------------------------------------------------------
            _b_init = true;
        }

        //-------------------------------------------------------------------------------
        // call rotation every frame
        check_portrait_rotation();

        // Runs every frame so the lobby main stays hidden for as long as the popup is open. finish
        // turns it back on.
        mgr_gui.singleton.active_lobby_main(false);
        //-------------------------------------------------------------------------------
    }


    void set_avatar_portrait_enable()
    {
        if (null != _con_owner && _con_owner.is_loaded())
        {
            _con_owner.set_move_active(false);

            Vector3 pos = new Vector3(0, 0, 0);
            _con_owner.set_position(pos);

            // tex avatar 의 경우는 mgr_gui 에 직접 렌더해야 하기 때문에 ui layer 로 바꾼다.
            int layer = LayerMask.NameToLayer(string.Format("layer_portrait_{0}", 0));

            _con_owner.set_change_avatar_layer(layer);

            // tex avatar cam setting
            mgr_gui.singleton.setfocus_uiobjCam(1.2f);

            mgr_gui.singleton.setactive_uiobjCam(true);

            mgr_gui.singleton.set_ui_objCam(_con_owner);


            // Only a character reward sets this flag, and only after its portrait camera has been
            // set up.
            _b_reward_finish = true;
        }
    }


    void check_portrait_rotation()
    {
        // Waits until the avatar has loaded. With no character shown, an item reward can still be
        // turned.
        if (null != _con_owner && !_con_owner.is_loaded())
            return;

        if (false == _on_press)
            return;

        // 그리드의 idx 번호에 대한 포트레이트 회전 방향
        Vector3 touch_pos = Vector3.zero;
        bool b = mgr_input.singleton.get_touch_screen_position(out touch_pos);

        // A failed touch read is only logged. The delta is still applied from whatever position
        // the read left behind.
        if (false == b)
        {
            log_reporter.ReportError("Somethis worng. on_press but touch is false???");
        }

        // Previous minus current, so dragging right gives a negative value and turns the portrait
        // the other way from the finger.
        Vector3 direction = (_touch_position_prev_on_press - touch_pos);

        float dir = direction.x;
        // Scales by the fixed timestep rather than the frame delta, so the turn per pixel of drag
        // stays the same at any frame rate. Example: a 20 px drag with factor 10 and a 0.02 s step
        // turns 4 degrees.
        float rot_val = dir * _rotate_portrait_factor * Time.fixedDeltaTime;

        if (null != _con_owner)
        {
            _con_owner.rotate_portrait(rot_val);
        }
        else if (null != _lc_item)
        {
            // The item is turned around a vertical axis through this point, not around its own
            // pivot.
            Vector3 p_center = new Vector3(1000.0f, 1000.0f, 0.0f);
            _lc_item.transform.RotateAround(p_center, Vector3.up, rot_val);
        }


        // update
        _touch_position_prev_on_press = touch_pos;
    }


    public void on_press()
    {
        // Holds the first touch point and ignores repeated press events, so the first drag step
        // starts from where the finger went down.
        if (false == _on_press)
        {
            // update touch position
            bool b = mgr_input.singleton.get_touch_screen_position(out _touch_position_prev_on_press);

            if (false == b)
            {
                log_reporter.ReportError("Somethis worng. on_press but touch is false???");
            }

            _on_press = true;
        }
    }


    public void on_release()
    {
        _on_press = false;
    }



    /// <summary>
    /// The grade object is destroyed together with the panel, because it is not always a child of
    /// it.
    /// </summary>
    void OnDestroy()
    {
        if (null != _ui_grade)
        {
            GameObject.DestroyObject(_ui_grade);
        }
    }




    //-------------------------------------------------------
	public void set_info(obj_container p_con)
	{
        if (null != _ui_frame)
        {
            _ui_frame.SetActive(false);
        }

        // 시스템의 버프는 무시하고 개인버프라 같은 아케도 다른 버프가 나옴
        if (null != p_con)
        {
            p_con.rebuild_buff();
        }

        _con_owner = p_con;

        if (null == _con_owner)
            return;

        // tex avatar 의 경우는 mgr_gui 에 직접 렌더해야 하기 때문에 ui layer 로 바꾼다.
        int layer = LayerMask.NameToLayer(string.Format("layer_portrait_{0}", _slot_id));

        _con_owner.set_change_avatar_layer(layer);

        _con_owner.set_active(true);

        if (false == _con_owner.is_loaded())
        {
            // The load runs as a coroutine. Update finishes the portrait and stars once is_loaded
            // reports true.
            StartCoroutine(_con_owner.load_avatar());
        }

		if (null != _lbl_name)
		{
			info_avatar ia_ava = table_avatar.singleton.find_avatar(_con_owner._char._id_avatar);

            // An avatar missing from the table leaves the name label as it was, with no other
            // effect, because this is the last step.
            if (null == ia_ava)
                return;

			_lbl_name.text = ia_ava.get_name();
		}
	}

	public void set_info(char_item p_item)
	{
		if (null != _tex_ava_rtt)
		{
			_tex_ava_rtt.SetActive(false);
		}

		// char 아이템 정보로 셋팅
		_char_item = p_item;

        if (null != _ui_frame)
        {
            _ui_frame.SetActive(true);
        }

		if (null != _lbl_name)
		{
			// There is no null check on p_item, so a null item throws here.
			_lbl_name.text = _char_item.get_name();
		}


        if (null != _lbl_coin)
        {
            _lbl_coin.text = "x1";
        }

		//----------------------------
		info_item it = table_item.singleton.find_item(p_item._item.get_item_table_id());

		// An unknown table id hides the frame and leaves the icon and name unset, but the name
		// label already shows the item's name.
		if (null == it)
		{
			Debug.Log(string.Format("------> reward item {0} error", p_item._item.get_item_table_id()));

            if (null != _ui_frame)
            {
                _ui_frame.SetActive(false);
            }

			return;
		}


        // grade 표시
        //----------------------------------------------------------------
        Transform pt = _spr_star.gameObject.transform;
        GameObject obj = null;

        // grade of this container
        {
            // 별을 붙인다.
            for (int i = 0; i < it.info_grade; ++i)
            {
                obj = NGUITools.AddChild(this.gameObject, _spr_star.gameObject);

                if (null != obj)
                {
                    obj.transform.localPosition = new Vector3(pt.localPosition.x + (i * _spr_star.width), pt.localPosition.y, 0);

                    // 시작 위치 강제 설정 및 나타남.
                    obj.SetActive(true);

                    ui_pd_star pds = obj.GetComponent<ui_pd_star>();

                    if (null != pds)
                    {
                        // Item stars start later than character stars (1.3 s for the first, then
                        // every 0.3 s) and are not re-centred, so the row grows right from the
                        // template position.
                        float t = 1.0f + ((i + 1) * 0.3f);
                        pds.set_info(t);
                        pds.start_ui();
                    }
                }
            }
        }
        //----------------------------------------------------------------



		//-------------------------
		_lc_item = mgr_obj.singleton.create_item(it.info_res, Vector3.zero, Quaternion.identity, null);

		// If the 3D model fails to load, no icon is set. Stars added above stay in place.
		if (null == _lc_item)
		{
			Debug.Log(string.Format("------> reward item resource {0} error", it.info_res));

            if (null != _ui_frame)
            {
                _ui_frame.SetActive(false);
            }

			return;
		}

		//-------------------------
		if (null != _spr_icon)
		{
			UIAtlas atlas = mgr_gui.singleton.get_ui_atlas(it.info_atlas);
			string sprite = it.info_icon;
			
			_spr_icon.atlas = atlas;
			_spr_icon.spriteName = sprite;

			_spr_icon.gameObject.SetActive(true);
			

			//--------------------------
            ui_pd_star pds = _spr_icon.gameObject.GetComponent<ui_pd_star>();

            // pds 가 찾어지지 않아도 에러는 아니다. 1회 주는 아이템은 별을 표시하고 연출해주고 있다.
            if (null != pds)
            {
                pds.start_ui();
            }
		}

        // wr 표시. 아바타 3종을 wr 로 체크하기 위함
        if (null != _lbl_info && null != _spr_star)
        {
            _lbl_info.gameObject.SetActive(false);
            _spr_star.gameObject.SetActive(false);
        }
	}


    public void set_info(uint p_coin)
    {
        if (null != _ui_frame)
        {
            _ui_frame.SetActive(false);
        }

        // avatar 그레이드가 남는 버그가 있어 그레이드부터 번쩍거리게 함
        if (null != _spr_star)
        {
            // Only the sprite renderer is turned off here. The template object is deactivated
            // further down, once the name label is known.
            _spr_star.enabled = false;
        }

        if (null != _tex_ava_rtt)
        {
            _tex_ava_rtt.SetActive(false);
        }

        // avatar, item 은 UI_InGameChar 에 필요한 아이템 보상등을 날려 UI_PopRewardItem 으로 코인을 updatexxx 하여 갱신한다.
        //-------------------------
        if (null != _lbl_info)
        {
            string s_name = string.Empty;
            // The coin caption comes from a fixed string table key.
            s_name = table_string.singleton.get_string_by_key(60000008);
            _lbl_info.text = string.Format("{0}", s_name);
        }

        // user gold 원래는 아이템 보상 목록 표시인데 display animation 임
        if (null != _spr_icon)
        {
            //--------------------------
            ui_pd_star pds = _spr_icon.gameObject.GetComponent<ui_pd_star>();

            // pds 가 찾어지지 않아도 에러는 아니다. 1회 주는 아이템은 별을 표시하고 연출해주고 있다.
            if (null != pds)
            {
                pds.start_ui();
            }
        }

        if (null != _lbl_coin)
        {
            _lbl_coin.text = p_coin.ToString();
        }


        // 아이템 아이콘 보여야 함
        if (null != _spr_coin)
        {
            _spr_coin.gameObject.SetActive(true);
        }

        // wr 표시. 아바타 3종을 wr 로 체크하기 위함
        if (null != _lbl_name && null != _spr_star)
        {
            _lbl_name.gameObject.SetActive(false);
            _spr_star.gameObject.SetActive(false);
        }
    }


    public void set_info_consume_item(uint p_consume, uint p_count)
    {
        if (null != _ui_frame)
        {
            _ui_frame.SetActive(false);
        }

        // avatar 그레이드가 남는 버그가 있어 그레이드부터 번쩍거리게 함
        if (null != _spr_star)
        {
            _spr_star.enabled = false;
        }

        if (null != _tex_ava_rtt)
        {
            _tex_ava_rtt.SetActive(false);
        }

        // ------------------------
        info_consume_item info = table_consume_item.singleton.get_info_consume_item((int)p_consume);

        if (null == info)
        {
            Debug.Log(string.Format("consume index({0}) is not exist in consume table", p_consume));
            return;
        }

        if (null != _lbl_info)
        {
            string s_name = string.Empty;
            s_name = table_string.singleton.get_string_by_key(info.info_name_id);
            _lbl_info.text = string.Format("{0}", s_name);
        }

        if (null != _spr_icon)
        {
            UIAtlas atlas = mgr_gui.singleton.get_ui_atlas(info.info_atlas);
            string sprite = info.info_icon;

            _spr_icon.atlas = atlas;
            _spr_icon.spriteName = sprite;

            _spr_icon.gameObject.SetActive(true);


            //--------------------------
            ui_pd_star pds = _spr_icon.gameObject.GetComponent<ui_pd_star>();

            // pds 가 찾어지지 않아도 에러는 아니다. 1회 주는 아이템은 별을 표시하고 연출해주고 있다.
            if (null != pds)
            {
                pds.start_ui();
            }
        }

        // 수량
        if (null != _lbl_coin)
        {
            _lbl_coin.text = string.Format("{0}", p_count);
        }

        // 아이템 아이콘 보여야 함
        if (null != _spr_coin)
        {
            // The atlas and sprite read here are never applied, and the coin sprite is hidden for
            // a consumable.
            UIAtlas atlas = mgr_gui.singleton.get_ui_atlas(info.info_atlas);
            string sprite = info.info_icon;
            _spr_coin.gameObject.SetActive(false);
        }

        // wr 표시. 아바타 3종을 wr 로 체크하기 위함
        if (null != _lbl_name && null != _spr_star)
        {
            _lbl_name.gameObject.SetActive(false);
            _spr_star.gameObject.SetActive(false);
        }
    }

    public void set_info_passticket(uint p_count)
    {
        if (null != _ui_frame)
        {
            _ui_frame.SetActive(false);
        }

        // avatar 그레이드가 남는 버그가 있어 그레이드부터 번쩍거리게 함
        if (null != _spr_star)
        {
            _spr_star.enabled = false;
        }

        if (null != _tex_ava_rtt)
        {
            _tex_ava_rtt.SetActive(false);
        }

        // ------------------------
        if (null != _lbl_info)
        {
            string s_name = string.Empty;
            // This caption is a fixed English literal, not a string table entry.
            s_name = "PASS TICKET";
            _lbl_info.text = string.Format("{0}", s_name);
        }

        if (null != _spr_icon)
        {
            _spr_icon.gameObject.SetActive(true);

            //--------------------------
            ui_pd_star pds = _spr_icon.gameObject.GetComponent<ui_pd_star>();

            // pds 가 찾어지지 않아도 에러는 아니다. 1회 주는 아이템은 별을 표시하고 연출해주고 있다.
            if (null != pds)
            {
                pds.start_ui();
            }
        }

        // 수량
        if (null != _lbl_coin)
        {
            _lbl_coin.text = string.Format("{0}", p_count);
        }

        // 아이템 아이콘 보여야 함
        if (null != _spr_coin)
        {
            _spr_coin.gameObject.SetActive(false);
        }

        // wr 표시. 아바타 3종을 wr 로 체크하기 위함
        if (null != _lbl_name && null != _spr_star)
        {
            _lbl_name.gameObject.SetActive(false);
            _spr_star.gameObject.SetActive(false);
        }
    }



    //-------------------------------------------
    public void set_info_single(obj_quest p_quest, info_reward_package p_package)
    {

        // Clears the pending quest reward before closing, so the same reward cannot be shown
        // twice.
        mgr_quest.singleton._qt_reward_info = null;

        request_finish();
    }

    //--------------------------------
    // 갖고 있지 않은 아바타라면 기존 set_info 부터 호출해주고
    // 갖고 있는 아바타라면 change 요청이 있기 전까지 장비 정의를 하지 않는다.
    //--------------------------------
    public void set_info(packet_quest_end.response _resp, FenteRio.st_content_create p_content)
    {
        // 동일하기는 한데 구분을 주어 추후 수정
        content_create(p_content);
    }


    public void set_info(packet_mission_get_reward.response _resp, FenteRio.st_content_create p_content)
    {
        content_create(p_content);
    }


    //--------------------------------
    // content_create item 에 따라 아이콘 UI 를 다르게 보여준다
    // login, party  등으로 보상이 변경되어도 수정될 수 있게 처리
    //--------------------------------
    void content_create(FenteRio.st_content_create p_content)
    {
        bool b_is_insert = false;

        db_scene ds = mgr_loader.singleton._db_scene;

        obj_control oc = mgr_obj.singleton.get_self_control();

        obj_container ownoer = null;


        // passticket
        if (p_content._type == "PASS_TICKET")
        {
            Debug.Log("ui_panel_reward_type_a ---> PASS_TICKET");
            set_info_passticket(p_content._code);

            return;
        }


        switch (p_content._e_content_type)
        {
            // 아바타 컨테이너 생성 후
            case (e_content_type.e_avatar):
                {
                    Debug.Log("ui_panel_reward_type_a ---> avatar");

                    // 인서트 가능 보상인지 판단
                    // 캐릭터 보상 출력 개선 : 
                    //          퀘스트등에서 한번에 파티원이 잔뜩 나오는 경우는 i (index)를 보내고 있지 않음(디스플레이 함수에 전송을 안함).
                    //          퀘스트 클리어 최후, 직전 intro 보상으로 인해 여러마리 캐릭터가 나와서 난삽함.
                    obj_avatar_team active_team = oc.get_active_avatar_team();

                    ownoer = obj_control.create_avatar_container_with_st_content_create(p_content);

                    int max_slots = obj_avatar_team.get_number_of_team_slots();
                    int curr_mem = active_team.get_number_of_team_members();

                    //----------
                    if (curr_mem < max_slots &&
                        null != _quest &&
                        _quest._team_insert > 0 &&
                        (max_slots - curr_mem) <= _quest._team_insert)
                    {
                        b_is_insert = true;
                    }

                    // slot_num and avatar_db_id are computed here but never used, so no team
                    // insert takes place.
                    if (b_is_insert && null != ownoer)
                    {
                        int slot_num = curr_mem;
                        string avatar_db_id = ownoer.get_avatar_db_id();
                    }

                    if (null != ownoer)
                    {
                        // 보상 받은 파티원 목록에 추가
                        mgr_blackboard.singleton._lst_reward_con.Add(ownoer);
                    }

                    // This runs even when no container was created. set_info(null) then only hides
                    // the frame and returns.
                    set_info(ownoer);
                }
                break;

                // 쿠폰
            case (e_content_type.e_item):
                {
                    Debug.Log("ui_panel_reward_type_a ---> item");


                    // user_info 에 발송된 st_item 을 복사해 아이템 정보를 생성
                    st_item new_item = web.singleton._user_info.get_st_item(p_content._id);

                    if (null != new_item)
                    {
                        // The local variable hides the _char_item field. The field is set only
                        // inside set_info.
                        char_item _char_item = mgr_inven.singleton.create_and_add_item_from_st_item(obj_control.get_user_aid(), new_item);

                        if (null != _char_item)
                        {
                            set_info(_char_item);
                        }
                    }
                }
                break;
            case (e_content_type.e_coin):
                // For coins the amount comes in _code, not _count.
                set_info(p_content._code);
                break;

            case (e_content_type.e_consume_item):
                set_info_consume_item(p_content._code, (uint)p_content._count);
                break;
        }
    }

    void on_party_avatar_deploy_req__default_leader(object[] p_parameters)
    {
        bool b_success = (bool)p_parameters[0];

        if (false == b_success)
        {
            log_reporter.ReportWarning_server_res("on_party_avatar_deploy_req. faild.");
            return;
        }


        obj_control oc = mgr_obj.singleton.get_self_control();

        obj_avatar_team at = oc.get_active_avatar_team();


        if (null != at && at.get_number_of_team_members() == 1)
        {
            // Parameter layout: [0] success flag, [1] the slot that was filled (zero-based), [2]
            // the next division type.
            int curr_slot_num = (int)p_parameters[1];
            int next_div_type = (int)p_parameters[2];

            // 서버에 리더 설정 요청 ( index + 1 처리를 해줌 )
            web.singleton.send_party_leader_select_req((uint)curr_slot_num + 1, (uint)next_div_type, null);
        }
    }


    //--------------------------------
    // 여러개 보상아이템을 생성하고 보여준다. set_info 으로 처리시 화면에는 1개만 노출하지만 보상은 얻게됨
    // login, party  등으로 보상이 변경되어도 수정될 수 있게 처리
    // 중복 보상 코드 개선 : 퀘스트, 팩보상, 미션 보상 
    //--------------------------------
    void content_create_list(List<FenteRio.st_content_create> _list)
    {
        // Each entry overwrites the same panel, so only the last avatar or item stays on screen,
        // but every reward is still processed. Coins and consumables are ignored in this path.
        if (null == _list || _list.Count <= 0)
            return;


        bool b_is_insert = false;

        db_scene ds = mgr_loader.singleton._db_scene;

        obj_control oc = mgr_obj.singleton.get_self_control();

        obj_container ownoer = null;

        //---------------------------------------
        foreach (FenteRio.st_content_create p_content in _list)
        {

            switch (p_content._e_content_type)
            {
                // 아바타 컨테이너 생성 후
                case (e_content_type.e_avatar):
                    {
                        // 인서트 가능 보상인지 판단
                        // 캐릭터 보상 출력 개선 : 
                        //          퀘스트등에서 한번에 파티원이 잔뜩 나오는 경우는 i (index)를 보내고 있지 않음(디스플레이 함수에 전송을 안함).
                        //          퀘스트 클리어 최후, 직전 intro 보상으로 인해 여러마리 캐릭터가 나와서 난삽함.
                        obj_avatar_team active_team = oc.get_active_avatar_team();

                        ownoer = obj_control.create_avatar_container_with_st_content_create(p_content);

                        int max_slots = obj_avatar_team.get_number_of_team_slots();
                        int curr_mem = active_team.get_number_of_team_members();

                        //----------
                        if (curr_mem < max_slots &&
                            null != _quest &&
                            _quest._team_insert > 0 &&
                            (max_slots - curr_mem) <= _quest._team_insert)
                        {
                            // b_is_insert is never reset inside the loop. Once it is true, it
                            // stays true for the later avatars too.
                            b_is_insert = true;
                        }


                        if (b_is_insert && null != ownoer)
                        {
                            int slot_num = curr_mem;

                            string avatar_db_id = ownoer.get_avatar_db_id();
                        }

                        set_info(ownoer);
                    }
                    break;
                case (e_content_type.e_item):
                    {
                        Debug.Log("ui_panel_reward_type_a ---> item");


                        // user_info 에 발송된 st_item 을 복사해 아이템 정보를 생성
                        st_item new_item = web.singleton._user_info.get_st_item(p_content._id);

                        if (null != new_item)
                        {
                            char_item _char_item = mgr_inven.singleton.create_and_add_item_from_st_item(obj_control.get_user_aid(), new_item);

                            if (null != _char_item)
                            {
                                set_info(_char_item);
                            }
                        }
                    }
                    break;
            }
        }
    }

    //------------------------------------------------------------
    // 보상 종료
    //------------------------------------------------------------
    public void on_go_xxx()
    {
        // Closing is blocked while the avatar is still loading, so finish never unloads an avatar
        // that is only half loaded.
        if (null != _con_owner && false == _con_owner.is_loaded())
        {
            return;
        }


        if (m_lock_button)
            return;


        request_finish();
    }


    void set_effect(bool p_val)
    {
        // 모든 보상의 경우 팡팡 이펙트를 넣느다.
        // full quest reward animation
        if (p_val)
        {
            GameObject eff =
                mgr_obj.singleton.create_effect(
                               1240817040,
                               Vector3.zero,
                               Quaternion.identity,
                               null);
            // The scale is reset after parenting so the effect is not shrunk or stretched by the
            // panel's UI scale.
            eff.transform.parent = this.transform;
            eff.transform.localScale = new Vector3(1, 1, 1);
        }

        dh_camera _dh_cam = mgr_loader.singleton._dh_cam;

        // pc's eff cam
        if (null != _dh_cam)
        {
            _dh_cam.set_active_eff_cam(p_val);
        }
    }





    // 종료
    public override void end_panel()
    {
        // If either tween is missing, the panel closes at once with no fade.
        if (null == m_tw_end_alpha)
        {
            this.finish();
            return;
        }


        if (null == m_tw_end_pos)
        {
            this.finish();
            return;
        }


        // 애니메션 정지
        {
            // 에니메이션 시작
            this.m_tw_end_alpha.from = 1.0f;
            this.m_tw_end_alpha.to = 0.0f;
            this.m_tw_end_alpha.ResetToBeginning();
            this.m_tw_end_alpha.enabled = true;

        }

        // 에니메이션 아웃 [초기화할때 is direction current가 to인 것을 활용]
        {
            this.m_tw_end_pos.method = _tw_e_method;
            this.m_tw_end_pos.eventReceiver = this.gameObject;
            this.m_tw_end_pos.callWhenFinished = "finish";
            
            // The closing move plays the opening move in reverse, using the endpoints saved in
            // start_panel.
            this.m_tw_end_pos.from = _v_to;
            this.m_tw_end_pos.to = _v_from;
            
            // 에니메이션 시작
            this.m_tw_end_pos.ResetToBeginning();
            this.m_tw_end_pos.enabled = true;
        }
    }


    // 시작
    public override void start_panel()
    {
        int depth = 20;

        mgr_gui.adjust_depth(this.gameObject, depth);

        //---------------------------------------- for be more clear
        obj_control _con_ctrl = mgr_obj.singleton.get_self_control();

        if (null != _con_ctrl)
        {
            _con_ctrl.set_eanble_active_team(false);
        }

        mgr_gui.singleton.active_all_hud_for_pd(false);


        //
        db_scene ds = mgr_loader.singleton._db_scene;

        if (null != ds)
        {
            ds.set_active_render_obj(false);
        }


        // avatar visible false for clear.
        mgr_quest.singleton.get_char_no_dead(ref _lst_con);

        foreach (obj_container oc in _lst_con)
        {
            oc.set_active(false);
        }

        _lst_con.Clear();


        // 일단 락온된 경우 해제. 모두 갈구가 중요
        //----------------------------------------
        if (mgr_gui.singleton._pl_main != null)
        {
            // Saves whether the 3D character info was shown, so finish can restore it.
            _b_save_3d_info = mgr_obj.singleton.is_view_char_info_3d();

            mgr_obj.singleton.view_main_char_info_3d(false);


            // 찾을 수 있는 모든 자연스프라이트 끌 준비. 세이브하고 bp 부터 클린
            {
                // Fills _lst_friend. The same list is switched back on and cleared in finish, but
                // only while _pl_main still exists.
                mgr_obj.singleton.build_active_all_lst_char();

                for (int i = 0; i < mgr_obj.singleton._lst_friend.Count; ++i)
                {
                    obj_container oc = mgr_obj.singleton._lst_friend[i];

                    if (null != oc)
                    {
                        oc.set_active(false);
                    }
                }
            }
        }


        // 항상 이펙트를 켜는데
        this.set_effect(true);

        //---------------------------------------- for be more clear
        
        mgr_gui.singleton.disappear_hud();
        mgr_gui.singleton.disappear_hud_boss();


        // The fog setting is saved before it is turned off, so finish can restore it. start_panel
        // must run before finish.
        _b_fog = RenderSettings.fog;
        RenderSettings.fog = false;


        // active main avatar ui info to false
        {
            if (null != _con_ctrl)
            {
                _con_ctrl.set_active_team_ui_info(false);
            }
        }


        // Resets the time scale so the tweens and the star delays run even if the game was paused
        // or slowed.
        Time.timeScale = 1.0f;
        
        // 에니메이션 시작
        {
            // 애니메이션 설정 여부에 따라. alpha, trans 효과를 무시해버릴 수 있다.
            if (null == m_tw_end_alpha)
            {
                this.start();
                return;
            }

            if (null == m_tw_end_pos)
            {
                this.start();
                return;
            }
            

            // 하이드. 액션 연속 실행은 부모를 기준으로 한다.
            {
                this.m_tw_end_alpha.from = 0.0f;
                this.m_tw_end_alpha.to = 1.0f;
                
	            this.m_tw_end_alpha.ResetToBeginning();
	            this.m_tw_end_alpha.enabled = true;
            
            
                this.m_tw_end_pos.method = _tw_s_method;
                this.m_tw_end_pos.eventReceiver = this.gameObject;
                // When the tween finishes, it calls the start method by name, so renaming start
                // breaks the opening.
                this.m_tw_end_pos.callWhenFinished = "start";


                // 아웃 이후에 시작시 버그 발생시 : 
                //      tw 인 out 이후에 start 도중에 다시 out 을 하면, 
                //      tw 는 out 전의 값을 갖게 하고 out 이후의 값을 갖지 않게 됨
                _v_from = this.m_tw_end_pos.from;
                _v_to = this.m_tw_end_pos.to;
                

                
                this.m_tw_end_pos.ResetToBeginning();
	            this.m_tw_end_pos.enabled = true;
            }
        }
    }




    // 시작
	public override void start()
	{
        base.start();
	}

	public override void request_finish()
	{
        // The portrait camera is turned off before the base close logic runs.
        mgr_gui.singleton.setactive_uiobjCam(false);


        base.request_finish();
	}


	// 요청에 의한 종료. 컨트롤러에서 종료를 지시
	public override void finish()
	{
        RenderSettings.fog = _b_fog;

		if(_bg_layer != null)
		{
            GameObject.DestroyObject(_bg_layer);
			_bg_layer = null;
		}

		// ---
		// 모든 reward 컨테이너의 경우 파생시킨 이펙트를 끈다.
		if (null != _eff_back)
		{
			GameObject.DestroyObject(_eff_back);
		}

		dh_camera _dh_cam = mgr_loader.singleton._dh_cam;



		// pc's eff cam
		if (null != _dh_cam)
		{
			_dh_cam.set_active_eff_cam(false);
		}

		dh_camera _dhCam = mgr_loader.singleton._dh_cam;

		if (null != _dhCam)
		{
			_dhCam.set_active_rtt(_slot_id, false);
		}


        if (null != _query)
        {
            // An optional callback for the caller. It runs after the effects are cleaned up but
            // before the avatar is unloaded.
            _query();
        }


        // 원래 코드는 여기서 active 를 꺼버림. pc 의 경우는 dh_camera.push_start 에서 켜줘야 한다.
        if (null != _con_owner)
        {
            {
                // change layer on skin after preview
                int layer = LayerMask.NameToLayer("layer_skin");
                _con_owner.set_change_avatar_layer(layer); // not be problem
                
                
                // avatar unload -> loss to drag and move.
                if (false == _con_owner.is_belong_to_active_team())
                {
                    _con_owner.unload_avatar();
                }
                else
                {
                    // _con_empty 는 active 를 원상 복구시키고 avatar 만 unload 이므로 처리하지 않는다.
                    _con_owner.set_active(false);
                }
            }
        }

        // item visible false
        // 더이상 다른 보상용 아이템객체가 없으으로 제거한다.
        if (null != _lc_item)
        {
            // Destroys the item model made by set_info(char_item), since it belongs only to this
            // popup.
            GameObject.DestroyObject(_lc_item.gameObject);
        }


        // 원하던 결과는 아니지만 클릭시 데이터 동일하고 생성 요청이
        // 들어가게 파리미터에 true 값을 넣어줄 수 있다. request 로 여기지나는
        // false 로 가게됨. 참고로 request_page 함수에서 생성 근거중 sender 가
        // test 인 경우 파리미터는 강제로 true 가 되고 리턴값은 false 를 갖는다
        {
            // UI 생성이 이것으로 되는 것인지 확인
            mgr_gui.singleton.active_lobby_main(true);			
        }



		//--------------------------------
		if (mgr_gui.singleton._pl_main != null)
		{
			// Returns the 3D character info to the setting saved in start_panel.
			mgr_obj.singleton.view_main_char_info_3d(_b_save_3d_info);

			// environment world 활성화
	        db_scene ds = mgr_loader.singleton._db_scene;

	        if (null != ds)
	        {
	            ds.set_active_render_obj(true);
	        }

            // 찾을 수 있는 모든 자연스프라이트 활성화
            for (int i = 0; i < mgr_obj.singleton._lst_friend.Count; ++i)
            {
                obj_container oc = mgr_obj.singleton._lst_friend[i];

                if (null != oc)
                {
                    oc.set_active(true);
                }
            }

            // Clearing the list keeps containers shown here from being restored a second time by a
            // later popup.
            mgr_obj.singleton._lst_friend.Clear();
		}

		//--------------------------------

        base.finish();
	}
}
