/*
 * Drives the player character in a Unity scene. Unity calls its Start, Update and physics
 * callbacks, and each collision or trigger handler checks the other object's tag or name to change
 * camera framing, player state, scores or level objects. Most game state lives in static AManager
 * fields, which these handlers read and write so other scripts see the same flags: hit,
 * invisibility, checkpoint, cinematic and ramp. Sounds, energy and lives go through the Main
 * component on the object named "Script". That component is looked up each time and held in
 * script_main only for the length of one handler. OnEndLevel runs at the level-end trigger, whose
 * collider is disabled first, and writes unlock and star results to PlayerPrefs.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class Player : MonoBehaviour
{
	private GUIText depurador;
    private Main script_main;
    private Puerta script_puerta;
    /// <summary>
    /// Prefix of the PlayerPrefs key that unlocks a level. OnEndLevel appends the next level
    /// number, so finishing level 7 writes "Puerta" + 8.
    /// </summary>
    public static string GAME_PREFS_ENABLED_SCENE = "Puerta";
    /// <summary>
    /// Prefix of the PlayerPrefs key that holds the best star count for a level, suffixed with the
    /// level number.
    /// </summary>
    public static string GAME_PREFS_STARS_SCENE = "Scene_stars";
    private int parpadeos_alpha_player;
    private int max_parpadeos_alpha_player = 16;
    private Shader shader_opaco;
    private Shader shader_transparente;
    /// <summary>
    /// Body materials that Update tints each frame. Start fills them and skips the joint and
    /// hand-cut materials, so those keep their own colour.
    /// </summary>
    private Material[] materiales_player;
    private Renderer renderer_player;
    private Color color_super_robot;
    /// <summary>
    /// Camera height and distance used on ordinary floor while the obstacle camera allows it. The
    /// distance is cast to int when passed, so 7f becomes 7.
    /// </summary>
    private float altura_suelo = 3f;
    private float distance_suelo = 7f;
    /// <summary>
    /// Rotation damping given to the camera on pipes and floors; its value comes from the
    /// inspector.
    /// </summary>
    public float rotationDampingCamera;
    public float alturaTuberiaCamara = 5f;
    
    public virtual void Start()
    {
    	// Outside the menu and editor testing, the player starts at (0,2,-3). The if governs only
    	// this assignment, so the shader lookups below run in every scene.
    	if(Application.loadedLevelName != "Menu" && !AManager.TestingInEditor())
        	transform.position = new Vector3(0,2,-3);
           // Both shaders are cached so SetTransparentMaterials can swap between them when
           // invisibility starts and ends.
           shader_opaco = Shader.Find ("Mobile/Vertex Colored");
        shader_transparente = Shader.Find ("Transparent/Diffuse");
        if(Application.loadedLevelName.StartsWith("Level"))
        {
            
            // The array has four slots. i counts only the materials that are kept, so kept
            // materials are packed from index 0 in renderer order.
            this.materiales_player = new Material[4];
            this.renderer_player = AManager.GetChildByName (this.transform, "Cube").GetComponent<Renderer>();
            int i = 0;
            foreach( Material material in this.renderer_player.materials)
            {
                if(!material.name.StartsWith("Articulaciones_robotin") && !material.name.StartsWith("Cortes_manos_robotin"))
                {
                    this.materiales_player[i] = material;                        
                    i++;
                }
            }
            // The super-robot tint is read once here. script_main is then cleared, as every
            // handler does, so the field never holds Main between calls.
            this.script_main = (Main) GameObject.Find("Script").GetComponent (typeof(Main));
            this.color_super_robot = this.script_main.GetColorSuperRobot();
            this.script_main = null;
            // Level7 starts with a farther camera: height 10, no rotation damping, distance 15.
            if(Application.loadedLevelName == "Level7")
                this.SetCameraFollow(true,10,true,0,true,15);
            
            // Collisions are ignored with every object tagged Pared_nave that exists at start.
            // Walls with that tag met later are handled in OnCollisionEnter.
            GameObject[] walls = GameObject.FindGameObjectsWithTag("Pared_nave");
            foreach(GameObject wall in walls)
                Physics.IgnoreCollision(this.transform.GetComponent<Collider>(),wall.transform.GetComponent<Collider>());
            
        }
    }
    
    public virtual void Update()
    {
    	// Rotation is frozen except while the animator's base layer is in the Bola state, so the
    	// player rolls only as a ball.
    	if(this.GetComponent<Rigidbody>())
        	this.GetComponent<Rigidbody>().freezeRotation = !((Animator)this.GetComponent(typeof(Animator))).GetCurrentAnimatorStateInfo(0).IsName("Base Layer.Bola");
    	if(!((Animator)this.GetComponent(typeof(Animator))).GetCurrentAnimatorStateInfo(0).IsName("Base Layer.Bola"))
        {
            // Outside ball state the quaternion's x and z parts are zeroed. This leaves rotation
            // about the vertical axis, so the character stays upright even if physics tipped it.
            Quaternion temp;
            temp = this.transform.rotation;
            temp.x=0;
            this.transform.rotation = temp;
            
            temp = this.transform.rotation;
            temp.z=0;
            this.transform.rotation = temp;
        }
        if(Application.loadedLevelName.StartsWith("Level")){
            // Alpha is 1 normally and 0.08 while invisible, so the tint below also carries the
            // invisibility fade.
            float alpha = !AManager.player_invisible?1:0.08f;
            // The tint is chosen in order: a hit shows red, otherwise the super-robot colour,
            // otherwise white. The colour is eased in, not set at once.
            if(AManager.golpe)//golpe recibido
                this.ChangePlayerColor(new Color(Color.red.r,Color.red.g,Color.red.b,alpha));
            else if (AManager.super_robot) //si recibel el bote del super robot
                this.ChangePlayerColor(new Color(color_super_robot.r,color_super_robot.g,color_super_robot.b,alpha));
            else
                this.ChangePlayerColor(new Color(Color.white.r,Color.white.g,Color.white.b,alpha));                
        }
    }
    
    /// <summary>
    /// Each call moves every stored material a fraction Time.deltaTime*4 of the way toward color.
    /// At 60 frames per second that is about 0.067 of the remaining gap per frame, so a change
    /// settles within about a second.
    /// </summary>
    public virtual void ChangePlayerColor(Color color)
    {
        foreach( Material material in this.materiales_player )
        {           
            material.color = Color.Lerp(material.color,color,Time.deltaTime * 4);
        }
    }
    
    /// <summary>
    /// Returning IEnumerator lets Unity run this collision message as a coroutine. The explosive
    /// and self-destroying floor branches can therefore wait before acting; the other branches
    /// finish without yielding.
    /// </summary>
    public virtual IEnumerator OnCollisionEnter(Collision collision)
    {
        if (collision.transform.tag == "Tuberia") {
            this.SetCameraFollow (true, this.alturaTuberiaCamara, true, this.rotationDampingCamera, false, 0);
        } else if (collision.transform.tag == "Suelo_ascensor") {
        //nada
        } else if (collision.transform.tag == "Suelo" || collision.transform.tag == "Baul") {
            if (AManager.subir_camara_obstaculo && Application.loadedLevelName != "Level7" && Application.loadedLevelName != "Menu") {
                // Floor contact restores the standard floor framing only while the obstacle camera
                // is allowed, and not in Level7 or the menu.
                this.SetCameraFollow(true, this.altura_suelo, true, this.rotationDampingCamera, true, (int)this.distance_suelo);
            }
                   
        } else if (collision.transform.tag == "Plataforma_inestable" || collision.transform.tag == "Big_navy") {
            // Unstable platforms are told the player is on them; OnCollisionExit sends the
            // matching SetPlayerOut.
            if(collision.transform.tag == "Plataforma_inestable"){
                Plataforma_inestable script_platform = (Plataforma_inestable) collision.transform.GetComponent(typeof(Plataforma_inestable));
                script_platform.SetPlayerIn();
            }
            this.SetCameraFollow(true,10,true,0,true,15);
        } else if (collision.transform.tag == "Plataforma_aerea") {
            // Parenting to the aerial platform makes the player ride along with it;
            // OnCollisionExit clears the parent.
            this.transform.parent = collision.transform;
            this.SetCameraFollow(true,10,true,0,true,10);
        } else if (collision.transform.tag == "Esfera_explosiva") {
            Physics.IgnoreCollision(this.transform.GetComponent<Collider>(), collision.transform.GetComponent<Collider>());
        } else if (collision.transform.tag == "Caja") {
            Caja script_caja = (Caja) collision.transform.GetComponent(typeof(Caja));
            // Stores the id that the box reports for the unstable platform under it.
            // OnCollisionStay refreshes it every step, and leaving a Caja resets it to -1.
            AManager.id_objeto_plataforma_inestable = script_caja.IdSobrePlataformaInestable();
        } else if (collision.transform.tag == "Caja_metal") {
            Caja script_caja = (Caja) collision.transform.GetComponent(typeof(Caja));
            AManager.id_objeto_plataforma_inestable = script_caja.IdSobrePlataformaInestable();
        } else if (collision.transform.tag == "Caja_salto") {            
            Caja_salto script_caja_salto = (Caja_salto) collision.gameObject.GetComponent(typeof(Caja_salto));
            Vector3 vectorCaja = script_caja_salto.GetPlataformaVisible().transform.localPosition;
            // Landing lowers the box's visible platform to a fixed local height, and
            // OnCollisionExit sets it to a higher fixed height. This gives a press-and-release
            // movement, and both events try to jump.
            vectorCaja.y = 0.5845947f;
            script_caja_salto.GetPlataformaVisible().transform.localPosition = vectorCaja;
            Debug.Log("In jumping box");
            // No jump in ball state; Saltar also checks the grounded and cinematic flags.
            if(!((Animator)this.GetComponent(typeof(Animator))).GetCurrentAnimatorStateInfo(0).IsName("Base Layer.Bola"))
                this.Saltar();
        } else if (collision.transform.tag == "Suelo_explosionable"){
            // Changes height to 10 only; rotation and distance stay as they are.
            this.SetCameraFollow(true,10,false,0,false,0);
            Tocado script_tocado = (Tocado)collision.transform.GetComponent(typeof(Tocado));
            if(script_tocado)
                script_tocado.SetTocada(true);
            // The floor piece is destroyed after 1.5 seconds, even if the player has left it by
            // then.
            yield return new WaitForSeconds(1.5f);
            this.DestruirPlataforma(collision);
        } else if (collision.transform.tag == "Suelo_autodestruible") {
            // The settings and the Tocado marker live on the parent of the touched piece, so the
            // piece must still have its parent at this point.
            Suelo_autodestruible script_suelo_auto = (Suelo_autodestruible) collision.transform.parent.transform.GetComponent("Suelo_autodestruible");
            if(script_suelo_auto.alejar_camara){
                this.SetCameraFollow(true,15,true,0,true,15);
            }
            Trozo_suelo_auto_destruible script_trozo = (Trozo_suelo_auto_destruible)collision.transform.GetComponent(typeof(Trozo_suelo_auto_destruible));
            this.script_main = (Main) GameObject.Find("Script").GetComponent (typeof(Main));
            this.script_main.PlaySuelo_autodestruible();
            this.script_main = null;
            Tocado script_tocado = (Tocado)collision.transform.parent.transform.GetComponent(typeof(Tocado));
            if(script_tocado){
                script_tocado.SetTocada(true);
            }
            if(script_trozo){
                script_trozo.enabled = true;
            }
            // The piece falls 0.15 seconds after contact.
            yield return new WaitForSeconds(0.15f);
            // Only a piece that is still kinematic is released, so repeated contacts during the
            // wait release and count it once. The parent script is read before the piece is
            // unparented, because afterwards parent is null.
            if(collision.rigidbody && collision.rigidbody.isKinematic) {
                collision.rigidbody.isKinematic = false;
                collision.rigidbody.useGravity = true;
                Suelo_autodestruible script_parent =  (Suelo_autodestruible) collision.transform.parent.transform.GetComponent(typeof(Suelo_autodestruible));
                script_parent.Subtract_Trozos_en_posicion();
                ((collision.transform.GetComponent("BoxCollider") as BoxCollider)).enabled=false;
                collision.transform.parent = null;
            }
        } else if (collision.transform.tag == "Rampa") {
            // Entering a ramp as a ball multiplies the current velocity by 5, so 3 m/s becomes 15
            // m/s. It also sets enRampa until OnCollisionExit.
            if(((Animator)this.GetComponent(typeof(Animator))).GetCurrentAnimatorStateInfo(0).IsName("Base Layer.Bola")){
                AManager.enRampa = true;
                this.GetComponent<Rigidbody>().velocity = this.GetComponent<Rigidbody>().velocity * 5;
            }
        }
        else if (collision.transform.tag == "Piedra"){
            this.script_main = (Main) GameObject.Find("Script").GetComponent (typeof(Main));
            this.script_main.QuitarEnergia();
            this.script_main = null;
            // Setting golpe makes Update tint the player red.
            AManager.golpe = true;
        }else if (collision.transform.tag == "Pared_nave")
            Physics.IgnoreCollision(this.transform.GetComponent<Collider>(), collision.transform.GetComponent<Collider>());
        
    }
    
    /// <summary>
    /// Hides the platform by disabling its collider and renderer instead of destroying it, then
    /// plays the explosion sound. It then activates each direct child, since enumerating a
    /// Transform yields its direct children. The collider check skips objects whose collider is
    /// gone after the delay.
    /// </summary>
    public virtual void DestruirPlataforma(Collision collision)
    {
        if(collision.collider){
                            
            collision.collider.enabled = false;
            collision.transform.GetComponent<Renderer>().enabled = false;
            this.script_main = (Main) GameObject.Find("Script").GetComponent (typeof(Main));
            this.script_main.PlayExplosionBoxs();
            this.script_main = null;
            foreach(Transform obj in collision.transform){
                obj.transform.gameObject.SetActive(true);
            }
        }
    }
    
    /// <summary>
    /// Any particle hit costs energy unless the super-robot state is active.
    /// </summary>
    public virtual void OnParticleCollision(GameObject other)
    {
        if(!AManager.super_robot){
            this.script_main = (Main) GameObject.Find("Script").GetComponent (typeof(Main));
            this.script_main.QuitarEnergia();
            this.script_main = null;
        }
    }
    
    /// <summary>
    /// Runs every physics step while touching, so the box id, floor camera, door push-back and ramp
    /// flag are set again continuously, not only on first contact.
    /// </summary>
    public virtual void OnCollisionStay(Collision collision)
    {
        if (collision.transform.tag == "Caja") {
            Caja script_caja = (Caja) collision.transform.GetComponent(typeof(Caja));
            AManager.id_objeto_plataforma_inestable = script_caja.IdSobrePlataformaInestable();
        } else if(collision.transform.tag == "Caja_metal"){
            Caja script_caja = (Caja) collision.transform.GetComponent(typeof(Caja));
            AManager.id_objeto_plataforma_inestable = script_caja.IdSobrePlataformaInestable();
        }else if (collision.transform.tag == "Suelo" || collision.transform.tag == "Ruleta_cajas" || collision.transform.tag == "Suelo_ascensor") {
            if(AManager.subir_camara_obstaculo &&  Application.loadedLevelName != "Menu" && !Application.loadedLevelName.StartsWith("Level7")){
                this.SetCameraFollow(true, this.altura_suelo, true, this.rotationDampingCamera, true, (int)this.distance_suelo);
            }
            // In Level7 the floor framing applies only on floors whose parent is named
            // Pasillo_huecos; elsewhere that level keeps its farther camera.
            if(Application.loadedLevelName == "Level7" && collision.transform.parent && collision.transform.parent.name.StartsWith("Pasillo_huecos")){
                this.SetCameraFollow(true, this.altura_suelo, true, this.rotationDampingCamera, true, (int)this.distance_suelo);
            }
        } else if (collision.transform.tag == "Puerta") {
            // While touching a door, the player is stopped and moved 1 unit back along -z every
            // physics step, so z 10 becomes 9. This keeps the player from pressing through.
            this.GetComponent<Rigidbody>().velocity = Vector3.zero;
            float temp=0;
            Vector3 tempVec;
            temp = this.transform.position.z - 1f;
            tempVec = this.transform.position;
            tempVec.z=temp;
            this.transform.position = tempVec;
        } else if (collision.transform.tag == "Rampa") {
            if(((Animator)this.GetComponent(typeof(Animator))).GetCurrentAnimatorStateInfo(0).IsName("Base Layer.Bola")){
                AManager.enRampa = true;
            }
        }
    }
    
    public virtual void OnCollisionExit(Collision collision)
    {
        // Leaving a self-destroying floor or aerial platform clears any parent, so the player no
        // longer moves with it.
        if (collision.transform.tag == "Suelo_autodestruible" || collision.transform.tag == "Plataforma_aerea")
            this.transform.parent = null;
        else if (collision.transform.tag == "Rampa"){
            AManager.enRampa = false;
        }else if (collision.transform.tag == "Caja_salto"){
            Debug.Log("SALGO DE CAJA SALTO");
            Caja_salto script_caja_salto = (Caja_salto) collision.gameObject.GetComponent(typeof(Caja_salto));
            Vector3 vectorCaja = script_caja_salto.GetPlataformaVisible().transform.localPosition;
            vectorCaja.y = 0.7897902f;
            script_caja_salto.GetPlataformaVisible().transform.localPosition = vectorCaja;
            this.Saltar();
        }else if (collision.transform.tag == "Caja"){
            // -1 marks that the player is on no box.
            AManager.id_objeto_plataforma_inestable = -1;
        }
        else if(collision.transform.tag == "Plataforma_inestable"){
            Plataforma_inestable script = (Plataforma_inestable) collision.transform.GetComponent(typeof(Plataforma_inestable));
            script.SetPlayerOut();
        }
    }
    
    /// <summary>
    /// Sets the obstacle camera again each frame inside the zone. Height goes to 0, and
    /// subir_camara_obstaculo is false so the floor handlers stop raising the camera.
    /// </summary>
    public virtual void OnTriggerStay(Collider other)
    {
        if (other.transform.tag == "Camara_obstaculo") {
            AManager.subir_camara_obstaculo = false;
            this.SetCameraFollow(true, 0, false, 0, false, 0);
        } else if (other.transform.tag == "Obstaculo") {
            AManager.bajo_obstaculo = true;
            this.SetCameraFollow(true, 0, false, 0, false, 0);
        }
    }

    /// <summary>
    /// Each flag chooses whether its value is written to the main camera's SmoothFollowCustom;
    /// values not chosen keep the camera's current setting. Nothing changes while AManager.en_nave
    /// is set. For example, (true, 10, false, 0, false, 0) changes only the height, to 10.
    /// </summary>
    public virtual void SetCameraFollow(bool changeHeight, float altura, bool changeRot, float rot, bool change_distance, int distance)
    {
        if(!AManager.en_nave){
            SmoothFollowCustom script_follow = (SmoothFollowCustom)Camera.main.GetComponent<Camera>().transform.GetComponent(typeof(SmoothFollowCustom));
            if(changeHeight)
                script_follow.height = altura;
            if(changeRot)
                script_follow.rotationDamping = rot;
            if(change_distance)
                script_follow.distance = distance;
        }
    }
    
    public virtual void OnTriggerEnter(Collider other)
    {
        // Entering a Rotar_camara zone lets the camera rotate freely. Leaving it switches to the
        // trigger-driven rotation set in OnTriggerExit.
        if(other.transform.name.StartsWith("Rotar_camara")){
            SmoothFollowCustom script_camara = (SmoothFollowCustom)Camera.main.GetComponent<Camera>().transform.GetComponent(typeof(SmoothFollowCustom));
            script_camara.SetRotate(true);
            script_camara.SetRotateByTrigger(false);
        } else if(other.transform.name.StartsWith("Chivato_puerta_nave")){
            Nave script_nave = (Nave)other.transform.parent.transform.GetComponent(typeof(Nave)).GetComponent("Nave");
            script_nave.SetNearDoor(true);
        }else if(other.transform.name.StartsWith("Chivato_lanzar_piedras")){
            Rampa_bolas script_rampa = (Rampa_bolas) other.transform.parent.GetComponent(typeof(Rampa_bolas)).GetComponent("Rampa_bolas");
            script_rampa.SetLaunch(true);
        }else if(other.transform.name.StartsWith("Chivato_ruleta")){
            // The player rides the ruleta by becoming its child; OnTriggerExit unparents it and
            // resets its scale to 1.
            this.transform.parent = other.transform;//parent ruleta
            Debug.Log("hago parent ruleta " + this.transform.parent.name);
        }else if(other.transform.tag == "Camara_obstaculo"){
            AManager.subir_camara_obstaculo = false;
            this.SetCameraFollow(true, 0, false, 0, false, 0);
        }else if (other.transform.tag == "Obstaculo") {
            AManager.bajo_obstaculo = true;
            this.SetCameraFollow(true, 0, false, 0, false, 0);
        }else if(other.transform.tag == "Invisibility_point"){
            // Disabling the collider means the pickup can be used once.
            other.transform.GetComponent<Collider>().enabled = false;
            AManager.player_invisible = true;
            Objeto objeto = (Objeto) other.GetComponent(typeof(Objeto));
            objeto.SetTocada(true);
            
			this.script_main = (Main) GameObject.Find("Script").GetComponent (typeof(Main));
			this.script_main.PlayInvisibility();
            this.script_main = null;    
            // Any running blink is stopped so it does not compete with the transparent shader.
            if(AManager.parpadeando){
                CancelInvoke("ParpadeoPlayer");
                AManager.parpadeando = false;
            }
            
            this.SetTransparentMaterials(true);
            // Cancelling first means a second pickup restarts the full 5 seconds instead of ending
            // at the first pickup's time.
            CancelInvoke("DisableInvisible");
            Invoke("DisableInvisible", 5);
        }else if(other.transform.tag == "Laser"){
            // A laser plays the electrocution sound, costs energy and sets golpe for the red tint;
            // blades below only cost energy.
            this.script_main = (Main) GameObject.Find("Script").GetComponent (typeof(Main));
			this.script_main.PlayElectrocution();
                this.script_main.QuitarEnergia();
            this.script_main = null;
            AManager.golpe = true;
        }else if(other.transform.tag == "Cuchillas"){
            this.script_main = (Main) GameObject.Find("Script").GetComponent (typeof(Main));
            this.script_main.QuitarEnergia();
            this.script_main = null;
        }else if (other.transform.tag == "Chivato_puerta_traspasada"){
            AManager.cinematica = true;
            ((Animator)this.GetComponent(typeof(Animator))).SetBool("Correr",false);
        }else if(other.transform.tag == "Check_point"){
            other.transform.GetComponent<Collider>().enabled = false;
            this.script_main = (Main) GameObject.Find("Script").GetComponent (typeof(Main));
            this.script_main.PlayCheckPointSound();
            this.script_main = null;
            Tocado script_tocado = (Tocado)other.transform.GetComponent(typeof(Tocado));
            if(script_tocado){
                script_tocado.SetTocada(true);
            }            
            ((ParticleSystem)other.GetComponent(typeof(ParticleSystem))).startColor = Color.green;
            // The checkpoint is the player's position at the moment of touching, not the marker's
            // position.
            AManager.check_point = true;
            AManager.position_check_point = this.transform.position;
        }else if(other.transform.tag == "Esfera_punto"){
            other.transform.GetComponent<Collider>().enabled = false;
            this.script_main = (Main) GameObject.Find("Script").GetComponent (typeof(Main));
                this.script_main.PlayScoreSound();
                // Points are added on every entry, while the sphere count and score panel change
                // only on the first touch of that object.
                AManager.puntos += AManager.puntosPorObjeto;
                Objeto script_objeto = (Objeto) other.GetComponent(typeof(Objeto));
                if(!script_objeto.GetTocada()){
                    script_objeto.SetTocada(true);
                    this.script_main.SumarEsfera();
                    this.script_main.MostrarPanelScoreDelay();
                }
                
            this.script_main = null;
        }else if(other.transform.tag == "Capsula_vida"){
            other.transform.GetComponent<Collider>().enabled = false;
            AManager.objetos_salud_nivel_actuales++;
            this.script_main = (Main) GameObject.Find("Script").GetComponent (typeof(Main));
            this.script_main.PlayScoreSound();
            this.script_main = null;
            AManager.vida ++;
            Objeto script_objeto = (Objeto)other.transform.GetComponent(typeof(Objeto));
            script_objeto.SetTocada(true);
            
        }else if(other.transform.tag == "Esfera_energia"){
            other.transform.GetComponent<Collider>().enabled = false;
            AManager.objetos_salud_nivel_actuales++;
            this.script_main = (Main) GameObject.Find("Script").GetComponent (typeof(Main));
            this.script_main.PlayScoreSound();
            this.script_main = null;
            // Energy rises to a cap of 5. A pickup at 5 resets energy to 1 and adds a life: 4
            // becomes 5, then 5 becomes 1 with vida + 1.
            if (AManager.energia < 5) {
                AManager.energia += 1;
            } else {
                AManager.energia = 1;
                AManager.vida ++;
            }
            Objeto script_objeto = (Objeto)other.transform.GetComponent(typeof(Objeto));
            script_objeto.SetTocada(true);
        } else if(other.transform.tag == "Chivato_caida" || other.transform.tag == "Agua"){
            // Falls and water cost nothing during cinematics. Otherwise the camera stops following
            // before lives are removed.
            if(!AManager.cinematica){
                this.script_main = (Main) GameObject.Find("Script").GetComponent(typeof(Main));
                this.script_main.OnOffFollow(false);
                if(other.transform.tag == "Agua"){
                    this.script_main.PlaySalpicon();
                    Instantiate(script_main.particle_salpicon_prefab,this.transform.position, script_main.particle_salpicon_prefab.transform.rotation);
                }
                
                this.script_main.QuitarVidas();
                this.script_main = null;
            }
                        
        }else if(other.transform.tag == "Boton_puerta"){
            this.script_main = (Main) GameObject.Find("Script").GetComponent (typeof(Main));
            Vector3 vectorBoton = other.transform.localPosition;
            // Entering pushes the button to a fixed lower local height; OnTriggerExit sets it
            // slightly higher.
            vectorBoton.y = -25.20048f;
            other.transform.localPosition = vectorBoton;            
            // A green button opens the parent door, and any other colour plays the locked sound.
            // For a door with soloAbrir set, the sounds stop only if it was not yet open.
            if(other.GetComponent<Renderer>().material.color == Color.green){
                this.script_puerta= (Puerta) other.transform.parent.GetComponent(typeof(Puerta));
                this.script_puerta.SetOpen(true);
                if(this.script_puerta.soloAbrir){
                    if(!this.script_puerta.IsOpened()){
                        this.script_main.StopLockedSound();
                        this.script_main.StopOpenDoorSound();
                    }
                }else{
                    this.script_main.StopLockedSound();
                    this.script_main.StopOpenDoorSound();
                }
                this.script_puerta = null;
            }
            else{
                this.script_main.StopLockedSound();
                this.script_main.StopOpenDoorSound();
                this.script_main.PlayLockedSound();
            }
            
            this.script_main = null;
            // The next level is the digit 0 to 9 at the end of the door's parent name, checked in
            // ascending order, so "Puerta_3" gives 3. A name that ends in no digit leaves
            // next_level unchanged.
            for(int i = 0; i<10;i++)
                if(other.transform.parent.name.EndsWith(string.Empty + i)){
                    AManager.next_level = i;
                    break;
                }
            
            
        }else if(other.transform.tag == "Chivato_fin_nivel"){
            // Disabling the collider first keeps OnEndLevel from running twice.
            other.transform.GetComponent<Collider>().enabled = false;
            this.OnEndLevel();
        } else if(other.transform.tag == "Chivato lluvia"){
            other.transform.parent.transform.GetComponent<ParticleSystem>().Play();
        }else if (other.transform.tag == "Reloj"){
            this.script_main = (Main) GameObject.Find("Script").GetComponent (typeof(Main));
            other.GetComponent<Collider>().enabled = false;
            this.script_main.PlayScoreSound();
            AManager.puntos += AManager.puntosPorObjeto;
            Objeto script_objeto  = (Objeto) other.GetComponent(typeof(Objeto));
            if(!script_objeto.GetTocada())
                script_objeto.SetTocada(true);
            Reloj script_reloj = (Reloj) other.GetComponent(typeof(Reloj));
            // The clock's extra time is stored in AManager, and Main adds it through
            // InvocarSumando with 0.05.
            AManager.tiempo_a_sumar = script_reloj.GetTiempoExtra();
            this.script_main.InvocarSumando(0.05f);
            this.script_main = null;
        } else if (other.transform.tag == "Teletransportador1" || other.transform.tag == "Teletransportador2"){
            Teletransportadores script_teletransportador = (Teletransportadores)other.transform.parent.transform.parent.transform.GetComponent(typeof(Teletransportadores));
            // A teleport starts only when the group is not already changing. When the flag is set,
            // this entry just clears it instead of starting another transfer. For a transfer,
            // running and jumping stop and cinematica is set.
            if (!script_teletransportador.GetChangingTeletransporter()) {
                AManager.cinematica = true;
                ((Animator)this.GetComponent(typeof(Animator))).SetBool("Correr",false);
                ((Animator)this.GetComponent(typeof(Animator))).SetBool("Saltar",false);
                StartCoroutine(script_teletransportador.ChangeTeletransporter(other.transform.parent.transform.gameObject));
            } else {
                script_teletransportador.SetChangingTeletransporter(false);
            }
        }else if(other.transform.name.StartsWith("Chivato_pared_apisonadora")){
            // A crusher wall costs lives unless a cinematic is running; the camera stops following
            // first.
            if(!AManager.cinematica){
                SmoothFollowCustom script_camara = (SmoothFollowCustom)Camera.main.GetComponent<Camera>().transform.GetComponent(typeof(SmoothFollowCustom));
                script_camara.enabled = false;
                this.script_main = (Main) GameObject.Find("Script").GetComponent (typeof(Main));
                this.script_main.QuitarVidas();
                this.script_main = null;
            }
            
            
        }else if(other.transform.name.StartsWith("Dentro_plataforma_inestable")){
            Plataforma_inestable plataforma = (Plataforma_inestable) other.transform.parent.transform.GetComponent(typeof(Plataforma_inestable));
            plataforma.SetPlayerIn();
        }else if(other.transform.name.StartsWith("Dentro_big_navy")){
            this.SetCameraFollow(true,15,true,0,true,15);
        }
    }
    
    /// <summary>
    /// Stops the camera, unlocks the next level and awards stars for boxes, time and spheres. It
    /// keeps the best star count in PlayerPrefs, hides the joystick and sets nivel_completado.
    /// </summary>
    public virtual void OnEndLevel()
    {
        SmoothFollowCustom script_camara = (SmoothFollowCustom)Camera.main.GetComponent<Camera>().transform.GetComponent(typeof(SmoothFollowCustom));
        script_camara.enabled = false;
        
        string lvl =string.Empty+ Application.loadedLevelName;
        // Scene names are "Level" plus a number. A name of length 6 reads one digit and a longer
        // name reads two, so "Level7" gives 7 and "Level12" gives 12.
        int level = int.Parse(lvl.Substring(5, (lvl.Length<=6?1:2)));
        string enabledScenePrefs = Player.GAME_PREFS_ENABLED_SCENE + (level+1);
        // Unlocking happens only below lastLevel, so finishing the last level writes no key.
        if(level < AManager.lastLevel){
            Debug.Log("desbloqueo nivel " +  enabledScenePrefs);
            PlayerPrefs.SetString(enabledScenePrefs,"true");
            PlayerPrefs.Save();
        }
        this.script_main = (Main) GameObject.Find("Script").GetComponent (typeof(Main));
        // Up to three stars are added: all boxes, any minutes or seconds left, and all sphere
        // points. estrellas_completadas is added to as it stands, so any value it held before this
        // call counts too.
        if(AManager.cajas_nivel_actuales >= AManager.cajas_nivel_totales) {
            AManager.estrellas_completadas++;
            Debug.Log("SUMO UNA ESTRELLA DE CAJAS");
        }
        
        if (this.script_main.GetMin() > 0 || this.script_main.GetSeg() > 0) {
            AManager.estrellas_completadas++;
            Debug.Log("SUMO UNA ESTRELLA DE TIEMPO");
        }

        if (AManager.puntos_nivel_actuales >= this.script_main.GetPuntosNivelTotal()) {
            AManager.estrellas_completadas++;
            Debug.Log("SUMO UNA ESTRELLA DE ESFERAS");
        }
        string scene = Player.GAME_PREFS_STARS_SCENE + level;
        int stars = PlayerPrefs.GetInt(scene);
        // Only a better result is stored. GetInt returns 0 when the key is missing, so the first
        // finish with any star is saved.
        if(stars < AManager.estrellas_completadas)
        {
            PlayerPrefs.SetInt(scene,AManager.estrellas_completadas);
            PlayerPrefs.Save();
            Debug.Log("Guardo estrellas " + AManager.estrellas_completadas + " en nivel "+ scene);
        }            
        
        script_main.joystick.gameObject.SetActive(false);
        this.script_main = null;
        AManager.nivel_completado = true;
    }
    
    /// <summary>
    /// Runs 5 seconds after an invisibility pickup through Invoke; it ends invisibility and
    /// restores the opaque shader.
    /// </summary>
    public virtual void DisableInvisible()
    {
        AManager.player_invisible = false;
        this.SetTransparentMaterials(false);
    }
    
    public virtual void SetTransparentMaterials(bool result)
    {
        // Changes every material on the renderer, including the joint materials that are not in
        // materiales_player.
        foreach(Material material in renderer_player.transform.GetComponent<Renderer>().materials){
            material.shader = !result? shader_opaco: shader_transparente;
            Debug.Log("i am shader " + material.shader);
        }
    }
    
    public virtual void OnTriggerExit(Collider other)
    {
        if(other.transform.name.StartsWith("Rotate_by_trigger")){
            SmoothFollowCustom script_camara = (SmoothFollowCustom)Camera.main.GetComponent<Camera>().transform.GetComponent(typeof(SmoothFollowCustom));
            script_camara.SetRotate(true);
            script_camara.SetRotateByTrigger(false);
            // In Level9, leaving this zone also sets the camera distance to 15.
            if(Application.loadedLevelName == "Level9")
                script_camara.distance = 15;
        }else if(other.transform.name.StartsWith("Rotar_camara")){
            SmoothFollowCustom script_camara = (SmoothFollowCustom)Camera.main.GetComponent<Camera>().transform.GetComponent(typeof(SmoothFollowCustom));
            script_camara.SetRotateByTrigger(true);
            // The trigger-driven rotation aims at 45 degrees of pitch with no yaw.
            script_camara.SetDesiredRotation(Quaternion.Euler(45, 0 ,0));
            Debug.Log("set rotate by trigger");
        } else if(other.transform.name.StartsWith("Chivato_puerta_nave")){
            Nave script_nave = (Nave)other.transform.parent.transform.GetComponent(typeof(Nave)).GetComponent("Nave");
            script_nave.SetNearDoor(false);
        }else if(other.transform.name.StartsWith("Chivato_lanzar_piedras")){
             Rampa_bolas script_rampa = (Rampa_bolas)other.transform.parent.transform.GetComponent(typeof(Rampa_bolas)).GetComponent("Rampa_bolas");
            script_rampa.SetLaunch(false);
        }else if(other.transform.name.StartsWith("Chivato_ruleta")){
            this.transform.parent = null;
            // Local scale is set back to 1 after leaving the ruleta's hierarchy.
            this.transform.localScale = new Vector3(1,1,1);
        }else if(other.transform.tag == "Camara_obstaculo"){
            // Leaving the obstacle zone allows floor framing again and sets the height to 2 at
            // once.
            AManager.subir_camara_obstaculo = true;
            AManager.bajo_obstaculo = false;
            this.SetCameraFollow(true, 2, false, 0, false, 0);
        }else if (other.transform.tag == "Obstaculo") {
            AManager.bajo_obstaculo = false;
        }else if(other.transform.tag == "Boton_puerta"){
            Vector3 vectorBoton = other.transform.localPosition;
            vectorBoton.y = -25.09427f;
            other.transform.localPosition = vectorBoton;
            Puerta script_puerta= (Puerta) other.transform.parent.GetComponent(typeof(Puerta));
            // Doors that only open stay open when the button is released; other doors close.
            if(!script_puerta.soloAbrir){
                script_puerta.SetOpen(false);
            }
        } else if(other.transform.tag == "Chivato lluvia"){
            other.transform.parent.transform.GetComponent<ParticleSystem>().Stop();
        }
    }
    
    public virtual void SaveNumberStars()
    {
        // The key uses the build index Application.loadedLevel, while OnEndLevel uses the number
        // parsed from the scene name. This method does not call PlayerPrefs.Save.
        PlayerPrefs.SetInt(Player.GAME_PREFS_STARS_SCENE + Application.loadedLevel,AManager.estrellas_completadas);
    }
    
    public virtual void Saltar()
    {
        Debug.Log("in saltar");
        // Jumps only when grounded, not a ball and not in a cinematic. Velocity is zeroed so the
        // impulse of jumpSpeedBox along the player's up axis starts from rest, whatever the
        // earlier motion.
        if(AManager.isGrounded)
            if(!((Animator)this.GetComponent(typeof(Animator))).GetCurrentAnimatorStateInfo(0).IsName("Base Layer.Bola") && !AManager.cinematica){
                ((Animator)this.GetComponent(typeof(Animator))).SetBool("Saltar",true);
                ((Animator)this.GetComponent(typeof(Animator))).Play(0);
                this.GetComponent<Rigidbody>().velocity = Vector3.zero;
                this.GetComponent<Rigidbody>().AddForce(this.transform.up*AManager.jumpSpeedBox,ForceMode.Impulse);
                Debug.Log("2 Adding force while jumping");
            }
    }
    
    /// <summary>
    /// Returns the first Renderer on the object or its children, or null when there is none.
    /// GetComponentsInChildren includes the object itself.
    /// </summary>
    public virtual Renderer GetRenderer(GameObject objeto)
    {
        foreach(Renderer component in objeto.GetComponentsInChildren<Renderer>()){
            return component.GetComponent<Renderer>();
        }
        return null;
    }
}
