using UnityEngine;

/// <summary>
/// Drives a UISprite's fillAmount, for filled sprites used as gauges.
/// </summary>
[AddComponentMenu("NGUI/Tween/Tween Sprite Fill")]
public class TweenUISpriteFill : UITweener
{
    public UISprite _ui_slider;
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
                _ui_slider = GetComponent<UISprite>();
            }
            return (null != _ui_slider) ? _ui_slider.fillAmount : _slice_amount;
        }

        set
        {
            // The value is stored even with no sprite present, so the getter gives back the
            // last value set when there is no sprite to read.
            _slice_amount = value;
            // The sprite is looked up lazily on this object when none was assigned.
            if(null == _ui_slider)
            {
                _ui_slider = GetComponent<UISprite>();
            }
            if(null != _ui_slider)
            {
                _ui_slider.fillAmount = value;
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

    static public TweenUISpriteFill Begin(GameObject go, float duration, float alpha)
    {
        TweenUISpriteFill comp = UITweener.Begin<TweenUISpriteFill>(go, duration);
        comp.from = comp.value;
        comp.to = alpha;

        // A zero or negative duration sets the end fill at once and leaves the tween disabled.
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
