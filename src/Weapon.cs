/*
 * Holds the weapon's models, their muzzle flashes and the projectile prefab. The same selection
 * index links a model to its flash.
 */
using UnityEngine;

public class Weapon : MonoBehaviour
{
	public GameObject[] weaponObjects;
	public GameObject[] muzzleFlashes;
	public GameObject projectile;

	public void SetWeaponPosition(Transform[] attachLocations)
	{
		for (int i = 0; i < this.weaponObjects.Length; i++)
		{
			// Model i goes under attach point i, keeping its local offset; if attachLocations is
			// shorter than weaponObjects, an index error is thrown.
			this.weaponObjects[i].transform.SetParent(attachLocations[i], false);
		}
	}

	public void ShootProjectiles(int selection)
	{
		Transform origin = this.weaponObjects[selection].transform;
		// The projectile spawns at the chosen model's world position and rotation.
		Instantiate(this.projectile, origin.position, origin.rotation);
	}

	public void ShowMuzzleFlash(int selection)
	{
		this.muzzleFlashes[selection].SetActive(true);
	}

	public void HideMuzzleFlash()
	{
		foreach (GameObject muzzleFlash in this.muzzleFlashes)
		{
			muzzleFlash.SetActive(false);
		}
	}
}
