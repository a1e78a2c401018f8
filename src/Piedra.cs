using UnityEngine;

[System.Serializable]
public class Piedra : MonoBehaviour
{
	/// VELOCIDAD
	[Range(0,50)]
	public float speed;
	
	/// ======================================================================================
	/// OBJETO PADRE
	private Transform rampa_padre;
	
	// Use this for initialization
	public virtual void Start ()
	{
		
	}
	
	public Piedra()
	{
		
	}
	
	// Update is called once per frame
	public virtual void Update ()
	{
		//se añade una fuerza en el eje z
		this.GetComponent<Rigidbody>().AddForce(Vector3.back * speed);
		
		// A stone that has lost its speed along z (it rolls toward -z) and is over 50 units from its
		// ramp is lifted 10 units per second.
		if(!(Mathf.Abs(this.GetComponent<Rigidbody>().velocity.z) >= 1) && !(Vector3.Distance(this.rampa_padre.transform.position, this.transform.position) <= 50))
			this.transform.position 
					= new Vector3(this.transform.position.x, this.transform.position.y + 10 * Time.deltaTime, this.transform.position.z);

		if(!this.transform.GetComponent<Renderer>().isVisible)
		{
			Rampa_bolas script = (Rampa_bolas)this.rampa_padre.transform.GetComponent("Rampa_bolas");

			// Unseen stones are destroyed only while their ramp is not launching.
			if(!script.IsLaunching())
				Object.DestroyObject(this.gameObject);
		}
	}
	
	public virtual void OnTriggerEnter ( Collider other )
	{
		if(other.transform.tag == "Chivato_caida")
			Object.DestroyObject(this.gameObject);
	}
	
	/// <summary>
	/// Must be called before the first Update, since Update uses the ramp with no null check.
	/// </summary>
	public virtual void SetRampaPadre ( Transform result )
	{
		this.rampa_padre = result;
	}

	public virtual void Main ()
	{
	}
}
