using UnityEngine;

public class Suelo_autodestruible : MonoBehaviour  {
	private bool visible = false;
	private bool collider_on = false;
	
	/// <summary>
	/// 81 is read as the count of pieces in place, checked before pieces are hidden again; the Add
	/// and Subtract calls change it.
	/// </summary>
	private float trozos_en_posicion = 81f;
	
	public bool alejar_camara = false;

	public void Start () {
		foreach(Transform trozo in transform){
			trozo.gameObject.SetActive(true);
		}
		
	}
	
	public void Update () {
		if(AManager.player){
			// Within 23 units the single floor renderer gives way to the child pieces, and
			// colliders turn on for pieces within 10 units.
			if(Vector3.Distance (transform.position , AManager.player.transform.position) < 23){
				if(GetComponent<Renderer>()) GetComponent<Renderer>().enabled = false;
				
				foreach(Transform trozo in transform){
					trozo.GetComponent<Renderer>().enabled = true;
				
					if(Vector3.Distance (trozo.position , AManager.player.transform.position) < 10){
						EnableDisableCollider(true , trozo);
					}
				
				}
			}else if(trozos_en_posicion == 81){
				if(GetComponent<Renderer>()) GetComponent<Renderer>().enabled = true;
				
				foreach(Transform trozo in transform){
					if(Vector3.Distance (trozo.position , AManager.player.transform.position) >= 10){
						EnableDisableCollider(false , trozo);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Each child has to have a Collider and a Renderer; the Rigidbody is optional. The current
	/// collider state is checked first so each switch happens once; turning off always hides the
	/// piece, whose renderer may be on with its collider off.
	/// </summary>
	public void EnableDisableCollider(bool activar , Transform child){
		if(activar){
			if(!child.transform.GetComponent<Collider>().enabled){
				child.GetComponent<Renderer>().enabled = true;
				
				if(child.GetComponent<Rigidbody>()) child.transform.GetComponent<Rigidbody>().detectCollisions = true;
				child.transform.GetComponent<Collider>().enabled = true;
			}
		}else{
			child.GetComponent<Renderer>().enabled = false;
			if(child.transform.GetComponent<Collider>().enabled){
			
				if(child.GetComponent<Rigidbody>()) child.transform.GetComponent<Rigidbody>().detectCollisions = false;
				child.transform.GetComponent<Collider>().enabled = false;
			}
		}
	}
	
	public void Add_Trozos_en_posicion(){
		trozos_en_posicion++;
	}
	
	public void Subtract_Trozos_en_posicion(){
		trozos_en_posicion--;
	}
}
