/*
 * Acts as a trigger volume that steers the main camera's SmoothFollowCustom. When a Player-tagged
 * collider enters, it enables rotation toward Euler(rotation) by trigger. On exit it keeps
 * rotation enabled but clears the trigger flag.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class Rotate_cam_by_trigger : MonoBehaviour
{
	public Vector3 rotation;

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		if (other.transform.tag == "Player")
		{
			SmoothFollowCustom script_camara = (SmoothFollowCustom)Camera.main.GetComponent<Camera>().transform.GetComponent("SmoothFollowCustom");
			script_camara.SetRotate(true);
			script_camara.SetRotateByTrigger(true);
			// rotation holds Euler angles in degrees, so (0, 90, 0) turns the camera a quarter
			// turn about the vertical.
			script_camara.SetDesiredRotation(Quaternion.Euler(rotation));
		}
	}

	public virtual void OnTriggerExit(Collider other)
	{
		if (other.transform.tag == "Player")
		{
			SmoothFollowCustom script_camara = (SmoothFollowCustom)Camera.main.GetComponent<Camera>().transform.GetComponent("SmoothFollowCustom");
			script_camara.SetRotate(true);
			script_camara.SetRotateByTrigger(false);
		}
	}
}
