/*
 * Checks GameController's jobs end to end. Each test builds the scene with Play.Start, types
 * commands through Play.Do, advances frames and checks objects, shader globals, saved settings and
 * the lines in Host.Log. Calling Start with freshFolder false keeps the settings folder, so the
 * new game reads what the previous one saved. Host, Input, Shader and the log are static, which is
 * why the assembly runs its tests one at a time.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>GameController's jobs: start-up, start, game over, restart, options and links.</summary>
public class GameTests
{
	[Fact]
	public void StartUpReadsTheSettingsLaysTheTrackAndBends()
	{
		GameController game = Play.Start();
		Assert.True(game.SoundsOn);
		Assert.False(game.MenuSounds.mute);
		Assert.True(game.GetComponent<AudioSource>().isPlaying);
		// Start-up lays six road pieces.
		Assert.Equal(6, UnityEngine.Object.FindObjectsOfType<WorldObject>().Length);
		Play.AssertPiecesBackToBack();
		Assert.True(Shader.IsKeywordEnabled("BEND_ON"));
		Assert.Equal(game.GetComponent<BendControl>().f_zbend, Shader.GetGlobalFloat("_SPREAD"));
		// The green channel of the global game colour is compared to two decimal places.
		Assert.Equal(0.5f, Shader.GetGlobalColor("_GAMECOLOR").g, 2);

		// For Sounds and Musics, 1 is the off setting, as the asserts after the restart show.
		PlayerPrefs.SetInt("Player Score", 7);
		PlayerPrefs.SetInt("Sounds", 1);
		PlayerPrefs.SetInt("Musics", 1);
		PlayerPrefs.Save();
		game = Play.Start(freshFolder: false);
		Assert.Equal(7, game.BestScore);
		Assert.False(game.SoundsOn);
		Assert.True(game.MenuSounds.mute);
		Assert.False(game.GetComponent<AudioSource>().isPlaying);
	}

	[Fact]
	public void StartGameResetsTheRunAndLoadsAnInterstitialOnlyBeforeAGameOver()
	{
		GameController game = Play.Start();
		Play.Player.CoinsCollected = 3;
		// Do fails the test if Program.Run rejects the line, so a mistyped command shows up here.
		Play.Do("click Game StartGame");
		Assert.Equal(0, Play.Player.CoinsCollected);
		Assert.Equal(0f, Play.Player.Distance);
		Assert.False(game.MainMenu);
		Assert.False(game.GameOverB);
		Assert.True(Play.Logged("Admob LoadInterstitial"));

		Play.Do("click Game GameOver");
		// The log is cleared so the next check sees only lines written by the second StartGame.
		Host.Log.Clear();
		Play.Do("click Game StartGame");
		Assert.False(Play.Logged("Admob LoadInterstitial"));
	}

	[Fact]
	public void GameOverSavesTheBestReportsItAndShowsTheScreenAfterTheWait()
	{
		GameController game = Play.Start();
		Play.Do("click Game StartGame");
		Play.Player.CoinsCollected = 12;
		Play.Do("click Game GameOver");
		// A score of 12 reaches only the first achievement step, 10.
		Assert.True(Play.Logged("ReportProgress YOUR_ACHIEVEMENT_ID_10 100"));
		Assert.True(Play.Logged("ReportScore 12 YOUR_LEADERBOARD_ID"));
		Assert.True(Play.Logged("Analytics gameOver Score=12"));
		Assert.Equal(0f, Play.Player.PlayerSpeed);
		// The screen appears between 55 and 65 frames after the game over. At 16.7 ms a frame, the
		// rate the HUD test shows, that is about 0.92 to 1.08 s.
		Play.Frames(55);
		Assert.False(game.GameOverScreen.activeSelf);
		Play.Frames(10);
		Assert.True(game.GameOverScreen.activeSelf);
		Assert.False(game.IngameUI.activeSelf);
		Assert.Equal("12", game.FinalScore.text);
		Assert.Equal("12", game.PlayerBestScore.text);
		Assert.Equal("ErrorIdle", game.ErrorPanel.GetComponent<Animator>().state);

		Assert.Equal(12, Play.Start(freshFolder: false).BestScore);
	}

	[Fact]
	public void EachNewBestUnlocksEveryAchievementItReaches()
	{
		Play.Start();
		// Tracing the scores: 9 reaches none; 60 is a new best reaching 10 and 50; 20 is not a new
		// best, so nothing is unlocked; 1000 reports all five, including the two already reported.
		// The score is sent to the leaderboard every time.
		foreach ((int score, string[] ids) in new[] { (9, new string[0]), (60, new[] { "10", "50" }), (20, new string[0]), (1000, new[] { "10", "50", "100", "500", "1000" }) }) {
			Host.Log.Clear();
			Play.Player.CoinsCollected = score;
			Play.Do("click Game GameOver");
			// Assert.Equal on the two sequences also checks their order.
			Assert.Equal(ids.Select(id => "ReportProgress YOUR_ACHIEVEMENT_ID_" + id + " 100"), Host.Log.Where(l => l.StartsWith("ReportProgress")));
			Assert.True(Play.Logged("ReportScore " + score + " YOUR_LEADERBOARD_ID"));
		}
	}

	[Fact]
	public void TheSixthGameOverShowsTheInterstitialAndCountingStartsAgain()
	{
		GameController game = Play.Start();
		Play.Do("click Game StartGame");
		for (int i = 1; i <= 6; i++) {
			Assert.False(Play.Logged("Admob ShowInterstitial"));
			Play.Do("click Game GameOver");
			// Each round waits 70 frames, so every game-over screen has shown before the next
			// round.
			Play.Frames(70);
		}
		Assert.True(Play.Logged("Admob ShowInterstitial"));
		Assert.True(game.GameOverScreen.activeSelf);
		Host.Log.Clear();
		// Once the ad has shown, the next start loads a fresh one and the count restarts, so the
		// following game over shows nothing.
		Play.Do("click Game StartGame");
		Assert.True(Play.Logged("Admob LoadInterstitial"));
		Play.Do("click Game GameOver");
		Play.Frames(70);
		Assert.False(Play.Logged("Admob ShowInterstitial"));
	}

	[Fact]
	public void RestartMainMenuAndEndSetTheRunAsEachShould()
	{
		GameController game = Play.Start();
		Play.Do("click Game StartGame");
		Play.Do("click Game GameOver");
		Play.Frames(70);
		Play.Player.CoinsCollected = 4;
		Play.Do("click Game RestartGame");
		Assert.False(game.GameOverB);
		Assert.False(game.MainMenu);
		Assert.Equal(25f, Play.Player.PlayerSpeed);
		Assert.Equal(0, Play.Player.CoinsCollected);
		Assert.False(game.GameOverScreen.activeSelf);
		Assert.True(game.IngameUI.activeSelf);

		Play.Player.CoinsCollected = 2;
		Play.Player.PlayerSpeed = 0;
		// MainMenuReset sets both MainMenu and GameOverB, and it also restores a speed of 0 to 25.
		Play.Do("click Game MainMenuReset");
		Assert.True(game.MainMenu);
		Assert.True(game.GameOverB);
		Assert.Equal(25f, Play.Player.PlayerSpeed);
		Assert.Equal(0, Play.Player.CoinsCollected);

		Play.Player.CoinsCollected = 2;
		Play.Player.Distance = 5;
		// MainMenu is cleared by hand so the test can see EndGame set it again.
		game.MainMenu = false;
		Play.Do("click Game EndGame");
		Assert.True(game.MainMenu);
		Assert.Equal(0, Play.Player.CoinsCollected);
		Assert.Equal(0f, Play.Player.Distance);
	}

	[Fact]
	public void MusicAndSoundsTurnOffAndOnAndStaySoAfterARestart()
	{
		GameController game = Play.Start();
		// Both settings start on, so one click each turns them off. The On images become active
		// while their setting is off, as the asserts show.
		Play.Do("click Game SetupMusic");
		Play.Do("click Game SetupSound");
		Assert.False(game.GetComponent<AudioSource>().isPlaying);
		Assert.True(game.musicsOnImage.activeSelf);
		Assert.True(game.MenuSounds.mute);
		Assert.True(game.soundsOnImage.activeSelf);

		game = Play.Start(freshFolder: false);
		Assert.False(game.MusicsOn);
		Assert.False(game.GetComponent<AudioSource>().isPlaying);
		Assert.False(game.SoundsOn);
		Assert.True(game.MenuSounds.mute);
		Play.Do("click Game SetupMusic");
		Play.Do("click Game SetupSound");
		Assert.True(game.GetComponent<AudioSource>().isPlaying);
		Assert.False(game.musicsOnImage.activeSelf);
		Assert.False(game.MenuSounds.mute);
		Assert.False(game.soundsOnImage.activeSelf);
		Assert.True(Play.Start(freshFolder: false).MusicsOn);
	}

	[Fact]
	public void LinksOpenTheirTargets()
	{
		Play.Start();
		Play.Do("click Game openStore");
		Play.Do("click Game openFacebook");
		// Both links log the same OpenURL line, so it is counted twice.
		Assert.Equal(2, Host.Log.Count(l => l == "OpenURL \"\""));
		Play.Do("click Game openHighscores");
		Assert.True(Play.Logged("ShowLeaderboardUI YOUR_LEADERBOARD_ID"));
		// Any button name other than ViewApp opens nothing in the store.
		Play.Do("click Store OnButtonClick Other");
		Assert.DoesNotContain(Host.Log, l => l.StartsWith("openAppInStore"));
		Play.Do("click Store OnButtonClick ViewApp");
		Assert.True(Play.Logged("openAppInStore com.example.app"));
	}
}
