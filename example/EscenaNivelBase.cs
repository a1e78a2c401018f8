// The level's base, z -10 .. 40: start elevator, score panel, tutorial signs, the boxes and chest
// for the spin, the ball lane at x 6, camera zones and the other camera scripts.
using UnityEngine;

public static partial class Escenas
{
	static partial void NivelBase()
	{
		Transform none = null;
		// The start elevator: Elevador sits on its platform, a child of the elevator it removes.
		Cubo("Plataforma_elevador", new Vector3(0, 0.65f, -3), new Vector3(3, 0.2f, 3), null, Obj("Elevador_inicio", new Vector3(0, 0.75f, -3)).transform).AddComponent<Elevador>();

		// The score panel, seen by its own orthographic camera; Main slides it in and out.
		GameObject panel = VistaBase("Panel_score", new Vector3(0, 4.5f, -1000), none).gameObject;
		panel.transform.localScale = new Vector3(4, 1, 0.1f);
		main.panel_score = panel;
		main.panel_camara = Obj("Camara_panel", new Vector3(0, 4.5f, -1008)).AddComponent<Camera>();
		main.panel_camara.orthographic = true;
		main.score_3d_cajas = TextoBase("Score_3D_cajas", new Vector3(-1, 4.5f, -1000), panel.transform);
		main.score_3d_esferas = TextoBase("Score_3D_esferas", new Vector3(1, 4.5f, -1000), panel.transform);
		VistaBase("Llave_texture", new Vector3(0, 4.5f, -1000), panel.transform).enabled = false;

		// Tutorial signs that Main fills, facing the camera, on the left of the path.
		string[] carteles = { "check_puntos", "bola_puntos", "bola_energia", "bola_vida", "suelo_autodestruible", "invisibilidad" };
		for (int i = 0; i < carteles.Length; i++)
		{
			TextMesh t = TextoBase("Mensaje_" + carteles[i], new Vector3(-4, 2.5f, 4 * i), none);
			t.gameObject.AddComponent<MirarCamara>();
			typeof(Main).GetField("objeto_mensaje_" + carteles[i]).SetValue(main, t);
		}

		// Boxes for the spin, beside the path.
		CajaBase("Caja_sorpresa1", 1.5f, 6, "Trozos_caja");
		VistaBase("Esfera_puntos", new Vector3(-1.5f, 1.25f, 6), CajaBase("Caja_cristal1", -1.5f, 6).transform);
		CajaBase("Caja_bomba1", 1.5f, 10);
		CajaBase("Caja_metal1", -1.5f, 10).GetComponent<Caja>().speed = 0.05f;
		GameObject baul = Cubo("Baul", new Vector3(1.5f, 1.25f, 14), Vector3.one, "Baul");
		baul.AddComponent<Animator>();
		Cubo("Tapa_baul", new Vector3(1.5f, 1.8f, 14), new Vector3(1, 0.1f, 1), null, baul.transform);
		GameObject candado = Cubo("Candado_baul", new Vector3(1.5f, 1.25f, 13.4f), Vector3.one * 0.3f, "Candado", baul.transform);
		candado.AddComponent<Rigidbody>().isKinematic = true;
		candado.AddComponent<Objeto>();
		CajaBase("Caja_sorpresa2", 1.5f, 18);
		CajaBase("Caja_sorpresa3", -1.5f, 18);

		// Camera zones: a fixed rotation, and a corridor whose walls the camera's sensor meets.
		Zona("Rotate_by_trigger", new Vector3(0, 2, 24), new Vector3(4, 3, 2)).AddComponent<Rotate_cam_by_trigger>().rotation = new Vector3(40, 0, 0);
		Cubo("Pared_izquierda", new Vector3(-2.5f, 2.5f, 28), new Vector3(1, 8, 10));
		Cubo("Pared_derecha", new Vector3(2.5f, 2.5f, 28), new Vector3(1, 8, 10));
		GameObject sensor = Zona("Sensor_paredes", Camera.main.transform.position, new Vector3(5, 1, 1));
		sensor.transform.parent = Camera.main.transform;
		sensor.AddComponent<Rigidbody>().isKinematic = true;
		sensor.AddComponent<Chocando_pared>();

		// A temporary floor whose sign fades once the robot has stepped on it.
		GameObject placa = Cubo("Suelo_temporal", new Vector3(0, 0.7f, 34), new Vector3(2, 0.1f, 2), "Suelo_explosionable");
		placa.AddComponent<Tocado>();
		Renderer aviso = VistaBase("Mensaje_tuto", new Vector3(-2, 2.5f, 34), placa.transform);
		aviso.gameObject.AddComponent<Mensaje_tuto>();
		main.objeto_mensaje_suelo_explosionable = TextoBase("Texto_mensaje_tuto", aviso.transform.position, aviso.transform);
		main.objeto_mensaje_suelo_explosionable.tag = "Texto_dialogo";

		// The ball lane: a low ceiling, an accelerator and a ramp.
		Zona("Techo_bajo", new Vector3(6, 2, 24), new Vector3(2, 3, 2), "Obstaculo");
		Zona("Acelerador", new Vector3(6, 1.5f, 30), new Vector3(2, 1.5f, 2)).AddComponent<Acelerador>();
		Cubo("Rampa", new Vector3(6, 1.25f, 36), new Vector3(2, 1, 2), "Rampa").AddComponent<Control_rampa>();

		// The other camera scripts, each on an object of its own.
		Obj("Camara_pivote", new Vector3(0, 5, -10)).AddComponent<RotateRelativePivot>().target = player.transform;
		Obj("Camara_orbita", new Vector3(0, 3, -5)).AddComponent<Orbit>().player = player.transform;
		Obj("Camara_vuelo", new Vector3(0, 20, -10)).AddComponent<CameraFlyScript>();
	}

	static Renderer VistaBase(string name, Vector3 pos, Transform parent)
	{
		Renderer r = Obj(name, pos, parent).AddComponent<Renderer>();
		r.material = Mat(name);
		return r;
	}

	static TextMesh TextoBase(string name, Vector3 pos, Transform parent)
	{
		return VistaBase(name, pos, parent).gameObject.AddComponent<TextMesh>();
	}

	/// A box on the floor (tag Caja, body, Caja script) holding hidden children.
	static GameObject CajaBase(string name, float x, float z, params string[] hijos)
	{
		GameObject c = Cubo(name, new Vector3(x, 1.25f, z), Vector3.one, "Caja");
		c.AddComponent<Rigidbody>();
		foreach (string h in hijos) Cubo(h, c.transform.position, Vector3.one * 0.5f, null, c.transform).SetActive(false);
		c.AddComponent<Caja>();
		return c;
	}
}
