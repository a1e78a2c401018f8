/*
 * Drives a boardable ship: it opens its door when the player is near, walks the player in, lifts
 * off, flies on camera-relative input, and walks the player out again once landed. State is shared
 * through AManager (player, en_nave, cinematica) and through setters such as SetEnterShip,
 * SetNearDoor and SetUp called from elsewhere. Each frame Update raycasts for ground, animates the
 * door and calls TranslateEnterExitShip until the player reaches the door point. That method then
 * reparents the player, toggles its physics and flips AManager.en_nave, which switches which
 * branch of Update runs.
 */
using UnityEngine;

public class Nave : MonoBehaviour {

	private GameObject puerta;
	/// <summary>
	/// Multiplier on Time.deltaTime for the door's Slerp; 5 closes about 5/60 of the remaining
	/// angle per frame at 60 fps.
	/// </summary>
	private float speed_door = 5;
	private bool near_door;
	private bool is_opened_door;
	private bool enter_ship;
	private bool up;
	/// <summary>
	/// Set in Start to 10 units above the starting height; the ship climbs toward it while up is
	/// true.
	/// </summary>
	private float up_pos;
	private bool possible_landing;
	private bool landing = false;
	private ParticleSystem humo;
	private float speed_translate;
		
	private GameObject laser;
	private Vector3 pos_grounded;
	private bool hold_on = false;
	private Vector3 pos_ini;
	
	private Joystick joystick;
	private bool isGrounded;

	public virtual void Start () {
		joystick = (Joystick)GameObject.Find("Single Joystick").GetComponent(typeof(Joystick));
		pos_ini = transform.position;
		GetComponent<Rigidbody>().mass = 50000;
		puerta = AManager.GetChildByName(transform, "Puerta").gameObject;
		humo = AManager.GetChildByName(transform, "Humo").GetComponent<ParticleSystem>();
		laser = AManager.GetChildByName(transform, "Laser_nave").gameObject;
		up_pos = transform.position.y + 10;
		speed_translate = 3;
		pos_grounded = transform.position;
	}
	
	public virtual void Update () {
		
		isGrounded = IsGrounded(transform, 5, Color.yellow);
		// Position is frozen only while the ground rays hit, so a landed ship stays put and a
		// lifted one can move. Rotation is always frozen, so any tilt comes from the transform
		// code below.
		GetComponent<Rigidbody>().constraints = (isGrounded) ? RigidbodyConstraints.FreezePosition : RigidbodyConstraints.None;
		GetComponent<Rigidbody>().freezeRotation = true;
		
		if(AManager.player)
		{
			if(near_door || (!enter_ship && AManager.en_nave))
			{
				puerta.transform.localRotation = Quaternion.Slerp(puerta.transform.localRotation, Quaternion.Euler(new Vector3(-33.50815f, -180.243f, -89.62103f)), Time.deltaTime * speed_door);
				Debug.Log("abriendo puerta");
				// A 330–340 window on the read-back x angle is tested instead of equality, since
				// the Slerp only approaches its target.
				if(puerta.transform.localRotation.eulerAngles.x >= 330 && puerta.transform.localRotation.eulerAngles.x < 340)
					is_opened_door = true;
			}
			else if((!near_door)  && (AManager.en_nave == false))
			{
				puerta.transform.localRotation = Quaternion.Slerp(puerta.transform.localRotation, Quaternion.Euler(new Vector3(52, -180.3179f, -90)), Time.deltaTime * speed_door);
				if(puerta.transform.localRotation.eulerAngles.x <= 52 && puerta.transform.localRotation.eulerAngles.x > 45)
					is_opened_door = false;
			}
		
			// landing mirrors up each frame: climbing means not landing.
			landing = !up;
			
			if(AManager.en_nave)
			{
				// The walk-out only starts once the ship is on the ground and enter_ship has been
				// cleared.
				if(!enter_ship && isGrounded)
				{
					Debug.Log("saliendo o entrando de nave antes");
					TranslateEnterExitShip(AManager.player, this.gameObject, false);
				}
			
				// Flight control applies only while the player is parented to the ship, which
				// TranslateEnterExitShip does on entry, and the ship is off the ground.
				if((AManager.player.transform.parent != null && !isGrounded))	
				{
					// As in Player_controller: the editor or a connected pad reads the input axes,
					// and a device with no pad reads the on-screen joystick.
					bool pad_connected = ((Input.GetJoystickNames()).Length>0);
					float horizontal = (AManager.TestingInEditor() || pad_connected) ? Input.GetAxis("Horizontal") : joystick.position.x;
					float vertical = (AManager.TestingInEditor() || pad_connected) ? Input.GetAxis("Vertical") : joystick.position.y;
					
				    Vector3 forward = new Vector3();
				    // Input is taken relative to the camera's right and forward, scaled by 10 ×
				    // deltaTime, then passed through AManager.GetLimitedVectorXZ with 1.
				    forward += ((Camera)Camera.main.GetComponent("Camera")).transform.right * horizontal * Time.deltaTime * 10 ;
				    forward += ((Camera)Camera.main.GetComponent("Camera")).transform.forward * vertical * Time.deltaTime * 10 ;
				    forward = AManager.GetLimitedVectorXZ(forward,1);
				    
				    // Tilt swaps axes: movement along z becomes pitch and movement along x becomes
				    // negative roll, each × 100. For example, forward.z of 0.05 gives 5° of pitch
				    // before the helper is applied with 7.
				    Vector3 rotation = AManager.GetLimitedVectorXZ(new Vector3(forward.z*100, 0, -forward.x*100), 7);					
				   	transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler( rotation ), 5 * Time.deltaTime);
				    // The per-frame step is multiplied by speed_translate, which is 3 from Start.
				    transform.position += forward * speed_translate;
				 }
				
				if(up)
				{
					// Only the y of the interpolated point is kept, so the climb toward up_pos
					// never overrides the x and z set by input.
					float y = Vector3.Slerp(transform.position, new Vector3(transform.position.x, up_pos, transform.position.z), 5 * Time.deltaTime).y;
					transform.position = new Vector3(transform.position.x, y , transform.position.z);
				}
				
			}
			else
			{
				// Outside the ship, any flight tilt eases back to level.
				transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0, 0, 0), 5 * Time.deltaTime);
				
				if(enter_ship)
				{
					TranslateEnterExitShip(AManager.player, this.gameObject, true);
					AManager.cinematica = true;
					Physics.IgnoreCollision(((Transform)transform.GetComponent("Transform")).GetComponent<Collider>(), AManager.player.GetComponent<Collider>());
				}

				
			}
			
		}
		

	}
	
	/// <summary>
	/// Casts five downward rays from the collider's bottom: at its front and back z edges, its left
	/// and right x edges, and the centre. The result is true on the first hit. Ray length is the
	/// absolute y of the transform's down direction, so 1 when level and about 0.87 at a 30° tilt.
	/// </summary>
	public virtual bool IsGrounded (Transform target, float distance, Color color) {
		Vector3[] rayPoints = new Vector3[5];
		rayPoints[0] = new Vector3(target.transform.position.x, target.transform.position.y, ((Transform)target.transform.GetComponent("Transform")).GetComponent<Collider>().bounds.max.z);
		rayPoints[1] = new Vector3(target.transform.position.x, target.transform.position.y, ((Transform)target.transform.GetComponent("Transform")).GetComponent<Collider>().bounds.min.z);	
		rayPoints[2] = new Vector3(((Transform)target.transform.GetComponent("Transform")).GetComponent<Collider>().bounds.min.x, target.transform.position.y, target.transform.position.z);
		rayPoints[3] = new Vector3(((Transform)target.transform.GetComponent("Transform")).GetComponent<Collider>().bounds.max.x, target.transform.position.y, target.transform.position.z);
		rayPoints[4] = target.transform.position;
		
		Vector3 dir = target.transform.TransformDirection(-Vector3.up);
		for (int i = 0; i < rayPoints.Length; i++)
			 Debug.DrawRay(new Vector3(rayPoints[i].x, ((Collider)target.GetComponent("Collider")).bounds.min.y, rayPoints[i].z), dir, color);
		for (int i = 0; i < rayPoints.Length; i++)
			if (Physics.Raycast(new Vector3(rayPoints[i].x, ((Collider)target.GetComponent("Collider")).bounds.min.y, rayPoints[i].z), -Vector3.up, Mathf.Abs(dir.y)))
				return true;
		return false;
	}
	
	/// <summary>
	/// Uses the same five rays, but inset 1 unit from the collider's edges with the centre shifted
	/// 0.3 along world forward. Rays start 0.5 above the bottom and are scaled by distance; with
	/// distance 5 and a level ship they reach 4.5 below the bottom.
	/// </summary>
	public virtual bool CheckPossibleLanding (Transform target, float distance, Color color) {
		Vector3[] rayPoints = new Vector3[5];
		rayPoints[0] = new Vector3(target.transform.position.x, target.transform.position.y, ((Transform)target.transform.GetComponent("Transform")).GetComponent<Collider>().bounds.max.z - 1);
		rayPoints[1] = new Vector3(target.transform.position.x, target.transform.position.y, ((Transform)target.transform.GetComponent("Transform")).GetComponent<Collider>().bounds.min.z + 1);	
		rayPoints[2] = new Vector3(((Transform)target.transform.GetComponent("Transform")).GetComponent<Collider>().bounds.min.x + 1, target.transform.position.y, target.transform.position.z);
		rayPoints[3] = new Vector3(((Transform)target.transform.GetComponent("Transform")).GetComponent<Collider>().bounds.max.x - 1, target.transform.position.y, target.transform.position.z);
		rayPoints[4] = target.transform.position + Vector3.forward * 0.3f;
		
		Vector3 dir = target.transform.TransformDirection(-Vector3.up) * distance;
		for (int i = 0; i < rayPoints.Length; i++)
			 Debug.DrawRay(new Vector3(rayPoints[i].x, ((Collider)target.GetComponent("Collider")).bounds.min.y + 0.5f, rayPoints[i].z), dir, color);
		for (int i = 0; i < rayPoints.Length; i++)
			if (Physics.Raycast(new Vector3(rayPoints[i].x, ((Collider)target.GetComponent("Collider")).bounds.min.y + 0.5f, rayPoints[i].z), -Vector3.up, Mathf.Abs(dir.y)))
				return true;
		return false;
	}
	
	public virtual void OnCollisionEnter (Collision other) {
		// Touching these objects while not boarding turns gravity back on and stops the climb, so
		// the ship drops.
		if(other.transform.name.StartsWith("Plataforma_inestable") ||  other.transform.name.StartsWith("Big_navy" ))
		{
			if(!enter_ship)
			{
				((Rigidbody)transform.GetComponent("Rigidbody")).useGravity = true;
				up = false;
			}
		}

	}
	
	public virtual void OnCollisionStay (Collision other) {
		if(other.transform.name.StartsWith("Plataforma_inestable") ||  other.transform.name.StartsWith("Big_navy" ))
		{
			Debug.Log("tocando plataforma inestable");
		}
	}
	
	public virtual void OnTriggerEnter (Collider other) {
		if(other.transform.tag == "Chivato_caida")
		{
			// Entering a Chivato_caida trigger puts the ship back at the position recorded in
			// Start.
			transform.position = pos_ini;
		}
	}
	
	/// <summary>
	/// Called every frame: it moves target horizontally toward obj's origin, or a point beside it
	/// on exit, with the running animation on. Once within 0.5 units, it completes the entry or
	/// exit in that single call.
	/// </summary>
	public virtual void TranslateEnterExitShip (GameObject target, GameObject obj, bool enter) {
		if(target)
		{
			Vector3 pos_target = obj.transform.TransformPoint(Vector3.zero);
			// The exit point is 2.7 units along world −z from the ship's origin, regardless of
			// which way the ship faces.
			if(!enter)pos_target.z -= 1.7f + 1;
			// The target's own height is used on both sides, so only the horizontal gap is
			// measured.
			if(Vector3.Distance(new Vector3(target.transform.position.x, target.transform.position.y, target.transform.position.z), new Vector3(pos_target.x, target.transform.position.y, pos_target.z)) > 0.5f)
			{
				((Animator)target.transform.GetComponent(typeof(Animator))).SetBool("Correr", true);
				target.transform.position = Vector3.Slerp(target.transform.position, new Vector3(pos_target.x, target.transform.position.y, pos_target.z), 4 * Time.deltaTime);
				Vector3 relativePos = pos_target - target.transform.position;
				target.transform.rotation = Quaternion.LookRotation(new Vector3(relativePos.x, pos_target.y, relativePos.z));
				// Zeroing the x and then z quaternion components leaves only y and w, a turn about
				// the vertical axis.
				target.transform.rotation = new Quaternion(0, target.transform.rotation.y, target.transform.rotation.z,  target.transform.rotation.w);
				target.transform.rotation = new Quaternion(target.transform.rotation.x, target.transform.rotation.y, 0, target.transform.rotation.w);
			}
			else
			{
								
				((Animator)target.transform.GetComponent(typeof(Animator))).SetBool("Correr", false);
				if(enter)
				{
					// On entry the player is set 1 unit below the ship's height, the camera is set
					// to height 25, damping 0 and distance 25, smoke starts, and SetUp(true) makes
					// Update climb.
					float y = transform.position.y - 1;
					AManager.player.transform.position = new Vector3(AManager.player.transform.position.x, y , AManager.player.transform.position.z);
					SetCameraFollow(true, 25, true, 0, true, 25);
					humo.Play();
					SetUp(true);
				}
				else
				{
					AManager.cinematica = false;
					Physics.IgnoreCollision(((Transform)transform.GetComponent("Transform")).GetComponent<Collider>(), AManager.player.GetComponent<Collider>(), false);
					humo.Stop();
				}
				// Entry makes the player kinematic and a child of the ship so it rides along; exit
				// frees it. Setting en_nave switches Update to the flight or walking branch.
				AManager.player.GetComponent<Rigidbody>().isKinematic = enter;
				AManager.player.transform.parent = (!enter) ? null : transform;
				AManager.en_nave = enter;
				SmoothFollowCustom componentSmoothFollow = (SmoothFollowCustom)((Camera)Camera.main.GetComponent("Camera")).transform.GetComponent("SmoothFollowCustom");
				componentSmoothFollow.LimitYrotation(enter);
				
			}
		}
	}
	
	/// <summary>
	/// Each bool decides whether its paired value is written to the camera's SmoothFollowCustom;
	/// unflagged values are left as they were.
	/// </summary>
	public virtual void SetCameraFollow (bool changeHeight, float altura, bool changeRot, float rot, bool change_distance, int distance) {
		SmoothFollowCustom componentSmoothFollow = (SmoothFollowCustom)((Camera)Camera.main.GetComponent("Camera")).transform.GetComponent("SmoothFollowCustom");
		if(changeHeight)componentSmoothFollow.height = altura;
		if(changeRot)componentSmoothFollow.rotationDamping = rot;
		if(change_distance)componentSmoothFollow.distance = distance;
	}
	
	/// <summary>
	/// Read by Update: true outside the ship starts the walk-in, false inside a grounded ship
	/// starts the walk-out.
	/// </summary>
	public virtual void SetEnterShip (bool result) {
		enter_ship = result;
	}
	
	public virtual void SetNearDoor (bool result) {
		near_door = result;
	}
	
	public virtual bool IsNearDoor () {
		return near_door;
	}
	
	public virtual bool IsOpenedDoor () {
		return is_opened_door;
	}
	
	public virtual void SetUp (bool result) {
		up = result;
	}
	
	public virtual void SetPossibleLanding (bool result) {
		possible_landing = result;
	}
	
	public virtual bool IsPossibleLanding () {
		return possible_landing;
	}
	
	public virtual bool IsLanding () {
		return landing;
	}
	
	public virtual ParticleSystem GetSmokeShip () {
		return humo;
	}
	
	public virtual bool IsGrounded () {
		return isGrounded;
	}
	
	public virtual void SetShoot (bool result) {
		// Shows or hides the Laser_nave child found in Start.
		laser.gameObject.SetActive(result);
	}
}
