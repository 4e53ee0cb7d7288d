// Stand-in for UnityEngine's physics (Unity can't run here): queries over simple shapes - SphereCollider
// and BoxCollider (oriented by the transform, sized by its lossyScale) on live, active objects with the
// collider enabled - and trigger messages sent at each fixed step. Rigidbody only records forces into its
// velocity: nothing is moved or pulled down by gravity. Unlike Unity, a trigger pair needs no Rigidbody;
// like Unity, two colliders of the same Rigidbody never trigger each other, messages go to the
// colliders' objects and to their Rigidbody's object, and queries hit triggers too.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Raycast, SphereCast and OverlapSphere collect the live colliders that pass the layer mask,
	/// test each shape with its own geometry, and for casts keep only the nearest hit. Trigger
	/// Enter, Stay and Exit come from comparing the overlap pairs found by one Step call with the
	/// set kept from the previous call, and Reset empties that set.
	/// </summary>
	public struct Ray
	{
		Vector3 rayOrigin, rayDirection;

		public Vector3 origin { get { return rayOrigin; } set { rayOrigin = value; } }
		public Vector3 direction { get { return rayDirection; } set { rayDirection = value.normalized; } }
	}

	public struct RaycastHit
	{
		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
		public float distance { get; set; }
		public Collider collider { get; internal set; }
		public Transform transform
		{
			get
			{
				Rigidbody body = (object)collider == null ? null : collider.attachedRigidbody;
				if ((object)body != null) return body.transform;
				return (object)collider == null ? null : collider.transform;
			}
		}
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }

		internal Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; (object)t != null; t = t.parent)
				{
					Rigidbody body = t.gameObject.GetComponent<Rigidbody>();
					if ((object)body != null) return body;
				}
				return null;
			}
		}

		internal bool InWorld { get { return enabled && !destroyed && gameObject.activeState; } }
	}

	public class SphereCollider : Collider
	{
		public Vector3 center { get; set; }
		public float radius { get; set; } = 0.5f;

		internal Vector3 WorldCenter { get { return transform.TransformPoint(center); } }

		internal float WorldRadius
		{
			get
			{
				Vector3 s = transform.lossyScale;
				return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
			}
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;

		internal Vector3 WorldCenter { get { return transform.TransformPoint(center); } }

		internal Vector3 HalfExtents
		{
			get
			{
				Vector3 s = Vector3.Scale(size, transform.lossyScale) * 0.5f;
				return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z));
			}
		}
	}

	public class Rigidbody : Component
	{
		// A mass of 1: a force acting for one fixed step.
		public Vector3 velocity { get; set; }
		public bool useGravity { get; set; } = true;

		/// <summary>
		/// Setting position moves the transform at once here, whereas in Unity a Rigidbody's new
		/// position reaches its transform only after the next physics step.
		/// </summary>
		public Vector3 position { get { return transform.position; } set { transform.position = value; } }

		/// <summary>
		/// Unlike Unity, where AddForce is held until the next physics step, here velocity changes
		/// immediately, so reading it right after the call already shows the push.
		/// </summary>
		public void AddForce(Vector3 force) { velocity += force * Time.fixedDeltaTime; }

		// The force falls off linearly from the explosion's centre to its radius, pushing away from the centre.
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius)
		{
			Vector3 away = position - explosionPosition;
			float distance = away.magnitude;
			if (explosionRadius > 0f && distance > explosionRadius) return;
			float falloff = explosionRadius > 0f ? 1f - distance / explosionRadius : 1f;
			AddForce((distance > 0f ? away / distance : Vector3.up) * (explosionForce * falloff));
		}
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = ~(1 << 2);
		public const int AllLayers = ~0;

		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		internal static void Reset() { touching = new HashSet<(Collider, Collider)>(); }

		static List<Collider> Colliders(int layerMask)
		{
			List<Collider> list = new List<Collider>();
			foreach (Collider c in Object.FindObjectsOfType<Collider>())
				if (c.InWorld && (layerMask & (1 << c.gameObject.layer)) != 0) list.Add(c);
			return list;
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			return Cast(origin, 0f, direction, out hitInfo, maxDistance, layerMask);
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			return Cast(ray.origin, 0f, ray.direction, out hitInfo, maxDistance, layerMask);
		}

		public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			return Cast(origin, radius, direction, out hitInfo, maxDistance, layerMask);
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers)
		{
			List<Collider> found = new List<Collider>();
			foreach (Collider c in Colliders(layerMask))
				if (SphereOverlaps(position, radius, c)) found.Add(c);
			return found.ToArray();
		}

		// Nearest hit of a ray (radius 0) or swept sphere; shapes the cast starts inside are not hit.
		static bool Cast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit();
			Vector3 dir = direction.normalized;
			if (dir.sqrMagnitude == 0f) return false;
			bool any = false;
			foreach (Collider c in Colliders(layerMask))
			{
				float distance;
				Vector3 normal;
				if (!CastShape(origin, radius, dir, c, out distance, out normal) || distance > maxDistance) continue;
				if (any && distance >= hitInfo.distance) continue;
				any = true;
				hitInfo = new RaycastHit { collider = c, distance = distance, normal = normal, point = origin + dir * distance - normal * radius };
			}
			return any;
		}

		static bool CastShape(Vector3 origin, float radius, Vector3 dir, Collider c, out float distance, out Vector3 normal)
		{
			distance = 0f;
			normal = Vector3.zero;
			if (c is SphereCollider s)
			{
				Vector3 center = s.WorldCenter;
				float r = s.WorldRadius + radius;
				Vector3 m = origin - center;
				float cc = Vector3.Dot(m, m) - r * r;
				if (cc <= 0f) return false;
				float b = Vector3.Dot(m, dir);
				float disc = b * b - cc;
				if (b > 0f || disc < 0f) return false;
				distance = -b - (float)Math.Sqrt(disc);
				normal = (origin + dir * distance - center).normalized;
				return true;
			}
			if (c is BoxCollider box)
			{
				Quaternion rot = box.transform.rotation, inv = Quaternion.Inverse(rot);
				Vector3 o = inv * (origin - box.WorldCenter), d = inv * dir;
				// Growing the box by the radius on every axis sweeps the sphere against a box with
				// sharp corners. Near an edge or corner this can report a hit, or an earlier one,
				// where Unity's exact sphere sweep would pass by or hit later.
				Vector3 h = box.HalfExtents + new Vector3(radius, radius, radius);
				float near = float.NegativeInfinity, far = float.PositiveInfinity;
				int axis = -1;
				float sign = 0f;
				for (int i = 0; i < 3; i++)
				{
					float oi = Get(o, i), di = Get(d, i), hi = Get(h, i);
					if (Math.Abs(di) < 1e-8f)
					{
						if (oi < -hi || oi > hi) return false;
						continue;
					}
					float t1 = (-hi - oi) / di, t2 = (hi - oi) / di;
					float enterSign = -1f;
					if (t1 > t2) { float tmp = t1; t1 = t2; t2 = tmp; enterSign = 1f; }
					if (t1 > near) { near = t1; axis = i; sign = enterSign; }
					if (t2 < far) far = t2;
					if (near > far) return false;
				}
				if (axis < 0 || near <= 0f) return false;
				distance = near;
				Vector3 n = Vector3.zero;
				if (axis == 0) n.x = sign; else if (axis == 1) n.y = sign; else n.z = sign;
				normal = rot * n;
				return true;
			}
			return false;
		}

		static float Get(Vector3 v, int i) { return i == 0 ? v.x : i == 1 ? v.y : v.z; }

		static bool SphereOverlaps(Vector3 center, float radius, Collider c)
		{
			if (c is SphereCollider s)
			{
				float r = s.WorldRadius + radius;
				return (s.WorldCenter - center).sqrMagnitude <= r * r;
			}
			if (c is BoxCollider box)
			{
				Vector3 local = Quaternion.Inverse(box.transform.rotation) * (center - box.WorldCenter);
				Vector3 h = box.HalfExtents;
				Vector3 closest = new Vector3(Mathf.Clamp(local.x, -h.x, h.x), Mathf.Clamp(local.y, -h.y, h.y), Mathf.Clamp(local.z, -h.z, h.z));
				return (local - closest).sqrMagnitude <= radius * radius;
			}
			return false;
		}

		static bool Overlaps(Collider a, Collider b)
		{
			if (a is SphereCollider s) return SphereOverlaps(s.WorldCenter, s.WorldRadius, b);
			if (b is SphereCollider t) return SphereOverlaps(t.WorldCenter, t.WorldRadius, a);
			if (a is BoxCollider x && b is BoxCollider y) return BoxesOverlap(x, y);
			return false;
		}

		// Separating-axis test of two oriented boxes.
		static bool BoxesOverlap(BoxCollider a, BoxCollider b)
		{
			Quaternion ra = a.transform.rotation, rb = b.transform.rotation;
			Vector3[] axesA = { ra * Vector3.right, ra * Vector3.up, ra * Vector3.forward };
			Vector3[] axesB = { rb * Vector3.right, rb * Vector3.up, rb * Vector3.forward };
			Vector3 ha = a.HalfExtents, hb = b.HalfExtents, between = b.WorldCenter - a.WorldCenter;
			List<Vector3> tests = new List<Vector3>(axesA);
			tests.AddRange(axesB);
			foreach (Vector3 u in axesA) foreach (Vector3 v in axesB) tests.Add(Vector3.Cross(u, v));
			foreach (Vector3 axis in tests)
			{
				if (axis.sqrMagnitude < 1e-8f) continue;
				float pa = 0f, pb = 0f;
				for (int i = 0; i < 3; i++)
				{
					pa += Math.Abs(Vector3.Dot(axesA[i], axis)) * Get(ha, i);
					pb += Math.Abs(Vector3.Dot(axesB[i], axis)) * Get(hb, i);
				}
				if (Math.Abs(Vector3.Dot(between, axis)) > pa + pb) return false;
			}
			return true;
		}

		// One fixed step's trigger messages: Enter for new overlaps of a trigger with another collider, Stay
		// for kept ones, Exit for ended ones (also when one side was disabled, deactivated or destroyed).
		internal static void Step()
		{
			List<Collider> all = Colliders(AllLayers);
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			List<(Collider, Collider)> entered = new List<(Collider, Collider)>(), stayed = new List<(Collider, Collider)>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i], b = all[j];
					if (!a.isTrigger && !b.isTrigger) continue;
					if (a.gameObject == b.gameObject) continue;
					Rigidbody body = a.attachedRigidbody;
					if ((object)body != null && body == b.attachedRigidbody) continue;
					if (!Overlaps(a, b)) continue;
					(Collider, Collider) pair = a.GetInstanceID() < b.GetInstanceID() ? (a, b) : (b, a);
					now.Add(pair);
					(touching.Contains(pair) ? stayed : entered).Add(pair);
				}
			List<(Collider, Collider)> exited = new List<(Collider, Collider)>();
			foreach ((Collider, Collider) pair in touching) if (!now.Contains(pair)) exited.Add(pair);
			touching = now;
			foreach ((Collider, Collider) pair in exited) Tell(pair, "OnTriggerExit");
			foreach ((Collider, Collider) pair in entered) Tell(pair, "OnTriggerEnter");
			foreach ((Collider, Collider) pair in stayed) Tell(pair, "OnTriggerStay");
		}

		static void Tell((Collider, Collider) pair, string message)
		{
			TellObject(pair.Item1, pair.Item2, message);
			TellObject(pair.Item2, pair.Item1, message);
		}

		static void TellObject(Collider self, Collider other, string message)
		{
			if (self.destroyed || !self.gameObject.activeState) return;
			List<GameObject> receivers = new List<GameObject> { self.gameObject };
			Rigidbody body = self.attachedRigidbody;
			if ((object)body != null && body.gameObject != self.gameObject) receivers.Add(body.gameObject);
			foreach (GameObject go in receivers)
				foreach (Component c in go.components.ToArray())
					if (c is Behaviour b && b.awoken && !b.destroyed && go.activeState) Host.Send(b, message, other);
		}
	}
}
