/*
 * Tells the main camera's SmoothFollowCustom when this trigger is touching a wall. The wall is
 * recognised by the name prefix Pared_izquierda or Pared_derecha: entering sets the matching flag
 * and leaving clears it. Update keeps the object at its starting world rotation.
 */
using System;
using UnityEngine;

[Serializable]
public class Chocando_pared : MonoBehaviour
{
	private SmoothFollowCustom follow;

	private Quaternion ini_rotation;

	public virtual void Start()
	{
		ini_rotation = transform.rotation;
		// The camera component is looked up once here; every later trigger event reuses it.
		follow = (SmoothFollowCustom)Camera.main.GetComponent<Camera>().transform.GetComponent("SmoothFollowCustom");
	}

	public virtual void Update()
	{
		transform.rotation = ini_rotation;
	}

	public virtual void OnTriggerEnter(Collider collision)
	{
		if (collision.transform.name.StartsWith("Pared_izquierda"))
		{
			follow.Set_Chocando_pared_izquierda(true);
		}
		else if (collision.transform.name.StartsWith("Pared_derecha"))
		{
			follow.Set_Chocando_pared_derecha(true);
		}
	}

	public virtual void OnTriggerExit(Collider collision)
	{
		if (collision.transform.name.StartsWith("Pared_izquierda"))
		{
			follow.Set_Chocando_pared_izquierda(false);
		}
		else if (collision.transform.name.StartsWith("Pared_derecha"))
		{
			follow.Set_Chocando_pared_derecha(false);
		}
	}
}
