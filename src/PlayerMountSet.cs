/*
 * Asset that lists, for each mount type, the player's animator controller, target height and
 * ragdoll prefab.
 */
using System;
using UnityEngine;

public class PlayerMountSet : ScriptableObject
{
	public MountSetup[] mountSet;

	public enum Mount
	{
		SKATE,
		LAEGOO,
		BEAR,
		BIKE,
		GORILLA,
		NO_MOUNT
	}

	[Serializable]
	public struct MountSetup
	{
		public Mount mountType;
		public RuntimeAnimatorController playerMountAnimator;
		public float playerTargetHeight;
		public GameObject mountRagdoll;
	}
}
