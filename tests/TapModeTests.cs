/*
 * Plays the pendulum tap mode. score() enters the zone, taps and exits, while lose() enters and
 * exits without a tap, then waits. The tests check the swing range and how the first point starts
 * the round with coins, music and a faster clock. They also cover the hint-only miss before any
 * point and the lose path with stats, leaderboard and best score. Restart, the interstitial on
 * every fourth loss and the menu that blocks input are checked too.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TapModeTests
{
	static GameObject find(string name) => Host.find(name);
	static string text(string name) => find(name).GetComponent<Text>().text;
	static AudioSource voice => find("Voice").GetComponent<AudioSource>();

	static string score() => Play.run("enter", "tap", "exit");

	static string lose() => Play.run("enter", "exit", "wait 1.1");

	[Fact]
	public void thePendulumSwingsBetween345And374Degrees()
	{
		Play.start("main_tap");
		// 400 samples 0.02 s apart cover 8 s. eulerAngles.z runs from 0 to 360, so a swing from
		// -15 to 14 reads as 345 to 359 and 0 to 14.
		var angles = Enumerable.Range(0, 400).Select(i => { Play.run("wait 0.02"); return Mathf.RoundToInt(find("Pendulum").transform.eulerAngles.z); }).ToList();
		Assert.All(angles, a => Assert.True(a >= 345 || a <= 14));
		Assert.Contains(345, angles);
		Assert.Contains(14, angles);
	}

	[Fact]
	public void aTapInsideTheZoneScoresAndTheFirstPointStartsTheRound()
	{
		Play.start("main_tap");
		Play.run("wait 0.5");
		// The clock runs at half speed until the first point, then at 1, then rises above 1 but
		// stays at or below 1.3 after three seconds.
		Assert.Equal(.5f, Time.timeScale);
		score();
		Assert.Equal("1", text("Score"));
		Assert.Equal(2, PlayerPrefs.GetInt("coinCount"));
		Assert.Equal("2", text("Coins"));
		Assert.True(find("Music").GetComponent<AudioSource>().isPlaying);
		Assert.True(find("Player0").GetComponent<Animator>().enabled);
		Assert.False(find("Instructions").activeSelf);
		Assert.Equal(1, Time.timeScale);
		Play.run("wait 3");
		Assert.InRange(Time.timeScale, 1.0001f, 1.3f);
	}

	[Fact]
	public void beforeTheFirstPointAMissOnlyPlaysTheNoNoHint()
	{
		Play.start("main_tap");
		Play.run("wait 0.2", "tap");
		Assert.Equal("nono", voice.clip.name);
		Assert.True(find("NoNoHint").GetComponent<DG.Tweening.DOTweenAnimation>().isPlaying);
		lose();
		// A miss before the first point neither ends the game nor shows the lost screen.
		Assert.False(find("LostScreen").activeSelf);
		Assert.False(find("GM").GetComponent<GameManagerPendulum>().gameOver);
	}

	[Fact]
	public void aMissAfterTheFirstPointLosesAndShowsTheLostScreen()
	{
		Play.start("main_tap");
		PlayerPrefs.SetInt("ppHS", 5);
		score();
		score();
		string said = Play.run("enter", "exit");
		Assert.Equal("died", voice.clip.name);
		Assert.Equal(find("Indicator").GetComponent<Indicator>().bgColor, Camera.main.backgroundColor);
		// A score of 2 stays below the stored best of 5, so 5 is kept and reported; the
		// games-played and accumulated-score counts still update.
		Assert.Equal(5, PlayerPrefs.GetInt("ppHS"));
		Assert.Equal(1, PlayerPrefs.GetInt("numGamesPlayed"));
		Assert.Equal(2, PlayerPrefs.GetInt("scoreAccumulated"));
		Assert.Contains("report 5 to tapGameLeader", said);
		Assert.False(find("Score").activeSelf || find("Menu").activeSelf);
		Assert.False(find("LostScreen").activeSelf);
		Play.run("wait 2.1");
		// The lost screen appears between 0 and 2.1 s after the miss.
		Assert.True(find("LostScreen").activeSelf);
		Assert.Equal(("5", "2"), (text("LostTop"), text("LostScore")));
		Assert.Contains("leaderboard shown", Play.run("press Leaderboard"));

		Play.run("press Restart", "wait 0.1");
		for (int i = 0; i < 6; i++) score();
		// Six points beat the best of 5; the later tap outside the zone loses and stores 6.
		Play.run("wait 0.5", "tap");
		Assert.Equal(6, PlayerPrefs.GetInt("ppHS"));
		Assert.Equal("6", text("HighScore"));
	}

	[Fact]
	public void restartPutsTheRoundBack()
	{
		Play.start("main_tap");
		var sky = Camera.main.backgroundColor;
		score();
		lose();
		Play.run("wait 1");
		Play.run("press Restart");
		Assert.Equal("0", text("Score"));
		Assert.True(find("Instructions").activeSelf && find("Score").activeSelf && find("Player0").activeSelf);
		Assert.False(find("LostScreen").activeSelf);
		Assert.Equal(sky, Camera.main.backgroundColor);
		Assert.Equal(.5f, Time.timeScale);
		score();
		Assert.Equal("1", text("Score"));
	}

	[Fact]
	public void everyFourthLossShowsAnInterstitialUnlessAdsWereBought()
	{
		Play.start("main_tap");
		GameManager.adsCounter = 0;
		for (int loss = 1; loss <= 4; loss++)
		{
			score();
			Assert.Equal(loss == 4, lose().Contains("interstitial shown"));
			Play.run("wait 1", "press Restart");
		}
		PlayerPrefs.SetInt("meNoAds", 1);
		GameManager.adsCounter = 3;
		score();
		Assert.DoesNotContain("interstitial shown", lose());
		// With ads bought, a loss leaves the counter at 3 instead of advancing it.
		Assert.Equal(3, GameManager.adsCounter);
	}

	[Fact]
	public void theMenuShowsTheStatisticsAndBlocksInputUntilItCloses()
	{
		Play.start("main_tap");
		score();
		lose();
		Play.run("wait 1", "press Restart", "press Menu");
		// The stats text must match exactly, including the spaces around each \n.
		Assert.Equal("HighScore: 1 \n Number of Games: 1 \n Score Accumulated: 1", text("Stats"));
		Assert.False(GameManagerPendulum.acceptInput);
		score();
		// A tap in the zone while the menu is open does not score.
		Assert.Equal("0", text("Score"));
		Play.run("press CloseMenu");
		Assert.False(find("MenuScreen").activeSelf);
		// Input comes back between 0.5 and 1.1 s after the menu closes.
		Play.run("wait 0.5");
		Assert.False(GameManagerPendulum.acceptInput);
		Play.run("wait 0.6");
		Assert.True(GameManagerPendulum.acceptInput);
	}
}
