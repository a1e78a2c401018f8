/*
 * Each frame freezes the Rigidbody's rotation and zeroes its velocity, holding it still.
 */
using System;
using UnityEngine;

[Serializable]
public class Big_navy : MonoBehaviour
{
	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		GetComponent<Rigidbody>().freezeRotation = true;
		GetComponent<Rigidbody>().velocity = Vector3.zero;
	}
}
