// Stand-in for the game engine (Unity 3/4 API): rigid bodies that move by their velocity and
// gravity, box colliders (world boxes from position and scale, rotation ignored), the enter
// messages on the first frame of an overlap, and ray casts. There is no other collision response.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		Vector3 v;
		bool asleep, still;
		public bool useGravity = true;
		public bool isKinematic;
		public Vector3 angularVelocity;

		public Vector3 velocity { get { return v; } set { v = value; asleep = false; } }
		/// <summary>
		/// The force is applied as if the mass were 1. Unity's AddForce divides the force by the
		/// body's mass before scaling it by the fixed time step.
		/// </summary>
		public void AddForce(Vector3 force) { velocity = v + force * Time.fixedDeltaTime; }
		public void Sleep() { asleep = true; }
		public bool IsSleeping() { return asleep || still; }

		internal void Step(float dt)
		{
			still = isKinematic || asleep || (v == Vector3.zero && !useGravity);
			if (still || dt <= 0f)
				return;
			if (useGravity)
				v.y -= 9.81f * dt;
			transform.position += v * dt;
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public virtual Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }

		internal Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
					if (t.rigidbody)
						return t.rigidbody;
				return null;
			}
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		public override Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				Vector3 scale = new Vector3(System.Math.Abs(s.x), System.Math.Abs(s.y), System.Math.Abs(s.z));
				return new Bounds(transform.position + Vector3.Scale(s, center), Vector3.Scale(scale, size));
			}
		}
	}

	public class Collision
	{
		public Collider collider { get; internal set; }
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public struct Ray
	{
		Vector3 dir;
		public Vector3 origin;
		public Vector3 direction { get { return dir; } set { dir = value.normalized; } }
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider;
	}

	public static class Physics
	{
		internal static readonly HashSet<long> touching = new HashSet<long>();

		// An object made during this frame joins the physics on the next one, after its scripts' Start.
		static List<Collider> Colliders(bool settled)
		{
			return EngineHost.objects.Where(o => o && o.activeInHierarchy && (!settled || o.born < EngineHost.frame)).SelectMany(o => o.GetComponents<Collider>()).Where(c => c.enabled).ToList();
		}

		internal static void Step(float dt)
		{
			foreach (GameObject o in EngineHost.objects.ToList())
				if (o && o.activeInHierarchy && o.rigidbody)
					o.rigidbody.Step(dt);
			List<Collider> colliders = Colliders(true);
			Bounds[] boxes = colliders.Select(c => c.bounds).ToArray();
			Rigidbody[] bodies = colliders.Select(c => c.attachedRigidbody).ToArray();
			HashSet<long> now = new HashSet<long>();
			List<Collider[]> entered = new List<Collider[]>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					// Here any pair with at least one rigidbody, kinematic or not, gets
					// OnCollisionEnter. In Unity, a kinematic body against a static collider or
					// another kinematic body raises only trigger messages, never collision ones.
					if ((bodies[i] == null && bodies[j] == null) || bodies[i] == bodies[j] || !boxes[i].Intersects(boxes[j]))
						continue;
					long key = a.id < b.id ? ((long)a.id << 32) | (uint)b.id : ((long)b.id << 32) | (uint)a.id;
					now.Add(key);
					if (!touching.Contains(key))
						entered.Add(new[] { a, b });
				}
			touching.Clear();
			touching.UnionWith(now);
			foreach (Collider[] pair in entered)
			{
				bool trigger = pair[0].isTrigger || pair[1].isTrigger;
				Tell(pair[0], pair[1], trigger);
				Tell(pair[1], pair[0], trigger);
			}
		}

		// Sends the enter message to the scripts of the collider's object and of its rigidbody's.
		static void Tell(Collider self, Collider other, bool trigger)
		{
			if (!self || !other)
				return;
			object arg = trigger ? (object)other : new Collision { collider = other };
			string message = trigger ? "OnTriggerEnter" : "OnCollisionEnter";
			Rigidbody body = self.attachedRigidbody;
			foreach (GameObject target in new[] { self.gameObject, body ? body.gameObject : null }.Distinct())
				if (target)
					foreach (MonoBehaviour m in target.GetComponents<MonoBehaviour>())
						EngineHost.Send(m, message, arg);
		}

		// By default a ray passes through layer 2, "Ignore Raycast", as in the engine.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			return Raycast(ray.origin, ray.direction, out hitInfo, float.PositiveInfinity, ~(1 << 2));
		}

		/// <summary>The nearest box that the ray enters within maxDistance; a box holding the origin is not hit.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit();
			Vector3 d = direction.normalized;
			float best = maxDistance;
			foreach (Collider c in Colliders(false))
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0)
					continue;
				Bounds b = c.bounds;
				float near = float.NegativeInfinity, far = float.PositiveInfinity;
				bool miss = false;
				for (int axis = 0; axis < 3 && !miss; axis++)
				{
					float o = axis == 0 ? origin.x : axis == 1 ? origin.y : origin.z;
					float dir = axis == 0 ? d.x : axis == 1 ? d.y : d.z;
					float min = axis == 0 ? b.min.x : axis == 1 ? b.min.y : b.min.z;
					float max = axis == 0 ? b.max.x : axis == 1 ? b.max.y : b.max.z;
					if (System.Math.Abs(dir) < 1e-8f)
						miss = o < min || o > max;
					else
					{
						float t1 = (min - o) / dir, t2 = (max - o) / dir;
						near = Mathf.Max(near, Mathf.Min(t1, t2));
						far = Mathf.Min(far, Mathf.Max(t1, t2));
					}
				}
				if (miss || near > far || near < 0f || near > best)
					continue;
				best = near;
				hitInfo = new RaycastHit { point = origin + d * near, distance = near, collider = c };
			}
			return hitInfo.collider != null;
		}
	}
}
