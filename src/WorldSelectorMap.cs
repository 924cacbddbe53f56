/*
 * InitWorldSelector marks the selector active; nothing here clears the flag again.
 */
using UnityEngine;

public class WorldSelectorMap : MonoBehaviour
{
	public bool worldSelectorActive;

	public void InitWorldSelector()
	{
		this.worldSelectorActive = true;
	}
}
