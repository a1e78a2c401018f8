using UnityEngine;

/// <summary>
/// Holds a particle prefab for other scripts to read; it has no behaviour of its own.
/// </summary>
public class Estrella : MonoBehaviour {
	public GameObject particula_prefab;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
