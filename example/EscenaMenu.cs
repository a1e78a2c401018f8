// The Menu scene: three level doors along +x (Puerta1 nearest the robot's default x -4.147), each
// with its panels, the elevator floor behind them, star backgrounds and, after the first, a
// padlock; and the cookie notice.
using UnityEngine;
using UnityEngine.UI;

public static partial class Escenas
{
	static partial void Menu()
	{
		// The menu camera keeps its yaw, so the joystick's x walks the robot along the doors.
		GameObject.Find("Main Camera").GetComponent<SmoothFollowCustom>().rotationDamping = 0;
		// The floor reaches every door, from the robot's default x to past Puerta3.
		Transform suelo = GameObject.Find("Suelo").transform;
		suelo.position = new Vector3(15, 0.25f, 150);
		suelo.localScale = new Vector3(60, 1, 400);
		for (int n = 1; n <= 3; n++) PuertaMenu(n, 5 + 15 * (n - 1));
		GameObject alerta = Obj("Alert_dialog_cookie", Vector3.zero);
		Add<Alert_dialog_cookie>(alerta).strings = Strings();
		Obj("Text_dialog", Vector3.zero, alerta.transform).AddComponent<Text>();
		Obj("Button_Ok", Vector3.zero, alerta.transform).AddComponent<Button>();
		GameObject link = Obj("Button_link_policy", Vector3.zero, alerta.transform);
		link.AddComponent<Button>();
		Obj("Text", Vector3.zero, link.transform).AddComponent<Text>();
	}

	/// A door at x: closed panels (tagged Puerta, so the robot can't pass) in front of its elevator.
	static void PuertaMenu(int n, float x)
	{
		Transform p = Obj("Puerta" + n, new Vector3(x, 0.75f, 0), null, "Puerta_menu").transform;
		Puerta puerta = Add<Puerta>(p.gameObject);
		puerta.velocidad = puerta.velocidad_cerrar = 3;
		Cubo("Puerta_izquierda", new Vector3(x - 1, 2.75f, 0), new Vector3(2, 4, 0.3f), "Puerta", p);
		Cubo("Puerta_derecha", new Vector3(x + 1, 2.75f, 0), new Vector3(2, 4, 0.3f), "Puerta", p);
		Add<Elevador>(Cubo("Suelo", new Vector3(x, 0.5f, 2.5f), new Vector3(3, 0.5f, 3), null, p));
		for (int k = 0; k < 3; k++)
			Pieza("Fondo_estrella_" + k, new Vector3(x - 1 + k, 5.5f, 0), new Vector3(0.6f, 0.6f, 0.1f), p, "Estrellas_menu");
		if (n > 1) Pieza("Candado", new Vector3(x, 3, -0.4f), new Vector3(0.8f, 0.8f, 0.3f), p, "Candado");
	}
}
