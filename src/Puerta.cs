/*
 * Controls a two-leaf sliding door. Each frame, it checks whether the player is within 7 units of
 * the door's Suelo child, which it treats as the elevator floor. A nearby player calls
 * OnPlayerNear, which opens the door unless it is locked. Leaving, or riding the elevator, closes
 * it unless soloAbrir is set. Opening slides the leaves apart until the left leaf is distancia
 * from its closed position, and closing eases them back. The moving-door sound comes from Main and
 * is shared with other doors, and cierre_reproducido makes the end sound play once per movement.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class Puerta : MonoBehaviour
{
	public float velocidad;

	public float velocidad_cerrar;

	private bool abrir;

	public bool soloAbrir;

	private GameObject puerta_izq;

	private GameObject puerta_der;

	private Vector3 pos_puerta_izq_abierta;

	private Vector3 pos_puerta_der_abierta;

	private Vector3 pos_puerta_izq_cerrada;

	private Vector3 pos_puerta_der_cerrada;

	private bool visible;

	public float distancia;

	private bool cierre_reproducido;

	private Main script_main;

	private float dist_izq;

	public bool puerta_abierta;

	private bool bloqueada;

	private bool bloqueado_reproducido;

	private bool player_cerca;

	private bool subiendo_elevador;

	private GameObject elevador;

	public bool tiene_llave;

	public Puerta()
	{
		distancia = 3.2f;
		// Starting as true means a door already at rest at load plays no closing sound on the
		// first frame.
		cierre_reproducido = true;
	}

	public virtual void Awake()
	{

		// Any direct child tagged Candado marks the door as locked before Start runs.
		foreach (Transform child in transform)
		{
			if (child.transform.tag == "Candado")
			{
				bloqueada = true;
				break;
			}
		}
	}

	public virtual void Start()
	{
		script_main = (Main)GameObject.Find("Script").GetComponent("Main");
		puerta_izq = transform.Find("Puerta_izquierda").gameObject;
		// The leaves get kinematic rigidbodies and are moved only through their transforms below.
		Rigidbody rigidbody_izq = (Rigidbody)puerta_izq.gameObject.AddComponent(typeof(Rigidbody));
		rigidbody_izq.isKinematic = true;
		rigidbody_izq.useGravity = false;
		rigidbody_izq.collisionDetectionMode = CollisionDetectionMode.ContinuousDynamic;
		puerta_der = transform.Find("Puerta_derecha").gameObject;
		Rigidbody rigidbody_der = (Rigidbody)puerta_der.gameObject.AddComponent(typeof(Rigidbody));
		rigidbody_der.isKinematic = true;
		rigidbody_der.useGravity = false;
		rigidbody_der.collisionDetectionMode = CollisionDetectionMode.ContinuousDynamic;
		pos_puerta_izq_cerrada = puerta_izq.transform.localPosition;
		pos_puerta_der_cerrada = puerta_der.transform.localPosition;
		
		foreach (Transform child in transform)
		{
			if (child.transform.name == "Suelo")
			{
				// Update reads elevador every frame, so the door needs a child named Suelo.
				elevador = child.gameObject;
				break;
			}
		}
	}

	public virtual void Update()
	{
		if (AManager.player)
		{
			// SetSubiendoElevador(true) counts the player as away even when close, so the door
			// closes behind the elevator.
			if (Vector3.Distance(AManager.player.transform.position, elevador.transform.position) < 7 && !subiendo_elevador)
			{
				player_cerca = true;
				OnPlayerNear();
			}
			else
			{
				player_cerca = false;
				// Clearing this lets the locked sound play once again on the next approach.
				bloqueado_reproducido = false;
				if (!soloAbrir)
				{
					SetOpen(false);
				}
			}
		}
		if (abrir)
		{
			dist_izq = Vector3.Distance(puerta_izq.transform.localPosition, pos_puerta_izq_cerrada);
			// Translate moves in the leaves' local space, so each leaf slides left or right along
			// its own axis.
			if (dist_izq < distancia)
			{
				puerta_izq.transform.Translate(Vector3.left * Time.deltaTime * velocidad);
				puerta_der.transform.Translate(Vector3.right * Time.deltaTime * velocidad);
				cierre_reproducido = false;
				if (!script_main.GetMovingDoor().isPlaying)
				{
					script_main.GetMovingDoor().Play();
				}
			}
			else if (!cierre_reproducido)
			{
				// puerta_abierta becomes true only once the leaves reach full travel, not when
				// opening starts.
				puerta_abierta = true;
				script_main.PlayOpenedOrClosesDoor();
				cierre_reproducido = true;
				if (script_main.GetMovingDoor().isPlaying)
				{
					script_main.GetMovingDoor().Stop();
				}
			}
		}
		else
		{
			if (!soloAbrir)
			{
				if (!player_cerca || subiendo_elevador)
				{
					dist_izq = Vector3.Distance(puerta_izq.transform.localPosition, pos_puerta_izq_cerrada);
					if (dist_izq > 0.05f)
					{
						// Slerp with t = deltaTime × velocidad_cerrar eases the leaves toward the
						// closed position. They stop within 0.05 of it.
						puerta_izq.transform.localPosition = Vector3.Slerp(puerta_izq.transform.localPosition, pos_puerta_izq_cerrada, Time.deltaTime * velocidad_cerrar);
						puerta_der.transform.localPosition = Vector3.Slerp(puerta_der.transform.localPosition, pos_puerta_der_cerrada, Time.deltaTime * velocidad_cerrar);
						cierre_reproducido = false;
						puerta_abierta = false;
						if (!script_main.GetMovingDoor().isPlaying)
						{
							script_main.GetMovingDoor().Play();
						}
					}
					else if (!cierre_reproducido)
					{
						cierre_reproducido = true;
						script_main.StopOpenDoorSound();
						script_main.PlayOpenedOrClosesDoor();
						if (script_main.GetMovingDoor().isPlaying)
						{
							script_main.GetMovingDoor().Stop();
						}
					}
					// Returning here skips the idle-door sound check below.
					return;
				}
			}
			// Only a door halted while moving stops the shared sound; an idle one leaves it to others.
			if (!cierre_reproducido && script_main.GetMovingDoor().isPlaying)
			{
				script_main.GetMovingDoor().Stop();
			}
		}
	}

	public virtual void OnPlayerNear()
	{
		script_main = (Main)GameObject.Find("Script").GetComponent("Main");
		// End-of-level doors ignore bloqueada and open only when AManager.tiene_llave is set.
		if (this.transform.name.StartsWith("Puerta_fin_nivel"))
		{
			Debug.Log("on player near, tiene llave " + AManager.tiene_llave);
			if (AManager.tiene_llave)
			{
				bloqueada = false;
				HasKey();
				SetOpen(true);
			}
			else if (!bloqueado_reproducido)
			{
				bloqueado_reproducido = true;
				script_main.PlayLockedSound();
			}
		}
		else if (!bloqueada)
		{
			SetOpen(true);
		}
		else if (!bloqueado_reproducido)
		{
			bloqueado_reproducido = true;
			script_main.PlayLockedSound();
		}
		if (!this.transform.name.StartsWith("Puerta_fin_nivel"))
		{
			// The level number follows the sixth character of the name. For example, "Puerta3"
			// (length 7) parses "3", and "Puerta12" (length 8) parses "12".
			AManager.next_level = int.Parse(this.transform.name.Substring(6, this.transform.name.Length <= 7 ? 1 : 2));
		}
	}

	public virtual void HasKey()
	{
		if (this.transform.name.StartsWith("Puerta_fin_nivel"))
		{
			if (AManager.tiene_llave)
			{
				// Using the key hides the key icon and hands the padlock to physics, so it drops.
				GameObject.Find("Llave_texture").GetComponent<Renderer>().enabled = false;
				
				foreach (Transform child in transform)
				{
					if (child.transform.tag == "Candado")
					{
						child.GetComponent<Rigidbody>().isKinematic = false;
						Objeto objeto = (Objeto)child.transform.GetComponent(typeof(Objeto));
						if (objeto && !objeto.GetTocada())
						{
							objeto.SetTocada(true);
						}
						break;
					}
				}
			}
		}
	}

	public virtual void SetSubiendoElevador(bool result)
	{
		subiendo_elevador = result;
	}

	public virtual void SetOpen(bool result)
	{
		// With soloAbrir set, a true call latches. A later false keeps abrir unchanged, so the
		// door never recloses.
		abrir = ((!soloAbrir) ? result : ((!result) ? abrir : result));
	}

	public virtual bool IsOpened()
	{
		return puerta_abierta;
	}

	public virtual void SetLocked(bool result)
	{
		bloqueada = result;
	}
}
