/*
 * A trigger probe reports to the Nave script whether a landing surface is below: touching a
 * trigger tagged Plataforma_inestable or Big_navy sets possible landing to true, and leaving one
 * sets it to false. Update resets the probe to its starting world rotation every frame.
 */
using System;
using UnityEngine;

[Serializable]
public class Chivato_suelo_debajo_nave : MonoBehaviour
{
	private Nave script_nave;

	private Quaternion rot_ini;

	public virtual void Start()
	{
		script_nave = (Nave)GameObject.Find("Nave").transform.GetComponent("Nave");
		rot_ini = transform.rotation;
	}

	public virtual void Update()
	{
		transform.rotation = rot_ini;
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		if (other.transform.tag == "Plataforma_inestable" || other.transform.tag == "Big_navy")
		{
			script_nave.SetPossibleLanding(true);
		}
	}

	/// <summary>
	/// Stay repeats true on every physics step, so leaving one surface while still inside another
	/// restores true on the next step.
	/// </summary>
	public virtual void OnTriggerStay(Collider other)
	{
		if (other.transform.tag == "Plataforma_inestable" || other.transform.tag == "Big_navy")
		{
			script_nave.SetPossibleLanding(true);
		}
	}

	public virtual void OnTriggerExit(Collider other)
	{
		if (other.transform.tag == "Plataforma_inestable" || other.transform.tag == "Big_navy")
		{
			script_nave.SetPossibleLanding(false);
		}
	}
}
