/*
 * Works out the UI language from a saved preference and the device language, and reloads the
 * banned-word table to match it. It opens panels by resource path at a chosen anchor, and most of
 * these panels start at once. The information popups it opens are tracked in _lst_info, and older
 * ones are pushed up when a new one appears. It hands out widgets cloned from prefab fields and
 * copies sprite images from template sprites. The matching return methods release or finalize a
 * widget before destroying it, so get and return calls are meant to be paired.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.Advertisements;

using AnimationOrTween;
using System.Text;

public partial class mgr_gui : MonoBehaviour
{
	#region [ member variables ]

	/// <summary>
	/// Sets m_e_lan_type from the "_language" preference, using the fallback passed to GetInt when
	/// nothing is saved. For the default and auto settings the language comes from the device.
	/// Every path ends by reloading the banned-word table for the language it chose.
	/// </summary>
	public void load_language()
	{
		e_language_type e_lang = (e_language_type)PlayerPrefs.GetInt("_language", 14);
        // The default setting reads the device language once and saves the language it found, so
        // later calls take the explicit-language path instead of this one.
        if (e_lang == e_language_type._e_def)
        {
            if (Application.systemLanguage == SystemLanguage.Korean)
            {
                m_e_lan_type = e_language_type._e_ko;
            }
            else if (Application.systemLanguage == SystemLanguage.Indonesian)
            {
                m_e_lan_type = e_language_type._e_idn;
            }
            else if (Application.systemLanguage == SystemLanguage.English)
            {
                m_e_lan_type = e_language_type._e_en;
            }
            else if (Application.systemLanguage == SystemLanguage.Thai)
            {
                m_e_lan_type = e_language_type._e_th;
            }
            else if (Application.systemLanguage == SystemLanguage.Chinese)
            {
                m_e_lan_type = e_language_type._e_ch;
            }
            else if (Application.systemLanguage == SystemLanguage.Japanese)
            {
                // A Japanese device gets English here, and a saved Japanese choice is also turned
                // into English further down.
                m_e_lan_type = e_language_type._e_en;
            }
            else if (Application.systemLanguage == SystemLanguage.French)
            {
                m_e_lan_type = e_language_type._e_french;
            }
            else if (Application.systemLanguage == SystemLanguage.Italian)
            {
                m_e_lan_type = e_language_type._e_italy;
            }
            else if (Application.systemLanguage == SystemLanguage.Dutch)
            {
                m_e_lan_type = e_language_type._e_dut;
            }
            else if (Application.systemLanguage == SystemLanguage.Spanish)
            {
                m_e_lan_type = e_language_type._e_spain;
            }
            else if (Application.systemLanguage == SystemLanguage.Portuguese)
            {
                m_e_lan_type = e_language_type._e_portu;
            }
            else if (Application.systemLanguage == SystemLanguage.Russian)
            {
                m_e_lan_type = e_language_type._e_russia;
            }
            else if (Application.systemLanguage == SystemLanguage.Turkish)
            {
                m_e_lan_type = e_language_type._e_turky;
            }
            else
            {
                // Any device language not listed, for example German, falls back to English.
                m_e_lan_type = e_language_type._e_en;
            }

            // Saving the resolved value rather than _e_def is what stops this detection from
            // running again.
            PlayerPrefs.SetInt("_language", (int)m_e_lan_type);
            table_banned_word.singleton.load_data_by_language();

            return;
        }
        else if (e_lang == e_language_type._e_auto)
        {
            // The auto setting maps the device language the same way, and Japanese and unlisted
            // languages again end as English.
            if (SystemLanguage.Korean == Application.systemLanguage)
            {
                m_e_lan_type = e_language_type._e_ko;
            }
            else if (SystemLanguage.Indonesian == Application.systemLanguage)
            {
                m_e_lan_type = e_language_type._e_idn;
            }
            else if (SystemLanguage.Thai == Application.systemLanguage)
            {
                m_e_lan_type = e_language_type._e_th;
            }
            else if (SystemLanguage.English == Application.systemLanguage)
            {
                m_e_lan_type = e_language_type._e_en;
            }
            else if (SystemLanguage.Chinese == Application.systemLanguage)
            {
                m_e_lan_type = e_language_type._e_ch;
            }
            else if (SystemLanguage.Japanese == Application.systemLanguage)
            {
                m_e_lan_type = e_language_type._e_en;
            }
            else if (SystemLanguage.French == Application.systemLanguage)
            {
                m_e_lan_type = e_language_type._e_french;
            }
            else if (SystemLanguage.Italian == Application.systemLanguage)
            {
                m_e_lan_type = e_language_type._e_italy;
            }
            else if (SystemLanguage.Dutch == Application.systemLanguage)
            {
                m_e_lan_type = e_language_type._e_dut;
            }
            else if (SystemLanguage.Spanish == Application.systemLanguage)
            {
                m_e_lan_type = e_language_type._e_spain;
            }
            else if (SystemLanguage.Portuguese == Application.systemLanguage)
            {
                m_e_lan_type = e_language_type._e_portu;
            }
            else if (SystemLanguage.Russian == Application.systemLanguage)
            {
                m_e_lan_type = e_language_type._e_russia;
            }
            else if (SystemLanguage.Turkish == Application.systemLanguage)
            {
                m_e_lan_type = e_language_type._e_turky;
            }
            else
            {
                m_e_lan_type = e_language_type._e_en;
            }

            // Unlike the default branch, this saves _e_auto itself, so detection runs again on
            // every call and follows changes to the device language.
            PlayerPrefs.SetInt("_language", (int)e_lang);
            table_banned_word.singleton.load_data_by_language();

            return;
        }
        else if (e_lang == e_language_type._e_jp)
        {
            // A saved Japanese choice is rewritten to English and saved back, so the preference no
            // longer holds Japanese after this call.
            e_lang = e_language_type._e_en;

            PlayerPrefs.SetInt("_language", (int)e_lang);
        }
        else
        {
            m_e_lan_type = e_language_type._e_en;
        }
		
		// For every stored value other than default and auto, the stored value itself becomes the
		// current language. A saved Japanese choice is already English by this point.
		m_e_lan_type = e_lang;

        table_banned_word.singleton.load_data_by_language();
    }

	/// <summary>
	/// Maps the current language to an icon sprite name. Only Korean, Indonesian, English and auto
	/// have an icon, and every other language returns an empty string.
	/// </summary>
	public string GetCountryIcon()
	{
		string icon = string.Empty;

		if( m_e_lan_type == e_language_type._e_ko )
		{
			icon = "ui_Global_KR";
		}
		else if ( m_e_lan_type == e_language_type._e_idn )
		{
			icon = "ui_Global_ID";
		}
		else if ( m_e_lan_type == e_language_type._e_en )
		{
			icon = "ui_Global_ENG";
		}
		else if ( m_e_lan_type == e_language_type._e_auto )
		{
			icon = "ui_Global_AUTO";
		}

		return icon;
	}

	/// <summary>
	/// The processing message is hidden first, so it is cleared even when there is no connect panel
	/// to forward the status to.
	/// </summary>
	public void apply_receive_server_status()
	{
		hide_type_msg(e_ui_msg_type._e_processing);

		if( null == _pl_connect_sns )
		{
			return;
		}

		_pl_connect_sns.on_receive_server_status();
	}

	/// <summary>
	/// Opens the server selection panel in the centre. set_info fills the panel before start_panel
	/// runs, and nothing happens if the prefab or its component is missing.
	/// </summary>
	public void request_select_server()
	{
		GameObject go = singleton.create_ui_by_path("res_ui_base/panel/panel_select_server", e_ui_anchor._e_center);

		if( null != go )
		{
			ui_panel_select_server pl = go.GetComponent<ui_panel_select_server>();

			if( null != pl )
			{
				pl.set_info();

				pl.start_panel();
			}
		}
	}

	/// <summary>
	/// Each missing step (the object, then the component) ends the call quietly, and the panel is
	/// started only when both exist.
	/// </summary>
	public void request_terms_of_use()
	{
		Debug.Log("--------show_tems_of_use");

		GameObject go = singleton.create_ui_by_path("res_ui_base/panel/panel_terms_of_use", e_ui_anchor._e_center);

		if (null == go)
		{
			return;
		}		

		ui_panel_termsofuse pl = go.GetComponent<ui_panel_termsofuse>();

		if (null == pl)
		{
			return;
		}
		
		pl.start_panel();
	}

	/// <summary>
	/// The top and bottom background panels share one component type and differ only in prefab path
	/// and anchor.
	/// </summary>
	public void request_bg_top()
	{
		GameObject go = singleton.create_ui_by_path("res_ui_base/panel/panel_bg_top", e_ui_anchor._e_top);

		if( null != go )
		{
			ui_panel_hud_bg pl = go.GetComponent<ui_panel_hud_bg>();

			if( null != pl )
			{
				pl.start_panel();
			}
		}
    }

    public void request_bg_bottom()
    {
        GameObject go = singleton.create_ui_by_path("res_ui_base/panel/panel_bg_bottom", e_ui_anchor._e_bottom);

        if (null != go)
        {
            ui_panel_hud_bg pl = go.GetComponent<ui_panel_hud_bg>();

            if (null != pl)
            {
                pl.start_panel();
            }
        }
    }

    public void request_pl_google_play()
	{
		GameObject go = singleton.create_ui_by_path("res_ui_base/panel/panel_google_play", e_ui_anchor._e_center);

		if( null != go )
		{
			ui_panel_google_play pl = go.GetComponent<ui_panel_google_play>();

			if( null != pl )
			{
				pl.start_panel();
			}
		}
	}

	/// <summary>
	/// Asks each tracked background panel to finish, then empties the list, null entries included.
	/// A second call then does nothing.
	/// </summary>
	public void disappear_bg()
	{
		foreach( var i in _lst_hud_bg )
		{
			if( i != null )
			{
				i.request_finish();
			}
		}

		_lst_hud_bg.Clear();
	}

	#region [ for test ]
	/// <summary>
	/// The test hook runs at most once each time _b_test_ui is set: the flag is consumed, and the
	/// method returns early while it is false.
	/// </summary>
	public void process_ui_test()
	{
		if( false == _b_test_ui )
		{
			return;
		}

		_b_test_ui = false;
	}
	#endregion
	
	#region [ process : infomation ]
	/// <summary>
	/// A panel already in the list is ignored, so it can't be pushed up twice by request_push_up.
	/// </summary>
	public void add_info( ui_panel_infomation p_info )
	{
		if( true == _lst_info.Contains(p_info) )
		{
			return;
		}

        _lst_info.Add(p_info);
	}

	/// <summary>
	/// Removing a panel that isn't in the list leaves the list unchanged.
	/// </summary>
	public void remove_info( ui_panel_infomation p_info )
	{
		_lst_info.Remove(p_info);
	}

	/// <summary>
	/// Asks every tracked information panel to move up. Null entries are skipped but stay in the
	/// list.
	/// </summary>
	public void request_push_up()
	{
		for( int i = 0; i < _lst_info.Count; ++i )
		{
			ui_panel_infomation info = _lst_info[i];

			if( null != info )
			{
				info.request_push_up();
			}
		}
	}

	public void request_pl_infomation( string p_msg )
	{
		GameObject go = singleton.create_ui_by_path("res_ui_base/panel/panel_infomation", e_ui_anchor._e_center);

		if( null != go )
		{
			ui_panel_infomation pl = go.GetComponent<ui_panel_infomation>();

			if( null != pl )
			{
				// Pushing up runs before add_info, so the panels already open move while the new,
				// still untracked panel keeps its start place. For example, with two panels open,
				// both are pushed and the new one becomes the third entry.
				request_push_up();
				add_info(pl);

				pl.set_info( p_msg );
				pl.gameObject.SetActive(true);
				pl.start_panel();
			}
		}
	}
	#endregion

	/// <summary>
	/// Follows the same flow as the message-only overload, adding a type, a hold time and an
	/// optional world position.
	/// </summary>
	public void request_pl_infomation( int p_type, string p_msg, float p_time, Transform p_parent )
	{
		GameObject go = singleton.create_ui_by_path("res_ui_base/panel/panel_infomation", e_ui_anchor._e_center);

		if( null != go )
		{
			if( null != p_parent )
			{
				// Only the parent's world position is copied; the panel is not reparented under
				// p_parent.
				go.transform.position = p_parent.transform.position;
			}

			ui_panel_infomation pl = go.GetComponent<ui_panel_infomation>();

			if( null != pl )
			{
				request_push_up();

				// The hold time is set before start_panel, so the panel starts with it.
				pl._t_hold = p_time;

				add_info( pl );

				pl.set_info( p_type, p_msg );

				pl.gameObject.SetActive(true);
				pl.start_panel();
			}
		}
	}

	public void request_age_restric()
	{
		GameObject go = singleton.create_ui_by_path("res_ui_base/panel/panel_age_restric", e_ui_anchor._e_bottom_right);

		if( null == go )
		{
			return;
		}
		
		ui_panel_age_restric pl = go.GetComponent<ui_panel_age_restric>();

		if( null == pl )
		{
			return;
		}
		
		pl.start_panel();
	}

	/// <summary>
	/// Finds the open age restriction panel by its type name and asks it to finish; if none is
	/// open, nothing happens.
	/// </summary>
	public void disappear_age_restric()
	{
		ui_panel_age_restric pl = (ui_panel_age_restric)singleton.get_ui_pl( ui_panel_age_restric.type_name() );

		if( null == pl )
		{
			return;
		}		

		pl.request_finish();
	}

	public void request_pl_coupon()
	{
		// The notice flag is set before the panel is created, so it stays set even when the panel
		// fails to load.
		mgr_reset.singleton._b_show_notice = true;

		GameObject go = singleton.create_ui_by_path("res_ui_base/panel/panel_coupon", e_ui_anchor._e_top);

		if( null != go )
		{
			ui_panel_coupon pl = go.GetComponent<ui_panel_coupon>();

			if( null != pl )
			{
				pl.start_panel();
			}
		}
	}

	/// <summary>
	/// Returns the continue panel without starting it, leaving setup and start to the caller.
	/// Returns null if the prefab or the component is missing.
	/// </summary>
	public ui_panel_continue request_pl_continue()
	{
		GameObject go = singleton.create_ui_by_path("res_ui_base/panel/panel_continue", e_ui_anchor._e_center);

		if( null != go )
		{
			ui_panel_continue pl = go.GetComponent<ui_panel_continue>();

			return pl;
		}

		return null;
	}

    /// <summary>
    /// Like the continue panel, the story panel is returned unstarted, or null on either failure.
    /// </summary>
    public ui_panel_story request_pl_story()
    {
        Debug.Log("--------request_pl_story");
        GameObject go = singleton.create_ui_by_path("res_ui_base/panel/panel_story", e_ui_anchor._e_center);

        if (null == go)
        {
            return null;
        }

        ui_panel_story pl = go.GetComponent<ui_panel_story>();

        if (null == pl)
        {
            return null;
        }

        return pl;
    }

	/// <summary>
	/// Loads from the "ui" resource group. A null or empty path returns null without loading, and
	/// an asset that isn't a UIAtlas also gives null through the as cast.
	/// </summary>
	public UIAtlas get_ui_atlas_direct( string p_path )
	{
		if( string.IsNullOrEmpty(p_path) ) { return null; }

		return mgr_resource.singleton.Load( "ui", p_path, typeof(UIAtlas) ) as UIAtlas;
	}

    /// <summary>
    /// Works like request_pl_story for the image variant and logs the same text.
    /// </summary>
    public ui_panel_story_image request_pl_story_image()
    {
        Debug.Log("--------request_pl_story");
        GameObject go = singleton.create_ui_by_path("res_ui_base/panel/panel_story_image", e_ui_anchor._e_center);

        if (null == go)
        {
            return null;
        }

        ui_panel_story_image pl = go.GetComponent<ui_panel_story_image>();

        if (null == pl)
        {
            return null;
        }

        return pl;
    }

	public void clear_notice_effect_factor_and_direction()
	{
		// -1 marks the factor as cleared; the direction keeps its last value.
		_notice_effect_factor = -1.0f;
	}
	public void set_notice_effect_factor_and_direction( float p_factor, Direction p_direction )
	{
		_notice_effect_factor = p_factor;
		_notice_effect_direction = p_direction;
	}
	public float get_notice_effect_factor()
	{
		// Returns -1 after clear_notice_effect_factor_and_direction, until a factor is set again.
		return _notice_effect_factor;
	}
	public Direction get_notice_effect_direction()
	{
		return _notice_effect_direction;
	}

	/// <summary>
	/// The open panels of _lst_pl_stack, bottom first, one type a line.
	/// </summary>
	public string get__ui_stack_string()
	{
		// The builder is shared, so the text is copied out with ToString before any other
		// get_string_builder caller reuses it.
		StringBuilder builder = get_string_builder();
		foreach (ui_panel_base panel in _lst_pl_stack)
		{
			builder.AppendLine(panel.type());
		}
		return builder.ToString();
	}

	public StringBuilder get_string_builder()
	{
		// Hands out one shared builder after emptying it, so each call wipes what the last caller
		// wrote. A caller must finish with its contents before any other call, nested ones
		// included.
		_string_builder.Length = 0;

		return _string_builder;
	}

	public void get_item_frame_sprite_data(ref UISprite p_sprite)
	{
		// Copies the atlas and sprite name from the _item_frame template so the target shows the
		// same image. The getters below do the same with their own templates; some take the sprite
		// by ref and some by value, which acts the same since only its fields are set.
		p_sprite.atlas = _item_frame.atlas;
		p_sprite.spriteName = _item_frame.spriteName;
	}

	public void get_exclusive_item_frame_sprite_data(ref UISprite p_sprite)
	{
		p_sprite.atlas = _item_frame_exclusive.atlas;
		p_sprite.spriteName = _item_frame_exclusive.spriteName;
	}

	public void get_consume_item_frame(ref UISprite p_sprite)
	{
		p_sprite.atlas = _consume_item_frame.atlas;
		p_sprite.spriteName = _consume_item_frame.spriteName;
	}

	public void get_icon_info__plus(ref UISprite p_sprite)
	{
		p_sprite.atlas = _icon_plus.atlas;
		p_sprite.spriteName = _icon_plus.spriteName;
	}

	public void get_icon_info__coin(ref UISprite p_sprite)
	{
		p_sprite.atlas = _icon_coin.atlas;
		p_sprite.spriteName = _icon_coin.spriteName;
	}

	public void get_icon_info__cash(ref UISprite p_sprite)
	{
		p_sprite.atlas = _icon_cash.atlas;
		p_sprite.spriteName = _icon_cash.spriteName;
	}

	public void get_icon_info__pass_ticket(ref UISprite p_sprite)
	{
		p_sprite.atlas = _icon_pass_ticket.atlas;
		p_sprite.spriteName = _icon_pass_ticket.spriteName;
	}

	public void get_icon_info__point_pvp(UISprite p_sprite)
	{
		p_sprite.atlas = _icon_point_pvp.atlas;
		p_sprite.spriteName = _icon_point_pvp.spriteName;
	}

	public void get_icon_info__point_tpvp(UISprite p_sprite)
	{
		p_sprite.atlas = _icon_point_tpvp.atlas;
		p_sprite.spriteName = _icon_point_tpvp.spriteName;
    }

	public void get_icon_info__point_crusader(UISprite p_sprite)
	{
		p_sprite.atlas = _icon_point_crusader.atlas;
		p_sprite.spriteName = _icon_point_crusader.spriteName;
	}

	public void get_icon_info__stamina_personal_siege(UISprite p_sprite)
	{
		p_sprite.atlas = _icon_stamina_personal_siege.atlas;
		p_sprite.spriteName = _icon_stamina_personal_siege.spriteName;
	}

	public Color get_team_spirte_color(int p_team_index)
	{
		// An index out of range returns cyan instead of throwing. For example, with three colours,
		// index 3 or -1 gives cyan and index 2 gives the last colour.
		if( p_team_index < 0 || p_team_index >= _color_team_sprite.Length )
		{
			return Color.cyan;
		}
		
		return _color_team_sprite[p_team_index];
	}

	public ui_button get_ui_button_main_1()
	{
		// Each call clones a new button owned by the caller, and returns null when the prefab
		// field is unset. The button, toggle, menu and slot getters below follow the same rule.
		if( null == _prefab_ui_button_main_1 )
		{
			return null;
		}

		return Instantiate<ui_button>(_prefab_ui_button_main_1);
	}

	public ui_button get_ui_button_main_2()
	{
		if( null == _prefab_ui_button_main_2 )
		{
			return null;
		}

		return Instantiate<ui_button>(_prefab_ui_button_main_2);
	}

	public ui_button get_ui_button_main_3()
	{
		if( null == _prefab_ui_button_main_3 )
		{
			return null;
		}

		return Instantiate<ui_button>(_prefab_ui_button_main_3);
	}

	public ui_button get_ui_button_sub_1()
	{
		if( null == _prefab_ui_button_sub_1 )
		{
			return null;
		}

		return Instantiate<ui_button>(_prefab_ui_button_sub_1);
	}

	public ui_button get_ui_button_sub_2()
	{
		if( null == _prefab_ui_button_sub_2 )
		{
			return null;
		}

		return Instantiate<ui_button>(_prefab_ui_button_sub_2);
	}
	public ui_button get_ui_button_back()
	{
		if( null == _prefab_ui_button_back )
		{
			return null;
		}
		
		return Instantiate<ui_button>(_prefab_ui_button_back);
	}

	public ui_button get_ui_button_close()
	{
		if( null == _prefab_ui_button_close )
		{
			return null;
		}
		
		return Instantiate<ui_button>(_prefab_ui_button_close);
	}
	public ui_button get_ui_button_start()
	{
		if( null == _prefab_ui_button_start )
		{
			return null;
		}
		
		return Instantiate<ui_button>(_prefab_ui_button_start);
	}
	public ui_toggle get_ui_toggle_main_1()
	{
		if( null == _prefab_ui_toggle_main_1 )
		{
			return null;
		}

		return Instantiate<ui_toggle>(_prefab_ui_toggle_main_1);
	}

	public ui_toggle get_ui_toggle_main_2()
	{
		if( null == _prefab_ui_toggle_main_2 )
		{
			return null;
		}

		return Instantiate<ui_toggle>(_prefab_ui_toggle_main_2);
	}

	public ui_toggle get_ui_toggle_vertical()
	{
		if( null == _prefab_ui_toggle_vertical )
		{
			return null;
		}

		return Instantiate<ui_toggle>(_prefab_ui_toggle_vertical);
	}

	public ui_toggle get_ui_toggle_ranking_big()
	{
		if( null == _prefab_ui_toggle_ranking_big )
		{
			return null;
		}
		
		return Instantiate<ui_toggle>(_prefab_ui_toggle_ranking_big);
	}
	
	public ui_toggle get_ui_toggle_ranking_small()
	{
		if( null == _prefab_ui_toggle_ranking_small )
		{
			return null;
		}
		
		return Instantiate<ui_toggle>(_prefab_ui_toggle_ranking_small);
	}

	public ui_state_button get_ui_state_button_sort_order()
	{
		if( null == _prefab_ui_state_button_sort_order ) { return null; }
		
		return Instantiate<ui_state_button>(_prefab_ui_state_button_sort_order);
	}

	public ui_sort_drop_menu get_ui_sort_drop_menu()
	{
		if( null == _prefab_ui_sort_drop_menu )
		{
			return null;
		}
		
		return Instantiate<ui_sort_drop_menu>(_prefab_ui_sort_drop_menu);
	}

	public ui_weapon_slot_base create_ui_weapon_slot_type2()
	{
		if( null == _prefab_ui_weapon_slot_type2 )
		{
			return null;
		}
		
		return Instantiate<ui_weapon_slot_base>(_prefab_ui_weapon_slot_type2);
	}

	public ui_avatar_info_skill_slot create_ui_avatar_info_skill_slot()
	{
		if( null == _prefab_ui_avatar_info_skill_slot )
		{
			return null;
		}
		
		return Instantiate<ui_avatar_info_skill_slot>(_prefab_ui_avatar_info_skill_slot);
	}

	public ui_image_number create_ui_image_number()
	{
		ui_image_number number = Instantiate<ui_image_number>(_prefab_ui_image_number);
		return number;
	}

	public ui_user_slot_base get_ui_user_slot_type_with_width(int p_width)
	{
		// Picks the user slot prefab whose width constant equals p_width exactly. Any other width
		// reports an error and still returns a type 1 slot, so every call yields a slot.
		ui_user_slot_base slot = null;

		if( Constant.UI._slot_type_1_width == p_width )
		{
			slot = singleton.get_ui_user_slot_type1();
		}
		else if( Constant.UI._slot_type_2_width == p_width )
		{
			slot = singleton.get_ui_user_slot_type2();
		}
		else if( Constant.UI._slot_type_3_width == p_width )
		{
			slot = singleton.get_ui_user_slot_type3();
		}
		else if( Constant.UI._slot_type_4_width == p_width )
		{
			slot = singleton.get_ui_user_slot_type4();
		}
		else
		{
			log_reporter.ReportError("mgr_gui::get_ui_user_slot_type_with_width() - invalid slot size. width = " + p_width);

			slot = singleton.get_ui_user_slot_type1();
		}
		
		return slot;
	}

	public ui_user_slot get_ui_user_slot()
	{
		// Pairs with return_ui_user_slot, which destroys the clone at once.
		ui_user_slot go = Instantiate<ui_user_slot>( _prefab_ui_user_slot );
		return go;
	}

    public void return_ui_user_slot(ui_user_slot p_ui_user_slot)
    {
        DestroyImmediate(p_ui_user_slot.gameObject);
    }

    public ui_user_slot_base get_ui_user_slot_type1()
    {
		ui_user_slot_base go = Instantiate<ui_user_slot_base>( _prefab_ui_user_slot_type1 );
		return go;
    }

    public ui_user_slot_base get_ui_user_slot_type2()
    {
		ui_user_slot_base go = Instantiate<ui_user_slot_base>( _prefab_ui_user_slot_type2 );
		return go;
    }

    public ui_user_slot_base get_ui_user_slot_type3()
    {
		ui_user_slot_base go = Instantiate<ui_user_slot_base>( _prefab_ui_user_slot_type3 );
		return go;
    }

    public ui_user_slot_base get_ui_user_slot_type4()
    {
		// The type 4 prefab is cloned as its own type and returned as the base type.
		ui_user_slot_base go = Instantiate<ui_user_slot_type4>( _prefab_ui_user_slot_type4 );
		return go;
    }

	public void return_ui_avatar_slot_base(ui_avatar_slot_base p_ui_avatar_slot)
	{
		// Resources are released before DestroyImmediate, while the component still exists.
		p_ui_avatar_slot.release_reources();
		DestroyImmediate(p_ui_avatar_slot.gameObject);
	}

	public ui_avatar_slot_base get_ui_avatar_slot_type_with_width(int p_width)
	{
		// Uses the same exact-width rule as the user slot getter, falling back to type 1 with an
		// error report.
		ui_avatar_slot_base slot = null;
		
		if( Constant.UI._slot_type_1_width == p_width )
		{
			slot = singleton.get_ui_avatar_slot_type1();
		}
		else if( Constant.UI._slot_type_2_width == p_width )
		{
			slot = singleton.get_ui_avatar_slot_type2();
		}
		else if( Constant.UI._slot_type_3_width == p_width )
		{
			slot = singleton.get_ui_avatar_slot_type3();
		}
		else if( Constant.UI._slot_type_4_width == p_width )
		{
			slot = singleton.get_ui_avatar_slot_type4();
		}
		else
		{
			log_reporter.ReportError("mgr_gui::get_ui_avatar_slot_type_with_width() - invalid slot size. width = " + p_width);
			
			slot = singleton.get_ui_avatar_slot_type1();
		}
		
		return slot;
	}

	public ui_avatar_slot_type1 get_ui_avatar_slot_type1()
	{
		ui_avatar_slot_type1 go = Instantiate<ui_avatar_slot_type1>( _prefab_ui_avatar_slot_type1 );
		return go;
	}
	
	public void return_ui_avatar_slot_type1(ui_avatar_slot_type1 p_ui_avatar_slot)
	{
		p_ui_avatar_slot.release_reources();
		DestroyImmediate(p_ui_avatar_slot.gameObject);
	}
	
	public void return_ui_avatar_slot_type1_list(ref List<ui_avatar_slot_type1> p_avatar_slot_list)
	{
		// Releases and destroys every slot, then clears the caller's list in place so it holds no
		// destroyed objects.
		for( int i = 0;i < p_avatar_slot_list.Count; ++i )
		{
			p_avatar_slot_list[i].release_reources();
			DestroyImmediate(p_avatar_slot_list[i].gameObject);
		}

		p_avatar_slot_list.Clear();
	}

	public ui_avatar_slot_type2 get_ui_avatar_slot_type2()
	{
		ui_avatar_slot_type2 go = Instantiate<ui_avatar_slot_type2>( _prefab_ui_avatar_slot_type2 );
		return go;
	}

	public ui_avatar_slot_type3 get_ui_avatar_slot_type3()
	{
		ui_avatar_slot_type3 go = Instantiate<ui_avatar_slot_type3>( _prefab_ui_avatar_slot_type3 );
		return go;
	}
	
	public ui_avatar_slot_type4 get_ui_avatar_slot_type4()
	{
		ui_avatar_slot_type4 go = Instantiate<ui_avatar_slot_type4>( _prefab_ui_avatar_slot_type4 );
		return go;
	}

	public void return_ui_avatar_slot_type4(ui_avatar_slot_type4 p_ui_avatar_slot)
	{
		p_ui_avatar_slot.release_reources();
		DestroyImmediate(p_ui_avatar_slot.gameObject);
	}

	public void return_ui_avatar_slot_type4_list(ref List<ui_avatar_slot_type4> p_avatar_slot_list)
	{
		// Works like the type 1 list return: each slot is released, then destroyed, then the list
		// is emptied.
		for( int i = 0;i < p_avatar_slot_list.Count; ++i )
		{
			p_avatar_slot_list[i].release_reources();
			DestroyImmediate(p_avatar_slot_list[i].gameObject);
		}		
		p_avatar_slot_list.Clear();
	}
	
	public ui_scroll_text create_ui_scroll_text(Transform p_parent, Vector3 p_position, int p_depth, ui_scroll_text.parameter p_parameters)
	{
		// The text is parented first and then given p_position, so the position is in world space
		// whatever the parent is. Depth is adjusted before initialize, which receives the fixed
		// 1000 along with the parameters.
		ui_scroll_text go = Instantiate<ui_scroll_text>( _prefab_ui_scroll_text );
		util_common.set_parent( p_parent, go.transform );
		go.transform.position = p_position;
		adjust_depth( go.gameObject, p_depth );
		go.initialize( 1000, p_parameters );
		return go;
	}

	public UIProgressBar get_uiprogressbar_hp()
	{
		UIProgressBar progressbar = Instantiate<UIProgressBar>( _prefab_progressbar_hp );
		return progressbar;
	}

	public UIProgressBar get_uiprogressbar_energy()
	{
		UIProgressBar progressbar = Instantiate<UIProgressBar>( _prefab_progressbar_energy );
		return progressbar;
	}	

	public void return_ui_avatar_slot_base_list(ref List<ui_avatar_slot_base> p_avatar_slot_list)
	{
		// Releases and destroys every base slot, then empties the list, the same as the typed list
		// returns.
		for( int i = 0;i < p_avatar_slot_list.Count; ++i )
		{
			p_avatar_slot_list[i].release_reources();
			DestroyImmediate(p_avatar_slot_list[i].gameObject);
		}
		
		p_avatar_slot_list.Clear();
	}

	public void return_ui_item_slot_base(ui_item_slot_base p_ui_item_slot)
	{
		// finalize runs before the destroy, in the way release_reources does for avatar slots.
		p_ui_item_slot.finalize();
		DestroyImmediate(p_ui_item_slot.gameObject);
	}
	
	public ui_item_slot_base get_ui_item_slot_type_with_width(int p_width)
	{
		// Uses the exact-width rule again: an unmatched width reports an error and returns a type
		// 1 item slot.
		ui_item_slot_base slot = null;

		if( Constant.UI._slot_type_1_width == p_width )
		{
			slot = singleton.get_ui_item_slot_type1();
		}
		else if( Constant.UI._slot_type_2_width == p_width )
		{
			slot = singleton.get_ui_item_slot_type2();
		}
		else if( Constant.UI._slot_type_3_width == p_width )
		{
			slot = singleton.get_ui_item_slot_type3();
		}
		else if( Constant.UI._slot_type_4_width == p_width )
		{
			slot = singleton.get_ui_item_slot_type4();
		}
		else
		{
			log_reporter.ReportError("mgr_gui::get_ui_item_slot_type_with_width() - invalid slot size. width = " + p_width);
			
			slot = singleton.get_ui_item_slot_type1();
		}
		
		return slot;
	}

	public ui_item_slot_type1 get_ui_item_slot_type1()
	{
		ui_item_slot_type1 go = Instantiate<ui_item_slot_type1>( _prefab_ui_item_slot_type1 );
		return go;
	}
	
	public ui_item_slot_type2 get_ui_item_slot_type2()
	{
		ui_item_slot_type2 go = Instantiate<ui_item_slot_type2>( _prefab_ui_item_slot_type2 );
		return go;
	}
	
	public ui_item_slot_type3 get_ui_item_slot_type3()
	{
		ui_item_slot_type3 go = Instantiate<ui_item_slot_type3>( _prefab_ui_item_slot_type3 );
		return go;
	}
	
	public ui_item_slot_type4 get_ui_item_slot_type4()
	{
		ui_item_slot_type4 go = Instantiate<ui_item_slot_type4>( _prefab_ui_item_slot_type4 );
		return go;
	}

	/// <summary>
	/// 스프라이트를 넣어주는 함수
	/// null체크는 안함.
	/// </summary>
	/// <param name="p_star_list"></param>
	/// <param name="p_num"></param>
	public void get_star_sprite(ref List<UISprite> p_star_list, int p_num)
	{
		// Appends p_num new stars after whatever the list already holds; zero or a negative count
		// adds none. Stars go back through return_star_sprite.
		for (int i = 0; i < p_num; ++i)
		{
			UISprite star = UnityEngine.GameObject.Instantiate<UISprite>(_prefab_star_sprite);
			p_star_list.Add(star);
		}
	}

	/// <summary>
	/// 입력한 스프라이트를 리턴하는 함수
	/// </summary>
	/// <param name="p_star_list"></param>
	public void return_star_sprite(ref List<UISprite> p_star_list)
	{
		// Destroys each star's object, then empties the list, so a later get_star_sprite starts
		// from an empty list.
		for (int i = 0; i < p_star_list.Count; ++i)
		{
			DestroyImmediate(p_star_list[i].gameObject);
		}

		p_star_list.Clear();
	}

	public ui_avatar_portrait get_ui_avatar_portrait()
	{
		return Instantiate<ui_avatar_portrait>(_prefab_avatar_portrait);
	}

	/// <summary>
	/// Main panels sit at depth 10. An over panel goes 5 above its parent, for example 10 to 15,
	/// and a sibling goes 1 above, for example 15 to 16.
	/// </summary>
	public int  get_main_panel_depth()		{ return 10; }

	public int  create_over_panel_depth(int p_parent_depth)		{ return p_parent_depth + 5; }
	public int  create_sibling_penel_depth(int p_depth)			{ return p_depth + 1; }
	#endregion
}
