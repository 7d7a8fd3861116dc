using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One animation order for a skill cutscene key; a set _avatar wins over looking up an enemy by
/// _id_avatar.
/// </summary>
[System.Serializable]
public class pd_key_ani
{
    public int _id_avatar;
    public string _clip_name = string.Empty;
    public WrapMode _mode;
    public float _speed = 1.0f;
    public obj_avatar _avatar;
}

/// <summary>
/// A timed cutscene key. It fires once when playback reaches _frame, holds for _t_hold seconds of
/// real time, and can change the global time scale in the meantime.
/// </summary>
public class obj_pd_key : MonoBehaviour
{
    public bool                         _self_destroy;   // 파괴 판단 Flag
    public float                        _frame;          // 이벤트 발생 시점
    public float                        _t_hold;         // hold 시간
    public bool                         _b_scale_delta;  // 타임 스케일 변경
    public float                        _t_scale_delta = 1; // 타임 스케일 변경
    public bool                         _vibration;      // 진동 설정 
    public Vector3                      _vib_amount;     // 진동 세기 
    public float                        _vib_time;       // 진동 시간 
    public bool                         _b_skip_frame;   // 다음 타임라인 단축
    public float                        _skip_frame;     // 다음 타임라인 시간 단축
    public iTween.EaseType              _skip_after_type = iTween.EaseType.easeInOutCubic;  // 타입
    public float                        _skip_after_time;   // 다음 타임라인 시간 지연
    public List<pd_key_ani>             _lst_ani = new List<pd_key_ani>();
       
    // _ing
    private bool                        _update;
    private bool                        _b_start;
    private bool                        _used;
    private float                       _t_cur;          // 현재 시간 
    private float                       _t_save_scale_delta = 1;
    
    // Use this for initialization
    void Start()
    {
     
    }

    // Update is called once per frame
    void Update()
    {
        // Counts unscaled time, so the hold length stays the same even when begin() has slowed or
        // sped up Time.timeScale.
        if (!_update) return;

        // 현재 진행 시간 체크 
        _t_cur += Time.unscaledDeltaTime;
        if (_t_cur >= _t_hold)
        {
            _update = false;
            _used = true;
        }
    }

    // 이 키는 현재 Hold상태인가 
    public bool is_hold()
    {
        // 한번만 반응 하도록 
        if (_b_start)
        {
            // Returns true once right after begin() even if the hold has already ended, so the
            // caller sees every key at least one time.
            _b_start = false;
            return true;
        }
        return _update;
    }
    
    // 이 키는 현재 동작 할수 있는 키인가 
    public bool is_enable(float p_frame)
    {
        if (_used)
        {
            return false;
        }

        // Approximately treats float frames equal to the key frame as reached; once used, the key
        // stays disabled until clear() or begin().
        if (p_frame > _frame || Mathf.Approximately(p_frame, _frame))
        {
            return true;
        }

        return false;
    }

    public void begin()
    {
        _update = true;
        _t_cur = 0.0f;
        _used = false;
        _b_start = true;

        // 타임스케일 처리
        if (_b_scale_delta)
        {
            // Saves the previous scale so end() can restore it; calling begin twice before end
            // would save the changed scale and lose the real one.
            _t_save_scale_delta = Time.timeScale;
            Time.timeScale = _t_scale_delta;
        }
    }

    public void end()
    {
        _update = false;
        _t_cur = 0.0f;
        _used = true;

        // 타임스케일 처리
        if (_b_scale_delta)
        {
            // Restores only when this key changed the scale, and Update finishing the hold does
            // not restore it, so end() must still be called.
            Time.timeScale = _t_save_scale_delta;
            _t_save_scale_delta = 1.0f;
        }
    }

    public void clear()
    {
        _update = false;
        _t_cur = 0.0f;
        _used = false;
    }

    // 진동설정이 있으면 요청
    public void request_vibration(pd_camera p_cam)
    {
        if( !_vibration )
        {
            return;
        }
        if (null != p_cam)
        {
            p_cam.request_shake(_vib_amount, _vib_time);
        }
    }

    // 캐릭터 에니메이션을 변경
    public void apply_key_animation()
    {
        foreach (pd_key_ani _ani in _lst_ani)
        {
            if (null == _ani)
            {
                continue;
            }

            if (_ani._avatar)
            {
                 _ani._avatar.play_ani(_ani._clip_name, _ani._mode, _ani._speed);
                continue;
            }

            // Without a direct avatar reference the clip goes to a quest enemy found by id, and is
            // silently skipped if no such enemy exists.
            obj_container _con_owner = mgr_quest.singleton.get_enemy_by_enemy_id(_ani._id_avatar);
            if (null != _con_owner)
            {
                _con_owner.play_ani(_ani._clip_name, _ani._mode, _ani._speed);
            }      
        }
    }    
}
