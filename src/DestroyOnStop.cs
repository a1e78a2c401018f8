/*
 * Destroys its object once the ParticleSystem on it reports that it has stopped.
 */
using System;
using UnityEngine;

[Serializable]
public class DestroyOnStop : MonoBehaviour
{
	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		if (transform.GetComponent<ParticleSystem>().isStopped)
		{
			UnityEngine.Object.DestroyObject(gameObject);
		}
	}
}
