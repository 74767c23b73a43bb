// Stand-in for the engine's built-in components and assets (audio, camera, renderer, material, texture, animator,
// navigation agent) and the Android bridge: plain working versions that let the scripts run; nothing is drawn or heard.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public class Texture2D : Texture
	{
		public byte[] m_bytes;
		public Texture2D(int width, int height) { this.width = width; this.height = height; m_bytes = new byte[0]; }
		// Holds the loaded bytes; a PNG's size is read from its header.
		internal Texture2D(byte[] bytes)
		{
			m_bytes = bytes;
			if (bytes.Length >= 24 && bytes[1] == 'P' && bytes[2] == 'N' && bytes[3] == 'G')
			{
				width = bytes[16] << 24 | bytes[17] << 16 | bytes[18] << 8 | bytes[19];
				height = bytes[20] << 24 | bytes[21] << 16 | bytes[22] << 8 | bytes[23];
			}
		}
	}

	public class Shader : Object
	{
		static readonly Dictionary<string, Shader> s_shaders = new Dictionary<string, Shader>();
		public static Shader Find(string name)
		{
			Shader s;
			// Any name returns a shader here, created and cached on first use, unlike Unity's
			// Shader.Find, which returns null for a shader it cannot find.
			if (!s_shaders.TryGetValue(name, out s)) s_shaders[name] = s = new Shader { name = name };
			return s;
		}
	}

	public class Material : Object
	{
		readonly Dictionary<string, Texture> m_textures = new Dictionary<string, Texture>();
		public Shader shader;
		public Material(Shader shader) { this.shader = shader; }
		public void SetTexture(string propertyName, Texture texture) { m_textures[propertyName] = texture; }
		public Texture GetTexture(string propertyName) { Texture t; return m_textures.TryGetValue(propertyName, out t) ? t : null; }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material;
	}
	public class MeshRenderer : Renderer { }

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// Only sets the flag: isPlaying stays true until Stop in this stub, unlike Unity, where it
		/// turns false when a non-looping clip ends.
		/// </summary>
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1)
		{
			// Only logs in this stub; Unity plays the clip through a temporary audio source at the
			// position.
			Debug.Log("PlayClipAtPoint " + (clip == null ? "" : clip.name) + " " + position + " " + volume);
		}
	}

	public class AudioListener : Behaviour { }

	public class Camera : Behaviour
	{
		public float depth;
	}

	public struct RaycastHit
	{
		public float distance { get; set; }
	}

	public enum AnimatorUpdateMode { Normal, AnimatePhysics, UnscaledTime }

	public struct AnimatorStateInfo
	{
		internal int m_nameHash;
		internal float m_normalizedTime;
		public int nameHash { get { return m_nameHash; } }
		public float normalizedTime { get { return m_normalizedTime; } }
	}

	// No controller asset exists: the host plays a state by name, and its normalized time counts up from 0,
	// one unit a second, times speed.
	public class Animator : Behaviour
	{
		readonly Dictionary<string, int> m_ints = new Dictionary<string, int>();
		readonly Dictionary<string, bool> m_bools = new Dictionary<string, bool>();
		AnimatorStateInfo m_state;
		public float speed = 1;
		public AnimatorUpdateMode updateMode;

		public void SetInteger(string name, int value) { m_ints[name] = value; }
		public void SetBool(string name, bool value) { m_bools[name] = value; }
		public bool GetBool(string name) { bool v; return m_bools.TryGetValue(name, out v) && v; }
		public void Play(string stateName) { m_state = new AnimatorStateInfo { m_nameHash = StringToHash(stateName) }; }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return m_state; }
		/// <summary>
		/// Always false in this stub, unlike Unity, which reports an ongoing transition on the
		/// layer.
		/// </summary>
		public bool IsInTransition(int layerIndex) { return false; }
		public static int StringToHash(string name)
		{
			uint h = 2166136261;
			foreach (char ch in name) h = (h ^ ch) * 16777619;
			return (int)h;
		}
		internal override void EngineUpdate()
		{
			m_state.m_normalizedTime += (updateMode == AnimatorUpdateMode.UnscaledTime ? Time.unscaledDeltaTime : Time.deltaTime) * speed;
		}
	}

	// Moves its transform straight toward the destination at speed; there is no nav mesh and no path finding.
	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		public int areaMask = -1;
		public Vector3 destination { get; private set; }
		public Vector3 velocity { get; private set; }
		public bool hasPath { get; private set; }
		public bool isStopped { get; private set; }
		public float remainingDistance { get { return hasPath ? Vector3.Distance(transform.position, destination) : 0; } }

		public bool SetDestination(Vector3 target)
		{
			destination = target;
			hasPath = true;
			// Always accepts the target here; Unity's SetDestination returns false when the
			// destination cannot be requested.
			return true;
		}
		public void Stop() { isStopped = true; velocity = Vector3.zero; }
		public void Resume() { isStopped = false; }

		internal override void EngineUpdate()
		{
			velocity = Vector3.zero;
			if (!hasPath || isStopped) return;
			Vector3 delta = destination - transform.position;
			float step = speed * Time.deltaTime;
			if (delta.magnitude <= step)
			{
				transform.position = destination;
				hasPath = false;
				return;
			}
			velocity = delta.normalized * speed;
			transform.position += velocity * Time.deltaTime;
		}
	}

	// A device stand-in: calls on Android objects are logged.
	public class AndroidJavaObject
	{
		protected string m_className;
		public AndroidJavaObject(string className) { m_className = className; }
		public void Call(string methodName, params object[] args)
		{
			Debug.Log("AndroidJavaObject " + m_className + "." + methodName + "(" + string.Join(", ", args) + ")");
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
		public T GetStatic<T>(string fieldName) { return (T)(object)new AndroidJavaObject(m_className + "." + fieldName); }
	}
}
