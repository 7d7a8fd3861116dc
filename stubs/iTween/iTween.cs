// Stand-in for iTween: each tween is an iTween component on the target that moves the target's
// world position on the frame loop over "time" seconds (MoveTo / MoveBy with "easetype" and
// "looptype", ShakePosition, PunchPosition), and sends "oncomplete" to "oncompletetarget" (the
// target when not given) at each end. A new tween replaces one of its kind on the same object.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeInOutSine, easeInOutCubic, easeInOutExpo }

	string mType;
	bool mStopped;
	Vector3 mStart;
	Vector3 mEnd;
	Vector3 mAmount;
	float mTime;
	float mElapsed;
	EaseType mEase = EaseType.linear;
	string mLoop;
	bool mBack;
	string mOnComplete;
	GameObject mOnCompleteTarget;
	object mOnCompleteParams;

	// Name/value pairs.
	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			h[args[i]] = args[i + 1];
		}
		return h;
	}

	// To "position", or to the given "x"/"y"/"z".
	public static void MoveTo(GameObject target, Hashtable args)
	{
		iTween tw = launch(target, "move", args);
		Vector3 to = args["position"] is Vector3 v ? v : tw.mStart;
		if (args.Contains("x"))
		{
			to.x = num(args["x"]);
		}
		if (args.Contains("y"))
		{
			to.y = num(args["y"]);
		}
		if (args.Contains("z"))
		{
			to.z = num(args["z"]);
		}
		tw.mEnd = to;
	}

	// By "x"/"y"/"z" along the object's own axes.
	public static void MoveBy(GameObject target, Hashtable args)
	{
		iTween tw = launch(target, "move", args);
		Vector3 by = new Vector3(num(args["x"]), num(args["y"]), num(args["z"]));
		tw.mEnd = tw.mStart + target.transform.rotation * by;
	}

	// Random offsets up to "amount", dying down over the time; back in place at the end.
	public static void ShakePosition(GameObject target, Hashtable args)
	{
		iTween tw = launch(target, "shake", args);
		tw.mAmount = args["amount"] is Vector3 v ? v : Vector3.zero;
	}

	// A jolt by amount that swings back and settles in place.
	public static void PunchPosition(GameObject target, Vector3 amount, float time)
	{
		iTween tw = launch(target, "punch", Hash("time", time));
		tw.mAmount = amount;
	}

	public static void Stop(GameObject target)
	{
		Stop(target, null);
	}

	// Stops the target's tweens of one kind ("move", "shake", "punch"); all when type is null.
	public static void Stop(GameObject target, string type)
	{
		foreach (iTween tw in target.GetComponents<iTween>())
		{
			if (null == type || tw.mType == type)
			{
				tw.mStopped = true;
				tw.enabled = false;
				Destroy(tw);
			}
		}
	}

	public static void Pause(GameObject target)
	{
		foreach (iTween tw in target.GetComponents<iTween>())
		{
			tw.enabled = false;
		}
	}

	public static void Resume(GameObject target)
	{
		foreach (iTween tw in target.GetComponents<iTween>())
		{
			tw.enabled = !tw.mStopped;
		}
	}

	static iTween launch(GameObject target, string type, Hashtable args)
	{
		Stop(target, type);
		iTween tw = target.AddComponent<iTween>();
		tw.mType = type;
		tw.mStart = target.transform.position;
		tw.mTime = args.Contains("time") ? num(args["time"]) : 1f;
		if (args["easetype"] is EaseType e)
		{
			tw.mEase = e;
		}
		tw.mLoop = args["looptype"] as string;
		tw.mOnComplete = args["oncomplete"] as string;
		tw.mOnCompleteTarget = args["oncompletetarget"] as GameObject;
		tw.mOnCompleteParams = args["oncompleteparams"];
		return tw;
	}

	static float num(object o)
	{
		return null == o ? 0f : System.Convert.ToSingle(o);
	}

	void Update()
	{
		mElapsed += Time.deltaTime;
		float t = mTime > 0f ? Mathf.Clamp01(mElapsed / mTime) : 1f;
		apply(mBack ? 1f - t : t);
		if (t < 1f)
		{
			return;
		}
		if ("loop" == mLoop)
		{
			mElapsed = 0f;
		}
		else if ("pingpong" == mLoop)
		{
			mElapsed = 0f;
			mBack = !mBack;
		}
		else
		{
			enabled = false;
			Destroy(this);
		}
		if (!string.IsNullOrEmpty(mOnComplete))
		{
			GameObject receiver = null != mOnCompleteTarget ? mOnCompleteTarget : gameObject;
			receiver.SendMessage(mOnComplete, mOnCompleteParams, SendMessageOptions.DontRequireReceiver);
		}
	}

	void apply(float t)
	{
		Transform tr = transform;
		if ("move" == mType)
		{
			tr.position = mStart + (mEnd - mStart) * ease(t);
		}
		else if ("shake" == mType)
		{
			Vector3 r = new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), Random.Range(-1f, 1f));
			tr.position = t < 1f ? mStart + Vector3.Scale(mAmount, r) * (1f - t) : mStart;
		}
		else
		{
			float swing = (t <= 0f || t >= 1f) ? 0f : System.MathF.Pow(2f, -10f * t) * Mathf.Sin(t * 2f * Mathf.PI / 0.3f);
			tr.position = mStart + mAmount * swing;
		}
	}

	float ease(float t)
	{
		switch (mEase)
		{
			case EaseType.easeInOutSine:
				return -0.5f * (Mathf.Cos(Mathf.PI * t) - 1f);
			case EaseType.easeInOutCubic:
				return t < 0.5f ? 4f * t * t * t : 1f - 4f * (1f - t) * (1f - t) * (1f - t);
			case EaseType.easeInOutExpo:
				if (t <= 0f || t >= 1f)
				{
					return t <= 0f ? 0f : 1f;
				}
				return t < 0.5f ? System.MathF.Pow(2f, 20f * t - 10f) / 2f : (2f - System.MathF.Pow(2f, -20f * t + 10f)) / 2f;
			default:
				return t;
		}
	}
}
