/*
 * Exercises the purchase popups and the prize wheel against BillingService. Each test gets a fresh
 * GameControl, a goods list with two sets of eight images, and a UISwitchInputControl whose
 * message, goods and limited-pack panels start hidden. BuyItemManage popups pick an image with
 * setInfo, setAlert or setAlertXianshi and pay through buyOne or buyAll; the outcome is asserted
 * one frame later. ChoujiangCtr spins, grants a prize after several seconds and keeps the spin
 * count in the CJnumber pref as a string.
 */
using UnityEngine;
using Xunit;

public class ShopTests : EngineTest
{
	UISwitchInputControl ui;
	Texture[] images = new Texture[8], wjc = new Texture[8];

	public ShopTests()
	{
		// Global and JFPlayerData.Instance are static, so values a previous test left behind are
		// reset here.
		Global.bCloseBtnCntrol = false;
		JFPlayerData.Instance.m_rmbCallBack = null;
		for (int i = 0; i < 8; i++) { images[i] = new Texture2D(1, 1); wjc[i] = new Texture2D(1, 1); }
		Make<GameControl>();
		Make<GoodsList>(null, g => { g.m_libaoImage = images; g.m_libaoWJCImage = wjc; });
		ui = Make<UISwitchInputControl>(null, u =>
		{
			u.m_mainPanel = new GameObject("main");
			u.m_messagePanel = new GameObject("message");
			u.m_messagePanel.SetActive(false);
			u.m_messageLabel = new GameObject("messageLabel").AddComponent<UILabel>();
			u.m_getGoodsPanel = new GameObject("getGoods");
			u.m_getGoodsPanel.SetActive(false);
			u.m_goodsTextures = wjc;
			u.m_goodsIcons = new[] { new GameObject("icon").AddComponent<UITexture>() };
			u.m_goodsCounts = new[] { new GameObject("count").AddComponent<UILabel>() };
			// The limited pack popup begins inactive; a paid single buy opens it.
			u.m_xianshiLibao = Popup("xianshi", false);
		});
	}

	static BuyItemManage Popup(string name, bool active)
	{
		BuyItemManage p = Make<BuyItemManage>(name, b =>
		{
			b.m_info = new GameObject("info").AddComponent<UITexture>();
			b.m_BtnObjs = new[] { new GameObject("btn0"), new GameObject("btn1") };
			b.m_CloseObj = new[] { new GameObject("close0"), new GameObject("close1") };
		});
		p.gameObject.SetActive(active);
		return p;
	}

	[Fact]
	public void PaidBuyOneSellsTheItemSetInfoAskedAndClosesThePopup()
	{
		// Makes the billing service answer the payment as paid.
		BillingService.AnswerPaid = true;
		BuyItemManage popup = Popup("buy", true);
		popup.setInfo(2);
		// setInfo pauses the game while the popup is up.
		Assert.Equal(GameControl.enGameStatus.pause, GameControl.getInstance.GameStatus);
		// setInfo(2) picks normal image index 7.
		Assert.Same(images[7], popup.m_info.mainTexture);
		popup.buyOne();
		Host.Frame();
		Assert.Contains("TalkingData OnChargeSuccess: order " + JFPlayerData.Instance.m_orderId, Logs);
		// The single buy grants 3 SlowTime and no BombNum.
		Assert.Equal(3, PlayerPrefs.GetInt("SlowTime"));
		Assert.Equal(0, PlayerPrefs.GetInt("BombNum"));
		Assert.False(popup.gameObject.activeSelf);
		Assert.True(ui.m_xianshiLibao.gameObject.activeSelf);
		// The opened pack popup shows limited image index 6.
		Assert.Same(wjc[6], ui.m_xianshiLibao.m_info.mainTexture);
	}

	[Fact]
	public void UnpaidBuyOneGrantsNothingAndLeavesThePopupOpen()
	{
		BuyItemManage popup = Popup("buy", true);
		popup.setInfo(2);
		popup.buyOne();
		Host.Frame();
		// Without AnswerPaid set, the request for pay index 15 is logged as unpaid and nothing is
		// granted.
		Assert.Contains(Logs, l => l.Contains("pay index 15,"));
		Assert.Contains(Logs, l => l.EndsWith("-> unpaid"));
		Assert.Equal(0, PlayerPrefs.GetInt("SlowTime"));
		Assert.True(popup.gameObject.activeSelf);
		Assert.False(ui.m_xianshiLibao.gameObject.activeSelf);
	}

	[Theory]
	[InlineData(false, 14, "Money", 20000)]
	[InlineData(true, 27, "Coin", 100)]
	public void BuyAllPaysTheLimitedPackOnlyAfterSetAlertXianshi(bool xianshi, int payIndex, string key, int granted)
	{
		BillingService.AnswerPaid = true;
		BuyItemManage popup = Popup("buy", true);
		if (xianshi) popup.setAlertXianshi(); else popup.setAlert();
		// setAlert shows image 7 and pays index 14 for 20000 Money; setAlertXianshi shows image 6
		// and pays index 27 for 100 Coin.
		Assert.Same(wjc[xianshi ? 6 : 7], popup.m_info.mainTexture);
		Assert.True(popup.m_BtnObjs[1].activeSelf && popup.m_CloseObj[0].activeSelf);
		popup.buyAll();
		Host.Frame();
		Assert.Contains(Logs, l => l.Contains("pay index " + payIndex + ","));
		Assert.Equal(granted, PlayerPrefs.GetInt(key));
		Assert.False(popup.gameObject.activeSelf);
	}

	ChoujiangCtr Wheel()
	{
		ChoujiangCtr wheel = Make<ChoujiangCtr>(null, w =>
		{
			w.Gifts = new GameObject[8];
			for (int i = 0; i < 8; i++) { w.Gifts[i] = new GameObject("gift" + i); w.Gifts[i].AddComponent<UITexture>(); }
			w.WatchVideoBtn = new GameObject("watch").AddComponent<UIButton>();
			w.ChouJiangBtn = new GameObject("spin").AddComponent<UIButton>();
			w.cjNumber = new GameObject("number").AddComponent<UILabel>();
		});
		// One frame runs the wheel's start logic before any spin.
		Host.Frame();
		return wheel;
	}

	[Fact]
	public void FirstSpinGrantsThreeThousandMoneyAndSpendsTheSpin()
	{
		ChoujiangCtr wheel = Wheel();
		// With no CJnumber stored, one spin is available. Spinning drops the label to 0 and locks
		// the button until the wheel stops.
		wheel.ChouJiangBegin();
		Assert.Equal("0", wheel.cjNumber.text);
		Assert.False(wheel.ChouJiangBtn.enabled);
		// 7 s covers the whole spin.
		Host.Run(7);
		Assert.Equal(3000, PlayerPrefs.GetInt("Money"));
		Assert.True(ui.m_getGoodsPanel.activeSelf);
		Assert.Equal("3000", ui.m_goodsCounts[0].text);
		Assert.True(wheel.ChouJiangBtn.enabled && wheel.WatchVideoBtn.enabled);
		wheel.closeChoujiangUI();
		// Closing writes the spent count back as the string 0.
		Assert.Equal("0", PlayerPrefs.GetString("CJnumber"));
	}

	[Fact]
	public void NoSpinLeftShowsTheMessageAndSpendsNothing()
	{
		// A stored 0 means no spin is left.
		PlayerPrefs.SetString("CJnumber", "0");
		ChoujiangCtr wheel = Wheel();
		wheel.ChouJiangBegin();
		Host.Run(7);
		Assert.True(ui.m_messagePanel.activeSelf);
		Assert.Equal("抽奖次数不足", ui.m_messageLabel.text);
		Assert.Equal("0", wheel.cjNumber.text);
		Assert.True(wheel.ChouJiangBtn.enabled);
		Assert.Equal(0, PlayerPrefs.GetInt("Money"));
		Assert.False(ui.m_getGoodsPanel.activeSelf);
	}
}
