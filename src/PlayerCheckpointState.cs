using UnityEngine;

/// <summary>
/// The player's state when a checkpoint is reached, restored after the level reloads there.
/// </summary>
public class PlayerCheckpointState
{
	public PlayerMountSet.Mount mount;
	public float score;
	public int multiplier;
	public int idolCounter;
	public float levelProgression;
	public bool activeFog;
	public AudioClip soundBaseLayerLoop;
	public AudioClip soundLayer1Loop;
	public AudioClip soundLayer2Loop;
	public AudioClip soundExtraLayerLoop;
}
