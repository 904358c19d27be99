/*
 * xUnit tests that build each scene with Program.Build, step it with Engine.Run and Engine.Click,
 * and check texts, active flags, scales, angles and the Application fields. The engine state is
 * static and shared, so each test rebuilds its scene, and xUnit runs the tests of one class one
 * after another. Time.time keeps counting across tests; the timings still hold because invokes are
 * scheduled from the current time.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class Tests {
	static GameObject Find (string name) { return Engine.scene.Find (o => o.name == name); }

	[Theory]
	[InlineData ("play", "Prologo")]
	[InlineData ("creditos", "Creditos")]
	public void MenuButtonLoadsItsScene (string boton, string escena) {
		Program.Build ("menu");
		Engine.Click (Find (boton));
		// LoadLevel unloads at once, so the click leaves the scene empty.
		Assert.Equal (escena, Application.loadedLevelName);
		Assert.Empty (Engine.scene);
	}

	[Fact]
	public void PrologueChangesTextAt8SecondsThenLoadsLevel1 () {
		Program.Build ("prologo");
		var texto1 = Find ("texto1").GetComponent<GUIText> ();
		var texto2 = Find ("texto2").GetComponent<GUIText> ();
		// Reset so that the final check proves the prologue itself set level 1.
		Application.loadedLevel = 0;
		// 7.9 s is 395 steps, just before the text change; 0.2 s more reaches 8.1 s.
		Engine.Run (7.9f);
		Assert.Equal (("(texto1)", "(texto2)"), (texto1.text, texto2.text));
		Engine.Run (0.2f);
		Assert.Equal (("Sometimes by night, I used this skill to scare my fears", ""), (texto1.text, texto2.text));
		Engine.Run (4.8f);
		Assert.NotEmpty (Engine.scene);
		// At 12.9 s the scene is still there; by 13.1 s level 1 has been loaded.
		Engine.Run (0.2f);
		Assert.Empty (Engine.scene);
		Assert.Equal (1, Application.loadedLevel);
	}

	[Fact]
	public void LightningFallsAt3SecondsAndStartsTheBar () {
		Program.Build ("nivel", "perchero");
		var nombres = new[] { "ninoNormal", "tapete", "ninoTapado", "rayo", "agujero" };
		var barra = Find ("barra").GetComponent<Barra> ();
		Engine.Run (2.9f);
		Assert.Equal (new[] { true, true, false, false, false }, nombres.Select (n => Find (n).activeSelf));
		Assert.False (barra.activa);
		Engine.Run (0.2f);
		Assert.Equal (new[] { false, false, true, true, true }, nombres.Select (n => Find (n).activeSelf));
		var sonido = Find ("rayo").GetComponent<AudioSource> ();
		Assert.Equal ((true, 1f), (sonido.isPlaying, sonido.time));
		Assert.True (barra.activa);
	}

	[Fact]
	public void BarDrainsWhileTheObjectSwingsWithin15Degrees () {
		Program.Build ("nivel", "perchero");
		var barra = Find ("barra").transform;
		var perchero = Find ("perchero").transform;
		// 145 steps of 0.02 s, 2.9 s in all, recording the angle after each one.
		float[] Angulos () { return Enumerable.Range (0, 145).Select (i => { Engine.Run (0.02f); return perchero.rotation.z; }).ToArray (); }
		Engine.Run (3.1f);
		var angulos = Angulos ();
		// After 2.9 s of swinging the bar is about half drained.
		Assert.InRange (barra.localScale.x, 0.4f, 0.6f);
		angulos = angulos.Concat (Angulos ()).ToArray ();
		// Across 5.8 s of samples the angle takes only the two values -15 and 15.
		Assert.Equal (new[] { -15f, 15f }, angulos.Distinct ().OrderBy (a => a));
		Engine.Run (0.3f);
		// At 9.2 s from the build the bar is empty and the object is back at 0 degrees.
		Assert.Equal ((0f, 0f), (barra.localScale.x, perchero.rotation.z));
	}

	[Fact]
	public void ClicksWhileTheBarRunsSwapTheSkins () {
		Program.Build ("nivel", "perchero");
		var perchero = Find ("perchero");
		var skin = perchero.GetComponent<CambioSkin> ();
		var sonido = perchero.GetComponent<AudioSource> ();
		// At 0.1 s, before the lightning, a click leaves both quads off and finalBueno set, with
		// no sound.
		Engine.Run (0.1f);
		Engine.Click (perchero);
		Assert.Equal ((false, false, true, false), (skin.cuad1.activeSelf, skin.cuad2.activeSelf, skin.finalBueno, sonido.isPlaying));
		Engine.Run (3f);
		Assert.False (perchero.GetComponent<SpriteRenderer> ().enabled);
		Assert.Equal ((true, false), (skin.cuad1.activeSelf, skin.cuad2.activeSelf));
		// Once the bar runs, each click swaps the quads and flips finalBueno, and this click plays
		// the sound.
		Engine.Click (perchero);
		Assert.Equal ((false, true, false, true), (skin.cuad1.activeSelf, skin.cuad2.activeSelf, skin.finalBueno, sonido.isPlaying));
		Engine.Click (perchero);
		Assert.Equal ((true, false, true), (skin.cuad1.activeSelf, skin.cuad2.activeSelf, skin.finalBueno));
	}

	/// <summary>
	/// Even click counts give ending1 and level 2; odd counts give ending2 and level 1.
	/// </summary>
	[Theory]
	[InlineData ("perchero", 2, "ending1", 2)]
	[InlineData ("perchero", 1, "ending2", 1)]
	[InlineData ("centroDeMesa", 0, "ending1", 2)]
	[InlineData ("centroDeMesa", 1, "ending2", 1)]
	public void OneObjectEndsGoodAfterEvenClicks (string objeto, int clics, string ending, int nivel) {
		Ending (new[] { objeto }, new[] { clics }, ending, nivel);
	}

	/// <summary>
	/// With no click or one per object: none gives ending1, only the second gives ending2, both
	/// give ending3, and only the first gives ending4. Endings 1 and 3 lead to level 2, the others
	/// to level 1.
	/// </summary>
	[Theory]
	[InlineData (0, 0, "ending1", 2)]
	[InlineData (0, 1, "ending2", 1)]
	[InlineData (1, 1, "ending3", 2)]
	[InlineData (1, 0, "ending4", 1)]
	public void TwoObjectsPickOneOfFourEndings (int clics1, int clics2, string ending, int nivel) {
		Ending (new[] { "secadora", "ropa" }, new[] { clics1, clics2 }, ending, nivel);
	}

	/// <summary>
	/// Clicks land at 3.1 s, after the lightning. By 13.8 s exactly one ending shows, and at 14.1 s
	/// the scene is gone and the expected level is loaded.
	/// </summary>
	static void Ending (string[] objetos, int[] clics, string ending, int nivel) {
		Program.Build ("nivel", objetos);
		var endings = Engine.scene.Where (o => o.name.StartsWith ("ending")).ToList ();
		Engine.Run (3.1f);
		for (int i = 0; i < objetos.Length; i++)
			for (int n = 0; n < clics[i]; n++)
				Engine.Click (Find (objetos[i]));
		Engine.Run (10.7f);
		Assert.Equal (new[] { ending }, endings.Where (o => o.activeSelf).Select (o => o.name));
		Assert.NotEmpty (Engine.scene);
		Engine.Run (0.3f);
		Assert.Empty (Engine.scene);
		Assert.Equal (nivel, Application.loadedLevel);
	}
}
