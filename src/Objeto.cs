/*
 * Once SetTocada(true) is called, Update either shrinks the object away or destroys it
 * immediately, depending on fadeSizeDestroy. On destroy it may also remove its parent.
 */
using UnityEngine;

public class Objeto : MonoBehaviour {

	private bool tocada;
	public bool fadeSizeDestroy;
	
	public virtual void Start () {
		
	}
	
	public virtual void Update () {
		if (tocada)
		{
			if(fadeSizeDestroy)
			{
				// Scale moves 5 × deltaTime of the way to zero each frame, and the object is
				// destroyed once the scale's length falls to 0.05 or below.
				if( !(transform.localScale.magnitude - 0.05f <= Vector3.zero.magnitude))
					transform.localScale = Vector3.Lerp(transform.localScale, Vector3.zero, 5 * Time.deltaTime);
				else
					DestroyObject(this.gameObject);
			}
			else
			{
				DestroyObject(this.gameObject);
			}
		}
	}
	
	public virtual void SetTocada (bool result) {
		tocada = result;
		
	}
	
	public virtual bool GetTocada () {
		return tocada;
	}
	
	public virtual void OnDestroy () {
		if(transform.tag == "Reloj")
		{
			if(transform.parent)DestroyObject(transform.parent.gameObject);
		}
		else
		{
			// For other objects the parent is removed only if it is not tagged Plataforma_aerea
			// and has fewer than two children.
			if(transform.parent && transform.parent.transform.tag != "Plataforma_aerea" && transform.parent.transform.childCount < 2)DestroyObject(transform.parent.gameObject);
		}
	}
}
