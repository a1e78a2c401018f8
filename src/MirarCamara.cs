/*
 * Each frame the object is visible, it turns to face the main camera about the vertical axis.
 */
using UnityEngine;

public class MirarCamara : MonoBehaviour {

	public virtual void Start () {
		
	}
	
	public virtual void Update () {
		if(((Renderer)GetComponent("Renderer")).isVisible)
		{
			Vector3 forward = ((Camera)Camera.main.GetComponent("Camera")).transform.position - transform.position;
			// Zeroing x and z leaves only the height gap, so the look target becomes the camera's
			// position lowered to this object's height. The 180° turn then points the object's
			// forward away from the camera.
			forward.x = forward.z = 0;			
			transform.LookAt(((Camera)Camera.main.GetComponent("Camera")).transform.position - forward);
			transform.Rotate(0,180,0);
		}
	}
}
