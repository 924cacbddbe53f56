/*
 * Plays the logo video at start and loads the LoadScreen scene two seconds later unless skipping
 * has been flagged by then; tapping an object tagged HUD loads that scene at once. Before either
 * load, esIntro is set to true and nextScene to -1. ActivarEscena sets the skip flag and shows the
 * logo, ActivarObjetoIntro swaps the logo for the intro object, and ActivarIntro starts the intro
 * player. Each frame, the intro player's position selects the subtitle text.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class CargaVideos : MonoBehaviour
{

	public GameObject logo, reproductor, reproLogo, intro;
	/// <summary>
	/// Read only once, when comprobarVideo's two-second wait ends; if it is true then, the timed
	/// scene load is skipped.
	/// </summary>
	public bool saltavideo;
	public Text subtitulos;

	/// <summary>
	/// Receives whatever the tap's raycast in Update hits.
	/// </summary>
	RaycastHit hitInfo;
	// Use this for initialization
	void Start ()
	{
		saltavideo = false;

		// Only the logo player starts here; the intro player starts only through ActivarIntro.
		reproLogo.GetComponent<UniversalMediaPlayer> ().Play ();

		comprobarVideos ();
	
	}


	void comprobarVideos ()
	{

		StartCoroutine (comprobarVideo ());
	
	}

	public IEnumerator comprobarVideo ()
	{
		

		// Because the flag is checked only after this wait, calling ActivarEscena later no longer
		// stops the load.
		yield return new WaitForSeconds(2f);
		if (!saltavideo) {

			SistemaPublicitarioGamePlay.esIntro = true;
			LoadSc.nextScene = -1;
			SceneManager.LoadScene ("LoadScreen");
			
		}
	}



	public void IrAEscena ()
	{

		SistemaPublicitarioGamePlay.esIntro = true;
		LoadSc.nextScene = -1;
		SceneManager.LoadScene ("LoadScreen");
		
	}

	/// <summary>
	/// If this runs within the first two seconds, the timed load in comprobarVideo is cancelled.
	/// </summary>
	public void ActivarEscena ()
	{
		saltavideo = true;
		logo.gameObject.SetActive (true);
	}

	public void ActivarIntro ()
	{
		reproductor.GetComponent<UniversalMediaPlayer> ().Play ();
	}

	public void ActivarObjetoIntro ()
	{
		logo.SetActive (false);
		intro.SetActive (true);
	}

	void Update ()
	{
		// Any touch or a left click casts a ray from the mouse position through the main camera,
		// and only a hit on an object tagged HUD loads the scene.
		if (Input.touchCount > 0 || Input.GetMouseButtonDown (0)) {
			bool hit = Physics.Raycast (Camera.main.ScreenPointToRay (Input.mousePosition), out hitInfo);
			if (hit) {
			
				if (hitInfo.transform.gameObject.tag == "HUD") {
				
					IrAEscena ();

				}

			}
		}

		if (reproductor.GetComponent<UniversalMediaPlayer> ().Position > 0.08f) {
			
			// Subtitle lines come from row 29 of the localized text, columns 1 to 17 in order, and
			// each shown line is followed by a higher threshold that blanks it again.
			subtitulos.text = SeleccionaIdiomas.gameText [29, 1];
		}

		if (reproductor.GetComponent<UniversalMediaPlayer> ().Position > 0.095f) {
			
			subtitulos.text = string.Empty;
		}

		if (reproductor.GetComponent<UniversalMediaPlayer> ().Position > 0.109f) {

			subtitulos.text = SeleccionaIdiomas.gameText [29, 2];
		}

		if (reproductor.GetComponent<UniversalMediaPlayer> ().Position > 0.142f) {

			subtitulos.text = string.Empty;
		}

		if (reproductor.GetComponent<UniversalMediaPlayer> ().Position > 0.152f) {

			subtitulos.text = SeleccionaIdiomas.gameText [29, 3];
		}

		if (reproductor.GetComponent<UniversalMediaPlayer> ().Position > 0.198f) {

			subtitulos.text = string.Empty;
		}

		if (reproductor.GetComponent<UniversalMediaPlayer> ().Position > 0.220f) {

			subtitulos.text = SeleccionaIdiomas.gameText [29, 4];
		}

		if (reproductor.GetComponent<UniversalMediaPlayer> ().Position > 0.29f) {

			subtitulos.text = string.Empty;
		}

		if (reproductor.GetComponent<UniversalMediaPlayer> ().Position > 0.30f) {

			subtitulos.text = SeleccionaIdiomas.gameText [29, 5];
		}

		if (reproductor.GetComponent<UniversalMediaPlayer> ().Position > 0.34f) {

			subtitulos.text = string.Empty;
		}

		if (reproductor.GetComponent<UniversalMediaPlayer> ().Position > 0.39f) {

			subtitulos.text = SeleccionaIdiomas.gameText [29, 6];
		}

		if (reproductor.GetComponent<UniversalMediaPlayer> ().Position > 0.43f) {

			subtitulos.text = string.Empty;
		}


		if (reproductor.GetComponent<UniversalMediaPlayer> ().Position > 0.46f) {

			subtitulos.text = SeleccionaIdiomas.gameText [29, 7];
		}

		if (reproductor.GetComponent<UniversalMediaPlayer> ().Position > 0.49f) {

			subtitulos.text = string.Empty;
		}
		if (reproductor.GetComponent<UniversalMediaPlayer> ().Position > 0.53f) {

			subtitulos.text = SeleccionaIdiomas.gameText [29, 8];
		}

		if (reproductor.GetComponent<UniversalMediaPlayer> ().Position > 0.560f) {

			subtitulos.text = string.Empty;
		}

		if (reproductor.GetComponent<UniversalMediaPlayer> ().Position > 0.65f) {

			subtitulos.text = SeleccionaIdiomas.gameText [29, 9];
		}

		if (reproductor.GetComponent<UniversalMediaPlayer> ().Position > 0.68f) {

			subtitulos.text = string.Empty;
		}

		if (reproductor.GetComponent<UniversalMediaPlayer> ().Position > 0.700f) {

			subtitulos.text = SeleccionaIdiomas.gameText [29, 10];
		}

		if (reproductor.GetComponent<UniversalMediaPlayer> ().Position > 0.720f) {

			subtitulos.text = string.Empty;
		}

		if (reproductor.GetComponent<UniversalMediaPlayer> ().Position > 0.735f) {

			subtitulos.text = SeleccionaIdiomas.gameText [29, 11];
		}

		if (reproductor.GetComponent<UniversalMediaPlayer> ().Position > 0.760f) {

			subtitulos.text = string.Empty;
		}
		if (reproductor.GetComponent<UniversalMediaPlayer> ().Position > 0.770f) {

			subtitulos.text = SeleccionaIdiomas.gameText [29, 12];
		}

		if (reproductor.GetComponent<UniversalMediaPlayer> ().Position > 0.8f) {

			subtitulos.text = string.Empty;
		}


		if (reproductor.GetComponent<UniversalMediaPlayer> ().Position > 0.82f) {

			subtitulos.text = SeleccionaIdiomas.gameText [29, 13];
		}

		if (reproductor.GetComponent<UniversalMediaPlayer> ().Position > 0.87f) {

			subtitulos.text = string.Empty;
		}

		if (reproductor.GetComponent<UniversalMediaPlayer> ().Position > 0.88f) {

			subtitulos.text = SeleccionaIdiomas.gameText [29, 14];
		}

		if (reproductor.GetComponent<UniversalMediaPlayer> ().Position > 0.9f) {

			subtitulos.text = string.Empty;
		}

		if (reproductor.GetComponent<UniversalMediaPlayer> ().Position > 0.91f) {

			subtitulos.text = SeleccionaIdiomas.gameText [29, 15];
		}

		if (reproductor.GetComponent<UniversalMediaPlayer> ().Position > 0.920f) {

			subtitulos.text = string.Empty;
		}
		if (reproductor.GetComponent<UniversalMediaPlayer> ().Position > 0.920f) {

			subtitulos.text = SeleccionaIdiomas.gameText [29, 16];
		}

		if (reproductor.GetComponent<UniversalMediaPlayer> ().Position > 0.93f) {

			subtitulos.text = string.Empty;
		}

		if (reproductor.GetComponent<UniversalMediaPlayer> ().Position > 0.930f) {

			subtitulos.text = SeleccionaIdiomas.gameText [29, 17];
		}

		if (reproductor.GetComponent<UniversalMediaPlayer> ().Position > 0.94f) {

			// Any position above 0.94 ends with the text blank.
			subtitulos.text = string.Empty;
		}
	}
}
