/*
 * Creates the five guide components of a scene side by side, runs one frame so each starts, and
 * checks which guides the player's progress and game type leave active. Progress comes from the
 * MapRegion, MapPrimary and _type prefs, set before Guides runs; the new-player test sets none.
 */
using UnityEngine;
using Xunit;

public class GuideTests : EngineTest
{
	Transform m_parent;
	GameObject m_hint;
	GuideAimBtn m_aim;
	GuideBulltActive m_bullet;
	GuideClickStart m_click;
	GuideFirstActive m_first;
	GuideKillTaskActive m_kill;

	// The five guides of a scene, started on one frame.
	void Guides(bool hintShown)
	{
		m_parent = new GameObject("guideParent").transform;
		m_hint = new GameObject("hint");
		// The hint's state decides the click guide's texture: hidden while the hint is up, shown
		// once it goes.
		m_hint.SetActive(hintShown);
		m_aim = Make<GuideAimBtn>("aim", g => g.GuideParent = m_parent);
		m_bullet = Make<GuideBulltActive>();
		GameObject click = new GameObject("click");
		click.AddComponent<UITexture>();
		click.AddComponent<GuideShouAnim>();
		m_click = click.AddComponent<GuideClickStart>();
		m_click.m_guide = m_hint;
		m_first = Make<GuideFirstActive>();
		m_kill = Make<GuideKillTaskActive>("kill", g => { g.gameObject.AddComponent<UISprite>(); g.m_atlas = new GameObject("atlas").AddComponent<UIAtlas>(); });
		// One frame runs every guide's start logic after all of them are wired.
		Host.Frame();
	}

	[Fact]
	public void NewPlayerSeesEveryGuide()
	{
		Guides(true);
		Assert.Equal(m_parent, m_aim.transform.parent);
		Assert.False(m_bullet.gameObject.activeSelf || m_first.gameObject.activeSelf);
		Assert.Same(m_kill.m_atlas, m_kill.GetComponent<UISprite>().atlas);
		Assert.False(m_click.GetComponent<UITexture>().enabled);
		m_hint.SetActive(false);
		Host.Run(0.2f);
		Assert.True(m_click.GetComponent<UITexture>().enabled);
		// After 0.2 s the click guide is also pulsing above its normal scale.
		Assert.True(m_click.transform.localScale.x > 1.05f);
	}

	[Theory]
	[InlineData(1, 1, 2, true, false, true, true, true)]
	[InlineData(1, 7, 0, false, false, true, true, true)]
	[InlineData(1, 8, 0, false, true, true, true, true)]
	[InlineData(1, 11, 0, false, true, false, true, true)]
	[InlineData(1, 15, 0, false, true, false, true, false)]
	[InlineData(2, 1, 0, false, true, false, true, false)]
	public void GuidesFollowProgressAndGameType(int region, int primary, int type, bool aimMoved, bool bullet, bool click, bool first, bool killAtlas)
	{
		PlayerPrefs.SetInt("MapRegion", region);
		PlayerPrefs.SetInt("MapPrimary", primary);
		PlayerPrefs.SetInt("_type", type);
		Guides(false);
		// Region 1 with MapPrimary 1 and type 2 is the only row that moves the aim button under
		// the guide parent. From MapPrimary 15, or in region 2, the kill guide leaves the sprite
		// without an atlas.
		Assert.Equal(aimMoved, m_aim.transform.parent == m_parent);
		Assert.Equal(bullet, m_bullet.gameObject.activeSelf);
		Assert.Equal(click, m_click.GetComponent<UITexture>().enabled);
		Assert.Equal(first, m_first.gameObject.activeSelf);
		Assert.Equal(killAtlas, m_kill.GetComponent<UISprite>().atlas != null);
	}
}
