/*
 * Holds the transform the camera follows; this class adds no behaviour.
 */
using UnityEngine;

public class CameraMovementController : MonoBehaviour
{
	public Transform followingTarget;
}
