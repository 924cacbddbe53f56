/*
 * Gives this object's skinned renderer the player's equipped skate mesh and material at Start,
 * reading the skateSkin set by PlayerConfiguration.Awake. With no skin, the default look stays.
 */
using UnityEngine;

public class SkateFakeMount : MonoBehaviour
{
	private PlayerConfiguration playerConfiguration;

	private void Start()
	{
		this.playerConfiguration = GameObject.FindGameObjectWithTag("Player")
			.GetComponentInParent<PlayerConfiguration>();

		if (this.playerConfiguration.skateSkin != null)
		{
			SkinnedMeshRenderer skateRenderer =
				base.GetComponentInChildren<SkinnedMeshRenderer>();

			skateRenderer.sharedMesh = this.playerConfiguration
				.skateSkin.itemPresentation.GetComponentInChildren<SkinnedMeshRenderer>().sharedMesh;

			skateRenderer.sharedMaterial = this.playerConfiguration
				.skateSkin.itemOverrideMaterial;
		}
	}
}
