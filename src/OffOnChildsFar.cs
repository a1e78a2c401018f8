/*
 * Hides this object's renderer and deactivates all its direct children while the player is at or
 * beyond distance, and restores them once the player comes closer.
 */
using UnityEngine;

public class OffOnChildsFar : MonoBehaviour {

	public float distance;
	/// <summary>
	/// Holds the state last applied, so children are toggled only when the player crosses the
	/// threshold, not every frame.
	/// </summary>
	private bool active_childs = true;
	
	
	public virtual void Start () {
		
	}
	
	public virtual void Update () {
		
		if(AManager.player)
		{
			if(Vector3.Distance(AManager.player.transform.position, transform.position) < distance)
			{
				if(GetComponent<Renderer>())GetComponent<Renderer>().enabled = true;
				if(!active_childs)
				{
					active_childs = true;
					foreach(Transform t in transform)
					{
						t.gameObject.SetActive(true);
					}
				}
				
			}
			else
			{
				if(GetComponent<Renderer>())GetComponent<Renderer>().enabled = false;
				if(active_childs)
				{
					active_childs = false;
					foreach(Transform t in transform)
					{
						t.gameObject.SetActive(false);
					}
				}
			}
			
		}
		
	}
}
