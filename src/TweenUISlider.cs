using UnityEngine;

/// <summary>
/// Drives a UIProgressBar by tweening its value between from and to.
/// </summary>
[AddComponentMenu("NGUI/Tween/Tween UISlider")]
public class TweenUISlider : UITweener
{
    public UIProgressBar _ui_slider;
    public float _slice_amount;

    [Range(0f, 1f)]
    public float from = 1f;

    [Range(0f, 1f)]
    public float to = 1f;

    public float cachedValue
    {
        get
        {
            if(null == _ui_slider)
            {
                _ui_slider = GetComponent<UIProgressBar>();
            }
            return (null != _ui_slider) ? _ui_slider.value : _slice_amount;
        }

        set
        {
            // The value is stored even with no progress bar present, so the getter can give
            // back the last value set when there is no progress bar.
            _slice_amount = value;
            // The progress bar is looked up lazily on this object when none was assigned.
            if(null == _ui_slider)
            {
                _ui_slider = GetComponent<UIProgressBar>();
            }
            if(null != _ui_slider)
            {
                _ui_slider.value = value;
            }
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

    static public TweenUISlider Begin(GameObject go, float duration, float alpha)
    {
        TweenUISlider comp = UITweener.Begin<TweenUISlider>(go, duration);
        comp.from = comp.value;
        comp.to = alpha;

        // A zero or negative duration sets the end value at once and leaves the tween disabled.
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
