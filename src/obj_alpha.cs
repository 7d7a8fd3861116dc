/*
 * Fades an object's material colour with a TweenMatColor bound to the _Color shader property.
 * _b_alpha records whether the object is in the faded state, so a repeated request in the same
 * direction is ignored. request_matcolor and request_show enter that state, and request_reest and
 * request_disappear leave it.
 */
using UnityEngine;

public class obj_alpha : MonoBehaviour {
    public TweenMatColor        _matcolor;
    public query_empty          _query_color;

    private bool                _b_alpha = false;


    public Color                _from = Color.white;
    public Color                _to = Color.white;

    void Start()
    {
        if( null != _matcolor ) {
            _matcolor._property_name = "_Color";
        }
    }

    void Update()
    {
    }

    void OnEnable() {
    }

    void OnDisable(){
    }

    public bool is_alpha() {
        return _b_alpha;
    }

    public void clear() {
        _b_alpha = false;   
    }

    /// <summary>
    /// The flag is set before the tween starts. When no tween is attached, p_query runs at once so
    /// the caller's callback still runs.
    /// </summary>
    public void request_matcolor( Color p_color, float p_time, query_empty p_query ) {
        if( true == _b_alpha )  {
            return;
        }
        
        _b_alpha = true;
        _query_color = p_query;

        if( null == _matcolor ) {
            if( null != _query_color ) {
                _query_color();
            }
            return;
        }

        _matcolor.duration = p_time;
        _matcolor.to = p_color;

        _matcolor.enabled = true;
        _matcolor.ResetToBeginning();        
    }

    public void request_reest( float p_time, query_empty p_query )  {
        if( false == _b_alpha ) {
            return;
        }

        _b_alpha = false;
        _query_color = p_query;

        if( null == _matcolor ) {
            if( null != _query_color ) {
                _query_color();
            }
            return;
        }

        _matcolor.duration = p_time;
        _matcolor.to = _from;

        _matcolor.enabled = true;
        _matcolor.ResetToBeginning();        
    }

    public void request_disappear(float p_time)
    {
        if (false == _b_alpha)
        {
            return;
        }
        
        // request_disappear tweens to _to while request_show tweens to _from, and neither stores
        // or calls a callback.
        _b_alpha = false;

        _matcolor.duration = p_time;
        _matcolor.to = _to;

        _matcolor.enabled = true;
        _matcolor.ResetToBeginning();
    }

    public void request_show(float p_time)
    {
        if (true == _b_alpha)
        {
            return;
        }

        _b_alpha = true;

        _matcolor.duration = p_time;
        _matcolor.to = _from;

        _matcolor.enabled = true;
        _matcolor.ResetToBeginning();
    }
}
