/*
 * A ground enemy lies dormant with a pulsing radar until the player comes within 8 units while the
 * enemy is on screen. It then rises 0.8 units, starts a once-per-second alarm and, once risen,
 * chases the player. It explodes on touching the player or on the avisos_alarma-th alarm tick, and
 * it damages the player only within 5 units. Explotar hides the body and collider at once, and the
 * object is destroyed on the next Update.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang.Runtime;

[Serializable()]
public class Enemigo1 : MonoBehaviour
{
	private Animator animator;
	
	private bool levantarse;
	
	private float altura_final;
	
	private bool girar;
	
	private bool levantado;
	
	private bool explotar;
	
	/// <summary>
	/// Count of PlayAlarm calls; reaching avisos_alarma sets off the explosion.
	/// </summary>
	private float indice_alarma;
	
	private bool alarma_on;
	
	private Renderer renderer_enemigo;
	
	public int avisos_alarma = 8;
	
	/// <summary>
	/// Child whose name starts with "Radar"; its scale pulses while the enemy is dormant.
	/// </summary>
	private GameObject radar;
	
	public float speed_scale;
	
	private bool explotando;
	
	public virtual void  Start()
	{
		animator = ((Animator)(GetComponent(typeof(Animator))));
		animator.SetBool("Correr",false);
		altura_final = transform.position.y + 0.8f;
		renderer_enemigo = GetRenderer(gameObject);
		// Scans only direct children; if several names start with Radar, the last one wins.
		IEnumerator hijos = UnityRuntimeServices.GetEnumerator(transform);
		while (hijos.MoveNext())
		{
			Transform t = ((Transform)(Boo.Lang.Runtime.RuntimeServices.Coerce(hijos.Current,typeof(Transform))));
			if (t.transform.name.StartsWith("Radar"))
			{
				radar = t.gameObject;
				UnityRuntimeServices.Update(hijos,t);
			}
		}
	}
	
	public virtual void  Update()
	{
		// Set again every frame so physics cannot tip the body over.
		GetComponent<Rigidbody>().freezeRotation = true;
		if (AManager.player)
		{
			if (renderer_enemigo.isVisible)
			{
				if (Vector3.Distance(transform.position,AManager.player.transform.position) < 50)
				{
					if (AManager.player)
					{
						// The 8-unit trigger fires once because levantarse latches, and explotar
						// keeps the alarm from being scheduled twice. The first alarm tick comes 1
						// second later, then one every second.
						if (Vector3.Distance(transform.position,AManager.player.transform.position) < 8)
						{
							if (!levantarse)
							{
								levantarse = true;
								girar = true;
								animator.SetBool("Correr",true);
								if (!explotar)
								{
									explotar = true;
									InvokeRepeating("PlayAlarm",1,1);
								}
							}
						}
						if (!levantarse)
						{
							// The radar grows in x and z at speed_scale per second and snaps back
							// to zero at 1.5, giving a repeating sweep.
							if (radar.transform.localScale.x < 1.5f)
							{
								radar.transform.localScale = radar.transform.localScale + new Vector3(speed_scale * Time.deltaTime,0,speed_scale * Time.deltaTime);
							}
							else
							{
								radar.transform.localScale = new Vector3(0,1,0);
							}
						}
						else
						{
							radar.gameObject.SetActive(false);
						}
					}
				}
			}
		}
		// Physics comes back only after the enemy has risen to within 0.01 of its height, which the
		// slerp's tail would never quite reach. Chasing starts the frame after that.
		if (!levantado)
		{
			if (levantarse)
			{
				if (transform.position.y < altura_final - 0.01f)
				{
					Debug.Log("levantarse " + altura_final);
					transform.position = Vector3.Slerp(transform.position,new Vector3(transform.position.x,altura_final,transform.position.z),Time.deltaTime * 20);
				}
				else
				{
					levantado = true;
					GetComponent<Rigidbody>().isKinematic = false;
				}
			}
		}
		else
		{
			Perseguir(AManager.player);
		}
		// The object is removed here, on the Update run after Explotar, which only hid it.
		if (explotando)
		{
			GameObject.DestroyObject(gameObject);
		}
	}
	
	public virtual void  Perseguir(GameObject target)
	{
		if (target)
		{
			Vector3 targetPos = target.transform.position;
			targetPos.y = transform.position.y;
			transform.LookAt(targetPos);
			// Moves at 9 units per second toward the player at the enemy's own height, so it never
			// tilts up or down.
			transform.Translate(Vector3.forward * Time.deltaTime * 9);
		}
	}
	
	public virtual Renderer GetRenderer(GameObject objeto)
	{
		// Returns the first Renderer in the object or its children, or null if there is none.
		int i = 0;
		Renderer[] objRenders = objeto.GetComponentsInChildren<Renderer>();
		return ((!(i >= objRenders.Length) ? objRenders[i].GetComponent<Renderer>() : null));
	}
	
	public virtual void  OnCollisionEnter(Collision collision)
	{
		if (collision.transform.tag == "Player")
		{
			Explotar();
			explotar = true;
		}
	}
	
	public virtual void  OnTriggerEnter(Collider other)
	{
		// Falling out or landing in water removes the enemy with no explosion and no damage.
		if (other.transform.tag == "Chivato_caida" || other.transform.tag == "Agua")
		{
			Debug.Log("soy enemigo1 y estoy en chivato caida");
			GameObject.DestroyObject(gameObject);
		}
	}
	
	public virtual void  OnCollisionExit(Collision collision)
	{
		girar = false;
	}
	
	public virtual bool IsUp()
	{
		return levantado;
	}
	
	public virtual bool AlarmaOn()
	{
		return alarma_on;
	}
	
	public virtual void  Explotar()
	{
		// Guarded so only the first call spawns the explosion and deals damage.
		if (!explotando)
		{
			explotando = true;
			Main script_main = ((Main)(GameObject.Find("Script").GetComponent("Main")));
			Instantiate(script_main.explosion_prefab,this.transform.position,script_main.explosion_prefab.transform.rotation);
			script_main.PlayExplossionSound();
			if (Vector3.Distance(transform.position,AManager.player.transform.position) < 5)
			{
				script_main.QuitarEnergia();
			}
			int i = 0;
			Renderer[] objRenders = transform.GetComponentsInChildren<Renderer>();
			for (int len = objRenders.Length; i < len; i++)
			{
				objRenders[i].enabled = false;
			}
			transform.GetComponent<Collider>().enabled = false;
			CancelInvoke("PlayAlarm");
		}
	}
	
	public virtual void  PlayAlarm()
	{
		
		Main script_main = ((Main)(GameObject.Find("Script").GetComponent("Main")));
		script_main.PlayAlarm();
		indice_alarma += 1;
		// With the default of 8, the explosion comes on the 8th tick, about 8 seconds after the
		// trigger.
		if (indice_alarma == avisos_alarma)
		{
			Explotar();
		}
	}
	
	public virtual void  Main()
	{
	}
}
