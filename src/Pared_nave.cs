/*
 * Wall that starts invisible, fades in to 0.2 alpha while something whose name starts with "Nave"
 * touches it, and fades back out afterwards. Collisions or outside calls to SetColliding set the
 * flag that Update eases toward.
 */
using UnityEngine;

[System.Serializable]
public class Pared_nave : MonoBehaviour
{
	private bool colliding;
	
	// Use this for initialization
	public virtual void Start ()
	{
		this.transform.GetComponent<Renderer>().material.color = new Color(this.transform.GetComponent<Renderer>().material.color.r, this.transform.GetComponent<Renderer>().material.color.g, this.transform.GetComponent<Renderer>().material.color.b, 0);
	}
	
	public Pared_nave()
	{
		
	}
	
	// Update is called once per frame
	public virtual void Update ()
	{
		// Only alpha moves, by 5 * deltaTime of the remaining gap per frame, so it approaches the
		// target gradually and the material's RGB stays as it is.
		float alpha = Color.Lerp(this.transform.GetComponent<Renderer>().material.color, new Color(this.transform.GetComponent<Renderer>().material.color.r, this.transform.GetComponent<Renderer>().material.color.g, this.transform.GetComponent<Renderer>().material.color.b, this.colliding ? 0.2f : 0), 5 * Time.deltaTime).a;
		this.transform.GetComponent<Renderer>().material.color = new Color(this.transform.GetComponent<Renderer>().material.color.r, this.transform.GetComponent<Renderer>().material.color.g, this.transform.GetComponent<Renderer>().material.color.b, alpha);
	}
	
	public virtual void SetColliding ( bool result )
	{
		this.colliding = result;
	}
	
	public virtual void OnCollisionEnter ( Collision collision )
	{
		if(collision.transform.name.StartsWith("Nave"))
			this.colliding = true;
	}
	
	public virtual void OnCollisionExit ( Collision collision )
	{
		if(collision.transform.name.StartsWith("Nave"))
			this.colliding = false;
	}
	
	public virtual void Main ()
	{
	}
}
