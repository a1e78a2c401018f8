/*
 * An empty behaviour; both Start and Update do nothing.
 */
using System;
using UnityEngine;

[Serializable]
public class Camera_manual : MonoBehaviour
{
	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}
}
