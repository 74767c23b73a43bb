// Stand-in for the engine's player loop: the host (an example or a test) builds objects in code and drives frames.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float timeScale = 1;
		public static float fixedDeltaTime = 0.02f;
		public static int frameCount { get; internal set; }
	}

	public static class Host
	{
		// One frame is 1/30 s of unscaled time.
		public const float FrameTime = 1f / 30f;
		internal static readonly List<GameObject> s_objects = new List<GameObject>();
		internal static readonly List<Object> s_toDestroy = new List<Object>();
		internal static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
		static readonly Dictionary<string, MethodInfo> s_methods = new Dictionary<string, MethodInfo>();

		// Calls a lifecycle method found on the class or its bases, whatever its access.
		internal static void Call(Component c, string method)
		{
			if (!(c is MonoBehaviour)) return;
			Type type = c.GetType();
			string key = type.FullName + ":" + method;
			MethodInfo mi;
			if (!s_methods.TryGetValue(key, out mi))
			{
				for (Type t = type; mi == null && t != typeof(MonoBehaviour); t = t.BaseType)
					mi = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				s_methods[key] = mi;
			}
			if (mi != null) mi.Invoke(c, BindingFlags.DoNotWrapExceptions, null, null, null);
		}

		public static void Frame()
		{
			Time.unscaledDeltaTime = FrameTime;
			Time.deltaTime = FrameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.frameCount++;
			Input.NextFrame();

			var live = new List<Behaviour>();
			foreach (GameObject go in s_objects.ToArray())
				if (go.activeInHierarchy)
					foreach (Component c in go.m_components) if (c is Behaviour) live.Add((Behaviour)c);
			foreach (Behaviour b in live)
			{
				MonoBehaviour mb = b as MonoBehaviour;
				if (mb != null && !mb.m_started && b.isActiveAndEnabled && !b.m_destroyed) { mb.m_started = true; Call(mb, "Start"); }
			}
			foreach (Behaviour b in live)
				if (b.isActiveAndEnabled && !b.m_destroyed)
				{
					if (b is MonoBehaviour) { if (((MonoBehaviour)b).m_started) Call(b, "Update"); }
					else b.EngineUpdate();
				}
			foreach (Coroutine c in s_coroutines.ToArray())
			{
				if (!s_coroutines.Contains(c)) continue;
				if (c.m_owner.m_destroyed || !c.m_owner.gameObject.activeInHierarchy) { s_coroutines.Remove(c); continue; }
				if (c.Ready && !c.Step()) s_coroutines.Remove(c);
			}
			DestroyPending();
		}

		static void DestroyPending()
		{
			while (s_toDestroy.Count > 0)
			{
				Object o = s_toDestroy[0];
				s_toDestroy.RemoveAt(0);
				if (o is GameObject) ((GameObject)o).DestroyNow();
				else if (o is Component) ((Component)o).DestroyNow();
				else o.m_destroyed = true;
			}
		}

		// Runs frames for the given seconds of unscaled time.
		public static void Run(float seconds)
		{
			for (int i = 0, n = (int)Math.Ceiling(seconds / FrameTime - 1e-3); i < n; i++) Frame();
		}

		// Destroys every object and sets time, input and the loaded level back to their start.
		public static void Reset()
		{
			foreach (GameObject go in s_objects.ToArray()) go.DestroyNow();
			s_objects.Clear();
			s_toDestroy.Clear();
			s_coroutines.Clear();
			Time.time = Time.deltaTime = Time.unscaledDeltaTime = 0;
			Time.frameCount = 0;
			Time.timeScale = 1;
			Time.fixedDeltaTime = 0.02f;
			Input.Clear();
			Application.loadedLevelName = "";
		}

		// The mouse (first touch) position and button for the next frames.
		public static void SetMouse(Vector3 position, bool down)
		{
			Input.mousePosition = position;
			Input.s_button = down;
		}
		// The key reads as pressed during the next frame only.
		public static void PressKey(KeyCode key) { Input.s_nextKeys.Add(key); }
	}
}
