/*
 * Plays the garage scene: browsing and buying cars, previewing, buying and installing parts,
 * paint, the rewarded video, the money display with its hash check, and the orbiting camera. Money
 * is set through SetMoney so that the stored hash matches and the garage accepts it. Purchases and
 * selections are checked on screen and again after a fresh Start, which works because prefs
 * survive until the next test object is made.
 */
using UnityEngine;
using Xunit;

public class GarageTests : GameTest {
	[Fact]
	public void BrowsingWrapsAndShowsLockOrSelect () {
		// Car 0 starts selected; Next shows the locked car at 5000 with a Buy button, and a second
		// Next wraps back to car 0, so two cars are listed and Prev wraps too.
		Start("garage");
		Assert.Contains("texts: Money \"Money: 0\", Selected \"Selected\"", Do("show"));
		string locked = Do("click Next", "show");
		Assert.Contains("Price \"price : 5000\"", locked);
		Assert.Contains(" Buy,", Line(locked, "buttons:"));
		Assert.Contains("active", Do("show LockIcon"));
		Assert.Contains("Selected \"Selected\"", Do("click Next", "show"));
		Assert.Contains("Price \"price : 5000\"", Do("click Prev", "show"));
	}

	[Fact]
	public void BuyingACarPaysAndUnlocksItForGood () {
		SetMoney(6000);
		// 6000 − 5000 leaves the 1000 asserted below, and the car stays unlocked after a fresh
		// Start.
		Start("garage", "click Next", "click Buy");
		Assert.Contains("BuyDialogText \"Buy this car?\"", Do("show"));
		Assert.Contains(" Select,", Line(Do("click BuyYes", "show"), "buttons:"));
		Assert.Equal(1000, PlayerPrefs.GetInt("money"));
		Start("garage", "click Next");
		Assert.Contains(" Select,", Line(Do("show"), "buttons:"));
	}

	[Fact]
	public void TooLittleMoneyOpensTheNoMoneyDialog () {
		// 4999 is one short of the 5000 price, so the no-money dialog opens instead of the buy
		// dialog.
		SetMoney(4999);
		Start("garage", "click Next", "click Buy");
		string screen = Do("show");
		Assert.Contains("NoMoneyDialogText \"Not enough money\"", screen);
		Assert.DoesNotContain("BuyDialogText", screen);
	}

	[Fact]
	public void SelectedCarSpawnsAtTheStartPoint () {
		// Car1Open unlocks the second car without paying; selecting it makes the city spawn it at
		// the origin and leave Car0 inactive.
		PlayerPrefs.SetInt("Car1Open", 1);
		Start("garage", "click Next", "click Select");
		Assert.Contains("Selected \"Selected\"", Do("show"));
		Start("city");
		Assert.Contains("Car1: active, position (0, 0, 0)", Do("show Car1"));
		Assert.Contains("Car0: inactive", Do("show Car0"));
	}

	[Theory]
	[InlineData("FrontBumper", "Chassis", "child SportBumperModel")]
	[InlineData("FrontBumper", "Bumper", "Bumper: inactive")]
	[InlineData("Rims", "FrontWheels", "material ChromeRims")]
	[InlineData("Suspension", "Car0", "local position (0, -0.15, 0)")]
	[InlineData("Vinyl", "Body", "_MainTex=FlamesTexture")]
	public void EachPartShowsOnTheCarWithItsPrice (string category, string model, string shown) {
		// Clicking a part previews it on the named model before any purchase, and its price line
		// is shown.
		Start("garage", "click " + category, "click Part1");
		Assert.Contains(shown, Do("show " + model));
		Assert.Contains("PartPrice \"price : ", Do("show"));
	}

	[Fact]
	public void BuyingAPartInstallsItAndBothAreSaved () {
		SetMoney(2000);
		// The bumper costs 1500: 2000 − 1500 = 500, while 1499 fails in the next test. Both the
		// unlocked and the installed parts strings are saved, so a new Start shows the bumper
		// swapped and the part marked installed.
		Start("garage", "click FrontBumper", "click Part1", "click BuyPart", "click PartYes");
		Assert.Contains("PartInstalled \"Installed\"", Do("show"));
		Assert.Equal(500, PlayerPrefs.GetInt("money"));
		Assert.Equal("110000000", PlayerPrefs.GetString("LockedParts00"));
		Assert.Equal("100000000", PlayerPrefs.GetString("InstalledParts0"));
		Start("garage");
		Assert.Contains("Bumper: inactive", Do("show Bumper"));
		Assert.Contains("PartInstalled", Do("click FrontBumper", "click Part1", "show"));
	}

	[Fact]
	public void PartWithTooLittleMoneyOpensTheNoMoneyDialog () {
		SetMoney(1499);
		Start("garage", "click FrontBumper", "click Part1", "click BuyPart");
		Assert.Contains("NoMoneyDialogText", Do("show"));
		// The default equals the starting value, so the check holds whether the key was never
		// written or left unchanged.
		Assert.Equal("100000000", PlayerPrefs.GetString("LockedParts00", "100000000"));
	}

	[Fact]
	public void UnlockedPartInstallsAtOnce () {
		// Part0 needs no purchase, so clicking it installs it at once and the stock bumper shows
		// again.
		Start("garage", "click FrontBumper", "click Part1", "click Part0");
		Assert.Contains("PartInstalled", Do("show"));
		Assert.Contains("Bumper: active", Do("show Bumper"));
	}

	[Fact]
	public void LeavingPutsBackTheInstalledPartOfALockedOneShown () {
		// A previewed locked part reverts to the installed one when the car changes or the garage
		// is left; Exit saves the installed parts, still all zeros, and loads the menu.
		Start("garage", "click Suspension", "click Part1", "click Next", "click Prev");
		Assert.Contains("local position (0, 0, 0)", Do("show Car0"));
		Start("garage", "click Suspension", "click Part1", "click Exit");
		Assert.Equal("000000000", PlayerPrefs.GetString("InstalledParts0"));
		Assert.Contains("scene: menu", Do("show"));
	}

	[Fact]
	public void PaintIsSavedAndShownInTheGame () {
		// Paint costs nothing here: Color1 saves CarColor0 as 1 with no money, and the city reads
		// it back for the body colour.
		Start("garage", "click Vinyl", "click Part1", "click Color1");
		string body = Do("show Body");
		Assert.Contains("_Color=RGBA(0.1, 0.2, 0.8, 1)", body);
		Assert.Contains("_MainTex=FlamesTexture", body);
		Assert.Equal(1, PlayerPrefs.GetInt("CarColor0"));
		Start("city");
		Assert.Contains("_Color=RGBA(0.1, 0.2, 0.8, 1)", Do("show Body"));
	}

	[Fact]
	public void FreeCoinsVideoPaysItsReward () {
		Start("garage", "click FreeCoins");
		Assert.Contains("Ad: rewarded video watched", Do("click Watch"));
		Assert.Contains("Money \"Money: 1000\"", Do("show"));
	}

	[Fact]
	public void EscapeLeavesTheGarage () {
		Start("garage", "key Escape");
		Assert.Contains("scene: menu", Do("show"));
	}

	[Fact]
	public void MoneyChangeFlashes () {
		Start("garage", "click FreeCoins", "click Watch");
		// A money change tints the text half-transparent red, and it is white again by 1.1 s.
		Assert.Contains("RGBA(1, 0, 0, 0.5)", Do("show Money"));
		Assert.Contains("RGBA(1, 1, 1, 1)", Do("wait 1.1", "show Money"));
	}

	[Fact]
	public void TamperedMoneyIsResetToZero () {
		// The hash is made for 3000, so overwriting money with 9000 fails the check and money is
		// reset to 0 and saved.
		SetMoney(3000);
		PlayerPrefs.SetInt("money", 9000);
		Start("garage");
		Assert.Contains("Money \"Money: 0\"", Do("show"));
		Assert.Equal(0, PlayerPrefs.GetInt("money"));
	}

	[Fact]
	public void SavedMoneyWithItsHashLoads () {
		SetMoney(3000);
		Start("garage");
		Assert.Contains("Money \"Money: 3000\"", Do("show"));
	}

	[Fact]
	public void CameraOrbitsTurnsWithADragAndZoomsWithAPinch () {
		Start("garage", "wait 1");
		// After 1 s the camera sits at yaw 17.5 and a 10-unit drag turns it to 52.85; a pinch of
		// 50 moves it out, two pinches of -50 bring it nearer than before, and the turntable keeps
		// turning.
		Assert.Contains("rotation (20, 17.5, 0)", Do("show Camera"));
		Assert.Contains("rotation (20, 52.85, 0)", Do("drag 10 0", "show Camera"));
		Assert.Contains("position (-1.12, 0.51, -0.85)", Do("pinch 50", "show Camera"));
		Assert.Contains("position (-0.37, 0.17, -0.28)", Do("pinch -50", "pinch -50", "show Camera"));
		Assert.DoesNotContain("rotation (0, 0, 0)", Do("show Turntable"));
	}
}
