/*
 * Spawns a copy of the particle prefab one unit below the object and shows or hides it as the
 * object enters or leaves camera view. Once the public tocada flag is set, Update stops those
 * particles, shrinks the object toward zero scale each frame, and destroys it when the scale is
 * small enough.
 */
using System;
using UnityEngine;

[Serializable]
public class AutoInstanceParticleOnVisible : MonoBehaviour
{
	public GameObject particulas_prefab;

	private GameObject particulas;

	public bool tocada;

	public virtual void Start()
	{
		// The copy is not parented, so it stays at this spawn point even if the object moves.
		particulas = (GameObject)UnityEngine.Object.Instantiate(particulas_prefab, new Vector3(transform.position.x, transform.position.y - 1, transform.position.z), particulas_prefab.transform.rotation);
	}

	public virtual void Update()
	{
		if (tocada)
		{
			Debug.Log("reduciendo objeto, local magnitud, " + transform.localScale.magnitude + ", vector3 zero magnitud " + Vector3.zero.magnitude);
			// Vector3.zero.magnitude is 0, so shrinking continues while the scale magnitude is
			// above 0.05; at 60 fps the Lerp removes about 8% of the remaining scale per frame.
			if (!(transform.localScale.magnitude - 0.05f <= Vector3.zero.magnitude))
			{
				transform.localScale = Vector3.Lerp(transform.localScale, Vector3.zero, 5 * Time.deltaTime);
				if (particulas)
				{
					((ParticleSystem)particulas.GetComponent(typeof(ParticleSystem))).Stop();
				}
			}
			else
			{
				UnityEngine.Object.DestroyObject(gameObject);
			}
		}
	}

	public virtual void OnBecameVisible()
	{
		if (particulas)
		{
			particulas.gameObject.SetActive(true);
		}
	}

	public virtual void OnBecameInvisible()
	{
		// After tocada the particles are left as they are when the object goes off screen.
		if (!tocada && particulas != null)
		{
			particulas.gameObject.SetActive(false);
		}
	}
}
