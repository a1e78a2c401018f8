/*
 * Spins the object about the world up axis at speed degrees per second, but only while its
 * renderer is visible to some camera. The renderer comes from the object itself or else from its
 * children.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class Rotate : MonoBehaviour
{
	private Renderer _renderer;

	public float speed;

	public Rotate()
	{
		speed = 200;
	}

	public virtual void Start()
	{
		if (!this.transform.GetComponent<Renderer>())
		{
			_renderer = GetRenderer(gameObject);
		}
		else
		{
			_renderer = GetComponent<Renderer>();
		}
	}

	public virtual void Update()
	{
		if (_renderer.isVisible)
		{
			transform.Rotate(Vector3.up * Time.deltaTime * speed);
		}
	}

	public virtual Renderer GetRenderer(GameObject objeto)
	{
		int i = 0;
		// GetComponentsInChildren includes the object itself. The first result is returned, or
		// null when there is none.
		Renderer[] rendComponents = objeto.GetComponentsInChildren<Renderer>();
		int len = rendComponents.Length;
		while (i < len)
		{
			return rendComponents[i].GetComponent<Renderer>();
		}
		return null;
	}
}
