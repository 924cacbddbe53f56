using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The lists of the scenes served as bundles, downloaded from the game server, one scene name a line.
/// </summary>
public static class BundleManager
{
	public static List<string> scenesList;
	public static List<string> specialScenesList;
	public static float progression;

	public static IEnumerator Initialize()
	{
		progression = 0f;
		using WWW scenes = new WWW("https://game-server.example/game/scenesList.txt");
		yield return scenes;
		progression = 0.5f;
		using WWW specialScenes = new WWW("https://game-server.example/game/specialScenesList.txt");
		yield return specialScenes;
		if (scenes.error == null && specialScenes.error == null)
		{
			scenesList = ReadList(scenes.text);
			specialScenesList = ReadList(specialScenes.text);
		}
		progression = 1f;
	}

	private static List<string> ReadList(string text)
	{
		return text.Split('\n').Select(line => line.Trim()).Where(line => line.Length > 0).ToList();
	}
}
