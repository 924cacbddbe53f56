/*
 * Drives the menu scene through xUnit facts. Each fact rebuilds the menu with Menu(), then presses
 * buttons, moves the camera or edits saved data. It advances simulated time with Run and asserts
 * on panel activity, animator triggers, texts from the SeleccionaIdiomas table, and static shop or
 * purchase state. All helpers read the current build through s. Fired consumes the trigger it
 * reads, so each trigger check must follow a fresh action. Every fact ends with Clean, which fails
 * if any exception was recorded.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;
using M = MovimientoCamaraMenu;

public class MenuTests : GameTest
{
	/// <summary>
	/// Scene under test. Every call to Menu replaces it, so the properties below always read the
	/// latest build.
	/// </summary>
	MenuScene s;
	M m => s.menu;
	GameData D => GameDataController.gameData;
	Animator Pop => m.popap.GetComponent<Animator>();

	/// <summary>
	/// Resets the game manager and lets the caller edit the loaded save before the scene is built,
	/// so Build sees those values. Then runs one frame so start-up code has executed before any
	/// assertion.
	/// </summary>
	void Menu(Action<GameData> save = null)
	{
		GameManager.Initialize();
		save?.Invoke(D);
		s = new MenuScene().Build();
		UnityHost.Frame();
	}

	static bool On(GameObject g) => g.activeSelf;
	static string T(int row, int column) => SeleccionaIdiomas.gameText[row, column];
	static void Run(float seconds = 0.02f) => UnityHost.Run(seconds);
	static void Permit() => PlayerPrefs.SetInt("PermisosGoogleAceptados", 1);
	/// <summary>
	/// Copies the server's shopData.json into dataPath. File.Copy without overwrite throws if the
	/// target file already exists.
	/// </summary>
	void Cache(string server) => File.Copy(server + "/game-server.example/game/shopData.json", dataPath + "/shopData.json");
	/// <summary>
	/// Reads the first n ids of row type from ControladorId.ObjetoCompradosPorTipo; for example,
	/// Row(0, 2) yields entries [0, 0] and [0, 1].
	/// </summary>
	static uint[] Row(int type, int n) => Enumerable.Range(0, n).Select(i => ControladorId.ObjetoCompradosPorTipo[type, i]).ToArray();
	/// <summary>
	/// Sets a public property by reflection and returns the same object, so Purchasing objects can
	/// be built inline. A misspelled name makes GetProperty return null and the call throw.
	/// </summary>
	static T With<T>(T o, string property, object value) { typeof(T).GetProperty(property).SetValue(o, value); return o; }
	void Clean() => Assert.True(exceptions.Count == 0, string.Join("\n", exceptions));
	/// <summary>
	/// Reads a trigger's bool and then resets it, so each trigger counts once. A second Fired with
	/// no new action in between returns false.
	/// </summary>
	static bool Fired(Animator a, string trigger = "Fade") { bool fired = a.GetBool(trigger); a.ResetTrigger(trigger); return fired; }

	[Fact]
	public void MenuFollowsTheCamera()
	{
		Menu();
		// A fresh save starts with equipment ids 1, 71 and 72.
		Assert.Equal(new uint[] { 1, 71, 72 }, new[] { D.bodySkinEquipped, D.weaponSkinEquipped, D.skateSkinEquipped });
		Run(0.5f);
		Assert.True(On(m.PlatPremium) && On(m.panelPrincipal) && m.miLus.intensity > 1f && !Fired(m.lucesShop, "Encender"));
		// Moving the camera down hides the premium platform, turns the shop lights on and shifts
		// the hologram table to x -100.
		s.cam.localPosition = new Vector3(4f, -8f, 0f);
		Run(0.5f);
		Assert.True(!On(m.PlatPremium) && Fired(m.lucesShop, "Encender") && m.mesaHolograma.transform.localPosition.x == -100f);
		// Moving the camera far up restores the platform and the table, hides the main panel and
		// dims miLus to 0.02 or less.
		s.cam.localPosition = new Vector3(-3f, 90f, 0f);
		Run(0.5f);
		Assert.True(On(m.PlatPremium) && !On(m.panelPrincipal) && m.miLus.intensity <= 0.02f && m.mesaHolograma.transform.localPosition.x == 0f);
		// Quitting is expected to write the save file under dataPath.
		Application.Quit();
		Assert.True(File.Exists(dataPath + CargaIntro.savePath));
		Clean();
	}

	[Fact]
	public void PanelsOpenAndGoBack()
	{
		Menu();
		// Passing false opens a panel directly. Later calls pass true to go back.
		m.BtnOpciones(false);
		m.BtnIdolos(false);
		m.BtnInformacionUsuario();
		Assert.True(On(m.panelOpciones) && On(m.panelIdolos) && On(m.panelInformacion));
		m.BtnVolverInformacion();
		// With the camera away from zero, BtnOpciones(true) keeps options up and writes
		// PlayerPrefs.json. The panel closes only once the camera is back at zero.
		s.cam.localPosition = Vector3.one;
		m.BtnOpciones(true);
		Run();
		Assert.True(On(m.panelOpciones) && !On(m.panelInformacion) && File.Exists(dataPath + "/PlayerPrefs.json"));
		s.cam.localPosition = Vector3.zero;
		Run();
		Assert.False(On(m.panelOpciones));
		// Each of these buttons, called with true, must close the credits panel that was just
		// opened.
		foreach (Action<bool> button in new Action<bool>[] { m.BtnLevels, m.BtnIdolos, m.BtnCreditos })
		{
			m.BtnCreditos(false);
			Assert.True(On(m.panelCreditos));
			button(true);
			Run();
			Assert.False(On(m.panelCreditos));
		}
		Clean();
	}

	[Fact]
	public void PopupsShowTexts()
	{
		Menu();
		m.PopapInicio();
		Run();
		Assert.True(m.textoPopap.text == T(23, 1) && Fired(Pop));
		m.Popap(3);
		Run();
		Assert.True(m.textoPopap.text == T(23, 3) && Fired(Pop));
		m.Popap2("hi");
		Run();
		Assert.True(m.textoPopap.text == "hi" && Fired(Pop));
		m.PopapMetodo();
		Run();
		Assert.True(Fired(Pop, "FadeOut"));
		// Once the first level has a star, PopapInicio shows nothing: the text stays at the
		// earlier "hi" and no Fade trigger is set.
		D.stars[0, 0] = 1;
		m.PopapInicio();
		Run();
		Assert.False(m.textoPopap.text != "hi" || Fired(Pop));
		Clean();
	}

	[Fact]
	public void EnvelopeFadesOutAndIn()
	{
		Menu();
		// ApagarLus fades the envelope image and text below 0.1 alpha within a second and disables
		// its button. EncenderLus raises alpha above 1 and activates the world selector.
		m.ApagarLus();
		Run(1f);
		Assert.True(m.imagenSobre.color.a < 0.1f && m.textoSobre.color.a < 0.1f && m.imagenFondoSobre.color.a < 0.01f && !m.botonSobre.interactable);
		m.EncenderLus();
		Run(1.2f);
		Assert.True(m.mesaNiveles.GetComponent<WorldSelectorMap>().worldSelectorActive && m.imagenSobre.color.a > 1f && m.botonSobre.interactable);
		Clean();
	}

	[Fact]
	public void ShopLoadsOpensAndGoesBack()
	{
		// Four star entries of 3 give 12, yet 13 stars are expected below, so the completed
		// special level adds 1.
		Menu(d => { d.stars[0, 0] = d.stars[1, 5] = d.stars[2, 7] = d.stars[3, 14] = 3; d.specialLevelsCompleted[9] = true; });
		// Without stored permission the shop first asks for it. Accepting signs in, stores the
		// permission and caches the shop data, and the loading popup closes about two seconds
		// later.
		m.BtnTienda(false);
		Assert.True(On(m.popapConfirmarPermisosGoogle) && m.txtPopapConfirmarGoogle.text == T(22, 1));
		m.AceptarPermisosTienda();
		Run(1f);
		Assert.True(On(m.popapLoading) && !On(m.popapConfirmarPermisosGoogle) && ControladorId.Logueado
			&& PlayerPrefs.GetInt("PermisosGoogleAceptados") == 1 && ShopManager.checkShopCache());
		Run(1.1f);
		Assert.False(On(m.popapLoading));
		Assert.Equal(13, ControladorId.totalEstrellas);
		// With 13 stars, the first reward entries and the purchased rows per type must match these
		// values, and only world 0 is obtained.
		Assert.Equal(new[] { 5, 40, 10, 8, 50, 0 }, M.recompensaPorEstrellas.Take(6));
		Assert.Equal(new[] { 2, 3, 73, 75, 65 }, M.idRecompensa.Take(5));
		Assert.Equal(new[] { 0, 0, 1, 2, 3 }, M.idTipoRecompensa.Take(5));
		Assert.Equal(new uint[] { 2, 0, 73, 75, 0 }, Row(0, 2).Concat(Row(1, 1)).Concat(Row(2, 1)).Concat(Row(3, 1)));
		Assert.True(D.worldsObtained[0] && !D.worldsObtained[1]);
		// A second open goes straight to the shop: the camera moves to y -8.3 and the shop lights
		// come on.
		m.BtnTienda(false);
		Run(1.1f);
		Assert.True(On(m.panelTienda) && Fired(m.lucesShop, "Encender") && s.cam.localPosition == new Vector3(0f, -8.3f, 0f));
		// laTipa2 is displaced so that going back can be seen resetting it to zero. The shop panel
		// stays active until about 1.1 seconds after going back.
		m.laTipa2.localPosition = Vector3.one;
		m.BtnTienda(true);
		s.back.MoverCamara();
		Run(0.5f);
		Assert.True(On(m.panelTienda) && m.laTipa2.localPosition == Vector3.zero && m.tBody.isOn && Fired(m.tipaMenu, "Salir"));
		Run(0.6f);
		Assert.False(On(m.panelTienda));
		Clean();
	}

	[Fact]
	public void LaterStartSignsInLoadsShopPremiumSetsAndWorldUnlocks()
	{
		Permit();
		Cache(UnityHost.wwwRoot);
		// Permission is stored and a cache exists, so the menu signs in and loads the shop by
		// itself. i / 15 and i % 15 fill all 15 levels of worlds 0 and 1 with 2 stars, giving 30 ×
		// 2 = 60, and world 1 must then be obtained.
		Menu(d => { d.premiumState = true; for (int i = 0; i < 30; i++) d.stars[i / 15, i % 15] = 2; });
		Run(2.5f);
		Assert.True(ControladorId.Logueado && ControladorId.totalEstrellas == 60);
		Assert.Equal(new uint[] { 65, 63, 64, 0 }, Row(3, 4));
		Assert.Equal(new uint[] { 2, 3, 4, 3 }, Row(0, 4));
		Assert.Equal(new uint[] { 73, 78, 73 }, Row(1, 3));
		Assert.Equal(new uint[] { 75, 77, 75 }, Row(2, 3));
		Assert.True(D.worldsObtained[0] && D.worldsObtained[1]);
		Clean();
	}

	[Fact]
	public void ShopWithoutCacheOrData()
	{
		Permit();
		Menu();
		m.BtnTienda(false);
		Assert.True(m.txtPopapInfo.text == T(22, 9) && Fired(m.popapInfo) && !On(m.panelTienda));
		// With permission stored but no cache, the shop shows an info popup. A site holding only
		// index.html is then served from dataPath/www, and signing in leaves the loading popup
		// open with its accept button and text T(21, 19).
		string site = dataPath + "/www/games.example/dodongo";
		Directory.CreateDirectory(site);
		File.WriteAllText(site + "/index.html", "OK");
		UnityHost.wwwRoot = dataPath + "/www";
		m.AceptarPermisosTienda();
		Run(2.5f);
		Assert.True(On(m.popapLoading) && On(m.botonAceptarLoading) && m.textoPopapLoading.text == T(21, 19));
		m.BotonAceptarPanelLoading();
		Assert.False(On(m.popapLoading));
		Clean();
	}

	[Fact]
	public void ShopOfflineUsesCache()
	{
		// The server root is read before Offline() and used later as the source of the cache copy.
		string server = UnityHost.wwwRoot;
		Offline();
		Menu();
		m.LoadingActivar();
		m.AceptarPermisosTienda();
		Run();
		// Offline with no cache: no sign-in happens and shopData stays null.
		Assert.False(On(m.popapLoading) || ControladorId.Logueado || ShopManager.shopData != null);
		Cache(server);
		Permit();
		// The first scene is destroyed and a new one is built with cache and permission. Shop data
		// then loads while Logueado stays false, and 3 stars give a first reward of 5.
		UnityEngine.Object.Destroy(s.root);
		Menu(d => d.stars[0, 0] = 3);
		Run(2.5f);
		Assert.True(ShopManager.shopData != null && !On(m.popapLoading) && M.recompensaPorEstrellas[0] == 5 && ControladorId.totalEstrellas == 3 && !ControladorId.Logueado);
		Clean();
	}

	[Fact]
	public void RankingAndFriendsSlideIn()
	{
		Menu();
		// Without permission, ranking and friends only set the confirmation text. With permission
		// but not signed in, ranking asks to confirm sign-in instead of opening.
		m.BtnRanking();
		Assert.Equal(T(22, 3), m.txtPopapConfirmarGoogle.text);
		m.BtnFriends();
		Assert.True(On(m.popapConfirmarPermisosGoogle) && m.txtPopapConfirmarGoogle.text == T(22, 4));
		Permit();
		m.BtnRanking();
		Assert.True(On(m.popapConfirmarLogueo) && m.txtPopapConfirmarLogueo.text == T(22, 11) && !On(m.panelRanking));
		m.BtnConfirmarLogueo();
		Run();
		Assert.True(ControladorId.Logueado && !On(m.popapConfirmarLogueo));
		m.BtnRanking();
		m.BtnFriends();
		Run(1.1f);
		// Once open, elementoSeleccionado entries 1 to 4 must have slid below y -999.
		Assert.True(On(m.panelRanking) && On(m.panelAmigos) && m.elementoSeleccionado.Skip(1).Take(4).All(p => p.transform.localPosition.y < -999f));
		Clean();
	}

	[Fact]
	public void RankingAndFriendsOffline()
	{
		Permit();
		ControladorId.Logueado = CargaIntro.modoOffline = true;
		Menu();
		// The first pass runs with modoOffline set and expects T(20, 1). The second clears
		// modoOffline, calls Offline() and expects T(20, 8). Neither pass may open its panel.
		foreach (int text in new[] { 1, 8 })
		{
			foreach ((Action button, GameObject panel) in new (Action, GameObject)[] { (m.BtnRanking, m.panelRanking), (m.BtnFriends, m.panelAmigos) })
			{
				button();
				Run();
				Assert.True(m.textoPopap.text == T(20, text) && Fired(Pop) && !On(panel));
			}
			CargaIntro.modoOffline = false;
			Offline();
		}
		Clean();
	}

	[Fact]
	public void PurchasesNeedApprovalAndAddDiamonds()
	{
		Permit();
		Menu(d => d.diamondCurrency = 20);
		Purchaser p = s.purchaser;
		// Order matches the amounts below: non-consumable, then 100, 250 and 550.
		Action[] buy = { p.BuyNonConsumable, p.BuyConsumable100, p.BuyConsumable250, p.BuyConsumable550 };
		// Without an approved purchase, each buy reports PaymentDeclined and nothing is credited.
		foreach (Action b in buy)
		{
			b();
			Assert.True(p.textoPopap.text == T(20, 10) + " PaymentDeclined" && Fired(p.Popap));
		}
		Run();
		Assert.False(D.premiumState || D.diamondCurrency != 20);
		int[] amounts = { 1000, 100, 250, 550 };
		// Each approved purchase sets dineroComprado. After reloading the save, 20 + 1000 + 100 +
		// 250 + 550 = 1920 diamonds, so the non-consumable credits 1000 as well as setting
		// premium.
		for (int i = 0; i < 4; i++)
		{
			StandInStore.ApproveNextPurchase();
			buy[i]();
			Run();
			Assert.Equal(amounts[i], Purchaser.dineroComprado);
		}
		GameDataController.Initialize();
		Assert.True(D.premiumState && D.diamondCurrency == 1920 && p.textoPopap.text == T(20, 2));
		// Buying premium again after clearing it restores premium with text T(20, 12) and adds no
		// diamonds.
		D.premiumState = false;
		p.BuyNonConsumable();
		Run();
		Assert.True(D.premiumState && D.diamondCurrency == 1920 && p.textoPopap.text == T(20, 12));
		// A purchase event for product id "999" yields text T(20, 3).
		p.ProcessPurchase(With(new PurchaseEventArgs(), "purchasedProduct", With(new Product(), "definition", With(new ProductDefinition(), "id", "999"))));
		Assert.Equal(T(20, 3), p.textoPopap.text);
		p.RestorePurchases();
		Assert.Equal("Nothing to restore", p.textoPopap.text);
		Clean();
	}

	[Fact]
	public void PurchaserRules()
	{
		// Offline without permission, the premium purchase asks for approval and InfoCompra sets
		// idAceptoGoogle to 2. With permission, InfoCompra fires the premium popup, and each
		// purchase or restore shows a fixed text from row 20.
		CargaIntro.modoOffline = true;
		Menu();
		Purchaser p = s.purchaser;
		p.BuyNonConsumable();
		Assert.True(On(p.popapAcetarGoogle) && p.txtPopapAceptarGoogle.text == T(22, 2));
		p.InfoCompra();
		Assert.Equal(2, M.idAceptoGoogle);
		Permit();
		p.InfoCompra();
		Assert.True(Fired(p.popapPremium));
		p.BuyNonConsumable();
		Assert.Equal(T(20, 1), p.textoPopap.text);
		p.BuyConsumable100();
		Assert.Equal(T(20, 11), p.textoPopap.text);
		p.RestorePurchases();
		Assert.Equal(T(20, 3), p.textoPopap.text);
		// Without premium the material's blue is 0.776 and the premium word shows. With premium
		// the blue is 0.077 and the word is hidden.
		p.CambiaColorPremium();
		Assert.True(p.materialPremium.color.b == 0.776f && On(p.palabraPremium));
		D.premiumState = true;
		p.CambiaColorPremium();
		Assert.True(p.materialPremium.color.b == 0.077f && !On(p.palabraPremium));
		Clean();
	}

	[Fact]
	public void ShopFiguresAndCredits()
	{
		// Stars 2 + 3 plus one completed special level must show 6. The credits join entries 1 to
		// 5 of text row 17 with blank lines.
		Menu(d => { d.stars[0, 0] = 2; d.stars[3, 14] = 3; d.specialLevelsCompleted[9] = true; d.diamondCurrency = 250; });
		s.figures.gameObject.SetActive(true);
		Run();
		Assert.True(s.figures.textoEstrellas.text == "6" && s.figures.textoDiamantes.text == "250");
		Assert.Equal(string.Join("\n\n", Enumerable.Range(1, 5).Select(i => T(17, i))), s.credits.textoBeta.text);
		Clean();
	}

	[Fact]
	public void PanelsSlideSubMenuClamps()
	{
		Menu();
		Transform panel = m.elementoSeleccionado[0].transform;
		panel.GetComponent<MovimientoPaneles>().BtnMostrarPanel();
		Run(0.5f);
		// Expected y = 1000 − 2000·sin(π/4) ≈ −414, the midpoint of a quarter-sine ease from 1000
		// to −1000 over one second.
		Assert.Equal(1000 - 2000 * Math.Sin(Math.PI / 4), panel.localPosition.y, 0);
		Run(0.6f);
		Assert.True(panel.localPosition.y < -999f && m.mesaHolograma.transform.localPosition.x == -100f);
		// BtnSacarPanel moves the panel back above 999 and deactivates it.
		panel.GetComponent<MovimientoPaneles>().BtnSacarPanel();
		Run(1.1f);
		Assert.True(panel.localPosition.y > 999f && !On(panel.gameObject));
		Transform sensitivity = s.subMenu.miSensibili.transform;
		// Limites clamps x to −6000..100 and zeroes y and z: −7000 becomes −6000 and 200 becomes
		// 100.
		foreach (float x in new[] { -7000f, 200f })
		{
			sensitivity.localPosition = new Vector3(x, 5f, 0f);
			s.subMenu.Limites();
			Assert.Equal(new Vector3(Mathf.Clamp(x, -6000f, 100f), 0f, 0f), sensitivity.localPosition);
		}
		Clean();
	}

	/// <summary>
	/// Index of the first island at full scale (x above 0.99), or −1 if there is none.
	/// </summary>
	int Selected() => Array.FindIndex(s.islands, i => i.transform.localScale.x > 0.99f);

	[Fact]
	public void WorldSelector()
	{
		// Stars in the last level of worlds 0 and 1, plus special level 5.
		Menu(d => { d.stars[0, 14] = d.stars[1, 14] = 1; d.specialLevelsCompleted[5] = true; });
		s.worlds.BtnIzquierda();
		Run(1.1f);
		Assert.Equal(3, Selected());
		Transform near = s.islands[2].transform;
		Assert.True(Vector3.Distance(near.localPosition, new Vector3(-1.639f, 0f, 0.236f)) < 0.01f && near.localScale.x < 0.61f);
		Assert.Equal(new[] { false, false, true, true }, s.islands.Select(On));
		m.EncenderLus();
		// After EncenderLus, a right press is expected to leave the selection at 3.
		s.worlds.BtnDerecha();
		Run(1.1f);
		Assert.Equal(3, Selected());
		// Four more left presses reach index 0 and swap which pair of islands is active.
		for (int i = 0; i < 4; i++)
		{
			s.worlds.BtnIzquierda();
		}
		Run(1.1f);
		Assert.Equal(0, Selected());
		Assert.Equal(new[] { true, true, false, false }, s.islands.Select(On));
		UnityEngine.Object.Destroy(s.root);
		// Rebuilding with worldSelected 0 selects island 1.
		LoadSc.worldSelected = 0;
		Menu();
		Run(1.1f);
		Assert.Equal(1, Selected());
		Clean();
	}

	[Fact]
	public void WorldButton()
	{
		Menu();
		BtnMundo w = s.world;
		// Clicking opens the door and spins the globe. The fade trigger fires only after puertaPos
		// reaches z 295, and a white fade colour then swaps the hangar for the sub menu.
		w.gameObject.SendMessage("OnMouseDown");
		Assert.True(Fired(w.puerta, "Abrir") && Fired(w.bolaMundo, "Girar"));
		Run();
		Assert.False(Fired(w.fade, "fade"));
		w.puertaPos.localPosition = new Vector3(0f, 0f, 295f);
		Run();
		Assert.True(Fired(w.fade, "fade") && On(w.hangar));
		w.fadeColor.color = Color.white;
		Run();
		Assert.True(!On(w.hangar) && On(w.subMenu));
		Clean();
	}
}
