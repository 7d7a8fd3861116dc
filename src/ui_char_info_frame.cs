/*
 * Holds public references to a character frame's HP bar, its slider and sprite-fill tweens,
 * labels, grade anchor and sprites. Start and Update do nothing, so the class only carries these
 * references for other code to read or assign.
 */
using UnityEngine;

public class ui_char_info_frame : MonoBehaviour {

    public GameObject _ui_bar = null;
    public UIProgressBar _pb_hp = null;
    public TweenUISlider _tw_slider = null;
    public TweenUISpriteFill _tw_sprfill = null;
    public UISprite _spr_fill = null;
    public UILabel _lbl_level = null;
    public UILabel _lbl_info = null;
    public UILabel _lbl_name = null;

    public GameObject _ui_grade = null;
    public GameObject _grade_pos = null;

    public UISprite _spr_pb_fg = null;
    public UISprite _spr_pb_bg = null;
    public UISprite _spr_elem = null;
    public UISprite _spr_job = null;

    void Start() {

    }
    void Update() {
    }

}
