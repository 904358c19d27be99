/*
 * Builds one scene from the command-line arguments, then drives it from standard input. A "wait"
 * line advances the engine clock, and a "click" line clicks every object of that name. After every
 * line, known or not, one status line gives the time and each active object through Describe.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Does the engine's part for one scene: builds it as the game's scenes wire its scripts, then reads
/// "wait SECONDS" and "click NAME" lines and prints the time and the active objects after each.
/// </summary>
public static class Program {
	public static void Main (string[] args) {
		// args[0] names the scene and is required; the remaining arguments become the scene's
		// objects.
		Build (args[0], args.Skip (1).ToArray ());
		for (string line; (line = Console.ReadLine ()) != null; ) {
			var command = line.Split (' ');
			if (command[0] == "wait")
				Engine.Run (float.Parse (command[1], CultureInfo.InvariantCulture));
			if (command[0] == "click")
				Engine.scene.Where (o => o.name == command[1]).ToList ().ForEach (Engine.Click);
			Console.WriteLine (Numero (Time.time) + " " + string.Join (" ", Engine.scene.Where (o => o.activeSelf).Select (Describe)));
		}
	}

	/// <summary>
	/// The checks run in order, so the first matching component decides the form, e.g. "barra=0.5"
	/// for a bar at half scale.
	/// </summary>
	static string Describe (GameObject o) {
		if (o.GetComponent<GUIText> () != null)
			return o.name + "=\"" + o.GetComponent<GUIText> ().text + "\"";
		if (o.GetComponent<Barra> () != null)
			return o.name + "=" + Numero (o.transform.localScale.x);
		if (o.GetComponent<DancingObjects> () != null)
			return o.name + "=" + Numero (o.transform.rotation.z);
		return o.name;
	}

	/// <summary>
	/// At most two decimals and no trailing zeros: 3.1f gives "3.1", 1 gives "1", 0.126 gives
	/// "0.13".
	/// </summary>
	static string Numero (float valor) { return valor.ToString ("0.##", CultureInfo.InvariantCulture); }

	/// <summary>
	/// Builds "menu", "prologo" or "nivel" with its objects (perchero, centroDeMesa, or secadora and another).
	/// </summary>
	public static void Build (string escena, params string[] objetos) {
		// Unloading first drops the objects and pending invokes of any earlier scene, so Build can
		// be called again, as each test does.
		Engine.Unload ();
		if (escena == "menu") {
			new GameObject ("play").AddComponent<MenuChanger> ();
			new GameObject ("creditos").AddComponent<MenuChanger> ();
		}
		if (escena == "prologo") {
			var cambio = new GameObject ("prologo").AddComponent<ChangeText> ();
			cambio.texto1 = Texto ("texto1");
			cambio.texto2 = Texto ("texto2");
		}
		if (escena == "nivel") {
			var barra = new GameObject ("barra");
			barra.AddComponent<SpriteRenderer> ();
			var scriptBarra = barra.AddComponent<Barra> ();
			scriptBarra.ending1 = Inactivo ("ending1");
			scriptBarra.ending2 = Inactivo ("ending2");
			scriptBarra.ending3 = Inactivo ("ending3");
			scriptBarra.ending4 = Inactivo ("ending4");
			var inicio = new GameObject ("nivel").AddComponent<StartLevel> ();
			inicio.rayoSprite = Inactivo ("rayo");
			inicio.rayoSprite.AddComponent<AudioSource> ();
			inicio.ninoNormal = new GameObject ("ninoNormal");
			inicio.ninoTapado = Inactivo ("ninoTapado");
			inicio.tapete = new GameObject ("tapete");
			inicio.agujero = Inactivo ("agujero");
			inicio.scriptBarra = scriptBarra;
			// The first object is required, since bailes[0] fails when none is given; a second is
			// optional and left null.
			var bailes = objetos.Select (nombre => Objeto (nombre, scriptBarra)).ToArray ();
			scriptBarra.objeto1 = bailes[0];
			scriptBarra.objeto2 = bailes.Skip (1).FirstOrDefault ();
			Application.loadedLevel = 1;
		}
	}

	static GUIText Texto (string nombre) {
		var texto = new GameObject (nombre).AddComponent<GUIText> ();
		texto.text = "(" + nombre + ")";
		return texto;
	}

	/// <summary>
	/// Inactive objects get no Start or Update from Engine.Run until a script activates them.
	/// </summary>
	static GameObject Inactivo (string nombre) {
		var objeto = new GameObject (nombre);
		objeto.SetActive (false);
		return objeto;
	}

	/// <summary>
	/// DancingObjects and CambioSkin share the Barra passed in; cuad1 and cuad2 are separate scene
	/// objects, active from the start, named after this object.
	/// </summary>
	static DancingObjects Objeto (string nombre, Barra scriptBarra) {
		var objeto = new GameObject (nombre);
		objeto.AddComponent<SpriteRenderer> ();
		objeto.AddComponent<AudioSource> ();
		var baile = objeto.AddComponent<DancingObjects> ();
		baile.scriptBarra = scriptBarra;
		var skin = objeto.AddComponent<CambioSkin> ();
		skin.cuad1 = new GameObject (nombre + ".cuad1");
		skin.cuad2 = new GameObject (nombre + ".cuad2");
		skin.scriptBarra = scriptBarra;
		return baile;
	}
}
