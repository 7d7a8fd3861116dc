/*
 * List entry that shows an animation clip's name and, when play_anim is called, plays that clip on
 * _avatar. Speed and wrap mode come from the GUI test panel. OnDragStart and OnDragEnd set and
 * clear _b_drag, and play_anim does nothing while it is set, so scrolling the list does not start
 * a clip.
 */
using UnityEngine;

public class ui_lst_anim : MonoBehaviour {

   
    public Animation _animation = null;
    public AnimationClip _anim_clip = null;

    public UILabel _lbl_clip = null;

    public bool _b_drag = false;

    public obj_avatar _avatar = null;

    public void set_info( Animation p_anim, AnimationClip p_clip)
    {
        _animation = p_anim;
        _anim_clip = p_clip;
        _lbl_clip.text = p_clip.name;
    }

    public void play_anim()
    {
        if (_b_drag)
            return;

        if (null == _animation || null == _anim_clip) 
            return;

        float _speed = mgr_gui.singleton._pl_test._speed;
        // With no test panel the clip plays with WrapMode.Default.
        WrapMode _emum_wrap = WrapMode.Default;
        if (null != mgr_gui.singleton._pl_test )
        {
            _emum_wrap = mgr_gui.singleton._pl_test._ani_wrapmod;
        }

        _avatar.play_ani(_anim_clip.name, _emum_wrap, _speed );


    }

    void OnDragStart()
    {
        _b_drag = true;
        Debug.Log("####################### OnDragStart");
    }

    void OnDragEnd()
    {

        Debug.Log("####################### OnDragEnd");
        _b_drag = false;
    }

}
