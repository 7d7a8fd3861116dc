/*
 * Runs the left lobby panel: a sound mute toggle saved under "sound_all_mute", the option and
 * store-related buttons, and a slide that hides and shows the panel. Start sets the captions,
 * hides the new badges, restores the mute state and starts a half-second polling coroutine.
 * start_panel stores the tween endpoints swapped and calls start without animating. on_disappear
 * and on_view lock the input controls, and the tween-finished handlers unlock them.
 */
using UnityEngine;
using FenteRio;
using System.Collections;
using System.Collections.Generic;

public class ui_panel_lobby_left : ui_panel_base
{
    /// <summary>
    /// Optional callback run by finish just before the base class finishes.
    /// </summary>
    public query_empty _query;
    public GameObject _icn_shop_new;
    public GameObject _icn_hero_new;
    public GameObject _icn_skill_new;
    public GameObject _icn_frame_new;

    public GameObject _obj_btn_disappear;
    public GameObject _obj_btn_appear;
    public GameObject _obj_sound_on;
    public GameObject _obj_sound_off;

    /// <summary>
    /// Needs at least four labels; set_text writes the sound, shop, avatar and weapon skill
    /// captions to entries 0 to 3 in that order.
    /// </summary>
    public List<UILabel> textList;
    public List<Transform> _list_trsTutorialUnit;

    

    web.on_req__callback _callback = null;
    int _depth = -1;


    /// <summary>
    /// Only step 0 is defined; apply_ui_by_index casts any index to this type.
    /// </summary>
    enum INX_TUTORIAL
    {
        INX_SHOP            = 0,
    }

    void Awake()
    {

    }

    void Start()
    {
        set_text();

        _icn_shop_new.SetActive(false);
        _icn_hero_new.SetActive(false);
        _icn_skill_new.SetActive(false);

        // Both indicators are cleared first so the branch below leaves exactly one of them
        // visible.
        _obj_sound_on.SetActive(false);
        _obj_sound_off.SetActive(false);

        // A stored 1 means muted; a missing key defaults to 0, so a first launch starts with sound
        // on.
        if( PlayerPrefs.GetInt( "sound_all_mute", 0 ) == 1 )
        {
            mgr_sound.singleton.muteAllSound = true;
            _obj_sound_off.SetActive(true);
            Debug.Log("muteAllSound off");
        }

        else
        {
            mgr_sound.singleton.muteAllSound = false;
            _obj_sound_on.SetActive(true);
            Debug.Log("muteAllSound on");
        }

        // Started by name, so StopCoroutine("RefreshData") is the matching way to stop it.
        StartCoroutine( "RefreshData" );
    }

    void Update()
    {
        
    }

    /// <summary>
    /// Waits half a second per pass. bLoop is never cleared, so the loop ends only when Unity stops
    /// the coroutine, for example when the GameObject is disabled or destroyed.
    /// </summary>
    IEnumerator RefreshData()
    {
        bool bLoop = true;

        do
        {
            yield return new WaitForSeconds( 0.5f );
        } while( bLoop );
    }

    void set_text()
    {
        textList[0].text =  table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.SOUND_TEXT);
        textList[1].text = table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.SHOP);
        textList[2].text = table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.AVATAR);
        textList[3].text = table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.WEAPON_SKILL);
    }



    /// <summary>
    /// Flips the mute state. The preference is written first, so the choice persists even if a
    /// later step fails; muted becomes a stored 0 with the on indicator shown, and the reverse sets
    /// 1.
    /// </summary>
    public void on_sound_option()
    {
        if (mgr_sound.singleton.muteAllSound == true)
        {
            PlayerPrefs.SetInt("sound_all_mute", 0);
            mgr_sound.singleton.muteAllSound = false;
            _obj_sound_off.SetActive(false);
            _obj_sound_on.SetActive(true);
            Debug.Log("muteAllSound on");
        }

        else
        {
            PlayerPrefs.SetInt("sound_all_mute", 1);
            mgr_sound.singleton.muteAllSound = true;
            _obj_sound_off.SetActive(true);
            _obj_sound_on.SetActive(false);
            Debug.Log("muteAllSound off");
        }
    }

    public void on_option()
    {
        int val =  20;
        mgr_gui.singleton.request_lobby_option( val );
    }


    /// <summary>
    /// Ignored while the shared click lock is held. Otherwise it takes the lock and asks mgr_gui
    /// for the panel opened by request_pl_google_play.
    /// </summary>
    public void on_google_play()
    {
        if (mgr_gui.singleton.is_button_click_lock())
            return;
        mgr_gui.singleton.set_button_lock_click(true);

        mgr_gui.singleton.request_pl_google_play();
    }

    #region INPUT, BUTTON
    /// <summary>
    /// Uses set_lock_control to block input while pressed; on_release unlocks it.
    /// </summary>
    public void on_press()
    {
        if (null != mgr_input.singleton)
            mgr_input.singleton.set_lock_control( true );
    }

    public void on_release()
    {
        if (null != mgr_input.singleton)
            mgr_input.singleton.set_lock_control( false );
    }

    public void on_disappear()
    {
        // An active appear button means the hide has already finished, so repeat taps do nothing.
        if( _obj_btn_appear.active )
            return;

        Debug.Log( "disappear_bl" );

        //Hide_Tween
        m_tw_end_pos.method = _tw_e_method;

        m_tw_end_pos.eventReceiver = this.gameObject;
        m_tw_end_pos.callWhenFinished = "change_appear";

        m_tw_end_pos.from = _v_to;
        m_tw_end_pos.to = _v_from;

        m_tw_end_pos.ResetToBeginning();
        m_tw_end_pos.enabled = true;

        // Input stays locked for the length of the slide; change_appear releases it when the tween
        // completes.
        mgr_input.singleton.set_lock_control( true );
        mgr_input.singleton._b_ui_click = true;
    }

    public void on_view()
    {
        Debug.Log("appear_bl");

        //Hide_Tween
        m_tw_end_pos.method = _tw_s_method;

        m_tw_end_pos.eventReceiver = this.gameObject;
        m_tw_end_pos.callWhenFinished = "change_disappear";

        m_tw_end_pos.from = _v_from;
        m_tw_end_pos.to = _v_to;

        m_tw_end_pos.ResetToBeginning();
        m_tw_end_pos.enabled = true;

        // Locks input for the show slide; change_disappear unlocks it but leaves _b_ui_click false
        // as set here.
        mgr_input.singleton.set_lock_control( true );
        mgr_input.singleton._b_ui_click = false;
    }

    public void change_appear()
    {
        Debug.Log("change_appear_l");

        _obj_btn_disappear.SetActive(false);
        _obj_btn_appear.SetActive(true);
        mgr_gui.singleton.StopCo_LeftUI();

        mgr_input.singleton.set_lock_control( false );
        mgr_input.singleton._b_ui_click = false;
    }

    public void change_disappear()
    {
        Debug.Log("chage_disappear_l");

        _obj_btn_disappear.SetActive(true);
        _obj_btn_appear.SetActive(false);
        mgr_gui.singleton.StartCo_LeftUI();

        mgr_input.singleton.set_lock_control( false );
    }
    #endregion INPUT, BUTTON


    #region UI_Tutorial
    public override void reset_text()
    {
        set_text();
    }
    #endregion UI_Tutorial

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

        finish();
    }

    /// <summary>
    /// Applies depth 15 and, unlike the other lobby panels, plays no entry tween. It stores the
    /// endpoints swapped, so on_disappear moves from the authored from to the authored to and
    /// on_view reverses it.
    /// </summary>
    public override void start_panel()
    {
        _depth = 15;

        mgr_gui.adjust_depth(this.gameObject, _depth);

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

        //Hide_Tween
        _v_from = m_tw_end_pos.to;
        _v_to = m_tw_end_pos.from;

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
        }

        base.request_finish();
    }

    public override void finish()
    {
        if (mgr_gui.singleton != null)
        {
        }

        if (null != _query)
            _query();

        base.finish();
    }
    /// <summary>
    /// Returns the tutorial anchor at that index, or null when the list is null or empty, the index
    /// is out of range, or the entry is null.
    /// </summary>
    public override Transform get_ui_tf_by_index(int p_idx)
    {
        if (null == _list_trsTutorialUnit)
            return null;

        if (0 >= _list_trsTutorialUnit.Count)
            return null;

        if (_list_trsTutorialUnit.Count <= p_idx)
            return null;

        if (null != _list_trsTutorialUnit[p_idx])
            return _list_trsTutorialUnit[p_idx];

        return null;
    }
    public override void apply_ui_by_index(int p_idx)
    {

        INX_TUTORIAL l_et = (INX_TUTORIAL)p_idx;
    }

    public override string type()
    {
        return type_name();
    }

    public static string type_name()
    {
        return ( "pl_lobby_left" );
    }
}
