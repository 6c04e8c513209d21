/*
 * Reads an optional --seed, builds the scene, runs one frame and prints the status. Then it turns
 * each line of standard input into a command until input ends or Host.quit is set. Run dispatches
 * on the first word, and a line it cannot parse prints the usage text. Keys and touches are only
 * queued on Host and take effect in the frames run right after, so each status line shows the
 * state those frames left.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Plays Unity's part: builds the scene, runs the frames and turns typed lines into the player's
/// input, printing after each what a player would see.
/// </summary>
public static class Program
{
	const string Usage = "commands: frames N | key space|q|w|escape | swipe left|right [SECONDS] | tap [ui] | click OBJECT METHOD [ARG]";

	public static void Main(string[] args)
	{
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
		int seedAt = Array.IndexOf(args, "--seed");
		// Given "--seed 7", seedAt points at "--seed" and args[seedAt + 1] is parsed as 7; without
		// the flag Build gets null and does not seed Random.
		GameController game = Scene.Build(seedAt >= 0 ? int.Parse(args[seedAt + 1]) : (int?)null);
		// The first frame wakes the scene's scripts and runs their Start, so Status reads state
		// the scripts have already set up.
		Host.Frame();
		Console.WriteLine(Status(game));
		for (string line; !Host.quit && (line = Console.ReadLine()) != null;) {
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) continue;
			if (!Run(words)) Console.WriteLine(Usage);
			Console.WriteLine(Status(game));
		}
	}

	public static bool Run(string[] words)
	{
		switch (words[0]) {
			case "frames" when words.Length == 2 && int.TryParse(words[1], out int count):
				Frames(count);
				return true;
			case "key" when words.Length == 2 && Enum.TryParse(words[1], true, out KeyCode key):
				Host.Press(key);
				// Press only queues the key for the next frame, so one frame runs for scripts to
				// see it down.
				Frames(1);
				return true;
			case "swipe" when words.Length >= 2 && (words[1] == "left" || words[1] == "right"):
				float seconds = words.Length > 2 ? float.Parse(words[2], CultureInfo.InvariantCulture) : 0.1f;
				// A swipe moves 120 pixels, left as negative; with no duration given it lasts 0.1
				// s.
				Swipe(words[1] == "left" ? -120 : 120, seconds);
				return true;
			case "tap":
				// A plain tap clears the UI mark first, so an earlier "tap ui" does not carry
				// over.
				EventSystem.current.pointersOverUI.Clear();
				if (words.Length > 1 && words[1] == "ui") EventSystem.current.pointersOverUI.Add(0);
				Touch(TouchPhase.Began, 0);
				Touch(TouchPhase.Ended, 0);
				return true;
			case "click" when words.Length >= 3:
				GameObject target = GameObject.Find(words[1]);
				if (target == null) Console.WriteLine("no object " + words[1]);
				else target.SendMessage(words[2], words.Length > 3 ? words[3] : null);
				return true;
			default:
				return false;
		}
	}

	static void Frames(int count)
	{
		for (int i = 0; i < count && !Host.quit; i++) Host.Frame();
	}

	/// <summary>A touch that begins, moves sideways by dx pixels and ends the given seconds later.</summary>
	static void Swipe(float dx, float seconds)
	{
		EventSystem.current.pointersOverUI.Clear();
		Touch(TouchPhase.Began, 0);
		float start = Time.time;
		// Adding smoothDeltaTime predicts the time of the next frame, so Ended goes out in the
		// first frame that reaches the duration; the 1e-4 margin keeps rounding from adding a
		// Moved frame. If that delta is 1/60 s, a 0.1 s swipe sends five Moved frames, then Ended.
		while (Time.time + Time.smoothDeltaTime - start < seconds - 1e-4f)
			Touch(TouchPhase.Moved, dx / 2);
		Touch(TouchPhase.Ended, dx);
	}

	static void Touch(TouchPhase phase, float dx)
	{
		Host.Touch(new Touch { fingerId = 0, phase = phase, position = new Vector2(400 + dx, 300) });
		Frames(1);
	}

	public static string Status(GameController game)
	{
		PlayerController player = GameObject.Find("Player").GetComponent<PlayerController>();
		BendControl bend = game.GetComponent<BendControl>();
		string screen = game.GameOverScreen.activeSelf
			? $"gameover(final {game.FinalScore.text}, best {game.PlayerBestScore.text})"
			: game.IngameUI.activeSelf ? "ingame" : "none";
		int pieces = UnityEngine.Object.FindObjectsOfType<Collider>().Count(c => c.CompareTag("ObstacleBlue") || c.CompareTag("ObstacleRed"));
		return $"frame={Time.frameCount} coins={player.CoinsCollected} distance={player.Distance:0.0} x={player.transform.position.x:0.00} " +
			$"speed={player.PlayerSpeed} anim={player.PlayerAnimator.state} menu={game.MainMenu} gameOver={game.GameOverB} best={game.BestScore} screen={screen} " +
			$"error=\"{game.errorText.text}\"({game.ErrorPanel.GetComponent<Animator>().state}) " +
			$"music={(game.GetComponent<AudioSource>().isPlaying ? "on" : "off")} sounds={(game.SoundsOn ? "on" : "off")} " +
			$"ragdoll={(GameObject.Find("Head").GetComponent<Collider>().enabled ? "on" : "off")} roadPieces={UnityEngine.Object.FindObjectsOfType<WorldObject>().Length} pieces={pieces} " +
			$"bend=h{bend.f_hbend:0.00000},v{bend.f_vbend:0.00000},z{bend.f_zbend:0.00}";
	}
}
