/*
 * Assembles the menu for the tests. The constructor wires by hand the fields whose values matter,
 * such as the camera, the panels, the movers and the islands. Fill then uses reflection to give
 * every public field still left null a new child object, component or material.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using static GameTest;

/// <summary>The menu scene as its file joins it; each other slot gets its own object (a GameObject slot hidden).
/// Build() activates it, so every Awake runs.</summary>
public class MenuScene
{
	public GameObject root;
	public Transform cam;
	public MovimientoCamaraMenu menu;
	public MoverCamaraAObjetivo back;
	public CambiaMundos worlds;
	public GameObject[] islands;
	public Purchaser purchaser;
	public CargarDatosTienda figures;
	public CargarCreditos credits;
	public MovimientoSubMenu subMenu;
	public BtnMundo world;

	public MenuScene()
	{
		root = Obj("Menu", null);
		root.AddComponent<SeleccionaIdiomasNuevo>();
		GameObject o = Obj("MenuController", root);
		o.AddComponent<ControladorId>();
		menu = o.AddComponent<MovimientoCamaraMenu>();
		menu.canvasTextoPopap = 24;
		menu.camara = cam = Obj("Camera", root).transform;
		menu.popap = Obj("Popap", root);
		menu.popap.AddComponent<Animator>();
		// Seven panels are made, each starting at y 1000 with a target of y −1000 and speed 1.
		menu.elementoSeleccionado = Enumerable.Range(0, 7).Select(i =>
		{
			MovimientoPaneles p = Obj("Panel" + i, root).AddComponent<MovimientoPaneles>();
			(p.transform.localPosition, p.posicionObjetivo, p.Velocidad) = (new Vector3(0f, 1000f, 0f), new Vector3(0f, -1000f, 0f), 1f);
			return p.gameObject;
		}).ToArray();
		menu.btnTiendaObjeto = Mover("Shop", new Vector3(0f, -8.3f, 0f)).gameObject;
		// Both movers drive the same camera transform; Back targets the origin.
		back = Mover("Back", Vector3.zero);
		menu.mesaNiveles = Obj("Levels", root);
		menu.mesaNiveles.AddComponent<WorldSelectorMap>();
		worlds = Obj("Worlds", menu.mesaNiveles).AddComponent<CambiaMundos>();
		// The four islands start inactive.
		worlds.islotes = islands = Enumerable.Range(0, 4).Select(i => Obj("Island" + i, worlds.gameObject, active: false)).ToArray();
		// Fill runs after the hand wiring because it touches only fields that are still null.
		Fill(menu);
		purchaser = Obj("Purchaser", root).AddComponent<Purchaser>();
		purchaser.palabraPremium = Obj("Premium", root);
		Fill(purchaser);
		// Figures sits on an inactive object, so Build does not run its component's Awake.
		figures = Fill(Obj("Figures", root, active: false).AddComponent<CargarDatosTienda>());
		credits = Fill(Obj("Credits", root).AddComponent<CargarCreditos>());
		subMenu = Fill(Obj("SubMenu", root).AddComponent<MovimientoSubMenu>());
		world = Obj("World", root).AddComponent<BtnMundo>();
		world.hangar = Obj("Hangar", root);
		// Fill returns the component, so the fadeColor it has just created can be set to
		// transparent black at once.
		Fill(world).fadeColor.color = new Color(0f, 0f, 0f, 0f);
	}

	public MenuScene Build()
	{
		root.SetActive(true);
		return this;
	}

	MoverCamaraAObjetivo Mover(string name, Vector3 target)
	{
		MoverCamaraAObjetivo m = Obj(name, root).AddComponent<MoverCamaraAObjetivo>();
		(m.camara, m.posicionObjetivo) = (cam, target);
		return m;
	}

	static T Fill<T>(T c) where T : Component
	{
		// Only public instance fields of T that hold null are filled; value-type fields are never
		// null and so are skipped.
		foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public).Where(f => f.GetValue(c) == null))
		{
			Type t = f.FieldType;
			// Each filled field gets a child named after it, which is inactive only when the field
			// is a GameObject.
			GameObject g = Obj(f.Name, c.gameObject, active: t != typeof(GameObject));
			// A GameObject field takes the child itself, and a Transform field takes the child's
			// transform. A Material field gets a new material that is not attached to the child.
			// Any other type gets a component of exactly that type, added to the child through the
			// generic AddComponent.
			f.SetValue(c, t == typeof(GameObject) ? g : t == typeof(Transform) ? g.transform : t == typeof(Material) ? new Material()
				: typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(t).Invoke(g, null));
		}
		return c;
	}
}
