// The start: builds the opening-story scene in code, as the scene would, plays it and prints each caption once it is
// typed, until GameStart hands over to the next scene.
using UnityEngine;

/// <summary>
/// Builds the opening-story scene from code and drives it frame by frame until a level is loaded.
/// </summary>
static class Program
{
	/// <summary>
	/// Makes a named object carrying a UITexture, left active or inactive as asked.
	/// </summary>
	static GameObject Widget(string name, bool active)
	{
		GameObject go = new GameObject(name);
		go.AddComponent<UITexture>();
		go.SetActive(active);
		return go;
	}

	/// <summary>
	/// Same as Widget, plus a CGFImageAinm component on the same object.
	/// </summary>
	static GameObject Image(string name, bool active)
	{
		GameObject go = Widget(name, active);
		go.AddComponent<CGFImageAinm>();
		return go;
	}

	static void Main()
	{
		GameObject root = new GameObject("CGManage");
		// The root stays inactive until every field below is set. Unity defers Awake and OnEnable
		// for inactive objects, so the CGManage component first runs only once its references
		// exist.
		root.SetActive(false);
		CGManage cg = root.AddComponent<CGManage>();
		cg.m_images = new GameObject[7];
		for (int i = 0; i < cg.m_images.Length; i++)
			cg.m_images[i] = i % 2 == 0 && i < 6 ? Image("image" + i, i == 0) : Widget("image" + i, false);
		cg.m_begin = Image("begin", true);
		cg.m_end = Widget("end", false);
		cg.m_toOld = Widget("toOld", true);
		cg.m_ziBg = Widget("ziBg", true);
		cg.m_kuang = Widget("kuang", true);
		cg.m_heidi = Widget("heidi", true);
		cg.m_zi = new GameObject("zi").AddComponent<UILabel>();
		TypewriterEffect typewriter = cg.m_zi.gameObject.AddComponent<TypewriterEffect>();
		cg.m_audio = root.AddComponent<AudioSource>();
		cg.m_start = new GameObject("GameStart").AddComponent<GameStart>();
		root.SetActive(true);

		cg.stratCGAnima();
		string shown = "";
		// The 60-second game-time cap ends the run even if no level is ever loaded.
		while (Application.loadedLevelName == "" && Time.time < 60)
		{
			Host.Frame();
			// A caption is printed only after the typewriter has finished typing it and it differs
			// from the last one printed, so each caption appears once rather than on every frame
			// it stays.
			if (!typewriter.isActive && cg.m_zi.text != "" && cg.m_zi.text != shown)
			{
				shown = cg.m_zi.text;
				System.Console.WriteLine("[" + Time.time.ToString("F1") + " s] " + shown);
			}
		}
		System.Console.WriteLine("[" + Time.time.ToString("F1") + " s] GameStart loaded " + Application.loadedLevelName);
	}
}
