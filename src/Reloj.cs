/*
 * On Start, shows the bonus as "+N" on the first sibling whose name begins with Extra_text, so 10
 * shows "+10". GetTiempoExtra returns the bonus and also sets AManager.sumando_reloj.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class Reloj : MonoBehaviour
{
	public int tiempo_extra;

	private TextMesh texto;

	public virtual void Start()
	{
		foreach (Transform child in transform.parent)
		{
			if (child.transform.name.StartsWith("Extra_text"))
			{
				texto = (TextMesh)child.GetComponent(typeof(TextMesh));
				texto.text = "+" + tiempo_extra;
				break;
			}
		}
	}

	public virtual void Update()
	{
	}

	public virtual int GetTiempoExtra()
	{
		AManager.sumando_reloj = true;
		return tiempo_extra;
	}
}
