/*
 * Caches, at Start, the first sibling whose name starts with Plataforma_visible and returns it
 * through GetPlataformaVisible. A visible flag follows the camera-visibility callbacks.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class Caja_salto : MonoBehaviour
{
	private bool visible;

	private GameObject plataforma_visible;

	public virtual void Start()
	{
		Transform current;
		// Looks through the siblings for the first one whose name starts with Plataforma_visible;
		// it stays null if there is none.
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(transform.parent);
		// The parent's children include this object itself, so it would match if its own name
		// started with Plataforma_visible.
		while (enumerator.MoveNext())
		{
			object obj = enumerator.Current;
			if (!(obj is Transform))
			{
				obj = RuntimeServices.Coerce(obj, typeof(Transform));
			}
			current = (Transform)obj;
			if (current.transform.name.StartsWith("Plataforma_visible"))
			{
				plataforma_visible = current.transform.gameObject;
				UnityRuntimeServices.Update(enumerator, current);
				break;
			}
		}
	}

	public virtual void Update()
	{
		if (visible)
		{
		}
	}

	public virtual void OnBecameInvisible()
	{
		visible = false;
	}

	public virtual void OnBecameVisible()
	{
		visible = true;
	}

	/// <summary>
	/// Gives null if called before Start has run or if no sibling matched.
	/// </summary>
	public virtual GameObject GetPlataformaVisible()
	{
		return plataforma_visible;
	}
}
