using UnityEngine;

/// <summary>
/// Scrolls a UITexture horizontally by tweening the x offset of its uvRect; width, height and y are
/// kept.
/// </summary>
[RequireComponent (typeof(UITexture))]
[AddComponentMenu("NGUI/Tween/Tween Scroll")]
public class TweenScroll : UITweener
{
    public UITexture _tex_target;
    public Rect _rc_scroll;

    [Range(0f, 1f)]
    public float from = 1f;

    [Range(0f, 1f)]
    public float to = 1f;

    public float cachedValue
    {
        get
        {
            if(null == _tex_target)
            {
                _tex_target = GetComponent<UITexture>();
            }
            // uvRect is a struct, so it is read, changed and written back whole; changing only the
            // copy would have no effect.
            _rc_scroll = _tex_target.uvRect;
            return _rc_scroll.x;
        }

        set
        {
            if(null == _tex_target)
            {
                _tex_target = GetComponent<UITexture>();
            }
            _rc_scroll = _tex_target.uvRect;
            _rc_scroll.x = value;
            _tex_target.uvRect = _rc_scroll;
        }
    }

    /// <summary>
    /// Tween the value.
    /// </summary>

    [System.Obsolete("Use 'value' instead")]
    public float alpha { get { return this.value; } set { this.value = value; } }

    /// <summary>
    /// Tween the value.
    /// </summary>

    public float value { get { return cachedValue; } set { cachedValue = value; } }

    /// <summary>
    /// Tween the value.
    /// </summary>

    protected override void OnUpdate(float factor, bool isFinished)
    {
        value = Mathf.Lerp(from, to, factor);
    }

    /// <summary>
    /// Start the tweening operation.
    /// </summary>

    static public TweenScroll Begin(GameObject go, float duration, float alpha)
    {
        TweenScroll comp = UITweener.Begin<TweenScroll>(go, duration);
        comp.from = comp.value;
        comp.to = alpha;

        // A zero or negative duration applies the target offset at once and leaves the tween
        // disabled.
        if (duration <= 0f)
        {
            comp.Sample(1f, true);
            comp.enabled = false;
        }
        return comp;
    }

    /// <summary>
    /// Set the 'from' value to the current one.
    /// </summary>

    public override void SetStartToCurrentValue() { from = value; }

    /// <summary>
    /// Set the 'to' value to the current one.
    /// </summary>

    public override void SetEndToCurrentValue() { to = value; }
}
