// Tests of the level's stretch z 140 .. 280: platforms, doors and their buttons, teleporters and
// the ship. The robot is set down just before each thing, as a player walking there would reach it.
using System.Linq;
using UnityEngine;
using Xunit;

public class PlataformasTests
{
	/// <summary>
	/// A one-frame tap at screen point 1017,555, then a release and one more frame so the release
	/// is seen. Tests use it as the button-2 press both to board the ship and to leave it.
	/// </summary>
	const string Boton2 = "touch 1 1017 555;frames 1;release 1;frames 1";

	/// <summary>
	/// Read through Escenas.player on every use, so after Juego.Iniciar loads a fresh level it
	/// points at that level's player.
	/// </summary>
	static Transform Robot { get { return Escenas.player.transform; } }

	/// Sets the robot down at (x, z) turned by giro (0 faces +z), the camera behind it.
	static void Llevar(float x, float z, float giro = 0)
	{
		// Height is fixed at 2 whatever (x, z) is given, so callers only pick the spot on the
		// ground.
		Robot.position = new Vector3(x, 2, z);
		Robot.rotation = Quaternion.Euler(0, giro, 0);
		Transform camara = Camera.main.transform;
		// The camera sits 10 units behind the robot's facing and 5 up. For example, Llevar(0, 158)
		// puts it at (0, 7, 148), and giro 180 would put it at z 168.
		camara.position = Robot.position - Robot.forward * 10 + Vector3.up * 5;
		camara.rotation = Quaternion.LookRotation(Robot.position - camara.position);
	}

	static int Sonidos(string clip)
	{
		// Counts only lines that match "sound: " plus the clip exactly. Tests compare this count
		// before and after a step to see whether that step played the sound.
		return Juego.Salida.Count(l => l == "sound: " + clip);
	}

	/// A fresh Level1 with the robot at the ship's door, having pressed button 2 there.
	static Transform Embarcar(RuntimePlatform plataforma, string boton)
	{
		Juego.Iniciar("Level1", plataforma);
		Juego.Jugar("frames 5");
		Llevar(-6, 261.5f);
		// The first two frames let the robot settle at the door before the button. The 45 after it
		// give the boarding time to finish before en_nave is checked.
		Juego.Jugar("frames 2;" + boton + ";frames 45");
		Assert.True(AManager.en_nave);
		return GameObject.Find("Nave").transform;
	}

	[Fact]
	public void Plataformas_caja_de_salto_inestable_suelo_autodestruible_ascensor_y_aerea()
	{
		Juego.Iniciar("Level1", RuntimePlatform.WindowsEditor);
		Juego.Jugar("frames 5");
		Transform visible = GameObject.Find("Plataforma_visible").transform;
		Transform inestable = GameObject.Find("Plataforma_inestable").transform;
		Transform trozo = GameObject.Find("Suelo_autodestruible").transform.GetChild(4 + 9 * 2);
		// Near the self-destroying floor its pieces show; away again, every piece is hidden.
		Llevar(0, 158);
		Juego.Jugar("frames 2");
		Llevar(0, 130);
		Juego.Jugar("frames 2");
		// Runs before the robot steps on the floor, so Cast still walks every piece under it.
		Assert.All(trozo.parent.Cast<Transform>(), t => Assert.False(t.GetComponent<Renderer>().enabled));

		Llevar(0, 154);
		// Eight frames walking forward from z 154 reach the jumping box. The robot's upward speed
		// must then be 36, to one decimal.
		Juego.Jugar("axis Vertical 1;frames 8");
		Assert.Equal(0.5845947f, visible.localPosition.y, 4);
		Assert.Equal(36, Escenas.player.GetComponent<Rigidbody>().velocity.y, 1);
		Assert.Contains("In jumping box", Juego.Salida);
		Juego.Jugar("frames 30");
		Assert.Equal(0.7897902f, visible.localPosition.y, 4);
		// After 30 more frames the unstable platform must lean more than half a degree off
		// vertical.
		Assert.True(Vector3.Angle(inestable.up, Vector3.up) > 0.5f);
		Assert.Equal(0, Sonidos("sonido_suelo_autodestruible"));
		// The self-destroying floor has made no sound so far. It goes off during these 50 frames,
		// after which the sample piece is detached, physics-driven and without a collider.
		Juego.Jugar("frames 50;axis Vertical 0");
		Assert.True(Sonidos("sonido_suelo_autodestruible") > 0);
		Assert.Null(trozo.parent);
		Assert.False(trozo.GetComponent<Rigidbody>().isKinematic);
		Assert.False(trozo.GetComponent<Collider>().enabled);

		// The lift, stepped on, rises to the ledge, and stays there once the robot walks off onto it.
		Transform ascensor = GameObject.Find("Ascensor").transform;
		Llevar(-12, 154);
		// Sixteen frames of walking put the robot on the lift. The 240 idle frames leave it time
		// to rise before its parent and height are checked.
		Juego.Jugar("axis Vertical 1;frames 16;axis Vertical 0;frames 240");
		Assert.Equal("Carga", Robot.parent.name);
		Assert.True(Robot.position.y > 40);
		Juego.Jugar("axis Vertical 1;frames 25;axis Vertical 0;frames 30");
		Assert.Null(Robot.parent);
		Assert.True(AManager.isGrounded);
		Assert.True(Robot.position.y > 40 && Robot.position.z > 163);
		Assert.True(ascensor.position.y > 39);

		// The aerial platform carries the robot standing on it.
		Transform aerea = GameObject.Find("Plataforma_aerea").transform;
		// Three units short of the aerial platform, so six frames of walking bring the robot onto
		// it.
		Llevar(0, aerea.position.z - 3);
		Juego.Jugar("axis Vertical 1;frames 6;axis Vertical 0;frames 1");
		Assert.Equal(aerea, Robot.parent);
		Vector3 antes = Robot.position;
		Juego.Jugar("frames 30");
		// More than 1 unit of movement in 30 idle frames, while still parented, shows the platform
		// is carrying it.
		Assert.True(Vector3.Distance(antes, Robot.position) > 1);
		Assert.Equal(aerea, Robot.parent);
		Juego.SinExcepciones();
	}

	[Fact]
	public void Puertas_el_boton_verde_abre_y_otro_color_suena_bloqueado()
	{
		Juego.Iniciar("Level1", RuntimePlatform.WindowsEditor);
		Juego.Jugar("frames 5");
		Puerta puerta1 = GameObject.Find("Puerta1").GetComponent<Puerta>();
		Llevar(0, 143);
		Juego.Jugar("axis Vertical 1;frames 30");
		Assert.Equal(1, Sonidos("sonido_puerta_bloqueada"));
		Assert.True(Sonidos("sonido_abriendo_puerta") > 0);
		Juego.Jugar("frames 40");
		Assert.True(puerta1.IsOpened());
		Assert.True(Robot.position.z > 153);
		Assert.True(Sonidos("sonido_puerta_abierta_o_cerrada") > 0);

		// The red button's door stays shut; stepping on it plays the locked sound again.
		Transform panel3 = GameObject.Find("Puerta3").transform.Find("Puerta_izquierda");
		Llevar(9, 144);
		Juego.Jugar("frames 12");
		// The count adds up over the whole test: 1 from Puerta1 and 2 more from the red button.
		Assert.Equal(3, Sonidos("sonido_puerta_bloqueada"));
		Juego.Jugar("axis Vertical 0;frames 40");
		// The left panel of Puerta3 must still be at x 8, to three decimals, after 40 frames.
		Assert.Equal(8, panel3.position.x, 3);
		Assert.False(GameObject.Find("Puerta3").GetComponent<Puerta>().IsOpened());
		Juego.SinExcepciones();
	}

	[Fact]
	public void Puertas_solo_abrir_sigue_abierta_y_la_normal_se_cierra_al_alejarse()
	{
		Juego.Iniciar("Level1", RuntimePlatform.WindowsEditor);
		Juego.Jugar("frames 5");
		Puerta puerta1 = GameObject.Find("Puerta1").GetComponent<Puerta>();
		Puerta puerta2 = GameObject.Find("Puerta2").GetComponent<Puerta>();
		Llevar(-9, 147);
		// No axis is set, so the robot stands still at (-9, 147) for all 50 frames.
		Juego.Jugar("frames 50");
		// Puerta1, shut, leaves Puerta2's sliding sound alone: it starts as the door does and once
		// more after the button stops it.
		Assert.Equal(2, Sonidos("sonido_abriendo_puerta"));
		// The robot is moved to x 0 and then back to -9, waiting 50 frames at each, so that both
		// doors are open before it walks away.
		foreach (float x in new[] { 0f, -9f })
		{
			Llevar(x, 147);
			Juego.Jugar("frames 50");
		}
		Assert.True(puerta1.IsOpened());
		Assert.True(puerta2.IsOpened());
		Llevar(0, 130);
		// Sixty frames back at z 130 must close Puerta2 while Puerta1 stays open.
		Juego.Jugar("frames 60");
		Assert.False(puerta2.IsOpened());
		Assert.True(puerta2.transform.Find("Puerta_izquierda").position.x > -10.1f);
		Assert.True(puerta1.IsOpened());
		Assert.True(puerta1.transform.Find("Puerta_izquierda").position.x < -4);
		Juego.SinExcepciones();
	}

	[Fact]
	public void Teletransporte_pasa_al_otro_sin_volver()
	{
		Juego.Iniciar("Level1", RuntimePlatform.WindowsEditor);
		Juego.Jugar("frames 5");
		Llevar(0, 187);
		Juego.Jugar("axis Vertical 1;frames 8;axis Vertical 0");
		// Eight frames of walking from z 187 enter the teleporter and land the robot at z 202. The
		// check after 30 more idle frames shows it is not sent back.
		Assert.Equal(202, Robot.position.z, 1);
		Juego.Jugar("frames 30");
		Assert.Equal(202, Robot.position.z, 1);
		Assert.False(AManager.cinematica);
		Juego.SinExcepciones();
	}

	[Fact]
	public void Teletransporte_de_vuelta_al_volver_a_entrar()
	{
		Juego.Iniciar("Level1", RuntimePlatform.WindowsEditor);
		Juego.Jugar("frames 5");
		Llevar(0, 188);
		Juego.Jugar("axis Vertical 1;frames 14");
		Assert.True(Robot.position.z > 204);
		// The robot is turned around where it stands. Vertical is still 1, so it walks back into
		// the teleporter.
		Llevar(0, Robot.position.z, 180);
		Juego.Jugar("frames 12;axis Vertical 0");
		Assert.True(Robot.position.z < 192);
		Juego.SinExcepciones();
	}

	/// Also the big ship platform: the ship grounds over its deck, and the robot walking on it gets its camera.
	[Fact]
	public void Nave_se_sube_vuela_rompe_la_caja_aterriza_en_el_big_navy_y_se_baja()
	{
		Juego.Iniciar("Level1");
		Juego.Jugar("frames 5");
		Assert.Equal("Left button to pilot the ship", GameObject.Find("mensaje_nave").GetComponent<TextMesh>().text);
		Transform nave = GameObject.Find("Nave").transform;
		// Single throws unless exactly one Caja lies past z 250.
		GameObject caja = GameObject.FindGameObjectsWithTag("Caja").Single(c => c.transform.position.z > 250);
		Material pared = GameObject.Find("Pared_nave").GetComponent<Renderer>().material;
		Llevar(-1, 262);
		// The first touch is held for 12 frames before button 2 is pressed.
		Juego.Jugar("touch 0 20 576;frames 12;release 0;frames 1;" + Boton2 + ";frames 45");
		Assert.True(AManager.en_nave);
		Assert.Equal(nave, Robot.parent);
		Assert.True(nave.position.y > 12);

		Juego.Jugar("touch 0 160 440;frames 10;release 0;frames 5");
		Assert.True(pared.color.a > 0);
		Juego.Jugar("touch 0 160 710;frames 40;release 0;frames 1");
		// A destroyed Unity object compares as false, so this checks that the box was destroyed.
		Assert.False(caja);
		Assert.Equal(1, Sonidos("NearExplosionA"));
		Assert.True(nave.GetComponent<Nave>().IsGrounded());

		// Button 2 again, now used to leave the ship, with 30 frames for the robot to step onto
		// the deck.
		Juego.Jugar(Boton2 + ";frames 30");
		Assert.False(AManager.en_nave);
		Assert.Null(Robot.parent);
		Assert.True(Robot.position.y > 11 && Robot.position.z < 254 && Robot.position.z > 234);
		Juego.Jugar("touch 0 160 710;frames 10;release 0;frames 1");
		Assert.Equal(15, Camera.main.GetComponent<SmoothFollowCustom>().distance);
		Assert.Equal(15, Camera.main.GetComponent<SmoothFollowCustom>().height);
		Juego.SinExcepciones();
	}

	[Fact]
	public void Nave_lee_el_joystick_en_el_dispositivo_y_los_ejes_con_mando_y_su_laser_rompe_enemigos()
	{
		Transform nave = Embarcar(RuntimePlatform.Android, Boton2);
		Vector3 antes = nave.position;
		Juego.Jugar("axis Vertical 1;axis Horizontal 1;frames 5");
		Assert.Equal(antes.x, nave.position.x, 3);
		Assert.Equal(antes.z, nave.position.z, 3);
		Juego.Jugar("touch 0 300 440;frames 5;release 0");
		Assert.True(nave.position.z > antes.z + 2 && nave.position.x > antes.x + 2);

		// Each Embarcar restarts Level1, so this flight does not carry over the previous one's
		// position.
		nave = Embarcar(RuntimePlatform.Android, "gamepad on;key Joystick1Button2;frames 1");
		antes = nave.position;
		Juego.Jugar("axis Vertical 1;axis Horizontal 1;frames 5");
		Assert.True(nave.position.z > antes.z + 2 && nave.position.x > antes.x + 2);
		Juego.SinExcepciones();

		// Flown right over the enemy beside it, its laser breaks it.
		nave = Embarcar(RuntimePlatform.Android, Boton2);
		GameObject enemigo = GameObject.FindGameObjectsWithTag("Enemigo1").Single(e => e.transform.position.z > 200);
		// Forty frames of this touch fly the ship over the enemy past z 200. The enemy must then
		// be destroyed, with exactly one explosion sound.
		Juego.Jugar("touch 0 300 576;frames 40;release 0;frames 2");
		Assert.False(enemigo);
		Assert.Equal(1, Sonidos("NearExplosionA"));
		Juego.SinExcepciones();
	}
}
