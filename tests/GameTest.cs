using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts as Unity's play mode does: a reset engine, the scripts' statics set anew, its own
/// persistent-data folder and PlayerPrefs, and the game server's stand-in as the WWW root.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected readonly string dataPath = Directory.CreateTempSubdirectory("game").FullName;
	protected readonly List<string> exceptions = new List<string>();

	/// <summary>The scripts' statics as they start, set back before each test.</summary>
	static readonly Dictionary<FieldInfo, object> initialStatics = new Dictionary<FieldInfo, object>();

	static GameTest()
	{
		foreach (Type type in typeof(GameManager).Assembly.GetTypes())
		{
			foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				if (!field.IsLiteral && !field.IsInitOnly && !type.IsGenericTypeDefinition)
				{
					object value = field.GetValue(null);
					initialStatics[field] = value is Array array ? array.Clone() : value;
				}
			}
		}
	}

	protected GameTest()
	{
		UnityHost.Reset(dataPath);
		UnityHost.wwwRoot = ServerRoot();
		foreach (KeyValuePair<FieldInfo, object> initial in initialStatics)
		{
			initial.Key.SetValue(null, initial.Value is Array array ? array.Clone() : initial.Value);
		}
		Application.logMessageReceived += Log;
	}

	void Log(string condition, string stackTrace, LogType type)
	{
		if (type == LogType.Exception)
		{
			exceptions.Add(condition + "\n" + stackTrace);
		}
	}

	public void Dispose()
	{
		Application.logMessageReceived -= Log;
		Time.timeScale = 1f;
		Directory.Delete(dataPath, true);
	}

	static string ServerRoot([CallerFilePath] string file = "")
	{
		return Path.Combine(Path.GetDirectoryName(file), "..", "stubs", "server");
	}

	/// <summary>The game server does not answer.</summary>
	protected void Offline()
	{
		UnityHost.wwwRoot = dataPath;
	}

	/// <summary>A new object, inactive until its root is activated, as a scene's objects are built.</summary>
	public static GameObject Obj(string name, GameObject parent = null, string tag = "Untagged", bool active = true)
	{
		GameObject g = new GameObject(name) { tag = tag };
		if (parent == null)
		{
			g.SetActive(false);
		}
		else
		{
			g.transform.SetParent(parent.transform, false);
			g.SetActive(active);
		}
		return g;
	}
}
