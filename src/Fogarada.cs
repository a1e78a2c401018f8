/*
 * Flare particle effect that runs only while the player is within 40 units. When the player moves
 * out of range it stops the particles and the repeating sound; when the player returns it restarts
 * both.
 */
using UnityEngine;

public class Fogarada : MonoBehaviour {
	public AudioSource sonido_fogarada;
	public float delay=5;
	ParticleSystem particle;
	/// <summary>
	/// Set by the renderer visibility callbacks below.
	/// </summary>
	private bool visible;

	// Use this for initialization
	void Start () {
		// Only starts the repeating sound if the object is already marked visible when Start runs.
		if(visible)
		InvokeRepeating("PlayParticleDelayed", 0, delay);
		particle=(ParticleSystem)transform.GetComponent(typeof(ParticleSystem));

	}
	
	// Update is called once per frame
	void Update () {
		if(AManager.player){
				if(Vector3.Distance(this.transform.position,AManager.player.transform.position)>40){
					if(particle.isPlaying){
						particle.Stop();
						CancelInvoke("PlayParticleDelayed");
					}
			}else if(particle.isStopped){
				particle.Play();
				sonido_fogarada.Play();
				// Repeats every delay seconds, starting at once; CancelInvoke above is the only
				// thing that stops it.
				InvokeRepeating("PlayParticleDelayed", 0, delay);
			}
		}
	}

	public void PlayParticleDelayed(){
			// The sound only plays while particles are playing.
			if(particle.isPlaying)
				sonido_fogarada.Play();
		
	}
	
	
	void OnBecameInvisible(){
		visible=false;
	}
	
	void OnBecameVisible(){
		visible=true;
	}
}
