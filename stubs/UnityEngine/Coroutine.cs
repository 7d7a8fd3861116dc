// Stand-in for UnityEngine's yield instructions (Coroutine, WaitForSeconds, WaitForEndOfFrame,
// WaitForFixedUpdate, CustomYieldInstruction) and AsyncOperation and its requests. EngineLoop
// resumes the coroutines that wait on them.
using System;
using System.Collections;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float m_seconds;
		public WaitForSeconds(float seconds) { m_seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForFixedUpdate : YieldInstruction { }

	public abstract class CustomYieldInstruction
	{
		public abstract bool keepWaiting { get; }
	}

	// A running coroutine; what it waits for is kept here by EngineLoop.
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_owner;
		internal IEnumerator m_routine;
		internal string m_method;
		internal bool m_done;
		internal int m_kind;          // EngineLoop.WAIT_*
		internal int m_frame;         // earliest frame (or fixed step) to resume in
		internal float m_time;        // WaitForSeconds: engine time to resume at
		internal Coroutine m_child;   // nested coroutine waited for
		internal Func<bool> m_until;  // AsyncOperation / CustomYieldInstruction
		internal Coroutine() { }
	}

	// Done once the engine has run up to m_done_frame (0: done already).
	public class AsyncOperation : YieldInstruction
	{
		internal int m_done_frame;
		internal AsyncOperation(bool done) { m_done_frame = done ? 0 : EngineLoop.frame_count + 1; }
		public bool isDone { get { return EngineLoop.frame_count >= m_done_frame; } }
		public float progress { get { return isDone ? 1f : 0f; } }
	}

	public class ResourceRequest : AsyncOperation
	{
		internal Object m_asset;
		internal ResourceRequest(Object asset) : base(false) { m_asset = asset; }
		public Object asset { get { return m_asset; } }
	}

	public class AssetBundleRequest : AsyncOperation
	{
		internal AssetBundleRequest() : base(false) { }
		public Object asset { get { return null; } }
	}
}
