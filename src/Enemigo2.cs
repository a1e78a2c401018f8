/*
 * A flying enemy aims a laser beam drawn by a LineRenderer it adds to itself. While on screen with
 * the player within 10 units and visible, Update follows the player and points the beam at them.
 * Otherwise it wanders toward a random rotation and drifts home. A half-second Shoot timer drains
 * the player's energy only when that frame's Update measured a distance in range.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable()]
public class Enemigo2 : MonoBehaviour
{
	public Color c1 = Color.yellow;
	
	public Color c2 = Color.red;
	
	private LineRenderer lineRenderer;
	
	private Quaternion look_random_rotation;
	
	private float distancia;
	
	private bool shooting;
	
	public Shader shader;
	
	/// <summary>
	/// Laser range: beyond 10 units the enemy stops firing and drifts back to its start.
	/// </summary>
	private float dist_disparo = 10;
	
	private Vector3 pos_ini;
	
	public bool altura_fija;
	
	public virtual void  Start()
	{
		pos_ini = transform.position;
		lineRenderer = ((LineRenderer)(gameObject.AddComponent(typeof(LineRenderer))));
		lineRenderer.material = new Material(shader);
		lineRenderer.SetColors(c1,c2);
		lineRenderer.SetWidth(0.1f,0.1f);
		lineRenderer.SetVertexCount(2);
		// A new random heading every 2 seconds and a shot check every half second, both starting
		// at once.
		InvokeRepeating("LookRandomPosition",0,2);
		InvokeRepeating("Shoot",0,0.5f);
	}
	
	public virtual void  Update()
	{
		GetComponent<Rigidbody>().freezeRotation = true;
		// Measured again below only while seen and within 50 units; otherwise Shoot fires no more.
		distancia = 0;
		if (GetComponent<Renderer>().isVisible)
		{
			if (AManager.player)
			{
				if (Vector3.Distance(transform.position,AManager.player.transform.position) < 50)
				{
					distancia = Vector3.Distance(AManager.player.transform.position,transform.position);
					// If the player is out of range or invisible, the enemy turns toward the
					// random heading and eases back to its start position.
					if (AManager.player_invisible || distancia > dist_disparo)
					{
						transform.rotation = Quaternion.Slerp(transform.rotation,look_random_rotation,2 * Time.deltaTime);
						transform.position = Vector3.Slerp(transform.position,pos_ini,1 * Time.deltaTime);
					}
					else
					{
						if (AManager.player)
						{
							// Moves part of the way toward a point 3 above the player, or at its
							// own height when altura_fija is set, and stretches the beam between
							// them.
							transform.position = Vector3.Slerp(transform.position,new Vector3(AManager.player.transform.position.x,(!altura_fija ? AManager.player.transform.position.y + 3 : transform.position.y),AManager.player.transform.position.z),1 * Time.deltaTime);
							lineRenderer.SetPosition(0,AManager.player.transform.position);
							lineRenderer.SetPosition(1,transform.position);
							transform.LookAt(AManager.player.transform);
							// After facing the player, the pitch is lowered by 85 degrees.
							float sum = transform.eulerAngles.x - 85;
							Vector3 euler = transform.eulerAngles;
							euler.x = sum;
							transform.eulerAngles = euler;
						}
					}
				}
			}
		}
	}
	
	public virtual void  Shoot()
	{
		// distancia is 0 unless this frame's Update measured it, so no shot is fired at a player out
		// of sight or beyond 50 units.
		if (distancia != 0)
		{
			if (AManager.player_invisible || distancia > dist_disparo)
			{
				lineRenderer.enabled = false;
			}
			else
			{
				// Each hit drains energy, so a player in range is hit twice a second; the beam
				// shows for 0.2 seconds.
				Main script_main = ((Main)(GameObject.Find("Script").GetComponent("Main")));
				script_main.PlayLaser();
				lineRenderer.enabled = true;
				script_main.QuitarEnergia();
				Invoke("ApagarLaser",0.2f);
			}
		}
		// Once game_over is set, the repeating shot stops for good.
		if (AManager.game_over)
		{
			CancelInvoke("Shoot");
		}
	}
	
	public virtual void  OffShoot()
	{
		CancelInvoke("Shoot");
	}
	
	public virtual void  ApagarLaser()
	{
		lineRenderer.enabled = false;
	}
	
	public virtual void  LookRandomPosition()
	{
		// Integer Random.Range excludes the maximum, so pitch and roll fall in -100..99 degrees
		// and yaw in 0..99.
		look_random_rotation = Quaternion.Euler(UnityEngine.Random.Range(-100,100),UnityEngine.Random.Range(0,100),UnityEngine.Random.Range(-100,100));
	}
	
	public virtual void  OnDestroy()
	{
		lineRenderer.enabled = false;
	}
	
	public virtual void  Main()
	{
	}
}
