// Tests of the Splash and the Menu: play button, cookie notice, localised texts, doors and
// elevators, dialogs, the sound switch and the progress kept across runs.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Drives the Splash and Menu scenes through Juego by feeding touches, clicks, keys and frame
/// counts, then reads what the game printed or the scene objects it left. Helpers turn drawn GUI
/// lines into click points, read a renderer's materials from the screen listing, and build prefs
/// files beforehand so that a run starts as if an earlier one had saved progress. Tests that check
/// persistence call Juego.Iniciar again with Juego.Prefs. Iniciar puts every static field back to
/// its launch value, so the prefs file is the only thing the later run shares with the earlier one.
/// </summary>
public class MenuTests
{
	/// <summary>
	/// The invariant culture keeps the decimal point a dot, both when numbers are formatted into
	/// commands and when drawn rectangles are parsed, whatever the machine's locale.
	/// </summary>
	static readonly CultureInfo C = CultureInfo.InvariantCulture;

	/// Holds the on-screen joystick at (x, y) of its range for some frames, then lets go.
	static void Caminar(float x, float y, int frames)
	{
		// Maps the joystick fraction to pixels around a centre at (160, 576), with 160 of range
		// across and 144 up, and y growing downward. So x 0.875 gives 300 and y 0.9 gives 446.4.
		// The frame after the release lets the game see the let-go.
		Juego.Jugar(string.Format(C, "touch 9 {0} {1};frames {2};release 9;frames 1", 160 + 160 * x, 576 - 144 * y, frames));
	}

	static List<string> Dibujos(string tipo, string texto)
	{
		// Both the ') text alpha' part and the 'gui kind (' prefix must match, so the text has to
		// be exactly what follows the rectangle. 'No' does not match a drawn 'Not', because '
		// alpha' must come right after the text.
		return Juego.Pantalla().Where(l => l.StartsWith("gui " + tipo + " (") && l.Contains(") " + texto + " alpha")).ToList();
	}

	/// Clicks (or taps) the middle of what this frame drew as that kind with that text.
	static void Pulsar(string tipo, string texto, bool tocar = false)
	{
		// First throws when nothing of that kind and text was drawn this frame, which fails the
		// test at this point.
		string l = Dibujos(tipo, texto).First();
		// Reads the four comma-separated numbers inside the first parentheses as x, y, width and
		// height.
		float[] r = l.Substring(l.IndexOf('(') + 1, l.IndexOf(')') - l.IndexOf('(') - 1).Split(',').Select(v => float.Parse(v, C)).ToArray();
		// Aims at the centre of the rectangle: (600,400,80,40) gives the point 640 420.
		string punto = string.Format(C, "{0} {1}", r[0] + r[2] / 2, r[1] + r[3] / 2);
		// A tap uses touch id 8 and releases it after one frame. A click needs only one frame for
		// the GUI to handle it.
		Juego.Jugar(tocar ? "touch 8 " + punto + ";frames 1;release 8;frames 1" : "click " + punto + ";frames 1");
	}

	/// The materials of the visible renderer of that name at that x, as the screen lists them.
	static string Materiales(string nombre, float x)
	{
		// The x is written with one decimal, so 4 must match a line that begins 'renderer
		// Fondo_estrella_0 (4.0, '. When several lines match, the first one wins.
		string l = Juego.Pantalla().FirstOrDefault(s => s.StartsWith(string.Format(C, "renderer {0} ({1:0.0}, ", nombre, x)));
		// Returns the material list with its square brackets kept, or null when no matching
		// renderer is listed.
		return l == null ? null : l.Substring(l.IndexOf('['), l.IndexOf(']') - l.IndexOf('[') + 1);
	}

	/// A prefs file as an earlier run would have left it.
	static string PrefsCon(Action guardar)
	{
		// A fresh temporary path keeps these saved values apart from any other test's prefs.
		PlayerPrefs.FilePath = Path.Combine(Path.GetTempPath(), "prefs_" + Guid.NewGuid().ToString("N") + ".txt");
		// Whatever guardar stores goes under that path, which the caller then passes to
		// Juego.Iniciar as the run's prefs.
		guardar();
		return PlayerPrefs.FilePath;
	}

	[Fact]
	public void Splash_el_boton_play_lleva_al_menu_y_escape_sale()
	{
		Juego.Iniciar("Splash");
		Material boton = GameObject.Find("Boton_play").GetComponent<Renderer>().material;
		// The touch away from the centre must leave the button red. The later touch at the centre
		// of the 1280 x 720 screen turns it green.
		Juego.Jugar("frames 2;touch 0 100 100;frames 1;release 0;frames 20");
		Assert.Equal(Color.red, boton.color);
		Juego.Jugar("touch 0 640 360;frames 1;release 0;frames 5");
		Assert.Equal(Color.green, boton.color);
		// The letters moving below z 4 show that the press started the transition, which goes on
		// to a black background, then a clock face, then the Menu scene.
		Assert.True(GameObject.Find("Letras").transform.position.z < 4);
		Juego.Jugar("frames 30");
		Assert.NotEmpty(Dibujos("DrawTexture", "fondo_negro"));
		Juego.Jugar("frames 10");
		Assert.NotEmpty(Dibujos("DrawTexture", "frontal_reloj"));
		Juego.Jugar("frames 20");
		Assert.Equal("Menu", Application.loadedLevelName);
		Juego.SinExcepciones();

		// A second run on the editor platform checks that a mouse click also presses the button
		// and that Escape quits from the Splash.
		Juego.Iniciar("Splash", RuntimePlatform.WindowsEditor);
		Juego.Jugar("frames 2;click 640 360;frames 2");
		Assert.Equal(Color.green, GameObject.Find("Boton_play").GetComponent<Renderer>().material.color);
		Juego.Jugar("key Escape;frames 1");
		Assert.Contains("Application.Quit", Juego.Salida);
	}

	[Fact]
	public void Aviso_de_cookies_solo_en_la_primera_partida()
	{
		Juego.Iniciar("Menu");
		Juego.Jugar("frames 2");
		List<string> p = Juego.Pantalla();
		Assert.Contains("ui Text_dialog: This game uses cookies to show ads. If you keep playing, you agree to their use.", p);
		Assert.Contains("ui Text: Cookie policy", p);
		// The policy button's page shows up in the output as an OpenURL line.
		Juego.Jugar("press Button_link_policy");
		Assert.Contains("OpenURL: http://www.google.com/policies/technologies/ads/", Juego.Salida);
		Juego.Jugar("press Button_Ok;frames 1");
		Assert.DoesNotContain(Juego.Pantalla(), l => l.StartsWith("ui "));
		Juego.SinExcepciones();

		// The Ok press must outlive the run: a new run on the same prefs file draws no ui lines at
		// all.
		Juego.Iniciar("Menu", prefs: Juego.Prefs);
		Juego.Jugar("frames 2");
		Assert.DoesNotContain(Juego.Pantalla(), l => l.StartsWith("ui "));
	}

	[Fact]
	public void Textos_en_el_idioma_del_dispositivo()
	{
		Juego.Iniciar("Menu", idioma: SystemLanguage.Spanish);
		// Escape opens the exit dialog, and 40 frames let it appear before its label and button
		// are read.
		Juego.Jugar("frames 2;key Escape;frames 40");
		Assert.NotEmpty(Dibujos("Label", "¿Salir?"));
		Assert.NotEmpty(Dibujos("Button", "No"));
		List<string> p = Juego.Pantalla();
		Assert.Contains("ui Text_dialog: Este juego usa cookies para mostrar anuncios. Si sigues jugando, aceptas su uso.", p);
		Assert.Contains("ui Text: Política de cookies", p);
		Juego.SinExcepciones();
	}

	[Fact]
	public void Idioma_sin_bloque_usa_ingles_y_clave_ausente_su_respaldo()
	{
		// French has no block of texts, so the English ones are used, while a missing key gives
		// back the fallback passed in.
		Juego.Iniciar("Menu", idioma: SystemLanguage.French);
		Juego.Jugar("frames 2");
		Assert.Contains("ui Text: Cookie policy", Juego.Pantalla());
		Assert.Equal("LEVEL", XmlLector.GetString("level", "respaldo"));
		Assert.Equal("respaldo", XmlLector.GetString("no_existe", "respaldo"));

		Juego.Iniciar("Menu", idioma: SystemLanguage.Spanish);
		Juego.Jugar("frames 1");
		Assert.Equal("NIVEL", XmlLector.GetString("level", "respaldo"));
		Assert.Equal("respaldo", XmlLector.GetString("no_existe", "respaldo"));
		Juego.SinExcepciones();
	}

	[Fact]
	public void Menu_muestra_estrellas_candados_y_robot_en_su_sitio()
	{
		// Saves two stars for the first level and marks the third door open, as an earlier run
		// would have left them.
		string prefs = PrefsCon(() => { PlayerPrefs.SetInt("Scene_stars1", 2); PlayerPrefs.SetString("Puerta3", "true"); });
		Juego.Iniciar("Menu", prefs: prefs);
		// Setting cargando before the first frame makes the menu show its black loading
		// background, which is gone ten frames later.
		AManager.cargando = true;
		Juego.Jugar("frames 1");
		Assert.NotEmpty(Dibujos("DrawTexture", "fondo_negro"));
		Assert.Contains("sound: musica_menu_sound", Juego.Salida);
		Assert.Equal(-4.147f, AManager.player.transform.position.x, 3);
		Juego.Jugar("frames 10");
		Assert.Empty(Dibujos("DrawTexture", "fondo_negro"));
		// Stars at x 4 and 5 are full and the one at 6 is empty, which matches the two saved
		// stars. The padlock at x 20 remains while the one at 35 is gone because the third door is
		// open.
		Assert.Equal("[material_estrella_llena_menu]", Materiales("Fondo_estrella_0", 4));
		Assert.Equal("[material_estrella_llena_menu]", Materiales("Fondo_estrella_1", 5));
		Assert.Equal("[Fondo_estrella_2]", Materiales("Fondo_estrella_2", 6));
		Assert.Equal("[Fondo_estrella_0]", Materiales("Fondo_estrella_0", 19));
		Assert.NotNull(Materiales("Candado", 20));
		Assert.Null(Materiales("Candado", 35));

		// 75 frames to the right reach a locked door and play its sound. Walking up then leaves
		// the robot outside it, at z below 0, and the scene stays Menu.
		Caminar(0.875f, 0, 75);
		Assert.Contains("sound: sonido_puerta_bloqueada", Juego.Salida);
		Caminar(0, 0.9f, 25);
		Assert.True(AManager.player.transform.position.z < 0);
		Assert.Equal("Menu", Application.loadedLevelName);
		Juego.SinExcepciones();
	}

	[Fact]
	public void Entrar_en_un_nivel_por_su_puerta()
	{
		Juego.Iniciar("Menu");
		// 31 frames to the right stop the robot at the first door, which opens after 20 more
		// frames. Walking up carries the robot into the door's elevator, so Puerta1 becomes its
		// grandparent.
		Caminar(0.875f, 0, 31);
		Juego.Jugar("frames 20");
		Assert.True(GameObject.Find("Puerta1").GetComponent<Puerta>().IsOpened());
		Caminar(0, 0.9f, 25);
		Assert.Equal("Puerta1", AManager.player.transform.parent.parent.name);
		Assert.True(AManager.player.transform.position.z > 1.4f);
		Juego.Jugar("frames 60");
		Assert.Contains("Scene loaded: Level1", Juego.Salida);
		// Entering a level stores the menu x, which a later menu run uses to put the robot back.
		Assert.InRange(PlayerPrefs.GetFloat("last_pos_menu_x", 0), 4, 7);
		Juego.SinExcepciones();
	}

	[Fact]
	public void El_numero_de_nivel_sale_del_nombre_de_la_puerta()
	{
		// The floor reaches the farthest door.
		Juego.Iniciar("Menu", prefs: PrefsCon(() => PlayerPrefs.SetString("Puerta3", "true")));
		// 135 frames reach the third door, opened through the prefs, and next_level takes the
		// number 3 from it.
		Caminar(0.875f, 0, 135);
		Juego.Jugar("frames 25");
		Assert.Equal(3, AManager.next_level);
		Caminar(0, 0.9f, 25);
		Juego.Jugar("frames 60");
		Assert.Equal("Level3", Application.loadedLevelName);
		Juego.SinExcepciones();
	}

	[Fact]
	public void Dialogo_de_salir_en_el_menu_y_en_un_nivel()
	{
		Juego.Iniciar("Menu");
		Juego.Jugar("frames 2;key Escape;frames 40");
		Assert.NotEmpty(Dibujos("Label", "Exit?"));
		// The exit dialog pauses audio while it is open. No resumes it and Ok quits.
		Assert.True(AudioListener.pause);
		Pulsar("Button", "No");
		Juego.Jugar("frames 1");
		Assert.False(AudioListener.pause);
		Juego.Jugar("key Escape;frames 40");
		Pulsar("Button", "Ok");
		Assert.Contains("Application.Quit", Juego.Salida);
		Juego.SinExcepciones();

		Juego.Iniciar("Level1");
		Juego.Jugar("frames 5");
		// On the default Android platform the back texture is tapped rather than clicked.
		Pulsar("DrawTexture", "back_off", tocar: true);
		Juego.Jugar("frames 40");
		Assert.NotEmpty(Dibujos("Label", "Go to menu?"));
		int seg = AManager.seg;
		Juego.Jugar("frames 60");
		// The seconds must not change over 60 frames while the dialog is up, so the level's clock
		// is stopped.
		Assert.Equal(seg, AManager.seg);
		Pulsar("Button", "Ok");
		Juego.Jugar("frames 15");
		Assert.Equal("Menu", Application.loadedLevelName);
		Juego.SinExcepciones();
	}

	[Fact]
	public void Dialogos_de_fin_de_partida_y_de_nivel_completado()
	{
		Juego.Iniciar("Level1");
		Juego.Jugar("frames 5");
		// Ten direct hits use up every unit of energy and every life, which brings up Game Over.
		for (int i = 0; i < 10; i++) AManager.SubtractEnergyAndLife();
		Juego.Jugar("frames 40");
		Assert.NotEmpty(Dibujos("Label", "Game Over"));
		Pulsar("Button", "restart_icon");
		// 'ad close' closes the ad shown before the restart. Level1 being counted as loaded twice
		// proves that it restarted.
		Juego.Jugar("frames 10;ad close;frames 60");
		Assert.Equal(2, Juego.Salida.Count(l => l == "Scene loaded: Level1"));
		Juego.Jugar("frames 5");
		for (int i = 0; i < 10; i++) AManager.SubtractEnergyAndLife();
		Juego.Jugar("frames 40");
		Pulsar("Button", "menu_icon");
		Juego.Jugar("frames 10");
		Assert.Equal("Menu", Application.loadedLevelName);
		Juego.SinExcepciones();

		Juego.Iniciar("Level1");
		Juego.Jugar("frames 5");
		// Setting nivel_completado directly brings up the completed dialog, whose next button
		// loads Level2.
		AManager.nivel_completado = true;
		Juego.Jugar("frames 40");
		Pulsar("Button", "siguiente_icon");
		Juego.Jugar("frames 10;ad close;frames 60");
		Assert.Equal("Level2", Application.loadedLevelName);
		Juego.SinExcepciones();
	}

	[Fact]
	public void El_boton_de_sonido_silencia_y_se_recuerda()
	{
		Juego.Iniciar("Menu");
		Juego.Jugar("frames 2");
		// The tap mutes the sound, and the mute is saved. The second run on the same prefs starts
		// muted with no menu music, and its click turns the sound back on for the third run.
		Pulsar("DrawTexture", "sound_on_texture", tocar: true);
		Assert.Equal(0, AudioListener.volume);
		Assert.NotEmpty(Dibujos("DrawTexture", "sound_off_texture"));
		Juego.SinExcepciones();

		Juego.Iniciar("Menu", RuntimePlatform.WindowsEditor, prefs: Juego.Prefs);
		Juego.Jugar("frames 2");
		Assert.Equal(0, AudioListener.volume);
		Assert.DoesNotContain("sound: musica_menu_sound", Juego.Salida);
		Pulsar("Button", "sound_off_texture");
		Assert.Equal(1, AudioListener.volume);

		Juego.Iniciar("Menu", prefs: Juego.Prefs);
		Juego.Jugar("frames 2");
		Assert.Equal(1, AudioListener.volume);
		Assert.Contains("sound: musica_menu_sound", Juego.Salida);
		Assert.NotEmpty(Dibujos("DrawTexture", "sound_on_texture"));
		Juego.SinExcepciones();
	}

	[Fact]
	public void El_progreso_se_guarda_entre_partidas()
	{
		Juego.Iniciar("Menu");
		Caminar(0.875f, 0, 20);
		Juego.Jugar("pause on");
		// Pausing the app saves the menu x straight away.
		Assert.Equal(AManager.player.transform.position.x, PlayerPrefs.GetFloat("last_pos_menu_x"));
		Caminar(-0.875f, 0, 10);
		float x = AManager.player.transform.position.x;
		// The player closes the game.
		Juego.Jugar("quit");
		Juego.SinExcepciones();

		// Ending Level1 in a run of its own saves its progress to the shared prefs. The next menu
		// run then shows the first padlock gone and a full star.
		Juego.Iniciar("Level1", prefs: Juego.Prefs);
		Juego.Jugar("frames 5");
		AManager.player.GetComponent<Player>().OnEndLevel();
		Juego.SinExcepciones();

		Juego.Iniciar("Menu", prefs: Juego.Prefs);
		Juego.Jugar("frames 2");
		// The robot comes back at the x it had when the game closed, not at the x saved by the
		// earlier pause.
		Assert.Equal(x, AManager.player.transform.position.x);
		Assert.Null(Materiales("Candado", 20));
		Assert.Equal("[material_estrella_llena_menu]", Materiales("Fondo_estrella_0", 4));
		Caminar(-0.875f, 0, 45);
		Juego.Jugar("pause on");
		Assert.Equal(x, PlayerPrefs.GetFloat("last_pos_menu_x"));
		Juego.SinExcepciones();
	}
}
