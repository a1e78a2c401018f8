// The level's stretch z 140 .. 280: doors with buttons, the jump box, the lift to a high ledge (to
// the left), the unstable platform, the self-destroying floor, the teleporters, the aerial platform,
// and the ship parked beside the big ship platform, with its wall at the far end.
using UnityEngine;

public static partial class Escenas
{
	static partial void NivelPlataformas()
	{
		// A green button opens the padlocked door on the path (it stays open); the left door closes
		// again off its button; the right one's red button only plays the locked sound.
		PuertaBoton(1, 0, true, Color.green);
		PuertaBoton(2, -9, false, Color.green);
		PuertaBoton(3, 9, false, Color.red);

		// The jump box: the script's collider and, beside it, the visible top that sinks while pressed.
		Transform salto = Obj("Caja_salto", new Vector3(0, 0.75f, 157)).transform;
		Add<Caja_salto>(Zona("Muelle", new Vector3(0, 1.15f, 157), new Vector3(2, 0.8f, 2), "Caja_salto", salto, false));
		Pieza("Plataforma_visible", new Vector3(0, 1.54f, 157), new Vector3(2, 0.2f, 2), salto);

		// The lift rests at the floor (local y -16.97) and rises to local y 21.643, by the high ledge.
		Transform baseAscensor = Obj("Ascensor_base", new Vector3(-12, 17.97f, 160)).transform;
		GameObject ascensor = Cubo("Ascensor", new Vector3(-12, 1, 160), new Vector3(4, 0.5f, 4), "Suelo_ascensor", baseAscensor);
		Obj("Carga", new Vector3(-12, 1.25f, 160), ascensor.transform);
		Add<Ascensor>(ascensor);
		Cubo("Repisa_ascensor", new Vector3(-12, 39.11f, 166), new Vector3(4, 0.5f, 8), "Suelo");

		Add<Plataforma_inestable>(Cubo("Plataforma_inestable", new Vector3(0, 0.875f, 166), new Vector3(6, 0.25f, 6), "Plataforma_inestable"));

		// 81 pieces, as the script counts them.
		GameObject suelo = Obj("Suelo_autodestruible", new Vector3(0, 0.875f, 178.5f));
		suelo.AddComponent<Renderer>().material = Mat("Suelo_autodestruible");
		Add<Suelo_autodestruible>(suelo);
		for (int i = 0; i < 81; i++)
		{
			GameObject trozo = Cubo("Trozo_suelo", new Vector3(i % 9 - 4, 0.875f, 174.5f + i / 9), new Vector3(1, 0.25f, 1), "Suelo_autodestruible", suelo.transform);
			trozo.AddComponent<Rigidbody>().isKinematic = true;
			trozo.AddComponent<Trozo_suelo_auto_destruible>().enabled = false;
		}

		// Entering the first pad puts the robot on the second, 12 ahead.
		Transform tele = Obj("Teletransportadores", new Vector3(0, 0.75f, 196)).transform;
		Add<Teletransportadores>(tele.gameObject);
		for (int k = 1; k <= 2; k++)
		{
			Vector3 p = new Vector3(0, 0.85f, 178 + 12 * k);
			Zona("Entrada", p + Vector3.up * 1.15f, new Vector3(1.5f, 2, 1.5f), "Teletransportador" + k, Cubo("Teletransportador_" + k, p, new Vector3(2, 0.2f, 2), null, tele).transform);
		}

		// More than 50 from the lift, which unparents the robot nearer than that.
		Plataforma_aerea aerea = Add<Plataforma_aerea>(Cubo("Plataforma_aerea", new Vector3(0, 0.875f, 214), new Vector3(3, 0.25f, 3), "Plataforma_aerea"));
		aerea.movible = true;
		aerea.direccion = new Vector3(0, 0, 2);
		aerea.distancia_max = 8;

		// Its deck lies just under the flying ship's hull, so a ship flown back over it is grounded
		// at its end; the robot steps out there and walks on into the zone over the rest of the deck.
		GameObject big = Cubo("Big_navy", new Vector3(-6, 5.525f, 244), new Vector3(10, 9.55f, 20), "Big_navy");
		big.AddComponent<Rigidbody>().isKinematic = true;
		Add<Big_navy>(big);
		Zona("Dentro_big_navy", new Vector3(-6, 11.3f, 242.5f), new Vector3(10, 2, 17), null, big.transform);

		NaveNivel();
		GameObject caja = Cubo("Caja_bomba", new Vector3(-6, 1.75f, 259), Vector3.one * 2, "Caja");
		caja.AddComponent<Rigidbody>().isKinematic = true;
		Add<Caja>(caja);
		Add<Pared_nave>(Cubo("Pared_nave", new Vector3(0, 10, 274), new Vector3(40, 20, 1), "Pared_nave"));
		// An enemy on the floor right of the ship's start, for its laser; beyond the wake radius of
		// a robot walking the line x 0, and over 50 from the lift.
		Enemigo1Peligro(new Vector3(10, 1.2f, 266));
	}

	/// The ship's origin is at its hull's top, so the robot, placed one below it, sits inside; its
	/// laser is a beam down to the floor, its door at the back (-z), where the robot steps out.
	static void NaveNivel()
	{
		Vector3 o = new Vector3(-6, 3.05f, 266);
		GameObject nave = Obj("Nave", o);
		nave.AddComponent<Renderer>().material = Mat("Nave");
		BoxCollider casco = nave.AddComponent<BoxCollider>();
		casco.center = new Vector3(0, -1.25f, 0);
		casco.size = new Vector3(4, 2, 4);
		nave.AddComponent<Rigidbody>().isKinematic = true;
		Add<Nave>(nave);
		Transform t = nave.transform;
		Pieza("Puerta", o + new Vector3(0, -1.25f, -2), new Vector3(2, 1.5f, 0.2f), t).transform.localRotation = Quaternion.Euler(52, -180.3179f, -90);
		Particulas("Humo", o + new Vector3(0, -2, -2), t).playOnAwake = false;
		GameObject laser = Zona("Laser_nave", o + new Vector3(0, -7.25f, 0), new Vector3(0.4f, 10, 0.4f), null, t);
		laser.AddComponent<Renderer>().material = Mat("Laser_nave");
		Add<Laser_nave>(laser);
		Zona("Chivato_puerta_nave", o + new Vector3(0, -1.05f, -4), new Vector3(3, 3, 2), null, t);
		Add<Chivato_suelo_debajo_nave>(Zona("Chivato_suelo_debajo_nave", o + new Vector3(0, -2.75f, 0), new Vector3(3, 1, 4), null, t));
		GameObject mensaje = Pieza("mensaje_nave", new Vector3(-2, 4, 262), Vector3.one, null);
		mensaje.AddComponent<TextMesh>();
		mensaje.AddComponent<MirarCamara>();
	}

	/// A box collider of the given world size (a trigger unless told otherwise).
	/// A padlocked door across z 152 at x, and its button at z 147. The button's raised local y is
	/// -25.09427 (Player), so the door's origin sits that far above the floor.
	static void PuertaBoton(int n, float x, bool soloAbrir, Color color)
	{
		Transform p = Obj("Puerta" + n, new Vector3(x, 25.94427f, 152)).transform;
		Puerta puerta = Add<Puerta>(p.gameObject);
		puerta.soloAbrir = soloAbrir;
		puerta.velocidad = puerta.velocidad_cerrar = 3;
		Cubo("Puerta_izquierda", new Vector3(x - 1, 2.25f, 152), new Vector3(2, 3, 0.5f), "Puerta", p);
		Cubo("Puerta_derecha", new Vector3(x + 1, 2.25f, 152), new Vector3(2, 3, 0.5f), "Puerta", p);
		Obj("Suelo", new Vector3(x, 0.75f, 152), p);
		Pieza("Candado", new Vector3(x, 4.25f, 151.6f), Vector3.one * 0.5f, p, "Candado");
		GameObject boton = Pieza("Boton_puerta", new Vector3(x, 0.85f, 147), new Vector3(1.5f, 0.2f, 1.5f), p, "Boton_puerta");
		boton.AddComponent<BoxCollider>().isTrigger = true;
		boton.GetComponent<Renderer>().material.color = color;
	}
}
