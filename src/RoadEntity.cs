/*
 * Marks an object on the road as harmless or dangerous through its threat level.
 */
using UnityEngine;

public class RoadEntity : MonoBehaviour
{
	public ThreatLevel threatLevel;

	public enum ThreatLevel
	{
		HARMLESS,
		DANGEROUS
	}
}
