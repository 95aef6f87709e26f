/*
 * Follows a launch from splash through loader to menu, then into a mode. The checks cover the
 * loader's launch counter, its printed service messages, its fade and when the rating dialogue
 * appears, as well as the menu's button intro and mode loading. Play.run returns what the game
 * printed, so the tests assert on those lines.
 */
using UnityEngine;
using Xunit;

public class HostTests
{
	[Fact]
	public void theGameGoesFromTheSplashThroughTheLoaderToTheMenuButtons()
	{
		Play.start("splash");
		Play.run("wait 0.9");
		// The splash hands over to the loader between 0.9 and 1.1 s.
		Assert.Equal("splash", Application.loadedLevelName);
		Play.run("wait 0.2");
		Assert.Equal("loader", Application.loadedLevelName);
		Play.run("wait 3");
		Assert.Contains("on screen: TapMode, RunMode", Play.run("wait 1.5", "show"));
	}
}

public class LoaderAndMenuTests
{
	static GameObject find(string name) => Host.find(name);

	[Fact]
	public void theLoaderCountsTheLaunchSetsUpAndFadesOneSecondBeforeTheMenu()
	{
		Play.start("splash");
		string said = Play.run("wait 1.1");
		Assert.Equal(1, PlayerPrefs.GetInt("numTimesUsed"));
		foreach (var s in new[] { "sign-in", "interstitial set up", "banner Banner shown at Top", "rewarded video fetched" }) Assert.Contains(s, said);
		var overlay = find("Fader").GetComponent<UnityEngine.UI.Image>();
		// Timeline from launch: the overlay is still clear at 2.9 s and about half at 3.5 s, and
		// the menu is loaded by 4.1 s.
		Play.run("wait 1.8");
		Assert.Equal(0, overlay.color.a);
		Play.run("wait 0.6");
		Assert.InRange(overlay.color.a, .4f, .6f);
		Play.run("wait 0.6");
		Assert.Equal("menu", Application.loadedLevelName);
	}

	[Fact]
	public void theRatingDialogueShowsOnceOnTheFifthThirtiethAndHundredthLaunch()
	{
		// The loader adds one to the stored count, so before values 4, 29 and 99 reach 5, 30 and
		// 100 and show the dialogue, while 3 and 5 do not.
		foreach (var (before, shows) in new[] { (3, false), (4, true), (5, false), (29, true), (99, true) })
		{
			Play.start("splash");
			PlayerPrefs.SetInt("numTimesUsed", before);
			Assert.Equal(shows, Play.run("wait 1.1").Contains("rate dialogue"));
		}
	}

	[Fact]
	public void theMenuButtonsSlideInOneAfterTheOtherAndLoadTheChosenMode()
	{
		// The flag is static and so outlives a single test; it is reset here so this test sees the
		// menu as a repeat visit.
		TapToPlay.wasFirstTime = false;
		Play.start("menu");
		Assert.DoesNotContain("banner visible: True", Play.run("wait 0.3"));
		Assert.True(find("TapMode").transform.localPosition.x < -1);
		Assert.False(find("RunMode").activeSelf);
		Play.run("wait 0.5");
		Assert.True(find("RunMode").activeSelf);
		Play.run("wait 1");
		Assert.Equal(0, find("TapMode").transform.localPosition.x);
		Play.run("press TapMode");
		// After a choice both mode buttons are disabled, the pressed button's tween is stopped and
		// the menu sound plays.
		Assert.False(find("TapMode").GetComponent<UnityEngine.UI.Button>().enabled || find("RunMode").GetComponent<UnityEngine.UI.Button>().enabled);
		Assert.False(find("TapMode").GetComponent<DG.Tweening.DOTweenAnimation>().isPlaying);
		Assert.True(find("Menu").GetComponent<AudioSource>().isPlaying);
		Play.run("wait 0.1");
		Assert.NotEqual(1, find("TapMode").transform.localScale.x);
		Assert.InRange(find("Fader").GetComponent<UnityEngine.UI.Image>().color.a, .1f, .4f);
		Play.run("wait 0.4");
		Assert.Equal("main_tap", Application.loadedLevelName);
		// The first menu visit showed no banner, but coming back to the menu after a mode does.
		Application.LoadLevel("menu");
		Assert.Contains("banner visible: True", Play.run("wait 0.1"));
	}
}
