/*
 * Drives the city scene through the game's typed commands and checks what it prints: saved tuning
 * and paint on the car, the speedometer and reset, pausing, the control and damage choices,
 * lights, prize packs, traffic and the scrolling sign. Most tests first click SelectOk to close
 * the control selector the city opens with. Prefs are cleared only when a test object is made, so
 * a second Start in one test reads what the first one saved.
 */
using UnityEngine;
using Xunit;

public class CityTests : GameTest {
	[Fact]
	public void CarStartsWithItsSavedTuningAndColour () {
		// The saved parts string is applied when the car spawns, showing as the sport bumper on
		// the chassis and the body lowered to -0.1.
		PlayerPrefs.SetString("InstalledParts0", "100000010");
		PlayerPrefs.SetInt("CarColor0", 2);
		Start("city");
		string body = Do("show Body");
		Assert.Contains("local position (0, -0.1, 0)", body);
		Assert.Contains("_Color=RGBA(0.9, 0.8, 0.1, 1)", body);
		Assert.Contains("child SportBumperModel", Do("show Chassis"));
		Assert.Contains("Car0: active, position (0, 0, 0)", Do("show Car0"));
	}

	[Fact]
	public void SpeedometerAndResetButton () {
		Start("city", "click SelectOk", "drive 1 0", "wait 1");
		string screen = Do("show");
		// The stub vehicle sets velocity to forward × throttle × maxSpeed, 20 units per second at
		// full throttle, and 20 × 3.6 gives the 72 shown.
		Assert.Contains("Speed \"72\"", screen);
		// Reset is offered only after the car has stopped, not while it is moving.
		Assert.DoesNotContain("Reset", Line(screen, "buttons:"));
		Assert.Contains("Reset", Line(Do("drive 0 0", "wait 0.2", "show"), "buttons:"));
		// Reset lifts the car to a height of 1 where it stands.
		Assert.Contains("Car0: active, position (0, 1, 20.4)", Do("click Reset", "show Car0"));
	}

	[Fact]
	public void PauseResumeRestartAndMenu () {
		// Escape does not pause while the control selector is still open.
		Start("city", "key Escape");
		Assert.DoesNotContain("(paused)", Do("show"));
		Do("click SelectOk", "key Escape");
		Assert.Contains("buttons: Reset, Resume, Restart, Menu", Do("show"));
		// Line endings are normalised so that the newline right after the scene name, which proves
		// no (paused) follows, matches on any platform.
		Assert.Contains("scene: city\n", Do("click Resume", "show").Replace("\r", ""));
		Do("click Pause");
		// Restart shows the preview ad and reopens the control selector.
		Assert.Contains("Ad: Preview", Do("click Restart"));
		Assert.Contains("SelectOk", Do("show"));
		Assert.Contains("scene: menu", Do("click SelectOk", "click Pause", "click Menu", "show"));
	}

	[Fact]
	public void ControlSelectorShowsTheChosenControls () {
		// The control toggles act as one group: picking Arrows turns the others off, and the
		// choice is saved as ControlType 1.
		Start("city", "toggle Arrows");
		Assert.Contains("toggles: GSensor off, Arrows on, Wheel off", Do("show"));
		Do("click SelectOk");
		Assert.Contains("ArrowControls: active", Do("show ArrowControls"));
		Assert.Contains("ControlSelect: inactive", Do("show ControlSelect"));
		Assert.Equal(1, PlayerPrefs.GetInt("ControlType"));
	}

	[Theory]
	[InlineData(true, "(-1, 0, 2) (1, 0, 2)")]
	[InlineData(false, "(-1, 0, 1.9) (1, 0, 1.9)")]
	public void CrashDentsTheCarOnlyWithDamageOn (bool damageOn, string notThere) {
		// show has no effect here and only keeps both cases to the same steps. With damage on, the
		// undented vertices at z 2 must be gone; with damage off, no dents at z 1.9 may appear.
		Start("city", damageOn ? "toggle CarDamage" : "show", "click SelectOk", "crash 20");
		Assert.DoesNotContain(notThere, Do("show Body"));
		Assert.Equal(damageOn ? 1 : 0, PlayerPrefs.GetInt("CarDamage"));
	}

	[Fact]
	public void DamageOffPutsTheDentsBack () {
		PlayerPrefs.SetInt("CarDamage", 1);
		// With CarDamage saved as 1, the crash dents the body before SelectOk; turning damage off
		// then restores the original vertices.
		Start("city", "crash 20");
		Assert.Contains("(-1, 0, 1.9) (1, 0, 1.9)", Do("show Body"));
		Assert.Contains("(-1, 0, 2) (1, 0, 2)", Do("toggle CarDamage", "click SelectOk", "show Body"));
	}

	[Fact]
	public void CarLightsAndHorn () {
		Start("city", "click SelectOk", "click Left", "wait 0.7");
		Assert.Contains("material TurnSignal", Do("show BackLeftLight"));
		Assert.Contains("material LightOff", Do("show BackRightLight"));
		Do("click Hazard", "wait 0.7");
		Assert.Contains("material TurnSignal", Do("show FrontRightLight"));
		Assert.Contains("Spotlight1: active", Do("click Headlights", "show Spotlight1"));
		Assert.Contains("material LightOn", Do("show HeadLight"));
		Assert.Contains("Audio: horn", Do("click Horn"));
		// Reversing lights both the brake and the reverse lamps; driving forward again turns the
		// reverse lamp off.
		Do("drive -1 0");
		Assert.Contains("material LightOn", Do("show BrakeLight"));
		Assert.Contains("material LightOn", Do("show ReverseLight"));
		Assert.Contains("material LightOff", Do("drive 1 0", "show ReverseLight"));
	}

	[Fact]
	public void TurnSignalBlinksOffThenOn () {
		// The turn signal starts in its off phase and is lit by 0.7 s.
		Start("city", "click SelectOk", "click Right", "wait 0.3");
		Assert.Contains("material LightOff", Do("show FrontRightLight"));
		Assert.Contains("material TurnSignal", Do("wait 0.4", "show FrontRightLight"));
	}

	[Fact]
	public void PrizePackPaysOnceAndStaysTaken () {
		// Entering Pack1 pays 100; the second Start shows, from saved prefs, that it stays taken
		// while Pack2 stays available.
		Start("city", "click SelectOk", "enter Pack1");
		Assert.Contains("Money \"Money: 100\"", Do("show"));
		Assert.Contains("Pack1: inactive", Do("show Pack1"));
		Start("city", "click SelectOk");
		Assert.Contains("Pack1: inactive", Do("show Pack1"));
		Assert.Contains("Pack2: active", Do("show Pack2"));
		Assert.Equal(100, PlayerPrefs.GetInt("money"));
		// A hand-written moneyPack value must load without an error line and still leave Pack2
		// shown.
		PlayerPrefs.SetString("moneyPack", "0111");
		Assert.DoesNotContain("Error", Start("city"));
		Assert.Contains("Pack2: active", Do("show Pack2"));
	}

	[Fact]
	public void TrafficBrakesForThePlayerAndGoesOnASecondAfter () {
		Start("city", "click SelectOk", "wait 1");
		Assert.Contains("TrafficCar: active, position (10, 0, 5", Do("show TrafficCar"));
		// While the player is inside its trigger the traffic car holds at z 5.1 with its wheels'
		// component disabled; after the player leaves it still waits at 0.9 s and moves again by
		// 1.1 s.
		Do("enter TrafficCar", "wait 1");
		Assert.Contains("position (10, 0, 5.1)", Do("show TrafficCar"));
		Assert.Contains("TrafficWheels: disabled", Do("show TrafficMesh"));
		Do("leave TrafficCar", "wait 0.9");
		Assert.Contains("position (10, 0, 5.1)", Do("show TrafficCar"));
		Do("wait 0.2");
		Assert.DoesNotContain("position (10, 0, 5.1)", Do("show TrafficCar"));
		Assert.Contains("TrafficWheels: enabled", Do("show TrafficMesh"));
	}

	[Fact]
	public void TrafficStopsAndHidesFarFromThePlayer () {
		// Six seconds at 20 units per second leaves the player about 120 units away, where the
		// traffic car's mesh is hidden and the car stays still.
		Start("city", "click SelectOk", "drive 1 0", "wait 6", "drive 0 0", "wait 1.1");
		string before = Do("show TrafficCar");
		Assert.Contains("child TrafficMesh (inactive)", before);
		Assert.Equal(before, Do("wait 1", "show TrafficCar"));
	}

	[Fact]
	public void TrafficWheelsSpinWhileSeen () {
		Start("city", "click SelectOk", "wait 0.5");
		Assert.DoesNotContain("rotation (0, 0, 0)", Do("show TrafficFrontWheels"));
	}

	[Fact]
	public void SignScrollsOnlyWhileSeen () {
		Start("city", "click SelectOk", "wait 1");
		// Near the player the sign's texture offset scrolls; after the player drives away,
		// MovingTexture is disabled and the sign stays frozen.
		Assert.Contains("offset=(0, -0.5", Do("show Sign"));
		Do("drive 1 0", "wait 7");
		string far = Do("show Sign");
		Assert.Contains("MovingTexture: disabled", far);
		Assert.Equal(far, Do("wait 1", "show Sign"));
	}
}
