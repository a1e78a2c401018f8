/*
 * Moves an elevator platform and carries the player on it. When the player touches it,
 * OnCollisionStay starts a cinematic: the player's rigidbody turns kinematic and Update walks the
 * player to the platform's center. The player is then parented to the platform, and the platform
 * rises. In the Menu scene the ride ends by saving the platform's x in PlayerPrefs and loading the
 * selected level. In level scenes Start removes every platform not mounted on a "Puerta_fin_nivel"
 * door. State is shared with other scripts through AManager static fields and the Main component
 * on the "Script" object.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable()]
public class Elevador : MonoBehaviour
{
	/// <summary>
	/// Key names for PlayerPrefs entries; only the last one is used here, to store the menu
	/// platform's x position before a level loads.
	/// </summary>
	[NonSerialized()] public static string GAME_PREFS_ENABLED_SCENE = "Scene_enabled";
	[NonSerialized()] public static string GAME_PREFS_STARS_SCENE = "Scene_stars";
	[NonSerialized()] public static string GAME_PREFS_LAST_POS_MENU_X = "last_pos_menu_x";
	
	/// <summary>
	/// Set once the player has been walked to the center and parented; while it is true, Update
	/// moves the platform upward instead of walking the player.
	/// </summary>
	private bool subir;
	
	private Vector3 pos_fuera_elevador = new Vector3(-0.03751409f,1.810097f,2);
	
	/// <summary>
	/// Height the player must reach. It is 1.76 under a non-door parent and 5 above the player
	/// under an end-of-level door, and OnCollisionStay raises it to 12.5 above in level scenes.
	/// Update also loads scenes when the platform comes near 2 below it.
	/// </summary>
	private Vector3 pos_altura_final;
	
	private bool quitar_elevador;
	
	private bool salir_de_elevador;
	
	private Vector3 pos_final_elevador;
	
	private Vector3 pos_final_plataforma;
	
	private Vector3 velocity = Vector3.zero;
	
	private float speed = 40;
	
	private Vector3 pos_camara_final;
	
	private Quaternion rot_camara_final;
	
	/// <summary>
	/// Parent object captured in Start; it is destroyed together with this component when the
	/// platform is dismissed.
	/// </summary>
	private GameObject elevador;
	
	private Main script_main;
	
	private Vector3 pos_player_en_elevador;
	
	/// <summary>
	/// Set on first contact; Update then walks the player toward the platform center each frame
	/// until the player is close enough to board.
	/// </summary>
	private bool caminar_al_centro;
	
	/// <summary>
	/// Set once the player is within 0.3 of pos_altura_final.y; it stops OnCollisionStay from
	/// starting another ride.
	/// </summary>
	private bool player_arriba;
	
	public virtual void  Start()
	{
		if (Application.loadedLevelName == "Level7")
		{
			Quaternion look = AManager.player.transform.rotation;
			look.y = 180;
			AManager.player.transform.rotation = look;
		}
		AManager.pos_ini_player = new Vector3(-0.0375199f,1.775448f,-2.812806f);
		pos_player_en_elevador = new Vector3(-2.11f,0,0);
		// In level scenes a platform not mounted on a Puerta_fin_nivel door is detached, dropped
		// to local y 0 and removed with its parent, and the player's physics is handed back.
		// Destroy waits until the end of the frame, so Start keeps running, but with no parent the
		// block below is skipped.
		if (Application.loadedLevelName.StartsWith("Level"))
		{
			if (!transform.parent.name.StartsWith("Puerta_fin_nivel"))
			{
				elevador = transform.parent.gameObject;
			}
			if (!transform.parent.name.StartsWith("Puerta_fin_nivel"))
			{
				transform.parent = null;
				Vector3 p = transform.localPosition;
				p.y = 0;
				transform.localPosition = p;
				AManager.cinematica = false;
				if (AManager.player && AManager.player.GetComponent<Rigidbody>())
				{
					AManager.player.GetComponent<Rigidbody>().isKinematic = false;
				}
				GameObject.DestroyObject(elevador);
				GameObject.DestroyObject(this);
			}
		}
		if (transform.parent)
		{
			if (!transform.parent.name.StartsWith("Puerta_fin_nivel"))
			{
				// Non-door parent: the target is local height 30.639, and the player's target
				// height is 1.76.
				pos_final_plataforma = new Vector3(transform.localPosition.x,30.639f,transform.localPosition.z);
				if (AManager.player)
				{
					pos_altura_final = new Vector3(AManager.player.transform.position.x,1.76f,AManager.player.transform.position.z);
				}
			}
			else
			{
				// End-of-level door: the target is 10 above the current local height, and the
				// player is to be lifted 5 higher.
				pos_final_plataforma = new Vector3(transform.localPosition.x,transform.localPosition.y + 10,transform.localPosition.z);
				if (AManager.player)
				{
					pos_altura_final = new Vector3(AManager.player.transform.position.x,AManager.player.transform.position.y + 5,AManager.player.transform.position.z);
				}
			}
		}
		pos_camara_final = new Vector3(-0.03830608f,3.671148f,-6.399187f);
		rot_camara_final = Quaternion.Euler(14.0319f,0,0);
		script_main = ((Main)(GameObject.Find("Script").GetComponent("Main")));
	}
	
	public virtual void  Update()
	{
		if (subir)
		{
			Debug.Log("going up...");
			if (Application.loadedLevelName.StartsWith("Level"))
			{
				// Slerp with t = deltaTime covers only part of the way each frame and slows near
				// the target, so arrival is tested with a 0.01 tolerance instead of equality.
				if (Mathf.Abs(transform.localPosition.y - 30.639f) < 0.01f)
				{
					script_main.GetSonidoElevador().Stop();
					transform.parent = null;
					GameObject.DestroyObject(elevador);
					GameObject.DestroyObject(this);
				}
				else
				{
					transform.localPosition = Vector3.Slerp(transform.localPosition,pos_final_plataforma,1 * Time.deltaTime);
					// Restarts the loop sound if it has stopped, so it keeps playing for the whole
					// ride.
					if (!script_main.GetSonidoElevador().isPlaying)
					{
						script_main.GetSonidoElevador().Play();
					}
				}
				if (AManager.cinematica)
				{
					Debug.Log("In level is cinematica ");
					// Within 0.3 of the target height the player counts as up. Under a non-door
					// parent the player also gets gravity and physics back and is unparented.
					// Under an end-of-level door only player_arriba is set, so the player keeps
					// riding.
					if (Mathf.Abs(AManager.player.transform.position.y - pos_altura_final.y) <= 0.3f)
					{
						player_arriba = true;
						Debug.Log("Player arriba ");
						if (transform.parent && !transform.parent.name.StartsWith("Puerta_fin_nivel"))
						{
							AManager.cinematica = false;
							AManager.player.GetComponent<Rigidbody>().useGravity = true;
							AManager.player.GetComponent<Rigidbody>().isKinematic = false;
							AManager.player.transform.parent = null;
						}
					}
				}
			}
			else
			{
				// Menu scene: the platform rises to world y 6.085946, and within 1 unit it records
				// its x and loads the selected level. Example: at x 50 the position is saved; at x
				// 120 it is not, because only -13 < x < 118 is kept.
				if (Vector3.Distance(transform.position,new Vector3(transform.position.x,6.085946f,transform.position.z)) < 1)
				{
					if (transform.position.x > -13)
					{
						if (transform.position.x < 118)
						{
							PlayerPrefs.SetFloat(GAME_PREFS_LAST_POS_MENU_X,transform.position.x);
							PlayerPrefs.Save();
						}
					}
					AManager.cargando_nivel = true;
					if (AManager.next_level > 0)
					{
						Debug.Log("ENTRO A NIVEL DESDE MENU");
						Application.LoadLevel("Level" + AManager.next_level);
					}
				}
				else
				{
					transform.position = Vector3.Slerp(transform.position,new Vector3(transform.position.x,6.085946f,transform.position.z),1 * Time.deltaTime);
				}
			}
		}
		else
		{
			if (caminar_al_centro)
			{
				// The target is 0.5 units in front of the center, at the player's own height. The
				// step is the offset times 3 per second, so the walk slows as the gap shrinks.
				// Example: 2 units away at 60 fps, the first step is 0.1.
				Vector3 transDirection = new Vector3(transform.position.x,AManager.player.transform.position.y,transform.position.z - 0.5f) - AManager.player.transform.position;
				AManager.player.transform.Translate(transDirection * Time.deltaTime * 3,Space.World);
				Vector3 relativePos = transform.position - AManager.player.transform.position;
				Quaternion rotation = Quaternion.LookRotation(new Vector3(relativePos.x,transform.position.y,relativePos.z));
				AManager.player.transform.rotation = rotation;
				// The x and z components of the rotation are zeroed so the player stays upright
				// while facing the platform.
				Quaternion rot = AManager.player.transform.rotation;
				rot.x = 0;
				AManager.player.transform.rotation = rot;
				rot = AManager.player.transform.rotation;
				rot.z = 0;
				AManager.player.transform.rotation = rot;
				// The player boards once within 1 unit of the center on z. It is parented so it
				// rides along, running stops, and the ascent and its sound start.
				if (AManager.player.transform.position.z >= transform.position.z - 1)
				{
					AManager.player.transform.parent = transform;
					caminar_al_centro = false;
					((Animator)(AManager.player.transform.gameObject.GetComponent(typeof(Animator)))).SetBool("Correr",false);
					subir = true;
					ReproducirElevador();
				}
			}
		}
		// Checked every frame, ascending or not: the platform coming within 1 unit of 2 below
		// pos_altura_final.y changes scene. Under an end-of-level door this only happens in the
		// last two scene indices, which return to scene 0; with 10 scenes those are indices 8 and
		// 9.
		if (Vector3.Distance(transform.position,new Vector3(transform.position.x,pos_altura_final.y - 2,transform.position.z)) < 1)
		{
			if (transform.parent)
			{
				if (transform.parent.name.StartsWith("Puerta_fin_nivel"))
				{
					if (Application.loadedLevel >= Application.levelCount - 2)
					{
						Application.LoadLevel(0);
					}
				}
			}
			else
			{
				// With no parent, in the Menu scene, the selected level is loaded by its index.
				if (AManager.next_level > 0)
				{
					if (Application.loadedLevelName == "Menu")
					{
						AManager.cargando_nivel = true;
						Puerta p = ((Puerta)(GameObject.Find("Puerta" + AManager.next_level).transform.GetComponent(typeof(Puerta))));
						Application.LoadLevel(AManager.next_level);
					}
				}
			}
		}
	}
	
	public virtual void  OnCollisionStay(Collision collision)
	{
		// Runs every physics step while touching, but AManager.cinematica is set below, so the
		// boarding setup runs once per ride.
		if (collision.transform.tag == "Player")
		{
			if (AManager.player)
			{
				if (!AManager.cinematica)
				{
					if (!player_arriba)
					{
						Debug.Log("soy player no estoy aun arriba ");
						// A player in the ball state is turned back and lifted to 1.7 above the
						// platform before boarding.
						if (((Animator)(collision.transform.gameObject.GetComponent(typeof(Animator)))).GetCurrentAnimatorStateInfo(0).IsName("Base Layer.Bola"))
						{
							script_main.ConvertirABola(false);
							float set = transform.position.y + 1.7f;
							Vector3 pos = AManager.player.transform.position;
							pos.y = set;
							AManager.player.transform.position = pos;
							Debug.Log("subo player");
						}
						AManager.cinematica = true;
						AManager.player.GetComponent<Rigidbody>().isKinematic = true;
						// A Puerta on the parent is told the elevator is rising; a parent without
						// one is skipped.
						Puerta p = ((Puerta)(transform.parent.gameObject.GetComponent(typeof(Puerta))));
						if (p)
						{
							p.SetSubiendoElevador(true);
						}
						if (Application.loadedLevelName.StartsWith("Level"))
						{
							if (transform.parent.name.StartsWith("Puerta_fin_nivel"))
							{
								pos_altura_final = new Vector3(AManager.player.transform.position.x,AManager.player.transform.position.y + 12.5f,AManager.player.transform.position.z);
								Debug.Log("I am level, pos altura final " + pos_altura_final);
							}
						}
						// Boarding starts with the walk to the center; Update turns it into the
						// ascent.
						if (!subir)
						{
							caminar_al_centro = true;
							((Animator)(collision.transform.gameObject.GetComponent(typeof(Animator)))).SetBool("Correr",true);
							Debug.Log("No Up, caminar al centro  " + caminar_al_centro);
						}
					}
				}
			}
		}
	}
	
	public virtual void  OnCollisionExit(Collision collision)
	{
		if (collision.transform.tag == "Player")
		{
			if (AManager.player)
			{
				// Leaving contact unparents the player so it no longer follows the platform.
				AManager.player.transform.parent = null;
			}
		}
	}
	
	public virtual void  OnTriggerEnter(Collider other)
	{
		// The end-of-level marker halts the ascent by clearing subir.
		if (other.transform.tag == "Chivato_fin_nivel")
		{
			subir = false;
			Debug.Log("choco con Chivato_fin_nivel");
		}
	}
	
	public virtual void  ReproducirElevador()
	{
		script_main.GetSonidoElevador().Play();
	}
	
	public virtual void  SalirDeElevador()
	{
		((Animator)(AManager.player.GetComponent(typeof(Animator)))).SetBool("Correr",true);
		// Moves one frame's step at 10 units per second, so walking out needs a call every frame.
		AManager.player.transform.Translate(AManager.player.transform.forward * Time.deltaTime * 10,Space.World);
	}
	
	public virtual void  Main()
	{
	}
}
