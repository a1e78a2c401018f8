/*
 * Star display for level results and menu doors. It fades GUITexture panels in and out, swaps in
 * the completed-star texture for stars earned, and on the menu reads each door's saved star count
 * from PlayerPrefs to colour that door's star meshes.
 */
using UnityEngine;

public class Estrellas : MonoBehaviour {
	public Texture estrella_completada;
	
	public static string GAME_PREFS_ENABLED_SCENE="Puerta";
	/// <summary>
	/// PlayerPrefs key prefix; a level number is appended, as in Scene_stars1.
	/// </summary>
	public static string GAME_PREFS_STARS_SCENE="Scene_stars";


	private GameObject[] stars;

	public Material material_estrella_llena_menu;
	private GameObject star_left;
	private GameObject star_center;
	private GameObject star_right;
	
	public GUISkin dialog_skin;//Gui Dialog skyn
	public GUISkin gui_button_skin;

	//TEXTURES
	public Texture texture_dialog_stars;
	public Texture hueco_estrella;
	public Texture estrella_vacia=null; //default for block not acquired
	public Texture estrella_llena=null; //default for not used
	public Texture restart_icon;
	public Texture menu_icon;
	public Texture siguiente_icon;

	private float alpha_stars=0.0f;

	private int current_level;

	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void CargandoMenu(){
		Application.LoadLevel("Menu");
	}

		

	public void FadeAlphaGui(GameObject gui, bool alpha_on, float speed){
		if(alpha_on){
				// Fading in raises alpha by speed per second until it reaches 2, then sets
				// AManager.estrellas_mostradas; it never clamps, so the last step may overshoot.
				if(gui.GetComponent<GUITexture>().color.a<2){
					float alpha= gui.GetComponent<GUITexture>().color.a+speed*Time.deltaTime;
					
					Color colorTemp = gui.GetComponent<GUITexture>().color;
					colorTemp.a = alpha;
					gui.GetComponent<GUITexture>().color = colorTemp;

				}else{	
					AManager.estrellas_mostradas=true;
				}
		}else{
			if(gui.GetComponent<GUITexture>().color.a>-2){
				// Fading out ignores speed and always drops at 0.1 per second, down to -2.
				float alpha= gui.GetComponent<GUITexture>().color.a-0.1f*Time.deltaTime;
				
				Color colorTemp = gui.GetComponent<GUITexture>().color;
				colorTemp.a = alpha;
				
				gui.GetComponent<GUITexture>().color = colorTemp;
			}
		}
	}

	public void ActiveObjectsStarsPanel(){
		// The first estrellas_completadas entries get the completed texture; the rest keep theirs.
		// The count must not exceed the array length.
		for(int i=0;i<AManager.estrellas_completadas;i++){
			stars[i].GetComponent<GUITexture>().texture=estrella_completada;

		}
		foreach(GameObject gui in stars){
			FadeAlphaGui(gui, true, 0.5f);
		}
	}

	public void FillStarsDoorsLevels(){
		int total_puertas=GameObject.FindGameObjectsWithTag("Puerta_menu").Length;
		// Doors are numbered from 1, so with 3 doors tagged Puerta_menu the keys read are
		// Scene_stars1 to Scene_stars3, each defaulting to 0.
		for(int i=1;i<total_puertas+1;i++){
			int estrellas_hechas=PlayerPrefs.GetInt(GAME_PREFS_STARS_SCENE+i,0);
			Debug.Log("estrellas conseguidas "+GAME_PREFS_STARS_SCENE+i+": "+estrellas_hechas);
			GameObject puerta=GameObject.Find("Puerta"+i);
			if(estrellas_hechas>0){
				foreach(Transform child in puerta.transform){
					if(child.transform.tag=="Estrellas_menu"){

						// At 3 stars the tagged child itself is recoloured; 1 or 2 stars recolour
						// named children found under the door; any other count changes nothing.
						if(estrellas_hechas==3){
							child.GetComponent<Renderer>().material=material_estrella_llena_menu;
						}else if(estrellas_hechas==1) {
							AManager.GetChildByName(puerta.transform, "Fondo_estrella_0").GetComponent<Renderer>().material=material_estrella_llena_menu;
						}else if(estrellas_hechas==2) {
							AManager.GetChildByName(puerta.transform, "Fondo_estrella_0").GetComponent<Renderer>().material=material_estrella_llena_menu;
							AManager.GetChildByName(puerta.transform, "Fondo_estrella_1").GetComponent<Renderer>().material=material_estrella_llena_menu;
						}
						

					}
				}
			}
		}
		
	}
}
