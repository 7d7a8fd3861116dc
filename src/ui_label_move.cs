/*
 * Moves a label with a position tween that starts at the label's current local position, and can
 * destroy its own game object after a life time given to set_move_data.
 */
using UnityEngine;

public class ui_label_move : MonoBehaviour 
{
    // 라벨 이동.
    public UILabel _label = null;
    public TweenPosition _tw_position = null;

    private float _life_time = 0.0f;
    private float _end_time = 0.0f;

    void Start()
    {
        _tw_position.from = _label.gameObject.transform.localPosition;
    }

    void Update()
    {
        if(0.0f < _life_time)
        {
            // A positive life time becomes an absolute end time once, then is zeroed so the end
            // time is not pushed back on later frames.
            _end_time = Time.time + _life_time;
            _life_time = 0.0f;
        }
        if(0.0f < _end_time)
        {
            if(Time.time > _end_time)
            {
                Destroy(gameObject);
            }
        }
    }

    public void set_move_data(Vector3 _vec3_to, float _f_duration, float _f_life_time = 0.0f)
    {
        _tw_position.to = _vec3_to;
        _tw_position.duration = _f_duration;
        _life_time = _f_life_time;
    }
}
