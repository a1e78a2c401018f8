/*
 * Runs particles while the player is closer than distance and pauses them otherwise, working with
 * either a ParticleSystem or a legacy ParticleEmitter.
 */
using UnityEngine;

[System.Serializable]
public class PauseOnFar : MonoBehaviour
{
	/// <summary>
	/// Compared with the full 3D distance to the player; with 0 the particles stay paused whenever
	/// a player exists.
	/// </summary>
	public float distance;
	
	// Use this for initialization
	public virtual void Start ()
	{
		
	}
	
	public PauseOnFar()
	{
		
	}
	
	// Update is called once per frame
	public virtual void Update ()
	{
		if(AManager.player)
			if (Vector3.Distance(AManager.player.transform.position, this.transform.position) < this.distance)
			{
				// A ParticleSystem takes precedence; the emitter is checked only when none is
				// attached. Play is called only when the system is paused.
				if(this.transform.GetComponent<ParticleSystem>())
				{
					if(this.transform.GetComponent<ParticleSystem>().isPaused)
						this.transform.GetComponent<ParticleSystem>().Play();
				}

				else if(this.transform.GetComponent<ParticleEmitter>())
				{
					if(!this.transform.GetComponent<ParticleEmitter>().emit)
						this.transform.GetComponent<ParticleEmitter>().emit = true;
				}
			}
			
			else
			{
				if(this.transform.GetComponent<ParticleSystem>())
					this.transform.GetComponent<ParticleSystem>().Pause();

				else if(this.transform.GetComponent<ParticleEmitter>())
				{
					if(this.transform.GetComponent<ParticleEmitter>().emit)
						this.transform.GetComponent<ParticleEmitter>().emit = false;
				}
			}
	}
	
	public virtual void Main ()
	{
	}
}
