/*
 * Exposes the player's hit and confuse particle systems as assignable fields.
 */
using UnityEngine;

public class PlayerEffectStatus : MonoBehaviour
{
	public ParticleSystem hitEffect;
	public ParticleSystem confuseEffect;
}
