using System.Collections;
using UnityEngine;

/// <summary>
/// The player's sign-in and the items unlocked by type (body, weapon, skate, set).
/// </summary>
public class ControladorId : MonoBehaviour
{
	public static bool Logueado;
	public static int totalEstrellas;
	public static uint[,] ObjetoCompradosPorTipo = new uint[4, 41];
	public static int[] limiteObjetos = new int[4];

	/// <summary>
	/// A later start, the Google permission already given, signs in and loads the shop at once.
	/// </summary>
	void Start ()
	{
		if (PlayerPrefs.GetInt("PermisosGoogleAceptados") == 1)
		{
			StartCoroutine(CheckInternetConnection(true));
		}
	}

	/// <summary>
	/// Asks the game server; when it answers, signs in and, signed in, stores the Google permission.
	/// At the start it also has the menu check the shop, as the permission popup's Yes does.
	/// </summary>
	public IEnumerator CheckInternetConnection(bool inicio)
	{
		if (inicio)
		{
			StartCoroutine(GetComponent<MovimientoCamaraMenu>().ComprobarEstadoTienda());
		}
		using WWW www = new WWW("https://games.example/dodongo/");
		yield return www;
		if (www.error == null)
		{
			Social.localUser.Authenticate(success =>
			{
				if (success)
				{
					Logueado = true;
					PlayerPrefs.SetInt("PermisosGoogleAceptados", 1);
				}
			});
		}
	}
}
