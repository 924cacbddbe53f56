// Stand-in for the Universal Media Player video plug-in: it shows nothing; Position, the fraction of the
// video played, moves on with time while it plays; it raises the events a scene joins to a script.
using System;
using UnityEngine;

public class UniversalMediaPlayer : MonoBehaviour
{
	/// <summary>The video's length in seconds.</summary>
	public float Length = 60f;
	private bool playing;
	public float Position { get; set; }

	/// <summary>The video has started playing.</summary>
	public event Action Playing;

	/// <summary>The video has reached its end (Position 1); it stops there.</summary>
	public event Action EndReached;

	public void Play()
	{
		playing = true;
		Playing?.Invoke();
	}

	void Update()
	{
		if (playing)
		{
			Position = Mathf.Min(1f, Position + Time.deltaTime / Length);
			if (Position >= 1f)
			{
				playing = false;
				EndReached?.Invoke();
			}
		}
	}
}
