/*
 * Checks the level-start camera show, the kill-map setup and the arrow marker against fixed prefs
 * and frame counts. Shot registers three disabled zombies with an EnemyController, makes the show
 * camera and runs one frame. Show then frames the target, possibly hiding the other enemies, and
 * StopShow brings them back. KillMap loads a scene, runs SceneInit.Init and packs the resulting
 * lantern, wall and nav-mask state into one string. The arrow test samples its mesh and height
 * over 150 frames.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Level-start show (GameStartShow), kill-map setup (SceneInit) and the arrow marker (ArrowPoint).
public class SceneTests : EngineTest
{
	ZombieEnemy[] m_enemies;

	// The start camera and three enemies put on the nav mesh as the enemy AI does (count 0 is the target).
	GameStartShow Shot(int type, string level)
	{
		PlayerPrefs.SetInt("_type", type);
		PlayerPrefs.SetString("_level", level);
		// Made before the zombies call addToNavMove.
		Make<EnemyController>();
		m_enemies = Enumerable.Range(0, 3).Select(i =>
		{
			ZombieEnemy z = new GameObject("zombie" + i).AddComponent<ZombieEnemy>();
			// Disabled so the zombies' own per-frame logic does not run during the test.
			z.enabled = false;
			z.m_count = i;
			z.m_animator = z.gameObject.AddComponent<Animator>();
			z.m_agent = z.gameObject.AddComponent<NavMeshAgent>();
			z.addToNavMove();
			return z;
		}).ToArray();
		GameStartShow s = Make<GameStartShow>(null, c => { c.gameObject.AddComponent<Camera>(); c.gameObject.AddComponent<AudioListener>(); });
		Host.Frame();
		return s;
	}

	[Fact]
	public void ShowFramesTheTargetHidesTheOthersAndStopShowRestores()
	{
		GameStartShow s = Shot(3, "1");
		Transform target = m_enemies[0].transform;
		target.position = new Vector3(5, 0, 0);
		s.Show(target);
		Vector3 start = s.transform.position;
		// A target at (5, 0, 0) puts the camera at (5, 1.4, 2): 1.4 up and 2 along z.
		Assert.True(start == new Vector3(5, 1.4f, 2));
		Assert.Equal(AnimatorUpdateMode.UnscaledTime, m_enemies[0].m_animator.updateMode);
		Host.Run(1);
		Assert.False(s.GetComponent<AudioListener>().enabled);
		Assert.Equal(new[] { true, false, false }, m_enemies.Select(e => e.gameObject.activeSelf));
		// After 1 s the camera has moved only 0.015 from its start.
		Assert.Equal(0.015f, Vector3.Distance(start, s.transform.position), 4);
		s.StopShow();
		Assert.False(s.GetComponent<Camera>().enabled);
		Assert.All(m_enemies, e => Assert.True(e.gameObject.activeSelf && e.m_isStandInit));
		Assert.Equal(AnimatorUpdateMode.Normal, m_enemies[0].m_animator.updateMode);
	}

	[Theory]
	[InlineData(5, "1", true)]
	[InlineData(4, "4", true)]
	[InlineData(4, "2", false)]
	public void OnlyTargetModesHideTheOtherEnemies(int type, string level, bool shown)
	{
		GameStartShow s = Shot(type, level);
		s.Show(m_enemies[0].transform);
		Host.Frame();
		// Enemy 2 stays visible for type 5 and for type 4 on level 4, but is hidden for type 4 on
		// level 2.
		Assert.Equal(shown, m_enemies[2].gameObject.activeSelf);
	}

	// Loads the scene, then inits it; gives lantern shader, lantern texture set, walls shown and nav mask.
	string KillMap(string scene, string level, int time)
	{
		Make<EnemyController>();
		PlayerPrefs.SetString("_level", level);
		SceneKillMapSet k = new SceneKillMapSet { LanternMaterial = new Material(Shader.Find("Diffuse")), LanternTexture = new Texture2D(1, 1),
			WallObject_1 = new GameObject("wall1"), WallObject_2 = new GameObject("wall2") };
		// Loaded before Init so SceneInit sees the scene name; only Scene_KillMap_2 is acted on.
		Application.LoadLevel(scene);
		Make<SceneInit>(null, s => s.m_KillMapSet = k).Init(time);
		// string.Join prints the bools as True or False.
		return string.Join(" ", k.LanternMaterial.shader.name, k.LanternMaterial.mainTexture == k.LanternTexture,
			k.WallObject_1.activeSelf, k.WallObject_2.activeSelf, EnemyController.getInstance.nNavAreaMaskValue);
	}

	[Fact]
	public void KillMapSetupLightsTheLanternAndSetsWallsAndNavMask()
	{
		Assert.Equal("Self-Illumin/Diffuse True True False 81", KillMap("Scene_KillMap_2", "8", 2));
	}

	[Theory]
	[InlineData("3", 1, "Mobile/Diffuse True True True 97")]
	[InlineData("6", 2, "Self-Illumin/Diffuse True True False 113")]
	[InlineData("10", 0, "Diffuse False False False 57")]
	[InlineData("16", 2, "Self-Illumin/Diffuse True False False 89")]
	[InlineData("12", 2, "Self-Illumin/Diffuse True False False 25")]
	public void KillMapWallsAndNavMaskFollowTheLevel(string level, int time, string state)
	{
		Assert.Equal(state, KillMap("Scene_KillMap_2", level, time));
	}

	[Fact]
	public void SceneInitDoesNothingOutsideKillMap2()
	{
		// On another scene the material keeps Diffuse, no texture is set and both walls stay as
		// created.
		Assert.Equal("Diffuse False True True -1", KillMap("Scene_KillMap_1", "none", 2));
	}

	[Fact]
	public void ArrowShowsInItsWindowsPlaysOncePerWindowAndBobs()
	{
		ArrowPoint a = Make<ArrowPoint>(null, p =>
		{
			p.m_selfMesh = p.gameObject.AddComponent<MeshRenderer>();
			// Two windows, starting at 1 s and 3 s, each lasting 1 s.
			p.m_ShowTime = new[] { 1f, 3f };
			p.m_ShowTimeLast = new[] { 1f, 1f };
			p.m_StartAudio = new AudioClip { name = "arrow" };
		});
		string seen = "";
		float top = 0, after = 0;
		// Every 15th of the 150 frames adds one visibility sample, ten in all.
		for (int i = 1; i <= 150; i++)
		{
			Host.Frame();
			top = Mathf.Max(top, a.transform.position.y);
			if (i == 75) after = a.transform.position.y;
			if (i % 15 == 0) seen += a.m_selfMesh.enabled ? "1" : "0";
		}
		Assert.Equal("0011001100", seen);
		// One start clip per window, so two.
		Assert.Equal(2, Logs.Count(l => l.StartsWith("PlayClipAtPoint arrow")));
		// Rises 0.1 a frame for 20 frames, then turns down.
		Assert.Equal(2f, top, 3);
		// By frame 75 it has dropped more than 0.5 below that peak.
		Assert.True(after < top - 0.5f);
	}
}
