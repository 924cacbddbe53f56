/*
 * Shows the "Graphics" child of Shootable-layer objects while they are inside this trigger and
 * hides it when they leave.
 */
using UnityEngine;

public class PlayerEnableDisableArea : MonoBehaviour
{
	private LayerMask layerMask;

	private void Start()
	{
		this.layerMask = LayerMask.GetMask("Shootable");
	}

	private void Update()
	{
	}

	private void OnTriggerEnter(Collider other)
	{
		// 1 << layer is that layer's bit in the mask; matching objects need a direct child named
		// Graphics.
		if ((1 << other.gameObject.layer & (int)this.layerMask) > 0)
		{
			other.gameObject.transform.Find("Graphics").gameObject.SetActive(true);
		}
	}

	private void OnTriggerExit(Collider other)
	{
		if ((1 << other.gameObject.layer & (int)this.layerMask) > 0)
		{
			other.gameObject.transform.Find("Graphics").gameObject.SetActive(false);
		}
	}
}
