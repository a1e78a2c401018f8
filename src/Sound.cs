using UnityEngine;

public class Sound : MonoBehaviour {

	//configuración de los sonidos
	private bool sound = false;
	private string sound_temp = "SOUND_ON";
	public Texture sound_on_texture;
	public Texture sound_off_texture;
	private Texture sound_temp_texture;
	
	public static string GAME_PREFS_SOUND = "Game_PelteLix_Robotin_State_Sound";
	
	//valores para indicar si están activados los sonidos
	public static string sound_on = "SOUND_ON";
	public static string sound_off = "SOUND_OFF";
	
	//para saber si se está en el menú
	private bool menu = false;
	
	private GameObject script;
	
	private Rect button_sound_rect;
	private int s_button = 80;
	
	private bool iphone = false;
	private bool wp8 = false;

	public void Awake () {
		//si no esta guardado un valor de forma estática
		if(PlayerPrefs.GetString(GAME_PREFS_SOUND , "True") == "True"){
			sound = true;
		}else{
			sound = false;
		}
		
		ActivarDesactivarSonidos(sound);
	}

	public void Start () {
		script = GameObject.Find("Script");
		
		
		script = null;
		//comprueba si se está jugando en un smartphone/tablet
		wp8 = Application.platform.Equals(RuntimePlatform.WP8Player);
		iphone = Application.platform.Equals(RuntimePlatform.IPhonePlayer);
	}
	
	public void Update () {
		s_button = Screen.height/6;
		button_sound_rect = new Rect(Screen.width - s_button , 0 , s_button , s_button);
	
		// This condition is true on every platform because it cannot be both iPhone and WP8 at
		// once.
		if(!iphone || !wp8){
			if (Input.GetKeyDown (KeyCode.Menu)){
				menu = !menu;
			}
		}
		
		//INPUTS PARA CONTROLAR LOS EVENTOS DEL JUEGO
		
		//si no se está jugando en el editor los eventos se capturan
		//de forma táctil
		if(!Application.platform.Equals(RuntimePlatform.WindowsEditor) && !Application.platform.Equals(RuntimePlatform.OSXEditor)){
			if(Input.touchCount > 0){
				for (var i = 0; i < Input.touchCount; ++i) {
					var touch = Input.GetTouch(i);
					var pos = touch.position;
					pos.y =  Screen.height - pos.y;
					
					// Only the Began phase toggles, so holding a finger on the button switches
					// sound once.
					if(button_sound_rect.Contains(pos) && touch.phase == TouchPhase.Began ){
						ActivarDesactivarSonidos(!sound);
						
						// The bool is written as "True" or "False", matching the "True" check in
						// Awake.
						PlayerPrefs.SetString(GAME_PREFS_SOUND , "" + sound);
						PlayerPrefs.Save();
					}
				}
			}
		}
	}
	
	public void OnGUI () {
		GUI.skin.button.normal.background = null ;
		GUI.skin.button.hover.background = null ;
		GUI.skin.button.active.background  = null ;
		
		//sólo si se está en el editor se captura el evento por botón
		if(Application.platform.Equals(RuntimePlatform.WindowsEditor) || Application.platform.Equals(RuntimePlatform.OSXEditor)){
			//BOTÓN PARA ACTIVAR O DESACTIVAR SONIDO
			if (GUI.Button(button_sound_rect , sound_temp_texture)){
				ActivarDesactivarSonidos(!sound);
				
				PlayerPrefs.SetString(GAME_PREFS_SOUND , "" + sound);
				PlayerPrefs.Save();
			}
		}else{
			GUI.DrawTexture(button_sound_rect, sound_temp_texture);
		}
	}
	
	public void ActivarDesactivarSonidos(bool activar){
		sound = activar;
		
		sound_temp_texture = sound ? sound_on_texture : sound_off_texture;
		
		// Muting goes through the global listener volume, which covers every audio source.
		AudioListener.volume = activar ? 1 : 0;
		
		//guarda el valor de forma estática
		PlayerPrefs.SetString(GAME_PREFS_SOUND , "" + sound);
		PlayerPrefs.Save();
	}
	
	public bool IsSoundOn(){
		return sound;
	}
	
	//devuelve el rectángulo que ocupa el botón del sonido
	public Rect GetButtonSoundRect(){
		return button_sound_rect;
	}
}
