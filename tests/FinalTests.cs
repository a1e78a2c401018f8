// The level's end (jobs 20, 25, 26) and the rules they rest on: the stars of the end trigger, the
// level number read from the scene name, and the interval between interstitials.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

public class FinalTests
{
	/// Puts the robot on the walking line at z (the camera behind it), as if it had walked there.
	static void Llevar(float z, float y = 2) { Juego.Poner(0, y, z); }

	/// The robot rides into the end trigger; the level-complete dialog slides in.
	static void Terminar()
	{
		Llevar(304, 7.5f);
		Juego.Jugar("frames 30");
	}

	/// A click in the middle of the GUI button showing that texture.
	static void Pulsar(string textura)
	{
		string l = Juego.Pantalla().Last(s => s.StartsWith("gui Button") && s.Contains(textura));
		float[] r = l.Substring(l.IndexOf('(') + 1, l.IndexOf(')') - l.IndexOf('(') - 1).Split(',').Select(v => float.Parse(v, CultureInfo.InvariantCulture)).ToArray();
		Juego.Jugar("click " + (int)(r[0] + r[2] / 2) + " " + (int)(r[1] + r[3] / 2));
	}

	static int Veces(string linea) { return Juego.Salida.Count(l => l.Contains(linea)); }

	[Fact]
	public void FinDeNivel_LaLlaveAbreLaPuerta_ElElevadorSube_YSeGuardanLasEstrellas()
	{
		Juego.Iniciar("Level1");
		Juego.Jugar("frames 2");
		// Without the key, the door's panels across the floor keep the robot out.
		Juego.Poner(8, 2, 296);
		Juego.Jugar("touch 0 160 440;frames 40;release 0;frames 1");
		Assert.True(AManager.player.transform.position.z < 300);
		Llevar(284);
		Juego.Jugar("frames 30");
		Assert.True(AManager.tiene_llave);
		Assert.True(GameObject.Find("Llave_texture").GetComponent<Renderer>().enabled);
		// As if every box and sphere of the level had been taken on the way.
		AManager.cajas_nivel_actuales = AManager.cajas_nivel_totales;
		AManager.puntos_nivel_actuales = Escenas.main.GetPuntosNivelTotal();

		Juego.Jugar("touch 0 160 440;frames 75;release 0;frames 60");
		Assert.Contains("sound: sonido_abriendo_puerta", Juego.Salida);
		Assert.False(GameObject.Find("Llave_texture").GetComponent<Renderer>().enabled);
		Assert.True(AManager.player.transform.position.y > 5);
		Assert.True(AManager.nivel_completado);
		Assert.Equal("true", PlayerPrefs.GetString("Puerta2"));
		Assert.Equal(3, PlayerPrefs.GetInt("Scene_stars1"));

		Juego.Jugar("frames 150");
		var pantalla = Juego.Pantalla();
		Assert.Equal(3, pantalla.Count(l => l.StartsWith("gui DrawTexture") && l.Contains("estrella_llena")));
		foreach (string boton in new[] { "restart_icon", "menu_icon", "siguiente_icon" })
			Assert.Contains(pantalla, l => l.StartsWith("gui Button") && l.Contains(boton));
		Pulsar("siguiente_icon");
		Juego.Jugar("frames 10;ad close;frames 70");
		Assert.Equal("Level2", Application.loadedLevelName);
		Juego.SinExcepciones();
	}

	/// Plays a level to its end trigger, all its boxes and spheres taken or one of each short, after
	/// the given commands, and gives the stars it earned.
	static int Acabar(string nivel, string prefs, bool todo, string antes, int tiempoExtra = 0)
	{
		Juego.Iniciar(nivel, prefs: prefs);
		Juego.Jugar("frames 2");
		AManager.cajas_nivel_actuales = AManager.cajas_nivel_totales - (todo ? 0 : 1);
		AManager.puntos_nivel_actuales = Escenas.main.GetPuntosNivelTotal() - (todo ? 0 : 1);
		// As a clock pick-up does.
		AManager.tiempo_a_sumar = tiempoExtra;
		Escenas.main.InvocarSumando(0.05f);
		Juego.Jugar(antes);
		Terminar();
		Juego.SinExcepciones();
		return AManager.estrellas_completadas;
	}

	[Fact]
	public void Estrellas_PorCajasTiempoYEsferas_ConElNivelDelNombreDeLaEscena()
	{
		// Level9 at 0:59, a box and a sphere short: only the time star; it unlocks level 10.
		Assert.Equal(1, Acabar("Level9", null, false, "frames 3"));
		Assert.Equal(1, PlayerPrefs.GetInt("Scene_stars9"));
		Assert.Equal("true", PlayerPrefs.GetString("Puerta10"));

		// Level10 with everything and 1:00 left (whole minutes, no seconds): three stars, no level
		// after it to unlock and no next button.
		string prefs = Juego.Prefs;
		Assert.Equal(3, Acabar("Level10", prefs, true, "frames 3", 1));
		Assert.Equal((1, 0), (Escenas.main.GetMin(), Escenas.main.GetSeg()));
		Assert.Equal(3, PlayerPrefs.GetInt("Scene_stars10"));
		Assert.False(PlayerPrefs.HasKey("Puerta11"));
		Assert.DoesNotContain(Juego.Pantalla(), l => l.Contains("siguiente_icon"));

		// Replayed until the clock has run out, a box and a sphere short: no star; the best stays.
		Assert.Equal(0, Acabar("Level10", prefs, false, "frames 1800"));
		Assert.Equal((0, 0), (Escenas.main.GetMin(), Escenas.main.GetSeg()));
		Assert.Equal(3, PlayerPrefs.GetInt("Scene_stars10"));
	}

	[Fact]
	public void Intersticial_SeCargaAlEmpezar_SaleAlReiniciar_YCongelaElTiempoHastaCerrarlo()
	{
		Juego.Iniciar("Level1");
		Juego.Jugar("frames 2");
		Assert.Equal(1, Veces("OnReceiveAdInterstitial() Fired."));
		Terminar();
		Pulsar("restart_icon");
		Juego.Jugar("frames 10");
		Assert.Equal(1, Veces("OnPresentScreenInterstitial() Fired."));
		Assert.True(AManager.mostrando_intersticial);
		Main antes = Escenas.main;
		float t = Time.time;
		Juego.Jugar("frames 90");
		Assert.Equal(t, Time.time);
		Assert.Same(antes, Escenas.main);

		Juego.Jugar("ad close;frames 70");
		Assert.False(AManager.mostrando_intersticial);
		Assert.NotSame(antes, Escenas.main);
		Assert.Equal("Level1", Application.loadedLevelName);
		Assert.True(Veces("OnReceiveAdInterstitial() Fired.") > 1);
		Juego.SinExcepciones();
	}

	/// Runs frames until the game clock reaches the given time.
	// Game time passes in steps of 1 s, so minutes go by in a few hundred frames.
	static void Hasta(float segundos)
	{
		Engine.Step = 1;
		Juego.Jugar("frames " + (int)(segundos - Time.time));
		Engine.Step = 1f / 30;
	}

	[Fact]
	public void Intersticial_TrasElPrimero_SoloPasadoElIntervaloDesdeElUltimo()
	{
		// The first ad at 15 s, on a restart.
		Juego.Iniciar("Level1");
		Hasta(15);
		Terminar();
		Pulsar("restart_icon");
		Juego.Jugar("frames 10;ad close;frames 70");
		Assert.Equal(1, Veces("OnPresentScreenInterstitial() Fired."));

		// 302 s into the run but under 5 minutes since that ad: a restart shows none.
		Hasta(302);
		Terminar();
		Pulsar("restart_icon");
		Juego.Jugar("frames 10");
		Assert.False(AManager.mostrando_intersticial);
		Juego.Jugar("frames 70");
		Assert.Equal(1, Veces("OnPresentScreenInterstitial() Fired."));

		// Past 5 minutes since it: next shows one, and Level2 loads once it is closed.
		Hasta(318);
		Terminar();
		Pulsar("siguiente_icon");
		Juego.Jugar("frames 10");
		Assert.True(AManager.mostrando_intersticial);
		Juego.Jugar("ad close;frames 70");
		Assert.Equal(2, Veces("OnPresentScreenInterstitial() Fired."));
		Assert.Equal("Level2", Application.loadedLevelName);
		Juego.SinExcepciones();
	}

	[Fact]
	public void Ayudantes_DeDistanciaYVisibilidad_EnciendenApaganGiranEncogenYLimpian()
	{
		Juego.Iniciar("Level1");
		Juego.Jugar("frames 5");
		GameObject cascada = GameObject.Find("Cascada"), roca = GameObject.Find("Roca"), cristal = GameObject.Find("Cristal");
		GameObject brillo = GameObject.Find("Brillo(Clone)"), cartel = GameObject.Find("Cartel_fin");
		Transform engranaje = GameObject.Find("Engranaje").transform;
		ParticleSystem humo = GameObject.Find("Humo_chimenea").GetComponent<ParticleSystem>(), lluvia = GameObject.Find("Lluvia").GetComponent<ParticleSystem>();
		Func<bool> gira = () => { Quaternion r = engranaje.rotation; Juego.Jugar("frames 1"); return r != engranaje.rotation; };
		Vector2 repetido = GameObject.Find("Muro_final").GetComponent<Renderer>().material.mainTextureScale;
		Assert.Equal(Mathf.Cos(1f / 30) * 0.5f + 5, repetido.x, 4);
		Assert.Equal(Mathf.Sin(1f / 30) * 0.5f + 2.5f, repetido.y, 4);
		Transform[] lejanos = new[] { "Farolas", "Luces_pasillo", "Estanque_final", "Pila_cajas" }.Select(n => GameObject.Find(n).transform).ToArray();
		Func<bool, bool> hijos = activos => lejanos.All(p => p.Cast<Transform>().All(h => h.gameObject.activeSelf == activos));

		// At the start the camera sees the side helpers there; the end's are far and off.
		Assert.True(cascada.GetComponent<ParticleEmitter>().emit);
		Assert.True(roca.GetComponent<Collider>().enabled);
		Assert.True(brillo.activeSelf);
		Assert.True(gira());
		Assert.False(cartel.GetComponent<Renderer>().enabled);
		Assert.True(hijos(false));
		Assert.True(humo.isPaused);
		Assert.False(lluvia.isPlaying);
		Assert.DoesNotContain("sound: lluvia", Juego.Salida);

		// At the end, in the rain: the other way round.
		Llevar(292);
		Juego.Jugar("frames 5");
		Assert.False(cascada.GetComponent<ParticleEmitter>().emit);
		Assert.False(roca.GetComponent<Collider>().enabled);
		Assert.False(roca.GetComponent<Rigidbody>().detectCollisions);
		Assert.False(brillo.activeSelf);
		Assert.False(gira());
		Assert.True(cartel.GetComponent<Renderer>().enabled);
		Assert.True(hijos(true));
		Assert.True(humo.isPlaying);
		Assert.True(lluvia.isPlaying);
		Assert.Contains("sound: lluvia", Juego.Salida);
		// The spin breaks the pile's boxes, and the pile goes with them.
		Juego.Poner(-13.5f, 2, 290);
		Juego.Jugar("touch 5 1213 555;frames 1;release 5;frames 90");
		Assert.False(lejanos[3]);

		// Back at the start, the crystal is touched: it shrinks away and its stopped glow goes.
		Llevar(0);
		Juego.Jugar("frames 5");
		Assert.True(brillo.activeSelf);
		cristal.GetComponent<AutoInstanceParticleOnVisible>().tocada = true;
		Juego.Jugar("frames 3");
		Assert.True(cristal.transform.localScale.magnitude < 1.5f);
		Juego.Jugar("frames 30");
		Assert.False(cristal);
		Assert.False(brillo);
		Juego.SinExcepciones();
	}
}
