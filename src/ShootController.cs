/*
 * Holds whether shooting is allowed and the maximum ammo count.
 */
using UnityEngine;

public class ShootController : MonoBehaviour
{
	public bool canShoot = true;
	public int maxAmmo;
}
