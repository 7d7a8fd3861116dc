/*
 * Shows one recommended server together with the player's character on it. set_info stores the
 * entry, marks it selected when its code matches the GUI manager's chosen server, and set_text
 * fills in the level, name, avatar icons, element tint and a coloured server label. A release that
 * did not follow a drag makes the entry the selected server, passes it to the enter-game panel and
 * asks the server-select panel to finish. Press, drag and release share the drag flag of the
 * owning row.
 */
using UnityEngine;

public class ui_reco_server_lst_item : MonoBehaviour
{
    ui_reco_gp_server_lst _panel;
    public UILabel _lbl_nick;
    public UILabel _lbl_info;
    public UILabel _lbl_lv;
    public UISprite _spr_icon;
    public UISprite _spr_elem;
    public UISprite _spr_job;
    public int _idx = -1;
    /// <summary>
    /// The entry being shown; it is null until set_info runs, and set_text and the selection
    /// handlers do nothing while it is null.
    /// </summary>
    FenteRio.service_info.st_gsg_info _info = null;

    public bool _b_press = false;

    public UISprite _spr_selected;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void set_info(ui_reco_gp_server_lst p_panel, int p_idx, FenteRio.service_info.st_gsg_info p_info)
    {
        _idx = p_idx;
        _info = p_info;
        _panel = p_panel;
        // The highlight is hidden first, so an item rebound to another entry does not keep the
        // mark of the server it showed before.
        if (_spr_selected != null)
        {
            _spr_selected.gameObject.SetActive(false);
        }
        // p_info is read here whenever a server is already selected, so it must not be null then.
        if (mgr_gui.singleton._sel_gsg_info != null && mgr_gui.singleton._sel_gsg_info._code == p_info._code && _spr_selected != null)
        {
            _spr_selected.gameObject.SetActive(true);
        }

        set_text();
    }

    public void set_text()
    {
        if (_info == null)
        {
            return;
        }
        if (_info._user_info == null)
        {
            return;
        }
        FenteRio.user_info info = _info._user_info;

        ulong temp_ex = info._exp;
        // The level shown is the rank that mgr_obj derives from experience.
        int rank = mgr_obj.singleton.getRank(temp_ex);
        if (null != _lbl_lv)
        {
            // Gives text such as "Lv.12".
            _lbl_lv.text = string.Format("{0}.{1}", "Lv", rank);
        }
        if (_lbl_nick != null)
        {
            _lbl_nick.text = info._name;
        }

        int ava_idx = (int)info._st_player._st_delegate_avatar._ava_idx;
        info_avatar l_find_info = table_avatar.singleton.find_avatar(ava_idx);
        if (l_find_info != null)
        {
            string temp_icon = l_find_info.get_class_icon();

            if (_spr_job != null)
            {
                _spr_job.spriteName = temp_icon;
            }
            // An info_atlas of 0 or less leaves the portrait sprite unchanged.
            if (_spr_icon != null && l_find_info.info_atlas > 0)
            {
                _spr_icon.atlas = mgr_gui.singleton.get_ui_atlas(l_find_info.info_atlas);
                _spr_icon.spriteName = l_find_info.info_icon;
            }
            if (_spr_elem != null)
            {
                _spr_elem.color = get_element(l_find_info.info_element);
            }
        }

        // Status FULL tints the label red, NEW tints it green, and any other status leaves it
        // white; the trailing [-] closes the colour tag.
        string temp_color = mgr_gui.WHITE_COLOR;
        if (_info._status == "FULL")
        {
            temp_color = mgr_gui.RED_COLOR;
        }
        else if (_info._status == "NEW")
        {
            temp_color = mgr_gui.GREEN_COLOR;
        }


        if (null != _lbl_info)
        {
            // Without a name, the server's url is shown after its code instead.
            if (string.IsNullOrEmpty(_info._name))
            {
                _lbl_info.text = string.Format("{2}{0}. {1}{3}",
                    _info._code, _info._url, temp_color, "[-]");
            }
            else
            {
                _lbl_info.text = string.Format("{2}{0}. {1}{3}",
                    _info._code, _info._name, temp_color, "[-]");
            }

        }
    }

    /// <summary>
    /// Placeholder overload: index 3 gives "3. test_3", and _info is left untouched.
    /// </summary>
    public void set_info(int p_idx)
    {
        if (null != _lbl_nick)
        {
            _lbl_nick.text = string.Format("{0}. test_{1}", p_idx, p_idx);
        }
    }

    public void on_select_server()
    {

        if (_info == null)
        {
            return;
        }
        // This only records the choice in the service; unlike a release, it does not notify the
        // enter-game or server-select panels.
        FenteRio.service_info.singleton.set_selected_gsg((uint)_info._code);
    }

    public void reset()
    {
        _idx = -1;
    }
    /// <summary>
    /// SWORD_SHIELD and WAND each get their own icon name, and every other weapon gets the shared
    /// one.
    /// </summary>
    public string get_weapon(ZENVOVIA.e_weapon p_val)
    {
        string weapon = string.Empty;
        if (p_val == ZENVOVIA.e_weapon.SWORD_SHIELD)
        {
            weapon = "tanker_icon";
        }
        else if (p_val == ZENVOVIA.e_weapon.WAND)
        {
            weapon = "healer_icon";
        }
        else
        {
            weapon = "sword&staff_icon";
        }
        return weapon;

    }
    public void on_event_press()
    {
        if (null == _panel)
        {
            return;
        }
        _panel.set_ui_drag(false);
    }

    public void on_event_release()
    {
        if (null == _panel)
        {
            return;
        }
        // A release that ends a drag only clears the flag, so scrolling the list never selects a
        // server.
        if (_panel.is_ui_drag())
        {
            _panel.set_ui_drag(false);
            return;
        }
        _panel.set_ui_drag(false);

        if (_info == null)
        {
            return;
        }

        // The service records the choice first, then the enter-game panel receives the entry, then
        // the server-select panel is told to finish.
        FenteRio.service_info.singleton.set_selected_gsg((uint)_info._code);
        if (null != mgr_gui.singleton._pl_enter_game)
        {
            mgr_gui.singleton._pl_enter_game.set_selected_info(_info);
        }
        if (null != mgr_gui.singleton._pl_sel_server)
        {
            mgr_gui.singleton._pl_sel_server.request_finish();
        }
    }

    public void on_event_drag()
    {
        if (null == _panel)
        {
            return;
        }
        _panel.set_ui_drag(true);
    }

    public void set_active_selected(bool p_val)
    {
        if (_spr_selected != null)
        {
            _spr_selected.gameObject.SetActive(p_val);
        }
    }
    /// <summary>
    /// Turns an element into a tint by reading a '|'-separated list of numbers from the
    /// coding-string table into the colour's channels in order r, g, b, a. Empty parts keep white's
    /// value of 1, so "1|0.5|0" gives (1, 0.5, 0, 1). Elements not listed here also give white.
    /// </summary>
    public Color get_element(ZENVOVIA.e_elem p_val)
    {
        Color temp_color = Color.white;
        string temp_str = string.Empty;
        // ALL gives an empty string, so the colour stays white.
        if (p_val == ZENVOVIA.e_elem.ALL)
        {
            temp_str = string.Empty;
        }
        else if (p_val == ZENVOVIA.e_elem.FIRE)
        {
            temp_str = table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.AVATAR_PROPERTY_FIRE);
        }
        else if (p_val == ZENVOVIA.e_elem.WATER)
        {
            temp_str = table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.AVATAR_PROPERTY_WATER);
        }
        else if (p_val == ZENVOVIA.e_elem.WOOD)
        {
            temp_str = table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.AVATAR_PROPERTY_TREE);
            
        }
        else if (p_val == ZENVOVIA.e_elem.LIGHT)
        {
            temp_str = table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.AVATAR_PROPERTY_LIGHT);
        }
        else if (p_val == ZENVOVIA.e_elem.DARK)
        {
            temp_str = table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.AVATAR_PROPERTY_DARK);
        }


        string[] temp_array = temp_str.Split('|');
        for (int i = 0; i < temp_array.Length; i++)
        {
            string temp = temp_array[i];
            if (string.IsNullOrEmpty(temp))
            {
                continue;
            }
            // The invariant culture makes "0.5" parse the same way on any device locale.
            temp_color[i] = float.Parse(temp, System.Globalization.CultureInfo.InvariantCulture);
        }

        return temp_color;
    }
}
