/*
 * Drives GameManager and the level systems around it through whole scene loads on the test host,
 * then checks state, saved data and UI after a set number of frames or seconds. The constructor
 * registers four build scenes and a sceneLoaded handler. For LoadScreen the handler makes only a
 * LoadSc object; for any other scene it builds a fresh LevelScene. Load stores an optional
 * GameManager setup, loads the scene and waits two frames. Static GameManager state and
 * GameDataController.gameData outlast a reload within one test, and each test ends by asserting
 * that no exception was logged.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class LevelTests : GameTest
{
	LevelScene lv;
	/// <summary>
	/// Load sets this on every load, so a load without a setup clears the previous one. Only the
	/// sceneLoaded handler reads it.
	/// </summary>
	Action<GameManager> setup;
	static GameData Data => GameDataController.gameData;
	static string Scene => SceneManager.GetActiveScene().name;

	public LevelTests()
	{
		// Build indices follow this order, so L1 is index 3, the number LoadSc later reports for
		// it.
		UnityHost.SetBuildList("Intro", "Videos", "LoadScreen", "L1");
		SceneManager.sceneLoaded += (s, m) =>
		{
			if (s.name == "LoadScreen")
			{
				// Returning here leaves lv on the previous level, so during the load screen the
				// tests still see the old objects.
				Obj("Load").AddComponent<LoadSc>().gameObject.SetActive(true);
				return;
			}
			lv = new LevelScene(2, true, true);
			// The setup runs before Build, so GameManager's Awake already sees the changed fields,
			// such as a different level or the special-level flags.
			setup?.Invoke(lv.gameManager);
			lv.Build();
		};
	}

	GameManager Load(string scene, Action<GameManager> s = null)
	{
		setup = s;
		SceneManager.LoadScene(scene);
		// One frame after a load request the new scene is already active, as
		// RespawnReloadsByBuildIndexOrBundleList shows. The second frame lets Start run before lv
		// is read.
		Frames(2);
		return lv.gameManager;
	}

	static void Frames(int n)
	{
		for (int i = 0; i < n; i++) UnityHost.Frame();
	}

	/// <summary>
	/// exceptions comes from GameTest; the joined list becomes the failure message.
	/// </summary>
	void Clean() => Assert.True(exceptions.Count == 0, string.Join("\n", exceptions));

	[Fact]
	public void LevelStartTakesThresholdsAndShowsChrono()
	{
		// timeScale is set to 0 first, so the assertion shows that starting the level sets it back
		// to 1 rather than finding it unchanged.
		Time.timeScale = 0f;
		GameManager gm = Load("L1", g => g.level = 2);
		Assert.Equal((GameState.RUNNING, 1f), (GameManager.gameState, Time.timeScale));
		// Level 2 of world 1 asks for 1500 score and 2 idols for two stars, and 3000 score and 4
		// idols for three.
		Assert.Equal(new[] { 1500, 2, 3000, 4 }, new[] { gm.twoStarsScore, gm.twoStarsIdols, gm.threeStarsScore, gm.threeStarsIdols });
		Assert.Equal(lv.checkpoints, gm.checkpoints);
		// The chrono starts inactive and stays so on a normal level. GetComponentInChildren(true)
		// is needed to find an inactive object at all.
		Assert.False(lv.hud.GetComponentInChildren<ChronoController>(true).gameObject.activeSelf);
		Assert.False(lv.hud.GetComponentInChildren<Animator>().GetBool("Countdown"));
		gm = Load("L1", g => { g.specialLevel = true; g.chronoLevel = true; });
		// With both flags set, the special requisites are levelId 0, score 500 and a diamond
		// reward of 5, and the chrono is switched on.
		Assert.Equal((0, 500, 5), (gm.specialLevelRequisites.levelId, gm.specialLevelRequisites.score, gm.specialLevelRequisites.diamondReward));
		Assert.True(lv.hud.GetComponentInChildren<ChronoController>().gameObject.activeSelf);
		// For level 9, the 77 set before Awake is not overwritten.
		gm = Load("L1", g => { g.level = 9; g.twoStarsScore = 77; });
		Assert.Equal(77, gm.twoStarsScore);
		Clean();
	}

	[Fact]
	public void StatesChangeOnceAndRaiseCallbacks()
	{
		Load("L1");
		string log = "";
		GameManager.OnGamePaused = () => log += "P";
		GameManager.OnGameResumed = () => log += "R";
		GameManager.OnGameOver = () => log += "O";
		GameManager.OnGameCompleted = () => log += "C";
		// Pausing succeeds only while the game is running, and it sets timeScale to 0. While
		// paused, a second pause, game over and completion all return false.
		Assert.True(GameManager.PauseGame());
		Assert.Equal(0f, Time.timeScale);
		Assert.False(GameManager.PauseGame() || GameManager.GameOver() || GameManager.GameCompleted());
		Assert.True(GameManager.ResumeGame());
		Assert.False(GameManager.ResumeGame());
		float z = lv.cameraArm.transform.position.z;
		// Zero lives is enough: within three frames the game is over, and the camera arm has moved
		// 7.5 back along z.
		lv.health.lifes = 0;
		Frames(3);
		Assert.Equal(GameState.GAME_OVER, GameManager.gameState);
		Assert.Equal(z - 7.5f, lv.cameraArm.transform.position.z, 3);
		// Resuming also works from game over. The log then reads P, R, O, R, C, one letter per
		// accepted change, and after completion no further change is accepted.
		Assert.True(GameManager.ResumeGame());
		Assert.True(GameManager.GameCompleted());
		Assert.False(GameManager.GameCompleted() || GameManager.PauseGame() || GameManager.ResumeGame());
		Assert.Equal("PRORC", log);
		Clean();
	}

	[Fact]
	public void CurrenciesRecordsAndIdols()
	{
		GameManager gm = Load("L1");
		// Gold is unsigned: 10 − 4 = 6, and taking 7 from 6 leaves 0 rather than wrapping around.
		GameManager.AddGold(10);
		GameManager.SubstractGold(4);
		Assert.Equal(6u, Data.goldCurrency);
		GameManager.SubstractGold(7);
		// Diamonds have the same floor: 5 − 2 = 3, and adding −4 to 3 gives 0.
		GameManager.AddDiamonds(5);
		GameManager.AddDiamonds(-2);
		Assert.Equal((0u, 3u), (Data.goldCurrency, Data.diamondCurrency));
		GameManager.AddDiamonds(-4);
		Assert.Equal(0u, Data.diamondCurrency);
		GameManager.AddDiamonds(6);
		GameManager.SubtractDiamonds(2);
		Assert.Equal(4u, Data.diamondCurrency);
		// Subtracting 5 from 4 leaves 0, and adding 4 gives 4, so buying for 5 fails. Buying for 3
		// then leaves 1 and also brings the queued 4 down to 1.
		GameManager.SubtractDiamonds(5);
		GameManager.AddDiamonds(4);
		GameManager.AddDiamondsToQueue(4);
		Assert.False(GameManager.BuyWithDiamonds(5));
		Assert.True(GameManager.BuyWithDiamonds(3));
		Assert.Equal((1u, 1), (Data.diamondCurrency, Data.diamondQueue));
		// A record for world −1 is dropped without an exception, which Clean would otherwise
		// report.
		GameManager.SetNewRecord(0, 1, 900);
		GameManager.SetNewRecord(-1, 2, 5);
		Assert.Equal(900u, Data.playerRecords[0, 1]);
		// CheckIdol returns true only the first time for a given slot, and false for world −1.
		Assert.True(GameManager.CheckIdol(0, 1, 2));
		Assert.False(GameManager.CheckIdol(0, 1, 2) || GameManager.CheckIdol(-1, 1, 3));
		IdolItem idol = new GameObject().AddComponent<IdolItem>();
		gm.levelIdols.Add(idol);
		gm.idolsCheck.Add(false);
		int taken = 0;
		gm.OnIdolTaken += () => taken++;
		// Passing the idol marks its slot in idolsCheck. Passing null still counts, so the
		// counter, the number of OnIdolTaken calls and the status text all reach 2.
		gm.IncrementIdolCounter(idol);
		gm.IncrementIdolCounter(null);
		Assert.Equal((true, 2, 2, "2"), (gm.idolsCheck[0], gm.idolCounter, taken, lv.status.idolsText.text));
		Assert.True(GameManager.SetSpecialLevelCompleted(5) && Data.specialLevelsCompleted[5]);
		// An index equal to the array's length returns false instead of throwing.
		Assert.False(GameManager.SetSpecialLevelCompleted(Data.specialLevelsCompleted.Length));
		Clean();
	}

	[Fact]
	public void StarsPayDiamondsForNewBestOnly()
	{
		GameManager gm = Load("L1");
		// The idol counter is not reset between calls within one load, so the four calls below see
		// 1, 2, 2 and 4 idols.
		int Stars(float score, int idols = 0)
		{
			for (int i = 0; i < idols; i++) gm.IncrementIdolCounter(null);
			lv.score.totalScore = score;
			return gm.CheckStars();
		}
		Assert.Equal(1, Stars(1001, 1));
		Assert.Equal(1, Stars(1000, 1));
		Assert.Equal(2, Stars(2001));
		Assert.Equal(3, Stars(2001, 2));
		// Starting from a stored best of 1 star, the two updates end at 3 stars and pay 2
		// diamonds, which are also queued.
		Data.stars[0, 0] = 1;
		gm.UpdateStars();
		Assert.Equal(2, Stars(1500));
		gm.UpdateStars();
		Assert.Equal((3, 2u, 2), ((int)Data.stars[0, 0], Data.diamondCurrency, Data.diamondQueue));
		// A new load resets the counter. With 0 idols, a score of 600 gives no star; 500 with one
		// idol gives none either; 501 with that idol gives one star.
		gm = Load("L1", g => g.specialLevel = true);
		Assert.Equal(0, Stars(600));
		Assert.Equal(0, Stars(500, 1));
		Assert.Equal(1, Stars(501));
		// The second update pays nothing: diamonds go from 2 to 7, so the reward of 5 is paid
		// once, and special level 0 is marked completed.
		gm.UpdateStars();
		gm.UpdateStars();
		Assert.Equal((7u, true), (Data.diamondCurrency, Data.specialLevelsCompleted[0]));
		StarsRequisites req = (StarsRequisites)Resources.Load("DataObjects/StarsRequisites", typeof(StarsRequisites));
		Assert.Null(req.GetSpecialLevelRequisites(3));
		// In world 1 the level after 0 is 1; after 2 and after 3 there is none (−1), and world 2
		// gives −1 as well.
		Assert.Equal(new[] { 1, -1, -1, -1 }, new[] { req.GetNextLevel(World.WORLD_1, 0), req.GetNextLevel(World.WORLD_1, 2), req.GetNextLevel(World.WORLD_1, 3), req.GetNextLevel(World.WORLD_2, 0) });
		Clean();
	}

	[Fact]
	public void CheckpointRestoresStateAfterReload()
	{
		GameManager gm = Load("L1");
		(lv.score.totalScore, lv.score.multiplier, lv.progressionBar.actualProgression) = (300, 3, 0.4f);
		// Score 300, multiplier 3, progression 0.4, one idol, the bike, full fog and a music loop
		// together make the state the checkpoint should bring back.
		gm.IncrementIdolCounter(null);
		lv.movement.ChangeMount(PlayerMountSet.Mount.BIKE);
		lv.fogPlane.GetComponent<MeshRenderer>().sharedMaterial.SetFloat("_GlobalFade", 1);
		AudioClip loop = new AudioClip();
		lv.sound.layer1.Play(loop);
		// A collider that is not the player's does not take the checkpoint.
		lv.checkpoints[0].gameObject.SendMessage("OnTriggerEnter", new GameObject().AddComponent<BoxCollider>());
		Assert.Equal(-1, GameManager.activeCheckpoint);
		lv.checkpoints[1].gameObject.SendMessage("OnTriggerEnter", lv.player.GetComponent<Collider>());
		lv.score.totalScore = 900;
		// Entering the same checkpoint again after the score rose to 900 does not overwrite the
		// save: the reload below restores 300.
		lv.checkpoints[1].gameObject.SendMessage("OnTriggerEnter", lv.player.GetComponent<Collider>());
		Assert.True(lv.progressionBar.checkpointMarker.activeSelf);
		// Respawn reloads the scene, so from here on lv is a fresh LevelScene, and the checks read
		// the restored objects.
		gm.Respawn();
		Frames(3);
		// Checkpoint 1's respawn point is at z = 100 × 2 = 200, and the checkpoint already passed
		// comes back inactive.
		Assert.Equal(new Vector3(0, 0, 200), lv.playerSetup.transform.position);
		Assert.False(lv.checkpoints[1].gameObject.activeSelf);
		Assert.Equal((300f, 3, "1", 1, 0.4f), (lv.score.totalScore, lv.score.multiplier, lv.status.idolsText.text, lv.mounts.activeMount, lv.progressionBar.actualProgression));
		Assert.Equal(1f, lv.fogPlane.GetComponent<MeshRenderer>().sharedMaterial.GetFloat("_GlobalFade"));
		Assert.Same(loop, lv.sound.layer1.audioSource.clip);
		Assert.True(lv.hud.GetComponentInChildren<Animator>().GetBool("Countdown"));
		// A null checkpoint clears both the index and the saved player state.
		lv.gameManager.SetCheckpoint(null);
		Assert.Equal(-1, GameManager.activeCheckpoint);
		Assert.Null(GameManager.actualPlayerState);
		Clean();
	}

	[Fact]
	public void RespawnReloadsByBuildIndexOrBundleList()
	{
		// The reload goes through LoadScreen first: one frame later LoadScreen is active, and the
		// next frame L1 is back, with LoadSc reporting build index 3 as both the previous and the
		// next scene.
		Load("L1").Respawn();
		UnityHost.Frame();
		Assert.Equal("LoadScreen", Scene);
		UnityHost.Frame();
		Assert.Equal(("L1", 3, 3), (Scene, LoadSc.prevScene, LoadSc.nextScene));
		// The enumerator is stepped to its end at once instead of running as a coroutine.
		for (var e = BundleManager.Initialize(); e.MoveNext();) { }
		Load("Level1-3").Respawn();
		Frames(2);
		// For scenes from the bundle lists, nextScene is the position in the list: Level1-3 is
		// third in the level list (2), and Special1 is first in the special list (0).
		Assert.Equal(("Level1-3", 2, false), (Scene, LoadSc.nextScene, LoadSc.fromBundle));
		Load("Special1", g => g.specialLevel = true).Respawn();
		Frames(2);
		Assert.Equal(("Special1", 0), (Scene, LoadSc.nextScene));
		Load("Level1-2").Respawn();
		Frames(2);
		Assert.Equal("Level1-2", Scene);
		Clean();
	}

	[Fact]
	public void TryAgainResetsRigOrClearsDangerNearby()
	{
		GameManager gm = Load("L1");
		// A start platform is set so that TryAgain can be seen hiding it.
		lv.cinematic.startPlatform = new GameObject();
		lv.health.KillPlayer();
		Frames(30);
		Transform point = new GameObject().transform;
		point.position = new Vector3(5, 0, 50);
		// With a respawn location, TryAgain moves PlayerSetup there and resets the rig, camera arm
		// and camera rig to their local places, the arm to (0, 3, −6).
		gm.SetRespawnLocation(point);
		gm.TryAgain();
		Assert.Equal((point.position, Vector3.zero, new Vector3(0, 3, -6), Vector3.zero), (lv.playerSetup.transform.position, lv.rig.transform.localPosition, lv.cameraArm.transform.localPosition, lv.cameraRig.transform.localPosition));
		Assert.False(lv.cinematic.startPlatform.activeSelf);
		Assert.Equal((true, true, "3"), (lv.skate.activeSelf, lv.player.GetComponent<Collider>().enabled, lv.status.lifesText.text));
		// After a hit, invulnerability is over within 0.6 seconds.
		lv.health.Damage();
		UnityHost.Run(0.6f);
		Assert.Equal((2, false), (lv.health.lifes, lv.health.invulnerability));
		// Entities are trigger boxes placed along z, measured from the player.
		GameObject Entity(float z, RoadEntity.ThreatLevel threat)
		{
			GameObject e = new GameObject();
			e.AddComponent<RoadEntity>().threatLevel = threat;
			e.AddComponent<BoxCollider>().isTrigger = true;
			e.transform.position = lv.player.transform.position + new Vector3(0, 0, z);
			return e;
		}
		GameObject near = Entity(30, RoadEntity.ThreatLevel.DANGEROUS), harmless = Entity(-30, RoadEntity.ThreatLevel.HARMLESS), far = Entity(41, RoadEntity.ThreatLevel.DANGEROUS);
		float z = lv.cameraArm.transform.position.z;
		// Without a respawn location, TryAgain disables the dangerous entity 30 ahead but keeps
		// the one 41 ahead and the harmless one 30 behind. The camera arm moves forward 7.5, the
		// reverse of the game-over move.
		gm.SetRespawnLocation(null);
		gm.TryAgain();
		Assert.Equal((false, true, true), (near.activeSelf, harmless.activeSelf, far.activeSelf));
		Assert.Equal(z + 7.5f, lv.cameraArm.transform.position.z, 3);
		Clean();
	}

	[Fact]
	public void ContinueScreenUnlocksByAdOrDiamonds()
	{
		Load("L1");
		RespawnManager rm = lv.respawnManager;
		Button cont = rm.continueButton.GetComponent<Button>();
		lv.health.Damage();
		// After one hit and 12 seconds, 2 lives remain and the continue screen has not opened.
		UnityHost.Run(12f);
		Assert.Equal(("2", false), (lv.status.lifesText.text, rm.gameObject.activeSelf));
		// Two more hits use up the lives: both ragdolls are spawned, and the continue screen
		// offers the ad.
		lv.health.Damage(2);
		Frames(2);
		Assert.Equal(("0", 2, true), (lv.status.lifesText.text, lv.health.ragdollInstances.Count, rm.watchAdOption.activeSelf));
		// The ad countdown starts full, and the diamond button is disabled while no diamonds are
		// held.
		Assert.True(rm.watchAdCountdown.value > 0.99f && !rm.payDiamondOption.GetComponent<Button>().interactable);
		UnityHost.Run(5f);
		// The countdown is half after 5 seconds, so it lasts 10. At its end both the ad option and
		// the countdown are hidden.
		Assert.Equal(0.5f, rm.watchAdCountdown.value, 2);
		UnityHost.Run(5f);
		Assert.False(rm.watchAdOption.activeSelf || rm.watchAdCountdown.gameObject.activeSelf);
		// Paying 1 diamond with none held leaves Continue disabled. An ad, even after the
		// countdown, enables it one frame later, but only once.
		rm.RespawnWithDiamonds(1);
		Assert.False(cont.interactable);
		rm.RespawnWithAd();
		UnityHost.Frame();
		Assert.True(cont.interactable);
		cont.interactable = false;
		rm.RespawnWithAd();
		UnityHost.Frame();
		Assert.False(cont.interactable);
		Data.diamondCurrency = 3;
		// Resuming hides the continue screen. ContinueFromCheckpoint then reloads the scene, so
		// afterwards rm and lv.respawnManager are different objects.
		GameManager.ResumeGame();
		Assert.False(rm.gameObject.activeSelf);
		rm.ContinueFromCheckpoint();
		Frames(3);
		Assert.NotSame(rm, lv.respawnManager);
		rm = lv.respawnManager;
		lv.health.KillPlayer();
		Frames(2);
		cont = rm.continueButton.GetComponent<Button>();
		Assert.True(rm.payDiamondOption.GetComponent<Button>().interactable);
		// With 3 diamonds held, paying 0 or 4 does nothing. Paying 3 enables Continue, spends all
		// 3 and hides the diamond option.
		rm.RespawnWithDiamonds(0);
		rm.RespawnWithDiamonds(4);
		Assert.False(cont.interactable);
		rm.RespawnWithDiamonds(3);
		Assert.Equal((true, 0u, false), (cont.interactable, Data.diamondCurrency, rm.payDiamondOption.activeSelf));
		Clean();
	}

	[Fact]
	public void BundleLoaderListsAndLoadsScenes()
	{
		GameObject g = Obj("Loader");
		LoadAssetBundleScene loader = g.AddComponent<LoadAssetBundleScene>();
		Button button = loader.loadScene = g.AddComponent<Button>();
		g.SetActive(true);
		// After two frames the listing is half loaded and the button is disabled. One more frame
		// finishes it, enables the button and lists both scene lists, numbered from 1.
		Frames(2);
		Assert.Equal((false, "Progression...0.5"), (button.interactable, UnityHost.guiLabels[0]));
		UnityHost.Frame();
		Assert.True(button.interactable);
		Assert.Equal(new[] { "Progression...1", "Scenes List", "1 - Level1-1", "2 - Level1-2", "3 - Level1-3", "Special Scenes List", "1 - Special1" }, UnityHost.guiLabels);
		loader.LoadScene(1);
		UnityHost.Frame();
		Assert.Equal("Level1-2", Scene);
		// LoadScene takes a 0-based index into the regular list, or into the special list when
		// specialLevel is set.
		loader.specialLevel = true;
		loader.LoadScene(0);
		UnityHost.Frame();
		Assert.Equal("Special1", Scene);
		Clean();
	}
}
