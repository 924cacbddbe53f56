// Stand-in for the Universal Media Player video plug-in: it shows nothing; Position, the fraction of the
// video played, moves on with time while it plays.
using UnityEngine;

public class UniversalMediaPlayer : MonoBehaviour
{
	/// <summary>The video's length in seconds.</summary>
	public float Length = 60f;
	private bool playing;
	public float Position { get; set; }

	public void Play()
	{
		playing = true;
	}

	void Update()
	{
		if (playing)
		{
			Position = Mathf.Min(1f, Position + Time.deltaTime / Length);
		}
	}
}
