/*
 * Tests game modes, the mode and unlock UI, the cash and remove-ad purchases, the result reward,
 * the daily panel, the car records, the background music and the city loading. Each test builds
 * its GameObjects and wires their fields by hand, then drives frames with EngineLoop.Step and Run.
 * EngineLoop.Reset stands for a restart, so any value asserted after it is one that was kept.
 * SDKManager.paidForTests decides whether a bill is paid (true) or refused (false), and
 * SDKManager.noRewardAdForTests hides the reward ad.
 */
using System;
using System.Collections.Generic;
using System.IO;
using DarkTonic.MasterAudio;
using GameDataEditor;
using milaTor.Widget;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

// Modes, shop and saved data. The engine's log is caught so that a frame's "Error:" fails
// the test and the loads and playlists that only log can be counted.
public class ModesShopDataTests : GameTest, IDisposable
{
	/// <summary>
	/// Collects everything written to Console during one test. CountOf searches it, and Dispose
	/// checks it for "Error:".
	/// </summary>
	readonly StringWriter log = new StringWriter();
	/// <summary>
	/// Captured when the instance is built, so Dispose can put back the real output. Otherwise the
	/// next test's output would still go into this instance's writer.
	/// </summary>
	readonly TextWriter console = Console.Out;

	/// <summary>
	/// xUnit builds a new instance for every test, so these static switches and the played-sound
	/// list are cleared before each test runs.
	/// </summary>
	public ModesShopDataTests()
	{
		SDKManager.paidForTests = false;
		SDKManager.noRewardAdForTests = false;
		CityScene.hasLoadCity = false;
		MasterAudio.PlayedSounds.Clear();
		Console.SetOut(log);
	}

	/// <summary>
	/// Cleanup runs before the assertion, so the console and the switches are restored even when a
	/// logged "Error:" makes the assertion throw.
	/// </summary>
	void IDisposable.Dispose()
	{
		Console.SetOut(console);
		SDKManager.paidForTests = false;
		SDKManager.noRewardAdForTests = false;
		// An explicit interface implementation cannot be called by its bare name, so this call
		// goes to a Dispose reachable on the class, not back into this method.
		Dispose();
		Assert.DoesNotContain("Error:", log.ToString());
	}

	/// <summary>
	/// Counts every occurrence of line, overlapping ones included, because each search restarts one
	/// character past the last hit. For example, "aa" in "aaa" is found at 0 and at 1, which gives
	/// 2.
	/// </summary>
	int CountOf(string line)
	{
		int n = 0;
		for (int i = log.ToString().IndexOf(line); i >= 0; i = log.ToString().IndexOf(line, i + 1))
			n++;
		return n;
	}

	/// <summary>
	/// Creates a named GameObject, optionally under parent without keeping world position, and
	/// returns the new component of type T.
	/// </summary>
	static T Make<T>(string name, Transform parent = null) where T : Component
	{
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.SetParent(parent, false);
		return go.AddComponent<T>();
	}

	/// <summary>
	/// The active flag lets a test set the state it expects the code to change, so a passing check
	/// proves the change happened.
	/// </summary>
	static GameObject Obj(string name, Transform parent = null, bool active = true)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.SetParent(parent, false);
		go.SetActive(active);
		return go;
	}

	/// <summary>
	/// A Text component already holding text. Tests use a placeholder here to see whether the code
	/// overwrote it.
	/// </summary>
	static Text Label(string name, Transform parent = null, string text = "")
	{
		Text t = Make<Text>(name, parent);
		t.text = text;
		return t;
	}

	/// <summary>
	/// The bool result of TryGetCustom is ignored, so the returned r is whatever the out parameter
	/// received.
	/// </summary>
	static T Record<T>(string key) where T : IGDEData, new()
	{
		T r;
		Main.Sington().GetGameDate().TryGetCustom(key, out r);
		return r;
	}

	static int Coins { get { return Main.Sington().GetUserData().coin; } }

	/// <summary>
	/// Joins the record keys with commas in list order, so the shipped paints read
	/// "paint_red,paint_blue". An empty list gives an empty string.
	/// </summary>
	static string Keys<T>(List<T> list) where T : IGDEData
	{
		return string.Join(",", list.ConvertAll(x => x.Key));
	}

	// 19. Modes
	[Theory]
	[InlineData(ModeTypes.LevelMode, 0)]
	[InlineData(ModeTypes.FreeMode1, 36)]
	[InlineData(ModeTypes.FreeMode2, 72)]
	public void ChosenModePersistsAcrossRestartWithItsShippedData(ModeTypes mode, int unlockStar)
	{
		ModeInfo.GetSington().nowModeType = mode;
		EngineLoop.Reset();
		// The test expects setting (ModeTypes)7 to leave the restored mode unchanged.
		ModeInfo.GetSington().nowModeType = (ModeTypes)7;
		Assert.Equal(mode, ModeInfo.GetSington().nowModeType);
		Assert.Equal(mode.ToString(), ModeInfo.GetSington().nowModeData.modeName);
		Assert.Equal(unlockStar, ModeInfo.GetSington().nowModeData.unlockStar);
		// After 5 is written under the "ModeTypes" key, the test expects the current mode to read
		// LevelMode.
		PlayerPrefs.SetInt("ModeTypes", 5);
		Assert.Equal(ModeTypes.LevelMode, ModeInfo.GetSington().nowModeType);
	}

	/// <summary>
	/// The pose is stored under the mode current at the time of the call. FreeMode2 therefore reads
	/// Vector3.zero, and FreeMode1 gets its pose back after the restart.
	/// </summary>
	[Fact]
	public void CarPoseIsStoredPerModeAndKeptAfterRestart()
	{
		ModeInfo info = ModeInfo.GetSington();
		info.nowModeType = ModeTypes.FreeMode1;
		info.StoreCarPosition(new Vector3(1, 2, 3), new Vector3(0, 90, 0));
		info.nowModeType = ModeTypes.FreeMode2;
		Assert.Equal(Vector3.zero, info.oldCarPosition());
		EngineLoop.Reset();
		info = ModeInfo.GetSington();
		info.nowModeType = ModeTypes.FreeMode1;
		Assert.Equal(new Vector3(1, 2, 3), info.oldCarPosition());
		Assert.Equal(new Vector3(0, 90, 0), info.oldCarAngle());
	}

	/// <summary>
	/// With the shipped saves, stars add up to 20. Setting level 64 to 3 stars raises the total to
	/// 23.
	/// </summary>
	[Fact]
	public void UnlockAndStarsComeFromSavedData()
	{
		ModeInfo info = ModeInfo.GetSington();
		Assert.False(info.UnlockFreeMode());
		info.GetModeData(ModeTypes.FreeMode1).unlock = true;
		EngineLoop.Reset();
		info = ModeInfo.GetSington();
		Assert.True(info.UnlockFreeMode());
		Assert.False(info.UnlockFreeMode(ModeTypes.FreeMode2));
		// An unknown mode has no mode data, so the lookup throws NullReferenceException.
		Assert.Throws<NullReferenceException>(() => info.UnlockFreeMode((ModeTypes)9));
		Assert.Equal(20, info.NowStarNumber());
		Main.Sington().GetNowLevelData(64).nowStars = 3;
		Assert.Equal(23, info.NowStarNumber());
	}

	[Fact]
	public void CopyDataWritesModeAndFuelUnderTheNewNames()
	{
		ModeData shipped = ModeInfo.GetSington().modeDatas;
		shipped.modes[1].unlock = true;
		shipped.modes[1].oilData.nowOil = 40f;
		shipped.modes[1].oldPosition = new Vector3(5, 0, 0);
		// The copy starts with "Old" names so the test can check afterwards that no key built from
		// an old name was written.
		ModeData copy = new ModeData { modes = new ModeItem[3] };
		for (int i = 0; i < 3; i++)
			copy.modes[i] = new ModeItem { modeName = "Old" + i, oilData = new OilData { oilName = "OldOil" + i } };
		// The copy is expected to take both the values and the names from shipped. Mode 1 becomes
		// "FreeMode1", and its fuel becomes "Oil_1" with 40.
		copy.CopyData(shipped);
		ModeItem m = copy.modes[1];
		Assert.Equal("FreeMode1", m.modeName);
		Assert.Equal(ModeTypes.FreeMode1, m.ModeTye);
		Assert.True(m.unlock);
		Assert.Equal(new Vector3(5, 0, 0), m.oldPosition);
		Assert.Equal("Oil_1", m.oilData.oilName);
		Assert.Equal(40f, m.oilData.nowOil);
		Assert.Equal(36, m.unlockStar);
		Assert.False(PlayerPrefs.HasKey("Old1unlock"));
		Assert.False(PlayerPrefs.HasKey("OldOil1_nowOil"));
		// With a one-entry source and a three-entry target, the copy indexes past the source and
		// throws IndexOutOfRangeException.
		Assert.Throws<IndexOutOfRangeException>(() => copy.CopyData(new ModeData { modes = new[] { shipped.modes[0] } }));
	}

	// 20. ModeUI
	[Theory]
	[InlineData(ModeTypes.LevelMode, true)]
	[InlineData(ModeTypes.FreeMode2, false)]
	public void ModeUIShowsTheUIOfTheMode(ModeTypes mode, bool levelUI)
	{
		ModeInfo.GetSington().nowModeType = mode;
		ModeUI ui = Make<ModeUI>("ModeUI");
		// Each bar starts in the opposite state to the expected one, so the test proves that the
		// first frame switches both groups.
		ui.LevelModeUI = new[] { Obj("LevelBar", ui.transform, !levelUI) };
		ui.FreeModeUI = new[] { Obj("FreeBar", ui.transform, levelUI), Obj("OilBar", ui.transform, levelUI) };
		EngineLoop.Step(0.02f);
		Assert.Equal(levelUI, ui.LevelModeUI[0].activeSelf);
		Assert.Equal(!levelUI, ui.FreeModeUI[0].activeSelf);
		Assert.Equal(!levelUI, ui.FreeModeUI[1].activeSelf);
	}

	// 21. FreeModeLockInfo
	static FreeModeLockInfo LockInfo(Transform parent = null)
	{
		// Every label and object is a child of the lock info, so BuyPanel can nest it under the
		// panel.
		FreeModeLockInfo info = Make<FreeModeLockInfo>("LockInfo", parent);
		info.destStarNumber = new[] { Label("DestStars", info.transform) };
		info.nowStarNumber = new[] { Label("NowStars", info.transform) };
		info.nowAndDestStarNumber = new[] { Label("Stars", info.transform) };
		info.StarNumberShowObj = Obj("StarNumber", info.transform);
		info.UnlockTipObj = Obj("UnlockTip", info.transform);
		return info;
	}

	/// <summary>
	/// The star texts come from 20 current and 36 target stars in every case. The tip shows only
	/// when the mode is unlocked but not yet entered. The star count shows only while the mode is
	/// locked.
	/// </summary>
	[Theory]
	[InlineData(false, false, false, true)]
	[InlineData(true, false, true, false)]
	[InlineData(true, true, false, false)]
	public void LockInfoShowsStarsAndTheTipOfTheState(bool unlocked, bool entered, bool tip, bool stars)
	{
		ModeInfo.GetSington().GetModeData(ModeTypes.FreeMode1).unlock = unlocked;
		ModeInfo.GetSington().GetModeData(ModeTypes.FreeMode1).haveEnteredFreeMode = entered;
		FreeModeLockInfo info = LockInfo();
		EngineLoop.Step(0.02f);
		Assert.Equal("<color=yellow>20</color>/36", info.nowAndDestStarNumber[0].text);
		Assert.Equal("36", info.destStarNumber[0].text);
		Assert.Equal("20", info.nowStarNumber[0].text);
		Assert.Equal(tip, info.UnlockTipObj.activeSelf);
		Assert.Equal(stars, info.StarNumberShowObj.activeSelf);
	}

	// 22. ModeBuyPanel
	ModeBuyPanel BuyPanel()
	{
		// The panel needs a UITween and its own lock info. FreeModeUnlockTargetText shares the
		// lock info's destination label.
		GameObject panel = Obj("FreeModePanel");
		panel.AddComponent<UITween>();
		FreeModeLockInfo info = LockInfo(panel.transform);
		ModeBuyPanel buy = panel.AddComponent<ModeBuyPanel>();
		buy.priceText = Label("Price", panel.transform);
		buy.usdBuyButton = Make<Button>("UsdBuy", panel.transform);
		// The "__" placeholder stays after the first frame. The test expects it to be replaced
		// within about half a second.
		buy.FreeModeUnlockWay1Text = Label("Way1", panel.transform, "__ stars: collect __");
		buy.FreeModeUnlockTargetText = info.destStarNumber[0];
		buy.watchadButton = Make<RewardWatchAdButton>("WatchAd", panel.transform);
		buy.M_FreeModeLockInfo = info;
		buy.buySucceedEvent = new UnityEvent();
		return buy;
	}

	[Fact]
	public void BuyPanelShowsPriceAndUnlocksByAdWhileTheBillIsRefused()
	{
		ModeBuyPanel buy = BuyPanel();
		EngineLoop.Step(0.1f);
		Assert.Equal("$0.99", buy.priceText.text);
		Assert.Equal("__ stars: collect __", buy.FreeModeUnlockWay1Text.text);
		EngineLoop.Run(0.5f, 0.1f);
		Assert.Equal("36 stars: collect 36", buy.FreeModeUnlockWay1Text.text);
		// With paidForTests false, the bill is refused: the mode stays locked and the panel stays
		// open.
		buy.usdBuyButton.onClick.Invoke();
		Assert.False(ModeInfo.GetSington().UnlockFreeMode());
		Assert.True(buy.gameObject.activeSelf);
		// A watched ad unlocks the mode and closes the panel, but it leaves interstitial ads
		// switched on.
		buy.watchadButton.OnClick();
		Assert.True(ModeInfo.GetSington().UnlockFreeMode());
		Assert.False(buy.gameObject.activeSelf);
		Assert.True(buy.M_FreeModeLockInfo.UnlockTipObj.activeSelf);
		Assert.False(buy.M_FreeModeLockInfo.StarNumberShowObj.activeSelf);
		Assert.True(SDKManager.Instance().isAdmobInterstitialOpen);
	}

	/// <summary>
	/// A paid purchase also switches off interstitial ads and fires buySucceedEvent exactly once.
	/// </summary>
	[Fact]
	public void PaidModePurchaseUnlocksClosesAdsAndTellsTheEvent()
	{
		ModeBuyPanel buy = BuyPanel();
		int told = 0;
		buy.buySucceedEvent.AddListener(() => told++);
		EngineLoop.Step(0.1f);
		SDKManager.paidForTests = true;
		buy.usdBuyButton.onClick.Invoke();
		Assert.True(ModeInfo.GetSington().UnlockFreeMode());
		Assert.False(buy.gameObject.activeSelf);
		Assert.True(buy.M_FreeModeLockInfo.UnlockTipObj.activeSelf);
		Assert.False(SDKManager.Instance().isAdmobInterstitialOpen);
		Assert.Equal(1, told);
	}

	// 23. BuyCashButton
	static BuyCashButton CashButton(bool removeAd)
	{
		// hotFlag starts inactive, so the check that it is active shows FillInfo switched it on
		// for this record.
		BuyCashButton b = Make<BuyCashButton>("CashButton");
		b.removeAd = removeAd;
		b.icon = Make<Image>("Icon", b.transform);
		b.coinText = Label("Coin", b.transform);
		b.priceText = Label("Price", b.transform);
		b.hotFlag = Obj("Hot", b.transform, false);
		return b;
	}

	[Fact]
	public void CashButtonShowsTheShopRecordAndItsBuyIsRefused()
	{
		BuyCashButton b = CashButton(false);
		EngineLoop.Step(0.02f);
		// FillInfo names the button after the record key and fills the sprite, coins (1000) and
		// price ($0.99) from shop_coin_1.
		b.FillInfo(Record<GDEShopData>("shop_coin_1"));
		Assert.Equal("shop_coin_1", b.gameObject.name);
		Assert.Equal("coin_1", b.icon.sprite.name);
		Assert.Equal("1000", b.coinText.text);
		Assert.Equal("$0.99", b.priceText.text);
		Assert.True(b.hotFlag.activeSelf);
		b.ClickBuy();
		Assert.Equal(0, Coins);
		Assert.False(Record<GDEUnLockItemData>("unlock_coin_1").isunlock);
		// With an empty icon field, the expected sprite is "coin_first_1" instead of "coin_1".
		Record<GDEShopData>("shop_coin_1").icon = "";
		b.FillInfo(Record<GDEShopData>("shop_coin_1"));
		Assert.Equal("coin_first_1", b.icon.sprite.name);
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void PaidCashPurchaseEarnsCoinsAndDeliversTheItem(bool removeAd)
	{
		BuyCashButton b = CashButton(removeAd);
		EngineLoop.Step(0.02f);
		b.FillInfo(Record<GDEShopData>("shop_coin_1"));
		SDKManager.paidForTests = true;
		b.ClickBuy();
		// The restart comes before the checks, so the 1000 coins and the unlocked item must have
		// been saved. Interstitials close only when the button is set to removeAd.
		EngineLoop.Reset();
		Assert.Equal(1000, Coins);
		Assert.True(Record<GDEUnLockItemData>("unlock_coin_1").isunlock);
		Assert.Equal(!removeAd, SDKManager.Instance().isAdmobInterstitialOpen);
	}

	// 24. Remove ads
	static UsdRemoveADButton RemoveAdScene(out open_dialog_1 open)
	{
		// The opener and the buy button share one dialog and one background animator, so opening
		// through one is visible to the other.
		GameObject dialog = Obj("RemoveAdDialog");
		dialog.AddComponent<UITween>();
		Animator bg = Make<Animator>("BG", dialog.transform);
		UsdRemoveADButton buy = Make<UsdRemoveADButton>("Buy", dialog.transform);
		buy.dialog = dialog;
		buy.dialog_BG = bg;
		open = Make<open_dialog_1>("RemoveAdButton");
		open.dialog = dialog;
		open.dialog_BG = bg;
		return buy;
	}

	[Fact]
	public void RemoveAdDialogOpensRefusesTheBillAndCloses()
	{
		open_dialog_1 open;
		UsdRemoveADButton buy = RemoveAdScene(out open);
		EngineLoop.Step(0.02f);
		Assert.False(buy.dialog.activeSelf);
		open.onClick();
		Assert.True(buy.dialog.activeSelf);
		// Opening sets the animator's "play" flag and switches it to unscaled time.
		Assert.True(buy.dialog_BG.GetBool("play"));
		Assert.Equal(AnimatorUpdateMode.UnscaledTime, buy.dialog_BG.updateMode);
		buy.OnPointerUp(new PointerEventData());
		Assert.Equal(0, Coins);
		Assert.Equal(0, PlayerPrefs.GetInt("RemoveLargeHouseAD", 0));
		buy.Close();
		Assert.False(buy.dialog_BG.GetBool("play"));
		// After Close, the dialog is still active at 0.9 s and hidden by 1.1 s.
		EngineLoop.Run(0.9f, 0.1f);
		Assert.True(buy.dialog.activeSelf);
		EngineLoop.Run(0.2f, 0.1f);
		Assert.False(buy.dialog.activeSelf);
		Assert.True(open.gameObject.activeSelf);
		// Once interstitials are closed for good, the opener hides itself on the next frame.
		SDKManager.Instance().CloseAdMobeInterstitialAllTheTime();
		EngineLoop.Step(0.02f);
		Assert.False(open.gameObject.activeSelf);
	}

	/// <summary>
	/// The purchase pays 1000 coins, sets RemoveLargeHouseAD to 1 and closes the dialog only while
	/// interstitials are still on. Otherwise nothing changes and the dialog stays open.
	/// </summary>
	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void PaidRemoveAdBuysOnlyWhileInterstitialsAreOn(bool interstitialOn)
	{
		open_dialog_1 open;
		UsdRemoveADButton buy = RemoveAdScene(out open);
		EngineLoop.Step(0.02f);
		open.onClick();
		if (!interstitialOn)
			SDKManager.Instance().CloseAdMobeInterstitialAllTheTime();
		SDKManager.paidForTests = true;
		buy.OnPointerUp(new PointerEventData());
		EngineLoop.Run(1.1f, 0.1f);
		Assert.Equal(interstitialOn ? 1000 : 0, Coins);
		Assert.Equal(interstitialOn ? 1 : 0, PlayerPrefs.GetInt("RemoveLargeHouseAD", 0));
		Assert.Equal(!interstitialOn, buy.dialog.activeSelf);
	}

	// 25. AdditionResultReward
	static ResultInfoDetail Detail(string name, Transform parent)
	{
		// The type is TotalReward, so ShowInfo with that type writes into valueText.
		ResultInfoDetail d = Make<ResultInfoDetail>(name, parent);
		d.type = ResultInfoDetailType.TotalReward;
		d.valueText = d.gameObject.AddComponent<Text>();
		return d;
	}

	static AdditionResultReward Reward()
	{
		// The left and right tweens are found by name under the reward, so leftTweenId and
		// rightTweenId must match the object names.
		AdditionResultReward r = Make<AdditionResultReward>("ResultReward");
		r.leftTweenId = "Left";
		r.rightTweenId = "Right";
		Obj("Left", r.transform, false).AddComponent<UITween>();
		Obj("Right", r.transform, false).AddComponent<UITween>();
		r.hideInNoAvaliableItems.Add(Obj("BonusItem", r.transform));
		r.tweenList = Make<UITweenList>("Tweens", r.transform);
		r.tweenList.tweens.Add(Make<UITween>("Title", r.tweenList.transform));
		r.normalTotalInfoDetail = Detail("Normal", r.transform);
		r.additionRewardTotalInfoDetail = Detail("Addition", r.transform);
		r.additionRewardResponse = Make<RewardResponses>("Response", r.transform);
		return r;
	}

	/// <summary>
	/// The left side always shows. With a reward ad ready, the right side and the bonus item show
	/// and the finish callback waits. Without one, the callback runs and "GetReward" plays within
	/// 1.5 s.
	/// </summary>
	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void ResultRewardShowsBothSidesOnlyWithAnAdReady(bool adReady)
	{
		SDKManager.noRewardAdForTests = !adReady;
		AdditionResultReward r = Reward();
		EngineLoop.Step(0.02f);
		bool finished = false;
		r.DetectShowCondition();
		r.Show(() => finished = true);
		EngineLoop.Run(1.5f, 0.1f);
		Assert.True(r.transform.Find("Left").gameObject.activeSelf);
		Assert.Equal(adReady, r.transform.Find("Right").gameObject.activeSelf);
		Assert.Equal(adReady, r.hideInNoAvaliableItems[0].activeSelf);
		Assert.Equal(!adReady, finished);
		Assert.Equal(!adReady, MasterAudio.PlayedSounds.Contains("GetReward"));
	}

	/// <summary>
	/// ShowInfo with 10 and 2 shows 20 as the normal total. Without the animation and with
	/// multiplier 1, the bonus reads "40", targetReward is 20 and 20 coins are paid. With the
	/// animation and multiplier 2, the bonus reads "20", targetReward is 0 and 40 coins are paid.
	/// </summary>
	[Theory]
	[InlineData(false, 1, "40", 20, 20)]
	[InlineData(true, 2, "20", 0, 40)]
	public void AdditionRewardShowsAndPaysAfterItsDelay(bool anim, int multi, string bonus, int target, int coins)
	{
		AdditionResultReward r = Reward();
		r.showRewardNumberAnim = anim;
		r.additionMulti = multi;
		EngineLoop.Step(0.02f);
		r.ShowInfo(ResultInfoDetailType.TotalReward, 10, 2);
		Assert.Equal("20", r.normalTotalInfoDetail.valueText.text);
		Assert.Equal(bonus, r.additionRewardTotalInfoDetail.valueText.text);
		Assert.Equal(target, r.targetReward);
		// The coins arrive only after the 0.5 s delay: none at 0.4 s, all of them by 0.6 s.
		r.GetAdditionReward(0.5f);
		EngineLoop.Run(0.4f, 0.1f);
		Assert.Equal(0, Coins);
		EngineLoop.Run(0.2f, 0.1f);
		Assert.Equal(coins, Coins);
	}

	/// <summary>
	/// With timeScale 0, the sound plays at once and the callback still arrives between 1.2 and 1.4
	/// s, so paused scaled time does not stop this delay.
	/// </summary>
	[Fact]
	public void FinishPlaysAtOnceAndCallsBackAfterTheDelayWhilePaused()
	{
		AdditionResultReward r = Reward();
		EngineLoop.Step(0.02f);
		Time.timeScale = 0f;
		bool finished = false;
		r.Show(() => finished = true);
		Assert.Contains("GetReward", MasterAudio.PlayedSounds);
		EngineLoop.Run(1.2f, 0.1f);
		Assert.False(finished);
		EngineLoop.Run(0.2f, 0.1f);
		Assert.True(finished);
	}

	// 26. DailyBtn
	static DailyBtn Launch()
	{
		EngineLoop.Reset();
		DailyBtn btn = Make<DailyBtn>("DailyBtn");
		EngineLoop.Step(0.02f);
		return btn;
	}

	/// <summary>
	/// The panel counts as open while WidgetManager returns a widget for DailyPanel.
	/// </summary>
	static bool DailyOpen { get { return WidgetManager.Instance.GetWidget(WidgetName.DailyPanel) != null; } }

	[Fact]
	public void DailyPanelOpensOnceOnTheFirstStartOfEachDay()
	{
		Launch();
		Assert.True(DailyOpen);
		EngineLoop.Step(0.02f);
		Assert.Equal(1, WidgetManager.Instance.nowStackSize);
		Assert.Equal(DateTime.Now.DayOfYear, PlayerPrefs.GetInt("oldDailyDayNumber"));
		// A second launch on the same day is expected not to open the panel, because the saved day
		// number already matches.
		Launch();
		Assert.False(DailyOpen);
		// DayOfYear % 365 + 1 never equals today's number: day 10 gives 11, day 365 gives 1 and
		// day 366 gives 2.
		PlayerPrefs.SetInt("oldDailyDayNumber", DateTime.Now.DayOfYear % 365 + 1);
		Launch();
		Assert.True(DailyOpen);
		Assert.Equal(DateTime.Now.DayOfYear, PlayerPrefs.GetInt("oldDailyDayNumber"));
	}

	/// <summary>
	/// The first click closes the open panel and empties the stack. With a shop panel open, a click
	/// replaces it, leaving one widget and no ShopPanle object.
	/// </summary>
	[Fact]
	public void DailyClickClosesTheOpenPanelAndReplacesAnother()
	{
		DailyBtn btn = Launch();
		btn.DailyClick();
		Assert.Equal(0, WidgetManager.Instance.nowStackSize);
		WidgetManager.Instance.Push(WidgetName.ShopPanle, true, true, false, false, true);
		btn.DailyClick();
		EngineLoop.Step(0.02f);
		Assert.Equal(1, WidgetManager.Instance.nowStackSize);
		Assert.True(DailyOpen);
		Assert.Null(GameObject.Find("ShopPanle"));
	}

	// 27. GDECarData
	[Fact]
	public void CarDataSavesChangesAndResetsToTheShippedDefaults()
	{
		// The shipped car_1 has speed 10, the player "Pilot", paint_red as its current paint and
		// two paints in its list.
		GDECarData car = Record<GDECarData>("car_1");
		Assert.Equal(10f, car.speed);
		Assert.Equal("Pilot", car.playerName);
		Assert.Equal("unlock_car_1", car.unLockItem.Key);
		Assert.Equal("paint_red", car.nowpaint.Key);
		Assert.Equal("paint_red,paint_blue", Keys(car.paint_list));
		car.speed = 12f;
		car.playerName = "Ace";
		car.nowpaint = Record<GDEItemData>("paint_blue");
		car.paint_list.RemoveAt(0);
		// Set_paint_list is called after RemoveAt, so the shortened list is stored and comes back
		// after the restart.
		car.Set_paint_list();
		car.unLockItem.coin = 99;
		EngineLoop.Reset();
		car = Record<GDECarData>("car_1");
		Assert.Equal(12f, car.speed);
		Assert.Equal("Ace", car.playerName);
		Assert.Equal("paint_blue", car.nowpaint.Key);
		Assert.Equal("paint_blue", Keys(car.paint_list));
		Assert.Equal(99, car.unLockItem.coin);
		// Reset_speed restores the shipped 10 both in this object and in a freshly looked-up
		// record.
		car.Reset_speed();
		Assert.Equal(10f, car.speed);
		Assert.Equal(10f, Record<GDECarData>("car_1").speed);
		// ResetAll restores the name, the paint, the list and the nested unlock coin, both here
		// and in a fresh lookup.
		car.ResetAll();
		foreach (GDECarData c in new[] { car, Record<GDECarData>("car_1") })
		{
			Assert.Equal("Pilot", c.playerName);
			Assert.Equal("paint_red", c.nowpaint.Key);
			Assert.Equal("paint_red,paint_blue", Keys(c.paint_list));
			Assert.Equal(0, c.unLockItem.coin);
		}
	}

	// 28. BGMStayCtrl
	[Fact]
	public void BgmStartsItsPlaylistAMomentAfterStart()
	{
		// "Menu" stays for the first 0.05 s. "Cover" is playing by 0.15 s.
		MasterAudio.StartPlaylist("Menu");
		Make<BGMStayCtrl>("BGM");
		EngineLoop.Step(0.05f);
		Assert.Equal("Menu", MasterAudio.OnlyPlaylistController.PlaylistName);
		EngineLoop.Run(0.1f, 0.05f);
		Assert.Equal("Cover", MasterAudio.OnlyPlaylistController.PlaylistName);
		Assert.Equal(PlaylistController.PlaylistStates.Playing, MasterAudio.OnlyPlaylistController.PlaylistState);
		EngineLoop.Reset();
		Make<BGMStayCtrl>("BGM");
		EngineLoop.Run(0.2f, 0.05f);
		// The log is not cleared across Reset, so a count of 1 means a second BGMStayCtrl after
		// the restart did not start Cover again.
		Assert.Equal(1, CountOf("start playlist Cover"));
	}

	[Fact]
	public void BgmShowsToNextOnlyOnTheFirstTimeFlag()
	{
		// A flag of 1 shows the inactive ToNext once and is then saved as 2, so the second run
		// leaves ToNext hidden.
		PlayerPrefs.SetInt("FristTime", 1);
		for (int run = 0; run < 2; run++)
		{
			EngineLoop.Reset();
			GameObject toNext = Obj("ToNext", null, false);
			toNext.AddComponent<UITween>();
			Make<BGMStayCtrl>("BGM");
			EngineLoop.Step(0.02f);
			Assert.Equal(run == 0, toNext.activeSelf);
			Assert.Equal(2, PlayerPrefs.GetInt("FristTime", 0));
		}
	}

	// 29. CityScene
	[Theory]
	[InlineData(false, 1)]
	[InlineData(true, 0)]
	public void CityIsLoadedOnceUnlessASceneRootIsThere(bool sceneRoot, int loads)
	{
		// Without SceneRoot, City is loaded once across both starts. With SceneRoot, it is never
		// loaded. hasLoadCity ends up true either way.
		if (sceneRoot)
			Obj("SceneRoot");
		Make<CityScene>("CityScene");
		EngineLoop.Step(0.02f);
		EngineLoop.Reset();
		Make<CityScene>("CityScene");
		EngineLoop.Step(0.02f);
		Assert.Equal(loads, CountOf("load level additive City"));
		Assert.True(CityScene.hasLoadCity);
	}

	[Fact]
	public void CityPlaysItsAutoPlayTweensAfterAnIngameReload()
	{
		CityScene city = Make<CityScene>("CityUI");
		city.dontDestoy = true;
		city.isReloaded = true;
		city.uiTweenList = new List<UITween>();
		UITween title = Make<UITween>("Title", city.transform);
		title.autoPlay = true;
		UITween panel = Make<UITween>("Panel", city.transform);
		UITween late = Make<UITween>("Late", city.transform);
		late.autoPlay = true;
		late.gameObject.SetActive(false);
		// Only the active child tweens are collected, so the inactive Late is left out.
		city.GetUITweenList();
		Assert.Equal(new[] { title, panel }, city.uiTweenList);
		EngineLoop.Step(0.02f);
		title.gameObject.SetActive(false);
		panel.gameObject.SetActive(false);
		// After "Ingame" the hidden title stays hidden. After "ingame_3" and 0.5 s, only the
		// autoPlay tween in the list, the title, is shown again.
		Application.LoadLevel("Ingame");
		EngineLoop.Step(0.02f);
		Assert.False(title.gameObject.activeSelf);
		Application.LoadLevel("ingame_3");
		EngineLoop.Run(0.5f, 0.1f);
		Assert.True(title.gameObject.activeSelf);
		Assert.False(panel.gameObject.activeSelf);
		Assert.False(late.gameObject.activeSelf);
	}
}
