/*
 * Checks the track: WorldObject pieces scroll toward the player and are replaced ahead, road
 * objects appear only while a run is on, and the bend eases through the shader globals. It also
 * checks what happens when a tagged piece from Play.Drop reaches the player, the missile and
 * crate, and the RoadObjects reshuffle. Play.Drop places a tagged trigger at the player's
 * position.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The track, the pieces, the pickups and the missile.</summary>
public class TrackTests
{
	static WorldObject[] Pieces => UnityEngine.Object.FindObjectsOfType<WorldObject>();
	/// <summary>
	/// This counts the blue and red obstacles, the only pieces whose colour matters.
	/// </summary>
	static int Coloured => UnityEngine.Object.FindObjectsOfType<Collider>().Count(c => c.CompareTag("ObstacleBlue") || c.CompareTag("ObstacleRed"));
	static Transform Child(WorldObject piece, string name) => piece.transform.Cast<Transform>().Single(t => t.name == name);

	[Fact]
	public void TheTrackScrollsRecyclesAndGeneratesRoadObjectsOnlyWhileTheGameRuns()
	{
		Play.Start();
		WorldObject[] first = Pieces;
		WorldObject far = first.OrderBy(p => p.transform.position.z).Last();
		float start = far.transform.position.z;
		Play.Frames(30);
		// At speed 25 and 16.7 ms a frame, 30 frames are 0.5 s, or 12.5 units.
		Assert.InRange(start - far.transform.position.z, 12f, 13f);
		Play.Frames(60);
		Assert.Equal(0, Coloured);
		Assert.Equal(6, Pieces.Length);
		// At least one piece is a new object, yet there are still six.
		Assert.Contains(Pieces, p => !first.Contains(p));
		Play.AssertPiecesBackToBack();

		Play.Do("click Game StartGame");
		Play.Frames(40);
		// Forty frames at 25 units a second are about 16.7 units.
		Assert.InRange(Play.Player.Distance, 16f, 17.5f);
		Assert.True(Coloured > 0);
		WorldObject generated = Pieces.First(p => p.RoadObj01.transform.childCount > 0);
		Play.Frames(10);
		Assert.Equal(1, generated.RoadObj01.transform.childCount);
		Assert.Equal(1, generated.RoadObj02.transform.childCount);
		Assert.All(Pieces, p => Assert.Equal(1, Child(p, "Pickups").childCount));
		Assert.Contains(Pieces, p => Child(p, "Decoration").childCount == 1 && Child(p, "Decoration").localScale.y > 1);

		Play.Do("key q");
		Play.Frames(1);
		// q clears the coloured obstacles within one frame.
		Assert.Equal(0, Coloured);
	}

	[Fact]
	public void TheBendEasesToItsTargetPicksANewOneAndTheSkyTurnsAgainstIt()
	{
		GameController game = Play.Start();
		BendControl bend = game.GetComponent<BendControl>();
		// After the first frame the bend sits 0.025 from 20, compared to four decimals.
		Assert.Equal(0.025f, System.Math.Abs(bend.f_zbend - 20f), 4);
		Play.Frames(220);
		float arrived = bend.f_zbend;
		Assert.Equal(bend.f_hbend, Shader.GetGlobalFloat("_HORIZONTALOFFSET"));
		// The sky turns the opposite way to the horizontal bend.
		Assert.True(System.Math.Sign(GameObject.Find("Sky").transform.rotation.y) == -System.Math.Sign(bend.f_hbend));
		Play.Frames(60);
		Assert.Equal(arrived, bend.f_zbend);
		Play.Frames(60);
		// Having arrived, the bend holds for 60 frames and then moves toward a new target.
		Assert.NotEqual(arrived, bend.f_zbend);
	}

	[Fact]
	public void APieceOfThePlayersColourIsCollectedAndTheOtherEndsTheRun()
	{
		GameController game = Play.Start();
		CollisionCheck check = Play.Get<CollisionCheck>("PlayerRig");
		GameObject blue = Play.Drop("ObstacleBlue");
		Play.Frames(2);
		Assert.Equal(1, Play.Player.CoinsCollected);
		// Unity's bool conversion of an Object is false once the object is destroyed.
		Assert.False(blue);
		Assert.True(check.CollectFX.activeSelf);
		Assert.True(check.GetComponents<AudioSource>()[0].isPlaying);
		Play.Frames(20);
		Assert.False(check.CollectFX.activeSelf);

		Play.Drop("ObstacleRed", 0.4f);
		Play.Frames(2);
		// WrongFX is moved to the x of the piece it hit.
		Assert.Equal(0.4f, check.WrongFX.transform.position.x);
		Assert.True(check.WrongFX.activeSelf);
		Assert.True(check.GetComponents<AudioSource>()[1].isPlaying);
		Assert.Equal("游戏失败", game.errorText.text);
		Assert.Equal("ErrorAppear", game.ErrorPanel.GetComponent<Animator>().state);
		// The game-over screen follows even without a StartGame.
		Play.Frames(65);
		Assert.True(game.GameOverScreen.activeSelf);
	}

	[Fact]
	public void WithRedTheRolesSwapAndSilentSoundsStaySilent()
	{
		GameController game = Play.Start();
		Play.Do("click Game SetupSound");
		CollisionCheck check = Play.Get<CollisionCheck>("PlayerRig");
		// Red swaps the roles, so red is collected and blue ends the run.
		check.Red = true;
		Play.Drop("ObstacleRed");
		Play.Frames(2);
		Assert.Equal(1, Play.Player.CoinsCollected);
		Assert.False(check.GetComponents<AudioSource>()[0].isPlaying);
		Play.Drop("ObstacleBlue");
		Play.Frames(2);
		Assert.Equal("游戏失败", game.errorText.text);
		Assert.Equal(1f, check.WrongFX.GetComponent<ParticleSystem>().startColor.g);
	}

	[Fact]
	public void APieceLetPassEndsTheRun()
	{
		GameController game = Play.Start();
		Play.Do("click Game StartGame");
		Play.Do("swipe left");
		// The swipe moves the player out of the piece's lane, so the piece passes uncollected.
		Play.Frames(240);
		Assert.Equal("继续努力", game.errorText.text);
		Assert.True(game.GameOverScreen.activeSelf);
		Assert.Equal(0, Play.Player.CoinsCollected);
	}

	[Fact]
	public void PickupsCountOnceBoostOnceCrashAndSwitchTheRagdollOn()
	{
		Play.Start();
		Play.Drop("Coin");
		Play.Frames(4);
		Assert.Equal(1, Play.Player.CoinsCollected);

		// The second canister comes 32 frames after the first and doesn't restart the boost: speed
		// falls back to 25 within 62 frames of the first.
		Play.Drop("GasCanister");
		Play.Frames(2);
		Assert.Equal(50f, Play.Player.PlayerSpeed);
		Play.Frames(30);
		Play.Drop("GasCanister");
		Play.Frames(2);
		Assert.Equal(50f, Play.Player.PlayerSpeed);
		Play.Frames(30);
		Assert.Equal(25f, Play.Player.PlayerSpeed);

		Play.Drop("Destroyable");
		Play.Frames(2);
		Assert.NotNull(GameObject.Find("HitFX(Clone)"));
		Play.Frames(60);
		Assert.Null(GameObject.Find("HitFX(Clone)"));

		// A non-trigger wall causes a crash that enables the head's collider and gravity.
		Play.Drop("wall", trigger: false);
		Play.Frames(2);
		GameObject head = GameObject.Find("Head");
		Assert.True(head.GetComponent<Collider>().enabled);
		Assert.True(head.GetComponent<Rigidbody>().useGravity);
		// No message sent during the crash may miss its receiver.
		Assert.DoesNotContain(Host.Log, l => l.Contains("no receiver"));
	}

	[Fact]
	public void TheMissileFliesAtHalfTheStepDestroysTheCrateAndRemovesItself()
	{
		Play.Start();
		Play.Frames(1);
		Assert.Equal(0.25f, GameObject.Find("Missile").transform.position.z, 3);
		Play.Frames(20);
		Assert.Null(GameObject.Find("Crate"));
		Assert.NotNull(GameObject.Find("HitFX(Clone)"));

		Play.Start();
		// Without the crate, the missile removes itself between 55 and 65 frames.
		UnityEngine.Object.Destroy(GameObject.Find("Crate"));
		Play.Frames(55);
		Assert.NotNull(GameObject.Find("Missile"));
		Play.Frames(10);
		Assert.Null(GameObject.Find("Missile"));
	}

	[Fact]
	public void RoadObjectsReshufflesUpToThreeTimesToAvoidARepeat()
	{
		Play.Start();
		GameObject a = Host.Prefab(new GameObject("A")), b = Host.Prefab(new GameObject("B"));
		RoadObjects road = new GameObject("Road").AddComponent<RoadObjects>();
		road.ObjectList = new[] { a, b };
		Play.Frames(1);
		WorldGenerator generator = Play.Get<WorldGenerator>("Game");
		int repeats = 0;
		// At 1 in 16, 1600 tries give about 100 repeats, and at 1 in 8 about 200, so a range of 60
		// to 150 tells the two apart.
		for (int i = 0; i < 1600; i++) {
			// LastPiece is set to a before each draw, so picking a again counts as a repeat.
			generator.LastPiece = a;
			road.SendMessage("reset");
			road.SendMessage("Generate");
			if (generator.LastPiece == a) repeats++;
		}
		// One in sixteen; one in eight when the last reshuffle was dropped.
		Assert.InRange(repeats, 60, 150);
	}
}
