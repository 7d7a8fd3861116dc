// Stand-in for UnityEngine's animation types (Animation, AnimationState, AnimationClip, Animator,
// AnimatorStateInfo, StateMachineBehaviour, AnimationCurve and the enums). They hold their values;
// clips carry no keys (length 0), so nothing plays and nothing is ever "playing".
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Loop = 2 }
	public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }
	public enum PlayMode { StopSameLayer = 0 }

	public class AnimationClip : Object
	{
		public float length { get { return 0f; } }
	}

	public class AnimationState
	{
		public AnimationClip clip { get; internal set; }
		public string name { get; internal set; }
		public float speed { get; set; } = 1f;
		public WrapMode wrapMode { get; set; }
		public float time { get; set; }
		public float length { get { return null != (object)clip ? clip.length : 0f; } }
		public float normalizedTime
		{
			get { return length > 0f ? time / length : 0f; }
			set { time = value * length; }
		}
	}

	public class Animation : Behaviour, IEnumerable
	{
		readonly List<AnimationState> m_states = new List<AnimationState>();
		public AnimationClip clip;
		public bool playAutomatically = true;

		public AnimationState this[string name] { get { return m_states.Find(s => s.name == name); } }
		public AnimationClip GetClip(string name) { AnimationState s = this[name]; return null == s ? null : s.clip; }
		public IEnumerator GetEnumerator() { return m_states.ToArray().GetEnumerator(); }

		public bool isPlaying { get { return false; } }
		public bool IsPlaying(string name) { return false; }
		public bool Play() { return null != (object)clip; }
		public bool Play(string animation) { return null != this[animation]; }
		public void CrossFade(string animation, float fadeLength = 0.3f, PlayMode mode = PlayMode.StopSameLayer) { }
		public AnimationState CrossFadeQueued(string animation, float fadeLength = 0.3f, QueueMode queue = QueueMode.CompleteOthers, PlayMode mode = PlayMode.StopSameLayer) { return this[animation]; }
		public void Stop() { }
		public void Stop(string name) { }
		public void Rewind() { foreach (AnimationState s in m_states) s.time = 0f; }
		public void Sample() { }
	}

	public struct AnimatorStateInfo
	{
		public float length { get { return 0f; } }
	}

	public abstract class StateMachineBehaviour : Object
	{
		public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
	}

	// No controller asset is here: parameters are kept, and the state behaviours the asset would
	// hold are made on their first request, one of each type. An integer set nonzero or a bool set
	// true moves the state, and as clips take no time the state entered ends at once: the
	// behaviours' OnStateExit runs.
	public class Animator : Behaviour
	{
		readonly Dictionary<string, object> m_params = new Dictionary<string, object>();
		List<StateMachineBehaviour> m_behaviours;
		public void SetInteger(string name, int value) { m_params[name] = value; if (0 != value) exit_state(); }
		public void SetBool(string name, bool value) { m_params[name] = value; if (value) exit_state(); }
		public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity) { }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return default(AnimatorStateInfo); }
		public T GetBehaviour<T>() where T : StateMachineBehaviour
		{
			if (null == m_behaviours) m_behaviours = new List<StateMachineBehaviour>();
			T b = (T)m_behaviours.Find(x => x is T);
			if (null == (object)b)
			{
				b = (T)Activator.CreateInstance(typeof(T), true);
				m_behaviours.Add(b);
			}
			return b;
		}
		void exit_state()
		{
			if (null == m_behaviours) return;
			foreach (StateMachineBehaviour b in m_behaviours.ToArray()) b.OnStateExit(this, default(AnimatorStateInfo), 0);
		}
	}

	// A field's type only (nothing evaluates it).
	[Serializable]
	public class AnimationCurve
	{
	}
}
