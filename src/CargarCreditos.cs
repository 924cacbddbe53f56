/*
 * Each frame rebuilds the text from columns 1 to 5 of localized text row 17, joined by blank
 * lines.
 */
using UnityEngine;
using UnityEngine.UI;

public class CargarCreditos : MonoBehaviour
{

	public Text textoBeta;


	void Update ()
	{
		textoBeta.text = SeleccionaIdiomas.gameText[17,1] + "\n\n" + SeleccionaIdiomas.gameText[17,2] + "\n\n" + SeleccionaIdiomas.gameText[17,3] + "\n\n" + SeleccionaIdiomas.gameText[17,4] + "\n\n" + SeleccionaIdiomas.gameText[17,5];
	}

}
