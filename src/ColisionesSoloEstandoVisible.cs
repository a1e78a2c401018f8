/*
 * Turns the collider, and a Rigidbody's collision detection, off while no camera renders the
 * object and back on when one does, logging the change for objects tagged Caja.
 */
using System;
using UnityEngine;

[Serializable]
public class ColisionesSoloEstandoVisible : MonoBehaviour
{
	private bool visible;

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}

	/// <summary>
	/// Off screen, the object takes no part in collisions; GetComponent&lt;Collider&gt;() is
	/// assumed to exist.
	/// </summary>
	public virtual void OnBecameInvisible()
	{
		if (transform.tag == "Caja")
		{
			Debug.Log("invisible caja");
		}
		visible = false;
		if (GetComponent<Rigidbody>())
		{
			transform.GetComponent<Rigidbody>().detectCollisions = false;
		}
		transform.GetComponent<Collider>().enabled = false;
	}

	public virtual void OnBecameVisible()
	{
		if (transform.tag == "Caja")
		{
			Debug.Log("visible caja");
		}
		visible = true;
		transform.GetComponent<Collider>().enabled = true;
		// Without a Rigidbody only the collider is re-enabled; with one, detectCollisions is
		// restored too.
		if (GetComponent<Rigidbody>())
		{
			transform.GetComponent<Rigidbody>().detectCollisions = true;
		}
	}
}
