/*
 * Shows a row of island models as a world selector. The starting world comes from saved progress
 * or an earlier selection, and the right and left buttons move it by one. After each change, every
 * island eases over one second to a slot and scale set by its distance from the selected one.
 * CambiaPosiciones records each island's current position and scale as the start of a move, Update
 * then drives IrHaciaHito for all islands until the move lands, and afterwards only the selected
 * island and its neighbours stay active.
 */
using UnityEngine;


public class CambiaMundos : MonoBehaviour
{
	public GameObject[] islotes;
	private float distancia, ejeZ, escala;
	private int mundoSeleccionado;
	private float[] timer; 
	private int Velocidad;
	private Vector3[] posicionObjetivo;
	private Vector3[] origen;
	private Vector3[] escalaOrigen;
	private Vector3[] escalaDestino;
	private bool nuevoOrigen;
	void Start ()
	{
		// The per-island arrays have ten slots, so islotes may hold at most ten entries.
		posicionObjetivo = new Vector3[10];
		origen = new Vector3[10];
		timer = new float[10];
		escalaOrigen = new Vector3[10];
		escalaDestino = new Vector3[10];
		nuevoOrigen = true;
		Velocidad = 1;
		distancia = -1.639f;
		ejeZ = 0.236f;
		escala = 0f;
		
		// The first matching check wins, so the most advanced progress is checked first.
		if (GameDataController.gameData.stars [1, 14] > 0) {
			mundoSeleccionado = 3;
	
		} else if (GameDataController.gameData.stars [0, 14] > 0) {
			mundoSeleccionado = 2;
		
		} else if (GameDataController.gameData.specialLevelsCompleted [5]) {
			mundoSeleccionado = 1;
			
		} else
			mundoSeleccionado = 0;
		
		// A world picked elsewhere overrides saved progress; its value is one lower than the index
		// used here, so 0 selects islotes[1].
		if (LoadSc.worldSelected != -1)
			mundoSeleccionado = LoadSc.worldSelected + 1;
		
		ControladorActivacionMundos ();
		CambiaPosiciones (mundoSeleccionado);
	}
	
//Activa los modelos del mundo seleccionado y los contiguos
	public void ControladorActivacionMundos ()
	{

		// Turns on the selected island and the one on each side, skipping indices outside the
		// array; with selection 0, only islands 0 and 1 are switched on.
		for (int i = mundoSeleccionado - 1; i <= mundoSeleccionado + 1; i++) {
			
			if (i < islotes.Length && i > -1) {
				
				islotes [i].SetActive (true);		
			}
		}

	}

	//Desactiva los modelos de los mundos no contiguos
	public void ControladorDesactivacionMundo ()
	{
		// Switches off every island two or more places from the selection; with five islands and
		// selection 0, islands 2 to 4 go off.
		for (int i = mundoSeleccionado + 2; i < islotes.Length; i++) {
			islotes [i].SetActive (false);
		}
		
		for (int i = 0; i <= mundoSeleccionado - 2; i++) {
			islotes [i].SetActive (false);
		}
	}
	
	public void BtnDerecha ()
	{
		// Ignored unless the parent WorldSelectorMap reports the selector active, and the index
		// stops at the last island.
		if (GetComponentInParent<WorldSelectorMap> ().worldSelectorActive) {
			if (islotes.Length > mundoSeleccionado + 1) {
				mundoSeleccionado++;
				ControladorActivacionMundos ();
				CambiaPosiciones (mundoSeleccionado);
			
			}
		}
	}
	
	public void BtnIzquierda ()
	{
		if (GetComponentInParent<WorldSelectorMap> ().worldSelectorActive) {
			if (mundoSeleccionado > 0) {
				mundoSeleccionado--;
				ControladorActivacionMundos ();
				CambiaPosiciones (mundoSeleccionado);
			}
		}
	}
	
	private void CambiaPosiciones (int mundo)
	{
		for (int i = 0; i < islotes.Length; i++) {
			
			if (i == mundoSeleccionado) {
				escala = 1f;
				ejeZ = 0f;

			} else {
				escala = 0.6f;
				ejeZ = 0.236f;
			}
			
			origen [i] = islotes [i].transform.localPosition;
			
			// With selection 2, island 0 targets x = (2 − 0) × −1.639 = −3.278 and island 3
			// targets x = 1.639; the selected island gets z 0 and scale 1, and the others get z
			// 0.236 and scale 0.6.
			posicionObjetivo [i] = new Vector3 ((mundoSeleccionado - i) * distancia, 0, ejeZ);
			escalaOrigen [i] = islotes [i].transform.localScale;
			escalaDestino [i] = Vector3.one * escala;
			timer [i] = 0;

		}
		
		nuevoOrigen = true;
	}


	private void Update ()
	{
		if (nuevoOrigen == true) {
			for (int i = 0; i < islotes.Length; i++) {
				
				IrHaciaHito (i);
			}
		}
	}
	
	public void IrHaciaHito (int islote)
	{
		Vector3 destino = posicionObjetivo [islote];
		Vector3 distancia = destino - origen [islote];
		
		Vector3 escalaFinal = escalaDestino [islote];
		Vector3 escalaDiferencia = escalaFinal - escalaOrigen [islote];
		
		timer [islote] += Time.deltaTime;
		
		// t runs from 0 to 1 over Velocidad seconds, and the sine makes the motion slow down near
		// the end; at t 0.5 the island has covered about 0.707 of the way.
		float t = timer [islote] / Velocidad;
		t = Mathf.Sin (t * Mathf.PI * 0.5f);
		
		// On the frame the timer runs out, the island is set on its target.
		if (timer [islote] < Velocidad) {
			islotes [islote].transform.localPosition = distancia * t + origen [islote];
			islotes [islote].transform.localScale = escalaDiferencia * t + escalaOrigen [islote];
		} else {
			islotes [islote].transform.localPosition = destino;
			islotes [islote].transform.localScale = escalaFinal;
			// Once the island lands, the far islands go off and Update stops calling this until
			// CambiaPosiciones starts a new move.
			ControladorDesactivacionMundo ();
			nuevoOrigen = false;
		}
	}
}
