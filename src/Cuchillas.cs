/*
 * Moves the object between its start position and a point 2 units above it. This happens only
 * while its renderer is visible and the player is within 40 horizontal units. It rises with a Lerp
 * factor of 10·deltaTime and falls with 5·deltaTime. When it comes within 0.1 units of either end
 * it waits 2 seconds through Invoke before reversing, and invocando allows only one pending wait
 * at a time.
 */
using System;
using System.Runtime.CompilerServices;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class Cuchillas : MonoBehaviour
{
	private Vector3 ini_pos;

	private bool regresar;

	private float distancia_max;

	private bool invocando;

	private Vector3 final_pos;

	public virtual void Start()
	{
		ini_pos = transform.position;
		distancia_max = 2;
		final_pos = new Vector3(ini_pos.x, ini_pos.y + distancia_max, ini_pos.z);
	}

	public virtual void Update()
	{
		if (GetComponent<Renderer>().isVisible)
		{
			if (AManager.player)
			{
				// Using the player's own y for this point measures only the horizontal gap, so
				// height differences are ignored.
				if (!(Vector3.Distance(AManager.player.transform.position, new Vector3(transform.position.x, AManager.player.transform.position.y, transform.position.z)) >= 40))
				{
					if (!regresar)
					{
						if (!(Vector3.Distance(transform.position, final_pos) <= 0.1f))
						{
							Debug.Log("SUBIENDO " + Vector3.Distance(transform.position, final_pos));
							transform.position = Vector3.Lerp(transform.position, final_pos, 10 * Time.deltaTime);
						}
						else if (!invocando)
						{
							invocando = true;
							// Cancelling the opposite callback keeps a stale one from flipping the
							// direction early.
							CancelInvoke("ReturnOffDelay");
							Invoke("ReturnDelay", 2);
						}
					}
					else if (!(Vector3.Distance(transform.position, ini_pos) <= 0.1f))
					{
						Debug.Log("BAJANDO " + Vector3.Distance(transform.position, ini_pos));
						transform.position = Vector3.Lerp(transform.position, ini_pos, 5 * Time.deltaTime);
					}
					else if (!invocando)
					{
						invocando = true;
						CancelInvoke("ReturnDelay");
						Invoke("ReturnOffDelay", 2);
					}
				}
			}
		}
	}

	public virtual void ReturnDelay()
	{
		regresar = true;
		invocando = false;
	}

	public virtual void ReturnOffDelay()
	{
		regresar = false;
		invocando = false;
	}
}
