// Level stretch z 40 .. 140: pick-ups, damage, lives and check points, enemies and moving hazards.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class PeligrosTests
{
	const string Andar = "touch 0 160 440"; // the on-screen joystick held forward

	/// Level1 with the robot on the walking line at z, as after walking there.
	static void Nivel(float z)
	{
		Juego.Iniciar("Level1");
		Juego.Jugar("frames 2");
		Juego.Poner(0, 2, z);
	}

	static Vector3 Pos(string name) { return GameObject.Find(name).transform.position; }

	/// Runs frames one by one until the condition holds, at most n; true if it held.
	static bool Hasta(Func<bool> cond, int n)
	{
		for (int i = 0; i < n && !cond(); i++) Juego.Jugar("frames 1");
		return cond();
	}

	static int Veces(string linea) { return Juego.Salida.Count(l => l == linea); }

	static int Segundos() { return AManager.min * 60 + AManager.seg; }

	static string Reloj() { return AManager.min.ToString("00") + ":" + AManager.seg.ToString("00"); }

	static bool Dibuja(string texto) { return Juego.Pantalla().Any(l => l.StartsWith("gui ") && l.Contains(") " + texto + " alpha")); }

	[Fact]
	public void RecogidasDanPuntosEnergiaVidaInvisibilidadYTiempo()
	{
		Nivel(40);
		Main main = Escenas.main;
		Assert.Contains("text Extra_text: +10", Juego.Pantalla());
		Juego.Jugar(Andar);
		Assert.True(Hasta(() => AManager.player.transform.position.z > 53, 60));
		Assert.Equal(15, AManager.puntos);
		Assert.Equal("3/" + main.GetPuntosNivelTotal(), main.score_3d_esferas.text);
		// The energy sphere at full energy wraps energy to 1 and adds a life; the capsule adds another.
		Assert.Equal(1, AManager.energia);
		Assert.Equal(4, AManager.vida);
		Assert.True(Dibuja("barras_vida0") && Dibuja("3"));

		Assert.True(Hasta(() => AManager.player_invisible, 15));
		Assert.Contains("sound: invisibility_sonido", Juego.Salida);
		Assert.All(GameObject.Find("Cube").GetComponent<Renderer>().materials, m => Assert.Equal("Transparent/Diffuse", m.shader.name));

		int antes = 0;
		for (int i = 0; i < 15 && !AManager.sumando_reloj; i++) { antes = Segundos(); Juego.Jugar("frames 1"); }
		Juego.Jugar("release 0");
		Assert.True(Hasta(() => !AManager.sumando_reloj, 30));
		Assert.Equal(20, AManager.puntos);
		Assert.Equal(antes + 10, Segundos());
		Assert.True(Dibuja(Reloj()));
		Assert.Null(GameObject.Find("Reloj_extra"));

		Juego.Jugar("frames 140");
		Assert.False(AManager.player_invisible);
		Assert.All(GameObject.Find("Cube").GetComponent<Renderer>().materials, m => Assert.Equal("Mobile/Vertex Colored", m.shader.name));
		Juego.SinExcepciones();
	}

	[Fact]
	public void DanosQuitanEnergiaYVidasYElRobotVuelveAlCheckPoint()
	{
		Nivel(59);
		Juego.Jugar(Andar);
		Assert.True(Hasta(() => AManager.check_point, 30));
		Juego.Jugar("release 0;frames 1");
		Assert.Contains("sound: sonido_check_point", Juego.Salida);
		Assert.Equal(Color.green, GameObject.Find("Check_point").GetComponent<ParticleSystem>().startColor);
		Vector3 guardada = AManager.position_check_point;
		Assert.InRange(guardada.z, 61, 62);

		Juego.Poner(0, 2, 68);
		Assert.True(Hasta(() => AManager.energia == 4, 70));
		Assert.Contains("sound: sonido_electrocucion", Juego.Salida);
		Assert.True(Dibuja("barras_vida3"));

		Juego.Poner(-14, 2, 100);
		Juego.Jugar("frames 12");
		Assert.Equal(1, AManager.vida);
		Assert.Equal(guardada, AManager.player.transform.position);
		Assert.Contains("sound: salpicon_sonido", Juego.Salida);
		Assert.True(Dibuja("0"));

		Juego.Poner(19.6f, 2, 90);
		Juego.Jugar("frames 12");
		Assert.True(AManager.game_over);
		Juego.Jugar("frames 60");
		Assert.True(Dibuja("Game Over"));
		Juego.SinExcepciones();
	}

	[Fact]
	public void EnemigosDespiertanPersiguenExplotanYDisparan()
	{
		Nivel(100);
		Transform radar = GameObject.Find("Radar").transform;
		float escala = radar.localScale.x;
		Juego.Jugar("frames 5");
		Assert.True(radar.localScale.x > escala);

		// Enemigo1 wakes within 8 of the robot, on a ledge above it: rises, chases and explodes on its 8th alarm.
		GameObject enemigo1 = GameObject.Find("Enemigo1");
		Juego.Poner(0, 6, 115);
		Juego.Jugar("frames 30");
		Assert.True(enemigo1.GetComponent<Enemigo1>().IsUp());
		Assert.Equal(2, enemigo1.transform.position.y, 1);
		Assert.False(radar.gameObject.activeSelf);
		Assert.True(enemigo1.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Base Layer.Correr"));
		Assert.True(enemigo1.transform.position.z < 119);
		Assert.True(Hasta(() => !enemigo1, 240));
		Assert.Equal(8, Veces("sound: alarma_sonido"));
		Assert.Contains("sound: NearExplosionA", Juego.Salida);
		Assert.Equal(4, AManager.energia);

		// Enemigo2 leaves an invisible robot alone, then shoots it within 10.
		Juego.Poner(9, 2, 126);
		Juego.Jugar("frames 2");
		Assert.True(AManager.player_invisible);
		Juego.Poner(0, 2, 124);
		Juego.Jugar("frames 60");
		Assert.Equal(4, AManager.energia);
		Assert.Equal(0, Veces("sound: laser_sonido"));
		Juego.Jugar("frames 100");
		Assert.False(AManager.player_invisible);
		Assert.True(AManager.energia < 4);
		Assert.True(Veces("sound: laser_sonido") > 0);
		Assert.True(Pos("Enemigo2").z < 130);
		// Once the robot is out of its sight and range, it shoots no more.
		Juego.Poner(-10, 2, 40);
		Juego.Jugar("frames 2");
		int disparos = Veces("sound: laser_sonido");
		Juego.Jugar("frames 60");
		Assert.Equal(disparos, Veces("sound: laser_sonido"));
		Juego.SinExcepciones();
	}

	[Fact]
	public void PeligrosMovilesSeMuevenYDanan()
	{
		Nivel(60);
		float l0 = Pos("Rayo_laser0").y, l1 = Pos("Rayo_laser1").y;
		ParticleSystem fuego = GameObject.Find("Fuego").GetComponent<ParticleSystem>();
		Juego.Jugar("frames 6");
		Assert.True(Pos("Rayo_laser0").y > l0 && Pos("Rayo_laser1").y < l1);
		Assert.True(fuego.isStopped);

		// The crushing wall drops 38 onto the floor with its sound and smoke, then rises again.
		Assert.True(Hasta(() => Pos("Pared_apisonadora").y < 3, 60));
		Assert.Contains("sound: Golpe_pared", Juego.Salida);
		Assert.NotNull(GameObject.Find("Humo_pared(Clone)"));
		Assert.True(Hasta(() => Pos("Pared_apisonadora").y > 38, 90));

		// The blades rise 2 into the robot and go back down.
		Juego.Poner(0, 2, 76);
		Assert.True(Hasta(() => AManager.energia == 4, 150));
		Juego.Poner(0, 2, 70);
		Assert.True(Hasta(() => Pos("Cuchillas").y > 1.3f, 150));
		Assert.True(Hasta(() => Pos("Cuchillas").y < -0.3f, 150));

		Juego.Poner(0, 2, 86);
		Assert.True(Hasta(() => AManager.vida == 1, 150));
		Assert.Equal(AManager.pos_ini_player, AManager.player.transform.position);

		// The stone ramp throws a stone at once and every 3 s while the robot is in front of it.
		Juego.Poner(0, 2, 100);
		Juego.Jugar("frames 2");
		GameObject[] piedras = GameObject.FindGameObjectsWithTag("Piedra");
		Assert.Single(piedras);
		Assert.Equal(17, piedras[0].transform.position.y);
		Assert.True(fuego.isPlaying);
		Assert.Contains("sound: Sonido_fogarada", Juego.Salida);
		Juego.Jugar("frames 95");
		Assert.Equal(2, GameObject.FindGameObjectsWithTag("Piedra").Length);
		// A stone rolling on, over 50 from its ramp, is not lifted.
		GameObject lejos = GameObject.FindGameObjectsWithTag("Piedra").First(p => p != piedras[0]);
		lejos.transform.position = new Vector3(0, 17, 160);
		Juego.Jugar("frames 3");
		Assert.Equal(17, lejos.transform.position.y);
		// A stone rolling into the robot (the stand-in moves nothing) costs energy.
		piedras[0].transform.position = AManager.player.transform.position + Vector3.forward;
		Juego.Jugar("frames 1");
		Assert.Equal(3, AManager.energia);
		// Walking into the fire costs energy too.
		Juego.Jugar("frames 30");
		Juego.Poner(0, 2, 110);
		Juego.Jugar("frames 1");
		Assert.Equal(2, AManager.energia);
		Juego.Poner(0, 2, 60);
		Juego.Jugar("frames 120");
		Assert.True(GameObject.FindGameObjectsWithTag("Piedra").Length <= 2);
		Assert.True(fuego.isStopped);
		Juego.SinExcepciones();
	}

	[Fact]
	public void EnergiaSeGastaAntesQueLasVidasYLaUltimaAcabaElJuego()
	{
		Juego.Iniciar("Level1");
		Juego.Jugar("frames 2");
		var vistos = new List<(int, int, bool)>();
		for (int i = 0; i < 10; i++)
		{
			AManager.SubtractEnergyAndLife();
			vistos.Add((AManager.energia, AManager.vida, AManager.game_over));
		}
		Assert.Equal((1, 2, false), vistos[3]);
		Assert.Equal((5, 1, false), vistos[4]);
		Assert.Equal((1, 1, false), vistos[8]);
		Assert.Equal((1, 1, true), vistos[9]);

		AManager.ResetVars();
		AManager.SubtractLife();
		Assert.Equal((1, false), (AManager.vida, AManager.game_over));
		AManager.SubtractLife();
		Assert.Equal((1, true), (AManager.vida, AManager.game_over));
		Juego.SinExcepciones();
	}

	[Fact]
	public void RelojSumaPasandoDelMinutoYCuentaAtrasHastaCero()
	{
		// 0:59 plus 2 s gives 1:01 through 1:00, never 00:60; the countdown then goes 1:00 -> 0:59.
		Nivel(58);
		GameObject.FindGameObjectWithTag("Reloj").GetComponent<Reloj>().tiempo_extra = 2;
		var lecturas = new List<string>();
		for (int i = 0; i < 20; i++)
		{
			Juego.Jugar("frames 1");
			if (lecturas.LastOrDefault() != Reloj()) lecturas.Add(Reloj());
		}
		Assert.Equal(new[] { "00:59", "01:00", "01:01" }, lecturas);
		Assert.True(Dibuja("01:01"));
		Juego.Jugar("frames 15");
		Assert.Equal("01:00", Reloj());
		Juego.Jugar("frames 30");
		Assert.Equal("00:59", Reloj());

		// At 0:00 the clock stops there and the clock pick-ups go.
		Juego.Iniciar("Level1");
		Juego.Jugar("frames 1830");
		Assert.Equal("00:00", Reloj());
		Assert.Empty(GameObject.FindGameObjectsWithTag("Reloj"));
		Assert.Null(GameObject.Find("Extra_text"));
		Juego.Jugar("frames 60");
		Assert.Equal("00:00", Reloj());
		Juego.SinExcepciones();
	}

	[Fact]
	public void CaidaYAguaEnMenosDe025sCuestanUnaSolaVida()
	{
		Nivel(0);
		Juego.Poner(-14, 2, 100);
		Juego.Jugar("frames 3");
		Juego.Poner(19.6f, 2, 90);
		Juego.Jugar("frames 15");
		Assert.Equal((1, false), (AManager.vida, AManager.game_over));
		Juego.Poner(19.6f, 2, 90);
		Juego.Jugar("frames 15");
		Assert.True(AManager.game_over);
		Juego.SinExcepciones();
	}
}
