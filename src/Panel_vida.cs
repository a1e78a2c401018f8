/*
 * Draws the in-level HUD at the bottom centre of the screen: a background, the superbot charge
 * bar, an energy texture, lives, a pause button and a mm:ss timer, all read from AManager's static
 * state. Update recomputes the layout from the screen size each frame, slides the panel off the
 * bottom while play is halted, and polls mouse or touch on the pause rect to call
 * Main.OnEscape(true). OnGUI draws with the positions and pressed flags that Update stored, and it
 * sets up the shared GUIStyle again before each label.
 */
using UnityEngine;

[System.Serializable]
public class Panel_vida : MonoBehaviour
{
	/// PUBLIC VARIABLES
	[Header(@"
DEPURADOR GUI-TEXT")]
	public GUIText depurador;

	[Header("BARRAS")]
	public Texture[] barras_vida;
	public Texture barra_energia;
	public Texture fondo_panel;
	
	private bool draw;
	private GUIText vida_text;
	
	[Header(@"
FUENTES DE LOS NÚMEROS")]
	public Font life_font;
	public Font watch_font;
	
	[Header(@"
GUI-STYLE:
Modifica los colores de la fuente en valor alfa.
Puedes modificar al final del código,
en la parte OnGUI().")]
	public GUIStyle style;
	
	[Header(@"
SPRITES DE LOS BOTONES")]
	public Texture back_on;
	public Texture back_off;
	
	
	
	/// POSICIÓN DEL PANEL
	private Vector2 pos_panel;
	
	/// RECTÁNGULOS DE LOS BOTONES
	private Rect[] rects_buttons;
	
	/// AUXILIARES PARA DETERMINAR SI ESTÁN PRESIONADOS LOS BOTONES
	private bool[] pressed_buttons;
	
	/// INSTANCIA DE: SmoothFollowCustom
	private SmoothFollowCustom follow;
	
	/// TAMAÑO DE LOS BOTONES
	private float size_button;
	
	/// CARGAR BARRA?
	private bool cargar_barra;
	
	/// ALTURA DE APARICIÓN DEL PANEL
	private float altura_panel;
	
	/// TAMAÑO DE LA BARRA DE ENERGÍA
	private Vector2 energy_size;
	
	/// TAMAÑO DEL PANEL FRONTAL
	private Vector2 size_panel;
	
	/// COLOR DEFAULT DE LA FUENTE
	private Color default_color;
	
	// Use this for initialization
	public virtual void Start ()
	{
		// Cached before OnGUI recolours the style, so the timer can turn red and later go back to
		// this colour.
		default_color = this.style.normal.textColor;
		
		rects_buttons = new Rect[2];
		pressed_buttons = new bool[2];
		
		follow = (SmoothFollowCustom)Camera.main.GetComponent<Camera>().transform.GetComponent("SmoothFollowCustom");
		
		cargar_barra = Application.loadedLevelName != "Menu";
	}
	
	public Panel_vida()
	{
		size_button = 50;
	}
	
	// Update is called once per frame
	public virtual void Update ()
	{

		// Screen.width is an int, so this is integer division: a width of 1280 gives 426.
		size_panel.x = Screen.width/3;
		
		size_panel.y = this.GetScaledHeight(this.barras_vida[0].width, this.barras_vida[0].height, size_panel.x);
		
		// Eases toward 0 while jugar is set, the pause, completion, game-over and loading flags
		// are clear and time scale is 1. Otherwise it eases toward the panel height, which pushes
		// the panel off screen.
		altura_panel = Vector3.Slerp(new Vector3(0, altura_panel, 0), new Vector3(0, AManager.jugar && !AManager.pausa && !AManager.nivel_completado && !AManager.game_over && !AManager.cargando_nivel && !AManager.cargando && Time.timeScale == 1 ? 0 : size_panel.y, 0), 6 * Time.deltaTime).y;
		
		energy_size = new Vector2(size_panel.x, size_panel.y/2);
		
		pos_panel.x = Screen.width/2 - size_panel.x/2;
		// Adding altura_panel lowers the panel in GUI coordinates; at the full height the panel
		// sits just below the bottom edge.
		pos_panel.y = (Screen.height - size_panel.y) + altura_panel;
		
		AManager.max_barra_superbot = size_panel.x/2.7f;
		
		this.rects_buttons[0] = new Rect(pos_panel.x, pos_panel.y, 50, 50);
		// Rebuilt each frame so the pause button follows the sliding panel; on a 1300-wide screen
		// it is 100 pixels square at x ≈ 433 + 433/1.4 ≈ 742.
		this.rects_buttons[1] = new Rect(size_panel.x + (size_panel.x/1.4f), pos_panel.y + size_panel.y/2.5f, Screen.width/13, Screen.width/13);
		
		// The else below pairs with the inner TestingInEditor check, so touch input is read only
		// at time scale 1 outside editor testing.
		if(Time.timeScale == 1)
			if(AManager.TestingInEditor())
			{
				/// Posición del centro del mouse.
				Vector2 mouse_position = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
				
				/// Pausa
				if(this.rects_buttons[1].Contains(mouse_position))
				{
					if(Input.GetMouseButton(0))
						this.pressed_buttons[1] = true;

					// A new press pauses once through Main.OnEscape(true); holding keeps the flag
					// set so OnGUI draws back_on.
					if(Input.GetMouseButtonDown(0))
					{
						this.pressed_buttons[1] = true;

						Main script = (Main)GameObject.Find("Script").GetComponent("Main");
						script.OnEscape(true);
					}
						
					else if(Input.GetMouseButtonUp(0))
						this.pressed_buttons[1] = false;
				}
				
				else
					this.pressed_buttons[1] = false;
			}
		
		else
		{
			for (int i = 0; i < Input.touchCount; i++) 
			{
				Touch touch_i = Input.GetTouch(i);
				
				/// Posición del toque.
				Vector2 touch_position = touch_i.position;
				// Touch y counts from the bottom; flipping it matches GUI coordinates.
				touch_position = new Vector2(touch_position.x, Screen.height - touch_position.y);
				
				/// Pausa
				if(this.rects_buttons[1].Contains(touch_position))
				{
					if(touch_i.phase == TouchPhase.Began)
					{
						this.pressed_buttons[1] = true;

						Main script = (Main)GameObject.Find("Script").GetComponent("Main");
						script.OnEscape(true);
					}
						
					else if(touch_i.phase == TouchPhase.Ended ||
							touch_i.phase == TouchPhase.Canceled)
						this.pressed_buttons[1] = false;
				}
				
				else
					this.pressed_buttons[1] = false;
			}

			if(Input.touchCount == 0)
			{
				this.pressed_buttons[0] = false;
				this.pressed_buttons[1] = false;
			}
		}
	}
	
	public virtual void OnGUI ()
	{


		// False once the panel has slid fully off screen, or while time is scaled or loading.
		bool panel_visible = this.altura_panel < this.size_panel.y && Time.timeScale == 1 && !AManager.cargando_nivel && !AManager.cargando;

		if(Application.loadedLevelName.StartsWith("Level"))
		{
		if(panel_visible)
		{
			/// Dibuja fondo de panel.
			GUI.DrawTexture(new Rect(this.pos_panel.x, this.pos_panel.y, this.size_panel.x, this.size_panel.y), this.fondo_panel);
			
			/// Dibuja la carga de la capacidad superbot.
			if(this.cargar_barra)
				GUI.DrawTexture(new Rect(this.pos_panel.x + (this.size_panel.x/3), this.pos_panel.y + this.energy_size.y, AManager.carga_super_robot, this.energy_size.y), this.barra_energia);
		
			/// Dibuja el panel delantero.
			GUI.DrawTexture(new Rect(this.pos_panel.x, this.pos_panel.y, this.size_panel.x, this.size_panel.y), this.barras_vida[AManager.energia - 1]);
			
			/// Dibuja los números de las vidas.
			this.style.font = this.life_font;
			this.style.fontSize = (int)(this.size_panel.x/4.5f);
			// Reset because the timer may have left the shared style red on the previous frame.
			this.style.normal.textColor = this.default_color;
			
			GUI.Label(new Rect(this.pos_panel.x + this.size_panel.x/20,
							  this.pos_panel.y + this.size_panel.y/2,
							  this.size_panel.x/4, this.size_panel.y/4),
							  string.Empty + (AManager.vida - 1), this.style);
			
			/// Dibuja el background del botón de pausa.
			GUI.DrawTexture(this.rects_buttons[1], !this.pressed_buttons[1] ? this.back_off : this.back_on);
			
			/// Dibuja la hora.
			this.style.font = this.watch_font;
			this.style.fontSize = (int)(this.size_panel.x/7.5f);
			
			int s = AManager.seg, m = AManager.min;
			
			// Zero-pads both fields: m = 3 and s = 7 give "03:07".
			string time = string.Empty + (m <= 9 ? "0" + m : m + "") + ":" + (s <= 9 ? "0" + s : s + "");
			
			// Red only when both fields are low, from 00:00 to 00:09.
			if(m < 1 && s < 10)
				this.style.normal.textColor = Color.red;
				
			else
				this.style.normal.textColor = this.default_color;
			
			GUI.Label(new Rect(Screen.width/2 - size_panel.x/2,
							   this.pos_panel.y - (this.size_panel.y/5),
							   this.size_panel.x, this.size_panel.y), time, this.style);

		}
		}
	}

	public virtual float GetScaledHeight(float original_w, float original_h, float current_w)
	{
		// Divides by the aspect ratio: a 300x100 texture at width 426 gives 142.
		return current_w/(original_w/original_h);
	}
	
	public virtual float GetScaledWidth(float original_w, float original_h, float current_h)
	{
		float m_result_aspect = original_w/original_h;
		return current_h*m_result_aspect;
	}
	
	public virtual void Main ()
	{
	}

}
