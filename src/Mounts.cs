/*
 * Scene-side mount list in which each entry ties a PlayerMountSet.Mount value to its GameObject
 * and top mount bone.
 */
using System;
using UnityEngine;

public class Mounts : MonoBehaviour
{
	public int activeMount;
	public Mount[] mounts;

	[Serializable]
	public struct Mount
	{
		public PlayerMountSet.Mount mountType;
		public GameObject mountObject;
		public Transform topMountBone;
	}
}
