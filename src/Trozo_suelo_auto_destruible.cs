using UnityEngine;

public class Trozo_suelo_auto_destruible : MonoBehaviour {
}
