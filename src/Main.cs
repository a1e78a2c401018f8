/*
 * Runs a Unity scene as both the level controller and the menu controller. Awake fits the tagged
 * player with physics, and Start branches on whether the scene name starts with "Level" or equals
 * "Menu"; Update, OnGUI and delayed Invoke callbacks then run each frame. Most game state lives in
 * static AManager fields, which this component reads and writes alongside its own timer, dialog
 * and button fields. Touch, editor keys and joystick buttons reach the actions by calling
 * OnButton0pressed to OnButton3pressed by name through Invoke, so those names must not change.
 * OnGUI draws the loading screens, the virtual buttons and a sliding dialog whose position also
 * sets Time.timeScale.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

[System.Serializable]
public class Main : MonoBehaviour {

	[System.NonSerialized]
	public static string GAME_PREFS_ENABLED_SCENE = "Puerta";
	[System.NonSerialized]
	public static string GAME_PREFS_STARS_SCENE = "Scene_stars";
	[System.NonSerialized]
	public static string GAME_PREFS_LAST_POS_MENU_X = "last_pos_menu_x";

	/// <summary>
	/// When true, FillLevelsAndStars unlocks every menu door whatever PlayerPrefs holds.
	/// </summary>
	[SerializeField]
	public bool unblocked_levels;
	/// <summary>
	/// When true, Start wipes all PlayerPrefs before anything else reads them, so stars, unlocked
	/// doors and the saved menu position all reset.
	/// </summary>
	public bool delete_player_prefs;
	public GUIText depurador;
	public Joystick joystick;
	private float velocidad;
	private float direccion;
	private Animator animator;
	public GameObject player;
	private bool testingInEditor;
	private int margenButton;
	private int sizeButtons;
	/// <summary>
	/// Screen rectangles of the four virtual buttons, in GUI coordinates with y measured from the
	/// top. MostrarBotonesVirtuales fills them during OnGUI and Update hit-tests touches against
	/// them, so they stay zero-sized until the first OnGUI pass.
	/// </summary>
	private Rect[] rects_buttons;
	public Texture[] texturas_botones_off;
	public Texture[] texturas_botones_on;
	/// <summary>
	/// One pressed flag per virtual button. Update rebuilds them from the current touches each
	/// frame, and MostrarBotonesVirtuales uses them to pick the texture and opacity.
	/// </summary>
	private bool[] botones_pulsados;
	public Texture2D botonA;
	public Texture2D botonB;
	public Texture2D botonC;
	public Texture2D botonD;
	private float v;
	private AudioSource glass_break;
	public TextMesh score_3d_cajas;
	public TextMesh score_3d_esferas;
	/// <summary>
	/// Countdown seconds and minutes. A level starts at 0:59. CountDown, SumandoReloj and AddSeg
	/// change them, and CountDown and SumandoReloj copy them to AManager.seg and AManager.min.
	/// </summary>
	private int seg = 59;
	private int min;
	public Texture restart_icon;
	public Texture menu_icon;
	public Texture siguiente_icon;
	public GUISkin gui_button_skin;
	public GameObject esfera_punto_prefab;
	public AudioClip score_clip;
	public Texture[] numeros_bomba;
	public GameObject explosion_prefab;
	private AudioSource sonido_explosion;
	public GameObject energia_super_robot_prefab;
	private GameObject energia_super_robot;
	private int objetos_salud_nivel_total;
	private int puntos_nivel_total;
	public Texture estrella_llena;
	public Texture estrella_vacia;
	public AudioClip sonido_esfera_explosiva;
	public GameObject esfera_explosiva_prefab;
	public AudioSource sonido_puerta_bloqueada;
	public AudioSource sonido_abriendo_puerta;
	public AudioSource sonido_puerta_abierta_o_cerrada;
	public AudioSource sonido_giro;
	public Material material_estrella_llena_menu;
	private AudioSource big_wood_break;
	public bool mostrar_dialogo_salir;
	public Texture fondo_dialogo;
	private bool comprobar_dos_pulsaciones_salir;
	public GUISkin dialog_skin;
	public AudioSource button_click;
	public AudioSource sonido_check_point;
	public ParticleSystem fogarada;
	public Texture barra_super_robot_marco;
	public AudioClip sonido_electrocucion;
	public TextMesh objeto_mensaje_check_puntos;
	public TextMesh objeto_mensaje_bola_puntos;
	public TextMesh objeto_mensaje_bola_energia;
	public TextMesh objeto_mensaje_bola_vida;
	public TextMesh objeto_mensaje_suelo_autodestruible;
	public TextMesh objeto_mensaje_suelo_explosionable;
	public TextMesh objeto_mensaje_invisibilidad;
	/// <summary>
	/// Self-destroying floors found at Start. RestaurarSueloAutodestruible only rebuilds platforms
	/// that are in this list.
	/// </summary>
	private List<GameObject> suelos_destruibles;
	public GameObject suelo_autodestruible_prefab;
	public AudioClip laser_sonido;
	public GameObject efecto_giro_prefab;
	public AudioClip alarma_sonido;
	public AudioClip invisibility_sonido;
	/// <summary>
	/// While true, Update turns the player back toward rest_rot each frame until the rotation
	/// quaternion's x and z are both zero.
	/// </summary>
	private bool restaurar_rot;
	public AudioClip salpicon_sonido;
	public ParticleSystem particle_salpicon_prefab;
	public AudioClip abriendo_baul;
	public GameObject llave_prefab;
	public AudioClip sonido_suelo_autodestruible;
	public Texture fondo_negro;
	public Font font;
	public Font font2;
	public Color color_naranja;
	private bool mostrar_mensaje_nivel;
	public AudioSource sonido_elevador;
	private float alpha_fondo_game_over;
	private float alpha_game_over;
	private float altura_game_over = -155;
	public AudioSource musica_level_sound;
	public AudioSource musica_menu_sound;
	public GameObject panel_score;
	public Camera panel_camara;
	private bool mostrar_panel_score;
	/// <summary>
	/// Screen x the score panel slides to. It is the panel's on-screen width minus 5% of the screen
	/// width, and Update converts it to a world x through panel_camara.
	/// </summary>
	private float pos_x_showing_panel_score;
	public Texture fondo_reloj;
	public Texture frontal_reloj;
	/// <summary>
	/// Seconds already added in the current SumandoReloj run, compared against
	/// AManager.tiempo_a_sumar.
	/// </summary>
	private int tiempo_sumado;
	private SmoothFollowCustom follow;
	private GameObject luz_super_robot;
	/// <summary>
	/// Upright target rotation that keeps only the yaw, used by the restaurar_rot turn in Update.
	/// </summary>
	private Quaternion rest_rot;
	public GameObject explosion_esfera_prefab;
	public Color color_super_robot;
	private GameObject nave;
	private Nave script_nave;
	/// <summary>
	/// Ship position at level start. The ship returns there whenever the player respawns after
	/// losing a life.
	/// </summary>
	private Vector3 pos_ini_nave;
	private XmlLector str;
	private bool in_menu;
	private float altura_dialogo_ok;
	/// <summary>
	/// Current top edge of the dialog in GUI pixels. It starts at minus half the screen height,
	/// above the screen, and OnGUI eases it toward its shown or hidden target.
	/// </summary>
	private float altura_dialogo;
	/// <summary>
	/// Level number parsed from the scene name in Start. The restart button reloads it and the next
	/// button is shown only while it is below AManager.lastLevel.
	/// </summary>
	private float current_level;
	public Texture fondo_mensaje;
	private string texto_mensaje;
	public GUIStyle style_message;
	/// <summary>
	/// Stays at its declared -120 in this class, so the pos_mensaje.y &lt;= -99 term in
	/// ShowDialog's time-scale test holds.
	/// </summary>
	private Vector3 pos_mensaje = new Vector3(0, -120, 0);
	/// <summary>
	/// Menu spawn point after Start applies the saved x. QuitarVidasDelay returns the player here
	/// when outside a level.
	/// </summary>
	private Vector3 pos_ini_menu;
	private Vector2 size_dialog;
	private Vector2 pos_dialog_ok;
	/// <summary>
	/// Sets up the player before any Start runs. It adds Player, a Rigidbody of mass 5 with
	/// continuous dynamic collision, and a capsule of height 2.7 centred at y 0.1, which are the
	/// same capsule values ConvertirABola(false) restores. Outside Level scenes the camera follow
	/// stops rotating and keeps a distance of 10. The player is then published to AManager.player,
	/// which other methods here read.
	/// </summary>
	public void  Awake() {
		altura_dialogo = -(Screen.height / 2);
		Time.timeScale = 1f;
		player = GameObject.FindGameObjectWithTag("Player");
		// The tag is assigned back onto the object the tag search just returned.
		player.transform.tag = "Player";
		player.AddComponent(typeof(Player));
		player.AddComponent(typeof(Rigidbody));
		follow = (SmoothFollowCustom)Camera.main.GetComponent<Camera>().transform.GetComponent("SmoothFollowCustom");
		if (!Application.loadedLevelName.StartsWith("Level")) {
			follow.SetRotate(false);
			follow.distance = 10;
		}
		player.GetComponent<Rigidbody>().mass = 5;
		player.GetComponent<Rigidbody>().collisionDetectionMode = CollisionDetectionMode.ContinuousDynamic;
		CapsuleCollider capsula = (CapsuleCollider)player.AddComponent(typeof(CapsuleCollider));
		capsula.height = 2.7f;
		var capsulCenter = capsula.center;
		capsulCenter.y = 0.1f;
		capsula.center = capsulCenter;
		AManager.player = player;
	}
	/// <summary>
	/// Runs per scene after Awake. The Level branch starts the clock, parses the level number,
	/// binds sound sources by clip name, writes the tutorial labels and counts collectables for the
	/// score text. The Menu branch zeroes the clock, restores the menu position and fills door
	/// stars. Both branches then reset play flags, set gravity to -50 and hand prefabs over to
	/// AManager.
	/// </summary>
	public void  Start() {
		GameObject.Find("AdmobUniversal").SetActive(AManager.show_admob);
		Resources.UnloadUnusedAssets();
		if(AManager.show_admob)
			AdmobAd.Instance().LoadInterstitialAd(true);
		Camera.main.GetComponent<Camera>().farClipPlane = 170;
		if (delete_player_prefs)
			DeletePlayerPrefs();
		suelos_destruibles = GameObject.FindGameObjectsWithTag("Suelo_autodestruible").ToList();
		str = (XmlLector)GetComponent("XmlLector");
		if (Application.loadedLevelName.StartsWith("Level")) {
			AManager.seg = seg;
			AManager.min = min;
			var panelScorePos = panel_score.transform.position;
			panelScorePos.y = 4.5f;
			panel_score.transform.position = panelScorePos;
			string n = string.Empty + Application.loadedLevelName;
			// The level number starts at index 5, after "Level". A name of 6 characters has one
			// digit and a longer one has two: "Level3" gives Substring(5,1) = "3" and "Level12"
			// gives Substring(5,2) = "12".
			current_level = int.Parse(n.Substring(5, (n.Length <= 6) ? 1 : 2));
			// Each source is chosen by its clip name among this object's AudioSources. If none
			// matches the result is null, and the matching Play helper then fails on it.
			glass_break = GetAudioSourceByName(gameObject, "glass-break");
			sonido_explosion = GetAudioSourceByName(gameObject, "NearExplosionA");
			big_wood_break = GetAudioSourceByName(gameObject, "Big_wood_break");
			nave = GameObject.Find("Nave");
			if (nave) {
				pos_ini_nave = nave.transform.position;
				script_nave = (Nave)nave.transform.GetComponent("Nave");
			}
			luz_super_robot = player.transform.Find("Luz_super_robot").gameObject;
			pos_x_showing_panel_score = ToScreenSize(panel_score.GetComponent<Renderer>().bounds, panel_camara.GetComponent<Camera>()).x - 0.05f * Screen.width;
			// Each tutorial label is written once and its field is then set to null, so nothing
			// later in this class touches it.
			if (objeto_mensaje_bola_puntos) {
				objeto_mensaje_bola_puntos.text = "Esta esfera\nte da puntos";
				objeto_mensaje_bola_puntos = null;
			}
			if (objeto_mensaje_bola_energia) {
				objeto_mensaje_bola_energia.text = XmlLector.GetString("tuto_energy", "This increases \n your energy");
				objeto_mensaje_bola_energia = null;
			}
			if (objeto_mensaje_bola_vida) {
				objeto_mensaje_bola_vida.text = XmlLector.GetString("tuto_life", "This increases \n your life");
				objeto_mensaje_bola_vida = null;
			}
			if (objeto_mensaje_suelo_autodestruible) {
				objeto_mensaje_suelo_autodestruible.text = "¡CUIDADO!\nsuelo fragil";
				objeto_mensaje_suelo_autodestruible = null;
			}
			if (objeto_mensaje_suelo_explosionable) {
				objeto_mensaje_suelo_explosionable.text = "¡CUIDADO!\nsuelo temporal";
				objeto_mensaje_suelo_explosionable = null;
			}
			if (objeto_mensaje_check_puntos) {
				objeto_mensaje_check_puntos.text = XmlLector.GetString("tuto_check", "This save your \n current position");
				objeto_mensaje_check_puntos = null;
			}
			GameObject tmp_go = GameObject.Find("mensaje_nave");
			if (tmp_go) {
				TextMesh txt_nave = (TextMesh)tmp_go.GetComponent(typeof(TextMesh));
				txt_nave.text = XmlLector.GetString("enter_ship", "Left button to pilot the ship");
			}
			if (objeto_mensaje_invisibilidad) {
				objeto_mensaje_invisibilidad.text = XmlLector.GetString("tuto_invisibility", "This makes \n you invisible");
				objeto_mensaje_invisibilidad = null;
			}
			// Only tagged boxes whose name starts with "Caja_sorpresa" count toward
			// AManager.cajas_nivel_totales, and the count is added to whatever AManager already
			// holds.
			GameObject[] cajas = GameObject.FindGameObjectsWithTag("Caja");
			int j = 0;
			int k = cajas.Length;
			for (; j < k; j++)
				if (cajas[j].transform.name.StartsWith("Caja_sorpresa"))
					AManager.cajas_nivel_totales++;
			// Life capsules and energy spheres share one health total, while point spheres are
			// counted apart for the "0/n" score text.
			objetos_salud_nivel_total += GameObject.FindGameObjectsWithTag("Capsula_vida").Length;
			objetos_salud_nivel_total += GameObject.FindGameObjectsWithTag("Esfera_energia").Length;
			puntos_nivel_total += GameObject.FindGameObjectsWithTag("Esfera_punto").Length;
			score_3d_cajas.text = "0/" + AManager.cajas_nivel_totales;
			score_3d_esferas.text = "0/" + puntos_nivel_total;
			musica_level_sound.Play();
			// Ticks once a second after a one-second delay. OnEscape and the dialog's No button
			// cancel and restart this same invoke.
			InvokeRepeating("CountDown", 1, 1);
		} else if (Application.loadedLevelName == "Menu") {
			AManager.seg = AManager.min = seg = min = 0;
			in_menu = true;
			// Falls back to -4.147 when no position has been saved yet.
			float new_pox_x = PlayerPrefs.GetFloat(GAME_PREFS_LAST_POS_MENU_X, -4.147f);
			player.transform.position = new Vector3(new_pox_x, player.transform.position.y, player.transform.position.z);
			pos_ini_menu = player.transform.position;
			AManager.from_menu = true;
			musica_menu_sound.Play();
			FillLevelsAndStars();
			// Clears the menu's loading overlay after 0.3 seconds.
			Invoke("CargandoOff", 0.3f);
		}
		AManager.jugar = true;
		AManager.nivel_completado = false;
		botones_pulsados = new bool[4];
		Vector3 gravity_ = Physics.gravity;
		gravity_.y = -50;
		Physics.gravity = gravity_;
		AManager.esfera_punto_prefab = esfera_punto_prefab;
		// The prefabs are handed to AManager and the local fields cleared, so other code reads
		// them through AManager only.
		esfera_punto_prefab = null;
		AManager.numeros_bomba = numeros_bomba;
		numeros_bomba = null;
		rects_buttons = new Rect[4];
		animator = (Animator)player.GetComponent(typeof(Animator));
		// The on-screen joystick texture is dimmed to 25% opacity.
		Color color_joystick = ((GUITexture)joystick.GetComponent(typeof(GUITexture))).color;
		color_joystick.a = 0.25f;
		((GUITexture)joystick.GetComponent(typeof(GUITexture))).color = color_joystick;
		testingInEditor = AManager.TestingInEditor();
		AManager.nivel_cargado = true;
		AManager.cargando_nivel = false;
	}
	/// <summary>
	/// Turns the bottom edge of a world bounds box into a GUI rectangle. Screen y is flipped
	/// because GUI y grows downward while WorldToScreenPoint y grows upward.
	/// </summary>
	public Rect ToScreenSpace(Bounds bounds, Camera camera) {
		Vector3 point1 = camera.WorldToScreenPoint(new Vector3(bounds.min.x, bounds.min.y, bounds.center.z));
		Vector3 point2 = camera.WorldToScreenPoint(new Vector3(bounds.max.x, bounds.min.y, bounds.center.z));
		return new Rect(point1.x, Screen.height - point1.y, point2.x - point1.x, point1.y - point2.y);
	}
	/// <summary>
	/// The x component is the on-screen width between the left and right ends of the bounds' bottom
	/// edge. Start uses only this x to place the score panel.
	/// </summary>
	public Vector3 ToScreenSize(Bounds bounds, Camera camera) {
		Vector3 point1 = camera.WorldToScreenPoint(new Vector3(bounds.min.x, bounds.min.y, bounds.center.z));
		Vector3 point2 = camera.WorldToScreenPoint(new Vector3(bounds.max.x, bounds.min.y, bounds.center.z));
		return new Vector3(Mathf.Abs(point1.x - point2.x), Mathf.Abs(Screen.height - point1.y - point2.y));
	}
	/// <summary>
	/// SmoothDamp velocity for the dialog slide. It must persist between OnGUI calls or the easing
	/// restarts every frame.
	/// </summary>
	Vector3 velocity = Vector3.zero;
	Vector3 velocity_msg = Vector3.zero;
	float alpha_stars;
	/// <summary>
	/// Per-frame driver. It tracks minutes since the last interstitial ad, pauses time while an
	/// interstitial shows, slides the score panel, fades the super robot light and charges or
	/// drains its bar. It also finishes jump and spin animations, resolves spin hits and turns
	/// touches, editor keys and joystick buttons into OnButtonNpressed calls. OnGUI runs after
	/// Update and can write Time.timeScale again in the same frame.
	/// </summary>
	public void  Update() {
		if (AManager.show_admob) {
			if (AdmobAdListener.MostradaUnaVez()) {
				AManager.lapsed_time_intersticial = (int)((Time.time - AManager.last_intersticial_show) / 60);
			}
		}
		Time.timeScale = (!AManager.mostrando_intersticial) ? 1 : 0;
		// The on-screen joystick shows only without a physical joystick, outside the editor test
		// mode, while nothing is loading and no exit dialog is open.
		joystick.gameObject.SetActive(Input.GetJoystickNames().Length == 0 && !testingInEditor && !AManager.cargando_nivel && !AManager.cargando && !mostrar_dialogo_salir);
		if (Input.GetKeyDown(KeyCode.Escape))
			OnEscape(true);
		if (Application.loadedLevelName.StartsWith("Level")) {
			Vector3 pos_end = new Vector3(panel_camara.GetComponent<Camera>().ScreenToWorldPoint(new Vector3(pos_x_showing_panel_score, 0, 0)).x, panel_score.transform.position.y, panel_score.transform.position.z);
			// Off-screen target at -20% of the screen width, converted to world x by the panel
			// camera.
			Vector3 pos_out = new Vector3(panel_camara.GetComponent<Camera>().ScreenToWorldPoint(new Vector3(-0.2f * Screen.width, 0, 0)).x, panel_score.transform.position.y, panel_score.transform.position.z);
			if (mostrar_panel_score) {
				panel_camara.GetComponent<Camera>().enabled = true;
				// Only x is eased, by a factor of 3 times deltaTime, so the panel glides in
				// horizontally without drifting vertically.
				panel_score.transform.position = new Vector3(Vector3.Slerp(panel_score.transform.position, pos_end, 3 * Time.deltaTime).x, panel_score.transform.position.y, panel_score.transform.position.z);
			} else {
				panel_score.transform.position = new Vector3(Vector3.Slerp(panel_score.transform.position, pos_out, 3 * Time.deltaTime).x, panel_score.transform.position.y, panel_score.transform.position.z);
				// The panel camera is switched off only once the panel is within 0.1 world units
				// of its off-screen target.
				if (!(Mathf.Abs(panel_score.transform.position.x - pos_out.x) >= 0.1f))
					panel_camara.GetComponent<Camera>().enabled = false;
			}
			// The light rises 0.5 per second until it reaches 1 and falls 1 per second. Once it
			// reaches zero the light object is deactivated.
			if (AManager.super_robot) {
				if (!luz_super_robot.activeInHierarchy)
					luz_super_robot.gameObject.SetActive(true);
				if (!(luz_super_robot.GetComponent<Light>().intensity >= 1))
					luz_super_robot.GetComponent<Light>().intensity += 0.5f * Time.deltaTime;
			} else {
				if (!(luz_super_robot.GetComponent<Light>().intensity <= 0))
					luz_super_robot.GetComponent<Light>().intensity -= 1 * Time.deltaTime;
				else if (luz_super_robot.activeInHierarchy)
					luz_super_robot.gameObject.SetActive(false);
			}
		} else if (Application.loadedLevelName.StartsWith("Menu")){
			// While the menu is loading, the clock rotation grows 25 degrees per second and snaps
			// back to 0 once it passes 180, which OnGUI uses to spin the clock face.
			if (AManager.cargando)
				if (!(AManager.rotation_reloj >= 180))
					AManager.rotation_reloj += 25 * Time.deltaTime;
				else
					AManager.rotation_reloj = 0;
		}
		if (AManager.jugar && !AManager.pausa && !AManager.game_over && !AManager.nivel_completado) {
			if (restaurar_rot) {
				var x = player.transform.rotation.x;
				var z = player.transform.rotation.z;
				// These are quaternion components, not Euler angles. The turn rate of 50 times
				// deltaTime reaches 1 at 50 fps or lower, where Slerp clamps and the player snaps
				// upright in one frame.
				if (x != 0 || z != 0) {
					player.transform.rotation = Quaternion.Slerp(player.transform.rotation, rest_rot, 50 * Time.deltaTime);
				} else
					restaurar_rot = false;
			}
			// The bar charges 3 units per second up to AManager.max_barra_superbot and drains 6
			// units per second in super robot mode, so a full bar lasts half as long as it takes
			// to refill. At zero the mode ends and its particles stop.
			if (!AManager.super_robot) {
				if (!(AManager.carga_super_robot >= AManager.max_barra_superbot))
					AManager.carga_super_robot += Time.deltaTime * 3;
			} else if (!(AManager.carga_super_robot <= 0))
				AManager.carga_super_robot -= Time.deltaTime * 6;
			else if (AManager.super_robot) {
				AManager.super_robot = false;
				if (energia_super_robot)
					energia_super_robot.GetComponent<ParticleSystem>().Stop();
			}
			if (animator.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.Salto_adelante") || animator.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.Salto_atras")) {
				// The jump flag is cleared once the jump state passes 95% of its clip, so the
				// animator can leave the state.
				if (!(animator.GetCurrentAnimatorStateInfo(0).normalizedTime <= 0.95f))
					animator.SetBool("Saltar", false);
			} else if (animator.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.Golpe_giro")) {
				animator.SetBool("Saltar", false);
				if (!sonido_giro.isPlaying)
					sonido_giro.Play();
				// Spin attack area of radius 2 around the player. More than one hit is required
				// because the player's own collider is always inside it.
				Collider[] hits = Physics.OverlapSphere(player.transform.position, 2);
				if (hits.Length > 1) {
					// These flags let each box kind play its break sound once after the loop,
					// however many boxes were hit in the same frame.
					bool en_caja_sorpresa = false;
					bool en_caja_cristal = false;
					bool en_caja_esfera = false;
					int j = 0;
					int k = hits.Length;
					for (; j < k; j++) {
						if (hits[j].transform.tag != "Player") {
							if (hits[j].transform.tag == "Caja") {
								if (hits[j].GetComponent<Rigidbody>()) {
									// Kinematic boxes are skipped. RomperCaja makes broken boxes
									// kinematic, so a box already broken is not hit again.
									if(!hits[j].GetComponent<Rigidbody>().isKinematic) {
										if (hits[j].transform.name.StartsWith("Caja_bomba")) {
											hits[j].GetComponent<Collider>().enabled = false;
											PlayExplossionSound();
											Instantiate(explosion_prefab, hits[j].transform.position, explosion_prefab.transform.rotation);
											DestroyObject(hits[j].transform.gameObject);
											QuitarEnergia();
										} else if (hits[j].transform.name.StartsWith("Caja_sorpresa")) {
											en_caja_sorpresa = true;
											OnHitBox(hits[j], false, false);
										} else if (hits[j].transform.name.StartsWith("Caja_cristal")) {
											en_caja_cristal = true;
											OnHitBox(hits[j], false, false);
										} else if (hits[j].transform.name.StartsWith("Caja_metal")) {
											hits[j].GetComponent<Rigidbody>().AddForce((hits[j].transform.position - AManager.player.transform.position) * 700);
										}
									}
								}
							} else if (hits[j].transform.tag == "Enemigo1") {
								Enemigo1 enemy = (Enemigo1)hits[j].transform.GetComponent(typeof(Enemigo1));
								// An enemy is marked as hit only when IsUp reports true.
								if (enemy.IsUp()) {
									Objeto objeto = (Objeto)hits[j].transform.GetComponent(typeof(Objeto));
									objeto.SetTocada(true);
								}
							} else if (hits[j].transform.tag == "Baul" && hits[j].transform.childCount > 0) {
								BoxCollider col = (BoxCollider)hits[j].transform.GetComponent(typeof(BoxCollider));
								col.center = new Vector3(0, 0.5f, -0.3f);
								col.size = new Vector3(2.3f, 2, 1.6f);
								foreach (Transform hijo in hits[j].transform) {
									if (hijo.transform.tag == "Candado") {
										hijo.GetComponent<Rigidbody>().isKinematic = false;
										Objeto objeto = (Objeto)hijo.transform.GetComponent(typeof(Objeto));
										if (objeto && !objeto.GetTocada()) {
											GameObject llave = (GameObject)Instantiate(llave_prefab, hits[j].transform.position, llave_prefab.transform.rotation);
											llave.transform.parent = hits[j].transform;
											AudioSource.PlayClipAtPoint(abriendo_baul, hits[j].transform.position);
											objeto.SetTocada(true);
										}
										break;
									}
									hits[j].GetComponent<Animator>().SetBool("Abrir", true);
								}
							}
						}
					}
					if (en_caja_sorpresa)
						PlayExplosionBoxs();
					if (en_caja_cristal) {
						PlayGlassBreakSound();
					}
				}
				// The spin flag clears once normalizedTime passes 1, meaning the clip has played
				// through once.
				if (!(animator.GetCurrentAnimatorStateInfo(0).normalizedTime <= 1))
					animator.SetBool("Golpe_giro", false);
			}
			int touches_number = Input.touchCount;
				// Touch buttons apply only in Level scenes without a physical joystick. A touch
				// sets the held flag on every frame it stays in a rect, but fires the action only
				// in its Began phase.
				if (Application.loadedLevelName.StartsWith("Level") && Input.GetJoystickNames().Length == 0) {
					if (touches_number > 0) {
						for (var i = 0; i < rects_buttons.Length; i++)
							botones_pulsados[i] = false;
						for (var i = 0; i < touches_number; i++) {
							Touch t = Input.GetTouch(i);
							Vector2 p = t.position;
							// Touch y runs from the bottom of the screen while the button rects
							// use GUI y from the top, so the touch point is flipped before the hit
							// test.
							p.y = Screen.height - p.y;
							for (var j = 0; j < rects_buttons.Length; j++) {
								if (rects_buttons[j].Contains(p)) {
									botones_pulsados[j] = true;
									if (t.phase == TouchPhase.Began)
										Invoke("OnButton"+j+"pressed", 0);
								}
							}
						}
					} else {
						for (var j = 0; j < rects_buttons.Length; j++)
							botones_pulsados[j] = false;
					}
			}
		}
		if (AManager.game_over) {
			// Camera following stops on game over, so the camera stays where the player died.
			follow.enabled = false;
		}else if (testingInEditor && Time.timeScale == 1 && Application.loadedLevelName.StartsWith("Level")) {
			// In the editor, Space, Z, X and C stand in for buttons 0 to 3, but only while time
			// runs at normal speed.
			if (Input.GetKeyDown(KeyCode.Space))
				Invoke("OnButton"+0+"pressed", 0);
			if (Input.GetKeyDown(KeyCode.Z))
				Invoke("OnButton"+1+"pressed", 0);
			if (Input.GetKeyDown(KeyCode.X))
				Invoke("OnButton"+2+"pressed", 0);
			if (Input.GetKeyDown(KeyCode.C))
				Invoke("OnButton"+3+"pressed", 0);
		}
		if (Input.GetJoystickNames().Length > 0) {
			if (Application.loadedLevelName.StartsWith("Level")) {
				if (Input.GetKeyDown(KeyCode.Joystick1Button0))
					Invoke("OnButton"+0+"pressed", 0);
				if (Input.GetKeyDown(KeyCode.Joystick1Button1))
					Invoke("OnButton"+1+"pressed", 0);
				if (Input.GetKeyDown(KeyCode.Joystick1Button2))
					Invoke("OnButton"+2+"pressed", 0);
				// The else pairs only with the button 3 test, so OnButtonDexit runs on every frame
				// button 3 is not pressed.
				if (Input.GetKeyDown(KeyCode.Joystick1Button3))
					Invoke("OnButton"+3+"pressed", 0);
				else
					OnButtonDexit();
			}
			// Joystick button 7 opens or closes the exit dialog the same way Escape does.
			if (Input.GetKeyDown(KeyCode.Joystick1Button7)) {
				OnEscape(false);
				Debug.Log("pulsaste start");
			}
		}
	}
	/// <summary>
	/// Handles a box that collides with the player through physics rather than through the spin
	/// attack. Unlike the spin path it skips the kinematic check, and a bomb box here explodes
	/// without costing energy.
	/// </summary>
	public void OnCollisionBox(Collider hit) {
		if (hit.GetComponent<Rigidbody>()) {
			if (hit.transform.name.StartsWith("Caja_bomba")) {
				hit.GetComponent<Collider>().enabled = false;
				PlayExplossionSound();
				Instantiate(explosion_prefab, hit.transform.position, explosion_prefab.transform.rotation);
				DestroyObject(hit.transform.gameObject);
			} else if (hit.transform.name.StartsWith("Caja_sorpresa")) {
				PlayExplosionBoxs();
				OnHitBox(hit, false, false);
			} else if (hit.transform.name.StartsWith("Caja_cristal")) {
				PlayGlassBreakSound();
				OnHitBox(hit, false, false);
			} else if (hit.transform.name.StartsWith("Caja_metal")) {
				// A metal box is pushed away from the player with a force of 700 times their
				// offset, so boxes farther away get a harder shove.
				hit.GetComponent<Rigidbody>().AddForce((hit.transform.position - AManager.player.transform.position) * 700);
			}
		}
	}
	/// <summary>
	/// Being hit breaks invisibility, costs energy and life through AManager, and starts the
	/// one-second hit window of SetPlayerBlowDelay.
	/// </summary>
	public void QuitarEnergia() {
		AManager.player_invisible = false;
		AManager.SubtractEnergyAndLife();
		SetPlayerBlowDelay();
	}
	/// <summary>
	/// Debounces life loss: each call restarts a 0.25-second timer, so several calls within that
	/// window cost only one life.
	/// </summary>
	public void QuitarVidas() {
		CancelInvoke("QuitarVidasDelay");
		Invoke("QuitarVidasDelay", 0.25f);
	}
	/// <summary>
	/// In a level, a surviving player is respawned, the ship goes back to its start and the camera
	/// jumps to the player before following resumes. Outside a level the player just returns to the
	/// menu spawn point.
	/// </summary>
	public void QuitarVidasDelay() {
		if (Application.loadedLevelName.StartsWith("Level")) {
			AManager.player_invisible = false;
			AManager.SubtractLife();
			if (!AManager.game_over && AManager.vida > 0) {
					OnRestartPlayer();
				if (nave)
					nave.transform.position = pos_ini_nave;
				Camera.main.GetComponent<Camera>().transform.position = AManager.player.transform.position;
				OnOffFollow(true);
			}
		} else {
			player.transform.position = pos_ini_menu;
			Camera.main.GetComponent<Camera>().transform.position = AManager.player.transform.position;
			OnOffFollow(true);
		}
	}
	/// <summary>
	/// Leaves ball form if needed, stops all motion and places the player at the last checkpoint,
	/// or at AManager.pos_ini_player when there is none.
	/// </summary>
	public void OnRestartPlayer() {
		animator.SetBool("Saltar", false);
		if (animator.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.Bola")) {
			ConvertirABola(false);
			SetRestRot(Quaternion.Euler(0, 0, 0));
		}
		player.GetComponent<Rigidbody>().velocity = Vector3.zero;
		if (AManager.check_point) {
			player.transform.position = AManager.position_check_point;
		} else if (AManager.player)
			AManager.player.transform.position = AManager.pos_ini_player;
	}
	/// <summary>
	/// AManager.golpe stays true for one second after the latest hit, since each new hit cancels
	/// and restarts the timer.
	/// </summary>
	public void SetPlayerBlowDelay() {
		AManager.golpe = true;
		CancelInvoke("OffPlayerBlow");
		Invoke("OffPlayerBlow", 1f);
	}
	/// <summary>
	/// Looks up the follow script again instead of using the cached follow field, with the same
	/// effect on the main camera.
	/// </summary>
	public void OnOffFollow(bool result) {
		SmoothFollowCustom follow = (SmoothFollowCustom)Camera.main.GetComponent<Camera>().transform.GetComponent("SmoothFollowCustom");
		follow.enabled = result;
	}
	public void OffPlayerBlow() {
		AManager.golpe = false;
	}
	/// <summary>
	/// Breaks a box. A bomb box is destroyed and costs energy. Any other box has its collider
	/// turned off, its Caja destroy flag set once, and a surprise box shows the score panel on the
	/// first hit. RomperCaja then runs for every non-bomb box, even when the flag was already set.
	/// </summary>
	public void OnHitBox(Collider hit, bool esfera, bool explosion) {
		if (hit.transform.name.StartsWith("Caja_bomba")) {
			DestroyObject(hit.transform.gameObject);
			QuitarEnergia();
		} else {
			hit.GetComponent<Collider>().enabled = false;
			Caja caja = (Caja)hit.transform.GetComponent(typeof(Caja));
			if (!caja.GetDestruir()) {
				caja.SetDestruir(true);
				if (hit.transform.name.StartsWith("Caja_sorpresa") || hit.transform.name.StartsWith("Caja_cristal")) {
					if (hit.transform.name.StartsWith("Caja_sorpresa"))
						MostrarPanelScoreDelay();
				}
			}
			RomperCaja(hit.transform, esfera);
		}
	}
	/// <summary>
	/// Adds seconds to the clock one tick every time seconds, up to AManager.tiempo_a_sumar ticks.
	/// Any run already in progress is cancelled and the count restarts from zero.
	/// </summary>
	public void InvocarSumando(float time) {
		tiempo_sumado = 0;
		CancelInvoke("SumandoReloj");
		InvokeRepeating("SumandoReloj", time, time);
	}
	public void SumandoReloj() {
		// Past 59 the seconds wrap to 0 and a minute is added, for example 0:59 becomes 1:00. When
		// the count is reached, AManager.sumando_reloj is cleared, which lets CountDown tick
		// again.
		if (tiempo_sumado < AManager.tiempo_a_sumar) {
			if (seg < 59) {
				seg++;
				AManager.seg = seg;
			} else {
				seg = 0;
				min++;
			}
			AManager.seg = seg;
			AManager.min = min;
			tiempo_sumado++;
		} else {
			AManager.sumando_reloj = false;
			CancelInvoke("SumandoReloj");
		}
	}
	/// <summary>
	/// Once a second, takes one second off the clock unless the game is over, the level is complete
	/// or time is being added.
	/// </summary>
	public void CountDown() {
		if (!AManager.game_over && !AManager.nivel_completado && !AManager.sumando_reloj) {
			// With minutes left, seconds may drop to -1 so they can wrap, for example 1:00 becomes
			// 0:59. At 0 minutes they stop at 0.
			if (seg > ((min <= 0) ? 0 : -1))
				seg--;
			if (seg == -1)
				if (min > 0) {
					min--;
					seg = 59;
				} else
					seg = 0;
			AManager.seg = seg;
			AManager.min = min;
		}
		// At 0:00 the countdown stops and every object tagged "Reloj" is destroyed. This test runs
		// even while ticking is paused.
		if (seg == 0 && min == 0) {
			CancelInvoke("CountDown");
			GameObject[] relojes = GameObject.FindGameObjectsWithTag("Reloj");
			int j = 0;
			int k = relojes.Length;
			for (; j < k; j++)
				DestroyObject(relojes[j].gameObject);
		}
	}
	/// <summary>
	/// Shows the score panel for 3 seconds. A new call restarts the timer, so the panel stays out
	/// while boxes keep breaking.
	/// </summary>
	public void MostrarPanelScoreDelay() {
		mostrar_panel_score = true;
		CancelInvoke("OffPanel");
		Invoke("OffPanel", 3);
	}
	public void OffPanel() {
		mostrar_panel_score = false;
	}
	public void CargandoNivelOff() {
		AManager.cargando_nivel = false;
	}
	public void CargandoOff() {
		AManager.cargando = false;
	}
	/// <summary>
	/// Menu doors are looked up by name, "Puerta" plus 1 up to the number of objects tagged
	/// Puerta_menu, so door names must be numbered without gaps from 1. Three stars recolour every
	/// child tagged Estrellas_menu. One or two stars recolour the children named Fondo_estrella_0
	/// and Fondo_estrella_1.
	/// </summary>
	public void FillLevelsAndStars() {
		GameObject[] total_puertas = GameObject.FindGameObjectsWithTag("Puerta_menu");
		for (int i = 1; i < total_puertas.Length+1; i++) {
			GameObject puerta = GameObject.Find("Puerta" + i);
			int num_estrellas = PlayerPrefs.GetInt(GAME_PREFS_STARS_SCENE + i, 0);
			if (num_estrellas > 0) {
				foreach (Transform estrellas in puerta.transform) {
					if (estrellas.transform.tag == "Estrellas_menu") {
						if (num_estrellas == 3) {
							estrellas.GetComponent<Renderer>().material = material_estrella_llena_menu;
							continue;
						} else if (num_estrellas == 1)
							AManager.GetChildByName(puerta.transform, "Fondo_estrella_0").GetComponent<Renderer>().material = material_estrella_llena_menu;
						else if (num_estrellas == 2) {
							AManager.GetChildByName(puerta.transform, "Fondo_estrella_0").GetComponent<Renderer>().material = material_estrella_llena_menu;
							AManager.GetChildByName(puerta.transform, "Fondo_estrella_1").GetComponent<Renderer>().material = material_estrella_llena_menu;
						}
					}
				}
			}
			// A door opens when levels are force-unlocked or its prefs string equals "true". Its
			// Puerta is unlocked and its padlock child destroyed.
			if (unblocked_levels || PlayerPrefs.GetString(GAME_PREFS_ENABLED_SCENE + i, "false") == "true")
				if (puerta) {
					Puerta _puerta = (Puerta)puerta.GetComponent(typeof(Puerta));
					_puerta.SetLocked(false);
					Transform candado = AManager.GetChildByTag(puerta.transform, "Candado");
					if (candado)
						DestroyObject(candado.gameObject);
				}
		}
	}
	/// <summary>
	/// Hides a broken box and makes it kinematic. A box on a roulette is detached first and given a
	/// scale of 2. When esfera is true all contents are destroyed. Otherwise they are shown, and
	/// those with an enabled collider stop colliding with the player. Point spheres are skipped
	/// there because their collider is enabled only afterwards, so the player can still touch and
	/// collect them.
	/// </summary>
	public void RomperCaja(Transform caja, bool esfera) {
		if (caja.transform.parent && caja.transform.parent.tag == "Ruleta_cajas") {
			caja.transform.parent = null;
			caja.transform.localScale = new Vector3(2, 2, 2);
		}
		caja.GetComponent<Renderer>().enabled = false;
		caja.GetComponent<Rigidbody>().isKinematic = true;
		// The children are listed first, so unparenting a point sphere skips none.
		foreach (Transform hijo in caja.transform.Cast<Transform>().ToList()) {
			if (esfera) {
				DestroyObject(hijo.gameObject);
				continue;
			}
			hijo.gameObject.SetActive(true);
			if (hijo.GetComponent<Rigidbody>() && hijo.GetComponent<Collider>() && hijo.GetComponent<Collider>().enabled) {
				Physics.IgnoreCollision(hijo.GetComponent<Collider>(), player.transform.GetComponent<Collider>());
			}
			if (hijo.transform.tag == "Esfera_punto") {
				hijo.transform.parent = null;
				hijo.GetComponent<Collider>().enabled = true;
			}
		}
	}
	/// <summary>
	/// Draws the overlays each GUI pass. The level-loading overlay shows "LEVEL n" in orange on
	/// black, and the menu-loading overlay shows a clock whose front rotates by
	/// AManager.rotation_reloj. The pause flag mirrors the exit dialog.
	/// </summary>
	public void OnGUI() {
		GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, 1);
		if (AManager.cargando_nivel) {
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), fondo_negro);
			GUI.skin.label.font = font2;
			GUI.skin.label.fontSize = Screen.height / 5;
			GUI.skin.label.normal.textColor = color_naranja;
			float y = Screen.height / 2 - Screen.height / 4 / 2;
			GUI.Label(new Rect(Screen.width/2 - Screen.width/2.5f/2, y, Screen.width, Screen.height), XmlLector.GetString("level", "LEVEL") + " " + AManager.next_level);
		}
		if (AManager.cargando) {
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), fondo_negro);
			float s = Screen.height / 4;
			GUI.DrawTexture(new Rect(Screen.width / 2 - s / 2, Screen.height / 2 - s / 2, s, s), fondo_reloj);
			GUIUtility.RotateAroundPivot(AManager.rotation_reloj, new Vector2(Screen.width / 2, Screen.height / 2));
			GUI.DrawTexture(new Rect(Screen.width / 2 - s / 2, Screen.height / 2 - s / 2, s, s), frontal_reloj);
		}
		AManager.pausa = mostrar_dialogo_salir;
		if (Input.GetJoystickNames().Length == 0 && !testingInEditor) {
			if (Application.loadedLevelName.StartsWith("Level") && !AManager.nivel_completado)
				MostrarBotonesVirtuales();
		}
		// The dialog is as wide as the screen is tall and half as high. On 1920x1080 it is
		// 1080x540, placed at x 420 and y 270.
		size_dialog = new Vector2((Screen.height / 2) * 2, Screen.height / 2);
		pos_dialog_ok = new Vector2(Screen.width / 2 - (size_dialog.x / 2), Screen.height / 2 - (size_dialog.y / 2));
		altura_dialogo_ok = Screen.height / 2 - (size_dialog.y / 2);
		// The dialog eases toward y 270 in that example when any dialog is due, and toward -540,
		// fully above the screen, otherwise.
		altura_dialogo = Vector3.SmoothDamp(new Vector3(0, altura_dialogo, 0), new Vector3(0, ((AManager.game_over || AManager.nivel_completado || mostrar_dialogo_salir) ? pos_dialog_ok.y : -size_dialog.y), 0), ref velocity, 5 * Time.deltaTime).y;
		// The game-over backdrop fades in at a rate of 4 and fades back out once game over ends.
		// The star alpha only rises, at 0.5, while the level is complete.
		alpha_fondo_game_over = Color.Lerp(new Color(0, 0, 0, alpha_fondo_game_over), new Color(0, 0, 0, AManager.game_over ? 1 : 0), 4 * Time.deltaTime).a;
		if (AManager.nivel_completado)
			alpha_stars = Color.Lerp(new Color(0, 0, 0, alpha_stars), new Color(0, 0, 0, 1), 0.5f * Time.deltaTime).a;
		if (!AManager.cargando_nivel && !AManager.cargando)
			StartCoroutine(ShowDialog());
	}
	/// <summary>
	/// Shows an interstitial only once at least AManager.interval_intersticial minutes have passed
	/// since the last one, then records the time and resets the counter.
	/// </summary>
	public void ShowIntervalIntersticial() {
		if (AManager.lapsed_time_intersticial >= AManager.interval_intersticial) {
			AManager.last_intersticial_show = Time.time;
			AdmobAd.Instance().ShowInterstitialAd();
			AManager.lapsed_time_intersticial = 0;
		}
	}
	/// <summary>
	/// Draws the sliding dialog and runs its buttons. Game over and the exit prompt offer two
	/// buttons, and level completion adds a next button plus three stars. Ok on the exit prompt
	/// loads the menu from a level or quits from the menu. Restart and next show "LEVEL n" for 2
	/// seconds before loading.
	/// </summary>
	public IEnumerator ShowDialog() {
		AudioListener.pause = AManager.game_over || mostrar_dialogo_salir || AManager.nivel_completado;
		// Time stops once a game-over or exit dialog has slid within 1.5 pixels of its resting
		// place, or once the completion stars reach 0.9 opacity. Otherwise it runs at normal
		// speed, so the dialog can still slide in while the game moves.
		Time.timeScale = ((AManager.game_over || mostrar_dialogo_salir) && (AManager.game_over || mostrar_dialogo_salir) && !(altura_dialogo_ok - altura_dialogo >= 1.5f) && pos_mensaje.y <= -99) || (AManager.nivel_completado && !(alpha_stars < 0.9f)) ? 0 : 1;
		if (AManager.game_over) {
			float alfa = alpha_fondo_game_over;
			Color cl = GUI.color;
			GUI.color = new Color(cl.r, cl.g, cl.b, alfa);
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), fondo_negro);
		}
		GUI.skin = dialog_skin;
		Color cl_ = GUI.color;
		GUI.color = new Color(cl_.r, cl_.g, cl_.b, 1);

		GUI.skin.label.font = font;
		GUI.skin.label.fontSize = Screen.height / 12;
		GUI.DrawTexture(new Rect(Screen.width / 2 - size_dialog.x / 2, altura_dialogo, size_dialog.x, size_dialog.y), fondo_dialogo);
		if (AManager.game_over)
			GUI.Label(new Rect(pos_dialog_ok.x, altura_dialogo * 1.5f, size_dialog.x, size_dialog.y), "Game Over");
		else if (mostrar_dialogo_salir) {
			string mensaje = null;
			if (in_menu)
				mensaje = XmlLector.GetString("exit_q", "Exit?");
			else
				mensaje = XmlLector.GetString("to_menu", "Go to menu?");
			GUI.Label(new Rect(pos_dialog_ok.x, altura_dialogo * 1.5f, size_dialog.x, size_dialog.y), mensaje);
		}
		GUI.skin = gui_button_skin;
		GUI.skin.button.fontSize = Screen.height / 9;
		// Buttons are a third of the dialog width with an aspect ratio of 1.9. With a 1080-wide
		// dialog that gives 360 by about 189.5 pixels, placed 1.8 button heights below the
		// dialog's top.
		float size_button_x = size_dialog.x / 3;
		float size_button_y = size_button_x / 1.9f;
		float centro_dialogo = pos_dialog_ok.x + (size_dialog.x / 2);
		if (mostrar_dialogo_salir) {
			if (GUI.Button(new Rect(centro_dialogo - size_button_x, altura_dialogo + size_button_y * 1.8f, size_button_x, size_button_y), "Ok")) {
				Time.timeScale = 1;
				if (Application.loadedLevelName.StartsWith("Level")) {
					Time.timeScale = 1;
					AManager.cargando = true;
					AManager.ResetVars();
					Invoke("CargandoMenu", 0.25f);
				} else
					Application.Quit();
			}
		} else if (AManager.game_over || AManager.nivel_completado) {
			// On game over the restart button sits just left of the centre. On level completion it
			// moves to the dialog's left edge to make room for the next button.
			if (GUI.Button(new Rect(!AManager.nivel_completado ? centro_dialogo - size_button_x : pos_dialog_ok.x, altura_dialogo + size_button_y * 1.8f, size_button_x, size_button_y), restart_icon)) {
				Time.timeScale = 1;
				if (AManager.show_admob)
					Invoke("ShowIntervalIntersticial", 0.15f);
				AManager.ResetVars();
				AManager.nivel_cargado = false;
				AManager.next_level = (int)current_level;
				AManager.cargando_nivel = true;
				// WaitForSeconds runs on scaled time, which is why timeScale is set to 1 before
				// waiting.
				yield return new WaitForSeconds(2);
				Application.LoadLevel(Application.loadedLevel);
			}
		}
		if (mostrar_dialogo_salir && !AManager.game_over && !AManager.nivel_completado) {
			if (GUI.Button(new Rect(centro_dialogo, altura_dialogo + size_button_y * 1.8f, size_button_x, size_button_y), XmlLector.GetString("no", "No"))) {
				mostrar_dialogo_salir = false;
				mostrar_dialogo_salir = false;
				Time.timeScale = 1;
				// Declining the exit prompt restarts the countdown that OnEscape cancelled when
				// the prompt opened.
				InvokeRepeating("CountDown", 1, 1);
			}
		} else if (AManager.game_over || AManager.nivel_completado) {
			if (GUI.Button(new Rect(!AManager.nivel_completado ? centro_dialogo : pos_dialog_ok.x + size_button_x, altura_dialogo + size_button_y * 1.8f, size_button_x, size_button_y), menu_icon)) {
				Time.timeScale = 1;
				AManager.cargando = true;
				AManager.ResetVars();
				Invoke("CargandoMenu", 0.25f);
			}
		}
		if (AManager.nivel_completado) {
			if (!(current_level >= AManager.lastLevel)) {
				if (GUI.Button(new Rect(centro_dialogo + size_button_x / 2, altura_dialogo + size_button_y * 1.8f, size_button_x, size_button_y), siguiente_icon)) {
					AManager.ResetVars();
					AManager.nivel_cargado = false;
					if (AManager.show_admob)
						Invoke("ShowIntervalIntersticial", 0.1f);
					string n = string.Empty + Application.loadedLevelName;
					// The next level number comes from the scene name with the same parsing as
					// Start, but the scene loaded is the next build index. Levels must be ordered
					// in the build settings.
					AManager.next_level = ((int.Parse(n.Substring(5, (n.Length <= 6) ? 1 : 2))) + 1);
					AManager.cargando_nivel = true;
					yield return new WaitForSeconds(2);
					Application.LoadLevel(Application.loadedLevel + 1);
				}
			}
			float alpha = alpha_stars;
			Color cl_c = GUI.color;
			GUI.color = new Color(cl_c.r, cl_c.g, cl_c.b, alpha);
			// Star size is the dialog height divided by 2.3, about 235 pixels for a 540-high
			// dialog. The three stars sit at a tenth of the width from each side and at the
			// centre, filled one by one as AManager.estrellas_completadas reaches 1, 2 and 3.
			float size_star = size_dialog.y / 2.3f;
			float margen = size_dialog.y / 20;
			GUI.DrawTexture(new Rect(pos_dialog_ok.x + (size_dialog.x / 10), altura_dialogo + margen, size_star, size_star), AManager.estrellas_completadas < 1 ? estrella_vacia : estrella_llena);
			GUI.DrawTexture(new Rect(centro_dialogo - (size_star / 2), altura_dialogo + margen, size_star, size_star), AManager.estrellas_completadas < 2 ? estrella_vacia : estrella_llena);
			GUI.DrawTexture(new Rect(pos_dialog_ok.x + (size_dialog.x - size_star - (size_dialog.x / 10)), altura_dialogo + margen, size_star, size_star), AManager.estrellas_completadas < 3 ? estrella_vacia : estrella_llena);
		}
}
	public void CargandoMenu() {
		Application.LoadLevel("Menu");
	}
	/// <summary>
	/// Steps a renderer material's alpha up or down by speed times deltaTime per call. Stepping
	/// stops once alpha reaches 2 or -2, checked before the step, so one call can overshoot by a
	/// step.
	/// </summary>
	public void FadeAlphaGui(GameObject gui, bool alpha_on, float speed) {
		float alpha;
		Color cl;
		if (alpha_on) {
			if (!(gui.GetComponent<Renderer>().material.color.a >= 2)) {
				alpha = gui.GetComponent<Renderer>().material.color.a + speed * Time.deltaTime;
				cl = gui.GetComponent<Renderer>().material.color;
				gui.GetComponent<Renderer>().material.color = new Color(cl.r, cl.g, cl.b, cl.a = alpha);
			}
		} else
			if (!(gui.GetComponent<Renderer>().material.color.a <= -2)) {
				alpha = gui.GetComponent<Renderer>().material.color.a - speed * Time.deltaTime;
				cl = gui.GetComponent<Renderer>().material.color;
				gui.GetComponent<Renderer>().material.color = new Color(cl.r, cl.g, cl.b, cl.a = alpha);
			}
	}
	/// <summary>
	/// Toggles the exit prompt unless the level is already won or lost. Audio pauses and the
	/// countdown stops while the prompt is open, and both resume when it closes.
	/// </summary>
	public void OnEscape(bool two) {
			if (!AManager.nivel_completado && !AManager.game_over) {
				mostrar_dialogo_salir = !mostrar_dialogo_salir;
				AudioListener.pause = mostrar_dialogo_salir;
				if (mostrar_dialogo_salir) {
					CancelInvoke("CountDown");
				} else {
					InvokeRepeating("CountDown", 1, 1);
				}
			}
	}
	public void CancelarComprobarBotonSalir() {
		Time.timeScale = 1;
		comprobar_dos_pulsaciones_salir = false;
	}
	public void Salir() {
		CancelInvoke("UpdateScore");
		Application.Quit();
	}
	/// <summary>
	/// Moves the displayed score toward the real one. A gap over 10 is closed at once, otherwise it
	/// moves by one point per call, and it is not lowered while it is 0 or less.
	/// </summary>
	public void UpdateScore() {
		if (AManager.jugar)
			if (!(Mathf.Abs((AManager.puntosTemp - AManager.puntos)) <= 10))
				AManager.puntosTemp = AManager.puntos;
			else if (!(AManager.puntosTemp >= AManager.puntos))
				AManager.puntosTemp += 1;
			else if (!(AManager.puntosTemp <= AManager.puntos) && !(AManager.puntosTemp <= 0))
				AManager.puntosTemp -= 1;
	}
	/// <summary>
	/// Lays out the four buttons as a diamond in the bottom-right corner. Size is a thirteenth of
	/// the screen width and the margin a seventieth, so 1920 wide gives 147 and 27. Button 0 is
	/// bottom, 1 right, 2 left and 3 top. Held buttons draw at full opacity with the on texture,
	/// others at half opacity with the off texture.
	/// </summary>
	public void MostrarBotonesVirtuales() {
		if (!AManager.cargando_nivel && !AManager.cargando && !mostrar_dialogo_salir) {
			sizeButtons = Screen.width / 13;
			margenButton = Screen.width / 70;
			rects_buttons[0] = new Rect(Screen.width - sizeButtons * 2 - margenButton, Screen.height - sizeButtons - margenButton, sizeButtons, sizeButtons);
			rects_buttons[1] = new Rect(Screen.width - sizeButtons - margenButton, Screen.height - sizeButtons * 2 - margenButton, sizeButtons, sizeButtons);
			rects_buttons[2] = new Rect(Screen.width - sizeButtons * 3 - margenButton, Screen.height - sizeButtons * 2 - margenButton, sizeButtons, sizeButtons);
			rects_buttons[3] = new Rect(Screen.width - sizeButtons * 2 - margenButton, Screen.height - sizeButtons * 3 - margenButton, sizeButtons, sizeButtons);
			for (var i = 0; i < 4; i++) {
				if (botones_pulsados[i]) {
					Color cl = GUI.color;
					GUI.color = new Color(cl.r, cl.g, cl.b, 1);
					GUI.DrawTexture(rects_buttons[i], !(botones_pulsados[i]) ? texturas_botones_off[i] : texturas_botones_on[i]);
				} else {
					Color cl = GUI.color;
					GUI.color = new Color(cl.r, cl.g, cl.b, 0.5f);
					GUI.DrawTexture(rects_buttons[i], !(botones_pulsados[i]) ? texturas_botones_off[i] : texturas_botones_on[i]);
				}
			}
		}
	}
	/// <summary>
	/// Jump button. Input is ignored while time is paused or scaled, and while piloting the ship.
	/// </summary>
	public void OnButton0pressed() {
		if (Time.timeScale == 1) {
			if (AManager.en_nave)
				return;
			Saltar();
		}
	}
	/// <summary>
	/// Jumps only when grounded, not in ball form and not in a cutscene. The upward impulse is
	/// AManager.jumpSpeed, and the jump animation starts unless a spin is playing.
	/// </summary>
	public void Saltar() {
		if (AManager.isGrounded)
			if (!animator.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.Bola") && !AManager.cinematica) {
				if (player.GetComponent<Rigidbody>()) {
						player.GetComponent<Rigidbody>().AddForce(Vector3.up * AManager.jumpSpeed, ForceMode.Impulse);
	Debug.Log("in saltar hereeee eee");
				}
				if (!animator.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.Golpe_giro")) {
					animator.SetBool("Saltar", true);
					animator.Play(0);
				}
			}
	}
	/// <summary>
	/// Action button. With a ship in the scene it fires only when not piloting and not near the
	/// ship's door; without a ship it always fires.
	/// </summary>
	public void OnButton1pressed() {
		if (Time.timeScale == 1)
			if (nave) {
				if (!AManager.en_nave)
					if (!script_nave.IsNearDoor())
						Disparo();
			} else
				Disparo();
	}
	/// <summary>
	/// Does one of three things by state. In super robot mode it launches an explosive sphere. In
	/// ball form it returns to standing, unless something is overhead. Otherwise it starts a spin,
	/// with a ground effect one unit below the player when grounded. Cutscenes block all three.
	/// </summary>
	public void Disparo() {
		if (AManager.super_robot) {
			if (!AManager.cinematica) {
				Instantiate(esfera_explosiva_prefab, player.transform.position, esfera_explosiva_prefab.transform.rotation);
				PlayEsphereSound();
			}
		} else if (animator.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.Bola")) {
			if (!AManager.bajo_obstaculo && !AManager.cinematica) {
				animator.SetBool("Bola", false);
				CapsuleCollider capsula = (CapsuleCollider)player.transform.gameObject.AddComponent(typeof(CapsuleCollider));
				capsula.height = 2.7f;
				var capsulCenter = capsula.center;
				capsulCenter.y = 0.1f;
				capsula.center = capsulCenter;
				Destroy((SphereCollider)player.transform.GetComponent(typeof(SphereCollider)));
				// As in ConvertirABola(false): upright at the current heading, centre of mass back.
				rest_rot = Quaternion.Euler(new Vector3(0, player.transform.rotation.eulerAngles.y, 0));
				player.GetComponent<Rigidbody>().centerOfMass = new Vector3(0, 0, 0);
				restaurar_rot = true;
			}
		} else if (!AManager.cinematica) {
			if (AManager.isGrounded)
				Instantiate(efecto_giro_prefab, new Vector3(AManager.player.transform.position.x, AManager.player.transform.position.y - 1, AManager.player.transform.position.z), efecto_giro_prefab.transform.rotation);
			animator.SetBool("Golpe_giro", true);
		}
	}
	/// <summary>
	/// Landing is allowed only while piloting and when the ship reports a possible landing. The
	/// ship then becomes dynamic with gravity and the player leaves it. In every other case the
	/// ship stays kinematic without gravity, and a player near the door is put inside.
	/// </summary>
	public void EnterExitShip() {
		nave.GetComponent<Rigidbody>().isKinematic = !AManager.en_nave || !script_nave.IsPossibleLanding();
		nave.GetComponent<Rigidbody>().useGravity = AManager.en_nave && script_nave.IsPossibleLanding();
		if (AManager.en_nave && script_nave.IsPossibleLanding()) {
			script_nave.SetEnterShip(false);
			script_nave.SetUp(false);
		} else if (script_nave.IsNearDoor())
			script_nave.SetEnterShip(true);
	}
	/// <summary>
	/// Ball and ship button. Near the ship door or while piloting, it first leaves ball form or
	/// super robot mode and then enters or exits the ship. Elsewhere it toggles ball form. Leaving
	/// ball form is refused while bajo_obstaculo is set, and outside the ship case a cutscene
	/// blocks it.
	/// </summary>
	public void OnButton2pressed() {
		if (Time.timeScale == 1)
			if (nave) {
				if (script_nave.IsNearDoor() || AManager.en_nave) {
					if (animator.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.Bola")) {
						if (!AManager.bajo_obstaculo)
							ConvertirABola(false);
					} else if (AManager.super_robot)
						SetSuperRobot(false);
					EnterExitShip();
				} else if (!AManager.cinematica)
					if (animator.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.Bola")) {
						if (!AManager.bajo_obstaculo)
							ConvertirABola(false);
					} else {
						animator.SetBool("Golpe_giro", false);
						animator.SetBool("Saltar", false);
						ConvertirABola(true);
					}
			} else if (!AManager.cinematica)
				if (animator.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.Bola")) {
					if (!AManager.bajo_obstaculo)
						ConvertirABola(false);
				} else
					ConvertirABola(true);
	}
	/// <summary>
	/// Swaps the player's collider to match the form. Ball form uses a sphere of radius 0.6 centred
	/// at (0, -0.1, 0.35) with the centre of mass moved there. Standing form uses the 2.7-high
	/// capsule with the centre of mass at the origin. Each swap happens only when the target
	/// collider is missing, so repeated calls do not stack colliders.
	/// </summary>
	public void ConvertirABola(bool result) {
		if (result) {
			if (!animator.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.Bola")) {
				animator.SetBool("Saltar", false);
				animator.SetBool("Golpe_giro", false);
				if (!player.transform.gameObject.GetComponent(typeof(SphereCollider))) {
					SphereCollider sphereCollider = (SphereCollider)player.transform.gameObject.AddComponent(typeof(SphereCollider));
					sphereCollider.radius = 0.6f;
					var coll = sphereCollider.center;
					coll.y = -0.1f;
					sphereCollider.center = coll;
					coll.z = 0.35f;
					sphereCollider.center = coll;
					Destroy((CapsuleCollider)player.transform.GetComponent(typeof(CapsuleCollider)));
					player.GetComponent<Rigidbody>().centerOfMass = new Vector3(0, -0.1f, 0.35f);
					Debug.Log("me convierto a bola");
				}
			}
		} else
			if (!player.transform.gameObject.GetComponent(typeof(CapsuleCollider))) {
				CapsuleCollider capsula = (CapsuleCollider)player.transform.gameObject.AddComponent(typeof(CapsuleCollider));
				capsula.height = 2.7f;
				var coll = capsula.center;
				coll.y = 0.1f;
				capsula.center = coll;
				Destroy((SphereCollider)player.transform.GetComponent(typeof(SphereCollider)));
				rest_rot = Quaternion.Euler(new Vector3(0, player.transform.rotation.eulerAngles.y, 0));
				// When parented, the player is lifted one unit on turning back into the taller
				// capsule.
				if (player.transform.parent) {
					var pos = player.transform.position;
					pos.y = player.transform.position.y + 1;
					player.transform.position = pos;
				}
				player.GetComponent<Rigidbody>().centerOfMass = new Vector3(0, 0, 0);
				Debug.Log("NO me convierto a bola");
			}
		// Returning to standing also starts the upright turn in Update, and the animator's Bola
		// flag follows the chosen form.
		restaurar_rot = !result;
		animator.SetBool("Bola", result);
	}
	/// <summary>
	/// Toggles super robot mode unless the player is piloting the ship or a cutscene is running.
	/// </summary>
	public void OnButton3pressed() {
		if (Time.timeScale == 1) {
			if (AManager.en_nave)
				return;
			if (!AManager.cinematica)
				if (!AManager.super_robot)
					SetSuperRobot(true);
				else
					SetSuperRobot(false);
		}
	}
	/// <summary>
	/// Turning the mode on spawns the energy particles as a child of the player. Turning it off
	/// only stops their emission and keeps the object referenced, so a later stop still finds it.
	/// </summary>
	public void SetSuperRobot(bool result) {
		if (result) {
			AManager.super_robot = true;
			energia_super_robot = (GameObject)Instantiate(energia_super_robot_prefab, player.transform.position, energia_super_robot_prefab.transform.rotation);
			energia_super_robot.transform.parent = player.transform;
		} else {
			AManager.super_robot = false;
			if (energia_super_robot)
				energia_super_robot.GetComponent<ParticleSystem>().Stop();
		}
	}
	/// <summary>
	/// Ends super robot mode after the given seconds. Calling again replaces the pending timer
	/// instead of adding a second one.
	/// </summary>
	public void OnSuperRobotDelay(float time) {
		CancelInvoke("OffSuperRobot");
		Invoke("OffSuperRobot", time);
	}
	public void OffSuperRobot() {
		AManager.super_robot = false;
	}
	public void OnButtonAexit() {
		if (script_nave.GetSmokeShip().isPlaying)
			script_nave.GetSmokeShip().Stop();
	}
	public void OnButtonDexit() {
	}
	
	/// <summary>
	/// PlayOneShot sounds on this object can overlap each other, while the helpers that check
	/// isPlaying never restart a sound still playing.
	/// </summary>
	public void PlayScoreSound() {
		GetComponent<AudioSource>().PlayOneShot(score_clip, 1f);
	}
	public void PlayGlassBreakSound() {
		if (!glass_break.isPlaying)
			glass_break.Play();
	}
	public void PlayExplossionSound() {
		if (!sonido_explosion.isPlaying)
			sonido_explosion.Play();
	}
	public void PlayButtonClickSound() {
		button_click.Play();
	}
	public void PlayElectrocution() {
		GetComponent<AudioSource>().PlayOneShot(sonido_electrocucion, 1f);
	}
	public void PlayAlarm() {
		GetComponent<AudioSource>().PlayOneShot(alarma_sonido, 0.5f);
	}
	public void PlayLockedSound() {
		if (!sonido_puerta_bloqueada.isPlaying)
			sonido_puerta_bloqueada.Play();
	}
	public void StopLockedSound() {
		if (sonido_puerta_bloqueada.isPlaying )
			sonido_puerta_bloqueada.Stop();
	}
	public AudioSource GetMovingDoor() {
		return sonido_abriendo_puerta;
	}
	public void StopOpenDoorSound() {
		if (sonido_abriendo_puerta.isPlaying)
			sonido_abriendo_puerta.Stop();
	}
	public void PlayCheckPointSound() {
		sonido_check_point.Play();
	}
	public void PlayOpenedOrClosesDoor() {
		if (!sonido_puerta_abierta_o_cerrada.isPlaying)
			sonido_puerta_abierta_o_cerrada.Play();
	}
	public void PlayExplosionBoxs() {
		if (!big_wood_break.isPlaying)
			big_wood_break.Play();
	}
	public void PlayLaser() {
		GetComponent<AudioSource>().PlayOneShot(laser_sonido, 1f);
	}
	public void PlayInvisibility() {
		GetComponent<AudioSource>().PlayOneShot(invisibility_sonido, 1f);
	}
	public void PlaySalpicon() {
		GetComponent<AudioSource>().PlayOneShot(salpicon_sonido, 1f);
	}
	public void PlayEsphereSound() {
		GetComponent<AudioSource>().PlayOneShot(sonido_esfera_explosiva, 1f);
	}
	public void PlaySuelo_autodestruible() {
		GetComponent<AudioSource>().PlayOneShot(sonido_suelo_autodestruible, 0.1f);
	}
	/// <summary>
	/// True when the object lies within the given angle, in degrees, of the player's forward
	/// direction, for example 30 gives a 60-degree cone. A null object gives false.
	/// </summary>
	public bool MirandoObjeto(GameObject objeto, float angle) {
		return (objeto != null && Vector3.Angle(AManager.player.transform.forward, objeto.transform.position - AManager.player.transform.position) < angle);
	}
	/// <summary>
	/// Counts a collected point sphere in AManager and refreshes the "collected/total" text, for
	/// example "3/12".
	/// </summary>
	public void SumarEsfera() {
		AManager.puntos_nivel_actuales++;
		score_3d_esferas.text = string.Empty + AManager.puntos_nivel_actuales + "/" + puntos_nivel_total;
	}
	public int GetObjetosSaludTotal() {
		return objetos_salud_nivel_total;
	}
	public int GetPuntosNivelTotal() {
		return puntos_nivel_total;
	}
	/// <summary>
	/// Lets other code raise the point total at runtime. The "0/n" text set in Start is refreshed
	/// only on the next SumarEsfera.
	/// </summary>
	public void AddPuntosNivelTotal(int cant) {
		puntos_nivel_total += cant;
	}
	public AudioSource GetSonidoElevador() {
		return sonido_elevador;
	}
	public int GetMin() {
		return min;
	}
	public int GetSeg() {
		return seg;
	}
	/// <summary>
	/// Changes only the local clock fields. CountDown copies them to AManager on its next tick.
	/// </summary>
	public void AddSeg(int cant) {
		// Overflow subtracts 60. For example, 50 + 15 gives 1 minute and 5 seconds.
		if (seg + cant == 60) {
			seg = 0;
			min++;
		} else if (seg + cant < 60) {
			seg += cant;
		} else {
			seg = (seg + cant) - 60;
			min++;
		}
	}
	/// <summary>
	/// Replaces a tracked crumbling floor with a fresh prefab copy at the same position and
	/// rotation. The copy is tracked in its place, so it can be restored again later. The old
	/// object is not destroyed here.
	/// </summary>
	public void RestaurarSueloAutodestruible(GameObject plataforma) {
		if (suelos_destruibles.Contains(plataforma)) {
			suelos_destruibles.Remove(plataforma);
			suelos_destruibles.Add((GameObject)Instantiate(suelo_autodestruible_prefab, plataforma.transform.position, plataforma.transform.rotation));
		}
	}
	/// <summary>
	/// True while the upright turn started on leaving ball form is still running.
	/// </summary>
	public bool IsBotInUpperPosition() {
		return restaurar_rot;
	}
	public void SetRestRot(Quaternion rot) {
		rest_rot = Quaternion.Euler(0, 0, 0);
	}
	public Color GetColorSuperRobot() {
		return color_super_robot;
	}
	public void DeletePlayerPrefs() {
		PlayerPrefs.DeleteAll();
	}
	/// <summary>
	/// Returns the source whose clip name matches, and is used in Start to bind the glass,
	/// explosion and wood sounds.
	/// </summary>
	public AudioSource GetAudioSourceByName(GameObject obj, string name) {
		Component[] components = obj.GetComponents(typeof(AudioSource));
		foreach (AudioSource audio in components) {
			// A source with no clip is skipped. This returns the first one whose clip name matches,
			// or null.
			if (audio.clip && audio.clip.name == name)
				return audio;
		}
		return null;
	}
	/// <summary>
	/// Saves the menu x only in the menu scene and only when it lies strictly between -13 and 118,
	/// so a fall outside that range is never restored on the next start.
	/// </summary>
	public void SavePrefs() {
		if (in_menu) {
			if (player.transform.position.x > -13)
				if (player.transform.position.x < 118) {
					PlayerPrefs.SetFloat(GAME_PREFS_LAST_POS_MENU_X, player.transform.position.x);
					PlayerPrefs.Save();
				}
		}
	}
	public void OnApplicationQuit() {
		SavePrefs();
	}
	/// <summary>
	/// Saving on pause as well as on quit keeps the menu position when the app is suspended and
	/// never resumed.
	/// </summary>
	public void OnApplicationPause(bool pauseStatus) {
		SavePrefs();
	}
}
