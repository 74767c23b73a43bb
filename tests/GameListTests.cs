/*
 * Tests the game list panels against a gamelist.json written into a fresh temporary persistent
 * data folder for each test. WriteList builds the JSON with count icons, each pointing at a
 * none.png that is never created. Panel builds GameListManage or GameList_1Manage and sets its
 * background texture, two child objects and a disabled tween by reflection. Tile makes a
 * GameListItem with a UITexture. The tests run simulated frames and check the slide position, icon
 * textures, the jump log line and list heights.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameListTests : EngineTest, System.IDisposable
{
	/// <summary>
	/// Captured once and restored after each test, so the temporary folder never outlives its test.
	/// </summary>
	static readonly string saved = Application.persistentDataPath;
	readonly string dir = Path.Combine(Path.GetTempPath(), "gamelist-test-" + System.Guid.NewGuid().ToString("N"));

	public GameListTests()
	{
		Directory.CreateDirectory(dir);
		Application.persistentDataPath = dir;
	}

	void System.IDisposable.Dispose()
	{
		// Runs the inherited Dispose first, then restores the folder path and deletes this test's
		// files.
		Dispose();
		Application.persistentDataPath = saved;
		Directory.Delete(dir, true);
	}

	void WriteList(int count)
	{
		string icons = string.Join(",", Enumerable.Range(0, count).Select(i =>
			"{\"iconUrl\":\"" + dir + "/none.png\",\"gamename\":\"g" + i + "\",\"jumpUrl\":\"http://j/" + i + "\",\"packagename\":\"p" + i + "\"}"));
		File.WriteAllText(Path.Combine(dir, "gamelist.json"), "{\"adverts\":{\"icon\":[" + icons + "]}}");
	}

	static T Panel<T>() where T : Component
	{
		GameObject one = new GameObject("one");
		TweenPosition tw = one.AddComponent<TweenPosition>();
		tw.enabled = false;
		return Make<T>(null, p =>
		{
			// Each name must match a public field of T; GetField returns null for a missing one,
			// and SetValue then throws.
			foreach (var f in new (string, object)[] { ("m_bgObj", new GameObject("bg").AddComponent<UITexture>()),
				("m_one", one), ("m_two", new GameObject("two")), ("twPosion", tw) })
				typeof(T).GetField(f.Item1).SetValue(p, f.Item2);
		});
	}

	static GameListItem Tile(int i)
	{
		return Make<GameListItem>("it" + i, t => t.gameObject.AddComponent<UITexture>());
	}

	[Fact]
	public void PanelSlidesInWithItsTilesAndATileJumpsToItsGame()
	{
		WriteList(2);
		// Gives tile 1 a local icon file named 1.png, whose texture name "1" is asserted below.
		File.WriteAllBytes(Path.Combine(dir, "1.png"), new byte[] { 1, 2, 3 });
		GameObject main = new GameObject("main");
		Make<UISwitchInputControl>(null, u => u.m_mainPanel = main);
		GameListManage panel = Panel<GameListManage>();
		GameListItem tile = Tile(1);
		panel.Init(1, false);
		Assert.False(main.activeSelf);
		Host.Run(2);
		Assert.Equal(510f, panel.m_one.transform.localPosition.x, 2);
		Assert.False(panel.m_two.activeSelf);
		Assert.Equal("1", tile.m_texture.mainTexture.name);
		tile.Jump();
		Assert.Contains(Logs, l => l.EndsWith("currentActivity.jumpApk(http://j/1, p1)"));
		panel.ClosePanel();
		Assert.True(main.activeSelf);
		Host.Run(2);
		Assert.False(panel.gameObject.activeSelf);
		Assert.Equal(0f, panel.m_one.transform.localPosition.x, 2);
	}

	[Fact]
	public void TileWithNoListAndNoLocalIconStaysBlank()
	{
		GameListItem tile = Tile(2);
		Host.Run(1);
		Assert.True(tile.gameObject.activeSelf);
		Assert.Null(tile.m_texture.mainTexture);
	}

	[Theory]
	[InlineData(5, 370)]
	[InlineData(14, 480)]
	[InlineData(20, 590)]
	public void ListHeightFollowsTheIconRowsAndTilesPastTheCountHide(int count, int height)
	{
		WriteList(count);
		GameListManage a = Panel<GameListManage>();
		GameList_1Manage b = Panel<GameList_1Manage>();
		// The tile at index count - 1 is the last listed icon and should stay shown; the one at
		// index count is past the list and should hide.
		GameListItem last = Tile(count - 1), past = Tile(count);
		Host.Frame();
		Assert.Equal(height, a.m_bgObj.height);
		Assert.Equal(height, b.m_bgObj.height);
		Assert.True(last.gameObject.activeSelf);
		Assert.False(past.gameObject.activeSelf);
	}
}
