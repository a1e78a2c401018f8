/*
 * Collectible key. It rises out of its parent, homes in on the player, and on contact sets
 * AManager.tiene_llave, plays the score feedback and shows the key icon, then shrinks away or is
 * destroyed.
 */
using UnityEngine;

public class Llave : MonoBehaviour {
	private bool tocada;
	public bool fadeSizeDestroy=false;
	/// <summary>
	/// Latches once the key is at least 1 unit above its parent, ending the rise.
	/// </summary>
	private bool altura_ok=false;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		//velocidad salida
	
		if(transform.position.y < transform.parent.transform.position.y+1 && !altura_ok){
			// Rises at 1 unit per second.
			float pos_y=transform.position.y+(1*Time.deltaTime);
			Vector3 new_pos=transform.position;
			new_pos.y=pos_y;
			transform.position=new_pos;
		}else{
			altura_ok=true;
		}

		if(altura_ok){
			if(AManager.player)
			if(Vector3.Distance(this.transform.position,AManager.player.transform.position)<0.4f){
				// Keeps the pickup effects to a single run even though the key stays in range for
				// several frames.
				if(!tocada){
					tocada=true;
					AManager.tiene_llave=true;
					Debug.Log("en LLAVE "+AManager.tiene_llave);
			
					Debug.Log("Tiene llave ");
					Main script  =(Main)GameObject.Find("Script").GetComponent("Main");
					script.PlayScoreSound();
					script.MostrarPanelScoreDelay();


					GameObject.Find("Llave_texture").GetComponent<Renderer>().enabled=true;
				}
			}else{
				// Slerps 5 times deltaTime of the remaining distance each frame, so it slows as it
				// closes in.
				transform.position=Vector3.Slerp(transform.position, AManager.player.transform.position, 5*Time.deltaTime);
			}
			
			// The elses bind to the nearest ifs: with fadeSizeDestroy the key shrinks until its
			// scale magnitude is 0.05 or less and is then destroyed; without it the key is
			// destroyed at once; before pickup nothing happens here.
			if(tocada)
				if(fadeSizeDestroy)
					if(transform.localScale.magnitude-0.05f > Vector3.zero.magnitude)
				transform.localScale=Vector3.Lerp(transform.localScale, Vector3.zero, 5*Time.deltaTime);
			
			else
				DestroyObject(gameObject);
			else
				DestroyObject(gameObject);
		}
	}


	public void SetTocada(bool result){
		this.tocada=result;
	}
	public bool GetTocada(){
		return tocada;
	}
}
