/*
 * Expanding, fading sphere that plays a timed blast effect. A Start coroutine waits 0.2 s, then
 * gathers colliders within 7 units of the player's position and dispatches each one by tag and
 * name prefix: boxes are passed to Main.OnHitBox, and enemies are exploded or disabled. Update
 * then grows, spins and fades the sphere while pulsing its child light, and destroys the object
 * once it reaches full size. SetExplotar(false) pauses the animation.
 */
using UnityEngine;
using System.Collections;

public class Esfera_explosiva : MonoBehaviour {

	private GUIText depurador;
	private bool explotar;
	/// <summary>
	/// Target size per axis; Update stops when the scale's magnitude reaches that of (10,10,10),
	/// about 17.32.
	/// </summary>
	private float size=10;

	private float speed=2;
	
	private Main script_main; 
	private Light luz;
	/// <summary>
	/// Latches true once the light first reaches intensity 5; from then on the light only dims.
	/// </summary>
	private bool maxima_luz;

	// Use this for initialization
	IEnumerator Start() {
		depurador=GameObject.Find("Depurador").GetComponent<GUIText>();
		// If several children match the prefix, the last one found wins.
		foreach(Transform child in this.transform){
			if(child.name.StartsWith("Luz_esfera_explosiva")){
				luz=child.GetComponent<Light>();
			}
			
		}
		Color color_esfera=this.transform.GetComponent<Renderer>().material.color;
		// Alpha is set above 1 so the fade in Update stays fully opaque for a while before
		// dropping below 1.
		color_esfera.a=2;
		this.transform.GetComponent<Renderer>().material.color=color_esfera;

		explotar=true;
		script_main=(Main)GameObject.Find("Script").GetComponent("Main");
		// The blast only resolves after this delay; the growth in Update is already running
		// meanwhile.
		yield return new WaitForSeconds(0.2f);
		Collider[] colliders=Physics.OverlapSphere(AManager.player.transform.position, 7);
		
		// Requires more than one collider in range.
		if(colliders.Length>1){
			bool reproducir_madera_rota=false;
			bool reproducir_cristal_roto=false;
			// True only until the first box is handled, so only that first OnHitBox call gets true
			// as its third argument.
			bool explosion=true;
			bool reproducir_explosion=false;		
			for(int i=0;i<colliders.Length;i++){
				if(colliders[i].transform.tag == "Caja"){
					if(colliders[i].transform.name.StartsWith("Caja_bomba")){
						
						reproducir_explosion=true;
						// The explosion effect is spawned at the box but takes its rotation from a
						// different prefab on Main.
						Instantiate(script_main.explosion_esfera_prefab, colliders[i].transform.position,script_main.explosion_prefab.transform.rotation);
						script_main.OnHitBox(colliders[i],true,explosion);
						explosion=false;		

					}else if(colliders[i].transform.name.StartsWith("Caja_sorpresa")){
						reproducir_explosion=true;
						Instantiate(script_main.explosion_esfera_prefab, colliders[i].transform.position,script_main.explosion_prefab.transform.rotation);
						reproducir_madera_rota=true;
						script_main.OnHitBox(colliders[i],true,explosion);
						explosion=false;

					}else if(colliders[i].transform.name.StartsWith("Caja_metal")){
						reproducir_explosion=true;
						Instantiate(script_main.explosion_esfera_prefab, colliders[i].transform.position,script_main.explosion_prefab.transform.rotation);
						// Metal boxes also get an upward push of 20000 before OnHitBox.
						colliders[i].GetComponent<Rigidbody>().AddForce(Vector3.up*20000);
						script_main.OnHitBox(colliders[i],true,explosion);
						explosion=false;

					}else if(colliders[i].transform.name.StartsWith("Caja_cristal")){
						reproducir_explosion=true;
						reproducir_cristal_roto=true;
						Instantiate(script_main.explosion_esfera_prefab, colliders[i].transform.position,script_main.explosion_prefab.transform.rotation);
						script_main.OnHitBox(colliders[i],true,explosion);
						explosion=false;	
					}
					
				
					

				}else if(colliders[i].transform.tag == "Enemigo1"){ 
					// Assumes every collider tagged Enemigo1 carries an Enemigo1 component.
					Enemigo1 script_enemigo= (Enemigo1)colliders[i].transform.GetComponent(typeof(Enemigo1));
					script_enemigo.Explotar();
				}else if(colliders[i].transform.tag == "Enemigo2"){ 
					// Enemigo2 objects are marked as touched and told to stop shooting, not
					// exploded.
					Objeto script=(Objeto)colliders[i].transform.GetComponent(typeof(Objeto));
					script.SetTocada(true);
					Enemigo2 script_enemigo2= (Enemigo2)colliders[i].transform.GetComponent(typeof(Enemigo2));
					script_enemigo2.OffShoot();

				}
				
			}
			// One sound plays however many boxes were hit.
			if(reproducir_explosion)
				script_main.PlayExplossionSound();
		} 
	}
	
	// Update is called once per frame
	void Update () {
		if(explotar){
			
			if(transform.localScale.magnitude < new Vector3(size,size,size).magnitude){
				// The lerp aims at size+1 rather than size, so the scale passes the size threshold
				// in finite time instead of only approaching it.
				transform.localScale=Vector3.Lerp(transform.localScale, new Vector3(size+1,size+1,size+1), Time.deltaTime*speed);
				// The alpha eases toward -1 at rate deltaTime, so it passes 0 and the sphere is
				// invisible before it is destroyed.
				transform.GetComponent<Renderer>().material.color=Color.Lerp(transform.GetComponent<Renderer>().material.color,new Color(transform.GetComponent<Renderer>().material.color.r, transform.GetComponent<Renderer>().material.color.g,transform.GetComponent<Renderer>().material.color.b,-1), Time.deltaTime*1);	
				transform.Rotate(Vector3.up*Time.deltaTime*10);
		
				if(maxima_luz){
					if(luz.intensity >0)
						luz.intensity-=Time.deltaTime*7;
				}else{
					// Brightens at 15 per second, so it reaches 5 in about a third of a second,
					// then dims at 7 per second.
					if(luz.intensity <5)
						luz.intensity+=Time.deltaTime*15;
					else
						maxima_luz=true;
				}
			}else{
				// Runs on the first frame the scale magnitude is no longer below the target.
				DestroyObject(gameObject);
			}
			
		}
	}

	public void SetExplotar(bool result){
		this.explotar=result;
	}
	public bool GetExplotar(){
		return explotar;
	}
}
