/*
 * Plays the skate's sound effects on the object's AudioSource. The source is found once in Awake.
 * Each trigger uses PlayOneShot, so a new sound overlaps any that is still playing instead of
 * cutting it off.
 */
using UnityEngine;

public class SkateSoundController : MonoBehaviour
{
	public AudioClip hitClip;
	public AudioClip destructionClip;
	public AudioClip flySkateClip;
	public AudioClip skateInClip;
	public AudioClip skateOutClip;

	private AudioSource audioSource;

	private void Awake()
	{
		this.audioSource = GetComponent<AudioSource>();
	}

	public void TriggerHit()
	{
		this.audioSource.PlayOneShot(this.hitClip);
	}

	public void TriggerDestruction()
	{
		this.audioSource.PlayOneShot(this.destructionClip);
	}

	public void TriggerFlySkate()
	{
		this.audioSource.PlayOneShot(this.flySkateClip);
	}

	public void TriggerSkateIn()
	{
		this.audioSource.PlayOneShot(this.skateInClip);
	}

	public void TriggerSkateOut()
	{
		this.audioSource.PlayOneShot(this.skateOutClip);
	}
}
