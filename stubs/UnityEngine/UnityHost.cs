// Stand-in for the Unity engine's player loop: the host's own API (reset, frames, build list, input, settings).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	/// <summary>
	/// What Unity's player does for the game: it runs frames and delivers input. A host resets the world,
	/// sets the build list and settings, builds each scene's objects on SceneManager.sceneLoaded and runs frames.
	/// </summary>
	public static class UnityHost
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<string> buildList = new List<string>();
		internal static string pendingScene;
		internal static Touch[] pendingTouches = new Touch[0];
		internal static Vector3? pendingClick;

		/// <summary>The persistent-data folder (Application.persistentDataPath).</summary>
		public static string persistentDataPath = System.IO.Path.GetTempPath();

		/// <summary>The app's version (Application.version).</summary>
		public static string version = "1.0";

		/// <summary>Where WWW reads https://HOST/PATH from (ROOT/HOST/PATH); null makes real requests.</summary>
		public static string wwwRoot = Environment.GetEnvironmentVariable("UNITY_WWW_ROOT");

		/// <summary>The labels OnGUI drew in the last frame.</summary>
		public static List<string> guiLabels = new List<string>();

		/// <summary>Destroys every object and sets time, input, scenes, settings and PlayerPrefs back to a new start.</summary>
		public static void Reset(string persistentDataPath)
		{
			version = "1.0";
			wwwRoot = Environment.GetEnvironmentVariable("UNITY_WWW_ROOT");
			objects.Clear();
			buildList.Clear();
			pendingScene = null;
			pendingTouches = new Touch[0];
			pendingClick = null;
			guiLabels.Clear();
			UnityHost.persistentDataPath = persistentDataPath;
			Time.Reset();
			Input.Set(new Touch[0], null);
			SceneManager.Reset();
			PlayerPrefs.Load();
			LayerMask.Reset();
			Random.Reset();
			Purchasing.StandInStore.Reset();
		}

		public static void SetBuildList(params string[] scenes)
		{
			buildList = scenes.ToList();
		}

		/// <summary>Touches that the next frame sees in Input.touches.</summary>
		public static void Touch(params Touch[] touches)
		{
			pendingTouches = touches;
		}

		/// <summary>A press of the left mouse button at a screen point in the next frame.</summary>
		public static void Click(Vector3 screenPosition)
		{
			pendingClick = screenPosition;
		}

		/// <summary>Runs one frame: Start, Update, coroutines, LateUpdate, OnGUI, then a pending scene load.</summary>
		public static void Frame()
		{
			Time.Advance();
			Input.Set(pendingTouches, pendingClick);
			pendingTouches = new Touch[0];
			pendingClick = null;
			foreach (MonoBehaviour b in Running())
			{
				if (!b.started && b.enabled && b.gameObject.activeInHierarchy)
				{
					b.started = true;
					if (b.Send("Start") is System.Collections.IEnumerator routine)
					{
						b.StartCoroutine(routine);
					}
				}
			}
			Send("Update");
			foreach (MonoBehaviour b in Running())
			{
				foreach (Coroutine c in b.coroutines.ToList())
				{
					if (!c.done && c.Ready())
					{
						c.Advance();
					}
				}
				b.coroutines.RemoveAll(c => c.done);
			}
			Send("LateUpdate");
			guiLabels.Clear();
			Send("OnGUI");
			if (pendingScene != null)
			{
				string scene = pendingScene;
				pendingScene = null;
				foreach (GameObject g in objects.Where(g => g.transform.parent == null).ToList())
				{
					Object.Destroy(g);
				}
				objects.Clear();
				SceneManager.Activate(scene);
			}
		}

		/// <summary>Runs frames for this many seconds of frame time (60 frames a second).</summary>
		public static void Run(float seconds)
		{
			for (int i = 0; i < Math.Round(seconds * 60f); i++)
			{
				Frame();
			}
		}

		/// <summary>Sends a message to every running behaviour, as Unity does with OnApplicationQuit.</summary>
		internal static void Send(string message)
		{
			foreach (MonoBehaviour b in Running())
			{
				if (b.started && b.enabled && b.gameObject.activeInHierarchy)
				{
					b.Send(message);
				}
			}
		}

		static List<MonoBehaviour> Running()
		{
			return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
		}

		internal static int RootIndex(Transform t)
		{
			return objects.Where(g => g.transform.parent == null).ToList().IndexOf(t.gameObject);
		}
	}

	public static class Time
	{
		public static float timeScale = 1f;
		public static float deltaTime { get; private set; }
		public static float time { get; private set; }
		public static int frameCount { get; private set; }

		internal static void Reset()
		{
			timeScale = 1f;
			deltaTime = 0f;
			time = 0f;
			frameCount = 0;
		}

		internal static void Advance()
		{
			frameCount++;
			deltaTime = timeScale / 60f;
			time += deltaTime;
		}
	}

	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	/// <summary>A running coroutine: resumed each frame once what it yielded is done.</summary>
	public sealed class Coroutine : YieldInstruction
	{
		Stack<System.Collections.IEnumerator> stack = new Stack<System.Collections.IEnumerator>();
		object waitingFor;
		float resumeTime;
		int frame;
		internal bool done;

		internal Coroutine(System.Collections.IEnumerator routine)
		{
			stack.Push(routine);
		}

		internal bool Ready()
		{
			if (frame == Time.frameCount)
			{
				return false;
			}
			switch (waitingFor)
			{
				case WaitForSeconds _:
					return Time.time >= resumeTime - 1e-4f;
				case Coroutine c:
					return c.done;
				case WWW w:
					return w.isDone;
				default:
					return true;
			}
		}

		internal void Advance()
		{
			frame = Time.frameCount;
			while (stack.Count > 0 && !done)
			{
				System.Collections.IEnumerator top = stack.Peek();
				bool more;
				try
				{
					more = top.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
					break;
				}
				if (!more)
				{
					stack.Pop();
					continue;
				}
				if (top.Current is System.Collections.IEnumerator nested)
				{
					stack.Push(nested);
					continue;
				}
				waitingFor = top.Current;
				if (waitingFor is WaitForSeconds wait)
				{
					resumeTime = Time.time + wait.seconds;
				}
				return;
			}
			done = true;
		}
	}
}
