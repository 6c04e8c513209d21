/*
 * Checks steering through the example's typed input. Swipes move the Player between lanes 2.5
 * apart, capped at the edges. Taps and space start a swap animation with a cooldown. Keys q, w and
 * escape set the game-over flag, clear it and quit.
 */
using UnityEngine;
using Xunit;

/// <summary>Steering through the example's typed input: swipes, taps and keys.</summary>
public class InputTests
{
	static float X => Play.Player.transform.position.x;

	[Fact]
	public void AFastSwipeMovesOneLaneNoneBeyondTheEdgeAndASlowOneNothing()
	{
		Play.Start();
		Play.Do("click Game StartGame");
		// q sets GameOverB, as the last test shows, before the lanes are checked.
		Play.Do("key q");
		// A swipe at speed 0.3 counts as slow and moves nothing.
		Play.Do("swipe left 0.3");
		Play.Frames(20);
		Assert.Equal(0f, X, 2);

		Play.Do("swipe left");
		Play.Frames(30);
		Assert.Equal(-2.5f, X, 2);
		Play.Do("swipe left");
		Play.Frames(30);
		Assert.Equal(-2.5f, X, 2);
		Play.Do("swipe right");
		Play.Frames(30);
		Assert.Equal(0f, X, 2);
	}

	[Fact]
	public void ATapOrSpaceSwapsButNotOverTheUiNorDuringTheCooldown()
	{
		Play.Start();
		Play.Do("click Game StartGame");
		Play.Do("key q");
		Animator animator = Play.Player.PlayerAnimator;
		// A tap over the UI is ignored.
		Play.Do("tap ui");
		Assert.Null(animator.state);
		Play.Do("tap");
		Assert.Equal("rotateOnce", animator.state);
		Assert.True(Play.Player.GetComponent<AudioSource>().isPlaying);
		// A swap leaves the lane as it is, so a swipe right still leads to the right lane.
		Play.Do("swipe right");
		Play.Frames(20);
		Assert.Equal(2.5f, X, 2);
		// The tap was 20 frames ago, so the swap is still cooling down: space does nothing and the
		// swipe's animation remains.
		Play.Do("key space");
		Assert.Equal("player_right", animator.state);
		Play.Frames(45);
		Play.Do("key space");
		// After 65 frames the second swap plays rotateTwice.
		Assert.Equal("rotateTwice", animator.state);

		Play.Do("click Game SetupSound");
		Play.Frames(45);
		Play.Do("tap");
		Assert.Equal("rotateOnce", animator.state);
		// With sounds off, the swap still animates but plays no sound.
		Assert.False(Play.Player.GetComponent<AudioSource>().isPlaying);
	}

	[Fact]
	public void KeysAndTouchesDoNothingInTheMenuQAndWSetTheGameOverFlagEscapeQuits()
	{
		GameController game = Play.Start();
		// In the menu, space and tap start nothing, and GameOverB is already set.
		Play.Do("key space");
		Play.Do("tap");
		Play.Do("key w");
		Assert.Null(Play.Player.PlayerAnimator.state);
		Assert.True(game.GameOverB);

		Play.Do("click Game StartGame");
		Play.Do("key q");
		Assert.True(game.GameOverB);
		Play.Do("key w");
		Assert.False(game.GameOverB);
		Assert.False(Host.quit);
		Play.Do("key escape");
		Assert.True(Host.quit);
	}
}
