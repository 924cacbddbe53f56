/*
 * Builds, object by object, the level that the tests run. Each GameObject is made under one root,
 * and each component's fields are wired to the objects its scripts expect, while the public fields
 * keep the pieces a test checks. The constructor only assembles and sets fields, so a caller may
 * still change values such as GameManager's world and level before Build turns the root on. The
 * two ragdolls are built with new GameObject rather than under the root and are handed to
 * PlayerHealth. Music and fog are made only on request, so sound and fogPlane otherwise stay null.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static GameTest;

/// <summary>
/// A level scene's objects as its scene file joins them: GameManager, the player rig, the camera, the HUD
/// and its continue screen, the checkpoints, the music and the fog. Build() activates it, so every Awake runs.
/// </summary>
public class LevelScene
{
	public GameObject root, playerSetup, rig, player, model, skate, cameraArm, cameraRig, hud, fogPlane;
	public GameManager gameManager;
	public PlayerMovementController movement;
	public PlayerCinematicController cinematic;
	public PlayerConfiguration configuration;
	public PlayerHealth health;
	public PlayerAnimEvents animEvents;
	public Mounts mounts;
	public Weapon weapon;
	public ScoreController score;
	public ProgressionBarUI progressionBar;
	public PlayerStatusUI status;
	public RespawnManager respawnManager;
	public InGameSound sound;
	public CheckpointArea[] checkpoints;
	public Light masterLight;
	public Camera camera;
	public CanvasGroup inGameHud;

	/// <summary>
	/// checkpointCount sets how many checkpoints are laid out along z. withSound adds the music
	/// object with its four layers, and withFog adds the fog plane.
	/// </summary>
	public LevelScene(int checkpointCount = 2, bool withSound = false, bool withFog = false)
	{
		root = Obj("Level", null);
		// The third argument gives the tag, as the MainCamera tag on the camera below shows.
		// GameManager starts on world 1, level 1, which a test may change before Build.
		gameManager = Obj("GameManager", root, "GameManager").AddComponent<GameManager>();
		gameManager.world = World.WORLD_1;
		gameManager.level = 1;
		playerSetup = Obj("PlayerSetup", root);
		rig = Obj("PlayerRig", playerSetup);
		movement = rig.AddComponent<PlayerMovementController>();
		cinematic = rig.AddComponent<PlayerCinematicController>();
		configuration = rig.AddComponent<PlayerConfiguration>();
		// The player's BoxCollider is the one the tests hand to a checkpoint's OnTriggerEnter and
		// check again after TryAgain.
		player = Obj("Player", rig, "Player");
		player.AddComponent<BoxCollider>();
		player.AddComponent<AudioSource>();
		player.AddComponent<PlayerEffectStatus>();
		player.AddComponent<ShootController>();
		health = player.AddComponent<PlayerHealth>();
		health.firstHits = new[] { new AudioClip { name = "firstHit" } };
		health.secondHits = new[] { new AudioClip { name = "secondHit" } };
		health.lastHits = new[] { new AudioClip { name = "lastHit" } };
		model = Obj("PlayerModel", player);
		movement.playerAnimator = model.AddComponent<Animator>();
		animEvents = model.AddComponent<PlayerAnimEvents>();
		configuration.playerAnimEvents = animEvents;
		configuration.playerGraphics = Obj("Body", model).AddComponent<SkinnedMeshRenderer>();
		health.topPlayerBone = Obj("Hips", model).transform;
		// Hips with a Spine child repeats the bone names of the rider ragdoll built below.
		Obj("Spine", health.topPlayerBone.gameObject);
		animEvents.attachLocations = new[] { Obj("LeftHand", model).transform, Obj("RightHand", model).transform };
		weapon = Obj("Weapon", model).AddComponent<Weapon>();
		weapon.weaponObjects = new[] { Obj("Sling1", weapon.gameObject), Obj("Sling2", weapon.gameObject) };
		weapon.muzzleFlashes = new[] { Obj("Flash1", weapon.gameObject, active: false), Obj("Flash2", weapon.gameObject, active: false) };
		animEvents.weapon = weapon;
		skate = Obj("Skate", player);
		skate.AddComponent<AudioSource>();
		skate.AddComponent<SkateSoundController>();
		movement.skateAnimator = skate.AddComponent<Animator>();
		configuration.skateGraphics = Obj("Graphics", skate).AddComponent<SkinnedMeshRenderer>();
		mounts = player.AddComponent<Mounts>();
		// Order matters: index 0, the skate, supplies health.skateTopBone below. The bike starts
		// inactive and has no top bone.
		mounts.mounts = new[]
		{
			new Mounts.Mount { mountType = PlayerMountSet.Mount.SKATE, mountObject = skate, topMountBone = Obj("SkateBone", skate).transform },
			new Mounts.Mount { mountType = PlayerMountSet.Mount.BIKE, mountObject = Obj("Bike", player, active: false), topMountBone = null },
		};
		// Both ragdolls share one layout, a mesh plus a top bone with a Rigidbody; only the
		// rider's top bone gets a child.
		health.playerRagdoll = Ragdoll("RiderRagdoll", "Hips", "Spine");
		health.skateRagdoll = Ragdoll("SkateRagdoll", "SkateBone", null);
		health.skateTopBone = mounts.mounts[0].topMountBone;
		GameObject cinematicCameras = Obj("CinematicCameras", rig);
		// The only cinematic camera is named InitLevelCamera and sits under an inactive holder, so
		// it stays off until something switches it on.
		cinematicCameras.AddComponent<CinematicCameras>().cinematicCameras = new[]
		{
			new CinematicCameras.CinematicCamera { cameraName = "InitLevelCamera", cameraTransform = Obj("Camera", Obj("InitLevelCamera", cinematicCameras, active: false)).transform },
		};
		cameraArm = Obj("CameraArm", playerSetup, "CameraArm");
		// TryAgainResetsRigOrClearsDangerNearby expects the arm to be put back at this local
		// place.
		cameraArm.transform.localPosition = new Vector3(0f, 3f, -6f);
		CameraMovementController arm = cameraArm.AddComponent<CameraMovementController>();
		arm.followingTarget = Obj("Target", cameraArm).transform;
		cameraRig = Obj("CameraRig", playerSetup);
		// The camera rig follows the arm's Target child, not the arm itself.
		cameraRig.AddComponent<CameraFollowingController>().cameraArm = arm.followingTarget;
		// It is tagged MainCamera so that Camera.main, which looks the tag up, finds this camera.
		camera = Obj("Main Camera", cameraRig, "MainCamera").AddComponent<Camera>();
		score = Obj("Score", root, "ScoreController").AddComponent<ScoreController>();
		masterLight = Obj("MasterLight", root, "MasterLight").AddComponent<Light>();
		hud = Obj("HUD", root, "HUD");
		hud.AddComponent<RewardedVideoLoader>();
		inGameHud = Obj("InGameHUD", hud).AddComponent<CanvasGroup>();
		progressionBar = Obj("ProgressionBar", hud).AddComponent<ProgressionBarUI>();
		// The checkpoint marker starts hidden; passing a checkpoint shows it.
		progressionBar.checkpointMarker = Obj("CheckpointMarker", progressionBar.gameObject, active: false);
		status = Obj("Status", hud).AddComponent<PlayerStatusUI>();
		(status.lifesText, status.idolsText) = (Obj("Lifes", status.gameObject).AddComponent<Text>(), Obj("Idols", status.gameObject).AddComponent<Text>());
		// The chrono stays inactive until a chrono level turns it on.
		Obj("Chrono", hud, active: false).AddComponent<ChronoController>();
		GameObject states = Obj("StateScreens", hud);
		states.AddComponent<Animator>();
		// The continue screen is parented to the HUD, not to StateScreens, although its manager
		// lives on StateScreens; it starts hidden.
		GameObject continueScreen = states.AddComponent<CommonStateScreenManager>().continueScreen = Obj("ContinueScreen", hud, active: false);
		respawnManager = continueScreen.AddComponent<RespawnManager>();
		respawnManager.continueButton = Obj("Continue", continueScreen);
		// Continue starts disabled; watching an ad or paying diamonds enables it.
		respawnManager.continueButton.AddComponent<Button>().interactable = false;
		Obj("Label", respawnManager.continueButton).AddComponent<Text>();
		respawnManager.watchAdOption = Obj("WatchAd", continueScreen);
		respawnManager.watchAdCountdown = Obj("Countdown", continueScreen).AddComponent<Slider>();
		respawnManager.payDiamondOption = Obj("PayDiamonds", continueScreen);
		respawnManager.payDiamondOption.AddComponent<Button>();
		GameObject checkpointList = Obj("Checkpoints", root);
		checkpoints = Enumerable.Range(0, checkpointCount).Select(i =>
		{
			GameObject area = Obj("Checkpoint" + i, checkpointList);
			// Checkpoint i sits at z = 100 × (i + 1), so the default two are at 100 and 200. Each
			// respawn point is a child at the same place as its checkpoint.
			area.transform.localPosition = new Vector3(0f, 0f, 100f * (i + 1));
			area.AddComponent<AudioSource>();
			CheckpointArea checkpoint = area.AddComponent<CheckpointArea>();
			checkpoint.respawnLocation = Obj("Respawn", area).transform;
			return checkpoint;
		}).ToArray();
		if (withSound)
		{
			sound = Obj("Music", root).AddComponent<InGameSound>();
			// Each sound layer gets its own AudioSource on a child of the music object.
			InGameSound.SoundLayer Layer(string name) => new InGameSound.SoundLayer { audioSource = Obj(name, sound.gameObject).AddComponent<AudioSource>() };
			(sound.layerBase, sound.layer1, sound.layer2, sound.layerExtra) = (Layer("Base"), Layer("Layer1"), Layer("Layer2"), Layer("Extra"));
			sound.initLoopLayerBase = new AudioClip { name = "baseLoop" };
		}
		if (withFog)
		{
			fogPlane = Obj("Fog", root, "FogPlane");
			// The fog plane gets its own material, whose _GlobalFade value the checkpoint test
			// saves and restores.
			fogPlane.AddComponent<MeshRenderer>().sharedMaterial = new Material();
		}
	}

	/// <summary>Activates the scene: every Awake runs; Start comes with the first frame.</summary>
	public LevelScene Build()
	{
		// Build returns the scene itself, so a scene can be built and used in one expression.
		root.SetActive(true);
		return this;
	}

	/// <summary>A ragdoll prefab: active, far from the road, its top bone with a Rigidbody.</summary>
	GameObject Ragdoll(string name, string topBone, string child)
	{
		// The prefab is made outside the level root and placed far off, at (1000, 1000, 1000).
		GameObject prefab = new GameObject(name);
		prefab.transform.position = new Vector3(1000f, 1000f, 1000f);
		Obj("Mesh", prefab).AddComponent<SkinnedMeshRenderer>();
		GameObject bone = Obj(topBone, prefab);
		bone.AddComponent<Rigidbody>();
		// A null child, as for the skate ragdoll, leaves the top bone without children.
		if (child != null)
		{
			Obj(child, bone);
		}
		return prefab;
	}
}
