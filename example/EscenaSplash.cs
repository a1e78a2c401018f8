// The Splash scene: the title, the robot with its shield and the 3D play button in front of a
// camera that looks down -z, as SplashScreen expects.
using UnityEngine;

public static partial class Escenas
{
	static partial void Splash()
	{
		Transform none = null;
		GameObject camara = Obj("Main Camera", new Vector3(0, 2.37f, 10.28f), none, "MainCamera");
		camara.transform.rotation = Quaternion.Euler(0, 180, 0);
		camara.AddComponent<Camera>();
		GameObject robot = Obj("Robotin", Vector3.zero, none, "Player");
		SplashScreen s = Add<SplashScreen>(Obj("SplashScreen", Vector3.zero));
		s.escudo = Pieza("Escudo", new Vector3(0, 2.37f, 0.5f), new Vector3(1, 1, 0.2f), robot.transform);
		s.letras = Pieza("Letras", new Vector3(0, 4.5f, 4), new Vector3(6, 1, 0.2f), none);
		GameObject boton = Pieza("Boton_play", new Vector3(0, 2.37f, 6), new Vector3(1.5f, 1.5f, 0.3f), none);
		boton.AddComponent<BoxCollider>();
		s.material_play = boton.GetComponent<Renderer>().material;
		s.mensaje = Obj("Mensaje", Vector3.zero).AddComponent<GUIText>();
		s.mensaje.enabled = false;
	}

	/// A visible box without a collider.
	public static GameObject Pieza(string name, Vector3 pos, Vector3 scale, Transform parent, string tag = null)
	{
		GameObject go = Obj(name, pos, parent, tag);
		go.transform.localScale = scale;
		go.AddComponent<Renderer>().material = Mat(name);
		return go;
	}
}
