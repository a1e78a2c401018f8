using UnityEngine;

/**
 *	Simple smooth follow camera. Makes the camera follow a target by
 *	heavily damping the distance to the target and centering it.
 */
[AddComponentMenu("Camera-Control/Smooth Follow")]
public class SmoothFollowCustom : MonoBehaviour  {

	// The target we are following
	public Transform target;
	// The distance in the x-z plane to the target
	public float distance = 10.0f;
	// the height we want the camera to be above the target
	public float height = 5.00f;
	// How much we
	public float heightDamping = 2.0f;
	public float rotationDamping = 3.0f;

	private Vector3 velocity = Vector3.zero;
	private float smooth_distance;

	private bool cerca_pared = false;
	private bool chocando_pared_izquierda = false;
	private bool chocando_pared_derecha = false;

	//posición de la cámara en Z al principio del nivel
	public float z_pos_ini_camera = -8.0f;


	private Quaternion desiredRotation;
	private Vector3 desiredPosition;
	private bool rotateByTrigger = false;
	
	
	private bool limitYrotation = false;
	
	
	//si está permitido que la cámara rote o no
	private bool rotate = true;
	private bool rotatingByJoystick = false;
	private Vector2 pos_joystick = Vector2.zero;
	
	//zona por la que rota la cámara
	private Rect limit_zone_camera;
	public Texture textura_zona_camara;
	
	//posición inicial del touch
	private Vector2 pos_touch_camera = Vector2.zero;
	//máxima zona para rotar la cámara
	private Vector2 max_zone_camera = new Vector2(50,20);
	
	private GUIText depurador;
	private GUITexture zona;
	
	//si rota el personaje también debe rotar el offset del piso
	//para no perder la perspectiva
	private Vector3 offsetX;
	private Vector3 offsetY;
	
	private float manual_height = 0.0f;
	private bool controllable_height = false;
	
	//aplhas de los assets de interfaz de rotar la cámara
	private float alpha_square = 0.0f;
	
	//velocidad en la que se rota la cámara cuando se rota con touch o joystick
	private float rotationSpeedManually = 25.0f;
	
	private bool rotateByScreen = false;
	private bool rotateByJoystick = false;
	private bool rotateByAccelerometer = false;
	
	public Texture camera_off;
	private float alpha_camera_off = 0.0f;
	private float desired_camera_alpha_color = 0.0f;
	
	//variables para hacer display del joystick virtual
	private Vector2 current_pos;
	
	public void Awake(){
		depurador = GameObject.Find("Depurador").GetComponent<GUIText>();
		
		if(Application.loadedLevelName == "Level7"){
			rotate = false;
		}
		
		if(AManager.TestingInEditor()){
			rotateByJoystick = true;
		}else{
			rotateByAccelerometer = AManager.IsIPhone() || AManager.IsWp8() || AManager.IsAndroid();
		}
	}
	
	
	
	
	
	public void Update () {
		//se rota la cámara manualmente
		if(rotateByScreen){
			// The zone is centred and half the screen wide, leaving 110 pixels free at top and
			// bottom; e.g. 1280x720 gives Rect(320, 110, 640, 500).
			limit_zone_camera = new Rect(Screen.width/2 - (Screen.width - Screen.width/2)/2 ,  Screen.height/2 - (Screen.height - 220)/2, Screen.width/2, Screen.height - 220);
				
			for (var i = 0; i < Input.touchCount; ++i) {
				var touch = Input.GetTouch(i);
				var pos = touch.position;
				// Touch positions start at the bottom-left but GUI rects start at the top-left, so
				// y is flipped before the Contains test.
				pos.y =  Screen.height - pos.y;
				if(limit_zone_camera.Contains(pos)){
					if(touch.phase == TouchPhase.Stationary || touch.phase == TouchPhase.Moved){
						// Normalises the touch against the zone's far edge; the +70 moves the
						// vertical centre down. On 1280x720 a touch at x=960 gives 320/960, about
						// 0.33.
						current_pos = new Vector2((pos.x - Screen.width/2)/limit_zone_camera.max.x ,  (pos.y - Screen.height/2 + 70)/limit_zone_camera.max.y);
						// Manual input only drives the camera when rotation is allowed and no
						// trigger owns the rotation; current_pos still updates for the
						// locked-camera icon.
						if(rotate && !rotateByTrigger){
							pos_touch_camera.x = current_pos.x;
							pos_touch_camera.y = current_pos.y;
						}
						//los assets se ponen visibles
						if(alpha_square < 0.1f){
							alpha_square += Time.deltaTime * 1;
						}
					}else if(touch.phase == TouchPhase.Ended){
						pos_touch_camera = Vector2.zero;
						//los assets se ocultan de la pantalla
						if(alpha_square > 0){
							alpha_square -= Time.deltaTime * 1;
						}
					}
				}
			}
			
			//si no hay ningún dedo en la pantalla para rotar la cámara
			//estamos rotando con el joystick
			if(rotate && Input.touchCount < 1){
				pos_touch_camera = Vector2.zero;
				rotatingByJoystick = false;
			}
			//MOUSE
			//para probar la rotación en el editor con botones locales
			if(AManager.TestingInEditor()){
				// Input.mousePosition is bottom-left based and is not flipped here, unlike the
				// touch path.
				if(limit_zone_camera.Contains(Input.mousePosition)){
					if(Input.GetMouseButton(0)){
						current_pos = new Vector2(GetLocalAxis(Input.mousePosition,limit_zone_camera).x , GetLocalAxis(Input.mousePosition,limit_zone_camera).y);
						if(rotate && !rotateByTrigger){
							pos_touch_camera.x = current_pos.x;
							pos_touch_camera.y = current_pos.y;
						}
					}else{
						//si no se está pulsando la pantalla %
						current_pos = Vector2.zero;
					}
					//los assets se ponen visibles
					if(alpha_square < 0.1f){
						alpha_square += Time.deltaTime * 1;
					}
				}else{
					if(rotate && !rotateByTrigger){
						current_pos = Vector2.zero;
						pos_touch_camera = Vector2.zero;
					}
					//los assets se ocultan de la pantalla
					if(alpha_square > 0){
						alpha_square -= Time.deltaTime * 1;
					}
				}
			}
			
		}
		
		//se rota la cámara con el joystick derecho virtual
		if(rotateByJoystick && Input.GetJoystickNames().Length > 0){
				var joystick_pos = new Vector2(Input.GetAxis ("HorizontalRight") , Input.GetAxis ("VerticalRight"));
				current_pos = joystick_pos;
				//si no se están usando el resto de tipos de rotación
				if(rotate && !rotateByTrigger){
					pos_touch_camera = joystick_pos;
				}
		}
		
		
		//si se juega con el acelerómtro se rota la cámara
		if(rotateByAccelerometer){
			var accel = Vector3.zero;
		
			// Remaps the device axes so the tilt used for turning lands in accel.z and the sign
			// test uses accel.y.
			accel.x = Input.acceleration.y;
			accel.y = Input.acceleration.z;
			accel.z = Input.acceleration.x;
			
			//si el acelerómetro ha sido movido con brusquedad se normaliza
			if(accel.sqrMagnitude > 0.2f) accel.Normalize();
			
			// Scaling by frame time keeps the turn per frame tied to elapsed time rather than
			// frame rate.
			accel *= Time.deltaTime;	
			
			//si se ha movido los dedos muy poco... no se tiene en cuenta
			if(Mathf.Abs(accel.z) > 0.005f){
				// The speed sign flips with accel.y so the turn direction follows which way the
				// device faces; the line after current_pos sets the sign again.
				rotationSpeedManually = accel.y < 0 ? rotationSpeedManually : -rotationSpeedManually;
				
				current_pos = new Vector2(accel.z*rotationSpeedManually , 0);
				
				rotationSpeedManually = accel.y < 0 ? Mathf.Abs(rotationSpeedManually) : -rotationSpeedManually;
				
				if(rotate && !rotateByTrigger){
					pos_touch_camera.x = current_pos.x;
				}
			}else{
				if(rotate && !rotateByTrigger){
					pos_touch_camera.x = 0;
				}else{
					current_pos.x = 0;
				}
			}
		}
		
		//se muestra el asset que indica que la cámara está bloqueada o no
		desired_camera_alpha_color = (!rotate || limitYrotation || rotateByTrigger) && (Mathf.Abs(current_pos.x) > 0.15f || Mathf.Abs(current_pos.y) > 0.15f)? 1 : 0;
		// Lerping only the alpha gives a fade of about 5 per second toward 0 or 1.
		alpha_camera_off = Color.Lerp(new Color(0,0,0,alpha_camera_off),new Color(0,0,0,desired_camera_alpha_color),Time.deltaTime * 5).a;
	}

	public Vector3 RotatePointAroundPivot (Vector3 point , Vector3 pivot , Vector3 angles) {
		var dir = point - pivot;
 		dir = Quaternion.Euler(angles) * dir;
 		point = dir + pivot;
 		return point;
	}
	
	//devuelve la posición con respecto al eje y/z de la pantalla
	public Vector2 GetLocalAxis(Vector2 posGlobal , Rect rect){
		return new Vector2((posGlobal.x - Screen.width/2)/(rect.width/2) , (posGlobal.y - Screen.height/2)/(rect.height/2));
	}
	
	public void OnGUI(){
		//muestra la zona en la que se rota la cámara
		if(textura_zona_camara){
			var color = GUI.color;
			color.a = alpha_square;
			GUI.color = color;
			
			GUI.DrawTexture(limit_zone_camera,textura_zona_camara);
		}
		
		if(camera_off){
			var color2 = GUI.color;
			color2.a = alpha_camera_off;
			GUI.color = color2;
			
			//para que no esté pixelado el asset
			var size = Screen.height/7.2f;
			
			GUI.DrawTexture(new Rect(Screen.width - size , size*1.2f , size , size),camera_off);
		}
	}

	public void LateUpdate () {
		if (!target)
			return;	

		// Calculate the current rotation angles
		float wantedRotationAngle = target.eulerAngles.y;
		
		// Manual height is used only when the global flag, controllable height and vertical input
		// are all on.
		var desired_height = AManager.subir_camara_obstaculo && controllable_height && pos_touch_camera.y != 0 ? 
									manual_height :
									height;
									
		float wantedHeight = target.position.y + desired_height;
		
		float currentRotationAngle = transform.eulerAngles.y;
				
		// Manual input is added before damping toward the target's yaw, so the camera drifts back
		// behind the target once input stops.
		currentRotationAngle += pos_touch_camera.x * rotationSpeedManually;
		
		var ca_height = transform.position.y;
		
		// Damp the rotation around the y-axis
		currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping*Time.deltaTime);
		
		// Damp the height
		ca_height = Mathf.Lerp (ca_height, wantedHeight, heightDamping*Time.deltaTime);
		
		
		
		//en la variable manual_height se guarda de forma manual la altura a la que está la cámara
		//de esta forma se usará esa variable en vez de la fija
		if(controllable_height){
			manual_height = Mathf.Lerp (ca_height, pos_touch_camera.y*5, heightDamping*Time.deltaTime);
		}
		
		// Convert the angle into a rotation
		Quaternion currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);
		
		// Set the position of the camera on the x-z plane to:
		// distance meters behind the target
		//posición con la que se empieza el nivel: -8
		//posición cerca de la pared: -4.5
		//posición saltando a diferentes cotas por imperativo: -10
		//posición al subir por encima de un obstáculo: -6.5(de momento)
		smooth_distance = Vector3.Slerp (new Vector3(smooth_distance,smooth_distance,smooth_distance), new Vector3(distance,distance,distance), heightDamping*Time.deltaTime).x;

		Vector3 position = target.transform.position;
		
		if(rotate){
			if(!rotateByTrigger){
				if(limitYrotation){
						//se limita la rotación en Y para que la cámara sólo rote en Y
						// The yaw is slerped toward zero, keeping the pitch and roll.
						var rotation = Quaternion.Slerp(transform.rotation , Quaternion.Euler(transform.eulerAngles.x , 0 , transform.eulerAngles.z) , Time.deltaTime * 5);
						transform.rotation = rotation;
						transform.position = Vector3.Slerp(transform.position, position - Vector3.forward * smooth_distance , 5 * Time.deltaTime);
				}else{
					transform.position = Vector3.Slerp(transform.position, position - currentRotation * Vector3.forward * smooth_distance, 5 * Time.deltaTime);
				}
			}else{
					//rotación por trigger estando en el endgame
					Debug.Log("rotate by trigger "+desiredRotation);
					transform.position = Vector3.Slerp(transform.position, position - currentRotation * Vector3.forward * smooth_distance, 5 * Time.deltaTime);
					transform.rotation = Quaternion.Slerp(transform.rotation , desiredRotation , 5 * Time.deltaTime);
			}
		}else{
				//la rotación y la posición manual está desactivada porque la cámara está fija
				//por ser el level7
				transform.position = target.transform.position;
				transform.position = transform.position - currentRotation * Vector3.forward * smooth_distance;
		}

		
		// Set the height of the camera
		var camera_position = transform.position;
		camera_position.y = AManager.subir_camara_obstaculo && controllable_height && pos_touch_camera.y != 0? 
								manual_height+0.5f : 
								ca_height;
		transform.position = camera_position;
		
		
		// This second pass sets y again with no AManager flag, so its result overrides the one
		// from the first pass above.
		camera_position = transform.position;
		if(controllable_height && pos_touch_camera.y != 0){
			camera_position.y = manual_height+0.5f;
		}else{
			camera_position.y = ca_height;
		}
		transform.position = camera_position;
		


		// Always look at the target
		if(!rotateByTrigger){
			var look_rot = target.transform.position - transform.position;
			Quaternion wantedRotation = Quaternion.LookRotation(look_rot);
			// The factor of 20 per second makes the look-at much faster than the position damping
			// of 5.
			transform.rotation = Quaternion.Slerp(transform.rotation , wantedRotation , Time.deltaTime * 20);
		}
	}
	
	public void CercaPared(bool result){
		cerca_pared = result;
	}
	public void Set_Chocando_pared_izquierda(bool result){
		chocando_pared_izquierda = result;
	}
	public void Set_Chocando_pared_derecha(bool result){
		chocando_pared_derecha = result;
	}
	
	public void SetDesiredRotation(Quaternion rot){
		desiredRotation = rot;
	}
	
	public void SetDesiredPosition(Vector3 pos){
		desiredPosition = pos;
	}
	
	public void LimitYrotation(bool result){
		limitYrotation = result;
	}
	
	public void SetRotateByTrigger(bool result){
		rotateByTrigger = result;
	}
	
	public void SetRotate(bool result){
		rotate = result;
	}
	
	public void SetRotationByJoystick(bool result){
		rotatingByJoystick = result;
	}
	
	public void SetPosJoystick(Vector2 pos){
		pos_joystick = pos;
	}
}
