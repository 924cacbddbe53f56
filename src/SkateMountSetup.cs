/*
 * At Start, gathers the player's configuration, health, mount list and movement controller, then
 * calls ConfigurateSkate. The configuration comes from the Resources path
 * DataObjects/PlayerConfiguration, and the rest are found through the Player-tagged object's
 * movement controller.
 */
using UnityEngine;

public class SkateMountSetup : MonoBehaviour
{
	private PlayerConfiguration playerConfiguration;
	private PlayerHealth playerHealth;
	private Mounts mountList;
	private PlayerMovementController playerMovementController;

	private void Start()
	{
		this.playerConfiguration = Resources.Load("DataObjects/PlayerConfiguration",
			typeof(PlayerConfiguration)) as PlayerConfiguration;
		this.playerMovementController = GameObject.FindGameObjectWithTag("Player")
			.GetComponentInParent<PlayerMovementController>();
		this.playerHealth = this.playerMovementController
			.GetComponentInChildren<PlayerHealth>();
		this.mountList = this.playerMovementController
			.GetComponentInChildren<Mounts>();
		this.ConfigurateSkate();
	}

	private void ConfigurateSkate()
	{

	}
}
