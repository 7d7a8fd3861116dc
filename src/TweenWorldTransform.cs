/*
 * Moves a UI object so it tracks a world-space target, mapping the target through the game camera
 * and the UI camera. OnUpdate only records the tween factor and the finished flag; nothing moves
 * until update_ui is called. update_ui interpolates between the projected target and that point
 * plus the _v_to offset. When parentWhenFinished is set and the tween has finished, it places the
 * parent at the end point.
 */
using UnityEngine;

/// <summary>
/// Tween the object's world transform.
/// </summary>

[AddComponentMenu("NGUI/Tween/Tween World Transform")]
public class TweenWorldTransform : UITweener
{
	/// <summary>
	/// Starting value for the tween.
	/// </summary>

	public Transform from;

	/// <summary>
	/// Whether the transform values will be parented when the animation finishes.
	/// </summary>

	public bool parentWhenFinished = false;

	// Cached value
	Transform mTrans;

	Vector3 mPos;
	Quaternion mRot;
	Vector3 mScale;

    public Camera _uicam;
    public Camera _gcam;

    /// <summary>
    /// Factor and finished flag recorded by the last OnUpdate and read by update_ui.
    /// </summary>
    float _save_factor = 0f;
    bool _save_finish = false;

    public Vector3 _v_from = Vector3.zero;
    /// <summary>
    /// Offset added to the projected start point, in UI world units.
    /// </summary>
    public Vector3 _v_to = Vector3.zero;
    Vector3 _v_to_calc = Vector3.one;

    /// <summary>
    /// Interpolate the values.
    /// </summary>

    protected override void OnUpdate (float factor, bool isFinished)
	{
        _save_factor = factor;
        _save_finish = isFinished;
    }

    public void update_ui()
    {
        
        // The transform is cached on the first call.
        if (mTrans == null)
        {
            mTrans = transform;
            mPos = mTrans.position;
        }

        if (null == _uicam)
        {
            // When no UI camera is assigned, the camera that renders this object's layer is found.
            _uicam = NGUITools.FindCameraForLayer(gameObject.layer);
        }

        if (from != null)
        {
            // Without a game camera, the previous _v_from is used as the viewport point.
            if (null != _gcam)
            {
                _v_from = _gcam.WorldToViewportPoint(from.position);
            }

                _v_from = _uicam.ViewportToWorldPoint(_v_from);
                _v_from.z = 0;

                _v_to_calc = _v_from + _v_to;

                // Linear blend by the stored factor. For example, factor 0.25, start (0,0,0) and
                // _v_to (4,0,0) give (1,0,0).
                mTrans.position = (_v_from * (1 - _save_factor)) + (_v_to_calc * _save_factor);

        }

        if (parentWhenFinished && _save_finish)
        {
            if (null != _gcam && null != from)
            {
                _v_from = _gcam.WorldToViewportPoint(from.position);
            }

            _v_from = _uicam.ViewportToWorldPoint(_v_from);
            _v_from.z = 0;

            _v_to_calc = _v_from + _v_to;

            // Moves the parent, not this object, to the end point.
            mTrans.parent.position = _v_to_calc;
        }
           
    }

    /// <summary>
    /// Start the tweening operation.
    /// </summary>

    static public TweenWorldTransform Begin(GameObject go, float duration, Transform to)
	{
		return Begin(go, duration, null, to);
	}

	/// <summary>
	/// Start the tweening operation.
	/// </summary>

	static public TweenWorldTransform Begin (GameObject go, float duration, Transform from, Transform to)
	{
		TweenWorldTransform comp = UITweener.Begin<TweenWorldTransform>(go, duration);
		comp.from = from;

        // A zero or negative duration jumps straight to the end and disables the tween.
        if (duration <= 0f)
		{
			comp.Sample(1f, true);
			comp.enabled = false;
		}
		return comp;
	}
}
