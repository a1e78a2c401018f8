/*
 * Pauses particle emission while no camera renders this object, and resumes it once the object is
 * visible again.
 */
using UnityEngine;


public class Stop_on_invisible : MonoBehaviour  {

	public void Start () {
		
	}
	
	public void Update () {
	
	}
	
	public void OnBecameInvisible(){
		// Expects a ParticleEmitter on this same object; the visibility callbacks only switch its
		// emit flag.
		transform.GetComponent<ParticleEmitter>().emit = false;
	}
	
	public void OnBecameVisible(){
		transform.GetComponent<ParticleEmitter>().emit = true;
	}
}
