using System;
using UnityEngine;

[Serializable]
public class Control_rampa : MonoBehaviour
{
	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		if (AManager.player)
		{
			// Within 20 units the ramp collider is off only while the player is on the ramp;
			// otherwise it is restored.
			if (!(Vector3.Distance(AManager.player.transform.position, transform.position) >= 20))
			{
				Debug.Log("DESACTIVO CHOQUE");
				if (AManager.enRampa)
				{
					Debug.Log("DESACTIVO CHOQUE");
					transform.GetComponent<Collider>().enabled = false;
				}
				else
				{
					transform.GetComponent<Collider>().enabled = true;
				}
			}
			else
			{
				transform.GetComponent<Collider>().enabled = true;
			}
		}
	}
}
