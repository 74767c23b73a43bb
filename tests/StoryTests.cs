/*
 * Plays the opening story through CGManage to its end and checks the pulse on HeiDiAinm. Widget
 * builds an image object with a UITexture, and optionally a CGFImageAinm, in a given active state.
 * The story test steps frames until a level loads, collecting each caption once its typewriter has
 * finished.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class StoryTests : EngineTest
{
	static GameObject Widget(string name, bool active, bool anim = false)
	{
		GameObject go = new GameObject(name);
		go.AddComponent<UITexture>();
		if (anim) go.AddComponent<CGFImageAinm>();
		go.SetActive(active);
		return go;
	}

	[Fact]
	public void StoryTypesItsCaptionsInOrderThenGameStartLoadsTheMenu()
	{
		TypewriterEffect typer = null;
		CGManage cg = Make<CGManage>("CGManage", c =>
		{
			c.m_images = new GameObject[7];
			// Seven images with only the first shown; images 0, 2 and 4 get animations.
			for (int i = 0; i < 7; i++) c.m_images[i] = Widget("image" + i, i == 0, i % 2 == 0 && i < 6);
			c.m_begin = Widget("begin", true, true);
			c.m_end = Widget("end", false);
			c.m_toOld = Widget("toOld", true);
			c.m_ziBg = Widget("ziBg", true);
			c.m_kuang = Widget("kuang", true);
			c.m_heidi = Widget("heidi", true);
			c.m_zi = new GameObject("zi").AddComponent<UILabel>();
			typer = c.m_zi.gameObject.AddComponent<TypewriterEffect>();
			c.m_audio = c.gameObject.AddComponent<AudioSource>();
			c.m_start = new GameObject("GameStart").AddComponent<GameStart>();
		});
		cg.stratCGAnima();
		var shown = new List<string>();
		// Stops when a level loads or after 60 s, so a stalled story cannot loop forever.
		while (Application.loadedLevelName == "" && Time.time < 60)
		{
			Host.Frame();
			// A caption is taken once typing has stopped and only if it differs from the last one
			// taken, so each counts once.
			if (!typer.isActive && cg.m_zi.text != "" && (shown.Count == 0 || shown[shown.Count - 1] != cg.m_zi.text))
				shown.Add(cg.m_zi.text);
		}
		Assert.Equal(new[] { "1937年敌人发动了全面侵略战争。", "祖国大地一片焦土，，，，", "同胞至此生活在水深火热之中。",
			"面对敌人的侵略！ 我们的改变就从这里开始。。。。" }, shown);
		Assert.Contains("LoadLevel Scene_Menu", Logs);
		Assert.False(cg.gameObject.activeSelf);
		Assert.False(cg.m_zi.gameObject.activeSelf);
		Assert.False(cg.m_audio.loop);
	}

	[Fact]
	public void PulseScalesUpToOnePointTwoAndBackAgain()
	{
		HeiDiAinm pulse = Make<HeiDiAinm>();
		Host.Frame();
		// Scale reaches 1.2 after 1 s, is back at 1 after 2 s, and is at 1.2 again after 3 s.
		Host.Run(1);
		Assert.Equal(1.2f, pulse.transform.localScale.x, 2);
		Host.Run(1);
		Assert.Equal(1f, pulse.transform.localScale.x, 2);
		Host.Run(1);
		Assert.Equal(1.2f, pulse.transform.localScale.x, 2);
	}
}
