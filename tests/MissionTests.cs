/*
 * Runs the five city missions: each opens by entering its point, which pauses the game for a
 * briefing, and starts with BriefOk. A mission ends in a win panel with its reward or a lose
 * panel, both paused; money is paid only on WinContinue, and the mission object is gone again a
 * while after continuing. The Mission helper performs the common opening steps.
 */
using UnityEngine;
using Xunit;

public class MissionTests : GameTest {
	static void Mission (int number) => Start("city", "click SelectOk", "enter Mission" + number + "Point", "click BriefOk");

	[Fact]
	public void BriefingStopsTimeAndCancelLeavesIt () {
		Start("city", "click SelectOk", "enter Mission1Point");
		string brief = Do("show");
		// Cancel leaves the mission unstarted: time resumes and Mission1 stays inactive.
		Assert.Contains("scene: city (paused)", brief);
		Assert.Contains("BriefText \"Collect every coin in the city.\"", brief);
		string after = Do("click BriefCancel", "show");
		Assert.DoesNotContain("(paused)", after);
		Assert.DoesNotContain("Briefing", after);
		Assert.Contains("Mission1: inactive", Do("show Mission1"));
	}

	[Fact]
	public void Mission1CollectsEveryItemAndPaysOnContinue () {
		Mission(1);
		// Status counts collected items against a total of three, and the third coin wins at once.
		Assert.Contains("Mission1Status \"0 /3\"", Do("show"));
		Assert.Contains("Mission1Status \"1 /3\"", Do("enter Coin1", "show"));
		string win = Do("enter Coin2", "enter Coin3", "show");
		Assert.Contains("WinText \"YOU WIN\", Reward \"+500\"", win);
		Assert.Contains("(paused)", win);
		// cityComplete is saved on the win itself, while the 500 is paid only by WinContinue.
		Assert.Equal(1, PlayerPrefs.GetInt("cityComplete"));
		Assert.Contains("Money \"Money: 500\"", Do("click WinContinue", "show"));
		Assert.Contains("Mission1: inactive", Do("wait 1.3", "show Mission1"));
	}

	[Fact]
	public void Mission2TimerStartsOnLeavingTheStartAndTimeOutLoses () {
		// The car is driven away first, to show that starting mission 2 puts it back at the
		// origin.
		Start("city", "click SelectOk", "drive 1 0", "wait 1", "drive 0 0", "enter Mission2Point", "click BriefOk");
		Assert.Contains("Car0: active, position (0, 0, 0)", Do("show Car0"));
		// The timer holds at 30.00 until the car leaves RaceStart; 0.98 s later it reads 29.0x.
		Assert.Contains("Timer \"30.00\"", Do("wait 1", "show"));
		Assert.Contains("Timer \"29.0", Do("leave RaceStart", "wait 0.98", "show"));
		Assert.Contains("Mission2Status \"1 /2\"", Do("enter Checkpoint1", "show"));
		// Waiting past the limit loses, and the timer stops at 00.00 rather than going negative.
		string lose = Do("wait 29", "show");
		Assert.Contains("LoseText \"YOU LOSE\"", lose);
		Assert.Contains("Timer \"00.00\"", lose);
		Do("click LoseContinue", "wait 1.3");
		// Losing pays nothing, and the mission can be opened again and won for 1000 by passing
		// both checkpoints.
		Assert.Equal(0, PlayerPrefs.GetInt("money"));
		Assert.Contains("(paused)", Do("enter Mission2Point", "show"));
		Do("click BriefOk", "leave RaceStart", "enter Checkpoint1", "enter Checkpoint2");
		Assert.Contains("Reward \"+1000\"", Do("show"));
	}

	[Fact]
	public void Mission3DeliversWithTheNavigatorPointingTheWay () {
		Mission(3);
		// The navigator turns toward the parcel and then toward the drop: 272.29 is 360 − 87.71,
		// the same angle on the other side.
		Assert.Contains("rotation (1.14, 87.71, 0)", Do("wait 1", "show Navigator"));
		Assert.Contains("Drop: active", Do("enter Parcel", "show Drop"));
		Assert.Contains("rotation (1.14, 272.29, 0)", Do("wait 1", "show Navigator"));
		Assert.Contains("Reward \"+1500\"", Do("enter Drop", "show"));
		Assert.Contains("Navigator: inactive", Do("show Navigator"));
	}

	[Fact]
	public void Mission4DrivesTheCarFromItsContainerAndGivesTheCarBack () {
		Mission(4);
		// Entering the container hides its door and hands control to DeliveryCar: after a second
		// of driving it is at z 80.4, Car0 stays at the origin, and the camera follows 8 behind
		// and 3 up.
		Do("enter Container");
		Assert.Contains("ContainerDoor: inactive", Do("show ContainerDoor"));
		Assert.Contains("Timer \"58.9", Do("drive 1 0", "wait 1", "show"));
		Assert.Contains("DeliveryCar: active, position (60, 0, 80.4)", Do("show DeliveryCar"));
		Assert.Contains("Car0: active, position (0, 0, 0)", Do("show Car0"));
		Assert.Contains("MainCamera: active, position (60, 3, 72.4)", Do("show MainCamera"));
		Assert.Contains("Reward \"+2000\"", Do("drive 0 0", "enter CarDrop", "show"));
		// After the win Car0 drives again with the camera behind it, and the container door is
		// back.
		Do("click WinContinue", "drive 1 0", "wait 1");
		Assert.Contains("Car0: active, position (0, 0, 20", Do("show Car0"));
		Assert.Contains("MainCamera: active, position (0, 3, 1", Do("show MainCamera"));
		Assert.Contains("ContainerDoor: active", Do("show ContainerDoor"));
	}

	[Fact]
	public void Mission4LosesWhenTheTimeRunsOut () {
		Mission(4);
		Assert.Contains("LoseText \"YOU LOSE\"", Do("enter Container", "wait 61", "show"));
		// After losing, Car0 is driven again: 0.5 s at 20 units per second gives the z of 10.
		Assert.Contains("Car0: active, position (0, 0, 10", Do("click LoseContinue", "drive 1 0", "wait 0.5", "show Car0"));
	}

	[Fact]
	public void Mission5GoesThroughTheCheckpointsInOrder () {
		Mission(5);
		Do("enter Girlfriend");
		// Checkpoints accept only the next one in order, so Sight2 cannot be entered before
		// Sight1.
		Assert.Contains("nothing to enter: Sight2", Do("enter Sight2"));
		Assert.Contains("Mission5Status \"bring girlfriend to home\"", Do("enter Sight1", "enter Sight2", "show"));
		Assert.Contains("Reward \"+2500\"", Do("enter Home", "show"));
	}

	[Fact]
	public void MissionPanelsSlideInAndOut () {
		Mission(1);
		// The panel slides in within 0.7 s; after WinContinue it still sits in place at 0.4 s and
		// is sliding out, still active, by 0.9 s.
		Assert.DoesNotContain("local position (0, 0, 0)", Do("show Mission1Panel"));
		Assert.Contains("local position (0, 0, 0)", Do("wait 0.7", "show Mission1Panel"));
		Do("enter Coin1", "enter Coin2", "enter Coin3", "click WinContinue", "wait 0.4");
		Assert.Contains("local position (0, 0, 0)", Do("show Mission1Panel"));
		string sliding = Do("wait 0.5", "show Mission1Panel");
		Assert.Contains("Mission1Panel: active", sliding);
		Assert.DoesNotContain("local position (0, 0, 0)", sliding);
	}
}
