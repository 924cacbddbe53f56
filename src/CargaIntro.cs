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

		StartCoroutine (checkInternetConnection ());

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

	IEnumerator checkInternetConnection ()
	{

		using WWW www = new WWW ("https://game-server.example/game/");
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
			using WWW versionData = new WWW ("https://game-server.example/game/checkGameVersion.php");
			yield return versionData;
			// A reply that is no plain integer, or none, gets the no-connection popup.
			int versionBD;
			if (!int.TryParse (versionData.text, out versionBD)) {
				popap.SetTrigger ("Fade");
				textoPopap.text = SeleccionaIdiomas.gameText [21, 18];
				yield break;
			}

			string[] nums = Application.version.Split (new char[]{ '.' });

			// Version parts are joined as written, e.g. "1.2.3" becomes 123 and "1.10" becomes 110.
			int numFinal = 0;
			for (int i = 0; i < nums.Length; i++) {
				numFinal = int.Parse (numFinal + nums [i]);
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
