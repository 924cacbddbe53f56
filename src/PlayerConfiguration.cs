/*
 * Applies saved shop choices to the player at Awake. Equipped weapon, skate and body skins replace
 * meshes and materials, and equipped life and ammo upgrades set PlayerHealth.maxLife and
 * ShootController.maxAmmo. Without shop data, every skin and upgrade field is null and nothing is
 * changed. SkateFakeMount reads skateSkin from here in its Start.
 */
using System;
using UnityEngine;

public class PlayerConfiguration : MonoBehaviour
{
	public PlayerAnimEvents playerAnimEvents;
	public SkinnedMeshRenderer playerGraphics;
	public SkinnedMeshRenderer skateGraphics;
	public bool forceKeepWeapon;

	[HideInInspector]
	public ShopData.StandardShopItem weaponSkin;
	[HideInInspector]
	public ShopData.StandardShopItem skateSkin;
	[HideInInspector]
	public ShopData.StandardShopItem bodySkin;
	[HideInInspector]
	public ShopData.UpgradeItem lifeUpgrade;
	[HideInInspector]
	public ShopData.UpgradeItem ammoUpgrade;

	private PlayerHealth playerHealth;
	private ShootController shootController;

	private void Awake()
	{
		ShopData shopData = ShopManager.shopData;

		if (shopData == null)
		{
			this.weaponSkin = null;
			this.skateSkin = null;
			this.bodySkin = null;
			this.lifeUpgrade = null;
			this.ammoUpgrade = null;
		}
		else
		{
			this.playerHealth = base.GetComponentInChildren<PlayerHealth>();
			this.shootController = base.GetComponentInChildren<ShootController>();
			// An equipped id other than 71 is looked up unless forceKeepWeapon is set; the skate
			// and body checks follow the same pattern with 72 and 1.
			if (GameDataController.gameData.weaponSkinEquipped != 71u && !this.forceKeepWeapon)
			{
				this.weaponSkin = shopData
					.GetWeaponSkin((int)GameDataController.gameData.weaponSkinEquipped);

				if (this.weaponSkin != null && this.weaponSkin.hasLowpolyVersion)
				{
					// Hides the original weapon, creates the lowpoly prefab under PlayerAnimEvents
					// and repoints its weapon field, so later shots go through the new Weapon. The
					// first two weaponObjects need MeshRenderers, since both get the override
					// material.
					this.playerAnimEvents.weapon.gameObject.SetActive(false);
					GameObject lowpolyWeapon = UnityEngine.Object.Instantiate(this.weaponSkin.lowpolyItemPresentation,
						this.playerAnimEvents.transform);
					Weapon weapon = lowpolyWeapon.GetComponent<Weapon>();
					this.playerAnimEvents.weapon = weapon;
					weapon.weaponObjects[0].GetComponent<MeshRenderer>()
						.sharedMaterial = this.weaponSkin.lowpolyItemOverrideMaterial;
					weapon.weaponObjects[1].GetComponent<MeshRenderer>()
						.sharedMaterial = this.weaponSkin.lowpolyItemOverrideMaterial;
				}
			}
			else
			{
				this.weaponSkin = null;
			}

			if (GameDataController.gameData.skateSkinEquipped != 72u)
			{
				this.skateSkin = shopData
					.GetSkateSkin((int)GameDataController.gameData.skateSkinEquipped);

				if (this.skateSkin != null)
				{
					this.skateGraphics.sharedMesh = 
						this.skateSkin.itemPresentation.GetComponentInChildren<SkinnedMeshRenderer>().sharedMesh;
					this.skateGraphics.sharedMaterial = this.skateSkin.itemOverrideMaterial;
				}
			}
			else
			{
				this.skateSkin = null;
			}

			if (GameDataController.gameData.bodySkinEquipped != 1u)
			{
				this.bodySkin = shopData
					.GetBodySkin((int)GameDataController.gameData.bodySkinEquipped);

				if (this.bodySkin != null)
				{
					this.playerGraphics.sharedMesh =
						this.bodySkin.itemPresentation.GetComponentInChildren<SkinnedMeshRenderer>().sharedMesh;

					this.playerGraphics.sharedMaterial = this.bodySkin.itemOverrideMaterial;
				}
			}
			else
			{
				this.bodySkin = null;
			}

			this.lifeUpgrade = shopData.GetUpgrade((int)GameDataController.gameData.lifeUpgradeEquipped);

			if (this.lifeUpgrade != null)
			{
				if (this.lifeUpgrade.updgradeType == ShopData.UpgradeItem.UpgradeType.LIFE)
				{
					// This replaces maxLife with extraLife rather than adding to it, and an
					// upgrade of any other type is ignored.
					this.playerHealth.maxLife = this.lifeUpgrade.extraLife;
				}
			}

			this.ammoUpgrade = shopData.GetUpgrade((int)GameDataController.gameData.ammoUpgradeEquipped);

			if (this.ammoUpgrade != null)
			{
				if (this.ammoUpgrade.updgradeType == ShopData.UpgradeItem.UpgradeType.MAX_AMMO)
				{
					// The same rule applies to ammo: only a MAX_AMMO upgrade sets maxAmmo.
					this.shootController.maxAmmo = this.ammoUpgrade.maxAmmo;
				}
			}
		}
	}
}
