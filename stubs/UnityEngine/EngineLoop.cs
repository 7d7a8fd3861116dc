// Stand-in for the Unity engine's player loop: what Unity itself does between frames.
// Not a Unity API; the player (player/) and the tests drive the scripts through it.
// Each Frame: time advances one fixed step; Start (once, before a script's first Update);
// FixedUpdate as fixed steps fall due; Update; coroutines waiting on null,
// WaitForSeconds, AsyncOperation/WWW; LateUpdate; OnGUI (one GUI pass, see GUI.cs);
// WaitForEndOfFrame; then pending Destroys.
// Awake/OnEnable run when an active object gets a script or becomes active, OnDisable when it
// stops being active, OnDisable/OnDestroy when it is destroyed. Script methods are found by
// reflection (public or private, base classes too), exceptions are logged and the frame goes on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
	public static class EngineLoop
	{
		public static int frame_count;
		public static bool quit_requested;
		// Simulated seconds per frame (Time.deltaTime at timeScale 1).
		public static float frame_seconds = 1f / 60f;
		// Run: keep frames to frame_seconds of wall-clock time (the player); tests leave it off.
		public static bool paced;
		// Exceptions thrown by scripts' callbacks and coroutines (logged, as Unity does).
		public static readonly List<Exception> errors = new List<Exception>();

		internal const int WAIT_FRAME = 0, WAIT_SECONDS = 1, WAIT_END_OF_FRAME = 2, WAIT_FIXED = 3, WAIT_COROUTINE = 4, WAIT_UNTIL = 5;
		const int AWAKE = 0, ON_ENABLE = 1, START = 2, UPDATE = 3, LATE_UPDATE = 4, FIXED_UPDATE = 5, ON_DISABLE = 6, ON_DESTROY = 7, ON_APPLICATION_QUIT = 8, ON_GUI = 9;
		static readonly string[] s_message_names = { "Awake", "OnEnable", "Start", "Update", "LateUpdate", "FixedUpdate", "OnDisable", "OnDestroy", "OnApplicationQuit", "OnGUI" };
		static readonly Dictionary<Type, MethodInfo[]> s_messages = new Dictionary<Type, MethodInfo[]>();

		internal static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
		static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, float>> s_destroys = new List<KeyValuePair<Object, float>>();
		static bool s_in_frame, s_end_of_frame;
		static int s_fixed_steps;
		internal static int s_cloning;

		// Runs one frame.
		public static void Frame()
		{
			frame_count++;
			s_in_frame = true;
			s_end_of_frame = false;
			// Each frame adds exactly frame_seconds of game time, whatever the wall clock shows,
			// where Unity uses the real time since the last frame; pacing in Run only sleeps to
			// match.
			Time.advance(frame_seconds);

			foreach (MonoBehaviour mb in s_behaviours.ToArray())
				if (mb.m_on && !mb.m_started && mb.alive)
				{
					mb.m_started = true;
					if (call(mb, messages(mb)[START], null) is IEnumerator e) start_coroutine(mb, e, null);
				}

			// At most 0.333 s of fixed steps in one frame, as Unity's maximumDeltaTime.
			if (Time.s_time - Time.s_fixed_time > 0.33333334f) Time.s_fixed_time = Time.s_time - 0.33333334f;
			while (Time.s_fixed_time + Time.fixedDeltaTime <= Time.s_time)
			{
				Time.s_fixed_time += Time.fixedDeltaTime;
				Time.s_in_fixed = true;
				s_fixed_steps++;
				send_all(FIXED_UPDATE);
				resume(WAIT_FIXED);
				Time.s_in_fixed = false;
			}

			send_all(UPDATE);
			resume(WAIT_FRAME);
			send_all(LATE_UPDATE);
			GUI.begin_pass();
			send_all(ON_GUI);
			GUI.end_pass();
			s_end_of_frame = true;
			resume(WAIT_END_OF_FRAME);

			for (int i = 0; i < s_destroys.Count; )
			{
				if (s_destroys[i].Value > Time.s_time) { i++; continue; }
				Object obj = s_destroys[i].Key;
				s_destroys.RemoveAt(i);
				destroy_now(obj);
				i = 0;
			}
			Input.end_frame();
			s_in_frame = false;
		}

		// Runs frames until Application.Quit or max_frames; returns the frames run.
		// On quit, every script gets OnApplicationQuit, as Unity does before it closes.
		public static int Run(int max_frames)
		{
			int n = 0;
			System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
			while (!quit_requested && n < max_frames)
			{
				Frame();
				n++;
				if (paced)
				{
					int wait = (int)(n * frame_seconds * 1000 - clock.ElapsedMilliseconds);
					if (wait > 0) Thread.Sleep(wait);
				}
			}
			// Unity follows OnApplicationQuit with OnDisable and OnDestroy as it tears the scene
			// down; here the objects stay as they are until Reset destroys them.
			if (quit_requested)
				foreach (MonoBehaviour mb in s_behaviours.ToArray())
					call(mb, messages(mb)[ON_APPLICATION_QUIT], null);
			return n;
		}

		// Destroys every object and clears all engine state, so each test starts clean.
		public static void Reset()
		{
			foreach (GameObject go in GameObject.s_all.ToArray())
				if (null == (object)go.m_transform.m_parent) destroy_now(go);
			GameObject.s_all.Clear();
			s_behaviours.Clear();
			s_coroutines.Clear();
			s_destroys.Clear();
			errors.Clear();
			frame_count = 0;
			s_fixed_steps = 0;
			quit_requested = false;
			frame_seconds = 1f / 60f;
			paced = false;
			s_in_frame = false;
			Time.reset();
			Input.reset();
			GUI.reset();
			Application.reset();
			PlayerPrefs.reset();
			Resources.reset();
			Advertisements.Advertisement.reset();
		}

		// ---- script messages ----
		static MethodInfo[] messages(MonoBehaviour mb)
		{
			Type type = mb.GetType();
			MethodInfo[] m;
			if (s_messages.TryGetValue(type, out m)) return m;
			m = new MethodInfo[s_message_names.Length];
			for (int i = 0; i < m.Length; i++)
				for (Type t = type; null == m[i] && t != typeof(MonoBehaviour); t = t.BaseType)
					m[i] = t.GetMethod(s_message_names[i], BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			s_messages[type] = m;
			return m;
		}

		// A method for SendMessage/StartCoroutine(string): one taking the value, else none.
		internal static MethodInfo find_method(Type type, string name, object value)
		{
			MethodInfo none = null;
			for (Type t = type; null != t; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				{
					if (m.Name != name) continue;
					ParameterInfo[] p = m.GetParameters();
					if (p.Length == 1 && (null == value ? !p[0].ParameterType.IsValueType : p[0].ParameterType.IsInstanceOfType(value))) return m;
					if (p.Length == 0 && null == none) none = m;
				}
			return none;
		}

		internal static object call(object target, MethodInfo m, object[] args)
		{
			if (null == m) return null;
			try
			{
				return m.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				log_exception(e.InnerException);
				return null;
			}
		}

		static void log_exception(Exception e)
		{
			errors.Add(e);
			Debug.LogException(e);
		}

		static void send_all(int message)
		{
			foreach (MonoBehaviour mb in s_behaviours.ToArray())
				if (mb.m_on && mb.m_started && mb.alive)
					call(mb, messages(mb)[message], null);
		}

		// ---- components and activation ----
		internal static Component add_component(GameObject go, Type type)
		{
			if (null == type || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract || type == typeof(Transform))
			{
				Debug.LogError("AddComponent asking for invalid type " + type);
				return null;
			}
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (null != r.m_Type0 && null == go.GetComponent(r.m_Type0)) add_component(go, r.m_Type0);
			return attach(go, type);
		}

		internal static Component attach(GameObject go, Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.m_gameObject = go;
			go.m_components.Add(c);
			if (c is MonoBehaviour mb)
			{
				s_behaviours.Add(mb);
				if (0 == s_cloning && go.activeInHierarchy) wake(mb);
			}
			return c;
		}

		static void wake(MonoBehaviour mb)
		{
			if (!mb.m_awoken)
			{
				mb.m_awoken = true;
				call(mb, messages(mb)[AWAKE], null);
			}
			refresh(mb);
		}

		// OnEnable/OnDisable as the script's enabled-and-active state changes.
		internal static void refresh(MonoBehaviour mb)
		{
			bool on = mb.m_awoken && mb.m_enabled && mb.alive && mb.m_gameObject.activeInHierarchy;
			if (on == mb.m_on) return;
			mb.m_on = on;
			call(mb, messages(mb)[on ? ON_ENABLE : ON_DISABLE], null);
		}

		// go (and so its children) became active or inactive in the hierarchy.
		internal static void hierarchy_changed(GameObject go)
		{
			if (0 != s_cloning) return;
			foreach (GameObject g in subtree(go))
				foreach (Component c in g.m_components.ToArray())
					if (c is MonoBehaviour mb && mb.alive)
					{
						if (g.activeInHierarchy) wake(mb);
						else
						{
							refresh(mb);
							stop_coroutines(mb, co => true);
						}
					}
		}

		internal static void woken_clone(GameObject root)
		{
			if (0 == s_cloning && root.activeInHierarchy) hierarchy_changed(root);
		}

		static List<GameObject> subtree(GameObject go)
		{
			List<GameObject> l = new List<GameObject> { go };
			for (int i = 0; i < l.Count; i++)
				foreach (Transform c in l[i].m_transform.m_children)
					l.Add(c.m_gameObject);
			return l;
		}

		// ---- destroy ----
		internal static void destroy_later(Object obj, float t)
		{
			s_destroys.Add(new KeyValuePair<Object, float>(obj, Time.s_time + t));
		}

		internal static void destroy_now(Object obj)
		{
			if (obj.m_destroyed || obj.m_dying) return;
			if (obj is Transform)
			{
				Debug.LogError("Destroying the transform component is not allowed.");
				return;
			}
			obj.m_dying = true;
			if (obj is GameObject go)
			{
				List<GameObject> tree = subtree(go);
				foreach (GameObject g in tree)
				{
					g.m_dying = true;
					foreach (Component c in g.m_components) c.m_dying = true;
				}
				foreach (GameObject g in tree)
					foreach (Component c in g.m_components.ToArray())
						if (c is MonoBehaviour mb && mb.m_on)
						{
							mb.m_on = false;
							call(mb, messages(mb)[ON_DISABLE], null);
						}
				foreach (GameObject g in tree)
					foreach (Component c in g.m_components.ToArray())
						if (c is MonoBehaviour mb) end_behaviour(mb);
				Transform parent = go.m_transform.m_parent;
				if (null != (object)parent) parent.m_children.Remove(go.m_transform);
				foreach (GameObject g in tree)
				{
					g.m_destroyed = true;
					foreach (Component c in g.m_components) c.m_destroyed = true;
					GameObject.s_all.Remove(g);
				}
			}
			else if (obj is Component c)
			{
				if (c is MonoBehaviour mb)
				{
					if (mb.m_on)
					{
						mb.m_on = false;
						call(mb, messages(mb)[ON_DISABLE], null);
					}
					end_behaviour(mb);
				}
				c.m_destroyed = true;
				c.m_gameObject?.m_components.Remove(c);
			}
			else obj.m_destroyed = true;
		}

		static void end_behaviour(MonoBehaviour mb)
		{
			stop_coroutines(mb, co => true);
			if (s_behaviours.Remove(mb) && mb.m_awoken) call(mb, messages(mb)[ON_DESTROY], null);
		}

		// ---- coroutines ----
		internal static Coroutine start_coroutine(MonoBehaviour mb, IEnumerator routine, string method)
		{
			if (null == routine) throw new NullReferenceException("routine is null");
			if (!mb.alive || !mb.m_gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine { m_owner = mb, m_routine = routine, m_method = method };
			s_coroutines.Add(co);
			step(co);
			return co;
		}

		internal static void stop_coroutines(MonoBehaviour mb, Predicate<Coroutine> which)
		{
			foreach (Coroutine co in s_coroutines.ToArray())
				if (co.m_owner == (object)mb && which(co))
				{
					co.m_done = true;
					s_coroutines.Remove(co);
				}
		}

		static void step(Coroutine co)
		{
			while (!co.m_done)
			{
				bool more;
				try { more = co.m_routine.MoveNext(); }
				catch (Exception e) { log_exception(e); more = false; }
				if (co.m_done) return;
				if (!more)
				{
					co.m_done = true;
					s_coroutines.Remove(co);
					foreach (Coroutine parent in s_coroutines.ToArray())
						if (parent.m_kind == WAIT_COROUTINE && parent.m_child == co) step(parent);
					return;
				}
				if (wait(co, co.m_routine.Current)) return;
			}
		}

		// Sets what co waits for; false when that is done already (go on at once).
		static bool wait(Coroutine co, object y)
		{
			co.m_frame = frame_count + 1;
			co.m_child = null;
			co.m_until = null;
			switch (y)
			{
				case WaitForSeconds w:
					co.m_kind = WAIT_SECONDS;
					co.m_time = Time.s_time + w.m_seconds;
					return true;
				case WaitForEndOfFrame _:
					co.m_kind = WAIT_END_OF_FRAME;
					if (s_in_frame && !s_end_of_frame) co.m_frame = frame_count;
					return true;
				case WaitForFixedUpdate _:
					co.m_kind = WAIT_FIXED;
					co.m_frame = s_fixed_steps + 1;
					return true;
				case Coroutine c:
					co.m_kind = WAIT_COROUTINE;
					co.m_child = c;
					return !c.m_done;
				case AsyncOperation op:
					co.m_kind = WAIT_UNTIL;
					co.m_until = () => op.isDone;
					return true;
				case CustomYieldInstruction ci:
					co.m_kind = WAIT_UNTIL;
					co.m_until = () => !ci.keepWaiting;
					return true;
				case IEnumerator e:
					Coroutine child = start_coroutine(co.m_owner, e, null);
					co.m_kind = WAIT_COROUTINE;
					co.m_child = child;
					return null != child && !child.m_done;
				default:
					co.m_kind = WAIT_FRAME;
					return true;
			}
		}

		static void resume(int phase)
		{
			foreach (Coroutine co in s_coroutines.ToArray())
			{
				if (co.m_done) continue;
				if (!co.m_owner.alive)
				{
					co.m_done = true;
					s_coroutines.Remove(co);
					continue;
				}
				bool ready;
				switch (co.m_kind)
				{
					case WAIT_FRAME: ready = phase == WAIT_FRAME && frame_count >= co.m_frame; break;
					case WAIT_SECONDS: ready = phase == WAIT_FRAME && frame_count >= co.m_frame && Time.s_time >= co.m_time; break;
					case WAIT_UNTIL: ready = phase == WAIT_FRAME && co.m_until(); break;
					case WAIT_END_OF_FRAME: ready = phase == WAIT_END_OF_FRAME && frame_count >= co.m_frame; break;
					case WAIT_FIXED: ready = phase == WAIT_FIXED && s_fixed_steps >= co.m_frame; break;
					default: ready = false; break;
				}
				if (ready) step(co);
			}
		}
	}
}
