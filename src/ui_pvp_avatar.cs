/*
 * Fills one avatar slot from a character's stored data. The two set_info overloads take a
 * storage_char or an obj_container's _char. Each adds a grade prefab from _lst_grade, tints the
 * class icon by element, writes the level with any enchant and sets the portrait from the
 * character's atlas. get_grade and get_element turn coding-table strings into colours. get_weapon
 * maps a weapon type to a sprite name, and get_ui_atlas_lu loads an atlas from resources.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ui_pvp_avatar : MonoBehaviour {
    public UILabel _lbl_lv = null;
    public UISprite _spr_icon = null;
    public Transform _tf_grade = null;
    public UISprite _spr_job = null;

    public obj_container _con_owner = null;
    public List<GameObject> _lst_grade = new List<GameObject>();

    
    private void Awake() {

    }

    private void Start() {
    }

    private void Update() {
    }

    public void set_info(storage_char p_char) {
        storage_char _char = p_char;

        // Grades count from 1: grade 3 needs at least three entries and uses _lst_grade[2].
        if ( _lst_grade.Count >= _char.get_grade() ) {
            GameObject _top = _lst_grade[_char.get_grade()-1];
            if (null != _top) {
                // AddChild creates a new instance under this object, so each set_info call adds
                // another grade badge.
                GameObject _ui = NGUITools.AddChild(gameObject, _top);
                if (null != _tf_grade) {
                    // Local position is zeroed before the badge is snapped to _tf_grade's world
                    // position; the container overload only sets the world position.
                    _ui.transform.localPosition = Vector3.zero;
                    _ui.transform.position = _tf_grade.position;
                }
            }
        }

        string _job = _char.get_data().get_class_icon();

        if (_spr_job != null) {
            _spr_job.spriteName = _job;
            _spr_job.color = get_element(_char.get_element());
        }

        if (null != _lbl_lv) {
            if(_char.get_enchant() > 0) {            
                // Level 30 with enchant 2 reads "LV.30 +2", with the suffix drawn in cyan through
                // NGUI colour markup.
                _lbl_lv.text = string.Format( "LV.{0} [00ffff]+{1}[-]", _char.get_level(), _char.get_enchant());
            } else {
                _lbl_lv.text = string.Format("LV.{0}", _char.get_level());
            }            
        }

        // When the character has no atlas, the portrait keeps whatever it showed before.
        if (null != _spr_icon && null != _char.get_atlas()) {
            _spr_icon.atlas = _char.get_atlas();
            _spr_icon.spriteName = _char.get_icon();
        }
    }

    public void set_info(obj_container p_con) {
        _con_owner = p_con;

        // A null container still clears _con_owner but leaves every widget unchanged.
        if (null == p_con) {
            return;
        }

        storage_char _char = p_con._char;

        if (_lst_grade.Count >= _char.get_grade()) {
            GameObject _top = _lst_grade[_char.get_grade()-1];
            if (null != _top) {
                GameObject _ui = NGUITools.AddChild(gameObject, _top);
                if (null != _tf_grade) {
                    _ui.transform.position = _tf_grade.position;
                }
            }
        }
        
        string _job = _char.get_data().get_class_icon();

        if (_spr_job != null) {
            _spr_job.spriteName = _job;
            _spr_job.color = get_element( _char.get_element() );
        }

        if (null != _lbl_lv) {
            if (_char.get_enchant() > 0) {
                _lbl_lv.text = string.Format("LV.{0} [00ffff]+{1}[-]", _char.get_level(), _char.get_enchant());
            } else {
                _lbl_lv.text = string.Format("LV.{0}", _char.get_level());
            }
        }

        if (null != _spr_icon && null != _char.get_atlas()) {
            _spr_icon.atlas = _char.get_atlas();
            _spr_icon.spriteName = _char.get_icon();             
        }
    }

    public Color get_grade( int p_val ) {
        Color _color = Color.white;
        string _value = string.Empty;
        if (p_val == 1) {
            _value = table_coding_string.singleton.get_coding_string( ZENVOVIA.e_coding_string.AVATAR_GRADE_1 );
        } else if(p_val == 2) {
            _value = table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.AVATAR_GRADE_2);
        } else if(p_val == 3) {
            _value = table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.AVATAR_GRADE_3);
        } else if(p_val == 4) {
            _value = table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.AVATAR_GRADE_4);
        } else if(p_val == 5) {
            _value = table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.AVATAR_GRADE_5);
        } else if(p_val == 6) {
            _value = table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.AVATAR_GRADE_6);
        }

        // Each '|'-separated piece fills the next channel in r, g, b, a order, so "1|0.5|0|1"
        // gives (1, 0.5, 0, 1). Missing pieces keep white's 1, and values outside 1..6 give plain
        // white.
        string[] _valus = _value.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
        for(int i = 0; i < _valus.Length; i++) {
            string _s = _valus[i];
            // Invariant culture makes '.' the decimal separator whatever the device locale.
            _color[i] = float.Parse(_s, System.Globalization.CultureInfo.InvariantCulture);
        }

        return _color;
    }

    public string get_weapon(ZENVOVIA.e_weapon p_val) {
        string _return = string.Empty;
        // Sword and shield and wand have their own icons; every other weapon shares one sprite
        // name.
        if(p_val == ZENVOVIA.e_weapon.SWORD_SHIELD) {
            _return = "tanker_icon";
        }
        else if(p_val == ZENVOVIA.e_weapon.WAND) {
            _return = "healer_icon";
        }
        else {
            _return = "sword&staff_icon";
        }
        return _return;
    }

    public Color get_element(ZENVOVIA.e_elem p_val) {
        Color _color = Color.white;
        string _value = string.Empty;
        // ALL and any element not listed give an empty string, so the colour stays white.
        if(p_val == ZENVOVIA.e_elem.ALL) {
            _value = string.Empty;
        }
        else if(p_val == ZENVOVIA.e_elem.FIRE) {
            _value = table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.AVATAR_PROPERTY_FIRE);
        }
        else if(p_val == ZENVOVIA.e_elem.WATER) {
            _value = table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.AVATAR_PROPERTY_WATER);
        }
        else if(p_val == ZENVOVIA.e_elem.WOOD) {
            _value = table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.AVATAR_PROPERTY_TREE);
        }
        else if(p_val == ZENVOVIA.e_elem.LIGHT) {
            _value = table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.AVATAR_PROPERTY_LIGHT);
        }
        else if(p_val == ZENVOVIA.e_elem.DARK) {
            _value = table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.AVATAR_PROPERTY_DARK);
        }

        // Parsed the same way as in get_grade: each '|' piece fills the next colour channel.
        string[] _valus = _value.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
        for(int i = 0; i < _valus.Length; i++) {
            string _s = _valus[i];
            _color[i] = float.Parse(_s, System.Globalization.CultureInfo.InvariantCulture);
        }

        return _color;
    }

    public UIAtlas get_ui_atlas_lu(string p_res) {
        // The "as" cast returns null when the loaded asset is not a UIAtlas.
        return mgr_resource.singleton.Load("ui", p_res, typeof(UIAtlas)) as UIAtlas;
    }
}
