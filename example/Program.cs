// The start: does Unity's part for the start of the game. It builds the intro, the videos and the load
// screen as each is loaded, joining the video players' events to the videos scene's script as its scene
// file does, runs them frame by frame and prints each scene loaded and each text shown, until the load
// screen asks for the menu.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>The start's scenes, built as their scene files would build them.</summary>
public static class StartScenes
{
	/// <summary>
	/// Index 0 is "Intro", so SceneManager.LoadScene(0) in Main opens the intro first; "Menu" is
	/// last and is loaded but never built here.
	/// </summary>
	public static readonly string[] BuildList = { "Intro", "Videos", "LoadScreen", "Menu" };

	public static void Build(Scene scene, LoadSceneMode mode)
	{
		// The root is kept inactive while it is built and is activated at the end, so the scripts'
		// Awake, OnEnable and Start run only once every field below has been set.
		GameObject root = new GameObject(scene.name);
		root.SetActive(false);
		if (scene.name == "Intro")
		{
			root.AddComponent<SeleccionaIdiomasNuevo>();
			CargaIntro intro = root.AddComponent<CargaIntro>();
			// Three inactive children named Dot1, Dot2 and Dot3, in that order, fill the dot
			// array.
			intro.dot = Enumerable.Range(1, 3).Select(i => Child("Dot" + i, root, false)).ToArray();
			GameObject popup = Child("Popup", root);
			intro.popap = popup.AddComponent<Animator>();
			intro.textoPopap = Child("PopupText", popup).AddComponent<Text>();
		}
		else if (scene.name == "Videos")
		{
			Camera camera = Child("Main Camera", root).AddComponent<Camera>();
			camera.tag = "MainCamera";
			camera.transform.localPosition = new Vector3(0f, 0f, -10f);
			GameObject skip = Child("SkipButton", root);
			skip.tag = "HUD";
			// The HUD-tagged skip button gets a 4 by 2 scale and a box collider, so it has a
			// surface that can be hit.
			skip.transform.localScale = new Vector3(4f, 2f, 1f);
			skip.AddComponent<BoxCollider>();
			CargaVideos videos = root.AddComponent<CargaVideos>();
			videos.logo = Child("Logo", root, false);
			videos.intro = Child("Intro", root, false);
			videos.reproLogo = Child("LogoPlayer", root);
			UniversalMediaPlayer logoPlayer = videos.reproLogo.AddComponent<UniversalMediaPlayer>();
			logoPlayer.Length = 3f;
			// One event can have several handlers: when the logo player ends, ActivarObjetoIntro
			// runs before ActivarIntro because it was added first.
			logoPlayer.Playing += videos.ActivarEscena;
			logoPlayer.EndReached += videos.ActivarObjetoIntro;
			logoPlayer.EndReached += videos.ActivarIntro;
			videos.reproductor = Child("IntroPlayer", root);
			UniversalMediaPlayer introPlayer = videos.reproductor.AddComponent<UniversalMediaPlayer>();
			introPlayer.Length = 20f;
			// The end of the 20 s intro video is what moves the videos scene on.
			introPlayer.EndReached += videos.IrAEscena;
			videos.subtitulos = Child("Subtitles", root).AddComponent<Text>();
		}
		else if (scene.name == "LoadScreen")
		{
			root.AddComponent<LoadSc>();
		}
		root.SetActive(true);
	}

	/// <summary>
	/// SetParent with false keeps the child's local position, rotation and scale rather than its
	/// world ones.
	/// </summary>
	static GameObject Child(string name, GameObject parent, bool active = true)
	{
		GameObject child = new GameObject(name);
		child.transform.SetParent(parent.transform, false);
		child.SetActive(active);
		return child;
	}
}

public static class Program
{
	public static void Main()
	{
		UnityHost.Reset(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "game"));
		UnityHost.SetBuildList(StartScenes.BuildList);
		Console.WriteLine(UnityHost.wwwRoot == null ? "Game server: the real one" : "Game server: " + UnityHost.wwwRoot);
		// sceneStart is reset on each scene load, so the 30 s limit in the loop counts from the
		// latest scene and not from the start of the run.
		float sceneStart = 0f;
		SceneManager.sceneLoaded += (scene, mode) =>
		{
			Console.WriteLine("Scene loaded: " + scene.name);
			sceneStart = Time.time;
			// The menu is left empty, because the run stops as soon as it becomes the active
			// scene.
			if (scene.name != "Menu")
			{
				StartScenes.Build(scene, mode);
			}
		};
		SceneManager.LoadScene(0);
		Dictionary<Text, string> shown = new Dictionary<Text, string>();
		HashSet<GameObject> videosShown = new HashSet<GameObject>();
		// The loop ends when the menu is active, or when one scene has lasted 30 s of game time.
		while (SceneManager.GetActiveScene().name != "Menu" && Time.time - sceneStart < 30f)
		{
			UnityHost.Frame();
			foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>())
			{
				if (text.text != "" && (!shown.TryGetValue(text, out string before) || before != text.text))
				{
					Console.WriteLine("  " + text.name + ": " + text.text);
				}
				shown[text] = text.text;
			}
			CargaVideos videos = UnityEngine.Object.FindObjectOfType<CargaVideos>();
			// Without a CargaVideos in the scene, the empty array skips the video check.
			foreach (GameObject shownVideo in videos == null ? new GameObject[0] : new[] { videos.logo, videos.intro })
			{
				// HashSet.Add returns false for a video that was already recorded, so each video
				// is printed once, the first frame it is active.
				if (shownVideo.activeSelf && videosShown.Add(shownVideo))
				{
					Console.WriteLine("  Shown: " + shownVideo.name);
				}
			}
		}
		Console.WriteLine(SceneManager.GetActiveScene().name == "Menu" ? "The menu is next." : "Stopped on " + SceneManager.GetActiveScene().name + " after 30 s.");
	}
}
