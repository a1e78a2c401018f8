// The level's stretch z 40 .. 140: pick-ups, a check point, the moving hazards and the enemies one
// after another on the walking line x 0; the water pool and the fall edges lie off it.
using UnityEngine;

public static partial class Escenas
{
	/// An invisible trigger box of the given world size.
	static GameObject RecogidaPeligro(string name, string tag, float z, Transform parent = null)
	{
		GameObject g = Obj(name, new Vector3(0, 1.5f, z), parent, tag);
		Esfera(g);
		Add<Objeto>(g);
		return g;
	}

	static partial void NivelPeligros()
	{
		for (int i = 0; i < 3; i++) RecogidaPeligro("Esfera_punto", "Esfera_punto", 42 + 2 * i);
		RecogidaPeligro("Esfera_energia", "Esfera_energia", 49);
		RecogidaPeligro("Capsula_vida", "Capsula_vida", 52);
		RecogidaPeligro("Invisibilidad", "Invisibility_point", 55);
		// A second one, a few seconds' walk from Enemigo2, beyond Enemigo1's wake radius and its shots.
		RecogidaPeligro("Invisibilidad", "Invisibility_point", 126).transform.position = new Vector3(9, 1.5f, 126);
		Transform reloj = Obj("Reloj_extra", new Vector3(0, 1.5f, 58)).transform;
		Add<Reloj>(RecogidaPeligro("Esfera_reloj", "Reloj", 58, reloj)).tiempo_extra = 10;
		Obj("Extra_text", new Vector3(0, 2.7f, 58), reloj).AddComponent<TextMesh>();

		Zona("Check_point", new Vector3(0, 2, 62), new Vector3(40, 4, 0.5f), "Check_point").AddComponent<ParticleSystem>();

		GameObject laser = Obj("Laser", new Vector3(0, 9, 68));
		for (int i = 0; i < 2; i++)
			Cubo("Rayo_laser" + i, new Vector3(0, i == 0 ? 0 : 10, 68), new Vector3(10, 0.2f, 0.2f), "Laser", laser.transform).GetComponent<BoxCollider>().isTrigger = true;
		Add<Laser>(laser).speed = 5;

		GameObject cuchillas = Cubo("Cuchillas", new Vector3(0, -0.5f, 76), new Vector3(6, 2, 0.3f), "Cuchillas");
		cuchillas.GetComponent<BoxCollider>().isTrigger = true;
		Add<Cuchillas>(cuchillas);

		GameObject pared = Cubo("Pared_apisonadora", new Vector3(0, 40.75f, 86), new Vector3(10, 4, 2));
		pared.AddComponent<AudioSource>().clip = Clip("Golpe_pared");
		Pared_apisonadora apisonadora = Add<Pared_apisonadora>(pared);
		apisonadora.efecto_humo = true;
		apisonadora.humo_chocando_suelo = Prefab("Humo_pared", g => { g.AddComponent<ParticleSystem>().loop = false; Add<DestroyOnStop>(g); });
		Zona("Chivato_pared_apisonadora", pared.transform.position, new Vector3(9, 4, 1.8f), null, pared.transform);

		GameObject rampa = Obj("Rampa_bolas", new Vector3(0, 0.75f, 100));
		Add<Rampa_bolas>(rampa).fire_ball_prefab = Prefab("Piedra", g => {
			g.tag = "Piedra";
			g.AddComponent<Renderer>().material = Mat("Piedra");
			g.AddComponent<SphereCollider>();
			g.AddComponent<Rigidbody>();
			Add<Piedra>(g).speed = 20;
		});
		Zona("Chivato_lanzar_piedras", new Vector3(0, 2, 100), new Vector3(40, 4, 10), null, rampa.transform);

		// The fire's collision messages are on; its bounds reach the robot walking through it.
		ParticleSystem llamas = Particulas("Fuego", new Vector3(0, 0.75f, 110), null);
		llamas.sendCollisionMessages = true;
		llamas.transform.localScale = new Vector3(4, 4, 2);
		Fogarada fuego = Add<Fogarada>(llamas.gameObject);
		fuego.sonido_fogarada = Sonido(fuego.transform, "Sonido_fogarada");

		Enemigo1Peligro(new Vector3(0, 1.2f, 120));

		GameObject enemigo2 = Cubo("Enemigo2", new Vector3(0, 5, 130), Vector3.one, "Enemigo2");
		enemigo2.AddComponent<Rigidbody>().isKinematic = true;
		Add<Objeto>(enemigo2);
		Add<Enemigo2>(enemigo2).shader = Shader.Find("Particles/Additive");

		GameObject agua = Obj("Estanque", new Vector3(-14, 0.5f, 100));
		Add<Agua_unity>(agua);
		Cubo("Superficie_agua", agua.transform.position, new Vector3(8, 0.6f, 10), "Agua", agua.transform).GetComponent<BoxCollider>().isTrigger = true;
		foreach (int lado in new[] { -1, 1 }) Zona("Chivato_caida", new Vector3(21 * lado, 0, 90), new Vector3(2, 6, 100), "Chivato_caida");
	}

	/// An Enemigo1 on the floor at pos, with its radar.
	static void Enemigo1Peligro(Vector3 pos)
	{
		GameObject enemigo1 = Cubo("Enemigo1", pos, Vector3.one * 1.5f, "Enemigo1");
		enemigo1.AddComponent<Animator>();
		enemigo1.AddComponent<Rigidbody>().isKinematic = true;
		Add<Objeto>(enemigo1);
		Add<Enemigo1>(enemigo1).speed_scale = 1.5f;
		GameObject radar = Obj("Radar", pos - new Vector3(0, 0.4f, 0), enemigo1.transform);
		radar.transform.localScale = new Vector3(0, 1, 0);
		radar.AddComponent<Renderer>().material = Mat("Radar");
	}
}
