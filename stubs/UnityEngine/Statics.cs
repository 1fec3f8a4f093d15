// Stand-in for the Unity engine's static services: Time (fixed 1/60 s frames), Input (set by the host's commands),
// PlayerPrefs (kept in a file in the working directory), Debug (standard output), Application (screenshots are
// black PNGs, written by StbImageWriteSharp), Screen, Resources (the host's registered prefabs), WWW (a real HTTP
// GET; a downloaded picture's size is read by StbImageSharp) and scene loading.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using StbImageSharp;
using StbImageWriteSharp;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1f;
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime => Engine.FrameTime;
		public static float fixedDeltaTime => deltaTime;
		public static float time { get; private set; }
		public static float unscaledTime { get; private set; }
		internal static void Advance()
		{
			deltaTime = Engine.FrameTime * timeScale;
			time += deltaTime;
			unscaledTime += Engine.FrameTime;
		}
		internal static void Reset() { timeScale = 1; time = unscaledTime = deltaTime = 0; }
	}

	public enum KeyCode { Space }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	public static class Input
	{
		static readonly HashSet<string> keys = new HashSet<string>();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static readonly List<Touch> touchList = new List<Touch>(), nextTouches = new List<Touch>();
		public static Vector3 acceleration;

		// The host's commands
		public static void SetKey(string name, bool down) { if (down) keys.Add(name.ToLowerInvariant()); else keys.Remove(name.ToLowerInvariant()); }
		public static void SetAxis(string name, float value) => axes[name] = value;
		/// <summary>A touch for the next frame.</summary>
		public static void AddTouch(TouchPhase phase, float x, float y) => nextTouches.Add(new Touch { phase = phase, position = new Vector2(x, y) });

		public static bool GetKey(string name) => keys.Contains(name.ToLowerInvariant());
		public static bool GetKey(KeyCode key) => GetKey(key.ToString());
		public static float GetAxis(string name) => axes.TryGetValue(name, out float v) ? v : 0f;
		public static int touchCount => touchList.Count;
		public static Touch[] touches => touchList.ToArray();

		internal static void EndFrame()
		{
			touchList.Clear();
			touchList.AddRange(nextTouches);
			nextTouches.Clear();
		}
		internal static void Reset() { keys.Clear(); axes.Clear(); touchList.Clear(); nextTouches.Clear(); acceleration = Vector3.zero; }
	}

	public static class PlayerPrefs
	{
		/// <summary>The file, in the working directory, that keeps the values between runs.</summary>
		public static string FilePath = "PlayerPrefs.txt";
		static Dictionary<string, string> values;

		static Dictionary<string, string> Values
		{
			get
			{
				if (values == null)
				{
					values = new Dictionary<string, string>();
					if (File.Exists(FilePath))
						foreach (string line in File.ReadAllLines(FilePath))
						{
							int tab = line.IndexOf('\t');
							if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1).Replace("\\n", "\n");
						}
				}
				return values;
			}
		}

		static void Set(string key, string value)
		{
			Values[key] = value;
			File.WriteAllLines(FilePath, Values.Select(kv => kv.Key + "\t" + kv.Value.Replace("\n", "\\n")));
		}

		public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : defaultValue;
		public static float GetFloat(string key, float defaultValue = 0f) =>
			Values.TryGetValue(key, out string v) && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : defaultValue;
		public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out string v) ? v : defaultValue;
		public static void SetInt(string key, int value) => Set(key, value.ToString(CultureInfo.InvariantCulture));
		public static void SetFloat(string key, float value) => Set(key, value.ToString(CultureInfo.InvariantCulture));
		public static void SetString(string key, string value) => Set(key, value ?? "");
		public static void DeleteAll() { Values.Clear(); File.Delete(FilePath); }
		/// <summary>Every key and value, in the order they were first set (the Player's prefs command).</summary>
		public static IEnumerable<KeyValuePair<string, string>> All => Values;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		public static void LogError(object message) => Console.WriteLine("Error: " + message);
		public static void DrawLine(Vector3 start, Vector3 end) { }
	}

	public enum RuntimePlatform { OSXPlayer, IPhonePlayer, Android }

	public static class Application
	{
		public static int targetFrameRate = -1;
		public static RuntimePlatform platform => RuntimePlatform.Android;

		public static void CaptureScreenshot(string filename) => CaptureScreenshot(filename, 1);
		/// <summary>Writes a black PNG of the screen's size times superSize (there is no renderer).</summary>
		public static void CaptureScreenshot(string filename, int superSize)
		{
			int w = Screen.width * Math.Max(superSize, 1), h = Screen.height * Math.Max(superSize, 1);
			using (FileStream file = File.Create(filename))
				new ImageWriter().WritePng(new byte[w * h * 3], w, h, StbImageWriteSharp.ColorComponents.RedGreenBlue, file);
			Debug.Log("Screenshot " + filename + " " + w + "x" + h);
		}
	}

	public enum SleepTimeout { NeverSleep = -1 }

	public static class Screen
	{
		public static int width = 1280, height = 720;
		public static SleepTimeout sleepTimeout;
	}

	public static class QualitySettings
	{
		public static int vSyncCount = 1;
	}

	public static class Resources
	{
		public static Object Load(string path) => Engine.LoadPrefab(path);
		public static Object Load(string path, Type type) { Object o = Engine.LoadPrefab(path); return type.IsInstanceOfType(o) ? o : null; }
	}

	public class AsyncOperation : YieldInstruction
	{
		internal string scene;
		public float progress { get; private set; }
		public bool isDone { get; private set; }
		public bool allowSceneActivation = true;

		/// <summary>Progress climbs a quarter a frame and stops at exactly 0.9 until activation is allowed.</summary>
		internal void Advance()
		{
			if (progress < 0.9f) progress = Math.Min(progress + 0.25f, 0.9f);
			else if (allowSceneActivation)
			{
				progress = 1f;
				isDone = true;
				Engine.loads.Remove(this);
				Engine.RequestScene(scene);
			}
		}
	}

	public class WWW : YieldInstruction
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		readonly Task<byte[]> download;
		public readonly string url;

		/// <summary>Hosts that could not be reached in this run; like a resolver's negative cache, they fail at once.</summary>
		static readonly System.Collections.Concurrent.ConcurrentDictionary<string, Exception> unreachable = new System.Collections.Concurrent.ConcurrentDictionary<string, Exception>();

		public WWW(string url)
		{
			this.url = url;
			string host = new Uri(url).Authority;
			download = unreachable.TryGetValue(host, out Exception e) ? Task.FromException<byte[]>(e) : Get(url, host);
		}

		static async Task<byte[]> Get(string url, string host)
		{
			try { return await client.GetByteArrayAsync(url); }
			catch (HttpRequestException e) when (e.HttpRequestError == HttpRequestError.NameResolutionError || e.HttpRequestError == HttpRequestError.ConnectionError)
			{
				unreachable[host] = e;
				throw;
			}
		}

		/// <summary>Frames run faster than real time, so a coroutine waiting on a download waits for it here.</summary>
		internal bool Finish() { try { download.Wait(); } catch (AggregateException) { } return true; }
		public string error => !download.IsCompleted ? null : download.IsFaulted ? download.Exception.InnerException.Message : download.IsCanceled ? "timed out" : null;
		/// <summary>A blank texture of the downloaded picture's size, or of a picture's usual size (64x64) when the
		/// download failed or did not give a picture.</summary>
		public Texture2D texture
		{
			get
			{
				ImageInfo? picture = download.IsCompletedSuccessfully ? ImageInfo.FromStream(new MemoryStream(download.Result)) : null;
				return new Texture2D(picture?.Width ?? 64, picture?.Height ?? 64) { name = url };
			}
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>The scene switches at the end of the frame.</summary>
		public static void LoadScene(string sceneName) => Engine.RequestScene(sceneName);
		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			var op = new AsyncOperation { scene = sceneName };
			Engine.loads.Add(op);
			return op;
		}
	}
}
