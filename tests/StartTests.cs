/*
 * Each fact registers the StartScenes build list and builder, loads one scene and steps
 * UnityHost's clock. It then asserts on the active scene, on-screen texts and static flags. Scenes
 * loaded later are built by the same handler.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>The start: intro, videos, load screen, strings and the save, built as the start builds them.</summary>
public class StartTests : GameTest
{
	/// <summary>
	/// StartScenes.Build stays subscribed for every later scene load, so reloads inside a fact are
	/// built too.
	/// </summary>
	void Load(string scene)
	{
		UnityHost.SetBuildList(StartScenes.BuildList);
		SceneManager.sceneLoaded += StartScenes.Build;
		SceneManager.LoadScene(scene);
		UnityHost.Frame();
	}

	static string Active => SceneManager.GetActiveScene().name;
	static string Shown(string name) => GameObject.Find(name).GetComponent<Text>().text;
	static UniversalMediaPlayer Player => GameObject.Find("IntroPlayer").GetComponent<UniversalMediaPlayer>();

	[Fact]
	public void IntroOnlineAndUpToDateLoadsTheVideos()
	{
		Load("Intro");
		UnityHost.Frame();
		Assert.Equal(SeleccionaIdiomas.gameText[20, 7], Shown("PopupText"));
		UnityHost.Run(0.1f);
		Assert.Equal("Videos", Active);
		Assert.False(CargaIntro.modoOffline);
		Assert.Empty(exceptions);
	}

	[Fact]
	public void IntroAskForAnUpdateWhenTheServerHasANewerVersion()
	{
		// A local version of 0.9 keeps the intro waiting with an update message. Adding a server
		// site under dataPath that holds only index.html changes the message to T(21, 18).
		UnityHost.version = "0.9";
		Load("Intro");
		UnityHost.Run(1f);
		Assert.Equal("Intro", Active);
		Assert.Equal("A new version is out. Please update the game.", Shown("PopupText"));
		Assert.True(GameObject.Find("Popup").GetComponent<Animator>().GetBool("Fade"));

		string game = System.IO.Directory.CreateDirectory(System.IO.Path.Combine(dataPath, "game-server.example", "game")).FullName;
		System.IO.File.WriteAllText(System.IO.Path.Combine(game, "index.html"), "OK");
		UnityHost.wwwRoot = dataPath;
		SceneManager.LoadScene("Intro");
		UnityHost.Run(1f);
		Assert.Equal("Intro", Active);
		Assert.Equal(SeleccionaIdiomas.gameText[21, 18], Shown("PopupText"));
	}

	[Fact]
	public void IntroOfflineStopsUnlessPremium()
	{
		Offline();
		Load("Intro");
		UnityHost.Run(1f);
		Assert.Equal("Intro", Active);
		Assert.Equal(SeleccionaIdiomas.gameText[21, 18], Shown("PopupText"));

		// Saving premium and clearing initialized makes the next Intro reload the save. Offline
		// with premium, the intro then goes on to Videos with modoOffline set.
		GameDataController.gameData.premiumState = true;
		GameDataController.Save();
		GameDataController.initialized = false;
		SceneManager.LoadScene("Intro");
		UnityHost.Run(0.1f);
		Assert.Equal("Videos", Active);
		Assert.True(CargaIntro.modoOffline);
	}

	[Fact]
	public void LoadingDotsFillOneASecondThenClear()
	{
		Offline();
		Load("Intro");
		CargaIntro intro = Object.FindObjectOfType<CargaIntro>();
		int Lit() => System.Array.FindAll(intro.dot, d => d.activeSelf).Length;
		int[] lit = new int[4];
		// Sampled at 1.5, 2.5, 3.5 and 4.5 s: one dot lights per second, and all are cleared on
		// the fourth sample.
		UnityHost.Run(0.5f);
		for (int second = 0; second < 4; second++)
		{
			UnityHost.Run(1f);
			lit[second] = Lit();
		}
		Assert.Equal(new[] { 1, 2, 3, 0 }, lit);
	}

	[Fact]
	public void VideosPlayTheLogoThenTheIntroThenGoOn()
	{
		System.Collections.Generic.List<string> loaded = new System.Collections.Generic.List<string>();
		Load("Videos");
		SceneManager.sceneLoaded += (scene, mode) => loaded.Add(scene.name);
		// The logo ends between 2.9 and 3.1 s. The intro video then runs until between 22.9 and
		// 23.2 s, after which LoadScreen and then Menu load with nextScene at −1.
		UnityHost.Run(2.9f);
		Assert.True(loaded.Count == 0 && GameObject.Find("Logo") != null);
		UnityHost.Run(0.2f);
		Assert.True(GameObject.Find("Logo") == null && GameObject.Find("Intro") != null && Player.Position > 0f);
		UnityHost.Run(19.8f);
		Assert.Empty(loaded);
		UnityHost.Run(0.3f);
		Assert.Equal(new[] { "LoadScreen", "Menu" }, loaded);
		Assert.Equal(-1, LoadSc.nextScene);
		Assert.True(SistemaPublicitarioGamePlay.esIntro);
	}

	static void Tap(float x, float y) => UnityHost.Touch(new Touch { position = new Vector2(x, y), phase = TouchPhase.Began });

	[Fact]
	public void OnlyATouchOnTheHudSkipsTheVideos()
	{
		Load("Videos");
		// A tap at (100, 100) is ignored, while a tap at the screen centre loads LoadScreen on the
		// next frame.
		Tap(100f, 100f);
		UnityHost.Frame();
		UnityHost.Frame();
		Assert.Equal("Videos", Active);
		Tap(Screen.width / 2f, Screen.height / 2f);
		UnityHost.Frame();
		Assert.Equal("LoadScreen", Active);
	}

	[Fact]
	public void SubtitlesFollowTheVideo()
	{
		Load("Videos");
		string At(float position)
		{
			Player.Position = position;
			UnityHost.Frame();
			return Shown("Subtitles");
		}
		Assert.Equal("", At(0.05f));
		Assert.Equal(SeleccionaIdiomas.gameText[29, 1], At(0.09f));
		Assert.Equal("", At(0.1f));
		Assert.Equal(SeleccionaIdiomas.gameText[29, 2], At(0.12f));
		Assert.Equal(SeleccionaIdiomas.gameText[29, 3], At(0.16f));
	}

	[Fact]
	public void SaveIsReadBack()
	{
		GameDataController.Initialize();
		GameData data = GameDataController.gameData;
		data.stars[3, 14] = 3;
		data.idols[1, 2, 5] = true;
		data.diamondCurrency = 550;
		data.goldCurrency = 12;
		data.premiumState = true;
		GameDataController.Save();
		GameDataController.Initialize();
		data = GameDataController.gameData;
		Assert.Equal((3, true, 550u, 12u, true), (data.stars[3, 14], data.idols[1, 2, 5], data.diamondCurrency, data.goldCurrency, data.premiumState));
	}

	[Fact]
	public void LoadScreenLoadsTheMenuOrTheBuildIndex()
	{
		// nextScene −1 loads Menu, while 1 loads build index 1, which is Videos in StartScenes'
		// list.
		LoadSc.nextScene = -1;
		Load("LoadScreen");
		UnityHost.Frame();
		Assert.Equal("Menu", Active);
		LoadSc.nextScene = 1;
		SceneManager.LoadScene("LoadScreen");
		UnityHost.Run(0.05f);
		Assert.Equal("Videos", Active);
	}
}
