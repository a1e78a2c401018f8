/*
 * When launching is switched on, InvokeRepeating calls CreateFireBallDelay immediately and then
 * every 3 seconds. Each call spawns one prefab at height 17, at a random point within ±15 in x and
 * ±10 in z of the ramp. It then hands the ramp's transform to the new Piedra. SetLaunch(false)
 * cancels the repeating call.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class Rampa_bolas : MonoBehaviour
{
	public GameObject fire_ball_prefab;

	private bool launching;

	private int max_stones;

	public virtual void Start()
	{
		max_stones = 5;
	}

	public virtual void Update()
	{
	}

	public virtual void CreateFireBallDelay()
	{
		// The cap of 5 counts every Piedra-tagged object in the scene, not only this ramp's.
		if (GameObject.FindGameObjectsWithTag("Piedra").Length < max_stones)
		{
			int randomOffset = (int)UnityEngine.Random.Range(1, 1.5f);
			GameObject fire_ball = UnityEngine.Object.Instantiate<GameObject>(fire_ball_prefab, new Vector3(UnityEngine.Random.Range(this.transform.position.x - 15, this.transform.position.x + 15), 17, UnityEngine.Random.Range(this.transform.position.z - 10, this.transform.position.z + 10)), fire_ball_prefab.transform.rotation).gameObject;
			Piedra piedra = (Piedra)fire_ball.GetComponent("Piedra");
			piedra.SetRampaPadre(this.transform);
		}
	}

	public virtual void SetLaunch(bool on)
	{
		launching = on;
		if (on)
		{
			InvokeRepeating("CreateFireBallDelay", 0, 3);
		}
		else
		{
			CancelInvoke("CreateFireBallDelay");
		}
	}

	public virtual bool IsLaunching()
	{
		return launching;
	}
}
