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

	/// <summary>
	/// Entering the zone hands the main camera a fixed rotation built from the Euler angles in
	/// `rotation`.
	/// </summary>
	public virtual void OnTriggerEnter(Collider other)
	{
		if (((Component)((Component)other).transform).tag == "Player")
		{
			SmoothFollowCustom for_edit_script = (SmoothFollowCustom)((Component)((Component)((Component)Camera.main).GetComponent<Camera>()).transform).GetComponent("SmoothFollowCustom");
			for_edit_script.SetRotate(true);
			for_edit_script.SetRotateByTrigger(true);
			for_edit_script.SetDesiredRotation(Quaternion.Euler(rotation));
			for_edit_script = null;
		}
	}

	/// <summary>
	/// Leaving the zone gives control back to the camera but keeps rotation on.
	/// </summary>
	public virtual void OnTriggerExit(Collider other)
	{
		if (((Component)((Component)other).transform).tag == "Player")
		{
			SmoothFollowCustom for_edit_script = (SmoothFollowCustom)((Component)((Component)((Component)Camera.main).GetComponent<Camera>()).transform).GetComponent("SmoothFollowCustom");
			for_edit_script.SetRotate(true);
			for_edit_script.SetRotateByTrigger(false);
			for_edit_script = null;
		}
	}
}
