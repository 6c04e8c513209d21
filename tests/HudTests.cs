/*
 * Checks the HUD texts and bars while frames run, the level loader's two log lines across one
 * frame, and a SaveLoad round trip through the file in persistentDataPath. Each test starts from a
 * fresh settings folder.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The HUD, the level loader and the saved games.</summary>
public class HudTests
{
	[Fact]
	public void TheHudFollowsCoinsFrameTimeAndSound()
	{
		GameController game = Play.Start();
		Play.Player.CoinsCollected = 3;
		// A one-second mono clip of constant 0.1 gives the volume bars a steady level.
		AudioClip level = AudioClip.Create("level", 44100, 1, 44100, false);
		level.SetData(Enumerable.Repeat(0.1f, 44100).ToArray(), 0);
		game.GetComponent<AudioSource>().clip = level;
		Play.Frames(200);
		Assert.Equal("3", Play.Get<Text>("ScoreText").text);
		// The frame time is 16.7 ms, which is shown as 60 fps.
		Assert.Equal("16.7 ms (60 fps)", Play.Get<Text>("FPSText").text);
		Assert.Equal(70f, Play.Get<RectTransform>("VolumeLeft").sizeDelta.x, 0);
		Assert.Equal(10f, Play.Get<RectTransform>("VolumeRight").sizeDelta.y);

		Transform bar = GameObject.Find("ScoreBar1").transform;
		float height = bar.localScale.y;
		Assert.InRange(height, 0.2f, 1f);
		Play.Frames(20);
		Assert.NotEqual(height, bar.localScale.y);

		Animator help = Play.Get<Animator>("HelpText");
		Assert.Equal("helpText", help.state);
		// Turning the object off and on again replays its animation, so clearing the state proves
		// the replay happened.
		help.state = null;
		help.gameObject.SetActive(false);
		help.gameObject.SetActive(true);
		Assert.Equal("helpText", help.state);
	}

	[Fact]
	public void TheLevelLoaderLogsOnceTheLevelIsLoaded()
	{
		Play.Start();
		Play.Do("click LevelLoader levelLoader");
		Assert.True(Play.Logged("LoadLevelAsync Menu"));
		Assert.False(Play.Logged("Loading complete: Menu"));
		Play.Frames(1);
		Assert.True(Play.Logged("Loading complete: Menu"));
	}

	[Fact]
	public void SavedGamesAreReadBackAndAnUnreadableFileKeepsTheList()
	{
		Play.NewFolder();
		SaveLoad.savedGames = new List<Game>();
		Game.current = new Game();
		Game.current.score.score = 5;
		SaveLoad.Save();
		SaveLoad.savedGames = new List<Game>();
		SaveLoad.Load();
		Assert.Equal(5, SaveLoad.savedGames.Single().score.score);

		// An unreadable file leaves the list that was loaded before unchanged.
		File.WriteAllText(Application.persistentDataPath + "/savedGames.gd", "not a saved game");
		SaveLoad.Load();
		Assert.Equal(5, SaveLoad.savedGames.Single().score.score);
	}
}
