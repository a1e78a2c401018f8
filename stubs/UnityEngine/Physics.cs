// Stand-in for Unity's physics: colliders with world bounds, rigidbodies that keep what is set on them,
// contact messages from overlapping bounds, overlap and ray queries. Nothing is simulated.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }
	public enum CollisionDetectionMode { Discrete, Continuous, ContinuousDynamic }
	[Flags]
	public enum RigidbodyConstraints { None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64, FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126 }

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody r = t.gameObject.GetComponent<Rigidbody>();
					if (r) return r;
				}
				return null;
			}
		}
		protected Bounds Box(Vector3 center, Vector3 size)
		{
			Vector3 min = Vector3.one * float.MaxValue, max = Vector3.one * float.MinValue;
			for (int i = 0; i < 8; i++)
			{
				Vector3 corner = center + new Vector3(((i & 1) - 0.5f) * size.x, (((i >> 1) & 1) - 0.5f) * size.y, (((i >> 2) & 1) - 0.5f) * size.z);
				Vector3 w = transform.TransformPoint(corner);
				min = new Vector3(Math.Min(min.x, w.x), Math.Min(min.y, w.y), Math.Min(min.z, w.z));
				max = new Vector3(Math.Max(max.x, w.x), Math.Max(max.y, w.y), Math.Max(max.z, w.z));
			}
			return new Bounds((min + max) * 0.5f, max - min);
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		public override Bounds bounds { get { return Box(center, size); } }
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		public override Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				float r = radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
				return new Bounds(transform.TransformPoint(center), Vector3.one * 2 * r);
			}
		}
	}

	public class CapsuleCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		public float height = 2;
		/// <summary>
		/// The capsule always runs along local y, Unity's default direction, with no direction
		/// field to change it.
		/// </summary>
		public override Bounds bounds { get { return Box(center, new Vector3(2 * radius, Math.Max(height, 2 * radius), 2 * radius)); } }
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity, centerOfMass;
		public float mass = 1, drag, angularDrag = 0.05f;
		public bool isKinematic, useGravity = true, freezeRotation, detectCollisions = true;
		public RigidbodyConstraints constraints;
		public CollisionDetectionMode collisionDetectionMode;
		public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
		/// <summary>
		/// Velocity changes at once, with Time.deltaTime for Force and Acceleration, whereas Unity
		/// applies the force at the next physics step over Time.fixedDeltaTime; isKinematic and
		/// constraints are not checked, though Unity leaves a kinematic body's velocity alone.
		/// </summary>
		public void AddForce(Vector3 force, ForceMode mode)
		{
			if (mode == ForceMode.Impulse) velocity += force / mass;
			else if (mode == ForceMode.VelocityChange) velocity += force;
			else if (mode == ForceMode.Acceleration) velocity += force * Time.deltaTime;
			else velocity += force / mass * Time.deltaTime;
		}
	}

	public class Collision
	{
		public Collider collider { get; internal set; }
		public Rigidbody rigidbody { get { return collider.attachedRigidbody; } }
		public Transform transform { get { return collider.transform; } }
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction.normalized;
		}
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		/// <summary>
		/// This is always the collider's own transform here, while Unity gives the attached
		/// rigidbody's transform when there is one.
		/// </summary>
		public Transform transform { get { return collider.transform; } }
		public Vector3 point { get; internal set; }
		public float distance { get; internal set; }
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		static readonly HashSet<(Collider, Collider)> ignored = new HashSet<(Collider, Collider)>();
		static readonly Dictionary<(Collider, Collider), bool> touching = new Dictionary<(Collider, Collider), bool>();

		static HashSet<(ParticleSystem, Collider)> inParticles = new HashSet<(ParticleSystem, Collider)>();

		internal static void Reset() { ignored.Clear(); touching.Clear(); inParticles.Clear(); }
		public static void IgnoreCollision(Collider a, Collider b) { IgnoreCollision(a, b, true); }
		public static void IgnoreCollision(Collider a, Collider b, bool ignore)
		{
			if (ignore) { ignored.Add((a, b)); ignored.Add((b, a)); }
			else { ignored.Remove((a, b)); ignored.Remove((b, a)); }
		}

		static List<Collider> Live() { return Engine.All<Collider>().Where(c => c.enabled).ToList(); }
		static float Gap(Bounds a, Bounds b)
		{
			float dx = Math.Max(0, Math.Max(a.min.x - b.max.x, b.min.x - a.max.x));
			float dy = Math.Max(0, Math.Max(a.min.y - b.max.y, b.min.y - a.max.y));
			float dz = Math.Max(0, Math.Max(a.min.z - b.max.z, b.min.z - a.max.z));
			return (float)Math.Sqrt(dx * dx + dy * dy + dz * dz);
		}
		static Rigidbody Body(Collider c)
		{
			Rigidbody r = c.attachedRigidbody;
			return r && r.detectCollisions ? r : null;
		}

		internal static void ContactPass()
		{
			List<Collider> all = Live();
			Dictionary<Collider, Bounds> bounds = all.ToDictionary(c => c, c => c.bounds);
			Dictionary<Collider, Rigidbody> bodies = all.ToDictionary(c => c, Body);
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			List<(Collider, Collider, bool, string)> sends = new List<(Collider, Collider, bool, string)>();
			// Sweep along z: only colliders whose z spans come within 0.1 are paired; each pair keeps creation order.
			List<int> order = Enumerable.Range(0, all.Count).OrderBy(k => bounds[all[k]].min.z).ToList();
			for (int i = 0; i < order.Count; i++)
				for (int j = i + 1; j < order.Count && bounds[all[order[j]]].min.z - bounds[all[order[i]]].max.z < 0.1f; j++)
				{
					Collider a = all[Math.Min(order[i], order[j])], b = all[Math.Max(order[i], order[j])];
					Rigidbody ra = bodies[a], rb = bodies[b];
					// Colliders count as touching from their world-aligned bounds boxes, already
					// at a gap under 0.1, where Unity tests the actual shapes and needs real
					// contact.
					if (ReferenceEquals(ra, null) && ReferenceEquals(rb, null) || ReferenceEquals(ra, rb) || ignored.Contains((a, b)) || Gap(bounds[a], bounds[b]) >= 0.1f) continue;
					bool trigger = a.isTrigger || b.isTrigger;
					now.Add((a, b));
					sends.Add((a, b, trigger, touching.ContainsKey((a, b)) ? "Stay" : "Enter"));
					touching[(a, b)] = trigger;
				}
			foreach (KeyValuePair<(Collider, Collider), bool> pair in touching.ToList())
			{
				if (now.Contains(pair.Key)) continue;
				touching.Remove(pair.Key);
				Collider a = pair.Key.Item1, b = pair.Key.Item2;
				if (a && b) sends.Add((a, b, pair.Value, "Exit"));
			}
			foreach ((Collider a, Collider b, bool trigger, string phase) in sends)
			{
				Tell(a, b, trigger, phase);
				Tell(b, a, trigger, phase);
			}
			ParticlePass(all, bounds);
		}
		static void ParticlePass(List<Collider> all, Dictionary<Collider, Bounds> bounds)
		{
			HashSet<(ParticleSystem, Collider)> now = new HashSet<(ParticleSystem, Collider)>();
			foreach (ParticleSystem p in Engine.All<ParticleSystem>().Where(p => p.sendCollisionMessages && p.isPlaying).ToList())
			{
				Bounds zone = new Bounds(p.transform.position, p.transform.lossyScale);
				foreach (Collider c in all.Where(c => c && Gap(bounds[c], zone) <= 0))
				{
					now.Add((p, c));
					if (inParticles.Contains((p, c))) continue;
					foreach (Behaviour b in c.gameObject.components.OfType<Behaviour>().ToList())
						if (b.awoken && c.gameObject.activeInHierarchy) Engine.Send(b, "OnParticleCollision", p.gameObject);
				}
			}
			inParticles = now;
		}
		static void Tell(Collider self, Collider other, bool trigger, string phase)
		{
			if (!self || !other) return;
			object arg = trigger ? (object)other : new Collision { collider = other };
			string message = (trigger ? "OnTrigger" : "OnCollision") + phase;
			List<GameObject> targets = new List<GameObject> { self.gameObject };
			Rigidbody body = self.attachedRigidbody;
			if (body && body.gameObject != self.gameObject) targets.Add(body.gameObject);
			foreach (GameObject g in targets)
				foreach (Behaviour b in g.components.OfType<Behaviour>().ToList())
					if (b.awoken && g.activeInHierarchy) Engine.Send(b, message, arg);
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			// Each collider is measured by its bounds box rather than its shape as in Unity, so a
			// sphere collider can be caught at its box corners.
			return Live().Where(c => c.bounds.SqrDistance(position) <= radius * radius).ToArray();
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance)
		{
			return Cast(new Ray(origin, direction), maxDistance, out RaycastHit hit);
		}
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Cast(ray, float.PositiveInfinity, out hitInfo); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) { return Cast(ray, maxDistance, out hitInfo); }

		static bool Cast(Ray ray, float maxDistance, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit();
			float best = float.PositiveInfinity;
			foreach (Collider c in Live())
			{
				// The ray is clipped against the collider's world-aligned bounds box, not its
				// shape as in Unity, so a sphere or capsule is hit at its box surface.
				Bounds b = c.bounds;
				if (b.Contains(ray.origin)) continue;
				float enter = 0, exit = float.PositiveInfinity;
				bool miss = false;
				for (int axis = 0; axis < 3 && !miss; axis++)
				{
					float o = axis == 0 ? ray.origin.x : axis == 1 ? ray.origin.y : ray.origin.z;
					float d = axis == 0 ? ray.direction.x : axis == 1 ? ray.direction.y : ray.direction.z;
					float lo = axis == 0 ? b.min.x : axis == 1 ? b.min.y : b.min.z;
					float hi = axis == 0 ? b.max.x : axis == 1 ? b.max.y : b.max.z;
					if (Math.Abs(d) < 1e-8f) { miss = o < lo || o > hi; continue; }
					float t1 = (lo - o) / d, t2 = (hi - o) / d;
					enter = Math.Max(enter, Math.Min(t1, t2));
					exit = Math.Min(exit, Math.Max(t1, t2));
					miss = enter > exit;
				}
				if (miss || enter > maxDistance || enter >= best) continue;
				best = enter;
				hitInfo = new RaycastHit { collider = c, point = ray.origin + ray.direction * enter, distance = enter };
			}
			return hitInfo.collider != null;
		}
	}
}
