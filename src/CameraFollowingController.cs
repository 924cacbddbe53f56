using UnityEngine;

/// <summary>
/// Keeps the camera on its arm: the arm's position and rotation each frame.
/// </summary>
public class CameraFollowingController : MonoBehaviour
{
	public Transform cameraArm;

	public void SetCameraArm(Transform arm, CameraArmPositions position)
	{
		this.cameraArm = arm;
	}

	private void LateUpdate()
	{
		base.transform.position = this.cameraArm.position;
		base.transform.rotation = this.cameraArm.rotation;
	}
}
