/*
 * Turns its child boxes on while the player is within 100 units and off beyond that, and destroys
 * itself once no children are left.
 */
using UnityEngine;

[System.Serializable]
public class Pila_cajas : MonoBehaviour
{
	/// <summary>
	/// Starts true so the first far check turns the children off; the flag makes SetActive run only
	/// when the state changes.
	/// </summary>
	private bool cajas_activas;
	
	// Use this for initialization
	public virtual void Start ()
	{
		
	}
	
	public Pila_cajas()
	{
		this.cajas_activas = true;
	}
	
	// Update is called once per frame
	public virtual void Update ()
	{
		if(this.transform.childCount > 0)
		{
			if(AManager.player)
			{
				if(!this.cajas_activas)
				{
					if(!(Vector3.Distance(AManager.player.transform.position, this.transform.position) >= 100))
					{
						this.cajas_activas = true;
						
						foreach (Transform caja in this.transform)
							caja.gameObject.SetActive(true);
					}
				}
				
				else
				{
					if(!(Vector3.Distance(AManager.player.transform.position, this.transform.position) < 100))
					{
						this.cajas_activas = false;
						
						foreach (Transform caja in this.transform)
							caja.gameObject.SetActive(false);
					}
				}
			}
		}
		
		else
			Object.DestroyObject(this.gameObject);
	}
	
	public virtual void Main ()
	{
		
	}
}
