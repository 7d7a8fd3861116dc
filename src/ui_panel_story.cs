/*
 * Drives dialogue and cutscene lines. Each line comes from the current condition of a dgs_checker,
 * and its text is looked up in table_dgs_string, optionally from a random entry. The text is shown
 * in the label through an optional typewriter effect, with an optional voice clip and an optional
 * image panel. When an image panel opens, the text reveal waits until that panel calls
 * finish_show_image from its start. After the typewriter reports finish_typewrite, Update waits
 * for the voice to end and then for _t_hold seconds before next_script runs the condition's
 * callback. on_ok first completes the typing, and on the following press it advances at once.
 */
using UnityEngine;

/**
* @brief 각종 컷씬, 대화창.
*/
public class ui_panel_story : ui_panel_base
{
    public UILabel _lbl_contents = null;
    public TypewriterEffect _type_write_eff = null;
    public dgs_checker _dgs_checker = null;

    public query_empty _query = null;
    public GameObject _bg_layer = null;

    //  이미지용
    public ui_panel_story_image _pl_qt_image = null;

    /// <summary>
    /// Raised by finish_typewrite. Update then counts _t_cur up to _t_hold before advancing.
    /// </summary>
    public bool _b_next_script = false;
    private float _t_cur = 0f;
    private bool _chk_finish_typewrite = false;
    /// <summary>
    /// False while a line's text is still being revealed. on_ok uses it to choose between
    /// completing the text and advancing to the next line.
    /// </summary>
    private bool _lock_next = false;

    public string _str_text = string.Empty;

    /// <summary>
    /// Set once request_finish starts closing the panel. From then on, Update, set_dgs_checker and
    /// set_dgs_condi all return without doing anything.
    /// </summary>
    private bool _lock_img_create = false;

	//보이스.
	AudioClip _audio_clip = null;

    //  일정 시간 후 완료표시
    public float _t_hold = 2.0f;

    void Awake()
    {

    }

    void Start()
    {
         
	}

	void Update()
	{
        //  이미지 로딩 중이면 실행하지 않음.
        if (_lock_img_create)
            return;

        //  스크립트간 넘어가면서 딜레이 시키기.
        if (_b_next_script)
        {
            //  사운드가 처리중이면 넘어가지 않기.
            if (_audio_clip != null && mgr_sound.singleton.is_playing_sfx(_audio_clip))
                return;

            // Time spent waiting for the voice is not counted. The hold starts only once the clip
            // has stopped playing.
            _t_cur += Time.deltaTime;
            // Example: with _t_hold 2.0, the line advances on the first frame on which more than 2
            // seconds have accumulated.
            if (_t_cur > _t_hold)
            {
                _t_cur = 0.0f;
                _b_next_script = false;
  
                next_script();
            }
        }
    }

    public void next_script()
    {
        _lock_next = true;
        // Clearing the timer and the flag stops Update from firing the advance a second time for
        // this line.
        _t_cur = 0.0f;
        _b_next_script = false;

        dgs_condi checker = _dgs_checker.get_current();
        if (null != checker)
        {
            checker.excute_callback();
        }
    }

    public void on_ok()
    {
        //  버튼 잠겨있으면 실행 하지마.
        if (m_lock_button)
            return;

        //  다음스크립트로 넘어가지 않았으면
        if (!_lock_next)
        {
            //  테이블 애니메이션 모두 보여지기 처리
            if (_type_write_eff != null)
                _type_write_eff.Finish();

            //  글자 다 보여지면 다음 스크립트 실행 잠금
            _lock_next = true;

            return;
        }

		// Reached when the line is already locked, either by an earlier press or by an
		// auto-advance. The voice is cut and the callback runs at once, without the _t_hold delay.
		if(_audio_clip != null)
		{
			mgr_sound.singleton.stop_sfx(_audio_clip);
		}
		
        //  넘기는 시간 초기화
        _lock_next = true;
        _t_cur = 0.0f;
        _b_next_script = false;

        dgs_condi checker = _dgs_checker.get_current();
        if (null != checker)
        {
            checker.excute_callback();
        }
    }

    /// <summary>
    /// Replaces the checker and shows its current condition. Unlike set_dgs_condi, this method
    /// requests a new image panel without comparing against or closing the panel already held.
    /// </summary>
    public void set_dgs_checker(dgs_checker p_checker)
    {
        if(_lock_img_create)
            return;

		if(_audio_clip != null)
		{
			mgr_sound.singleton.stop_sfx(_audio_clip);
		}
		
		//  체커 반영.
		_dgs_checker = p_checker;

        bool normal = true;

        dgs_condi checker = _dgs_checker.get_current();
        if (null == checker)
            return;

        if (null != _lbl_contents)
        {
            _lbl_contents.enabled = false;

            //  테이블 데이터 가져오기.
            int idx = checker._conversation;

            //  랜덤 스크립트 실행.
            if (checker._b_rnd_script && 0 < checker._lst_rnd_script.Count)
            {
                // Random.Range with int bounds excludes the maximum, so rnd_val is always a valid
                // index into the list.
                int rnd_val = UnityEngine.Random.Range(0, checker._lst_rnd_script.Count);
                idx = checker._lst_rnd_script[rnd_val];
            }

            data_dgs_string info = table_dgs_string.singleton.find_info(idx);
            if (info != null)
            {
                _lbl_contents.text = string.Empty;
                _str_text = checker.get_complete_text(info);
                _lbl_contents.text = _str_text;

				//보이스 처리.
				if(string.IsNullOrEmpty(checker._path_sound) == false)
				{
					// The clip is kept in _audio_clip so that Update can wait for it and later
					// lines or closing can stop it.
					_audio_clip = mgr_sound.singleton.load_audio_clip_by_path(checker._path_sound);
					if(_audio_clip != null)
					{
						mgr_sound.singleton.play_sfx(_audio_clip);
					}
				}
			}
        }

        //  이미지 붙이기
        if (checker._b_image &&
            false == string.IsNullOrEmpty(checker._image_name) &&
            checker._ui_res_image > 0 &&
            checker._ui_res_image_atl > 0)
        {
            // When an image panel is created, normal becomes false. The label then stays disabled
            // and _lock_next unchanged until finish_show_image runs.
            _pl_qt_image = mgr_gui.singleton.request_pl_story_image();
            if (null != _pl_qt_image)
            {
                normal = false;
                _pl_qt_image._query_start = finish_show_image;
                _pl_qt_image.set_info(checker);
                _pl_qt_image.start_panel();
            }
        }

        //  이미지가 없는 경우 그대로 진행.
        if (normal)
        {
            if (_type_write_eff != null)
            {
                _lbl_contents.enabled = true;

                // The flag is held false during ResetToBeginning, so any finish_typewrite call
                // raised during the reset returns without effect.
                _chk_finish_typewrite = false;
                _type_write_eff.ResetToBeginning();
                _chk_finish_typewrite = true;
            }
            else
            {
                _lbl_contents.enabled = true;
            }

            // Marks the line as still revealing, so the next on_ok completes the text instead of
            // advancing.
            _lock_next = false;
        }
    }

    public void set_dgs_condi(dgs_condi p_condi)
    {
        if(_lock_img_create)
            return;

		if(_audio_clip != null)
		{
			mgr_sound.singleton.stop_sfx(_audio_clip);
		}
		
		// The condition becomes the checker's current one before the null check, so passing null
		// clears the current condition and shows nothing new.
		_dgs_checker.set_current(p_condi);

        if (null == p_condi)
            return;

        bool normal = true;

        if (null != _lbl_contents)
        {
            _lbl_contents.enabled = false;

            //  테이블 데이터 가져오기.
            int idx = p_condi._conversation;

            //  랜덤 스크립트 실행.
            if (p_condi._b_rnd_script && 0 < p_condi._lst_rnd_script.Count)
            {
                int rnd_val = UnityEngine.Random.Range(0, p_condi._lst_rnd_script.Count);
                idx = p_condi._lst_rnd_script[rnd_val];
            }

            data_dgs_string info = table_dgs_string.singleton.find_info(idx);
            if (info != null)
            {
                _lbl_contents.text = string.Empty;
                _str_text = p_condi.get_complete_text(info);
                _lbl_contents.text = _str_text;

				//보이스 처리.
				if(string.IsNullOrEmpty(p_condi._path_sound) == false)
				{
					_audio_clip = mgr_sound.singleton.load_audio_clip_by_path(p_condi._path_sound);
					if(_audio_clip != null)
					{
						mgr_sound.singleton.play_sfx(_audio_clip);
					}
				}
			}
        }

        if (p_condi._b_image)
        {
            if (false == string.IsNullOrEmpty(p_condi._image_name) &&
                p_condi._ui_res_image > 0 &&
                p_condi._ui_res_image_atl > 0)
            {
                bool create_img = true;

                if (null != _pl_qt_image)
                {
                    //  이미지가 같은 경우는 다시 생성하지 않음.
                    if (_pl_qt_image.is_same(p_condi))
                    {
                        create_img = false;
                    }
                    //  기존에 그리고 있던 이미지 제거.
                    else
                    {
                        _pl_qt_image.request_finish();
                    }
                    
                }

                //  이미지 새로 그려.
                if (create_img)
                {
                    _pl_qt_image = mgr_gui.singleton.request_pl_story_image();
                    if (null != _pl_qt_image)
                    {
                        normal = false;
                        _pl_qt_image._query_start = finish_show_image;
                        _pl_qt_image.set_info(p_condi);
                        _pl_qt_image.start_panel();
                    }
                }
            }
        }
        // 없으면 제거.
        else if (null != _pl_qt_image)
        {
            // A line without an image closes any image left from the previous line and clears the
            // reference.
            _pl_qt_image.request_finish();
            _pl_qt_image = null;
        }
        
        //  이미지가 없는 경우 그대로 진행.
        if (normal)
        {
            if (_type_write_eff != null)
            {
                _lbl_contents.enabled = true;

                _chk_finish_typewrite = false;
                _type_write_eff.ResetToBeginning();
                _chk_finish_typewrite = true;
            }
            else
            {
                _lbl_contents.enabled = true;
            }

            _lock_next = false;
        }
    }

    /// <summary>
    /// Callback from the image panel's start. It reveals the text in the same way as the path
    /// without an image.
    /// </summary>
    public void finish_show_image()
    {
        if (_type_write_eff != null)
        {
            _lbl_contents.enabled = true;

            _chk_finish_typewrite = false;
            _type_write_eff.ResetToBeginning();
            _chk_finish_typewrite = true;
        }
        else
        {
            _lbl_contents.enabled = true;
        }

        _lock_next = false;
    }

    /// <summary>
    /// Called when the typewriter completes. It is ignored while a reset is in progress.
    /// </summary>
    public void finish_typewrite()
    {
        if (!_chk_finish_typewrite)
            return;

        _b_next_script = true;

        //  설정한 딜레이 시간 이후 완료처리 진행.
        _t_cur = 0.0f;
    }

    public override bool on_back()
    {
        return true;
    }

    public override string type()
    {
        return type_name();
    }

    new public static string type_name()
    {
        return "ui_panel_story";
    }

    public override void end_panel()
    {
        finish();
    }

    public override void start_panel()
	{
        // Without a checker the panel finishes here and setup stops.
        if (null == _dgs_checker)
        {
            finish();
            return;
        }

        // The black background is placed 10 below this depth, at 170, one step under the dialogue
        // panel.
        int depth = 180;

        mgr_gui.adjust_depth(this.gameObject, depth);

		//  배경 검은색 생성.
		_bg_layer = mgr_gui.singleton.create_ui_by_path("res_ui_base/panel/panel_bg", e_ui_anchor._e_center);
		_bg_layer.layer = this.gameObject.layer;

        mgr_gui.adjust_depth(_bg_layer.gameObject, depth-10);

		start();
    }

    public override void start()
    {
       
        base.start();
    }

    public override void request_finish()
    {
        // Raised first, so that no new line or image is set up while the panel is closing.
        _lock_img_create = true;

        if (null != _pl_qt_image)
        {
            _pl_qt_image.request_finish();
            _pl_qt_image = null;
        }

		//  재생중인 보이스가 있으면 중지.
		if(_audio_clip != null)
		{
			mgr_sound.singleton.stop_sfx(_audio_clip);
		}
		
		base.request_finish();
    }

    public override void finish()
    {
		if (null != _bg_layer)
		{
			DestroyObject(_bg_layer);
			_bg_layer = null;
		}

        if (_query != null)
        {
            _query();
        }

        // The panel destroys the checker's GameObject when it finishes, so a checker handed to it
        // must not be reused afterwards.
        if (null != _dgs_checker)
            DestroyObject(_dgs_checker.gameObject);

        base.finish();
    }
}
