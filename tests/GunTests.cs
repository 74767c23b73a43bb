/*
 * Drives the showcase gun into and out of a slot, checks the spin it gets while shown, and covers
 * the get-gun guide that swaps cameras to present a gun. Gun builds the object with a RotateGun, a
 * group 0 tween holding the way back, and a group 1 tween to SlotPos over 0.5 s. doLeft and
 * doRight move by tween and the Direct variants jump at once. The bool argument switches the spin
 * on or off.
 */
using UnityEngine;
using Xunit;

public class GunTests : EngineTest
{
	static readonly Vector3 SlotPos = new Vector3(0, 2, 0);

	// A showcase gun: a group 0 tween (the way back) and a group 1 tween into a slot.
	static MoveGun Gun(out Transform slot)
	{
		GameObject go = new GameObject("gun");
		go.AddComponent<RotateGun>();
		TweenPosition back = go.AddComponent<TweenPosition>();
		back.from = new Vector3(5, 0, 0);
		TweenPosition to = go.AddComponent<TweenPosition>();
		to.tweenGroup = 1;
		to.to = SlotPos;
		to.duration = 0.5f;
		slot = new GameObject("slot").transform;
		return go.AddComponent<MoveGun>();
	}

	[Fact]
	public void MovedGunTurnsWithTheSwipeAndEasesOff()
	{
		// EasyTouch is created so the swipe input below reaches the gun.
		new GameObject("touch").AddComponent<EasyTouch>();
		Transform slot;
		MoveGun gun = Gun(out slot);
		Host.Frame();
		gun.doLeft(1, slot, true);
		// 0.6 s outlasts the 0.5 s tween, so the gun has landed in the slot.
		Host.Run(0.6f);
		Assert.Equal(slot, gun.transform.parent);
		Assert.Equal(SlotPos, gun.transform.localPosition);
		Host.SetMouse(new Vector3(200, 100, 0), true);
		Host.Frame();
		Host.SetMouse(new Vector3(190, 100, 0), true);
		Host.Frame();
		// The angle is read after the first step of the drag, so only the later 30-pixel move is
		// measured.
		float y = gun.transform.eulerAngles.y;
		Host.SetMouse(new Vector3(160, 100, 0), true);
		Host.Frame();
		// Moving 30 pixels left turns the gun 30 degrees up in y.
		Assert.Equal(y + 30, gun.transform.eulerAngles.y, 2);
		Host.SetMouse(new Vector3(160, 100, 0), false);
		Host.Frame();
		// The release frame adds 27 degrees of eased swing plus the 0.5 degrees the spin adds each
		// frame.
		Assert.Equal(y + 30 + 27 + 0.5f, gun.transform.eulerAngles.y, 2);
	}

	[Fact]
	public void DoRightBeforeStartMovesTheGunAndSwitchesItOn()
	{
		Transform slot;
		MoveGun gun = Gun(out slot);
		// Called before any Frame, so before the gun's start logic has run.
		gun.doRight(1, slot, true);
		Host.Run(0.6f);
		Assert.Equal(slot, gun.transform.parent);
		Assert.Equal(SlotPos, gun.transform.localPosition);
		float y = gun.transform.eulerAngles.y;
		Host.Frame();
		// One frame of spin adds 0.5 degrees.
		Assert.Equal(y + 0.5f, gun.transform.eulerAngles.y, 3);
	}

	[Fact]
	public void DirectMoveJumpsAndSwitchingOffRestoresTheRotation()
	{
		Transform slot;
		MoveGun gun = Gun(out slot);
		Host.Frame();
		gun.doRightDirect(1, slot, true);
		// No waiting is needed: the direct move places the gun at once.
		Assert.Equal(SlotPos, gun.transform.localPosition);
		Host.Run(1);
		Assert.NotEqual(0, gun.transform.eulerAngles.y, 1);
		// Switching off with no slot drops the parent and returns the gun to the origin with a y
		// rotation of 0.
		gun.doLeftDirect(0, null, false);
		Host.Frame();
		Assert.Null(gun.transform.parent);
		Assert.Equal(Vector3.zero, gun.transform.position);
		Assert.Equal(0, gun.transform.eulerAngles.y, 3);
		MoveGun early = Gun(out slot);
		early.transform.eulerAngles = new Vector3(0, 40, 0);
		// A gun switched off before its first frame keeps the 40 degrees it was given and does not
		// spin.
		early.doLeftDirect(1, slot, false);
		Host.Run(1);
		Assert.Equal(40, early.transform.eulerAngles.y, 3);
	}

	[Fact]
	public void GetGunShowsTheGunAndBackRestoresTheView()
	{
		GameObject[] guns = { new GameObject("g0"), new GameObject("g1") };
		GameObject effect = new GameObject("fx");
		effect.SetActive(false);
		ShowGunControl control = Make<ShowGunControl>("control", c => { c.m_guns = guns; c.m_numLabel = new GameObject("num").AddComponent<UILabel>(); c.m_sucEffect = effect; });
		Camera falseCam = new GameObject("false").AddComponent<Camera>();
		Camera trueCam = new GameObject("true").AddComponent<Camera>();
		trueCam.gameObject.SetActive(false);
		GameObject show = new GameObject("show");
		show.SetActive(false);
		bool ended = false;
		GuideGetGun guide = Make<GuideGetGun>("guide", g => { g.m_control = control; g.m_falseCamera = falseCam; g.m_trueCamera = trueCam; g.m_gunShow = show; g.m_endCallBack = () => ended = true; });
		// The guide starts inactive; showInfo activates it itself.
		guide.gameObject.SetActive(false);
		guide.showInfo(1, 3);
		Assert.True(guide.gameObject.activeSelf && show.activeSelf && effect.activeSelf && guns[1].activeSelf && trueCam.gameObject.activeSelf);
		Assert.False(guns[0].activeSelf || falseCam.gameObject.activeSelf);
		Assert.Equal("3", control.m_numLabel.text);
		Assert.Equal(10, trueCam.depth);
		// back reverses every swap and calls m_endCallBack.
		guide.back();
		Assert.True(ended && falseCam.gameObject.activeSelf);
		Assert.False(show.activeSelf || trueCam.gameObject.activeSelf || guide.gameObject.activeSelf);
	}
}
