// Stand-in for Unity's rendering side (renderers, materials, textures, lights, text meshes, particles, cameras): no pictures are drawn.
using System;
using System.Linq;

namespace UnityEngine
{
	public class Shader : Object
	{
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Texture : Object
	{
		protected Texture() { }
		public int width { get; set; }
		public int height { get; set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Font : Object { }

	public class Material : Object
	{
		public Color color = Color.white;
		public Shader shader;
		public Texture mainTexture;
		public Vector2 mainTextureScale = new Vector2(1, 1);

		public Material(Shader shader) { this.shader = shader; name = ""; }
		internal Material Copy()
		{
			return new Material(shader) { name = name, color = color, mainTexture = mainTexture, mainTextureScale = mainTextureScale };
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material[] own = new Material[0];

		// Each renderer keeps its own Material objects: what is assigned is copied in.
		public Material material
		{
			get
			{
				if (own.Length == 0) own = new[] { new Material(null) { name = "Default-Material" } };
				return own[0];
			}
			set
			{
				if (own.Length == 0) own = new Material[1];
				own[0] = value == null ? null : value.Copy();
			}
		}
		public Material[] materials
		{
			get { return (Material[])own.Clone(); }
			set { own = value == null ? new Material[0] : value.Select(m => m == null ? null : m.Copy()).ToArray(); }
		}
		public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
		public bool isVisible
		{
			get
			{
				Camera cam = Camera.main;
				return enabled && gameObject.activeInHierarchy && cam != null
					&& Vector3.Distance(cam.transform.position, transform.position) <= cam.farClipPlane;
			}
		}
		protected internal override void OnInstantiated() { own = own.Select(m => m == null ? null : m.Copy()).ToArray(); }
	}

	public class LineRenderer : Renderer
	{
		Color startColor = Color.white, endColor = Color.white;
		float startWidth = 1, endWidth = 1;
		Vector3[] positions = new Vector3[0];

		public void SetColors(Color start, Color end) { startColor = start; endColor = end; }
		public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
		public void SetVertexCount(int count) { Array.Resize(ref positions, count); }
		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
		protected internal override void OnInstantiated() { base.OnInstantiated(); positions = (Vector3[])positions.Clone(); }
	}

	public class Light : Behaviour
	{
		public float intensity = 1;
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class GUIText : Behaviour
	{
		public string text = "";
	}

	public class GUITexture : Behaviour
	{
		public Color color = Color.white;
		public Texture texture;
	}

	// Plays from its creation unless playOnAwake is set false first; one that doesn't loop stops after duration.
	public class ParticleSystem : Component
	{
		enum State { Stopped, Playing, Paused }
		State state = State.Playing;
		bool touched;
		float startTime = Time.time, pausedAt;

		public Color startColor = Color.white;
		public bool loop = true;
		// While it plays, the object of each collider that comes within its bounds (a unit cube at
		// the transform, scaled by its world scale) gets OnParticleCollision once each time it comes in.
		public bool sendCollisionMessages;
		public float duration = 1;

		public bool playOnAwake
		{
			get { return awake; }
			set { awake = value; if (!touched) state = value ? State.Playing : State.Stopped; }
		}
		bool awake = true;

		State Now()
		{
			if (state == State.Playing && !loop && Time.time - startTime >= duration) state = State.Stopped;
			return state;
		}
		public bool isPlaying { get { return Now() == State.Playing; } }
		public bool isPaused { get { return Now() == State.Paused; } }
		public bool isStopped { get { return Now() == State.Stopped; } }

		public void Play()
		{
			touched = true;
			State s = Now();
			if (s == State.Paused) startTime = Time.time - pausedAt;
			else if (s == State.Stopped) startTime = Time.time;
			state = State.Playing;
		}
		public void Stop() { touched = true; state = State.Stopped; }
		public void Pause()
		{
			touched = true;
			if (Now() != State.Playing) return;
			pausedAt = Time.time - startTime;
			state = State.Paused;
		}
		protected internal override void OnInstantiated()
		{
			touched = false;
			startTime = Time.time;
			state = awake ? State.Playing : State.Stopped;
		}
	}

	public class ParticleEmitter : Component
	{
		public bool emit = true;
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public float farClipPlane = 1000;
		public bool orthographic;
		public float orthographicSize = 5;

		public static Camera main
		{
			get { return Engine.All<Camera>().FirstOrDefault(c => c.enabled && c.gameObject.tag == "MainCamera"); }
		}

		// Pixels per unit of (local x / local z) for a plain perspective projection on Screen.width x Screen.height.
		float Focal() { return Screen.height / 2f / MathF.Tan(fieldOfView * Mathf.Deg2Rad / 2f); }
		// Pixels per unit of local x and y: the perspective's at that depth, or the orthographic one, half the screen's height per orthographicSize.
		float Scale(float z) { return orthographic ? Screen.height / 2f / orthographicSize : Focal() / z; }

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 l = transform.InverseTransformPoint(position);
			float f = Scale(l.z);
			return new Vector3(Screen.width / 2f + l.x * f, Screen.height / 2f + l.y * f, l.z);
		}
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float f = Scale(position.z);
			return transform.TransformPoint(new Vector3((position.x - Screen.width / 2f) / f, (position.y - Screen.height / 2f) / f, position.z));
		}
		public Ray ScreenPointToRay(Vector3 position)
		{
			float f = Focal();
			Vector3 local = new Vector3((position.x - Screen.width / 2f) / f, (position.y - Screen.height / 2f) / f, 1);
			return new Ray(transform.position, transform.rotation * local);
		}
	}
}
