// Stand-in for UnityEngine.Component, Behaviour and MonoBehaviour: what a script attached to a
// GameObject sees (its object, transform, sibling components, enabled state, coroutines and
// messages). The frame loop (EngineLoop) calls their Awake/Start/Update... methods.
using System;
using System.Collections;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject m_gameObject;

		internal override bool alive { get { return !m_destroyed && null != (object)m_gameObject && !m_gameObject.m_destroyed; } }
		public GameObject gameObject { get { return m_gameObject; } }
		public Transform transform { get { return m_gameObject?.m_transform; } }
		public override string name { get { return m_gameObject?.name; } set { if (null != (object)m_gameObject) m_gameObject.name = value; } }
		public string tag { get { return m_gameObject.tag; } set { m_gameObject.tag = value; } }

		public T GetComponent<T>() { return m_gameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return m_gameObject.GetComponent(type); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return m_gameObject.GetComponentsInChildren<T>(includeInactive); }
		public T GetComponentInParent<T>() { return m_gameObject.GetComponentInParent<T>(); }

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { m_gameObject.SendMessage(methodName, value, options); }
		public void SendMessage(string methodName, SendMessageOptions options) { m_gameObject.SendMessage(methodName, options); }
	}

	public class Behaviour : Component
	{
		internal bool m_enabled = true;
		public bool enabled
		{
			get { return m_enabled; }
			set
			{
				if (m_enabled == value) return;
				m_enabled = value;
				// Only scripts react here: for any other Behaviour, such as an AudioSource or
				// Animator, the flag is stored and nothing else changes, where Unity would stop or
				// resume that component.
				if (this is MonoBehaviour mb && alive) EngineLoop.refresh(mb);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		// Lifecycle state kept by EngineLoop.
		internal bool m_awoken, m_on, m_started;

		public static void print(object message) { Debug.Log(message); }

		public Coroutine StartCoroutine(IEnumerator routine) { return EngineLoop.start_coroutine(this, routine, null); }
		public Coroutine StartCoroutine(string methodName, object value = null)
		{
			System.Reflection.MethodInfo m = EngineLoop.find_method(GetType(), methodName, value);
			if (null == m || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			return EngineLoop.start_coroutine(this, (IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new object[] { value }), methodName);
		}
		public void StopCoroutine(IEnumerator routine) { EngineLoop.stop_coroutines(this, c => c.m_routine == routine); }
		public void StopCoroutine(string methodName) { EngineLoop.stop_coroutines(this, c => c.m_method == methodName); }
	}
}
