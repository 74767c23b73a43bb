// Stand-in for the engine's services: Debug (to the console), Application, PlayerPrefs (in memory), Resources
// (text assets from the Resources folder beside the game's assembly), Input (set by the Host) and WWW (real loading).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;

namespace UnityEngine
{
	public enum LogType { Error, Log }

	public static class Debug
	{
		static void Write(object message, LogType type)
		{
			string text = message == null ? "Null" : message.ToString();
			// Messages also go to the console, and logMessageReceived gets an empty stack trace
			// where Unity passes the real one.
			Console.WriteLine(type == LogType.Log ? text : type + ": " + text);
			Application.Raise(text, type);
		}
		public static void Log(object message) { Write(message, LogType.Log); }
		public static void LogError(object message) { Write(message, LogType.Error); }
	}

	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);
		public static event LogCallback logMessageReceived;
		internal static void Raise(string text, LogType type) { if (logMessageReceived != null) logMessageReceived(text, "", type); }

		public static string loadedLevelName { get; internal set; } = "";
		// Scenes are not rebuilt: loading one records its name and logs it.
		public static void LoadLevel(string name)
		{
			loadedLevelName = name;
			Debug.Log("LoadLevel " + name);
		}
		// The host may point this at another folder.
		public static string persistentDataPath = Path.Combine(Path.GetTempPath(), "unity-persistent");
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> s_values = new Dictionary<string, object>();
		public static bool HasKey(string key) { return s_values.ContainsKey(key); }
		static T Get<T>(string key, T def) { object v; return s_values.TryGetValue(key, out v) && v is T ? (T)v : def; }
		public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
		public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
		public static void SetInt(string key, int value) { s_values[key] = value; }
		public static void SetString(string key, string value) { s_values[key] = value; }
		public static void DeleteAll() { s_values.Clear(); }
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public static class Resources
	{
		public static Object Load(string path)
		{
			foreach (string ext in new[] { ".json", ".txt", "" })
			{
				string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ext);
				// Any file found becomes a TextAsset, whatever type is asked for, so Load<T> gives
				// null for other asset types that Unity would load.
				if (File.Exists(file)) return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
			}
			return null;
		}
		public static T Load<T>(string path) where T : Object { return Load(path) as T; }
	}

	public enum KeyCode { None = 0, A = 97 }

	public static class Input
	{
		internal static readonly HashSet<KeyCode> s_nextKeys = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> s_keys = new HashSet<KeyCode>();
		internal static bool s_button;
		static bool s_frameButton;

		public static Vector3 mousePosition { get; internal set; }
		public static bool GetKeyDown(KeyCode key) { return s_keys.Contains(key); }
		/// <summary>
		/// Only button 0 is tracked; any other button number always gives false, unlike Unity.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && s_frameButton; }

		internal static void NextFrame()
		{
			s_keys.Clear();
			s_keys.UnionWith(s_nextKeys);
			s_nextKeys.Clear();
			s_frameButton = s_button;
		}
		internal static void Clear()
		{
			s_nextKeys.Clear();
			s_keys.Clear();
			s_button = s_frameButton = false;
			mousePosition = Vector3.zero;
		}
	}

	// Loads a file path, a file:// URL or an http(s) URL for real, at once; a coroutine that yields it goes on next frame.
	public class WWW : YieldInstruction
	{
		static readonly HttpClient s_http = new HttpClient();
		public string url { get; private set; }
		public string error { get; private set; }
		public byte[] bytes { get; private set; }

		public WWW(string url)
		{
			this.url = url;
			try
			{
				if (url.StartsWith("http://") || url.StartsWith("https://")) bytes = s_http.GetByteArrayAsync(url).GetAwaiter().GetResult();
				else bytes = File.ReadAllBytes(url.StartsWith("file://") ? new Uri(url).LocalPath : url);
			}
			catch (Exception e)
			{
				error = e.Message;
				bytes = new byte[0];
			}
		}
		public Texture2D texture { get { return new Texture2D(bytes) { name = Path.GetFileNameWithoutExtension(url) }; } }
	}
}
