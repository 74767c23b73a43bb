/*
 * Builds the results screens the way the scene wires them, then checks what a win, loss or quit
 * pays into PlayerPrefs and what it shows. Screen stores the game type and level in PlayerPrefs
 * and creates the game data, gun, goods list and gift popup the screen reads. It then fills every
 * public field of the screen through reflection with throwaway textures, clips and widgets. Over
 * and Kill add the panel templates and start GameOverAnimationRun with a result: 1 on the win
 * paths, 2 on the loss paths. Panels and Slots then read back what the screen opened and which
 * prize slots it lit.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// Results screens (GameOverControl, KillTaskGameOverControl) built as the scene wires them.
public class GameOverTests : EngineTest
{
	GoodsList m_goods;
	BuyItemManage m_gift;

	/// <summary>
	/// Each texture is named t plus its index, so the image name Panels or Slots prints tells which
	/// array entry the screen picked.
	/// </summary>
	static Texture[] Tex(int n) { return Enumerable.Range(0, n).Select(i => (Texture)new Texture2D(1, 1) { name = "t" + i }).ToArray(); }

	// A widget object (with its own parent) holding the asked component.
	static object Widget(System.Type t, string name)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = new GameObject(name + "Parent").transform;
		// Gives each field's object a drawable widget: a label for ScoreNumber, a sprite for
		// UIButton and a texture for everything else. Tests such as m_bg.GetComponent<UITexture>()
		// rely on it.
		go.AddComponent(t == typeof(ScoreNumber) ? typeof(UILabel) : t == typeof(UIButton) ? typeof(UISprite) : typeof(UITexture));
		// A field typed UITexture gets the widget just added, and any other component type is
		// added next to it.
		return t == typeof(GameObject) ? go : (object)go.GetComponent(t) ?? go.AddComponent(t);
	}

	static GameObject Prefab<T>(System.Action<T, UITexture> wire) where T : Component
	{
		GameObject go = new GameObject(typeof(T).Name);
		// Left inactive. FindObjectOfType in Panels skips inactive objects, so it reports a panel
		// only after the screen has put it into play.
		go.SetActive(false);
		wire(go.AddComponent<T>(), go.AddComponent<UITexture>());
		return go;
	}

	T Screen<T>(int type, string level, int kills) where T : MonoBehaviour
	{
		PlayerPrefs.SetInt("_type", type);
		PlayerPrefs.SetString("_level", level);
		// The kill, headshot and double-kill counts that the money sums in the tests start from.
		Make<GameDataControl>(null, d => { d.KillNumber = kills; d.KillHeadNumber = 3; d.DoubleKill = 2; });
		Make<Gun>(null, g => g.m_BoxShowNum = 4);
		Make<GameFunc>();
		m_goods = Make<GoodsList>(null, g => { g.m_libaoImage = Tex(8); g.m_libaoWJCImage = Tex(8); });
		// The button and close lists share one array of two objects.
		GameObject gift = Prefab<BuyItemManage>((b, u) => { b.m_info = u; b.m_BtnObjs = b.m_CloseObj = new[] { new GameObject(), new GameObject() }; });
		m_gift = gift.GetComponent<BuyItemManage>();
		Make<UIInputControl>(null, u => u.m_gameOverLibao = m_gift);
		return Make<T>("screen", s =>
		{
			// Only public fields are visited; fields of any other type, such as numbers or
			// strings, keep their values.
			foreach (FieldInfo f in typeof(T).GetFields())
			{
				System.Type t = f.FieldType;
				object v = t == typeof(Texture) ? new Texture2D(1, 1) { name = f.Name }
					: t == typeof(AudioClip) ? new AudioClip { name = f.Name }
					: t == typeof(Texture[]) ? Tex(8)
					: t == typeof(UITexture[]) ? Enumerable.Range(0, 7).Select(i => (UITexture)Widget(t.GetElementType(), "slot")).ToArray()
					: t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t) ? Widget(t, f.Name) : null;
				if (v != null) f.SetValue(s, v);
			}
		});
	}

	GameOverControl Over(int type, string level, int result)
	{
		// Ten kills for every Over screen.
		GameOverControl s = Screen<GameOverControl>(type, level, 10);
		// Set after Screen so these templates replace the plain widgets the reflection pass put in
		// these GameObject fields.
		s.m_LiBaoPanelObj = Prefab<LibaoManage>((l, u) => l.m_libaoTexture = u);
		s.m_JFPopBuyPanelObj = Prefab<JFPopPay>((p, u) => { p.m_show = u; p.m_images = Tex(3); });
		s.GameOverAnimationRun(result);
		return s;
	}

	KillTaskGameOverControl Kill(int result)
	{
		// Game type 3 with 15 kills, the gain the kill-task tests expect to see.
		KillTaskGameOverControl k = Screen<KillTaskGameOverControl>(3, "1", 15);
		k.GameOverAnimationRun(result);
		return k;
	}

	// The pack and purchase prompt panels the screen opened, with the image each shows.
	static string Panels()
	{
		LibaoManage l = UnityEngine.Object.FindObjectOfType<LibaoManage>();
		JFPopPay p = UnityEngine.Object.FindObjectOfType<JFPopPay>();
		// Both parts are appended with no separator, so an empty string means neither panel is
		// active.
		return (l ? "pack " + l.m_libaoTexture.mainTexture.name : "") + (p ? "prompt " + p.m_show.mainTexture.name : "");
	}

	// Shown prize slots, each with its icon's name.
	static string Slots(KillTaskGameOverControl k)
	{
		// Index and icon name run together, so 1t2 means slot 1 shows texture t2; hidden slots add
		// nothing.
		return string.Concat(k.m_goodsTex.Select((t, i) => t.gameObject.activeSelf ? i + t.mainTexture.name : ""));
	}

	[Fact]
	public void WonMainMapCreditsTheRunAndPlaysTheEntry()
	{
		GameOverControl s = Over(0, "1", 1);
		UITexture bg = s.m_bg.GetComponent<UITexture>();
		// At 0.1 s the background is still transparent and enlarged to 1.3.
		Host.Run(0.1f);
		Assert.Equal(0f, bg.alpha);
		// Vector3 == in Unity compares within a small tolerance, so scales are checked this way
		// rather than with Assert.Equal.
		Assert.True(s.m_bg.transform.localScale == Vector3.one * 1.3f);
		Host.Run(3);
		// 10 kills x25 + base 200, 3 headshots x50, 2 doubles x60, 4 boxes x5
		Assert.Equal(740, PlayerPrefs.GetInt("Money"));
		Assert.Equal("740", s.m_moneyLabel.text);
		Assert.Equal("450", s.m_renwuLabel.GetComponent<UILabel>().text);
		// A win on level 1 moves MapPrimary on to 2; the loss test sees it stay at 1.
		Assert.Equal(2, JFPlayerData.Instance.MapPrimary);
		Assert.Equal(1f, bg.alpha);
		Assert.True(s.m_bg.transform.localScale == Vector3.one);
		Assert.Equal("", Panels());
	}

	[Fact]
	public void DailyMapPaysFivePerItem()
	{
		Over(1, "1", 1);
		// Five for each item: 10 kills give 50, 3 headshots 15, 2 doubles 10 and 4 boxes 20, on a
		// base of 100, for 195 in all.
		Assert.Equal(10 * 5 + 100 + 15 + 10 + 20, PlayerPrefs.GetInt("Money"));
	}

	[Fact]
	public void LossCreditsFailMoneyOffersPack7AndRestartReloads()
	{
		// Loads Scene_1 first so restart_Item has a current level to reload, as the final log
		// shows.
		Application.LoadLevel("Scene_1");
		GameOverControl s = Over(0, "1", 2);
		// The kill, headshot, double and box terms match the win (250, 150, 120, 20), but 40 takes
		// the place of the 200 base, for 580 in all.
		Assert.Equal(250 + 40 + 150 + 120 + 20, PlayerPrefs.GetInt("Money"));
		Assert.Equal(5, PlayerPrefs.GetInt("Experience"));
		Assert.Equal("pack t7", Panels());
		Assert.Equal(1, JFPlayerData.Instance.MapPrimary);
		// Cleared so the reload is the only log left.
		Logs.Clear();
		s.restart_Item();
		Assert.Equal(new[] { "LoadLevel Scene_1" }, Logs);
	}

	// Level 5 asks for gun 1 (price 6000).
	[Theory]
	[InlineData(10000, 0, "pack t7")]
	[InlineData(0, 0, "prompt t2")]
	[InlineData(0, 1, "")]
	public void WinBeforeAGunLevelOffersThePackOrThePrompt(int money, int gun, string shown)
	{
		PlayerPrefs.SetInt("Money", money);
		PlayerPrefs.SetInt("Gun1", gun);
		// Winning level 4 leads into level 5. With 10000 money against the 6000 price, pack t7 is
		// shown. With no money and no gun, the prompt shows t2. Owning gun 1 shows neither.
		Over(0, "4", 1);
		Assert.Equal(shown, Panels());
	}

	[Theory]
	[InlineData("3", true)]
	[InlineData("2", false)]
	public void QuitShowsTheGiftOnOddLevelsWithBothSwitches(string level, bool gift)
	{
		// Both gift switches are on and the close switch and battle flag are off, so only the
		// level decides.
		Global.WJCControl = Global.bGameOverGiftControl = true;
		Global.bCloseBtnCntrol = UISwitchInputControl.bFromBattle = false;
		Screen<GameOverControl>(0, level, 10).quit_Item();
		Assert.Equal(gift, m_gift.gameObject.activeSelf);
		// When shown, the gift carries limited-pack image index 7; when not, the quit loads the
		// menu instead.
		Assert.Equal(gift ? m_goods.m_libaoWJCImage[7] : null, m_gift.m_info.mainTexture);
		Assert.Equal(!gift, Logs.Contains("LoadLevel Scene_Menu"));
		// The battle flag is set on both paths.
		Assert.True(UISwitchInputControl.bFromBattle);
	}

	[Fact]
	public void KillTaskFirstClearPaysTheCoinAndShowsTheNextAward()
	{
		// The starting total of 120 plus this run's 15 gives the 135 shown in m_hasNum.
		PlayerPrefs.SetInt("KillTaskTotal", 120);
		KillTaskGameOverControl k = Kill(1);
		UITexture bg = k.m_bg.GetComponent<UITexture>();
		Host.Run(0.1f);
		Assert.Equal(0f, bg.alpha);
		Host.Run(2);
		Assert.Equal(10, PlayerPrefs.GetInt("Coin"));
		Assert.True(k.m_GoldLabel.gameObject.activeSelf);
		Assert.Equal("10", k.m_GoldLabel.text);
		Assert.Equal("15", k.m_getNum.text);
		Assert.Equal("135", k.m_hasNum.text);
		// 170 is the next award after 135; its goods light slots 1, 3 and 5 with icons t2, t3 and
		// t5.
		Assert.Equal("170", k.m_nextNum.text);
		Assert.Equal("1t23t35t5", Slots(k));
		Assert.Equal(1f, bg.alpha);
		Assert.True(k.m_bg.transform.localScale == Vector3.one);
	}

	[Fact]
	public void KillTaskReplayPaysNoCoin()
	{
		PlayerPrefs.SetInt("_type", 3);
		PlayerPrefs.SetString("_level", "1");
		// Coin reads 10 afterwards with the gold label hidden, so the screen adds nothing beyond
		// what this earlier mapSuc call left.
		JFPlayerData.Instance.mapSuc(0, 0);
		KillTaskGameOverControl k = Kill(1);
		Assert.Equal(10, PlayerPrefs.GetInt("Coin"));
		Assert.False(k.m_GoldLabel.gameObject.activeSelf);
		// A replay shows the gain in m_getNum_2 rather than in m_getNum.
		Assert.Equal("15", k.m_getNum_2.text);
	}

	// A loss shows the first award not yet reached (the first one when all are), one icon per goods.
	[Theory]
	[InlineData(0, "50", "3t0")]
	[InlineData(50, "105", "2t14t2")]
	[InlineData(200, "245", "0t32t54t66t7")]
	[InlineData(3000, "50", "3t0")]
	public void KillTaskLossShowsTheNextAwardInItsSlots(int total, string next, string slots)
	{
		// With a total of 50, m_hasNum shows 65 and the next award is 105, whose two goods fill
		// slots 2 and 4. With 3000, past every award, it wraps to the 50 award in slot 3.
		PlayerPrefs.SetInt("KillTaskTotal", total);
		KillTaskGameOverControl k = Kill(2);
		Assert.Equal(next, k.m_nextNum.text);
		Assert.Equal(slots, Slots(k));
		Assert.Equal((total + 15).ToString(), k.m_hasNum.text);
		// No coin is paid on a loss in any of these cases.
		Assert.Equal(0, PlayerPrefs.GetInt("Coin"));
	}
}
