/*
 * Covers the start of the game: the fading logo screens, the loading screen, the one-time patch of
 * old saves, the menu buttons and the level-select lock.
 */
using System;
using UnityEngine;
using Xunit;

public class StartTests : GameTest {
	[Fact]
	public void LogoScreensFadeAndHandOnToTheMenu () {
		Start("logo");
		Assert.Contains("Image: RGBA(1, 1, 1, 0.51)", Do("wait 0.5", "show Logo"));
		Assert.Contains("scene: logo", Do("wait 6", "show"));
		Assert.Contains("Image: RGBA(0.41, 0.41, 0.41, 1)", Do("wait 0.5", "show Intro"));
		// Counted from the start, loading is shown at 14 s and still at 18.2 s, and the menu
		// appears by 18.5 s.
		Assert.Contains("scene: loading", Do("wait 7", "show"));
		Assert.Contains("scene: loading", Do("wait 4.2", "show"));
		Assert.Contains("scene: menu", Do("wait 0.3", "show"));
	}

	[Fact]
	public void LoadingScreenLoadsTheSavedLevel () {
		PlayerPrefs.SetString("playerLevel", "garage");
		Start("loading", "wait 5.1");
		Assert.Contains("scene: garage", Do("show"));
	}

	[Fact]
	public void OldSaveIsPatchedOnce () {
		// A save with a second car but no parts strings gets default strings and the selected car
		// reset to 0; a later change to LockedParts00 survives the next start, so the patch runs
		// only once.
		PlayerPrefs.SetInt("Car1Open", 1);
		PlayerPrefs.SetInt("SelectedCarIndex", 1);
		Start("logo");
		Assert.Equal("110000000", PlayerPrefs.GetString("LockedParts00"));
		Assert.Equal("111100333", PlayerPrefs.GetString("InstalledParts0"));
		Assert.Equal(0, PlayerPrefs.GetInt("SelectedCarIndex"));
		Start("garage");
		Assert.Contains("_MainTex=StarsTexture", Do("show Body"));
		PlayerPrefs.SetString("LockedParts00", "100000000");
		Start("logo");
		Assert.Equal("100000000", PlayerPrefs.GetString("LockedParts00"));
	}

	[Fact]
	public void ShortPartsStringIsReplacedWithZeros () {
		// A parts string of the wrong length is replaced by nine zeros.
		PlayerPrefs.SetString("InstalledParts0", "11");
		Start("logo");
		Assert.Equal("000000000", PlayerPrefs.GetString("InstalledParts0"));
	}

	[Fact]
	public void MenuLinksAndAds () {
		Start("menu");
		string log = Do("click Rate", "click VK", "click FB", "click MoreGames");
		Assert.Contains("Open URL: https://play.google.com/store/apps/details?id=com.example.citycars", log);
		Assert.Contains("Open URL: https://example.com/group", log);
		// One social button has no link set and logs this instead of opening one.
		Assert.Contains("Social Group Link not defined", log);
		Assert.Contains("Ad: MoreGames", log);
		Assert.Contains("Application quit", Do("click Exit"));
	}

	[Theory]
	[InlineData("Play", "levels")]
	[InlineData("Garage", "garage")]
	[InlineData("FreeRide", "city")]
	public void MenuButtonsLoadTheirScenes (string button, string scene) {
		Start("menu", "click " + button);
		Assert.Contains("scene: " + scene, Do("show"));
	}

	[Fact]
	public void PlayShowsTheAdBeforeTheLevelSelect () {
		Start("menu");
		Assert.Contains("Ad: Preview", Do("click Play"));
	}

	[Fact]
	public void LockedLevelOpensOnceItsOpenerIsComplete () {
		Start("levels");
		// City2 has no clickable button until cityComplete, which mission 1 saves, is set; after
		// that its lock is hidden and city2 loads between 0.5 and 1.1 s after the click.
		Assert.Contains("no button to click: City2", Do("click City2"));
		Assert.Contains("child Lock" + Environment.NewLine, Do("show City2"));
		PlayerPrefs.SetInt("cityComplete", 1);
		Start("levels", "click City2", "wait 0.5");
		Assert.Equal("buttons: City2", Line(Do("show"), "buttons:"));
		Assert.Contains("child Lock (inactive)", Do("show City2"));
		Do("wait 0.6");
		Assert.Contains("scene: city2", Do("show"));
	}
}
