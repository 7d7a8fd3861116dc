/*
 * Draws a character's HUD in world space above a target transform, showing level and enchant text,
 * name, grade object, HP bar colours, element tint and weapon icon. set_info fills the widgets
 * from a storage_char and looks up the matching obj_container, which it keeps as _owner. Until
 * _owner is found, update_ui and check_level return early. Each Update passes this object to
 * mgr_gui.singleton.add_hud and rewrites the level labels only when the owner's level or enchant
 * has changed. update_ui places the object above _target, using the height of the owner avatar's
 * _tf_ui. Start caches the transform and cameras only when _target is already assigned at that
 * point.
 */
using UnityEngine;

public class ui_char_info_3d : ui_hud {

    public Transform _target = null;
    public GameObject _ui_bar = null;

    public Camera _gcam = null;
    public Camera _uicam = null;

    public Vector3 _v_pos = Vector3.zero;
    Transform _tf_pos = null;
    bool _visible = false;

    public obj_container _owner = null;

    public UIProgressBar _pb_hp = null;
    public TweenUISlider _tw_slider = null;
    public UILabel _lbl_level = null;
    public UILabel _lbl_info = null;
    public UILabel _lbl_name = null;
    /// <summary>
    /// Level and enchant last written to the labels; check_level compares them with the owner's
    /// current values so the text is rebuilt only on a change.
    /// </summary>
    public int _enchant = 0;
    public int _level = 0;

    public GameObject _ui_grade = null;
    public GameObject _grade_pos = null;

    public bool _b_view_hud = true;

    public UISprite _spr_pb_fg = null;
    public UISprite _spr_pb_bg = null;

    /// <summary>
    /// Sprite names that set_info puts on the bar foreground and background: the "fri" pair for a
    /// friendly owner, the "enemy" pair for any other friendship value.
    /// </summary>
    private string _str_fri_bar = "cha_hp_bar";
    private string _str_fri_back = "cha_frame";
    private string _str_enemy_bar = "mon_hp_bar";
    private string _str_enemy_back = "mon_frame";

    /// <summary>
    /// update_ui reads only the z component of this offset; x and y have no effect.
    /// </summary>
    public Vector3 offset_pos = new Vector3(0, 0,0.0f);

    public UILabel _lbl_ai_info = null;
    public UISprite _spr_elem = null;
    public UISprite _spr_job = null;

    void Start() {

        if (_target == null )
            return;

        _tf_pos = transform;

        // Without the loader singleton the game camera is whichever camera renders the target's
        // layer; with it, the loader's _dh_cam camera is used.
        if (null == mgr_loader.singleton)
        {
            _gcam = NGUITools.FindCameraForLayer(_target.gameObject.layer);
        }else { 
            _gcam = mgr_loader.singleton._dh_cam._camera;
        }
        _uicam = NGUITools.FindCameraForLayer(gameObject.layer);
    }
    void Update () {

        // With no GUI manager the HUD neither refreshes its level text nor registers itself.
        if (null == mgr_gui.singleton)
            return;

        check_level();

        mgr_gui.singleton.add_hud(this);
	}

    void LateUpdate() {
    }
    void OnDestroy() {
        if (null != _ui_grade) {
            Destroy(_ui_grade);
        }
    }

    public override void update_ui() {
        if (_target == null)
        {
            return;
        }

        if (_owner == null) {
            return;
        }
        if (_owner._avatar == null) {
            return;
        }

        // x comes straight from the target, y is the target's y plus the world y of the avatar's
        // _tf_ui minus 0.1, and z is the target's z plus offset_pos.z. For example, target y 1.0
        // and _tf_ui y 2.0 put the HUD at y 2.9.
        _v_pos = _target.position;
        _v_pos.y = _target.position.y + _owner._avatar._tf_ui.position.y - 0.1f;
        _v_pos.z = _target.position.z + this.offset_pos.z;
        _tf_pos.position = _v_pos;
        // The rotation is fixed at 180 degrees around Y and does not follow any camera.
        _tf_pos.rotation = Quaternion.Euler(0,180,0);       
    }
    public void set_offset(Vector3 p_pos) {
        offset_pos = p_pos;
    }
    public void check_level() {

        if(null == _owner)
            return;

        // The labels change only when level or enchant differs from the cached pair. With level 12
        // and enchant 3, the info label becomes "LV.12 +3", and the [00ffff]…[-] NGUI markup draws
        // the "+3" in cyan.
        if (_enchant != _owner._char.get_enchant()
            || _level != _owner._char.get_level())
        {
            _level = _owner._char.get_level();
            _enchant = _owner._char.get_enchant();
            if (null != _lbl_info) {
                _lbl_info.text = string.Format("LV.{0} [00ffff]+{1}[-]"
                , _owner._char.get_level()
                , _owner._char.get_enchant()
                );
           }

            if (null != _lbl_level)
            {
                _lbl_level.text = string.Format("{0}"
                , _owner._char.get_level()
                               );
            }
        }
    }

    public void set_info(storage_char p_char) {
        
        // Any earlier grade object is destroyed before a new one is requested. The new one starts
        // hidden and is shown only by view_main_char_info(true).
        if (null != _ui_grade) {
            Destroy(_ui_grade);
        }

        _ui_grade = mgr_gui.singleton.request_grade_3d(p_char.get_grade(), _grade_pos);
        if (null != _ui_grade) {
            _ui_grade.SetActive(false);
        }

        if(null != _lbl_info){
            _lbl_info.text = string.Format("LV.{0} [00ffff]+{1}[-]"
                , p_char.get_level()
                , p_char.get_enchant()
                );
        }

        if(null != _lbl_name){
            _lbl_name.text = string.Format("{0}"
                , p_char.get_name()
                );
        }

        if (null != _lbl_level)
        {
            _lbl_level.text = string.Format("{0}"
                , p_char.get_level()
                );
        }
        
        // Caching here keeps the next check_level from rewriting labels that were just filled.
        _enchant = p_char.get_enchant();
        _level = p_char.get_level();
        // This local hides the _owner field. The field is replaced only when a container with this
        // cid is found; otherwise the earlier owner and bar sprites stay as they were.
        obj_container _owner = mgr_obj.singleton.get_obj_by_cid(p_char._cid);
        if (null != _owner) {
            this._owner = _owner;
            if (_owner.get_friend_ship() == e_friendship._e_friend) {
                if(null != _spr_pb_fg)
                    this._spr_pb_fg.spriteName = _str_fri_bar;
                if(null != _spr_pb_bg)
                    this._spr_pb_bg.spriteName = _str_fri_back;
            } else {
                if(null != _spr_pb_fg)
                    this._spr_pb_fg.spriteName = _str_enemy_bar;
                if(null != _spr_pb_bg)
                    this._spr_pb_bg.spriteName = _str_enemy_back;
            }
        }

       if (this._spr_elem != null) 
        {
            this._spr_elem.color = get_element(p_char.get_element());
        }
        // This local string hides the _spr_job sprite field, which is reached through this.
        string _spr_job = get_weapon(p_char.get_weapon_type());
        if (this._spr_job != null) 
        {
            this._spr_job.spriteName = _spr_job;
        }
    }

    /// <summary>
    /// Only the info label, the name label and the grade object are toggled; the level label and HP
    /// bar are left as they are.
    /// </summary>
    public void view_main_char_info( bool p_b_val ){

        if (null != _lbl_info)
        {
            _lbl_info.enabled = p_b_val;
        }

        if (null != _lbl_name)
        {
            _lbl_name.enabled = p_b_val;
        }

        if(null != _ui_grade)
        {
            _ui_grade.SetActive(p_b_val);
        }
    }

    /// <summary>
    /// SWORD_SHIELD maps to "tanker_icon", WAND to "healer_icon", and every other weapon type to
    /// "sword&amp;staff_icon".
    /// </summary>
    public string get_weapon(ZENVOVIA.e_weapon p_val)
    {
        string _spr_job = string.Empty;
        if( p_val == ZENVOVIA.e_weapon.SWORD_SHIELD) { _spr_job = "tanker_icon"; }
        else if (p_val == ZENVOVIA.e_weapon.WAND) { _spr_job = "healer_icon"; }
        else { _spr_job = "sword&staff_icon"; }

        return _spr_job;
    }

    /// <summary>
    /// Reads the element color from a '|' separated string of floats; ALL or an empty string gives
    /// white.
    /// </summary>
    public Color get_element( ZENVOVIA.e_elem p_val)
    {
        Color color = Color.white;
        string list = string.Empty;
        // Any element not listed here leaves the string empty, so the colour stays white.
        if( p_val == ZENVOVIA.e_elem.ALL ) { list = string.Empty; }
        else if( p_val == ZENVOVIA.e_elem.FIRE) { list = table_coding_string.singleton.get_coding_string( ZENVOVIA.e_coding_string.AVATAR_PROPERTY_FIRE); }
        else if( p_val == ZENVOVIA.e_elem.WATER) { list = table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.AVATAR_PROPERTY_WATER); }
        else if (p_val == ZENVOVIA.e_elem.WOOD) { list = table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.AVATAR_PROPERTY_TREE); }
        else if (p_val == ZENVOVIA.e_elem.LIGHT) { list = table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.AVATAR_PROPERTY_LIGHT); }
        else if (p_val == ZENVOVIA.e_elem.DARK) { list = table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.AVATAR_PROPERTY_DARK); }

        if (string.IsNullOrEmpty(list))
            return color;

        // Each piece is parsed with the invariant culture into the Color component at its index (0
        // r, 1 g, 2 b, 3 a). "1|0.5|0" gives r 1, g 0.5, b 0 and leaves alpha at 1. A fifth piece
        // makes the Color indexer throw, and a piece that is not a number makes float.Parse throw.
        string[] color32 = list.Split('|');
        for( int i = 0; i < color32.Length; ++i )
        {
            string color1 = color32[i];
            color[i] = float.Parse(color1, System.Globalization.CultureInfo.InvariantCulture);
        }
        return color;
    }
}
