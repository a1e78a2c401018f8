// The level's end, z 280 .. 340: the key on its pedestal, the rain zone, the end door (padlock,
// panels, elevator) and the end trigger above its elevator. The distance and visibility helpers
// stand at the sides (x ±15): those that react to the camera near the start, where it sees them
// until the robot walks on; those that react to the robot's distance at the end.
using UnityEngine;

public static partial class Escenas
{
	static partial void NivelFinal()
	{
		// The key only wakes (and flies to the robot) once the robot is near its pedestal; the key
		// icon it shows is the score panel's Llave_texture.
		GameObject pedestal = Obj("Pedestal_llave", new Vector3(0, 0.75f, 286));
		Add<OffOnChildsFar>(pedestal).distance = 12;
		GameObject llave = Obj("Llave", new Vector3(0, 1.25f, 286), pedestal.transform, "Llave");
		Esfera(llave);
		Add<Llave>(llave).fadeSizeDestroy = true;
		llave.SetActive(false);

		ParticleSystem lluvia = Particulas("Lluvia", new Vector3(15, 10, 292), null);
		lluvia.playOnAwake = false;
		Add<Lluvia>(lluvia.gameObject).sonido_lluvia = Sonido(lluvia.transform, "lluvia");
		Zona("Chivato_lluvia", new Vector3(0, 2, 291), new Vector3(40, 4, 6), "Chivato lluvia", lluvia.transform);

		// The door's origin is its elevator's, so the elevator's local rise is straight up.
		Transform puerta = Obj("Puerta_fin_nivel", new Vector3(0, 0.75f, 304)).transform;
		Puerta p = Add<Puerta>(puerta.gameObject);
		p.velocidad = p.velocidad_cerrar = 3;
		// The panels span the floor, so only the opened door lets the robot through.
		Cubo("Puerta_izquierda", new Vector3(-10, 2.75f, 300), new Vector3(20, 4, 0.5f), "Puerta", puerta);
		Cubo("Puerta_derecha", new Vector3(10, 2.75f, 300), new Vector3(20, 4, 0.5f), "Puerta", puerta);
		GameObject candado = Cubo("Candado", new Vector3(0, 3, 299.4f), new Vector3(0.8f, 0.8f, 0.3f), "Candado", puerta);
		candado.AddComponent<Rigidbody>().isKinematic = true;
		Add<Objeto>(candado).fadeSizeDestroy = true;
		GameObject suelo = Cubo("Suelo", new Vector3(0, 0.8f, 304), new Vector3(3, 0.2f, 3), "Suelo_ascensor", puerta);
		Add<Elevador>(suelo);
		Zona("Chivato_fin_nivel", new Vector3(0, 7.5f, 304), new Vector3(3, 1, 3), "Chivato_fin_nivel");

		// Near the start: seen by the camera there, not from the end.
		GameObject cascada = Cubo("Cascada", new Vector3(-15, 3, 12), new Vector3(2, 4, 0.5f));
		cascada.AddComponent<ParticleEmitter>();
		Add<Stop_on_invisible>(cascada);
		GameObject roca = Cubo("Roca", new Vector3(-15, 1.75f, 16), Vector3.one);
		roca.AddComponent<Rigidbody>().isKinematic = true;
		Add<ColisionesSoloEstandoVisible>(roca);
		Add<AutoInstanceParticleOnVisible>(Cubo("Cristal", new Vector3(-15, 2, 20), Vector3.one)).particulas_prefab =
			Prefab("Brillo", g => { g.AddComponent<ParticleSystem>(); Add<DestroyOnStop>(g); });
		Add<Rotate>(Cubo("Engranaje", new Vector3(-15, 3, 24), new Vector3(2, 2, 0.3f)));

		// At the end: on only while the robot is near.
		Add<OffOnFar>(Cubo("Cartel_fin", new Vector3(15, 3, 296), new Vector3(4, 2, 0.2f))).distance = 40;
		GameObject farolas = Obj("Farolas", new Vector3(15, 0.75f, 306));
		for (int i = 0; i < 2; i++) Cubo("Farola", new Vector3(15, 3, 304 + 4 * i), new Vector3(0.3f, 5, 0.3f), null, farolas.transform);
		Add<OffOnChildsFar>(farolas).distance = 40;
		Add<PauseOnFar>(Particulas("Humo_chimenea", new Vector3(15, 3, 312), null).gameObject).distance = 40;
		GameObject luces = Obj("Luces_pasillo", new Vector3(-15, 4, 296));
		Obj("Point light", luces.transform.position, luces.transform).AddComponent<Light>();
		Add<LightOffOnFar>(luces);
		GameObject estanque = Obj("Estanque_final", new Vector3(-15, 0.8f, 306));
		Cubo("Superficie_estanque", estanque.transform.position, new Vector3(8, 0.1f, 8), null, estanque.transform);
		Add<Agua_unity>(estanque);
		GameObject pila = Obj("Pila_cajas", new Vector3(-15, 0.75f, 290));
		// Surprise boxes that the spin breaks, stacked.
		for (int i = 0; i < 3; i++)
		{
			Transform caja = CajaBase("Caja_sorpresa_pila", -15, 290).transform;
			caja.parent = pila.transform;
			caja.position = new Vector3(-15, 1.25f + i, 290);
		}
		Add<Pila_cajas>(pila);
		Add<AutoAjustarMaterialRepetido>(Cubo("Muro_final", new Vector3(0, 5, 334), new Vector3(40, 10, 1)));
	}
}
