using System.Collections;
using System.IO;
using UnityEngine;

/// <summary>
/// Downloads the shop data from the game server and keeps a copy in a cache for offline starts.
/// </summary>
public static class ShopManager
{
	public static ShopData shopData;

	private static string CachePath {
		get { return Path.Combine(Application.persistentDataPath, "shopData.json"); }
	}

	public static bool checkShopCache()
	{
		return File.Exists(CachePath);
	}

	public static IEnumerator Initialize()
	{
		using WWW www = new WWW("https://game-server.example/game/shopData.json");
		yield return www;
		if (www.error == null)
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(CachePath, www.text);
			shopData = JsonUtility.FromJson<ShopData>(www.text);
		}
	}

	public static IEnumerator InitializeOffline()
	{
		shopData = JsonUtility.FromJson<ShopData>(File.ReadAllText(CachePath));
		yield break;
	}
}
