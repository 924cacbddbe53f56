/*
 * Puts the player into the level-intro cinematic and handles the jail run sequence. Awake gathers
 * the movement, shooting, camera, cinematic-camera and HUD components. When initLevel is set, it
 * locks controls, places the player model, sets both animators' initLevel, points the camera rig
 * at "InitLevelCamera" and fades the master light up. PlayerAnimEvents.InitLevelEnd is the
 * counterpart that hands control back.
 */
using System.Collections;
using UnityEngine;

public class PlayerCinematicController : MonoBehaviour
{
	public GameObject startPlatform;
	public bool initLevel;

	private PlayerMovementController playerMovementController;
	private ShootController shootController;
	private CameraFollowingController cameraFollowingController;
	private CinematicCameras cinematicCameras;
	private CanvasGroup inGameHUD;

	private void Awake()
	{
		this.playerMovementController = GameObject
			.FindGameObjectWithTag("Player")
			.GetComponentInParent<PlayerMovementController>();

		this.shootController = GameObject
			.FindGameObjectWithTag("Player")
			.GetComponent<ShootController>();

		this.cameraFollowingController = GameObject
			.FindObjectOfType<CameraFollowingController>();

		this.cinematicCameras = GameObject
			.FindObjectOfType<CinematicCameras>();

		this.inGameHUD = GameObject.FindGameObjectWithTag("HUD")
			.transform.Find("InGameHUD")
			.GetComponent<CanvasGroup>();

		// Running this in Awake sets the lockout before the first frame's Update.
		if (this.initLevel)
		{
			this.InitLevelCinematic();
		}
	}

	public void InitLevelCinematic()
	{
		this.playerMovementController.canMove = false;
		this.playerMovementController.canMoveToSides = false;
		this.playerMovementController.canJump = false;
		this.shootController.canShoot = false;
		this.playerMovementController.playerAnimator.transform
			.localPosition = new Vector3(0f, 2.472386f, -3.505395f);

		this.playerMovementController.playerAnimator.SetBool("initLevel", true);
		this.playerMovementController.skateAnimator.SetBool("initLevel", true);
		Transform cinematicCamera = this.cinematicCameras
			.GetCinematicCamera("InitLevelCamera");
		// GetCinematicCamera returns null for an unknown name, which would fail here, so the name
		// must match an entry in CinematicCameras.
		this.cameraFollowingController.transform.position = cinematicCamera.position;
		this.cameraFollowingController.transform.rotation = cinematicCamera.rotation;
		this.cameraFollowingController.SetCameraArm(cinematicCamera,
			CameraArmPositions.Default);
		this.inGameHUD.interactable = false;

		if (this.startPlatform != null)
		{
			this.startPlatform.SetActive(true);
		}

		base.StartCoroutine(this.LightFade());
	}

	private IEnumerator LightFade()
	{
		Light directionalLight = GameObject.FindGameObjectWithTag("MasterLight")
			.GetComponent<Light>();
		directionalLight.intensity = 0.1f;
		// WaitForSeconds uses scaled time. After it, intensity rises 0.75 per second, so 0.1
		// reaches 1 after about 1.2 s and is then pinned to exactly 1.
		yield return new WaitForSeconds(1.5f);

		while (directionalLight.intensity < 1f)
		{
			directionalLight.intensity += 0.75f * Time.deltaTime;
			yield return null;
		}

		directionalLight.intensity = 1f;
	}

	public void JailIntro()
	{
		if (this.inGameHUD != null)
		{
			this.inGameHUD.interactable = false;
		}

		this.playerMovementController.playerAnimator.SetTrigger("goRun");
		this.playerMovementController.skateAnimator.SetTrigger("goRun");
		this.playerMovementController.playerAnimator.SetBool("running", true);
		this.playerMovementController.isRunning = true;
		this.playerMovementController.canJump = false;
		// Passes 0 for both side limits; JailExit leaves these limits and canJump as set here.
		this.playerMovementController.ChangeSideLimit(0f, 0f);
	}

	public void JailExit()
	{
		if (this.inGameHUD != null)
		{
			this.inGameHUD.interactable = false;
		}

		this.playerMovementController.playerAnimator.SetTrigger("goSkate");
		this.playerMovementController.skateAnimator.SetTrigger("goSkate");
		this.playerMovementController.playerAnimator.SetBool("running", false);
		this.playerMovementController.isRunning = false;
	}
}
