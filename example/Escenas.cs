// The example's scenes, built in code in place of Unity's scene files. Art is blank placeholders:
// textures, clips, materials, fonts and skins carry names only.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static partial class Escenas
{
	public static GameObject script, player;
	public static Main main;

	public static void Build(string name)
	{
		if (name == "Splash") Splash();
		else if (name == "Menu") { Comun(); Menu(); }
		else if (name.StartsWith("Level")) { Comun(); Nivel(); }
	}

	// ---- small builders ----

	public static GameObject Obj(string name, Vector3 pos, Transform parent = null, string tag = null)
	{
		GameObject go = new GameObject(name);
		if (parent) go.transform.parent = parent;
		go.transform.position = pos;
		if (tag != null) go.tag = tag;
		return go;
	}

	/// A visible box: renderer with one material named after the object, and a box collider.
	public static GameObject Cubo(string name, Vector3 pos, Vector3 scale, string tag = null, Transform parent = null)
	{
		GameObject go = Obj(name, pos, parent, tag);
		go.transform.localScale = scale;
		go.AddComponent<Renderer>().material = Mat(name);
		go.AddComponent<BoxCollider>();
		return go;
	}

	/// An invisible box collider (a trigger unless told otherwise), its size in world units.
	public static GameObject Zona(string name, Vector3 pos, Vector3 size, string tag = null, Transform parent = null, bool trigger = true)
	{
		GameObject go = Obj(name, pos, parent, tag);
		Vector3 s = go.transform.lossyScale;
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = new Vector3(size.x / s.x, size.y / s.y, size.z / s.z);
		box.isTrigger = trigger;
		return go;
	}

	public static T Add<T>(GameObject go) where T : Component
	{
		T c = go.AddComponent<T>();
		Llenar(c);
		return c;
	}

	public static Material Mat(string name) { return new Material(Shader.Find("Diffuse")) { name = name }; }
	public static Texture2D Tex(string name) { return new Texture2D(64, 64) { name = name }; }
	public static AudioClip Clip(string name) { return new AudioClip { name = name }; }

	/// An AudioSource on its own child of the parent, its clip named as given.
	public static AudioSource Sonido(Transform parent, string clip)
	{
		AudioSource s = Obj(clip, parent.position, parent).AddComponent<AudioSource>();
		s.clip = Clip(clip);
		s.playOnAwake = false;
		return s;
	}

	/// Fills the component's empty inspector fields of art types with named blanks.
	public static void Llenar(object c)
	{
		foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
		{
			if (f.GetValue(c) != null) continue;
			Type t = f.FieldType;
			object v = null;
			if (t == typeof(Texture) || t == typeof(Texture2D)) v = Tex(f.Name);
			else if (t == typeof(Texture[])) v = Enumerable.Range(0, 10).Select(i => (Texture)Tex(f.Name + i)).ToArray();
			else if (t == typeof(AudioClip)) v = Clip(f.Name);
			else if (t == typeof(Material)) v = Mat(f.Name);
			else if (t == typeof(Font)) v = new Font { name = f.Name };
			else if (t == typeof(GUISkin)) v = new GUISkin { name = f.Name };
			else if (t == typeof(GUIStyle)) v = new GUIStyle();
			if (v != null) f.SetValue(c, v);
		}
	}

	public static GameObject Prefab(string name, Action<GameObject> build)
	{
		return Engine.Prefab(() => { GameObject go = new GameObject(name); build(go); return go; });
	}

	static TextAsset Strings()
	{
		return new TextAsset(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "src", "strings.xml"))) { name = "strings" };
	}

	// ---- what the menu and the levels share ----

	static void Comun()
	{
		Transform none = null;
		player = Obj("Robotin", new Vector3(0, 2, -3), none, "Player");
		player.AddComponent<Animator>();
		Add<Player_controller>(player).jump_name = "Saltar";
		GameObject cube = Obj("Cube", player.transform.position, player.transform);
		cube.AddComponent<Renderer>().materials = new[] {
			Mat("Cuerpo_robotin"), Mat("Articulaciones_robotin"), Mat("Cabeza_robotin"), Mat("Cortes_manos_robotin"), Mat("Ojos_robotin"), Mat("Piernas_robotin")
		};
		GameObject luz = Obj("Luz_super_robot", player.transform.position + Vector3.up, player.transform);
		luz.AddComponent<Light>().intensity = 0;
		luz.SetActive(false);

		GameObject camara = Obj("Main Camera", new Vector3(0, 7, -13), none, "MainCamera");
		camara.AddComponent<Camera>();
		Add<SmoothFollowCustom>(camara).target = player.transform;

		GameObject depurador = Obj("Depurador", Vector3.zero);
		depurador.AddComponent<GUIText>();
		GameObject joystick = Obj("Single Joystick", Vector3.zero);
		joystick.AddComponent<GUITexture>();
		joystick.AddComponent<Joystick>();
		Add<AdmobAdListener>(Obj("AdmobUniversal", Vector3.zero));
		// The floor's top is at y 0.75, where the robot (placed at y 2 by Player.Start) stands.
		Cubo("Suelo", new Vector3(0, 0.25f, 150), new Vector3(40, 1, 400), "Suelo");

		script = Obj("Script", Vector3.zero);
		Add<XmlLector>(script).strings = Strings();
		Panel_vida panel = Add<Panel_vida>(script);
		panel.depurador = depurador.GetComponent<GUIText>();
		Add<Sound>(script);
		main = Add<Main>(script);
		main.depurador = depurador.GetComponent<GUIText>();
		main.joystick = joystick.GetComponent<Joystick>();
		// Main plays these by clip name on its own object, and its one-shots on the first of them.
		foreach (string clip in new[] { "glass-break", "NearExplosionA", "Big_wood_break" })
		{
			AudioSource s = script.AddComponent<AudioSource>();
			s.clip = Clip(clip);
			s.playOnAwake = false;
		}
		foreach (FieldInfo f in typeof(Main).GetFields().Where(f => f.FieldType == typeof(AudioSource)))
			f.SetValue(main, Sonido(script.transform, f.Name));
		main.color_naranja = new Color(1, 0.5f, 0);
		main.color_super_robot = Color.yellow;
		main.fogarada = Particulas("Fogarada", Vector3.zero, null);
		main.particle_salpicon_prefab = Prefab("Salpicon", g => g.AddComponent<ParticleSystem>()).GetComponent<ParticleSystem>();
		main.explosion_prefab = Prefab("Explosion", g => g.AddComponent<ParticleSystem>().loop = false);
		main.explosion_esfera_prefab = Prefab("Explosion_esfera", g => g.AddComponent<ParticleSystem>().loop = false);
		main.efecto_giro_prefab = Prefab("Efecto_giro", g => g.AddComponent<ParticleSystem>().loop = false);
		main.energia_super_robot_prefab = Prefab("Energia_super_robot", g => g.AddComponent<ParticleSystem>());
		main.esfera_punto_prefab = Prefab("Esfera_punto", g => { g.tag = "Esfera_punto"; Esfera(g); g.AddComponent<Objeto>(); });
		main.esfera_explosiva_prefab = Prefab("Esfera_explosiva", g =>
		{
			Esfera(g);
			Add<Esfera_explosiva>(g);
			Obj("Luz_esfera_explosiva", Vector3.zero, g.transform).AddComponent<Light>().intensity = 0;
		});
		main.llave_prefab = Prefab("Llave", g => { g.tag = "Llave"; Esfera(g); Add<Llave>(g); });
		main.suelo_autodestruible_prefab = Prefab("Suelo_autodestruible", g => { g.tag = "Suelo_autodestruible"; });
	}

	public static ParticleSystem Particulas(string name, Vector3 pos, Transform parent)
	{
		return Obj(name, pos, parent).AddComponent<ParticleSystem>();
	}

	/// A small sphere: renderer, trigger sphere collider and a kinematic body.
	public static void Esfera(GameObject g)
	{
		g.AddComponent<Renderer>().material = Mat(g.name);
		g.AddComponent<SphereCollider>().isTrigger = true;
		g.AddComponent<Rigidbody>().isKinematic = true;
	}

	static partial void Splash();
	static partial void Menu();

	// The level: one layout for Level1 ... Level10, laid out along +z from the robot's start at
	// (0, 2, -3); each part owns a stretch of z.
	static void Nivel()
	{
		NivelBase();        // z -10 .. 40: start elevator, score panel, walk, jump, spin, ball, super robot, HUD, camera
		NivelPeligros();    // z 40 .. 140: pick-ups, damage and check points, enemies, moving hazards
		NivelPlataformas(); // z 140 .. 280: platforms, doors and buttons, teleporters, ship
		NivelFinal();       // z 280 .. 340: end door, end elevator, end trigger; distance helpers at the sides
	}
	static partial void NivelBase();
	static partial void NivelPeligros();
	static partial void NivelPlataformas();
	static partial void NivelFinal();
}
