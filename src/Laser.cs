/*
 * Moves two tagged child lasers in opposite directions on local Y, wrapping each back to its start
 * when it passes the band from -9 to 1. It runs only while the player is within 40 units.
 */
using UnityEngine;

public class Laser : MonoBehaviour {
	GameObject[] laseres;

	private float max_pos_y=1;
	private float min_pos_y=-9;
	private float direction=0.5f;
	private bool cambio_dir;
	public float speed;



	// Use this for initialization
	void Start () {
		// Sized by all children, but only children tagged Laser are stored; MoverLasers needs at
		// least two of them.
		laseres=new GameObject[transform.childCount];
		int i=0;
		foreach(Transform child in transform){
			if(child.tag=="Laser"){
				laseres[i]=child.gameObject;
				i++;
			}
		}
	}


	// Update is called once per frame
	void Update () {
		if(AManager.player)
			if(Vector3.Distance(this.transform.position,AManager.player.transform.position)<40){
				MoverLasers();
		}
		
	}

	public void MoverLasers(){
		// Laser 0 rises at speed units per second, then snaps to -9. With speed 2 it crosses the
		// 10-unit band in about 5 seconds.
		if(laseres [0].transform.localPosition.y<max_pos_y){
			laseres [0].transform.localPosition=new Vector3(laseres [0].transform.localPosition.x,laseres [0].transform.localPosition.y+(Time.deltaTime*speed),laseres [0].transform.localPosition.z);
			
		}else{
			laseres [0].transform.localPosition=new Vector3(laseres [0].transform.localPosition.x,min_pos_y,laseres [0].transform.localPosition.z);
		}
		
		// Laser 1 mirrors laser 0: it falls and wraps back to the top.
		if(laseres [1].transform.localPosition.y>min_pos_y){
			laseres [1].transform.localPosition=new Vector3(laseres [1].transform.localPosition.x,laseres [1].transform.localPosition.y-(Time.deltaTime*speed),laseres [1].transform.localPosition.z);
		}else{
			laseres [1].transform.localPosition=new Vector3(laseres [1].transform.localPosition.x,max_pos_y,laseres [1].transform.localPosition.z);
		}
	}
}
