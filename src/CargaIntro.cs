using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class CargaIntro : MonoBehaviour
{

	public GameObject[] dot;
	public int i;
	private float tiempoActual;
	private float tiempoMax = 1f;
	public const string savePath = "/SkatePunk/skatePunk.sav";
	private const string glyphs = "abcdefghijklmnopqrstuvwxyz0123456789";
	public Text textoPopap;
	public Animator popap;
	public static bool modoOffline;

	
	// Use this for initialization
	void Start ()
	{


		GameManager.Initialize ();

		StartCoroutine (checkInternetConnection2 ());

		textoPopap.text = SeleccionaIdiomas.gameText[20,7];
		
	}

	void IniciarJuego ()
	{
		Debug.Log ("Escena Viddeos Comenzada");
		SceneManager.LoadScene (1);


	}


	void Iniciar ()
	{
		SceneManager.LoadScene (1);
	}

	IEnumerator checkInternetConnection2 ()
	{

		WWW www = new WWW ("https://game-server.example/game/");
		yield return www;

		// Without a connection only premium players start, and they skip the version check;
		// everyone else gets the popup.
		if (www.error != null) {

			//Comprobamos si tiene premiun, si es premiun lo iniciamos sin comprobar la versión
			if (GameDataController.gameData.premiumState) {
				modoOffline = true;
				Iniciar ();
			} else {
				popap.SetTrigger ("Fade");
				textoPopap.text = SeleccionaIdiomas.gameText [21, 18];
			}


		} else {
			modoOffline = false;
			//comprovamos si la versión es la ultima.
			WWW itemsData4 = new WWW ("https://game-server.example/game/checkGameVersion.php");
			yield return itemsData4;
			// The server reply must be a plain integer, or int.Parse throws and the coroutine
			// stops.
			int versionBD = int.Parse (itemsData4.text);

			string[] nums = Application.version.Split (new char[]{ '.' });

			// Version digits are joined in base 10, e.g. "1.2.3" becomes 123; a part with two
			// digits such as "1.10" gives 20, so the comparison only holds for single-digit parts.
			int numFinal = 0;
			for (int i = 0; i < nums.Length; i++) {
				numFinal = numFinal * 10 + int.Parse (nums [i]);
			}


			if (numFinal < versionBD) {
				popap.SetTrigger ("Fade");
				textoPopap.text = SeleccionaIdiomas.gameText [22, 12];
			} else {
				
				IniciarJuego ();
			}
		}
	}

	public void Salir ()
	{
		Application.Quit ();
	}

	void Update ()
	{
		tiempoActual += Time.deltaTime;

		if (tiempoActual >= tiempoMax) {
			tiempoActual = 0;


			// The dots fill in one per second, then once the last one is showing they all clear
			// and the count starts again.
			if (dot [dot.Length - 1].activeInHierarchy) {
				for (int i = 0; i < dot.Length; i++) {
					dot [i].SetActive (false);
				}

				i = 0;
			} else {

				dot [i].SetActive (true);
				i++;
			}
		}

	}
}
