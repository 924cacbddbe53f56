/*
 * Counts stars each time the object is enabled, then shows that count and the saved diamond total
 * every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class CargarDatosTienda : MonoBehaviour
{

	public Text textoDiamantes;
	public Text textoEstrellas;


	private int estrellas;


	void OnEnable ()
	{	estrellas = 0;
		// Sums the first 4 × 15 star entries, then adds one per completed special level; 40 stars
		// and 3 special levels give 43.
		for (int i = 0; i < 4; i++) {
			for (int ii = 0; ii < 15; ii++) {
				estrellas += GameDataController.gameData.stars [i, ii];
			}
		}

		for (int i = 0; i < GameDataController.gameData.specialLevelsCompleted.Length; i++) {
			if (GameDataController.gameData.specialLevelsCompleted [i]) {
				estrellas++;
			}
		}

	}


	// Update is called once per frame
	void Update ()
	{

		textoEstrellas.text = estrellas.ToString ();
		textoDiamantes.text = GameDataController.gameData.diamondCurrency.ToString ();
	}
}
