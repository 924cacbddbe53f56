using UnityEngine;

public class MovimientoPaneles : MonoBehaviour
{
	private Vector3 origen;

	private Vector3 posInicial;

	private Vector3 posFinal;

	public Vector3 posicionObjetivo;

	public float Velocidad;

	private bool nuevoOrigen;

	private bool sacar;

	private float timer;

	private void Start()
	{
		// The start position is captured once here, so BtnSacarPanel always returns to where the
		// panel stood when the scene began.
		this.origen = base.transform.localPosition;
		this.posInicial = base.transform.localPosition;
		this.posFinal = this.posicionObjetivo;
	}

	public void BtnMostrarPanel()
	{
		this.sacar = false;
		base.gameObject.SetActive(true);
		this.timer = 0f;
		this.posicionObjetivo = this.posFinal;
		this.origen = base.transform.localPosition;
		this.nuevoOrigen = true;
	}

	public void BtnSacarPanel()
	{
		this.sacar = true;
		this.posicionObjetivo = this.posInicial;
		this.timer = 0f;
		this.origen = base.transform.localPosition;
		this.nuevoOrigen = true;
	}

	private void Update()
	{
		if (this.nuevoOrigen)
		{
			this.IrHaciaHito();
		}
	}

	public void IrHaciaHito()
	{
		Vector3 distancia = this.posicionObjetivo - this.origen;
		this.timer += Time.deltaTime;
		float t = this.timer / this.Velocidad;
		// Sine easing over a quarter turn: at timer = Velocidad/2, t = sin(π/4) ≈ 0.71 of the way.
		t = Mathf.Sin(t * Mathf.PI * 0.5f);
		if (this.timer < this.Velocidad)
		{
			base.transform.localPosition = distancia * t + this.origen;
		}
		else
		{
			// On arrival the panel is set on its target, which becomes the next origin.
			base.transform.localPosition = this.posicionObjetivo;
			this.origen = base.transform.localPosition;
			this.nuevoOrigen = false;
			if (this.sacar)
			{
				base.gameObject.SetActive(false);
			}
		}
	}
}
