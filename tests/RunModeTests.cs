/*
 * Plays run mode by command. startRunning reaches a running game, each "land" scores, and "hit",
 * or no landing for long enough, loses. The tests read GameManager's static fields,
 * Time.timeScale, PlayerPrefs and printed lines to check scoring, stair batches, speed steps,
 * losing, ads, replay, the rewarded continue and the camera.
 */
using System.Linq;
using Gamelogic.Colors;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RunModeTests
{
	static GameObject find(string name) => Host.find(name);
	/// <summary>
	/// Looked up on each access, so after a reload it refers to the new scene's ball.
	/// </summary>
	static ballCharacter ball => find("Ball").GetComponent<ballCharacter>();
	/// <summary>
	/// Recomputed on each call from Engine.objects, in that list's order.
	/// </summary>
	static GameObject[] stairs => Engine.objects.Where(g => g.name == "StairPiece").ToArray();

	static void startRunning()
	{
		Play.start("main_run");
		// The tap comes after 1.2 s because a tap in the first second does not start the run.
		Play.run("wait 1.2", "tap");
	}

	static string lose() => Play.run("hit", "wait 0.5");

	[Fact]
	public void aTapAfterTheFirstSecondStartsTheRun()
	{
		Play.start("main_run");
		PlayerPrefs.SetInt("highscore", 7);
		// The best is stored after start, and the level is reloaded so the new high score is read.
		Application.LoadLevel("main_run");
		Play.run("wait 0.2", "tap");
		Assert.False(GameManager.gameStarted);
		Play.run("wait 1", "tap");
		Assert.True(GameManager.gameStarted);
		Assert.Equal("BEST: 7", find("Best").GetComponent<Text>().text);
		Assert.False(find("Best").activeSelf || find("TapToPlayScreen").activeSelf);
		Assert.True(find("GameManager").GetComponent<AudioSource>().isPlaying);
		Assert.True(find("Character").GetComponent<Animator>().enabled);
		Assert.True(find("Coins").activeSelf);
	}

	[Fact]
	public void theTapToPlayButtonStartsTheRun()
	{
		Play.start("main_run");
		Play.run("wait 1.2", "press TapToPlay");
		Assert.True(GameManager.gameStarted);
		Assert.False(find("Best").activeSelf || find("TapToPlayScreen").activeSelf);
	}

	[Fact]
	public void eachTapTurnsTheBallToItsNextDirectionWithTheTurnSound()
	{
		startRunning();
		var next = ball.myNextDirection;
		Play.run("tap");
		Assert.Equal(next, ball.myCurrentDirection);
		var audio = find("Ball").GetComponent<AudioSource>();
		Assert.True(audio.isPlaying);
		Assert.Equal("turn", audio.clip.name);
	}

	[Fact]
	public void stairsComeInBatchesOfTwelveWithoutTwoTurnsInARow()
	{
		Play.start("main_run");
		Play.run("wait 0.5");
		Assert.Equal(12, stairs.Length);
		// A stair counts as a turn when its yaw rounds to a value other than zero. The first stair
		// must be straight, and no two neighbours may both turn.
		var turns = stairs.Select(s => Mathf.RoundToInt(s.transform.eulerAngles.y) != 0).ToList();
		Assert.False(turns[0]);
		Assert.DoesNotContain(true, turns.Zip(turns.Skip(1), (a, b) => a && b));
		Assert.All(stairs, s => Assert.Equal("1", s.transform.Find("Label").GetComponent<TextMesh>().text));
		Play.run("tap", "land", "land");
		// Each landing adds one stair labelled with the next number. Nine landings plus a later
		// batch of twelve give the 33 below.
		Assert.Equal(14, stairs.Length);
		Assert.Equal("2", stairs.Last().transform.Find("Label").GetComponent<TextMesh>().text);
		for (int i = 0; i < 7; i++) Play.run("land");
		Play.run("wait 0.2");
		Assert.Equal(12 + 9 + 12, stairs.Length);
	}

	[Fact]
	public void landingScoresAndColoursTheStairAndTheHitParticles()
	{
		startRunning();
		Play.run("land");
		Assert.Equal(1, GameManager.score);
		Assert.Equal("1", find("Score").GetComponent<Text>().text);
		var first = stairs[0];
		var bottom = first.transform.Find("Bottom");
		var touched = bottom.GetComponent<Bottom_Stair_Trigger>().touchedColor;
		Assert.Equal(touched, first.transform.Find("Label").GetComponent<TextMesh>().color);
		var palette = find("GameManager").GetComponent<PaletteGenerator>().palette.colors.ToList();
		Assert.Equal(first.GetComponent<MeshRenderer>().material.color, find("HitParticle").GetComponent<ParticleSystemRenderer>().material.color);
		// Sending the trigger again for the same stair must leave the score at 1 and the stair
		// count at 13.
		bottom.gameObject.SendMessage("OnTriggerEnter", find("Ball").GetComponent<Collider>());
		Assert.Equal(1, GameManager.score);
		Assert.Equal(13, stairs.Length);
		var order = stairs.Take(6).Select(s => palette.IndexOf(s.GetComponent<MeshRenderer>().material.color)).ToList();
		// The first six stairs take consecutive palette colours, wrapping at the end; with five
		// colours, index 4 is followed by 0.
		Assert.All(order.Zip(order.Skip(1)), p => Assert.Equal((p.First + 1) % palette.Count, p.Second));
	}

	[Fact]
	public void theGameSpeedsUpAtEachScoreMark()
	{
		startRunning();
		// The score is set two below each mark. The first landing leaves the speed at 2.5, and the
		// second reaches the mark and sets it; for example 3 to 4 to 5 gives 2.8. The speed is
		// reset to 2.5 before the next mark.
		foreach (var (mark, speed) in new[] { (5, 2.8f), (15, 3f), (30, 3.2f), (45, 3.4f), (60, 3.5f), (100, 3.6f) })
		{
			GameManager.score = mark - 2;
			Play.run("land");
			Assert.Equal(2.5f, Time.timeScale);
			Play.run("land");
			Assert.Equal(speed, Time.timeScale);
			Time.timeScale = 2.5f;
		}
	}

	[Fact]
	public void hittingAnObstacleOrFlyingTooLongLosesAndKeepsTheBest()
	{
		startRunning();
		Play.run("land", "land");
		string said = lose();
		Assert.True(find("LostScreen").activeSelf);
		Assert.Equal("2", find("LostScore").GetComponent<Text>().text);
		Assert.Equal("2", find("LostBest").GetComponent<Text>().text);
		Assert.Equal(2, PlayerPrefs.GetInt("highscore"));
		Assert.Contains("report 2 to stairsGameLeader", said);
		Assert.Contains("banner visible: True", said);

		// Without "hit", one landing and then 1.3 s with no landing also loses; the stored best of
		// 10 is higher, so it is kept.
		startRunning();
		PlayerPrefs.SetInt("highscore", 10);
		Play.run("land", "wait 1.3");
		Assert.True(find("LostScreen").activeSelf);
		Assert.Equal("1", find("LostScore").GetComponent<Text>().text);
		Assert.Equal("10", find("LostBest").GetComponent<Text>().text);
		Assert.Equal(10, PlayerPrefs.GetInt("highscore"));
	}

	[Fact]
	public void everyThirdLossShowsAnInterstitialUnlessAdsWereBought()
	{
		startRunning();
		// The counter is static, so it is zeroed before counting losses; only the third loss shows
		// an interstitial.
		GameManager.adsCounter = 0;
		for (int loss = 1; loss <= 3; loss++)
		{
			Assert.Equal(loss == 3, lose().Contains("interstitial shown"));
			Play.run("press PlayAgain", "wait 1", "wait 1.2", "tap");
		}
		PlayerPrefs.SetInt("meNoAds", 1);
		// With ads bought, the loss that would be third shows nothing.
		GameManager.adsCounter = 2;
		Assert.DoesNotContain("interstitial shown", lose());
	}

	[Fact]
	public void playAgainReloadsTheRunWithTheBestKept()
	{
		startRunning();
		Play.run("land", "land");
		lose();
		Play.run("press PlayAgain", "wait 0.7");
		Assert.True(find("LostScreen") == null || !find("LostScreen").activeSelf);
		Play.run("wait 0.2");
		Assert.Equal(0, GameManager.score);
		Assert.Equal("BEST: 2", find("Best").GetComponent<Text>().text);
		Assert.True(find("TapToPlayScreen").activeSelf);
	}

	[Fact]
	public void continueAfterTheRewardedVideoRevivesTheBallAtTheNewestStair()
	{
		Play.start("menu");
		AdinCube.Rewarded.Show(); // uses up a video the loader fetched, with no game listening
		startRunning();
		Play.run("land");
		lose();
		// The first Continue press finds no video and fetches one; the second press plays it. The
		// game stays unpaused at speed 2.5 after both.
		Assert.Contains("rewarded video fetched", Play.run("press Continue"));
		Assert.Equal(2.5f, Time.timeScale);
		Assert.False(AudioListener.pause);
		Assert.Contains("rewarded video watched", Play.run("press Continue"));
		// The newest stair is read right after the video, and the ball must be at its respawn
		// point half a second later.
		var newest = Stair.instance.lastStairContainer;
		Assert.False(find("LostScreen").activeSelf);
		Assert.Equal(2.5f, Time.timeScale);
		Assert.False(AudioListener.pause);
		Play.run("wait 0.5");
		Assert.Equal(newest.RespawnPoint.position, find("Ball").transform.position);
		Play.run("wait 1");
		Assert.True(find("TapToPlayScreen").activeSelf);
		Play.run("tap", "tap");
		Assert.True(GameManager.gameStarted);
		Assert.True(find("Ball").GetComponent<AudioSource>().isPlaying);
		Assert.True(find("Character").activeSelf);
		Play.run("land");
		// The score carries over through the revive, from 1 to 2.
		Assert.Equal(2, GameManager.score);
		lose();
		Assert.True(find("LostScreen").activeSelf);
	}

	[Fact]
	public void theContinueCountdownEndsTheRun()
	{
		startRunning();
		// Turning the continue screen on starts its countdown, which reaches 0 between 0.1 and 0.2
		// s and then swaps to the lost screen.
		find("ContinueScreen").SetActive(true);
		Play.run("wait 0.1");
		Assert.False(find("LostScreen").activeSelf);
		Play.run("wait 0.1");
		Assert.True(find("LostScreen").activeSelf);
		Assert.False(find("ContinueScreen").activeSelf);
		Assert.Equal("0", find("Countdown").GetComponent<Text>().text);
	}

	[Fact]
	public void theCameraFollowsTheBallAndTheLeaderboardOpens()
	{
		startRunning();
		Play.run("land", "land", "land");
		var camera = find("Main Camera").transform;
		// The camera aims at the ball plus (6, 10, -6) and must more than halve its distance to
		// that point in half a second.
		var goal = find("Ball").transform.position + new Vector3(6, 10, -6);
		float before = Vector3.Distance(camera.position, goal);
		Play.run("wait 0.5");
		Assert.True(Vector3.Distance(camera.position, goal) < before / 2);
		lose();
		Assert.Contains("leaderboard shown", Play.run("press Leaderboard"));
	}
}
