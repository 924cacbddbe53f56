/*
 * Builds a level scene per fact with Level() and logs the health events as strings. The facts
 * check health, death ragdolls, cinematic control locks, animation events, shop skins and
 * upgrades, swipe input, idol movement and trigger areas. Movement is measured with simulated
 * time: X() returns the rig's x after one second, and Dz() returns the z distance covered in one
 * second. Shop() runs before Level() so the equipment is in the save when the scene builds. Every
 * fact ends with Clean, which fails on any recorded exception.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static UnityEngine.UnityHost;
using Item = ShopData.StandardShopItem;

/// <summary>
/// Empty component that serves as the patron MueveIdoloNew enables once its idol reaches the
/// milestone.
/// </summary>
public class MovPatron : MonoBehaviour { }

public class PlayerTests : GameTest
{
	LevelScene s;
	/// <summary>
	/// Health event log, joined with spaces by Events; for example, "damaged1 healed2".
	/// </summary>
	List<string> events = new List<string>();
	PlayerHealth h => s.health;
	PlayerMovementController m => s.movement;
	Animator anim => m.playerAnimator;
	string Events => string.Join(" ", events);
	bool Hud => s.inGameHud.interactable;
	Vector3 Pos => s.rig.transform.localPosition;
	T P<T>() => s.player.GetComponent<T>();

	/// <summary>
	/// setup runs on the unbuilt scene so its fields can be changed before Build. Handlers are
	/// attached after Build, then one frame is run.
	/// </summary>
	void Level(System.Action<LevelScene> setup = null)
	{
		s = new LevelScene();
		setup?.Invoke(s);
		s.Build();
		h.OnPlayerDamaged += l => events.Add("damaged" + l);
		h.OnPlayerHealed += l => events.Add("healed" + l);
		h.OnPlayerKilled += () => events.Add("killed");
		Frame();
	}

	void Clean() => Assert.True(exceptions.Count == 0, string.Join("\n", exceptions));

	void Send(string message, object arg = null) => s.model.SendMessage(message, arg);

	float X()
	{
		Run(1f);
		return Pos.x;
	}

	/// <summary>
	/// z distance covered during one second of simulated time, read as speed in units per second.
	/// </summary>
	float Dz()
	{
		float z = Pos.z;
		Run(1f);
		return Pos.z - z;
	}

	static Mesh MeshOf(GameObject g) => g.GetComponentInChildren<SkinnedMeshRenderer>().sharedMesh;

	[Fact]
	public void HitsCostLivesWhileVulnerableAndHealsStopAtMax()
	{
		Level();
		// Two hits in the same frame cost one life and reset the multiplier from 4 to 1.
		// Invulnerability is still on at 0.4 s and over by 0.6 s, when the third hit plays the
		// second clip.
		s.score.multiplier = 4;
		h.Damage();
		h.Damage();
		Assert.Equal((2, 1), (h.lifes, s.score.multiplier));
		Run(0.4f);
		Assert.True(h.invulnerability);
		Run(0.2f);
		h.Damage();
		Assert.Equal(new[] { "firstHit", "secondHit" }, P<AudioSource>().playedClips.Select(c => c.name));
		// HealMax brings lifes from 1 back to 3. The Heal after it still logs healed1, but lifes
		// stays 3.
		h.HealMax();
		h.Heal();
		Assert.Equal(3, h.lifes);
		Assert.Equal("damaged1 damaged1 healed2 healed1", Events);
		Clean();
	}

	[Fact]
	public void DeathsThrowRagdollsAndReviveClearsThem()
	{
		Level();
		// The upward kick of 100 keeps its y and gains z 250, while the second ragdoll gets only z
		// 250.
		Transform bone = h.KillPlayerRagdoll(new Vector3(0f, 100f, 0f));
		Assert.Equal(h.topPlayerBone.position.z, bone.position.z, 3);
		Assert.Equal(new Vector3(0f, 100f, 250f), bone.GetComponent<Rigidbody>().velocity);
		Assert.Equal(new Vector3(0f, 0f, 250f), h.ragdollInstances[1].GetComponentInChildren<Rigidbody>().velocity);
		Assert.False(s.player.activeSelf);
		// Reviving hides the thrown ragdolls, restores 3 lifes and clears dead.
		h.RevivePlayer();
		Assert.Equal((false, 3, false), (bone.gameObject.activeInHierarchy, h.lifes, h.dead));
		s.player.SetActive(true);
		// KillPlayer hides the skate and the player and disables the collider, leaving only the
		// skate ragdoll.
		h.KillPlayer();
		Assert.Equal((false, false, true), (s.skate.activeSelf, P<Collider>().enabled, s.player.activeSelf));
		Assert.Equal("SkateRagdoll(Clone)", h.ragdollInstances.Single().name);
		h.RevivePlayer();
		h.KillStuckPlayer();
		Assert.True(h.stuck && h.dead);
		Assert.Equal(new Vector3(0f, 0f, 250f), GameObject.Find("SkateRagdoll(Clone)").GetComponentInChildren<Rigidbody>().velocity);
		// Every kill logs damaged3 and every revive logs healed3. Only KillPlayer also logs
		// killed.
		Assert.Equal("damaged3 healed3 damaged3 killed healed3 damaged3", Events);
		Clean();
	}

	[Fact]
	public void IntroCinematicHoldsControlUntilInitLevelEndAndJailRunsCentred()
	{
		GameObject platform = null;
		// Sets initLevel to true and startPlatform to a new Platform object, then deactivates it
		// with !(true). The assertions below find it active, so building the cinematic turns it
		// on.
		Level(l => (l.cinematic.startPlatform = platform = Obj("Platform", l.root)).SetActive(!(l.cinematic.initLevel = true)));
		ShootController shoot = P<ShootController>();
		Transform camera = s.rig.transform.Find("CinematicCameras/InitLevelCamera/Camera");
		Assert.Equal((false, false, false, false), (m.canMove, m.canMoveToSides, m.canJump, shoot.canShoot));
		Assert.Equal((false, true, 0.1f), (Hud, platform.activeSelf, s.masterLight.intensity));
		Assert.Equal(camera.position, s.cameraRig.transform.position);
		// The master light holds at 0.1 past 1.4 s and reaches 1 by 2.9 s.
		Run(1.4f);
		Assert.Equal(0.1f, s.masterLight.intensity);
		Run(1.5f);
		Assert.Equal(1f, s.masterLight.intensity);
		PlayerAnimEvents.OnPlayerInitLevel = () => events.Add("init");
		// InitLevelEnd unlocks movement, jumping, shooting and the HUD, hides the init camera and
		// returns the rig to the camera arm target.
		Send("InitLevelEnd");
		Frame();
		Assert.Equal((true, true, true, true), (m.canMove, m.canMoveToSides, m.canJump, shoot.canShoot));
		Assert.Equal((true, false, "init"), (Hud, camera.parent.gameObject.activeSelf, Events));
		Assert.Equal(s.cameraArm.transform.Find("Target").position, s.cameraRig.transform.position);
		// An unknown cinematic camera name returns null.
		Assert.Null(s.rig.GetComponentInChildren<CinematicCameras>().GetCinematicCamera("None"));
		CinematicController cinematic = ScriptableObject.CreateInstance<CinematicController>();
		cinematic.OnStateMachineEnter(anim, 0);
		Assert.True(anim.GetBool("onCinematic"));
		cinematic.OnStateMachineExit(anim, 0);
		Assert.False(anim.GetBool("onCinematic"));
		// During JailIntro the player runs but ignores sideways input, staying at x 0 with jump
		// and HUD off. JailExit stops running and starts the skate.
		s.cinematic.JailIntro();
		m.MoveSideways(Vector3.right);
		Assert.Equal((0f, false, true, false), (X(), Hud, m.isRunning, m.canJump));
		Assert.True(anim.GetBool("goRun") && anim.GetBool("running"));
		s.cinematic.JailExit();
		Assert.Equal((false, true, false), (m.isRunning, m.skateAnimator.GetBool("goSkate"), anim.GetBool("running")));
		Clean();
	}

	[Fact]
	public void AnimationEventsDriveSpeedWeaponSkateAndMount()
	{
		GameObject fake = null;
		Level(l =>
		{
			l.movement.initSpeed = 30f;
			l.weapon.projectile = new GameObject("Bullet");
			(fake = Obj("FakeMount", l.root)).layer = LayerMask.NameToLayer("FakeMount");
			fake.AddComponent<BoxCollider>();
		});
		// With initSpeed 30 and CinematicSpeed 0.5, lowering gives 30 × 0.5 = 15 per second. That
		// speed holds after StopLoweringSpeed, even with CinematicSpeed back at 1.
		anim.SetFloat("CinematicSpeed", 0.5f);
		Send("StartLoweringSpeed");
		Assert.Equal(15f, Dz(), 2);
		Send("StopLoweringSpeed");
		anim.SetFloat("CinematicSpeed", 1f);
		Assert.Equal(15f, Dz(), 2);
		// RaiseSpeed gives 20. StartRunning gives 10 and re-enables the HUD, and the sideways move
		// lands at x 1.8.
		Send("RaiseSpeed");
		Assert.Equal(20f, Dz(), 2);
		s.inGameHud.interactable = false;
		Send("StartRunning");
		m.MoveSideways(Vector3.right);
		Assert.Equal(10f, Dz(), 2);
		Assert.Equal((1.8f, true), (Pos.x, Hud));
		Send("ShootProjectiles", 1);
		Assert.Equal(s.animEvents.attachLocations[1].position, GameObject.Find("Bullet(Clone)").transform.position);
		GameObject flash = s.weapon.muzzleFlashes[1];
		Send("ShowMuzzleFlash", 1);
		Assert.True(flash.activeSelf);
		Send("HideMuzzleFlash");
		Assert.False(flash.activeSelf);
		Send("DoorShoot");
		GameObject graphics = s.skate.transform.Find("Graphics").gameObject;
		Assert.False(graphics.activeSelf);
		Send("SpawnSkate");
		Assert.True(graphics.activeSelf && s.animEvents.doorShoot);
		m.canJump = false;
		Send("EnableJump");
		Assert.True(m.canJump);
		// Placing the fake mount on the model lets MotoChange swap to mount 1: speed 30, x 3.8,
		// with the skate and the fake mount hidden.
		fake.transform.position = s.model.transform.position;
		Send("MotoChange");
		m.MoveSideways(Vector3.right);
		Assert.Equal(30f, Dz(), 2);
		Assert.Equal((3.8f, 1, true, false, false), (Pos.x, s.mounts.activeMount, s.mounts.mounts[1].mountObject.activeSelf, s.skate.activeSelf, fake.activeSelf));
		GameObject gorilla = Obj("Gorilla", s.player), onFoot = Obj("OnFoot", s.player);
		// A gorilla mount and an on-foot mount are appended so GorillaChange has targets; index 2
		// becomes active.
		s.mounts.mounts = s.mounts.mounts.Append(new Mounts.Mount { mountType = PlayerMountSet.Mount.GORILLA, mountObject = gorilla }).Append(new Mounts.Mount { mountType = PlayerMountSet.Mount.NO_MOUNT, mountObject = onFoot }).ToArray();
		Send("GorillaChange");
		Assert.Equal((2, true, false), (s.mounts.activeMount, gorilla.activeSelf, onFoot.activeSelf));
		// SlowMo eases timeScale down: after one frame it is between 0.3 and 0.99, and after three
		// seconds it is exactly 0.2.
		Send("SlowMo", 0.2f);
		Frame();
		Assert.InRange(Time.timeScale, 0.3f, 0.99f);
		Run(3f);
		Assert.Equal(0.2f, Time.timeScale);
		Clean();
	}

	/// <summary>
	/// Shop item whose presentation holds a child SkinnedMeshRenderer with a new mesh, plus an
	/// override material, so meshes and materials can be compared by reference.
	/// </summary>
	static Item Skin(int id)
	{
		GameObject g = new GameObject("Skin");
		Obj("Mesh", g).AddComponent<SkinnedMeshRenderer>().sharedMesh = new Mesh();
		return new Item { itemId = id, itemPresentation = g, itemOverrideMaterial = new Material() };
	}

	static ShopData.StandardShopItems Items(int a, int b) => new ShopData.StandardShopItems { standardItemList = { Skin(a), Skin(b) } };

	/// <summary>
	/// The upgrade type is cast from an int, and every upgrade carries extraLife 5 and maxAmmo 7.
	/// </summary>
	static ShopData.UpgradeItem Upgrade(int id, int type) => new ShopData.UpgradeItem { itemId = id, updgradeType = (ShopData.UpgradeItem.UpgradeType)type, extraLife = 5, maxAmmo = 7 };

	/// <summary>
	/// Installs shop data with body ids 1 and 2, weapon ids 71 and 75, skate ids 72 and 73, and
	/// upgrades 90 (type 1) and 91 (type 2). Gives weapon 75 a lowpoly version with two renderer
	/// objects, then writes the given equipment into a reloaded save. The ammo upgrade is always
	/// 91.
	/// </summary>
	void Shop(uint body, uint weapon, uint skate, uint life)
	{
		GameObject lowpoly = new GameObject("Lowpoly");
		Weapon w = lowpoly.AddComponent<Weapon>();
		w.weaponObjects = new[] { "A", "B" }.Select(n => Obj(n, lowpoly).AddComponent<MeshRenderer>().gameObject).ToArray();
		ShopManager.shopData = new ShopData
		{
			standardShopItems = { Items(1, 2), Items(71, 75), Items(72, 73) },
			upgradeItems = { Upgrade(90, 1), Upgrade(91, 2) },
		};
		Item skin = ShopManager.shopData.GetWeaponSkin(75);
		(skin.hasLowpolyVersion, skin.lowpolyItemPresentation, skin.lowpolyItemOverrideMaterial) = (true, lowpoly, new Material());
		GameDataController.Initialize();
		GameData d = GameDataController.gameData;
		(d.bodySkinEquipped, d.weaponSkinEquipped, d.skateSkinEquipped, d.lifeUpgradeEquipped, d.ammoUpgradeEquipped) = (body, weapon, skate, life, 91);
	}

	[Fact]
	public void EquippedSkinsAndUpgradesReachPlayerFakeMountAndRagdolls()
	{
		Shop(2, 75, 73, 90);
		SkinnedMeshRenderer fake = null;
		// The fake mount is a FakeMount object with a SkateFakeMount and a child
		// SkinnedMeshRenderer, which must receive the skate skin.
		Level(l => (fake = Obj("Mesh", Obj("FakeMount", l.root)).AddComponent<SkinnedMeshRenderer>()).transform.parent.gameObject.AddComponent<SkateFakeMount>());
		ShopData shop = ShopManager.shopData;
		Item body = shop.GetBodySkin(2), skate = shop.GetSkateSkin(73);
		foreach ((SkinnedMeshRenderer r, Item skin) in new[] { (s.configuration.playerGraphics, body), (s.configuration.skateGraphics, skate), (fake, skate) })
		{
			Assert.Equal((MeshOf(skin.itemPresentation), skin.itemOverrideMaterial), (r.sharedMesh, r.sharedMaterial));
		}
		Weapon copy = s.animEvents.weapon;
		// The lowpoly copy of weapon 75 replaces the standard weapon, with its second object
		// parented to attach location 1.
		Assert.Equal((false, s.animEvents.attachLocations[1]), (s.weapon.gameObject.activeSelf, copy.weaponObjects[1].transform.parent));
		Assert.Equal(shop.GetWeaponSkin(75).lowpolyItemOverrideMaterial, copy.weaponObjects[1].GetComponent<MeshRenderer>().sharedMaterial);
		// Life upgrade 90 gives 5 lifes and ammo upgrade 91 gives max ammo 7, so Damage(5) kills.
		// The ragdolls then carry the body and skate meshes.
		Assert.Equal((5, 7), (h.lifes, P<ShootController>().maxAmmo));
		h.Damage(5);
		Assert.False(s.player.activeSelf);
		Assert.Equal(new[] { MeshOf(body.itemPresentation), MeshOf(skate.itemPresentation) }, h.ragdollInstances.Select(MeshOf));
		Frame();
		Assert.Equal(GameState.GAME_OVER, GameManager.gameState);
		Clean();
	}

	[Fact]
	public void DefaultIdsAndOtherUpgradeTypesChangeNothing()
	{
		// Ids 1, 71 and 72 leave the default graphics untouched, and 91 in the life slot leaves
		// lifes at 3.
		Shop(1, 71, 72, 91);
		Level();
		Assert.Equal((null, null, null), (s.configuration.playerGraphics.sharedMesh, s.configuration.skateGraphics.sharedMesh, s.configuration.bodySkin));
		Assert.Equal((true, 3), (s.weapon.gameObject.activeSelf, h.lifes));
		Clean();
	}

	/// <summary>
	/// Sends one touch at y 300 for each phase (Began, Moved, Ended), running a frame after each.
	/// </summary>
	static void Swipe(float from, float move, float to)
	{
		foreach ((float x, TouchPhase phase) in new[] { (from, TouchPhase.Began), (move, TouchPhase.Moved), (to, TouchPhase.Ended) })
		{
			UnityHost.Touch(new Touch { position = new Vector2(x, 300f), phase = phase });
			Frame();
		}
	}

	[Fact]
	public void SwipesInsideThePanelMoveThePlayerSideways()
	{
		Level(l =>
		{
			GameObject panel = Obj("SwipePanel", l.hud);
			RectTransform rect = panel.AddComponent<RectTransform>();
			(rect.position, rect.sizeDelta) = (new Vector3(320f, 360f, 0f), new Vector2(640f, 720f));
			panel.AddComponent<UIMovementController>().movementController = l.movement;
		});
		// A rightward swipe moves the player to x 2. A swipe that reverses between Moved and Ended
		// leaves x at 2.
		Swipe(300f, 310f, 360f);
		Assert.Equal(2f, X());
		Swipe(300f, 420f, 250f);
		Assert.Equal(2f, X());
		// Four leftward swipes from x 2 stop at −4 rather than −6. A swipe starting at x 900,
		// outside the panel, and one that never moves are both ignored.
		for (int i = 0; i < 4; i++)
		{
			Swipe(300f, 290f, 250f);
		}
		Assert.Equal(-4f, X());
		Swipe(900f, 950f, 1000f);
		Swipe(300f, 300f, 300f);
		Assert.Equal(-4f, X());
		Clean();
	}

	[Fact]
	public void IdolReachesItsMilestoneThenEnablesItsPatron()
	{
		GameObject milestone = Obj("Milestone"), idol = Obj("Idol");
		// Milestone at z 10 with speed 10: after half a second the idol is at z 5. By 1.1 s it has
		// arrived, enabled the patron and cleared CanGoToNextMilestone.
		milestone.transform.position = new Vector3(0f, 0f, 10f);
		MovPatron patron = milestone.AddComponent<MovPatron>();
		patron.enabled = false;
		MueveIdoloNew mover = idol.AddComponent<MueveIdoloNew>();
		(mover.HitosPatronMovimiento, mover.VelocidadesPatronMovimiento, mover.CanGoToNextMilestone) = (milestone, 10f, true);
		milestone.SetActive(true);
		idol.SetActive(true);
		Run(0.5f);
		Assert.Equal(5f, idol.transform.position.z, 1);
		Run(0.6f);
		Assert.Equal((true, false), (patron.enabled, mover.CanGoToNextMilestone));
		// With the patron destroyed, setting CanGoToNextMilestone again leaves it true after a
		// frame.
		Object.Destroy(patron);
		mover.CanGoToNextMilestone = true;
		Frame();
		Assert.True(mover.CanGoToNextMilestone);
		Clean();
	}

	[Fact]
	public void TriggerAreasActOnThePlayerAndShootables()
	{
		Level();
		GameObject area = Obj("Area", s.root);
		PlayerAmbienceController ambience = area.AddComponent<PlayerAmbienceController>();
		ParticleSystem dust = ambience.ambienceSystem = Obj("Dust", area).AddComponent<ParticleSystem>();
		ambience.enable = true;
		area.AddComponent<PlayerEnableDisableArea>();
		// Only the barrel is on the Shootable layer.
		Collider barrel = Obj("Barrel", s.root).AddComponent<BoxCollider>(), rock = Obj("Rock", s.root).AddComponent<BoxCollider>();
		barrel.gameObject.layer = LayerMask.NameToLayer("Shootable");
		GameObject graphics = Obj("Graphics", barrel.gameObject), rockGraphics = Obj("Graphics", rock.gameObject);
		Frame();
		// Exits hide a Shootable collider's Graphics and leave the rock's alone. Entries show the
		// Graphics again, and the player's entry starts the dust.
		area.SendMessage("OnTriggerEnter", rock);
		area.SendMessage("OnTriggerExit", rock);
		area.SendMessage("OnTriggerExit", barrel);
		Assert.Equal((false, true, false), (dust.isPlaying, rockGraphics.activeSelf, graphics.activeSelf));
		area.SendMessage("OnTriggerEnter", barrel);
		area.SendMessage("OnTriggerEnter", P<Collider>());
		Assert.True(dust.isPlaying && graphics.activeSelf);
		// Once the dust is stopped by hand, another player entry does not restart it.
		dust.Stop();
		area.SendMessage("OnTriggerEnter", P<Collider>());
		Assert.False(dust.isPlaying);
		Clean();
	}
}
