using UnityEngine;

/// <summary>
/// Moves the menu camera to this button's target, eased as MovimientoPaneles moves the panels.
/// </summary>
public class MoverCamaraAObjetivo : MonoBehaviour
{
	public Transform camara;
	public Vector3 posicionObjetivo;
	public float Velocidad = 1f;

	private Vector3 origen;
	private float timer;
	private bool moviendo;

	public void MoverCamara()
	{
		this.origen = this.camara.localPosition;
		this.timer = 0f;
		this.moviendo = true;
	}

	private void Update()
	{
		if (this.moviendo)
		{
			this.timer += Time.deltaTime;
			float t = Mathf.Sin(Mathf.Min(this.timer / this.Velocidad, 1f) * Mathf.PI * 0.5f);
			this.camara.localPosition = (this.posicionObjetivo - this.origen) * t + this.origen;
			this.moviendo = this.timer < this.Velocidad;
		}
	}
}
