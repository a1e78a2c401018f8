/*
 * Runs a box that wakes its physics when the player comes near and is torn down once
 * SetDestruir(true) marks it. Caja_sorpresa and Caja_cristal boxes add cantidad_esferas to the
 * level point total on Awake. When destroyed, they spawn that many point spheres, release one
 * every 0.3 seconds, and then destroy themselves. Caja_metal boxes shrink by speed per frame until
 * their scale x reaches zero. RomperCaja acts on a given box: it hides the box and reveals its
 * children.
 */
using System;
using System.Collections;
using System.Linq;
using System.Runtime.CompilerServices;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class Caja : MonoBehaviour
{
	private int cantidad_esferas;

	private bool contando;

	private bool destruir;

	public float speed;

	private int indice;

	private int n_esferas_tocadas;

	private GameObject[] esferas_creadas;

	private float velocidad;

	private bool cajas_con_acelerador;

	private bool from_sphere;

	private Vector3 scale;

	private Vector3 local_pos;

	private Quaternion local_rot;

	private int id_sobre_plataforma_inestable;

	private GameObject esfera_cristal;

	public bool kinematic_manual;

	private float distance;

	/// <summary>
	/// Awake overwrites distance with 5 before any Update runs, so 5 is the working wake radius.
	/// </summary>
	public Caja()
	{
		cantidad_esferas = 5;
		distance = 30;
	}

	public virtual void Awake()
	{
		distance = 5;
		if (transform.name.StartsWith("Caja_sorpresa") || transform.name.StartsWith("Caja_cristal"))
		{
			Main main = (Main)GameObject.Find("Script").GetComponent("Main");
			// Registering here counts the box toward the level total as soon as it loads, before
			// it is broken.
			main.AddPuntosNivelTotal(cantidad_esferas);
			if (transform.name.StartsWith("Caja_cristal"))
			{
				esfera_cristal = AManager.GetChildByName(transform, "Esfera_puntos").gameObject;
			}
		}
		scale = new Vector3(2, 2, 2);
		// The starting local pose is kept so a box under a Ruleta_cajas parent is snapped back to
		// it every frame.
		local_pos = transform.localPosition;
		local_rot = transform.localRotation;
	}

	public virtual void Start()
	{
		// In Level7 kinematic_manual is forced on, so far-away boxes are never switched back to
		// kinematic.
		if (Application.loadedLevelName == "Level7")
		{
			kinematic_manual = true;
		}
	}

	public virtual void Update()
	{
		if (GetComponent<Rigidbody>())
		{
			velocidad = GetComponent<Rigidbody>().velocity.magnitude;
		}
		int i;
		if (destruir)
		{
			if (transform.name.StartsWith("Caja_sorpresa") || transform.name.StartsWith("Caja_cristal"))
			{
				// contando makes the spheres spawn only once, since destruir stays true on later
				// frames. With 5 spheres the releases happen at 0, 0.3, 0.6, 0.9 and 1.2 s, and
				// the box is destroyed on the fifth call.
				if (cantidad_esferas > 0 && !contando)
				{
					contando = true;
					if (esfera_cristal)
					{
						UnityEngine.Object.DestroyObject(esfera_cristal.gameObject);
					}
					esferas_creadas = new GameObject[cantidad_esferas];
					for (i = 0; i < cantidad_esferas; i++)
					{
						esferas_creadas[i] = (GameObject)UnityEngine.Object.Instantiate(AManager.esfera_punto_prefab, transform.position, AManager.esfera_punto_prefab.transform.rotation);
						esferas_creadas[i].AddComponent(typeof(Esfera_caja));
					}
					InvokeRepeating("DesplazarEsferasConRetraso", 0, 0.3f);
				}
			}
			else if (transform.name.StartsWith("Caja_metal"))
			{
				if (!(transform.localScale.x <= 0))
				{
					// This is a linear shrink: from x = 2 with speed 0.1 it takes about 20 frames
					// to reach zero.
					transform.localScale = transform.localScale - new Vector3(speed, speed, speed);
				}
				else
				{
					AManager.objetoCerca = null;
					UnityEngine.Object.DestroyObject(gameObject);
				}
			}
			else if (transform.name.StartsWith("Caja_cristal"))
			{
				if (!(transform.GetComponent<Renderer>().material.color.a <= -1))
				{
					transform.GetComponent<Renderer>().material.color = Color.Lerp(transform.GetComponent<Renderer>().material.color, new Color(transform.GetComponent<Renderer>().material.color.r, transform.GetComponent<Renderer>().material.color.g, transform.GetComponent<Renderer>().material.color.b, -1), Time.deltaTime * 1);
				}
				else
				{
					UnityEngine.Object.DestroyObject(gameObject);
				}
			}
		}
		if (AManager.player)
		{
			if (transform.parent && transform.parent.name.StartsWith("Ruleta_cajas"))
			{
				transform.localPosition = local_pos;
				transform.localRotation = local_rot;
			}
			if (AManager.cinematica)
			{
				GetComponent<Rigidbody>().isKinematic = true;
			}
			else if (GetComponent<Rigidbody>())
			{
				if (GetComponent<Rigidbody>().isKinematic)
				{
					// Closer than distance, the box turns dynamic and gets a small downward push
					// so it starts falling instead of resting in place.
					if (!(Vector3.Distance(AManager.player.transform.position, transform.position) >= distance))
					{
						GetComponent<Rigidbody>().AddForce(-Vector3.up * 10);
						GetComponent<Rigidbody>().isKinematic = false;
					}
				}
				else if (!(Vector3.Distance(AManager.player.transform.position, transform.position) < distance) && !kinematic_manual)
				{
					if (!(GetComponent<Rigidbody>().velocity.magnitude >= 0.5f))
					{
						GetComponent<Rigidbody>().isKinematic = true;
					}
					else if (transform.parent && transform.parent.tag == "Ruleta_cajas")
					{
						GetComponent<Rigidbody>().isKinematic = true;
					}
				}
			}
		}
	}

	public virtual void OnCollisionEnter(Collision collision)
	{
		if (collision.transform.tag == "Plataforma_inestable")
		{
			// The platform's instance ID is read through IdSobrePlataformaInestable. It is 0
			// before the first contact and -1 after leaving a platform.
			id_sobre_plataforma_inestable = collision.transform.GetInstanceID();
		}
		else if (collision.transform.tag == "Caja")
		{
			// While being destroyed, a box stops colliding with any box it touches, but only when
			// both colliders exist and are enabled.
			if (destruir)
			{
				if (transform.GetComponent<Collider>())
				{
					if (collision.collider)
					{
						if (transform.GetComponent<Collider>().enabled)
						{
							if (collision.collider.enabled)
							{
								Physics.IgnoreCollision(transform.GetComponent<Collider>(), collision.collider);
							}
						}
					}
				}
			}
		}
	}

	public virtual void OnCollisionExit(Collision collision)
	{
		if (collision.transform.tag == "Plataforma_inestable")
		{
			id_sobre_plataforma_inestable = -1;
		}
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		if (other.transform.tag == "Chivato_caida" || other.transform.tag == "Agua")
		{
			UnityEngine.Object.DestroyObject(gameObject);
		}
	}

	public virtual void DesplazarEsferasConRetraso()
	{
		Esfera_caja esfera_caja = null;
		// A sphere already destroyed still counts, so n_esferas_tocadas reaches cantidad_esferas
		// and the repeat can stop.
		if (esferas_creadas[indice])
		{
			esfera_caja = (Esfera_caja)esferas_creadas[indice].transform.GetComponent(typeof(Esfera_caja));
			esfera_caja.SetTocada(true);
			n_esferas_tocadas++;
		}
		else
		{
			n_esferas_tocadas++;
		}
		// indice advances past a missing sphere too, so the next call looks at the next one.
		indice++;
		if (n_esferas_tocadas == cantidad_esferas)
		{
			CancelInvoke("DesplazarEsferasConRetraso");
			UnityEngine.Object.DestroyObject(gameObject);
		}
	}

	public virtual void RomperCaja(Transform caja)
	{
		// This breaks the box passed in, not necessarily this one: it plays the sound, hides the
		// renderer and freezes the box's body.
		Main main = (Main)GameObject.Find("Script").GetComponent("Main");
		main.PlayGlassBreakSound();
		caja.GetComponent<Renderer>().enabled = false;
		caja.GetComponent<Rigidbody>().isKinematic = true;
		Transform current;
		// Shows the hidden children of the box; physics pieces ignore the player, and point
		// spheres are unparented and made collectable. The children are listed first, so
		// unparenting one skips none.
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(caja.transform.Cast<Transform>().ToList());
		while (enumerator.MoveNext())
		{
			object obj = enumerator.Current;
			if (!(obj is Transform))
			{
				obj = RuntimeServices.Coerce(obj, typeof(Transform));
			}
			current = (Transform)obj;
			current.gameObject.SetActive(true);
			UnityRuntimeServices.Update(enumerator, (object)current);
			// Revealed pieces with a Rigidbody are set to ignore the player's collider, so debris
			// and player do not collide.
			if (current.GetComponent<Rigidbody>())
			{
				Physics.IgnoreCollision(current.GetComponent<Collider>(), AManager.player.transform.GetComponent<Collider>());
				UnityRuntimeServices.Update(enumerator, (object)current);
			}
			if (current.transform.tag == "Esfera_punto")
			{
				current.transform.parent = null;
				UnityRuntimeServices.Update(enumerator, (object)current);
				current.GetComponent<Collider>().enabled = true;
				UnityRuntimeServices.Update(enumerator, (object)current);
			}
		}
	}

	public virtual void SetFromSphere(bool result)
	{
		from_sphere = result;
	}

	public virtual void SetDestruir(bool result)
	{
		destruir = result;
		// Only Caja_sorpresa boxes count here, and the 3D score shows current/total, for example
		// 3/10.
		if (transform.name.StartsWith("Caja_sorpresa"))
		{
			AManager.cajas_nivel_actuales++;
			((TextMesh)GameObject.Find("Score_3D_cajas").GetComponent(typeof(TextMesh))).text = string.Empty + AManager.cajas_nivel_actuales + "/" + AManager.cajas_nivel_totales;
		}
	}

	public virtual bool GetDestruir()
	{
		return destruir;
	}

	public virtual bool IsDestroying()
	{
		return destruir;
	}

	public virtual void OnDestroy()
	{
		// When the box is destroyed, a parent not named with the Ruleta_caja prefix is destroyed
		// too if it holds fewer than two children, so a holder left with only this box is cleaned
		// up.
		if (transform.parent)
		{
			if (!transform.parent.name.StartsWith("Ruleta_caja"))
			{
				if (transform.parent.transform.childCount < 2)
				{
					UnityEngine.Object.DestroyObject(transform.parent.gameObject);
				}
			}
		}
	}

	public virtual int IdSobrePlataformaInestable()
	{
		return id_sobre_plataforma_inestable;
	}
}
