/*
 * Turns the first child light whose name starts with Point light on while the player is within 150
 * units and off otherwise, checking every frame.
 */
using UnityEngine;

public class LightOffOnFar : MonoBehaviour {
	private GameObject luz_pasillo;
	
	// Use this for initialization
	void Start () {
		foreach(Transform child in transform){
			if(child.transform.name.StartsWith("Point light")){
				luz_pasillo=child.gameObject;
				// Stops at the first match, so later lights of the same kind are not toggled.
				break;
			}
			
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(AManager.player)
		if(Vector3.Distance(this.transform.position,AManager.player.transform.position)<150){
			luz_pasillo.SetActive(true);
		}else{ 
			luz_pasillo.SetActive(false);
		}
	}
}
