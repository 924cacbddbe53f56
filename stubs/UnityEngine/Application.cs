// Stand-in for the Unity engine: Application, Debug, Input, Screen, PlayerPrefs, Resources, JsonUtility, WWW, GUI, Caching and Social.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		Android,
		IPhonePlayer,
		OSXPlayer
	}

	public enum LogType
	{
		Error,
		Warning,
		Log,
		Exception
	}

	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);

		public static event LogCallback logMessageReceived;

		public static int targetFrameRate;

		public static string persistentDataPath
		{
			get { return UnityHost.persistentDataPath; }
		}

		public static string version
		{
			get { return UnityHost.version; }
		}

		public static RuntimePlatform platform
		{
			get { return RuntimePlatform.Android; }
		}

		/// <summary>Sends OnApplicationQuit to the running behaviours.</summary>
		public static void Quit()
		{
			UnityHost.Send("OnApplicationQuit");
		}

		internal static void Log(string condition, string stackTrace, LogType type)
		{
			logMessageReceived?.Invoke(condition, stackTrace, type);
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Application.Log(message + "", "", LogType.Log);
		}

		public static void LogWarning(object message)
		{
			Application.Log(message + "", "", LogType.Warning);
		}

		public static void LogError(object message)
		{
			Application.Log(message + "", "", LogType.Error);
		}

		public static void LogException(Exception exception)
		{
			Application.Log(exception.GetType().Name + ": " + exception.Message, exception.StackTrace, LogType.Exception);
		}
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		static Vector3? click;

		public static Touch[] touches { get; private set; } = new Touch[0];

		public static int touchCount
		{
			get { return touches.Length; }
		}

		public static Vector3 mousePosition { get; private set; }

		internal static void Set(Touch[] frameTouches, Vector3? frameClick)
		{
			touches = frameTouches;
			click = frameClick;
			// As Unity does by default, the first touch is also the mouse: a touch that begins presses the left button.
			if (frameTouches.Length > 0)
			{
				mousePosition = frameTouches[0].position;
				click = frameTouches[0].phase == TouchPhase.Began ? mousePosition : click;
			}
			if (frameClick.HasValue)
			{
				mousePosition = frameClick.Value;
			}
		}

		public static bool GetMouseButtonDown(int button)
		{
			return button == 0 && click.HasValue;
		}
	}

	public static class Screen
	{
		public static int width
		{
			get { return 1280; }
		}

		public static int height
		{
			get { return 720; }
		}
	}

	/// <summary>Kept in memory and written on Save to a file under Application.persistentDataPath.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values = new Dictionary<string, object>();

		static string FilePath
		{
			get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); }
		}

		internal static void Load()
		{
			values = new Dictionary<string, object>();
			if (File.Exists(FilePath))
			{
				foreach (KeyValuePair<string, string> pair in JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)))
				{
					string value = pair.Value.Substring(2);
					values[pair.Key] = pair.Value[0] == 'i' ? int.Parse(value) : (object)float.Parse(value);
				}
			}
		}

		public static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(FilePath, JsonSerializer.Serialize(values.ToDictionary(
				pair => pair.Key, pair => (pair.Value is int ? "i:" : "f:") + pair.Value)));
		}

		static T Get<T>(string key, T defaultValue)
		{
			return values.TryGetValue(key, out object value) && value is T t ? t : defaultValue;
		}

		public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
		public static float GetFloat(string key, float defaultValue = 0f) { return Get(key, defaultValue); }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetFloat(string key, float value) { values[key] = value; }
	}

	/// <summary>Reads the build output's Resources folder: .xml and .txt as TextAsset, .json as the asked type.</summary>
	public static class Resources
	{
		public static Object Load(string path)
		{
			return Load(path, typeof(TextAsset));
		}

		public static Object Load(string path, Type type)
		{
			string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
			string file = Directory.Exists(folder)
				? Directory.GetFiles(folder, Path.GetFileName(path) + ".*").FirstOrDefault()
				: null;
			if (file == null)
			{
				return null;
			}
			string text = File.ReadAllText(file);
			Object asset = Path.GetExtension(file) == ".json" ? JsonUtility.FromJson(text, type) as Object : new TextAsset(text);
			if (asset != null)
			{
				asset.name = Path.GetFileNameWithoutExtension(file);
			}
			return type.IsInstanceOfType(asset) ? asset : null;
		}
	}

	/// <summary>Fills an object's public fields from JSON, as Unity's serializer does; object references are left out.</summary>
	public static class JsonUtility
	{
		static readonly JsonSerializerOptions options = new JsonSerializerOptions
		{
			IncludeFields = true,
			TypeInfoResolver = new DefaultJsonTypeInfoResolver
			{
				Modifiers =
				{
					info =>
					{
						foreach (JsonPropertyInfo property in info.Properties.ToList())
						{
							if (!(property.AttributeProvider is FieldInfo) || typeof(Object).IsAssignableFrom(property.PropertyType))
							{
								info.Properties.Remove(property);
							}
						}
					}
				}
			}
		};

		public static T FromJson<T>(string json)
		{
			return (T)FromJson(json, typeof(T));
		}

		public static object FromJson(string json, Type type)
		{
			return JsonSerializer.Deserialize(json, type, options);
		}
	}

	/// <summary>
	/// A web request, made at once. With a root set (UnityHost.wwwRoot, or the variable UNITY_WWW_ROOT),
	/// https://HOST/PATH is read from ROOT/HOST/PATH (a path ending in / reads its index.html); a missing file is an error.
	/// </summary>
	public class WWW : IDisposable
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

		public string text { get; private set; } = "";
		public string error { get; private set; }
		public bool isDone { get; private set; }

		public WWW(string url)
		{
			try
			{
				if (UnityHost.wwwRoot != null)
				{
					Uri uri = new Uri(url);
					string path = Path.Combine(Path.GetFullPath(UnityHost.wwwRoot), uri.Host, uri.AbsolutePath.TrimStart('/'));
					if (uri.AbsolutePath.EndsWith("/"))
					{
						path = Path.Combine(path, "index.html");
					}
					if (File.Exists(path))
					{
						text = File.ReadAllText(path);
					}
					else
					{
						error = "404 Not Found";
					}
				}
				else
				{
					text = client.GetStringAsync(url).GetAwaiter().GetResult();
				}
			}
			catch (Exception e)
			{
				error = e.Message;
			}
			isDone = true;
		}

		/// <summary>The request is read at once, so nothing is left to release.</summary>
		public void Dispose()
		{
		}
	}

	public static class Caching
	{
		public static bool CleanCache()
		{
			return true;
		}
	}

	/// <summary>Draws nothing: each label is kept in UnityHost.guiLabels for the frame.</summary>
	public static class GUI
	{
		public static void Label(Rect position, string text)
		{
			UnityHost.guiLabels.Add(text);
		}
	}

	public static class GUILayout
	{
		public static void Label(string text)
		{
			UnityHost.guiLabels.Add(text);
		}
	}

	/// <summary>The sign-in service's stand-in: it answers signed in.</summary>
	public static class Social
	{
		public static SocialPlatforms.LocalUser localUser { get; } = new SocialPlatforms.LocalUser();
	}
}

namespace UnityEngine.SocialPlatforms
{
	public class LocalUser
	{
		public bool authenticated { get; private set; }

		public void Authenticate(Action<bool> callback)
		{
			authenticated = true;
			callback(true);
		}
	}
}
