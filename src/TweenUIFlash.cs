using UnityEngine;

/// <summary>
/// Only stores the tweened number in _offset; nothing in this class reads it, so other code has to
/// poll value.
/// </summary>
[AddComponentMenu("NGUI/Tween/Tween UI Flash")]
public class TweenUIFlash : UITweener
{
    public float _offset;

    [Range(0f, 1f)]
    public float from = 1f;

    [Range(0f, 1f)]
    public float to = 1f;

    public float cachedValue
    {
        get
        {
            return _offset;
        }

        set
        {
            _offset = value;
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
        // With from = 1 and to = 0, a factor of 0.25 gives 0.75.
        value = Mathf.Lerp(from, to, factor);
    }

    /// <summary>
    /// Start the tweening operation.
    /// </summary>

    static public TweenUIFlash Begin(GameObject go, float duration, float alpha)
    {
        TweenUIFlash comp = UITweener.Begin<TweenUIFlash>(go, duration);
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
