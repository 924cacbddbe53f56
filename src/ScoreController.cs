/*
 * Holds the total score and the multiplier, which ResetMultiplier sets back to 1.
 */
using UnityEngine;

public class ScoreController : MonoBehaviour
{
	public float totalScore;
	public int multiplier = 1;

	public void ResetMultiplier()
	{
		this.multiplier = 1;
	}
}
