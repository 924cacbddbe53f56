/*
 * Holds the bar's progression value and shows its checkpoint marker on request.
 */
using UnityEngine;

public class ProgressionBarUI : MonoBehaviour
{
	public float actualProgression;
	public GameObject checkpointMarker;

	public void ActivateCheckpointMarker()
	{
		this.checkpointMarker.SetActive(true);
	}
}
