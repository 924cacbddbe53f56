using System;
using UnityEngine;

public class PlayerMountSet : ScriptableObject
{
	public PlayerMountSet.MountSetup[] mountSet;

	public enum Mount
	{
		SKATE,
		LAEGOO,
		BEAR,
		BIKE,
		GORILLA,
		/// <summary>
		/// NO_MOUNT shares value 4 with GORILLA, so the two are equal when compared or stored.
		/// </summary>
		NO_MOUNT = 4
	}

	[Serializable]
	public struct MountSetup
	{
		public PlayerMountSet.Mount mountType;
		public RuntimeAnimatorController playerMountAnimator;
		public float playerTargetHeight;
		public GameObject mountRagdoll;
	}
}
