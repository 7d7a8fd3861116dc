/*
 * Lower-left lobby menu that fills five captions from the coded string table, shows "new" badges
 * for avatar, items and the bar, and exposes tutorial anchor transforms by index. start_panel sets
 * depth 10 and, when both tweens exist, runs start and plays the position tween. A one-second
 * coroutine then keeps the bar badge in step with the shop's free-purchase check. on_press and
 * on_release lock and unlock input through mgr_input, and finish calls the optional _query
 * callback.
 */
using UnityEngine;
using System.Collections;
using ZENVOVIA;
using System.Collections.Generic;

public class ui_panel_lobby_bottom_left : ui_panel_base
{
	// member : 
	public query_empty		_query = null;

	public List<UILabel>	textList;

	public GameObject		_icn_avatar_new		= null;
	public GameObject		_icn_item_new		= null;
	public GameObject		_icn_bar_new		= null;
	//tutorial
	public List< Transform >	_list_trsTutorialUnit	= null;

	private enum INX_TUTORIAL
	{
		INX_HERO				= 0,
		INX_INVENTORY			= 1,
		INX_ALBUM				= 2,
		INX_FRIEND				= 3,
		INX_BAR					= 4,
	}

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

	private void set_text()
	{
		// textList needs at least five labels, in this order: avatar, inventory, album, friend
		// list, bar.
		textList [0].text = table_coding_string.singleton.get_coding_string (ZENVOVIA.e_coding_string.AVATAR);
		textList [1].text = table_coding_string.singleton.get_coding_string (ZENVOVIA.e_coding_string.INVENTORY);
		textList [2].text = table_coding_string.singleton.get_coding_string (ZENVOVIA.e_coding_string.ALBUM_TITLE);
		textList [3].text = table_coding_string.singleton.get_coding_string (ZENVOVIA.e_coding_string.FRIEND_LIST);
		textList [4].text = table_coding_string.singleton.get_coding_string (ZENVOVIA.e_coding_string.BAR);
	}


	//첫 로비 UI 셋팅
	private IEnumerator lobby_ui_refresh()
	{
		bool bLoop =true;

		// bLoop is never cleared, so this polls once a second until the coroutine is stopped or
		// the object is disabled or destroyed; while shop info is unloaded or the icon is missing,
		// the badge is left as it is.
		do {
			if (FenteRio.web.singleton._user_info._shop_info != null && _icn_bar_new !=null) {
				bool free = FenteRio.web.singleton._user_info._shop_info.check_free_purchase_promote_type_ui ();
				if (free) {
					_icn_bar_new.SetActive (true);
				} else {
					_icn_bar_new.SetActive (false);
				}
			}

			yield return new WaitForSeconds(1.0f);
		} while (bLoop);
		yield break;
	}

// 입력막기 추가
	public	void on_press()
	{	
		if (null == mgr_input.singleton)
		{
			return;
		}
		// Must be matched by on_release, or control stays locked.
		mgr_input.singleton.set_lock_control (true);
	}
	
	public void on_release()
	{	
		if (null == mgr_input.singleton)
		{
			return;
		}		
		mgr_input.singleton.set_lock_control (false);
	}

	// ui_base :
	public override void end_panel()
	{
		// alpha
		if (null == m_tw_end_alpha)
		{
			// Each path here calls finish right away; neither tween plays on close.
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
	
	public override void start_panel()
	{
		int invoke_depth = 10;

		// depth
		mgr_gui.adjust_depth(gameObject, invoke_depth);
		
		// alpha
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

        // start runs before the slide, so captions and badges are set while the panel moves in.
        start();

        // Easing comes from the base field _tw_s_method; the finish message calls start on this
        // object by name.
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
		set_text();
		// Started by name, so StopCoroutine with the same string can stop it.
		StartCoroutine ("lobby_ui_refresh");

		//NEW아이콘
		if (null != _icn_avatar_new) {
			// Needs FenteRio.web user info to be loaded already; there is no null check on it.
			_icn_avatar_new.SetActive (FenteRio.web.singleton._user_info._lobby_ui_new_info.is_hero_new ());
		}

		if (null != _icn_item_new) {
			_icn_item_new.SetActive (FenteRio.web.singleton._user_info._lobby_ui_new_info.is_items_new ());
		}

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
        if (null != mgr_gui.singleton)
        {
        }

        // The callback fires before base.finish tears the panel down.
        if (null != _query)
            _query();

        base.finish();
    }

	public override void reset_text()
	{
		set_text();
	}

	public override Transform get_ui_tf_by_index(int p_idx)
	{
		if (null == _list_trsTutorialUnit)
		{
			return null;
		}
		
		if (0 >= _list_trsTutorialUnit.Count)
		{
			return null;
		}
		
		// With five tutorial units, indexes 0 to 4 return their transform and 5 returns null; a
		// null list, an empty list or a null slot also gives null.
		if (p_idx >= _list_trsTutorialUnit.Count)
		{
			return null;
		}
		
		if (null != _list_trsTutorialUnit[p_idx])
		{
			return _list_trsTutorialUnit[p_idx];
		}
		
		return null;
	}

	public override void apply_ui_by_index(int p_idx)
	{
	}

	public override string type()
	{
		// Returns the same string as the static type_name(), so the name is available with or
		// without an instance.
		return type_name();
	}

	public static string type_name()
	{
		return "pl_lobby_bottom_left";
	}
}
