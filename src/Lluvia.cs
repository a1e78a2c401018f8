using UnityEngine;


public class Lluvia : MonoBehaviour {
	public AudioSource sonido_lluvia;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(AManager.player){
			// Rain sound plays within 200 units of the player and stops beyond.
			if(Vector3.Distance(this.transform.position,AManager.player.transform.position)<200){
				if(!sonido_lluvia.isPlaying)
					sonido_lluvia.Play();
				
			}else{
				
				if(sonido_lluvia.isPlaying)
					sonido_lluvia.Stop();
			}
		
		}
		
	}
}
