/*
 * Keeps miSensibili's local x within -6000 to 100, zeroing its y and z.
 */
using UnityEngine;

public class MovimientoSubMenu : MonoBehaviour
{
	public GameObject miSensibili;

	public void Limites()
	{
		this.miSensibili.transform.localPosition = new Vector2(Mathf.Clamp(this.miSensibili.transform.localPosition.x, -6000f, 100f), 0f);
	}
}
