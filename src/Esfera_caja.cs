/*
 * A collectible spins while on screen and, once SetTocada marks it, glides 5 × deltaTime of the
 * gap toward the player each frame. Both motions run only while AManager.jugar is set and the game
 * is not paused.
 */
using System;
using UnityEngine;

[Serializable()]
public class Esfera_caja : MonoBehaviour
{
	public bool tocada;
	
	private bool visible;
	
	private bool sumada;
	
	public virtual void  Start()
	{
	}
	
	public virtual void  Update()
	{
		if (AManager.jugar && !AManager.pausa)
		{
			if (visible)
			{
				transform.Rotate(Vector3.up * Time.deltaTime * 200);
			}
			if (tocada)
			{
				transform.position = Vector3.Lerp(transform.position,AManager.player.transform.position,Time.deltaTime * 5);
			}
		}
		if (AManager.player)
		{
			// Pickup happens within 2 units, even while paused; sumada and the disabled collider
			// make it count once. Points are always added, but the sphere count and the score
			// panel only on the Objeto's first touch.
			if (Vector3.Distance(AManager.player.transform.position,transform.position) < 2)
			{
				if (!sumada)
				{
					sumada = true;
					transform.GetComponent<Collider>().enabled = false;
					Main script_main = ((Main)(GameObject.Find("Script").GetComponent("Main")));
					script_main.PlayScoreSound();
					AManager.puntos += AManager.puntosPorObjeto;
					Objeto obj = (Objeto)GetComponent(typeof(Objeto));
					if (!obj.GetTocada())
					{
						obj.SetTocada(true);
						script_main.SumarEsfera();
						script_main.MostrarPanelScoreDelay();
					}
				}
			}
		}
	}
	
	public virtual void  OnBecameVisible()
	{
		visible = true;
	}
	
	public virtual void  OnBecameInvisible()
	{
		visible = false;
	}
	
	public virtual void  SetTocada(bool result)
	{
		tocada = result;
	}
	
	public virtual void  Main()
	{
	}
}
