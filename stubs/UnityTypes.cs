// Stand-in for the rest of the Unity engine the scripts call (UnityEngine and its UI, EventSystems,
// Analytics and SocialPlatforms namespaces): maths, time, random numbers, input, saved settings,
// application, shader globals, audio, animator, particles and UI, with no renderer or device.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	/// <summary>
	/// Vector2 keeps only the fields and operators the scripts use.
	/// </summary>
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero => new Vector2(0, 0);
		public static Vector2 right => new Vector2(1, 0);
		public static Vector2 up => new Vector2(0, 1);
		public float magnitude => (float)Math.Sqrt(x * x + y * y);
		public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
		public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 one => new Vector3(1, 1, 1);
		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp01(t);
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity => new Quaternion(0, 0, 0, 1);
		public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

		/// <summary>Degrees, applied z, then x, then y.</summary>
		public static Quaternion Euler(Vector3 euler) => Axis(euler.y, 0, 1, 0) * Axis(euler.x, 1, 0, 0) * Axis(euler.z, 0, 0, 1);

		static Quaternion Axis(float degrees, float x, float y, float z)
		{
			double half = degrees * Math.PI / 360;
			float s = (float)Math.Sin(half);
			return new Quaternion(x * s, y * s, z * s, (float)Math.Cos(half));
		}
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }
		/// <summary>
		/// This stub uses t without clamping it, so a t outside 0 to 1 gives a colour beyond either
		/// end; Unity's Color.Lerp clamps t to 0 to 1.
		/// </summary>
		public static Color Lerp(Color p, Color q, float t) => new Color(p.r + (q.r - p.r) * t, p.g + (q.g - p.g) * t, p.b + (q.b - p.b) * t, p.a + (q.a - p.a) * t);
	}

	public struct GradientColorKey
	{
		public Color color;
		public float time;
		public GradientColorKey(Color color, float time) { this.color = color; this.time = time; }
	}

	public class Gradient
	{
		public GradientColorKey[] colorKeys = new GradientColorKey[0];

		public Color Evaluate(float time)
		{
			GradientColorKey[] keys = colorKeys.OrderBy(k => k.time).ToArray();
			if (keys.Length == 0) return new Color(1, 1, 1);
			if (time <= keys[0].time) return keys[0].color;
			for (int i = 1; i < keys.Length; i++)
				if (time <= keys[i].time)
					return Color.Lerp(keys[i - 1].color, keys[i].color, (time - keys[i - 1].time) / (keys[i].time - keys[i - 1].time));
			return keys[keys.Length - 1].color;
		}
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public float xMax => x + width;
		public float yMax => y + height;
	}

	public static class Mathf
	{
		public static float Round(float f) => (float)Math.Round(f);
		public static float Abs(float f) => Math.Abs(f);
		public static float Sign(float f) => f >= 0 ? 1 : -1;
		public static float Clamp01(float value) => value < 0 ? 0 : value > 1 ? 1 : value;
	}

	public static class Random
	{
		static System.Random random = new System.Random();
		public static void InitState(int seed) => random = new System.Random(seed);
		/// <summary>The maximum is excluded.</summary>
		public static int Range(int min, int max) => min < max ? random.Next(min, max) : min;
		/// <summary>
		/// Here the maximum is never returned, because NextDouble stays below 1; Unity's float
		/// Range can return the maximum.
		/// </summary>
		public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float smoothDeltaTime => (float)Host.frameTime;
		public static float time => (float)Host.time;
		/// <summary>
		/// This stub fixes the value at 0.02 and gives it no setter; in Unity 0.02 is only the
		/// default, and the value can be set.
		/// </summary>
		public static float fixedDeltaTime => 0.02f;
		public static int frameCount => Host.frame;
	}

	public static class Debug
	{
		public static void Log(object message) => Host.Print("" + message);
		public static void LogError(object message) => Host.Print("Error: " + message);
	}

	public class Material : Object { }

	public enum KeyCode { Space, Q, W, Escape }
	public enum TouchPhase { Began, Moved, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		internal static HashSet<KeyCode> down = new HashSet<KeyCode>(), pending = new HashSet<KeyCode>();
		internal static Touch[] current = new Touch[0], next = new Touch[0];

		public static bool GetKeyDown(KeyCode key) => down.Contains(key);
		public static bool GetKeyDown(string name) => Enum.TryParse(name, true, out KeyCode key) && down.Contains(key);
		public static int touchCount => current.Length;
		public static Touch[] touches => current;
		public static Touch GetTouch(int index) => current[index];
	}

	/// <summary>Kept in a file under Application.persistentDataPath.</summary>
	public static class PlayerPrefs
	{
		internal static Dictionary<string, int> values;
		static string path => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

		static Dictionary<string, int> Values => values ??= File.Exists(path)
			? File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
			: new Dictionary<string, int>();

		public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out int v) ? v : defaultValue;
		public static void SetInt(string key, int value) => Values[key] = value;
		public static void Save() => File.WriteAllLines(path, Values.Select(p => p.Key + "=" + p.Value));
	}

	public static class Application
	{
		public static int targetFrameRate = -1;
		public static bool isEditor => false;

		/// <summary>PERSISTENT_DATA_PATH moves it.</summary>
		public static string persistentDataPath {
			get {
				string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH")
					?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "lane-runner");
				Directory.CreateDirectory(path);
				return path;
			}
		}

		/// <summary>
		/// This stub only prints the address; Unity opens it.
		/// </summary>
		public static void OpenURL(string url) => Host.Print("OpenURL \"" + url + "\"");

		/// <summary>
		/// This stub only sets Host.quit and prints a line; Unity closes the player.
		/// </summary>
		public static void Quit()
		{
			Host.quit = true;
			Host.Print("Application.Quit");
		}

		/// <summary>No scenes exist: the level is recorded and done on the next frame.</summary>
		public static AsyncOperation LoadLevelAsync(string name)
		{
			Host.Print("LoadLevelAsync " + name);
			return new AsyncOperation { frame = Host.frame };
		}
	}

	/// <summary>Global keywords and values are kept; there is no renderer.</summary>
	public static class Shader
	{
		internal static readonly HashSet<string> keywords = new HashSet<string>();
		internal static readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		internal static readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

		public static void EnableKeyword(string keyword) => keywords.Add(keyword);
		public static void DisableKeyword(string keyword) => keywords.Remove(keyword);
		public static bool IsKeywordEnabled(string keyword) => keywords.Contains(keyword);
		public static void SetGlobalFloat(string name, float value) => floats[name] = value;
		public static float GetGlobalFloat(string name) => floats.TryGetValue(name, out float v) ? v : 0;
		public static void SetGlobalColor(string name, Color value) => colors[name] = value;
		public static Color GetGlobalColor(string name) => colors.TryGetValue(name, out Color v) ? v : default;
	}

	public class AudioClip : Object
	{
		public int samples, channels, frequency;
		internal float[] data;

		/// <summary>
		/// This stub ignores the name and stream arguments; Unity names the clip after the name it
		/// is given.
		/// </summary>
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
			new AudioClip { samples = lengthSamples, channels = channels, frequency = frequency, data = new float[lengthSamples * channels] };

		public bool SetData(float[] data, int offsetSamples)
		{
			Array.Copy(data, 0, this.data, offsetSamples * channels, Math.Min(data.Length, this.data.Length - offsetSamples * channels));
			return true;
		}
	}

	/// <summary>A playing source hands its clip's samples to OnAudioFilterRead on its object every frame.</summary>
	public class AudioSource : Component
	{
		public AudioClip clip;
		public bool mute, loop;
		[NonSerialized] bool playing;
		[NonSerialized] int position;

		public bool isPlaying => playing && clip != null;

		public void Play()
		{
			playing = true;
			position = 0;
		}

		public void Stop() => playing = false;

		internal void Feed(double seconds)
		{
			if (!isPlaying) return;
			int count = (int)(clip.frequency * seconds);
			float[] buffer = new float[count * clip.channels];
			for (int i = 0; i < buffer.Length; i++) {
				int sample = (position * clip.channels + i) % (loop ? clip.data.Length : int.MaxValue);
				buffer[i] = sample < clip.data.Length ? clip.data[sample] : 0;
			}
			position += count;
			if (position >= clip.samples) {
				playing = loop;
				position %= clip.samples;
			}
			Host.Message(gameObject, "OnAudioFilterRead", buffer, clip.channels);
		}
	}

	public class Animator : Component
	{
		/// <summary>The state last played.</summary>
		public string state;
		public void Play(string stateName) => state = stateName;
	}

	/// <summary>Plays when its object becomes active (playOnAwake) and stops after its duration unless it loops.</summary>
	public class ParticleSystem : Component
	{
		public bool playOnAwake = true, loop;
		public float duration = 1f;
		public Color startColor;
		[NonSerialized] bool playing;
		[NonSerialized] double playedAt;

		public bool isPlaying => playing && (loop || Host.time < playedAt + duration);

		public void Play()
		{
			playing = true;
			playedAt = Host.time;
		}

		public void Stop() => playing = false;

		public bool IsAlive(bool withChildren = true) =>
			isPlaying || withChildren && GetComponentsInChildren<ParticleSystem>().Any(p => p.isPlaying);
	}

	public static class Social
	{
		public static ISocialPlatform Active;
		/// <summary>
		/// Active is null here until a test assigns a platform, so both reports throw before then;
		/// Unity supplies a default platform.
		/// </summary>
		public static void ReportScore(long score, string board, Action<bool> callback) => Active.ReportScore(score, board, callback);
		public static void ReportProgress(string achievementID, double progress, Action<bool> callback) => Active.ReportProgress(achievementID, progress, callback);
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ISocialPlatform
	{
		void ReportScore(long score, string board, Action<bool> callback);
		void ReportProgress(string achievementID, double progress, Action<bool> callback);
	}
}

namespace UnityEngine.UI
{
	public class Graphic : Component
	{
		public Material material;
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Image : Graphic { }
	public class RawImage : Graphic { }
}

namespace UnityEngine.EventSystems
{
	public class EventSystem
	{
		public static EventSystem current = new EventSystem();
		/// <summary>The touches that are over the UI.</summary>
		public readonly HashSet<int> pointersOverUI = new HashSet<int>();
		public bool IsPointerOverGameObject(int pointerId) => pointersOverUI.Contains(pointerId);
	}
}

namespace UnityEngine.Analytics
{
	public static class Analytics
	{
		public static void CustomEvent(string customEventName, IDictionary<string, object> eventData) =>
			Host.Print("Analytics " + customEventName + " " + string.Join(",", eventData.Select(p => p.Key + "=" + p.Value)));
	}
}

// Namespaces that the scripts name in a using and take nothing from.
namespace UnityEngine.Rendering { class Unused { } }
namespace UnityEngine.SocialPlatforms.GameCenter { class Unused { } }
namespace UnityStandardAssets.CrossPlatformInput { class Unused { } }
