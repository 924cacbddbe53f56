/*
 * Starts or stops an ambience particle system, as the enable flag chooses, the first time a
 * Player-tagged collider enters this trigger.
 */
using UnityEngine;

public class PlayerAmbienceController : MonoBehaviour
{
	public ParticleSystem ambienceSystem;
	public bool enable;
	/// <summary>
	/// Nothing resets this, so the trigger acts once per instance.
	/// </summary>
	private bool entered;

	private void OnTriggerEnter(Collider other)
	{
		if (!this.entered &&  other.tag == "Player")
		{
			this.entered = true;
			
			if (this.enable)
			{
				this.ambienceSystem.Play();
			}
			else
			{
				this.ambienceSystem.Stop();
			}
		}
	}
}
