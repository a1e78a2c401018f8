/*
 * Crusher wall that slams down 38 units while the player is within 70 units horizontally, plays
 * its sound and optional ground smoke, waits a second, rises slowly back and waits half a second
 * before repeating. Update drives the motion from the regresar flag. The invocando flag makes sure
 * each delayed ReturnDelay or ReturnOffDelay is scheduled once while the wall rests at an end.
 */
using UnityEngine;

[System.Serializable]
public class Pared_apisonadora : MonoBehaviour
{
	public GameObject humo_chocando_suelo;
	public bool efecto_humo;
	
	/// POSICIÓN INICIAL
	private Vector3 ini_pos;
	
	private bool regresar;
	
	/// POSICIÓN FINAL
	private Vector3 end_pos;
	
	private bool invocando;
	
	private bool reproducir_humo;
	
	// Use this for initialization
	public virtual void Start ()
	{
		this.ini_pos = this.transform.position;
		this.end_pos = new Vector3(this.transform.position.x, this.transform.position.y - 38, this.transform.position.z);
	}
	
	public Pared_apisonadora()
	{
		
	}
	
	// Update is called once per frame
	public virtual void Update ()
	{
		if(AManager.player)
		if(!(Vector3.Distance(AManager.player.transform.position, new Vector3(this.transform.position.x, AManager.player.transform.position.y, this.transform.position.z)) >= 70))
		if(!this.regresar)
		{
			if(!(Vector3.Distance(this.transform.position, this.end_pos) <= 0.2f))
				this.transform.position = Vector3.Lerp(this.transform.position, this.end_pos, 20 * Time.deltaTime);
			
			else
			{
				if(!this.invocando)
				{
					this.reproducir_humo = false;
					((AudioSource)this.GetComponent(typeof(AudioSource))).Play();
					
					/// HUMO SUELO
					if(this.efecto_humo)
						GameObject.Instantiate(this.humo_chocando_suelo, new Vector3(this.transform.GetComponent<Renderer>().bounds.center.x, this.transform.GetComponent<Renderer>().bounds.min.y, this.transform.GetComponent<Renderer>().bounds.center.z), this.humo_chocando_suelo.transform.rotation);
					
					this.invocando = true;
					this.Invoke("ReturnDelay", 1);
				}	
			}
		}
		
		else
		{
			// This else pairs with the regresar check; the rise uses a factor of 3 against 20 for
			// the fall, so it is much slower.
			if(!(Vector3.Distance(this.transform.position, this.ini_pos) < 0.2f))
				this.transform.position = Vector3.Lerp(this.transform.position, this.ini_pos, 3 * Time.deltaTime);
				
			else
			{
				if(!this.invocando)
				{
					this.invocando = true;
					this.Invoke("ReturnOffDelay", 0.5f);
				}
			}
		}
	}
	
	public virtual void ReturnDelay ()
	{
		this.regresar = true;
		this.invocando = false;
	}
	
	public virtual void ReturnOffDelay ()
	{
		this.regresar = false;
		this.invocando = false;
	}
	
	public virtual void Main ()
	{
	}
}
