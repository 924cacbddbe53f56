using Facebook.Unity;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
#if UNITY_PURCHASING
using UnityEngine.Purchasing;
#endif


public class MovimientoCamaraMenu : MonoBehaviour
{
	public Animator lucesShop;
	public Animator tipaMenu;

	public Transform camara;
	public Transform laTipa2;

	public GameObject panelNiveles;
	public GameObject panelOpciones;
	public GameObject panelTienda;
	public GameObject panelCreditos;
	public GameObject panelIdolos;
	public GameObject panelPrincipal;

	private bool volandoVengo;

	private Quaternion miCuaterbag;

	private Quaternion cuaterbagMenu;

	private Vector3 vectorTipaMenu;

	private Vector3 vectorTipaShop;

	public Toggle tBody;

	public static int[] recompensaPorEstrellas;

	public static int[] idRecompensa;

	public static int[] idTipoRecompensa;

	public static bool descargaIniciada;

	public Light miLus;

	public GameObject mesaHolograma;
	private Vector3 posicionActualHolograma;

	public GameObject[] elementoSeleccionado;

	public GameObject panelAmigos;

	public GameObject panelRanking;

	public GameObject panelNivel;

	public GameObject panelTutorial;

	public Animator popapInfo;

	public Text txtPopapInfo;

	public Button botonTienda;

	public Button botonOptions;

	public Button botonLevels;

	public int canvasTextoPopap;
	public CapsuleCollider coliderPremium;

	public GameObject PlatPremium;

	public GameObject popap;

	public Text textoPopap;

	private int metodo;

	private bool activarPopup;

	private bool activarPopup2;

	private bool activarFadeOut;

	private bool apagar;

	private bool encender;

	private bool internet;

	public Toggle tgArmas;

	public GameObject btnTiendaObjeto;

	public GameObject popapComprarArmaEvento;

	public GameObject popapLoading;

	public GameObject popapConfirmarPermisosGoogle;

	public GameObject popapConfirmarLogueo;

	public GameObject mesaNiveles;

	public GameObject panelInformacion;

	public Text txtPopapConfirmarLogueo;
	public Text txtPopapConfirmarGoogle;
	public Text textoPopapLoading;
	public GameObject botonAceptarLoading;
	private bool tiendaIniciada;

	public static int idAceptoGoogle;

	public bool oyeQueHayInternet;

	public int apagarSobre;

	public Text textoSobre;

	public Image imagenSobre;

	public Image imagenFondoSobre;

	public Button botonSobre;

	private bool textoSobreB;

	private bool imagenSobreB;

	private bool imagenFondoSobreB;

	private float textoSobreF;

	private float imagenSobreF;

	private float imagenFondoSobreF;

	private float alfaImagenSobre;

	private float alfaTextoSobre;

	private float alfaImagenFondoSobre;

	public Text txtPopapDeseaHacerloAhora;
	public Text txtYes;
	public Text txtNo;

	private void Awake()
	{
		if (LoadSc.ejeY != -8.3f)
		{
			panelTienda.SetActive(false);
		}
		this.oyeQueHayInternet = false;
		descargaIniciada = false;
		GameManager.Initialize();
		this.textoSobreF = this.textoSobre.color.a;
		this.imagenFondoSobreF = this.imagenFondoSobre.color.a;
		this.imagenSobreF = this.imagenSobre.color.a;
		recompensaPorEstrellas = new int[50];
		idTipoRecompensa = new int[50];
		idRecompensa = new int[50];
		if (GameDataController.gameData.bodySkinEquipped == 0u)
		{
			GameDataController.gameData.bodySkinEquipped = 1u;
		}
		if (GameDataController.gameData.weaponSkinEquipped == 0u)
		{
			GameDataController.gameData.weaponSkinEquipped = 71u;
		}
		if (GameDataController.gameData.skateSkinEquipped == 0u)
		{
			GameDataController.gameData.skateSkinEquipped = 72u;
		}
	}

	private void Start()
	{
		this.tiendaIniciada = false;
		this.posicionActualHolograma = this.mesaHolograma.transform.localPosition;
		this.activarFadeOut = false;
		this.activarPopup = false;
		this.metodo = 0;
		this.vectorTipaMenu = this.laTipa2.localPosition;
		this.cuaterbagMenu = this.laTipa2.localRotation;
	}

	private void OnApplicationQuit()
	{
		GameDataController.Save();
	}

	public IEnumerator ComprobarEstadoTienda()
	{
		using WWW www = new WWW("https://games.example/dodongo/");
		yield return www;
		if (www.error == null)
		{
			this.oyeQueHayInternet = true;
			if (!CargaIntro.modoOffline)
			{
				StartCoroutine(IniciarTienda());
			}
			else if (ShopManager.checkShopCache())
			{
				StartCoroutine(IniciarTienda());
			}
		}
		else if (ShopManager.checkShopCache())
		{
			StartCoroutine(IniciarTienda());
		}
		else
		{
			popapLoading.SetActive(false);
		}
	}

	public void AceptarPermisosTienda()
	{
		this.StartCoroutine(this.gameObject.GetComponent<ControladorId>().CheckInternetConnection(false));
		this.StartCoroutine(ComprobarEstadoTienda());
		popapConfirmarPermisosGoogle.SetActive(false);
	}

	public void RechazarPemisosTienda()
	{
		popapConfirmarPermisosGoogle.SetActive(false);
	}

	private void Update()
	{
		if (this.camara.localPosition.x > 3f)
		{
			PlatPremium.SetActive(false);
		}
		else
		{
			PlatPremium.SetActive(true);
		}
		if (this.camara.localPosition.x < -2.5f && this.miLus.intensity > 0.02f)
		{
			this.miLus.intensity -= 0.05f;
		}
		if (this.camara.localPosition.x > -2.5f && this.miLus.intensity < 1.05f)
		{
			this.miLus.intensity += 0.05f;
		}
		if (this.camara.localPosition.y < -5f && this.camara.localPosition.y > -10f)
		{
			this.lucesShop.SetTrigger("Encender");
		}
		if (this.elementoSeleccionado[0].transform.localPosition.y < 20f || this.elementoSeleccionado[6].transform.localPosition.y < 20f || this.elementoSeleccionado[5].transform.localPosition.y < 20f || this.elementoSeleccionado[1].transform.localPosition.y < -800f || this.elementoSeleccionado[2].transform.localPosition.y < -800f || this.camara.localPosition.x > 3.25f)
		{
			this.mesaHolograma.transform.localPosition = new Vector3(-100f, -100f, -100f);
		}
		else
		{
			this.mesaHolograma.transform.localPosition = this.posicionActualHolograma;
		}
		if (this.volandoVengo && this.camara.localPosition.x < 0.2 && this.camara.localPosition.x > -0.1 && this.camara.localPosition.y < 0.4 && this.camara.localPosition.y > -0.1)
		{
			this.volandoVengo = false;
			this.panelOpciones.SetActive(false);
			this.panelTienda.SetActive(false);
			this.panelCreditos.SetActive(false);
		}
		if (this.camara.localPosition.y < -80f || this.camara.localPosition.y > 80f)
		{
			if (this.activarPopup)
			{
				this.popap.GetComponent<Animator>().SetTrigger("Fade");
				this.activarPopup = false;
			}
			this.panelPrincipal.SetActive(false);
		}
		else if (!this.panelPrincipal.activeInHierarchy)
		{
			this.panelPrincipal.SetActive(true);
		}
		if ((this.camara.localPosition.x > 60f || this.camara.localPosition.x < 60f) && this.activarPopup)
		{
			this.popap.GetComponent<Animator>().SetTrigger("Fade");
			this.activarPopup = false;
		}
		if (this.activarPopup2)
		{
			this.popap.GetComponent<Animator>().SetTrigger("Fade");
			this.activarPopup2 = false;
		}
		if (this.activarFadeOut)
		{
			this.popap.GetComponent<Animator>().SetTrigger("FadeOut");
			this.activarFadeOut = false;
		}
		if (this.apagarSobre != 0)
		{
			if (this.apagarSobre == 1)
			{
				if (!this.imagenSobreB)
				{
					this.alfaImagenSobre = this.imagenSobre.color.a + 0.02f;
					this.imagenSobre.color = new Color(this.imagenSobre.color.r, this.imagenSobre.color.g, this.imagenSobre.color.b, this.alfaImagenSobre);
				}
				if (!this.textoSobreB)
				{
					this.alfaTextoSobre = this.textoSobre.color.a + 0.02f;
					this.textoSobre.color = new Color(this.textoSobre.color.r, this.textoSobre.color.g, this.textoSobre.color.b, this.alfaTextoSobre);
				}
				if (!this.imagenFondoSobreB)
				{
					this.alfaImagenFondoSobre = this.imagenFondoSobre.color.a + 0.02f;
					this.imagenFondoSobre.color = new Color(this.imagenFondoSobre.color.r, this.imagenFondoSobre.color.g, this.imagenFondoSobre.color.b, this.alfaImagenFondoSobre);
				}
				if (this.alfaImagenSobre > this.imagenSobreF)
				{
					this.imagenSobreB = true;
				}
				if (this.alfaTextoSobre > this.textoSobreF)
				{
					this.textoSobreB = true;
				}
				if (this.alfaImagenFondoSobre > this.imagenFondoSobreF)
				{
					this.imagenFondoSobreB = true;
				}
				if (this.imagenSobreB && this.textoSobreB && this.imagenFondoSobreB)
				{
					this.botonSobre.interactable = true;
					this.apagarSobre = 0;
				}
			}
			if (this.apagarSobre == 2)
			{
				if (!this.imagenSobreB)
				{
					this.alfaImagenSobre = this.imagenSobre.color.a - 0.02f;
					this.imagenSobre.color = new Color(this.imagenSobre.color.r, this.imagenSobre.color.g, this.imagenSobre.color.b, this.alfaImagenSobre);
				}
				if (!this.textoSobreB)
				{
					this.alfaTextoSobre = this.textoSobre.color.a - 0.02f;
					this.textoSobre.color = new Color(this.textoSobre.color.r, this.textoSobre.color.g, this.textoSobre.color.b, this.alfaTextoSobre);
				}
				if (!this.imagenFondoSobreB)
				{
					this.alfaImagenFondoSobre = this.imagenFondoSobre.color.a - 0.02f;
					this.imagenFondoSobre.color = new Color(this.imagenFondoSobre.color.r, this.imagenFondoSobre.color.g, this.imagenFondoSobre.color.b, this.alfaImagenFondoSobre);
				}
				if (this.alfaImagenSobre < 0.1f)
				{
					this.imagenSobreB = true;
				}
				if (this.alfaTextoSobre < 0.1f)
				{
					this.textoSobreB = true;
				}
				if (this.alfaImagenFondoSobre < 0.01f)
				{
					this.imagenFondoSobreB = true;
				}
				if (this.imagenSobreB && this.textoSobreB && this.imagenFondoSobreB)
				{
					this.botonSobre.interactable = false;
					this.apagarSobre = 0;
				}
			}
		}
	}

	public void BtnOpciones(bool esVolver)
	{
		if (!esVolver)
		{
			this.panelOpciones.SetActive(true);
		}
		else
		{
			this.volandoVengo = true;
			PlayerPrefs.Save();
		}
	}

	public void DeleteCache()
	{
		Caching.CleanCache();
	}

	public void BtnLevels(bool esVolver)
	{
		if (esVolver)
		{
			this.volandoVengo = true;
		}
	}

	public void ApagarLus()
	{
		this.textoSobreB = false;
		this.imagenSobreB = false;
		this.imagenFondoSobreB = false;
		this.apagarSobre = 2;
		this.apagar = true;
	}

	public void ActivarPopapArmaEvento()
	{
		if ((PlayerPrefs.GetInt("PermisosGoogleAceptados") == 1 || ShopManager.shopData != null))
		{
			camara.transform.localRotation = Quaternion.identity;
			panelTienda.SetActive(true);
		}
	}

	public void DesactivarPopapArmaEvento()
	{
		popapComprarArmaEvento.SetActive(false);
	}

	public void EncenderLus()
	{
		if(!mesaNiveles.GetComponent<WorldSelectorMap>().worldSelectorActive){
			mesaNiveles.GetComponent<WorldSelectorMap>().InitWorldSelector();
		}
		this.encender = true;
		this.textoSobreB = false;
		this.imagenSobreB = false;
		this.imagenFondoSobreB = false;
		this.apagarSobre = 1;
	}

	public void BtnTienda(bool esVolver)
	{
		if (PlayerPrefs.GetInt("PermisosGoogleAceptados") == 1)
		{
			if (ShopManager.checkShopCache())
			{
				if (!esVolver)
				{
					this.panelTienda.SetActive(true);
					this.btnTiendaObjeto.GetComponent<MoverCamaraAObjetivo>().MoverCamara();
				}
				else
				{
					this.tBody.isOn = true;
					this.laTipa2.localPosition = this.vectorTipaMenu;
					this.laTipa2.localRotation = this.cuaterbagMenu;
					this.tipaMenu.SetTrigger("Salir");
					this.volandoVengo = true;
				}
			}
			else
			{
				this.txtPopapInfo.text = SeleccionaIdiomas.gameText[22, 9];
				this.popapInfo.SetTrigger("Fade");
			}
		}
		else
		{
			idAceptoGoogle = 1;
			txtPopapConfirmarGoogle.text = SeleccionaIdiomas.gameText[22,1];
			txtPopapDeseaHacerloAhora.text = SeleccionaIdiomas.gameText[22,13];
			txtYes.text = SeleccionaIdiomas.gameText[21,26];
			txtNo.text = SeleccionaIdiomas.gameText[21,25];
			popapConfirmarPermisosGoogle.SetActive(true);
		}
	}

	public void Popap2(string texto)
	{
		this.textoPopap.text = texto;
		this.activarPopup2 = true;
	}

	public void Popap(int idMetodo)
	{
		this.textoPopap.text = SeleccionaIdiomas.gameText[this.canvasTextoPopap - 1, idMetodo];
		this.metodo = idMetodo;
		this.activarPopup = true;
	}

	public void PopapInicio()
	{
		if (GameDataController.gameData.stars[0, 0] < 1)
		{
			this.textoPopap.text = SeleccionaIdiomas.gameText[this.canvasTextoPopap - 1, 1];
			this.metodo = 0;
			this.activarPopup = true;
		}
	}

	public void PopapMetodo()
	{
		this.activarFadeOut = true;
	}

	public void BtnIdolos(bool esVolver)
	{
		if (!esVolver)
		{
			this.panelIdolos.SetActive(true);
		}
		else
		{
			this.volandoVengo = true;
		}
	}

	public void BtnCreditos(bool esVolver)
	{
		if (!esVolver)
		{
			this.panelCreditos.SetActive(true);
			this.panelIdolos.SetActive(true);
		}
		else
		{
			this.volandoVengo = true;
		}
	}

	public void BtnRanking()
	{
		if (PlayerPrefs.GetInt("PermisosGoogleAceptados") == 1)
		{
			if (ControladorId.Logueado)
			{
				panelRanking.SetActive(true);
				if (CargaIntro.modoOffline)
				{
					this.textoPopap.text = SeleccionaIdiomas.gameText[20,1];
					this.popap.GetComponent<Animator>().SetTrigger("Fade");
					panelRanking.SetActive(false);
				}
				else
				{
					StartCoroutine(BtnRankingCheck());
				}
			}
			else
			{
				popapConfirmarLogueo.SetActive(true);
				txtPopapConfirmarLogueo.text = SeleccionaIdiomas.gameText[22,11];
			}
		}
		else
		{
			idAceptoGoogle = 3;
			popapConfirmarPermisosGoogle.SetActive(true);
			txtPopapConfirmarGoogle.text = SeleccionaIdiomas.gameText[22,3];
			txtPopapDeseaHacerloAhora.text = SeleccionaIdiomas.gameText[22,13];
			txtYes.text = SeleccionaIdiomas.gameText[21,26];
			txtNo.text = SeleccionaIdiomas.gameText[21,25];
		}
	}

	public void BtnConfirmarLogueo()
	{
		this.StartCoroutine(this.gameObject.GetComponent<ControladorId>().CheckInternetConnection(false));
		popapConfirmarLogueo.SetActive(false);
	}

	public void BtnFriends()
	{
		if (PlayerPrefs.GetInt("PermisosGoogleAceptados") == 1)
		{
			if (ControladorId.Logueado)
			{
				panelAmigos.SetActive(true);
				if (CargaIntro.modoOffline)
				{
					this.textoPopap.text = SeleccionaIdiomas.gameText[20, 1];
					this.popap.GetComponent<Animator>().SetTrigger("Fade");
					panelAmigos.SetActive(false);
				}
				else
				{
					StartCoroutine(BtnFriendsCheck());
				}
			}
			else
			{
				popapConfirmarLogueo.SetActive(true);
				txtPopapConfirmarLogueo.text = SeleccionaIdiomas.gameText[22,11];
			}
		}
		else
		{
			idAceptoGoogle = 4;
			popapConfirmarPermisosGoogle.SetActive(true);
			txtPopapConfirmarGoogle.text = SeleccionaIdiomas.gameText[22,4];
			txtPopapDeseaHacerloAhora.text = SeleccionaIdiomas.gameText[22,13];
			txtYes.text = SeleccionaIdiomas.gameText[21,26];
			txtNo.text = SeleccionaIdiomas.gameText[21,25];
		}
	}

	private IEnumerator BtnFriendsCheck()
	{
		using WWW www = new WWW("https://games.example/dodongo/");
		yield return www;
		if (www.error != null)
		{
			this.textoPopap.text = SeleccionaIdiomas.gameText[20, 8];
			this.popap.GetComponent<Animator>().SetTrigger("Fade");
			panelAmigos.SetActive(false);
		}
		else
		{
			this.elementoSeleccionado[1].GetComponent<MovimientoPaneles>().BtnMostrarPanel();
			this.elementoSeleccionado[4].GetComponent<MovimientoPaneles>().BtnMostrarPanel();
		}
	}


	private IEnumerator BtnRankingCheck()
	{
		using WWW www = new WWW("https://games.example/dodongo/");
		yield return www;
		if (www.error != null)
		{
			this.textoPopap.text = SeleccionaIdiomas.gameText[20, 8];
			this.popap.GetComponent<Animator>().SetTrigger("Fade");
			panelRanking.SetActive(false);
		}
		else
		{
			this.elementoSeleccionado[2].GetComponent<MovimientoPaneles>().BtnMostrarPanel();
			this.elementoSeleccionado[3].GetComponent<MovimientoPaneles>().BtnMostrarPanel();
		}
	}

	private IEnumerator IniciarTienda()
	{
		botonAceptarLoading.SetActive(false);
		popapLoading.SetActive(true);

		if (ShopManager.shopData == null)
		{
			if (!ShopManager.checkShopCache() || oyeQueHayInternet)
			{
				yield return ShopManager.Initialize();
			}
			else
			{
				yield return ShopManager.InitializeOffline();
			}
		}
		yield return new WaitForSeconds(2.0f);
		
		int estrellas = 0;
		for (int i = 0; i < 4; i++)
		{
			for (int j = 0; j < 15; j++)
			{
				estrellas += GameDataController.gameData.stars[i, j];
			}
		}
		for (int k = 0; k < GameDataController.gameData.specialLevelsCompleted.Length; k++)
		{
			if (GameDataController.gameData.specialLevelsCompleted[k])
			{
				estrellas++;
			}
		}
		ControladorId.totalEstrellas = estrellas;
		if (ShopManager.shopData != null)
		{
			int numRecompensas = 0;
			for (int i = 0; i < ShopManager.shopData.standardShopItems.Count; i++)
			{
				for (int j = 0; j < ShopManager.shopData.standardShopItems[i].standardItemList.Count; j++)
				{
					for (int k = 0; k < ShopManager.shopData.standardShopItems[i].standardItemList[j].costPacks.Count; k++)
					{
						if (ShopManager.shopData.standardShopItems[i].standardItemList[j].costPacks[k].currency.ToString() == "STARS")
						{
							recompensaPorEstrellas[numRecompensas] = ShopManager.shopData.standardShopItems[i].standardItemList[j].costPacks[k].cost;
							idRecompensa[numRecompensas] = ShopManager.shopData.standardShopItems[i].standardItemList[j].itemId;
							idTipoRecompensa[numRecompensas] = i;
							if (ShopManager.shopData.standardShopItems[i].standardItemList[j].costPacks[k].cost <= estrellas)
							{
								for (int l = 0; l < 30; l++)
								{
									if (ControladorId.ObjetoCompradosPorTipo[i, l] == 0u)
									{
										ControladorId.ObjetoCompradosPorTipo[i, l] = (uint)ShopManager.shopData.standardShopItems[i].standardItemList[j].itemId;
										break;
									}
								}
							}
							numRecompensas++;
						}
					}
				}
			}
			int setsConseguidos = 0;
			for (int m = 0; m < ShopManager.shopData.shopItemSets.Count; m++)
			{
				for (int n = 0; n < ShopManager.shopData.shopItemSets[m].costPacks.Count; n++)
				{
					if (ShopManager.shopData.shopItemSets[m].costPacks[n].currency.ToString() == "STARS")
					{
						recompensaPorEstrellas[numRecompensas] = ShopManager.shopData.shopItemSets[m].costPacks[n].cost;
						idRecompensa[numRecompensas] = ShopManager.shopData.shopItemSets[m].itemId;
						idTipoRecompensa[numRecompensas] = 3;
						if (ShopManager.shopData.shopItemSets[m].costPacks[n].cost <= estrellas)
						{
							ControladorId.ObjetoCompradosPorTipo[3, ControladorId.limiteObjetos[3] + setsConseguidos] = (uint)ShopManager.shopData.shopItemSets[m].itemId;
							setsConseguidos++;
						}
						numRecompensas++;
					}
				}
			}
			AsignarSetsPremium();
			for (int i = 0; i < ShopManager.shopData.GetUpgrade(79).costPacks.Count; i++)
			{
				if (ShopManager.shopData.GetUpgrade(79).costPacks[i].currency.ToString() == "STARS" && ShopManager.shopData.GetUpgrade(79).costPacks[i].cost <= estrellas)
				{
					Debug.Log(ShopManager.shopData.GetUpgrade(79).costPacks[i].cost.ToString());
					GameDataController.gameData.worldsObtained[0] = true;
				}
			}
			for (int i = 0; i < ShopManager.shopData.GetUpgrade(80).costPacks.Count; i++)
			{
				if (ShopManager.shopData.GetUpgrade(80).costPacks[i].currency.ToString() == "STARS" && ShopManager.shopData.GetUpgrade(80).costPacks[i].cost <= estrellas)
				{
					Debug.Log(ShopManager.shopData.GetUpgrade(80).costPacks[i].cost.ToString());
					GameDataController.gameData.worldsObtained[1] = true;
				}
			}
			popapLoading.SetActive(false);
			tiendaIniciada = true;
		}
		else
		{
			botonAceptarLoading.SetActive(true);
			textoPopapLoading.text = SeleccionaIdiomas.gameText[21,19];
		}
	}

	public void AsignarSetsPremium()
	{
		if (GameDataController.gameData.premiumState)
		{
			for (int i = 0; i < 40; i++)
			{
				if (ControladorId.ObjetoCompradosPorTipo[3, i] == 0u)
				{
					ControladorId.ObjetoCompradosPorTipo[3, i] = 63u;
					ControladorId.ObjetoCompradosPorTipo[3, i + 1] = 64u;
					break;
				}
			}
			for (int i = 0; i < 40; i++)
			{
				if (ControladorId.ObjetoCompradosPorTipo[0, i] == 0u)
				{
					ControladorId.ObjetoCompradosPorTipo[0, i] = (uint)ShopManager.shopData.GetSet(63).linkedItemIds[0];
					ControladorId.ObjetoCompradosPorTipo[0, i + 1] = (uint)ShopManager.shopData.GetSet(64).linkedItemIds[0];
					break;
				}
			}
			for (int i = 0; i < 40; i++)
			{
				if (ControladorId.ObjetoCompradosPorTipo[1, i] == 0u)
				{
					ControladorId.ObjetoCompradosPorTipo[1, i] = (uint)ShopManager.shopData.GetSet(63).linkedItemIds[2];
					ControladorId.ObjetoCompradosPorTipo[1, i + 1] = (uint)ShopManager.shopData.GetSet(64).linkedItemIds[2];
					break;
				}
			}
			for (int i = 0; i < 40; i++)
			{
				if (ControladorId.ObjetoCompradosPorTipo[2, i] == 0u)
				{
					ControladorId.ObjetoCompradosPorTipo[2, i] = (uint)ShopManager.shopData.GetSet(63).linkedItemIds[1];
					ControladorId.ObjetoCompradosPorTipo[2, i + 1] = (uint)ShopManager.shopData.GetSet(64).linkedItemIds[1];
					break;
				}
			}
		}
	}

	public void BotonAceptarPanelLoading()
	{
		popapLoading.SetActive(false);
	}

	public void LoadingActivar()
	{
		popapLoading.SetActive(true);
	}

	public void LoadingDesactivar()
	{
		popapLoading.SetActive(false);
	}

	public void BtnInformacionUsuario(){
		panelInformacion.SetActive(true);
	}

	public void BtnVolverInformacion(){
		panelInformacion.SetActive(false);
	}
}
