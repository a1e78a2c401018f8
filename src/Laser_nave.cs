/*
 * Trigger handler that routes whatever a ship laser touches by tag: boxes go to
 * Main.OnCollisionBox, Enemigo2 objects are marked as touched, and Enemigo1 enemies explode.
 */
using UnityEngine;

public class Laser_nave : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter(Collider other){
		if(other.transform.tag == "Caja"){
			// Main is looked up by the object name Script on each hit.
			Main script_main=(Main)GameObject.Find("Script").GetComponent("Main");
			script_main.OnCollisionBox(other);
		}else if(other.transform.tag == "Enemigo2"){
			Objeto script=(Objeto)other.transform.GetComponent(typeof(Objeto));
			script.SetTocada(true);
		}else if(other.transform.tag == "Enemigo1"){
			Enemigo1 script_enemigo=(Enemigo1)other.transform.GetComponent(typeof(Enemigo1));
			script_enemigo.Explotar();
		}
	}
}
