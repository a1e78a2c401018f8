using UnityEngine;
using System.Collections;


public class SplashScreen : MonoBehaviour{

	private bool mostrando_mensaje = false;
	private string[] mensajes;
	private int indice = 0;
	public GUIText mensaje;
	public GameObject robotin;
	private bool girado = false;
	
	//fondo negro que sale antes de cargar la siguiente escena
	public Texture fondo_negro;
	private float alpha_fondo = 0.0f;
	
	//botón para iniciar el juego
	private float alpha_play = 0.0f;
	private bool startMenu = false;
	
	//texturas de estado del botón play
	public Texture play_off;
	public Texture play_on;
	private Texture play_actual;
	
	//reloj de arena de cargando
	public Texture fondo_reloj;
	public Texture frontal_reloj;
	
	//tiempo que se tarda en enfocar el escudo antes de ponerse
	//en el level1
	private float time_camera = 0.2f;
	
	//posición de la cámara cuando se ha pulsado en ronkie
	private Vector3 camara_escudo;
	private bool enfocar_escudo = false;
	
	private bool invocando = false;
	
	//posición del escudo en la cámara intro
	public GameObject escudo;
	
	//mejorar la velocidad en el móvil
	private float speed_scale = 1.0f;
	private Vector3 velocity = Vector3.zero;
	
	//posición en la que está la cámara en el menu intro
	private float posZPressed;
	
	//texto con el título en el menú
	public GameObject letras;
	
	//si se debe mover las letras hacia atrás
	private bool acercar = false;
	
	//material del boton del play
	public Material material_play;
	
	public void Start(){
		//el boton del play empieza en rojo realzandolo
		material_play.color = Color.red;
		//vector donde está lea cámara enfocando a ronkie en la parte del escudo
		camara_escudo = new Vector3(0,2.366772f,10.27772f);
		
		play_actual = play_off;
		mensajes = new string[3];
		
		mensajes[0] = "Corre";
		mensajes[1] = "esquiva";
		mensajes[2] = "salta";
		
		robotin = GameObject.FindGameObjectWithTag ("Player");
	}	
	
	public void Update () {
		if(Input.GetKeyDown(KeyCode.Escape)){
	        Application.Quit();
	    }
		
		//hace que las letras se alejen hacia atrás
		if(acercar){
			var letras_pos = letras.transform.position;
			letras_pos.z = Vector3.Slerp(letras.transform.position , new Vector3(letras.transform.position.x , letras.transform.position.y , letras.transform.position.z-20) , 0.5f * Time.deltaTime).z;
			letras.transform.position = letras_pos;
		}
		
		//una vez pulsado el botón de play se muestra el fondo negro
		if(startMenu){
			// The black overlay alpha rises to 2, past full opacity, which acts as a wait of about
			// 0.67 seconds before loading starts.
			if(alpha_fondo < 2){
				alpha_fondo += 3 * Time.deltaTime;
			}else if(!AManager.cargando){
				AManager.cargando = true;
				// The name must match the CargandoMenu method exactly, or Invoke does nothing.
				Invoke("CargandoMenu",0.5f);
			}
		}

       if((AManager.TestingInEditor())){
			if(Input.GetMouseButtonDown(0)) StartCoroutine(DetectarToque(Input.mousePosition));
		}else if(AManager.IsMobile()){
          	for(var i=0; i<Input.touchCount; ++i){  
    			Touch toque = Input.GetTouch(i);
    			if(toque.phase == TouchPhase.Began) StartCoroutine(DetectarToque(toque.position));
      		}
      	}
	}

	public void OnGUI(){
		var colorF = GUI.color;
    	// This alpha also carries over to the hourglass drawn just after.
    	colorF.a = alpha_fondo;
    	GUI.color = colorF;
    	
		//fondo negro antes de cargar la escena
		if(startMenu) GUI.DrawTexture(new Rect(0,0,Screen.width , Screen.height),fondo_negro);
		
		//reloj de arena que sale al cargar el siguiente nivel
		if(AManager.cargando){
			float size = Screen.height/4;
			
			GUI.DrawTexture(new Rect((Screen.width / 2) - size/2 , (Screen.height / 2) - size/2 , size , size),fondo_reloj);
	
	  		// Rotating the GUI matrix about the centre affects everything drawn after it in this
	  		// OnGUI call, the play button included.
	  		GUIUtility.RotateAroundPivot (AManager.rotation_reloj, new Vector2 (Screen.width/2 , Screen.height/2));
        	
        	GUI.DrawTexture(new Rect((Screen.width / 2) - size/2 , (Screen.height / 2) - size/2 , size , size),frontal_reloj);
		}
		
		//el botón de play se pone transparente
		GUI.backgroundColor = Color.clear;
		
		var colorP = GUI.color;
    	colorP.a = alpha_play;
    	GUI.color = colorP;
		if(GUI.Button(new Rect((Screen.width / 2) - (80 / 2), (Screen.height / 2) - (80 / 2), 80, 80) , play_actual)){
			// The button only reacts once alpha_play is above 1; nothing shown here raises
			// alpha_play from 0.
			if(alpha_play > 1){
				enfocar_escudo = true;
				play_actual = play_on;
			}
		}
	}
	
	//se comprueba si se ha tocado  el botón de play en el menu de la intro
	public IEnumerator DetectarToque(Vector3 pos){
		RaycastHit hit;

		var ray = Camera.main.ScreenPointToRay(pos);
        if (Physics.Raycast (ray, out hit) && hit.transform.name.StartsWith("Boton_play")) {
        	material_play.color = Color.green;
        	acercar = true;
			// Half a second of delay lets the green press colour and the title moving back show
			// before the fade.
			yield return new WaitForSeconds (0.5f);
			startMenu = true;
        }
	}
	
	//después de invocar la función carga el menú
	public void CargarMenu(){
		startMenu = true;
	}
	
	public void CargandoMenu(){
		Application.LoadLevel ("Menu");
	}

	//muestra un mensaje en el splashscreen una vez pulsado en el robotin
	public void MostrarMensaje(){
		mostrando_mensaje = true;
		mensaje.enabled = true;
		
		// After the three messages are used the text stays on the last one.
		if( indice < mensajes.Length ){
			mensaje.text = mensajes[indice];
			indice++;
		}
	}
}
