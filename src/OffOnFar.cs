/*
 * Each frame this object's renderer is shown only while the player is closer than distance; at
 * exactly distance it is hidden, and with no player nothing changes.
 */
using UnityEngine;

public class OffOnFar : MonoBehaviour {

	public float distance;
	
	public virtual void Start () {
		
	}
	
	public virtual void Update () {
		if(AManager.player)
		{
			if(Vector3.Distance(AManager.player.transform.position, transform.position) < distance)
			((Renderer)transform.GetComponent("Renderer")).enabled = true;
		else
			((Renderer)transform.GetComponent("Renderer")).enabled = false;
		}
	}
}
