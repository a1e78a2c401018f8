using UnityEngine;

[System.Serializable]
public class Plataforma_inestable : MonoBehaviour
{
	/// JUGADOR ENCIMA?
	private bool player_in;
	
	/// VELOCIDAD
	private float speed;
	
	/// ROTACIÓN MÁXIMA
	private float max_rot;
	
	public Plataforma_inestable()
	{
		// Speed scales the player's local offset into tilt degrees; max_rot caps that tilt at 6 on
		// X and Z.
		speed = 1000;
		max_rot = 6;
	}
	
	// Use this for initialization
	public virtual void Start ()
	{
		
	}
	
	// Update is called once per frame
	public virtual void Update ()
	{
		if(AManager.player)
		{
			Vector3 relative_pos = this.transform.InverseTransformPoint(AManager.player.transform.position);
			
			if(!(Vector3.Distance(AManager.player.transform.position, this.transform.position) >= 80))
			if(this.player_in || AManager.id_objeto_plataforma_inestable == this.transform.GetInstanceID())
			{
				// me encuentro las x y z relativas entre la plataforma y el player y lo multiplico por speed (valor de velocidad) * deltaTime para que rote lo justo
				// -relative_pos.x es porque la plataforma se inclina no girando al contrario sino inclinandose al lado opuesto
				Vector3 total = AManager.GetLimitedVectorXZ(new Vector3(relative_pos.z*Time.deltaTime*speed, 0, -relative_pos.x*Time.deltaTime*speed), max_rot);
				
				/// Set rotate
				this.transform.rotation = Quaternion.Slerp(this.transform.rotation, Quaternion.Euler(total), 1 * Time.deltaTime);
			}
				
			else
				this.transform.rotation = Quaternion.Slerp(this.transform.rotation, Quaternion.Euler(0, 0, 0), 1 * Time.deltaTime);
		}
	}
	
	public virtual void SetPlayerIn ()
	{
		this.player_in = true;
	}
	
	public virtual void SetPlayerOut ()
	{
		this.player_in = false;
	}
	
	public virtual void Main ()
	{
		
	}
}
