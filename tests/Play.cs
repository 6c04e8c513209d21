using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs the example's scene as the program does, with its settings in a fresh folder.</summary>
static class Play
{
	public static GameController Start(bool freshFolder = true)
	{
		if (freshFolder) NewFolder();
		GameController game = Scene.Build(1);
		Host.Frame();
		return game;
	}

	public static void NewFolder() => Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH",
		Path.Combine(Path.GetTempPath(), "lane-runner-tests", Guid.NewGuid().ToString()));

	/// <summary>A line typed into the example.</summary>
	public static void Do(string line) => Assert.True(Program.Run(line.Split(' ')));

	public static void Frames(int count)
	{
		for (int i = 0; i < count; i++) Host.Frame();
	}

	public static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();

	public static PlayerController Player => Get<PlayerController>("Player");

	/// <summary>A piece with the tag, standing at the player.</summary>
	public static GameObject Drop(string tag, float x = 0, bool trigger = true)
	{
		GameObject piece = new GameObject(tag) { tag = tag };
		piece.AddComponent<Collider>().isTrigger = trigger;
		piece.transform.position = new Vector3(x, 0, 0);
		return piece;
	}

	/// <summary>The road pieces lie back to back, pieceSize (16) apart.</summary>
	public static void AssertPiecesBackToBack()
	{
		float[] z = UnityEngine.Object.FindObjectsOfType<WorldObject>().Select(w => w.transform.position.z).OrderBy(v => v).ToArray();
		Assert.All(z.Skip(1).Zip(z, (next, previous) => next - previous), gap => Assert.Equal(16f, gap, 3));
	}

	public static bool Logged(string line) => Host.Log.Contains(line);
}
