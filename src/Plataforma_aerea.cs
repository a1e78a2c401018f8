using UnityEngine;

[System.Serializable]
public class Plataforma_aerea : MonoBehaviour
{
	/// POSICIÓN INICIAL
	private Vector3 ini_pos;
	
	/// DESLIZA?
	public bool movible;
	
	/// DIRECCIÓN DE DESLIZAMIENTO
	public Vector3 direccion;
	
	/// DISTANCIA MÁXIMA DE DESLIZAMIENTO
	public float distancia_max;
	
	/// REGRESAR PLATAFORMA?
	private bool regresar;
	
	// Use this for initialization
	public virtual void Start ()
	{
		this.ini_pos = this.transform.position;
	}
	
	public Plataforma_aerea()
	{
		
	}
	
	// Update is called once per frame
	public virtual void Update ()
	{
		// Platforms more than 50 units from the player stop where they are.
		if(AManager.player && !(Vector3.Distance(this.transform.position, AManager.player.transform.position) >= 50))
		if(this.movible)
		{
			/// Si no se debe regresar
			if(!this.regresar)
			{
				/// Si no se ha alcanzado el límite de distancia
				if(!(Vector3.Distance(this.transform.position, this.ini_pos) > this.distancia_max))
					this.transform.Translate(this.direccion * 1 * Time.deltaTime);
				
				else
					this.regresar = true;
			}
			
			else
			{
				// The return ends within 0.5 of the start, as frame steps can overshoot the exact
				// point.
				if(!(Vector3.Distance(this.transform.position, this.ini_pos) < 0.5f))
					this.transform.Translate(-this.direccion * 1 * Time.deltaTime);
				
				else
					this.regresar = false;
			}
		}
	}
	
	public virtual void Main ()
	{
		
	}
}
