// Tests of the level's base (z -10 .. 40): level start, walking, jump, spin attack, ball mode,
// super robot, HUD and touch buttons, the camera; and the rules they rest on.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Plays Level1 through Juego using the joystick touch, the four on-screen buttons, axes, keys and
/// gamepad buttons, then checks position, animator state, colliders, score texts, sounds and GUI
/// lines. Helpers read the robot's Rigidbody and its animator's base-layer state, and press a
/// button by touching its centre for one frame. Some tests call Escenas.main directly or set
/// AManager fields to reach a state quickly. The platform passed to Iniciar decides which input
/// moves the robot: on Android the joystick does, while on the editor, or with the gamepad on, the
/// axes do.
/// </summary>
public class NivelBaseTests
{
	// Centres of the virtual buttons on a 1280 x 720 screen (y down from the top).
	static readonly string[] Boton = { "1115 653", "1213 555", "1017 555", "1115 457" };

	static GameObject Robot { get { return AManager.player; } }
	static Rigidbody Cuerpo { get { return Robot.GetComponent<Rigidbody>(); } }
	/// <summary>
	/// IsName needs the state's full path, 'Base Layer.' included, on layer 0.
	/// </summary>
	static bool En(string estado) { return Robot.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Base Layer." + estado); }

	/// Holds an axis at 1 for some frames (editor or gamepad), then lets go.
	static void Andar(string eje, int frames)
	{
		// The frame after the axis is set back to 0 lets the game take the release before anything
		// is checked.
		Juego.Jugar("axis " + eje + " 1;frames " + frames + ";axis " + eje + " 0;frames 1");
	}

	static void Tocar(int boton)
	{
		// Touch id 5 is kept apart from the joystick's id 1, so that a button and the joystick can
		// both be held.
		Juego.Jugar("touch 5 " + Boton[boton] + ";frames 1;release 5;frames 1");
	}

	static string Texto(string nombre) { return GameObject.Find(nombre).GetComponent<TextMesh>().text; }

	static List<string> Gui() { return Juego.Pantalla().Where(l => l.StartsWith("gui ")).ToList(); }

	// Counted as the scene is built, before Pila_cajas turns its far boxes off.
	static int CajasSorpresa() { return Engine.All<Caja>().Count(c => c.name.StartsWith("Caja_sorpresa")); }

	[Fact]
	public void Inicio_de_nivel_contadores_carteles_musica_reloj_y_elevador()
	{
		Juego.Iniciar("Level1");
		int cajas = CajasSorpresa();
		Juego.Jugar("frames 2");
		Assert.Equal("0/" + cajas, Texto("Score_3D_cajas"));
		Assert.Equal("0/" + Escenas.main.GetPuntosNivelTotal(), Texto("Score_3D_esferas"));
		Assert.True(Escenas.main.GetPuntosNivelTotal() >= 20);
		Assert.Equal("This increases \n your energy", Texto("Mensaje_bola_energia"));
		Assert.Equal("This save your \n current position", Texto("Mensaje_check_puntos"));
		Assert.Equal("¡CUIDADO!\nsuelo temporal", Texto("Texto_mensaje_tuto"));
		Assert.Contains("sound: musica_level_sound", Juego.Salida);
		// The clock starts at 00:59, and 31 frames later it reads 00:58.
		Assert.Contains(Gui(), l => l.StartsWith("gui Label") && l.Contains(") 00:59 alpha 1.00"));
		Assert.Null(GameObject.Find("Elevador_inicio"));
		Assert.False(AManager.cinematica);
		Assert.Equal(new Vector3(0, 2, -3), Robot.transform.position);
		Assert.Equal(-2.812806f, AManager.pos_ini_player.z, 4);
		Juego.Jugar("frames 31");
		Assert.Contains(Gui(), l => l.Contains(") 00:58 alpha"));
		Juego.SinExcepciones();
	}

	[Fact]
	public void Caminar_con_el_joystick_en_pantalla_corre_suena_y_mira_al_frente()
	{
		Juego.Iniciar("Level1");
		// Touching (160, 440) holds the joystick forward, 136 pixels above its centre at y 576.
		Juego.Jugar("frames 2;touch 1 160 440;frames 20");
		Assert.True(Robot.transform.position.z > 1);
		Assert.Equal(0, Robot.transform.position.x, 2);
		Assert.True(En("Correr"));
		Assert.Contains("sound: steps_clip", Juego.Salida);
		Assert.True(Robot.transform.forward.z > 0.99f);
		Assert.True(AManager.isGrounded);
		// Right on the joystick: the robot turns and walks along the camera's right.
		Juego.Jugar("release 1;frames 1;touch 1 300 576;frames 10");
		Assert.True(Robot.transform.position.x > 2);
		Assert.True(Vector3.Angle(Robot.transform.forward, Camera.main.transform.right) < 2);
		float z = Robot.transform.position.z;
		Juego.Jugar("release 1;frames 5");
		// The robot must not drift after the release: its z stays within three decimals of where
		// it was.
		Assert.Equal(z, Robot.transform.position.z, 3);
		Assert.False(En("Correr"));
		Juego.SinExcepciones();
	}

	[Fact]
	public void Saltar_con_el_boton_0_solo_de_pie()
	{
		Juego.Iniciar("Level1");
		Juego.Jugar("frames 2");
		Tocar(0);
		// The jump prints its debug line once and sets an upward speed of 24. In ball mode the
		// same button must not jump again, so the line stays single.
		Assert.Single(Juego.Salida, "in saltar hereeee eee");
		Assert.Equal(24, Cuerpo.velocity.y, 3);
		Assert.True(En("Saltar"));
		Tocar(2);
		Assert.True(En("Bola"));
		Tocar(0);
		Assert.Single(Juego.Salida, "in saltar hereeee eee");
		Assert.Equal(24, Cuerpo.velocity.y, 3);
		Juego.SinExcepciones();
	}

	[Fact]
	public void Ataque_giratorio_rompe_cajas_explota_bombas_empuja_metal_y_abre_el_baul()
	{
		// On the editor platform the Vertical axis walks and Z spins.
		Juego.Iniciar("Level1", RuntimePlatform.WindowsEditor);
		int cajas = CajasSorpresa();
		Juego.Jugar("frames 2");
		int esferas = Escenas.main.GetPuntosNivelTotal();
		// The score panel's screen x in its own camera: off the left edge, then slid in.
		Func<float> panel = () => Escenas.main.panel_camara.WorldToScreenPoint(Escenas.main.panel_score.transform.position).x;
		Andar("Vertical", 30);
		// The score panel starts off the left edge and slides to x 100..300 within 45 frames of
		// the hit.
		Assert.True(panel() < 0);
		Juego.Jugar("key Z;frames 3");
		Assert.True(Escenas.main.panel_camara.enabled);
		Juego.Jugar("frames 45");
		Assert.InRange(panel(), 100, 300);
		// One spin breaks the surprise box and the glass box: one box is counted, ten spheres are
		// added and the score is 50.
		Assert.Equal("1/" + cajas, Texto("Score_3D_cajas"));
		Assert.Equal("10/" + esferas, Texto("Score_3D_esferas"));
		Assert.Contains("sound: glass-break", Juego.Salida);
		Assert.Contains("sound: Big_wood_break", Juego.Salida);
		Assert.Null(GameObject.Find("Caja_sorpresa1"));
		Assert.Null(GameObject.Find("Caja_cristal1"));
		Assert.Equal(50, AManager.puntos);

		Andar("Vertical", 13);
		Juego.Jugar("key Z;frames 3");
		Assert.Null(GameObject.Find("Caja_bomba1"));
		// 13 more frames reach the bomb box. Its blast takes energy from 5 to 4 and pushes the
		// metal box toward -x.
		Assert.Equal(4, AManager.energia);
		Assert.True(GameObject.Find("Caja_metal1").GetComponent<Rigidbody>().velocity.x < -1);

		Juego.Jugar("frames 40");
		Andar("Vertical", 13);
		Assert.False(AManager.tiene_llave);
		// 90 frames let the chest open: the key is held, its HUD texture is on and the chest's
		// padlock is gone.
		Juego.Jugar("key Z;frames 90");
		Assert.True(AManager.tiene_llave);
		Assert.True(GameObject.Find("Llave_texture").GetComponent<Renderer>().enabled);
		Assert.Null(GameObject.Find("Candado_baul"));

		// A box's spheres are all let go, though one is gone before its turn.
		Esfera_caja[] antes = Engine.All<Esfera_caja>().ToArray();
		// Calling OnHitBox with both flags false breaks the box, which lets go five spheres on the
		// next frame.
		Escenas.main.OnHitBox(GameObject.Find("Caja_sorpresa2").GetComponent<Collider>(), false, false);
		Juego.Jugar("frames 1");
		Esfera_caja[] nuevas = Engine.All<Esfera_caja>().Except(antes).ToArray();
		Assert.Equal(5, nuevas.Length);
		// Destroying the second sphere before its turn checks that the release goes on for the
		// rest. Every sphere still alive must end marked tocada.
		UnityEngine.Object.Destroy(nuevas[1].gameObject);
		Juego.Jugar("frames 45");
		Assert.Null(GameObject.Find("Caja_sorpresa2"));
		Assert.DoesNotContain(nuevas, e => e && !e.tocada);

		// Every point sphere inside a breaking box comes out, though each leaves the box as it goes.
		Transform caja = GameObject.Find("Caja_sorpresa3").transform;
		// The same box is broken twice, once through Escenas.main and once through the Caja
		// component's own RomperCaja.
		foreach (Action romper in new Action[] { () => Escenas.main.RomperCaja(caja, false), () => caja.GetComponent<Caja>().RomperCaja(caja) })
		{
			GameObject[] dentro = Enumerable.Range(0, 2).Select(i => (GameObject)UnityEngine.Object.Instantiate(AManager.esfera_punto_prefab)).ToArray();
			// Two inactive point spheres are put under the box. Each break must activate them and
			// unparent them, even though unparenting changes the box's children while they are
			// being gone through.
			foreach (GameObject e in dentro) { e.transform.parent = caja; e.SetActive(false); }
			romper();
			Assert.All(dentro, e => Assert.True(e.activeSelf && e.transform.parent == null));
		}
		Juego.SinExcepciones();
	}

	[Fact]
	public void Modo_bola_con_el_boton_2_rueda_por_fuerza_y_el_acelerador_lo_lanza()
	{
		Juego.Iniciar("Level1");
		// 'gamepad on' lets the axes drive the robot on Android, and gamepad button 2 toggles ball
		// mode.
		Juego.Jugar("gamepad on;frames 2;key Joystick1Button2;frames 2");
		Assert.True(En("Bola"));
		Assert.Null(Robot.GetComponent<CapsuleCollider>());
		// Ball mode swaps the capsule for a sphere of radius 0.6. Leaving it brings back a capsule
		// of height 2.7.
		Assert.Equal(0.6f, Robot.GetComponent<SphereCollider>().radius);
		Juego.Jugar("axis Vertical 1;frames 5;axis Vertical 0");
		Assert.True(Cuerpo.velocity.z > 5);
		// The ball is rolled by force: after five frames its velocity z is over 5 while its
		// position still reads -3.
		Assert.Equal(-3, Robot.transform.position.z, 3);
		Juego.Jugar("key Joystick1Button2;frames 2");
		Assert.False(En("Bola"));
		Assert.Null(Robot.GetComponent<SphereCollider>());
		Assert.Equal(2.7f, Robot.GetComponent<CapsuleCollider>().height);
		// Button 1 also stands the rolled ball up, at its heading, with its centre of mass back.
		Juego.Jugar("key Joystick1Button2;frames 2");
		Robot.transform.rotation = Quaternion.Euler(30, 90, 0);
		Juego.Jugar("key Joystick1Button1;frames 10");
		Assert.False(En("Bola"));
		// The tilt given to the ball before button 1 must be undone: the 90-degree heading is
		// kept, the pitch goes back to 0 and the centre of mass to zero.
		Assert.Equal(90, Robot.transform.eulerAngles.y, 1);
		Assert.Equal(0, Robot.transform.eulerAngles.x, 1);
		Assert.Equal(Vector3.zero, Cuerpo.centerOfMass);

		// The ball lane at x 6: walking into the accelerator turns the robot into a ball and pushes it.
		Andar("Horizontal", 21);
		Juego.Jugar("frames 60");
		// 120 frames forward reach the accelerator.
		Andar("Vertical", 120);
		Assert.True(En("Bola"));
		Assert.True(AManager.enRampa);
		float v = Cuerpo.velocity.z;
		Juego.Jugar("frames 3");
		// Three frames later the speed is more than 4 higher, and the ramp's collider stays off
		// while the robot is on it.
		Assert.True(Cuerpo.velocity.z > v + 4);
		Assert.False(GameObject.Find("Rampa").GetComponent<Collider>().enabled);
		// Off the ramp, still near it, its collider is back.
		Juego.Poner(0, 2, 36);
		Juego.Jugar("frames 2");
		Assert.False(AManager.enRampa);
		Assert.True(GameObject.Find("Rampa").GetComponent<Collider>().enabled);
		Juego.SinExcepciones();
	}

	[Fact]
	public void Bajo_un_obstaculo_la_bola_no_se_levanta()
	{
		Juego.Iniciar("Level1", RuntimePlatform.WindowsEditor);
		Juego.Jugar("frames 2");
		Andar("Horizontal", 21);
		Juego.Jugar("frames 60");
		// 95 frames forward stop the ball under the obstacle. Pressing X twice must still leave a
		// ball with its sphere collider.
		Andar("Vertical", 95);
		Assert.True(AManager.bajo_obstaculo);
		Juego.Jugar("key X;frames 2;key X;frames 2");
		Assert.True(En("Bola"));
		Assert.NotNull(Robot.GetComponent<SphereCollider>());
		Juego.SinExcepciones();
	}

	[Fact]
	public void Super_robot_carga_tine_ilumina_y_sus_esferas_rompen_cajas()
	{
		Juego.Iniciar("Level1", RuntimePlatform.WindowsEditor);
		int cajas = CajasSorpresa();
		Juego.Jugar("frames 2");
		Andar("Vertical", 70);
		Juego.Jugar("frames 60");
		float carga = AManager.carga_super_robot;
		// 70 walking frames and 60 idle ones charge the super robot above 12. C then starts it,
		// which spends charge, lights its light and tints the body until blue falls under 0.5.
		Assert.True(carga > 12);
		Material cuerpo = Robot.transform.Find("Cube").GetComponent<Renderer>().materials[0];
		Juego.Jugar("key C;frames 15");
		Assert.True(AManager.super_robot);
		Assert.True(AManager.carga_super_robot < carga);
		Assert.True(GameObject.Find("Luz_super_robot").GetComponent<Light>().intensity > 0);
		Assert.True(Robot.transform.Find("Cube").GetComponent<Renderer>().materials[0].color.b < 0.5f);
		Juego.Jugar("key Z;frames 10");
		Assert.Contains("sound: sonido_esfera_explosiva", Juego.Salida);
		// Z fires exploding spheres: a second box breaks, while energy stays at 5.
		Assert.Equal("2/" + cajas, Texto("Score_3D_cajas"));
		Assert.False(GameObject.Find("Caja_sorpresa2").GetComponent<Renderer>().enabled);
		Assert.Equal(5, AManager.energia);
		Juego.Jugar("frames 90");
		// 90 frames later the super robot mode has ended.
		Assert.False(AManager.super_robot);
		Juego.SinExcepciones();
	}

	[Fact]
	public void Hud_panel_de_vida_reloj_rojo_botones_tactiles_y_start_del_mando()
	{
		Juego.Iniciar("Level1");
		Juego.Jugar("frames 30");
		List<string> gui = Gui();
		foreach (string t in new[] { "fondo_panel", "barras_vida4", "back_off" })
			Assert.Contains(gui, l => l.Contains(") " + t + " alpha 1.00"));
		Assert.Contains(gui, l => l.StartsWith("gui Label") && l.Contains(") 1 alpha 1.00"));
		// The energy bar is drawn at a fixed rectangle, and the four touch buttons at half alpha
		// while they are off.
		Assert.Contains(gui, l => l.StartsWith("gui DrawTexture (569,507,3,213) barra_energia"));
		for (int i = 0; i < 4; i++) Assert.Contains(gui, l => l.Contains(") texturas_botones_off" + i + " alpha 0.50"));
		// Holding button 1 for two frames draws its on texture at full alpha and plays the spin
		// sound.
		Juego.Jugar("touch 5 " + Boton[1] + ";frames 2");
		Assert.Contains(Gui(), l => l.Contains(") texturas_botones_on1 alpha 1.00"));
		Assert.Contains("sound: sonido_giro", Juego.Salida);
		Juego.Jugar("release 5;frames 1");
		string rojo = "colour " + Color.red;
		Assert.DoesNotContain(Gui(), l => l.Contains(") 00:") && l.EndsWith(rojo));
		Juego.Jugar("frames 1500");
		// 1500 frames later the clock reads 00:0x and is drawn in red.
		Assert.Contains(Gui(), l => l.StartsWith("gui Label") && l.Contains(") 00:0") && l.EndsWith(rojo));
		Juego.Jugar("gamepad on;key Joystick1Button7;frames 2");
		Assert.Contains("pulsaste start", Juego.Salida);
		gui = Gui();
		Assert.Contains(gui, l => l.Contains(") Go to menu? alpha"));
		// Start on the gamepad prints its debug line and opens the menu dialog. With the gamepad
		// on, the touch buttons are no longer drawn.
		Assert.DoesNotContain(gui, l => l.Contains("texturas_botones"));
		Juego.SinExcepciones();
	}

	[Fact]
	public void Camara_sigue_gira_en_su_zona_inclina_y_los_carteles_la_miran()
	{
		Juego.Iniciar("Level1");
		Juego.Jugar("frames 2");
		Transform camara = Camera.main.transform;
		Juego.Jugar("touch 1 160 440;frames 95");
		Assert.True(camara.position.z > 10 && camara.position.z < Robot.transform.position.z - 5);
		// 95 frames forward put the robot between z 23.1 and 24.9, with the camera past z 10 and
		// more than 5 behind it.
		Assert.InRange(Robot.transform.position.z, 23.1f, 24.9f);
		Juego.Jugar("release 1;frames 30");
		// Once the robot stops, the camera settles at a pitch of 40 degrees.
		Assert.Equal(40, camara.eulerAngles.x, 0);
		Transform cartel = GameObject.Find("Mensaje_invisibilidad").transform;
		Vector3 hacia = camara.position - cartel.position;
		// The sign's forward points away from the camera: it is over 179 degrees from the flat
		// direction toward the camera.
		Assert.True(Vector3.Angle(cartel.forward, new Vector3(hacia.x, 0, hacia.z)) > 179);

		// The floor zone set the camera's height and distance; over the temporary floor the tutorial sign fades.
		Assert.Equal(3, camara.GetComponent<SmoothFollowCustom>().height);
		Assert.Equal(7, camara.GetComponent<SmoothFollowCustom>().distance);
		Juego.Jugar("touch 1 160 440;frames 35;release 1;frames 30");
		Assert.True(GameObject.Find("Mensaje_tuto").GetComponent<Renderer>().material.color.a < 0.9f);

		// Tilting the phone turns the camera about the robot.
		Assert.Equal(0, camara.eulerAngles.y, 0);
		Juego.Jugar("tilt 0.8 0 -0.6;frames 20");
		// A tilt of (0.8, 0, -0.6) turns the camera's yaw at least 20 degrees either way from 0
		// within 20 frames.
		Assert.InRange(camara.eulerAngles.y, 20, 340);

		// The other camera scripts: the orbit keeps its offset, the fly camera moves forward.
		Assert.Equal(Robot.transform.position + new Vector3(0, 1, 2), GameObject.Find("Camara_orbita").transform.position);
		// The fly camera has moved more than 10 along z from -10.
		Assert.True(GameObject.Find("Camara_vuelo").transform.position.z > -10 + 2 * 5);
		Juego.SinExcepciones();
	}

	[Fact]
	public void Controlador_lee_joystick_en_el_movil_y_ejes_en_editor_o_con_mando()
	{
		Juego.Iniciar("Level1");
		Juego.Jugar("frames 2");
		Andar("Vertical", 10);
		// On Android with no gamepad the axis is ignored, so z stays at -3. With the gamepad on,
		// the axis moves the robot. On the editor the joystick touch is ignored, while the axis
		// works.
		Assert.Equal(-3, Robot.transform.position.z, 3);

		Juego.Iniciar("Level1");
		Juego.Jugar("gamepad on;frames 2");
		Andar("Vertical", 10);
		Assert.True(Robot.transform.position.z > -1);

		Juego.Iniciar("Level1", RuntimePlatform.WindowsEditor);
		Juego.Jugar("frames 2;touch 1 160 440;frames 10;release 1;frames 1");
		Assert.Equal(-3, Robot.transform.position.z, 3);
		Andar("Vertical", 10);
		Assert.True(Robot.transform.position.z > -1);
		// Once the level is complete, the held axis moves the robot no more.
		AManager.nivel_completado = true;
		float z = Robot.transform.position.z;
		Andar("Vertical", 10);
		Assert.Equal(z, Robot.transform.position.z, 3);
		Juego.SinExcepciones();
	}

	[Fact]
	public void Limitar_valores_y_vectores_en_el_plano_xz()
	{
		// LimitValue clamps into [-limit, limit], ends included. GetLimitedVectorXZ drops y and
		// clamps x and z each on its own, so (3, 9, -0.5) with 1 gives (1, 0, -0.5).
		Assert.Equal(-5, AManager.LimitValue(-7, 5));
		Assert.Equal(-3, AManager.LimitValue(-3, 5));
		Assert.Equal(3, AManager.LimitValue(3, 5));
		Assert.Equal(5, AManager.LimitValue(8, 5));
		Assert.Equal(5, AManager.LimitValue(5, 5));
		Assert.Equal(-5, AManager.LimitValue(-5, 5));
		Assert.Equal(new Vector3(1, 0, -0.5f), AManager.GetLimitedVectorXZ(new Vector3(3, 9, -0.5f), 1));
		Assert.Equal(new Vector3(-1, 0, 1), AManager.GetLimitedVectorXZ(new Vector3(-2, -4, 2), 1));
	}

	[Fact]
	public void El_total_de_cajas_es_el_de_las_sorpresa_y_se_pueden_romper_todas()
	{
		Juego.Iniciar("Level1");
		// The list is taken before the first frame, so it holds the boxes that later frames turn
		// off.
		List<Caja> sorpresa = Engine.All<Caja>().Where(c => c.name.StartsWith("Caja_sorpresa")).ToList();
		int n = sorpresa.Count;
		Juego.Jugar("frames 2");
		Assert.True(n >= 3);
		Assert.Equal(n, AManager.cajas_nivel_totales);
		Assert.Equal("0/" + n, Texto("Score_3D_cajas"));
		foreach (Caja caja in sorpresa)
			Escenas.main.OnHitBox(caja.GetComponent<Collider>(), false, false);
		Juego.Jugar("frames 2");
		// Hitting every listed box through OnHitBox must bring the count to n/n.
		Assert.Equal(n + "/" + n, Texto("Score_3D_cajas"));
		Assert.True(AManager.cajas_nivel_actuales >= AManager.cajas_nivel_totales);
		Juego.SinExcepciones();
	}
}
