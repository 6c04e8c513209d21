// Stand-ins for the plug-ins the scripts use, which cannot be had here: Google Play Games (a
// sign-in service), the Admob ad script (an ad service) and the app-store handler (an app store).
// Each prints what it is asked to do; Host.Log keeps it.
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform
	{
		public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();

		/// <summary>Makes the instance Social.Active.</summary>
		public static void Activate() => Social.Active = Instance;

		public void ShowLeaderboardUI(string leaderboardId) => Host.Print("ShowLeaderboardUI " + leaderboardId);

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			Host.Print("ReportScore " + score + " " + board);
			callback(true);
		}

		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			Host.Print("ReportProgress " + achievementID + " " + progress);
			callback(true);
		}
	}
}

// Namespaces that the scripts name in a using and take nothing from.
namespace GooglePlayGames.BasicApi { class Unused { } }
namespace GooglePlayGames.BasicApi.SavedGame { class Unused { } }
namespace GooglePlayGames.BasicApi.Multiplayer { class Unused { } }

/// <summary>The ad script: a loaded interstitial is shown once.</summary>
public class Admob : MonoBehaviour
{
	bool loaded;

	public void LoadInterstitial()
	{
		loaded = true;
		Host.Print("Admob LoadInterstitial");
	}

	public void ShowInterstitial()
	{
		Host.Print(loaded ? "Admob ShowInterstitial" : "Admob ShowInterstitial: none loaded");
		loaded = false;
	}
}

public class Singleton<T> where T : new()
{
	public static T Instance { get; } = new T();
}

public class AppstoreHandler
{
	public void openAppInStore(string appId) => Host.Print("openAppInStore " + appId);
}
