using System;
using System.Collections.Generic;
using CnControls;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;
using State = Helicopter.HelicoperState;

// Flight, damage and crash, dead zones, fuel in flight, refill over time, the fuel
// gauge and the refill canvas, in the level-mode "ingame" scene the host builds.
public class FlightFuelTests : GameTest
{
	const float Dt = 0.02f;

	// The ingame scene with the helicopter's effect prefabs set as its prefab sets them; flying
	// is the inspector's starting state.
	static IngameScene Scene(bool flying = false, float fuel = 100)
	{
		PlayerPrefs.SetFloat("Oil_0_nowOil", fuel);
		var s = IngameScene.Build();
		var heli = s.helicopter;
		heli.hitEffect = new GameObject("HitEffect");
		heli.fireEffct = new GameObject("FireEffect");
		heli.expoEffct = new GameObject("ExplodeEffect");
		heli.breakBodys = new[] { new GameObject("Blade"), new GameObject("Tail") };
		if (flying)
			heli.state = State.Fly;
		return s;
	}

	static void Press(MonoBehaviour button) { ((IPointerDownHandler)button).OnPointerDown(new PointerEventData()); }
	static void Release(MonoBehaviour button) { ((IPointerUpHandler)button).OnPointerUp(new PointerEventData()); }
	static float Fuel { get { return OilAdder.GetSington().OilPesent(); } }
	static int Lit(List<PropertyDisplayer> bar) { return bar.FindAll(p => p.gameObject.activeSelf).Count; }
	static Collider UpCollider(Helicopter heli) { return heli.body.Find("Up").GetComponent<Collider>(); }

	// The refill canvas as the gauge opens it on OnBuyOil.
	static OilAddCanvas OpenCanvas(IngameScene s)
	{
		s.gauge.OnBuyOil();
		EngineLoop.Run(0.2f, Dt);
		return Object.FindObjectOfType<OilAddCanvas>();
	}

	static GameObject Box(string name, Vector3 position, Vector3 size, bool trigger = false)
	{
		var obj = new GameObject(name);
		obj.transform.position = position;
		var box = obj.AddComponent<BoxCollider>();
		box.size = size;
		box.isTrigger = trigger;
		return obj;
	}

	[Fact]
	public void UpRampsPowerTakesOffClimbsStickFliesAndDownLands()
	{
		var s = Scene();
		var heli = s.helicopter;
		EngineLoop.Run(0.5f, Dt);
		int flew = 0, landed = 0;
		heli.OnFly += () => flew++;
		heli.OnLand += () => landed++;

		Press(s.up);
		EngineLoop.Run(5, Dt);
		Assert.Equal(State.Land, heli.state);
		Assert.InRange(heli.powerValue, 0.48f, 0.52f);
		EngineLoop.Run(5.1f, Dt);
		Assert.Equal(State.Fly, heli.state);
		Assert.Equal(1, flew);
		Assert.False(heli.rigibody.useGravity);
		Assert.True(UpCollider(heli).enabled);
		EngineLoop.Run(0.5f, Dt);
		Assert.InRange(heli.body.localPosition.y, 0.1f, 1);
		Assert.True(heli.transform.position.y > 3);

		CnInputManager.SetAxis("Vertical", 1);
		CnInputManager.SetAxis("Horizontal", 1);
		EngineLoop.Run(3, Dt);
		Assert.True(heli.transform.position.z > 10 && heli.transform.position.x > 10);
		Assert.InRange(heli.body.localEulerAngles.x, 10, 30);
		Assert.InRange(heli.body.localEulerAngles.z, 330, 350);

		Release(s.up);
		Assert.Equal(0, CnInputManager.GetAxis("LeftVertical"));
		CnInputManager.SetAxis("Vertical", 0);
		Press(s.down);
		EngineLoop.Run(8, Dt);
		Assert.Equal(State.Land, heli.state);
		Assert.True(landed > 0);
		Assert.True(heli.rigibody.useGravity);
		Assert.InRange(heli.transform.position.y, 0.45f, 0.55f);
	}

	// A tap lets go after 0.1 s; a button pressed while the other is held does nothing.
	[Fact]
	public void TapLetsGoAfterATenthOfASecondAndOneButtonHoldsAtATime()
	{
		var s = Scene();
		s.up.m_OnPointerDown();
		EngineLoop.Run(0.06f, Dt);
		Assert.Equal(1, CnInputManager.GetAxis("LeftVertical"));
		EngineLoop.Run(0.1f, Dt);
		Assert.Equal(0, CnInputManager.GetAxis("LeftVertical"));
		s.down.m_OnPointerDown();
		EngineLoop.Run(0.06f, Dt);
		Assert.Equal(-1, CnInputManager.GetAxis("LeftVertical"));
		EngineLoop.Run(0.1f, Dt);
		Assert.Equal(0, CnInputManager.GetAxis("LeftVertical"));

		Press(s.down);
		Press(s.up);
		Assert.Equal(-1, CnInputManager.GetAxis("LeftVertical"));
		Release(s.up);
		Press(s.up);
		Assert.Equal(1, CnInputManager.GetAxis("LeftVertical"));
	}

	// Set to Fly in the inspector it flies after 0.2 s; held up and forward it stops at maxHeight
	// and its speed stays near maxSpeed.
	[Fact]
	public void InspectorFlyStartsFlyingAndFlightStopsAtLimits()
	{
		var s = Scene(flying: true);
		var heli = s.helicopter;
		heli.maxHeight = 20;
		EngineLoop.Run(0.1f, Dt);
		Assert.Equal(0, heli.powerValue);
		EngineLoop.Run(0.2f, Dt);
		Assert.Equal(1, heli.powerValue);
		Assert.False(heli.rigibody.useGravity);
		Assert.True(UpCollider(heli).enabled);

		Press(s.up);
		CnInputManager.SetAxis("Vertical", 1);
		EngineLoop.Run(8, Dt);
		float z = heli.transform.position.z;
		EngineLoop.Run(1, Dt);
		Assert.InRange(heli.transform.position.y, 19.5f, 20.1f);
		// Capped at maxSpeed before the step's own push.
		Assert.InRange(heli.transform.position.z - z, 10, 10 + heli.forwardAcceleration * Dt);
	}

	// The drag stick's sideways axis strafes, or in easy mode yaws.
	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void SidewaysStickStrafesOrYawsInEasyMode(bool easy)
	{
		var s = Scene(flying: true);
		s.helicopter.isEasyMode = easy;
		EngineLoop.Run(0.3f, Dt);
		CnInputManager.SetAxis("Horizontal", 1);
		EngineLoop.Run(2, Dt);
		var t = s.helicopter.transform;
		Assert.Equal(easy, Math.Abs(t.position.x) < 1);
		Assert.Equal(easy, t.eulerAngles.y > 10);
	}

	// Flying up into a roof hits the upper colliders; the last hp makes it burn, spin and
	// break apart, and the run ends.
	[Theory]
	[InlineData("Untagged", 3, 2)]
	[InlineData("AirWall", 3, 3)]
	[InlineData("Untagged", 1, 0)]
	public void RoofHitCostsHpAndTheLastOneCrashes(string roofTag, int hp, int hpLeft)
	{
		var s = Scene(flying: true);
		var heli = s.helicopter;
		heli.hp = hp;
		int hits = 0;
		heli.OnHit += () => hits++;
		var fail = new GameObject("FailPanel").AddComponent<milaTor.Widget.UITween>();
		fail.gameObject.SetActive(false);
		s.rule.failTween = fail;
		Box("Roof", new Vector3(0, 6, 0), new Vector3(20, 1, 20)).tag = roofTag;
		Press(s.up);
		EngineLoop.Run(1.5f, Dt);
		Assert.Equal(hpLeft, heli.hp);
		Assert.Equal(hp - hpLeft, hits);
		Assert.Equal(hits > 0, GameObject.Find("HitEffect(Clone)") != null);
		if (hpLeft > 0)
		{
			Assert.Equal(State.Fly, heli.state);
			return;
		}
		Assert.Equal(State.Destroying, heli.state);
		Assert.NotNull(heli.body.Find("Center").Find("FireEffect(Clone)"));
		Assert.True(heli.body.localEulerAngles.y > 10);
		EngineLoop.Run(2, Dt);
		Assert.Equal(State.Destroy, heli.state);
		Assert.False(heli.gameObject.activeSelf);
		var part = GameObject.Find("Tail(Clone)");
		Assert.NotNull(part.GetComponent<Rigidbody>());
		Assert.True(part.GetComponent<MeshCollider>().convex);
		Assert.False(heli.isCanUse);
		Assert.True(fail.gameObject.activeSelf);
	}

	// A helicopter left tipped on the ground is destroyed once its landTime runs out: 3 s after
	// flying, at once if it never flew.
	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void TippedOnTheGroundIsDestroyedAfterLandTime(bool flew)
	{
		var s = Scene(flying: flew);
		var heli = s.helicopter;
		if (flew)
		{
			Press(s.down);
			EngineLoop.Run(0.5f, Dt);
			Release(s.down);
			Assert.Equal(State.Land, heli.state);
		}
		heli.transform.eulerAngles = new Vector3(0, 0, 90);
		EngineLoop.Run(flew ? 2.8f : 0.02f, Dt);
		Assert.Equal(flew ? State.Land : State.Destroy, heli.state);
		EngineLoop.Run(0.4f, Dt);
		Assert.Equal(State.Destroy, heli.state);
		Assert.False(s.helicopter.isCanUse);
	}

	// A dead zone ends the run when the ParkCube leaves or enters it, but not in the 5 s after the
	// zone starts or a level loads.
	[Fact]
	public void DeadZoneEndsTheRunAfterItsGrace()
	{
		var zone = Box("DeadZone", Vector3.zero, new Vector3(10, 10, 10), true).AddComponent<DeadZone>();
		Object.DontDestroyOnLoad(zone.gameObject);
		EngineLoop.Run(6, Dt);
		Assert.True(zone.isCanDead);
		var s = Scene(flying: true);
		Assert.False(zone.isCanDead);
		EngineLoop.Run(1, Dt);
		Assert.True(s.helicopter.isCanUse);
		EngineLoop.Run(4.5f, Dt);
		CnInputManager.SetAxis("Vertical", 1);
		EngineLoop.Run(2, Dt);
		Assert.False(s.helicopter.isCanUse);

		s = Scene(flying: true);
		CnInputManager.SetAxis("Vertical", 0);
		s.helicopter.transform.position = new Vector3(0, 0.5f, -20);
		EngineLoop.Run(5.5f, Dt);
		Assert.True(s.helicopter.isCanUse);
		CnInputManager.SetAxis("Vertical", 1);
		EngineLoop.Run(3, Dt);
		Assert.True(s.helicopter.transform.position.z > -5);
		Assert.False(s.helicopter.isCanUse);
	}

	// Taking off starts the drain at MaxOil/oilEmptyTime (100/600) a second; landing stops it.
	[Fact]
	public void FlyingDrainsFuelAndLandingStopsIt()
	{
		var s = Scene(fuel: 50);
		Press(s.up);
		EngineLoop.Run(10.1f, Dt);
		Assert.Equal(State.Fly, s.helicopter.state);
		Assert.InRange(Fuel, 49.9f, 50);
		Release(s.up);
		float start = Fuel;
		EngineLoop.Run(6, Dt);
		// One check each 0.1 s, or the frame after it: 50 to 60 checks of 1/60.
		Assert.InRange(start - Fuel, 0.83f, 1.01f);
		Press(s.down);
		EngineLoop.Run(3, Dt);
		Assert.Equal(State.Land, s.helicopter.state);
		float landed = Fuel;
		EngineLoop.Run(3, Dt);
		Assert.Equal(landed, Fuel);
	}

	// A car that gets its Helicopter after the fuel check's first try is still followed.
	[Fact]
	public void FuelCheckFollowsAHelicopterAddedLater()
	{
		var s = Scene(fuel: 50);
		var obj = s.helicopter.gameObject;
		Object.DestroyImmediate(s.helicopter);
		Assert.DoesNotContain("Error:", Logged(() => EngineLoop.Run(2.5f, Dt)));
		var heli = obj.AddComponent<Helicopter>();
		heli.body = obj.transform.Find("Body");
		heli.state = State.Fly;
		EngineLoop.Run(2, Dt);
		Assert.True(OilAdder.GetSington().decreaseOil);
		heli.SetLand();
		Assert.False(OilAdder.GetSington().decreaseOil);
	}

	// Running dry opens the refill canvas once and fires the disable event once; fuel from the ad
	// fires the enable event once.
	[Fact]
	public void RunningDryOpensTheRefillCanvasOnceAndTogglesTheEvents()
	{
		var s = Scene(flying: true, fuel: 0.4f);
		var check = Object.FindObjectOfType<FlyOilUseCheck>();
		int off = 0, on = 0;
		check.disableButtonEvent = new UnityEvent();
		check.disableButtonEvent.AddListener(() => off++);
		check.enableButtonEvent = new UnityEvent();
		check.enableButtonEvent.AddListener(() => on++);
		EngineLoop.Run(6, Dt);
		Assert.Equal(0, Fuel);
		Assert.False(OilAdder.GetSington().decreaseOil);
		Assert.Equal(1, off);
		EngineLoop.Run(3, Dt);
		var canvases = Object.FindObjectsOfType<OilAddCanvas>();
		Assert.Single(canvases);
		canvases[0].WatchReward.OnClick();
		EngineLoop.Run(1, Dt);
		Assert.Equal(50, Fuel);
		Assert.Equal(1, off);
		Assert.Equal(1, on);
		Assert.Empty(Object.FindObjectsOfType<OilAddCanvas>());
	}

	[Fact]
	public void AModeWithoutFuelNeverDrains()
	{
		var s = Scene(flying: true, fuel: 50);
		ModeInfo.GetSington().nowModeData.useOil = false;
		OilAdder.GetSington().decreaseOil = true;
		EngineLoop.Run(5, Dt);
		Assert.Equal(State.Fly, s.helicopter.state);
		Assert.Equal(50, Fuel);
	}

	// Outside the ingame scene a unit is added per refill interval (540 s / maxOil = 5.4 s)
	// of real time, also for the time the game was closed; the saved target is set as time would
	// have left it. A target that looks a year ahead is from last year.
	[Theory]
	[InlineData("Garage", 90, 1, 91)]
	[InlineData("Garage", 90, 17, 94)]
	[InlineData("Garage", 90, 17 - 364 * 86400, 94)]
	[InlineData("Garage", 99, 1000, 100)]
	[InlineData("ingame", 90, 17, 90)]
	public void RefillAddsAUnitPerIntervalOfRealTime(string scene, float fuel, int secondsAgo, float expected)
	{
		Application.LoadLevel(scene);
		PlayerPrefs.SetFloat("Oil_0_nowOil", fuel);
		PlayerPrefs.SetInt("Oil_0fristStart_Oil", 1);
		int now = (int)(DateTime.Now.DayOfYear * 86400 + DateTime.Now.TimeOfDay.TotalSeconds);
		PlayerPrefs.SetInt("Oil_0lastRemainTime_Oil", now - secondsAgo);
		OilAdder.GetSington();
		EngineLoop.Run(0.1f, Dt);
		Assert.Equal(expected, Fuel);
		Assert.InRange(PlayerPrefs.GetInt("Oil_0lastRemainTime_Oil") - now, 4, 6);
		// The countdown runs to the saved target to the second (a float target is off by up to 1 s).
		if (scene == "Garage" && expected < 100)
			Assert.InRange(OilAdder.GetSington().remainAddoilTime - (99 - expected) * 5.4f, 4.35f, 5.45f);
	}

	[Theory]
	[InlineData(378, "06:18")]
	[InlineData(3599.5, "59:59")]
	[InlineData(3725, "01:02:05")]
	public void RemainingTimeShowsMinutesUnderAnHourAndHoursAbove(double seconds, string shown)
	{
		var text = new GameObject("Time").AddComponent<Text>();
		OilAdder.GetSington().SetTime(text, seconds);
		Assert.Equal(shown, text.text);
	}

	[Fact]
	public void GaugeFollowsFuelAndWarnsWhenLow()
	{
		var s = Scene(fuel: 42);
		var button = s.gauge.button.transform;
		EngineLoop.Run(2, Dt);
		Assert.Equal(4, Lit(s.gauge.oilPropertys));
		Assert.Equal(0.42f, s.gauge.pesentImage.fillAmount, 3);
		Assert.False(button.gameObject.activeSelf);
		Assert.Equal(0, button.childCount);

		int buzz = Handheld.Vibrations;
		PlayerPrefs.SetFloat("Oil_0_nowOil", 5);
		EngineLoop.Step(Dt);
		Assert.Equal("OilTip(Clone)", button.GetChild(0).name);
		Assert.Equal(buzz + 1, Handheld.Vibrations);
		EngineLoop.Run(1.9f, Dt);
		Assert.Equal(buzz + 1, Handheld.Vibrations);
		EngineLoop.Run(0.2f, Dt);
		Assert.Equal(buzz + 2, Handheld.Vibrations);
		Assert.Equal(1, button.childCount);

		PlayerPrefs.SetFloat("Oil_0_nowOil", 6);
		EngineLoop.Step(Dt);
		Assert.Equal(0, button.childCount);
		ModeInfo.GetSington().nowModeData.oilData.usdBought = true;
		EngineLoop.Step(Dt);
		Assert.True(button.gameObject.activeSelf);
	}

	// The ad adds 50% and closes the canvas; the unpaid store grants nothing; Garage loads
	// the Garage scene.
	[Fact]
	public void RefillCanvasShowsStateAndRefillsFromTheAd()
	{
		var s = Scene(fuel: 30);
		var canvas = OpenCanvas(s);
		Assert.Equal(3, Lit(canvas.oilStates));
		Assert.Equal("06:18", canvas.remainTime_OneLife.text);
		Assert.Equal("50%", canvas.watchAdAwardPesentText.text);
		Assert.Equal("$0.99", canvas.realMoneyText.text);
		Assert.False(canvas.watchADsMask.activeSelf || canvas.buyButtonMask.activeSelf || canvas.waitBuyButton.activeSelf);
		Assert.True(canvas.garageButton.activeSelf);
		canvas.usdBuyOilRewardType = OilAddCanvas.UsdBuyOilRewardType.FullOilForSomeTime;
		canvas.CheckBuyState();
		Assert.True(canvas.waitBuyButton.activeSelf);

		canvas.OnRealMoneyBuy();
		EngineLoop.Step(Dt);
		Assert.Equal(30, Fuel);
		Assert.True(canvas != null);
		canvas.WatchReward.OnClick();
		EngineLoop.Step(Dt);
		Assert.Equal(80, Fuel);
		Assert.True(canvas == null);

		canvas = OpenCanvas(s);
		canvas.OnGarage();
		EngineLoop.Step(Dt);
		Assert.Equal("Garage", Application.loadedLevelName);
		Assert.True(canvas == null);
	}

	// A paid purchase (this test's own call) fills the tank and stops the drain for good, and the
	// canvas then masks the ad and the purchase.
	[Fact]
	public void PaidPurchaseFillsTheTankForGood()
	{
		var s = Scene(flying: true, fuel: 30);
		var canvas = OpenCanvas(s);
		SDKManager.paidForTests = true;
		try { canvas.OnRealMoneyBuy(); }
		finally { SDKManager.paidForTests = false; }
		EngineLoop.Run(5, Dt);
		Assert.Equal(100, Fuel);
		Assert.True(canvas == null);
		Assert.True(s.gauge.button.activeSelf);
		canvas = OpenCanvas(s);
		Assert.True(canvas.watchADsMask.activeSelf && canvas.buyButtonMask.activeSelf && canvas.waitBuyButton.activeSelf);
	}

	// The purchase for a set time saves its end time, 24 hours on, where OilAdder reads it back each
	// frame; once it has passed, flying drains fuel again.
	[Fact]
	public void PaidTimedPurchaseFillsTheTankAndStopsTheDrainFor24Hours()
	{
		var s = Scene(flying: true, fuel: 30);
		var canvas = OpenCanvas(s);
		canvas.usdBuyOilRewardType = OilAddCanvas.UsdBuyOilRewardType.FullOilForSomeTime;
		SDKManager.paidForTests = true;
		try { canvas.OnRealMoneyBuy(); }
		finally { SDKManager.paidForTests = false; }
		Assert.DoesNotContain("Error:", Logged(() => EngineLoop.Run(5, Dt)));
		Assert.Equal(100, Fuel);
		Assert.False(OilAdder.GetSington().canDecreaseOil());
		Assert.StartsWith("23:59:5", OpenCanvas(s).remainTime_24Hour.text);
		double now = DateTime.Now.DayOfYear * 86400 + DateTime.Now.TimeOfDay.TotalSeconds;
		PlayerPrefs.SetString("Oil_0fullOil_SomeTime", (now - 1).ToString());
		EngineLoop.Run(2, Dt);
		Assert.Equal(0, PlayerPrefs.GetInt("Oil_0fullOilForSomeTimeFlag"));
		Assert.True(Fuel < 100);
	}
}
