/*
 * Receives animation events that drive the player's intro, speed and mount changes. Start finds
 * the movement, shooting, camera, cinematic-camera, HUD and skate-sound components by tag, and the
 * event methods then change speed, side limits, control flags, camera arm and mount through them.
 * InitLevelEnd lifts the lockout set by PlayerCinematicController.InitLevelCinematic and then
 * raises the static OnPlayerInitLevel event. Two coroutines work across frames: one eases
 * Time.timeScale toward a target, and the other copies an animator value into the movement speed
 * until it is stopped.
 */
using System.Collections;
using UnityEngine;

public class PlayerAnimEvents : MonoBehaviour
{
	public delegate void PlayerAnimDelegate();

	public Transform[] attachLocations;
	public Weapon weapon;

	[Header("Jail stuff")]
	public bool doorShoot;

	private PlayerMovementController playerMovementController;
	private ShootController shootController;
	private CameraFollowingController cameraFollowingController;
	private CameraMovementController cameraMovementController;
	private CinematicCameras cinematicCameras;
	private CanvasGroup inGameHUD;
	private SkateSoundController skateSoundController;
	private bool loweringSpeed;

	public static PlayerAnimDelegate OnPlayerInitLevel;

	private void Awake()
	{
		// Clearing here drops handlers left over from an earlier scene. A handler added by another
		// object's Awake that runs before this one is dropped too.
		OnPlayerInitLevel = null;
	}

	private void Start()
	{
		this.playerMovementController = GameObject
			.FindGameObjectWithTag("Player")
			.GetComponentInParent<PlayerMovementController>();

		this.shootController = GameObject
			.FindGameObjectWithTag("Player")
			.GetComponent<ShootController>();

		this.cameraFollowingController = GameObject
			.FindGameObjectWithTag("MainCamera")
			.GetComponentInParent<CameraFollowingController>();

		this.cameraMovementController = GameObject
			.FindGameObjectWithTag("CameraArm")
			.GetComponent<CameraMovementController>();

		// The search starts at the parent of the Player-tagged object and covers that parent and
		// its children.
		this.cinematicCameras =
			GameObject.FindGameObjectWithTag("Player")
				.transform.parent.gameObject
				.GetComponentInChildren<CinematicCameras>();

		this.inGameHUD = GameObject.FindGameObjectWithTag("HUD")
			.transform.Find("InGameHUD")
			.GetComponent<CanvasGroup>();

		this.skateSoundController = this.playerMovementController
			.GetComponentInChildren<SkateSoundController>();
		// Start runs after the Awake of every object active at scene load, so a weapon swapped in
		// by PlayerConfiguration.Awake is the one positioned here.
		this.weapon.SetWeaponPosition(this.attachLocations);
	}

	public void SlowMo(float targetTimeScale)
	{
		base.StartCoroutine(this.TimeScaling(targetTimeScale));
	}

	private IEnumerator TimeScaling(float targetScale)
	{
		// Time.deltaTime is scaled, so steps shrink as timeScale drops. For example, going from 1
		// to 0.2 with a 0.02 s frame, the first step covers 0.1 of the gap, taking timeScale from
		// 1 to 0.92. Once within 0.075 of the target, the value is set exactly.
		while (Mathf.Abs(Time.timeScale - targetScale) > 0.075f)
		{
			Time.timeScale = Mathf.Lerp(Time.timeScale, targetScale,
				5f * Time.deltaTime);
			yield return null;
		}

		Time.timeScale = targetScale;
	}

	public void StartLoweringSpeed()
	{
		this.loweringSpeed = true;
		base.StartCoroutine(this.LowerSpeed());
	}

	public void StopLoweringSpeed()
	{
		this.loweringSpeed = false;
	}

	private IEnumerator LowerSpeed()
	{
		// Each frame the speed becomes the animator's CinematicSpeed times initSpeed, so 0.5 × 20
		// gives 10. StopLoweringSpeed ends the loop at its next check.
		while (this.loweringSpeed)
		{
			this.playerMovementController.SetSpeed(
				this.playerMovementController.playerAnimator.GetFloat("CinematicSpeed")
				* this.playerMovementController.initSpeed
			);

			yield return null;
		}
	}

	public void ShootProjectiles(int selection)
	{
		this.weapon.ShootProjectiles(selection);
	}

	public void ShowMuzzleFlash(int selection)
	{
		this.weapon.ShowMuzzleFlash(selection);
	}

	public void HideMuzzleFlash()
	{
		this.weapon.HideMuzzleFlash();
	}

	public void InitLevelEnd()
	{
		// Turns back on the movement, jump and shooting flags that InitLevelCinematic turned off.
		this.playerMovementController.canMove = true;
		this.playerMovementController.canMoveToSides = true;
		this.playerMovementController.canJump = true;
		this.shootController.canShoot = true;

		this.cameraFollowingController.SetCameraArm(this.cameraMovementController
			.followingTarget, CameraArmPositions.Default);

		// Deactivates the parent that GetCinematicCamera activated for the intro.
		this.cinematicCameras.DisableCamera("InitLevelCamera");
		this.inGameHUD.interactable = true;

		if (this.skateSoundController != null)
		{
			this.skateSoundController.TriggerFlySkate();
		}

		if (OnPlayerInitLevel != null)
		{
			OnPlayerInitLevel();
		}
	}

	public void DoorShoot()
	{
		this.doorShoot = true;
		// Hides the skate's "Graphics" child; SpawnSkate shows it again.
		this.playerMovementController.skateAnimator.transform
			.Find("Graphics").gameObject.SetActive(false);
	}

	public void EnableProjector()
	{

	}

	public void StartRunning()
	{
		this.playerMovementController.SetSpeed(10f);
		// Narrows the side limits to ±1.8, compared with the ±4 set on a mount change.
		this.playerMovementController.ChangeSideLimit(-1.8f, 1.8f);

		if (this.inGameHUD != null)
		{
			this.inGameHUD.interactable = true;
		}
	}

	public void SpawnSkate()
	{
		this.playerMovementController.skateAnimator.transform.Find("Graphics")
			.gameObject.SetActive(true);
	}

	public void SpawnProjector()
	{

	}

	public void RaiseSpeed()
	{
		this.playerMovementController.SetSpeed(20f);
	}

	public void EnableJump()
	{
		this.playerMovementController.canJump = true;

		if (this.inGameHUD != null)
		{
			this.inGameHUD.interactable = true;
		}
	}

	public void ChangeMount(PlayerMountSet.Mount mount)
	{
		this.playerMovementController.ChangeMount(mount);
		this.playerMovementController.canJump = true;
		// Resets the speed to initSpeed, replacing the values set by StartRunning or RaiseSpeed.
		this.playerMovementController.SetSpeed(this.playerMovementController.initSpeed);
		this.playerMovementController.ChangeSideLimit(-4f, 4f);
		Collider[] fakeMounts = new Collider[1];
		// Hides the first "FakeMount" collider within 2 units, if one is found.
		Physics.OverlapSphereNonAlloc(base.transform.position, 2f, fakeMounts, LayerMask.GetMask("FakeMount"));
		if (fakeMounts[0] != null)
		{
			fakeMounts[0].gameObject.SetActive(false);
		}
	}

	public void SkateChange()
	{
		// Mounting the skate plays the skate-in sound, while the other mount changes play
		// skate-out.
		this.ChangeMount(PlayerMountSet.Mount.SKATE);
		if(skateSoundController != null) skateSoundController.TriggerSkateIn();
	}

	public void LaegooChange()
	{
		this.ChangeMount(PlayerMountSet.Mount.LAEGOO);
		if(skateSoundController != null) skateSoundController.TriggerSkateOut();
	}

	public void MotoChange()
	{
		this.ChangeMount(PlayerMountSet.Mount.BIKE);
		if(skateSoundController != null) skateSoundController.TriggerSkateOut();
	}

	public void BearChange()
	{
		this.ChangeMount(PlayerMountSet.Mount.BEAR);
		if(skateSoundController != null) skateSoundController.TriggerSkateOut();
	}

	public void GorillaChange()
	{
		this.ChangeMount(PlayerMountSet.Mount.GORILLA);
		if(skateSoundController != null) skateSoundController.TriggerSkateOut();
	}
}
