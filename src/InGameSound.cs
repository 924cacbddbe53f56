using System;
using UnityEngine;

/// <summary>
/// The level's music in layers; each layer starts on its init loop, which a checkpoint restores.
/// </summary>
public class InGameSound : MonoBehaviour
{
	public SoundLayer layerBase;
	public SoundLayer layer1;
	public SoundLayer layer2;
	public SoundLayer layerExtra;

	public AudioClip initLoopLayerBase;
	public AudioClip initLoopLayer1;
	public AudioClip initLoopLayer2;
	public AudioClip initLoopLayerExtra;

	private void Start()
	{
		this.layerBase.Play(this.initLoopLayerBase);
		this.layer1.Play(this.initLoopLayer1);
		this.layer2.Play(this.initLoopLayer2);
		this.layerExtra.Play(this.initLoopLayerExtra);
	}

	[Serializable]
	public class SoundLayer
	{
		public AudioSource audioSource;
		public AudioClip activeClip;

		public void Play(AudioClip clip)
		{
			this.activeClip = clip;
			this.audioSource.clip = clip;
			this.audioSource.Play();
		}
	}
}
