// Stand-in for NGUI's SpringPanel: while enabled, springs the object's local position toward
// target (a panel on it keeps its clip area still by shifting clipOffset the other way); on arrival
// it stops and calls onFinished.
using UnityEngine;

public class SpringPanel : MonoBehaviour
{
	public delegate void OnFinished();

	public Vector3 target = Vector3.zero;
	public float strength = 10f;
	public OnFinished onFinished;

	void Update()
	{
		Transform t = transform;
		Vector3 before = t.localPosition;
		Vector3 after = Vector3.Lerp(before, target, 1f - System.MathF.Exp(-strength * Time.unscaledDeltaTime));
		bool arrived = (after - target).sqrMagnitude < 0.01f;
		if (arrived)
		{
			after = target;
		}
		t.localPosition = after;

		UIPanel panel = GetComponent<UIPanel>();
		if (null != panel)
		{
			panel.clipOffset = new Vector2(panel.clipOffset.x - (after.x - before.x), panel.clipOffset.y - (after.y - before.y));
		}

		if (arrived)
		{
			enabled = false;
			if (null != onFinished)
			{
				onFinished();
			}
		}
	}
}
