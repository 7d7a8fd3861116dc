using UnityEngine;


/**
* @brief 캐릭터 애니를 직접 명령.
*/
public class ui_slot_anim : MonoBehaviour
{
    //  정보가 없으면 명령할 수 없다.
    public int _ani_idx = 0;
    public obj_container _owner = null;
    public obj_avatar _avatar = null;

    public e_anim _e_anim = e_anim._e_invalid;

    // Use this for initialization
    void Start()
    {
		if(_owner != null)
		{
			_avatar = _owner._avatar;
		}
	}

    // Update is called once per frame
    void Update()
    {
        if ( null == _avatar && null != _owner )
        {
            _avatar = _owner._avatar;
        }
    }

    public void set_info(obj_container p_con)
    {
        _owner = p_con;
        _avatar = p_con._avatar;
    }

    public void on_press()
    {
        if (null != mgr_input.singleton)
        {
            // Player control is locked while the button is held and released before the animation
            // plays.
            mgr_input.singleton.set_lock_control(true);
        }
    }

    public void on_release()
    {
        if (null != mgr_input.singleton)
        {
            mgr_input.singleton.set_lock_control(false);
        }

        //  누르면 스테이트 wait로 만들기
        if (null != _owner)
        {
            // The AI is put into waiting so it does not override the animation played next.
            _owner.change_state_ai(StateID.ai_waiting);
        }

        if (null != _avatar)
        {
            _avatar.play_ani(_e_anim, _ani_idx);
        }
    }
}
