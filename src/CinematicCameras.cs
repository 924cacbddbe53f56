/*
 * Maps names to cinematic camera transforms set in the Inspector. Fetching a camera by name
 * activates its parent GameObject, and DisableCamera deactivates that same parent.
 */
using System;
using UnityEngine;

public class CinematicCameras : MonoBehaviour
{
	public CinematicCamera[] cinematicCameras;

	public Transform GetCinematicCamera(string name)
	{
		Transform cameraTransform = null;

		// The loop does not stop at a match, so if names repeat the last matching entry is
		// returned, while DisableCamera stops at the first.
		for (int i = 0; i < this.cinematicCameras.Length; i++)
		{
			if (this.cinematicCameras[i].cameraName == name)
			{
				cameraTransform = this.cinematicCameras[i].cameraTransform;
			}
		}

		if (cameraTransform != null)
		{
			cameraTransform.parent.gameObject.SetActive(true);
		}

		return cameraTransform;
	}

	public void DisableCamera(string name)
	{
		for (int i = 0; i < this.cinematicCameras.Length; i++)
		{
			if (this.cinematicCameras[i].cameraName == name)
			{
				this.cinematicCameras[i].cameraTransform.parent
					.gameObject.SetActive(false);
				break;
			}
		}
	}

	[Serializable]
	public struct CinematicCamera
	{
		public string cameraName;
		public Transform cameraTransform;
	}
}
