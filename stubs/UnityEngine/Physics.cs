// Stand-in for UnityEngine (Unity 3.x): plain physics, no physics engine. Colliders are axis-aligned boxes around
// their shapes; raycasts test them; each fixed step moves the rigidbodies that are not kinematic and sends the
// trigger messages of the pairs that begin, go on or end overlapping.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		bool _enabled = true;
		public bool enabled { get { return _enabled; } set { _enabled = value; } }
		public bool isTrigger;
		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent) if (t.rigidbody != null) return t.rigidbody;
				return null;
			}
		}
		internal virtual Bounds LocalBox { get { return new Bounds(Vector3.zero, Vector3.one); } }

		// The world box around the shape: its local box's eight corners through the transform.
		public Bounds bounds
		{
			get
			{
				Bounds local = LocalBox;
				Vector3 min = Vector3.one * float.MaxValue, max = Vector3.one * float.MinValue;
				for (int i = 0; i < 8; i++)
				{
					Vector3 corner = local.center + Vector3.Scale(local.extents, new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1));
					Vector3 p = transform.TransformPoint(corner);
					min = new Vector3(Mathf.Min(min.x, p.x), Mathf.Min(min.y, p.y), Mathf.Min(min.z, p.z));
					max = new Vector3(Mathf.Max(max.x, p.x), Mathf.Max(max.y, p.y), Mathf.Max(max.z, p.z));
				}
				return new Bounds((min + max) * 0.5f, max - min);
			}
		}

		internal bool Live { get { return enabled && !destroyed && gameObject.active; } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;
		internal override Bounds LocalBox { get { return new Bounds(center, size); } }
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool isKinematic;
		public bool useGravity = true;
	}

	public struct RaycastHit
	{
		public Collider collider { get; set; }
		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
		public float distance { get; set; }
		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = ~(1 << 2);
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		internal static readonly HashSet<KeyValuePair<Collider, Collider>> touching = new HashSet<KeyValuePair<Collider, Collider>>();

		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray.origin, ray.direction, out hitInfo, Mathf.Infinity, DefaultRaycastLayers); }

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = new RaycastHit();
			bool found = false;
			foreach (RaycastHit hit in Cast(origin, direction.normalized, distance, layerMask))
				if (!found || hit.distance < hitInfo.distance) { hitInfo = hit; found = true; }
			return found;
		}

		internal static List<Collider> Colliders()
		{
			List<Collider> all = new List<Collider>();
			foreach (GameObject go in Host.Live())
				foreach (Component c in go.components) if (c is Collider && ((Collider)c).Live) all.Add((Collider)c);
			return all;
		}

		// Slab test of the ray against each collider's box.
		static List<RaycastHit> Cast(Vector3 origin, Vector3 direction, float distance, int layerMask)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			foreach (Collider c in Colliders())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				Bounds b = c.bounds;
				float near = 0f, far = distance;
				Vector3 normal = Vector3.zero;
				bool missed = false;
				for (int axis = 0; axis < 3 && !missed; axis++)
				{
					float o = axis == 0 ? origin.x : axis == 1 ? origin.y : origin.z;
					float d = axis == 0 ? direction.x : axis == 1 ? direction.y : direction.z;
					float lo = axis == 0 ? b.min.x : axis == 1 ? b.min.y : b.min.z;
					float hi = axis == 0 ? b.max.x : axis == 1 ? b.max.y : b.max.z;
					if (Mathf.Abs(d) < 1e-8f) { missed = o < lo || o > hi; continue; }
					float t1 = (lo - o) / d, t2 = (hi - o) / d;
					if (t1 > t2) { float swap = t1; t1 = t2; t2 = swap; }
					if (t1 > near)
					{
						near = t1;
						normal = Vector3.zero;
						if (axis == 0) normal.x = -Mathf.Sign(d); else if (axis == 1) normal.y = -Mathf.Sign(d); else normal.z = -Mathf.Sign(d);
					}
					far = Mathf.Min(far, t2);
					missed = near > far;
				}
				if (!missed) hits.Add(new RaycastHit { collider = c, distance = near, point = origin + direction * near, normal = normal });
			}
			return hits;
		}

		internal static void Simulate(float dt)
		{
			List<Collider> all = Colliders();
			HashSet<Rigidbody> moved = new HashSet<Rigidbody>();
			foreach (Collider c in all)
			{
				Rigidbody body = c.rigidbody;
				if (body == null || body.isKinematic || !moved.Add(body)) continue;
				if (body.useGravity) body.velocity += gravity * dt;
				body.transform.position += body.velocity * dt;
			}
			Bounds[] boxes = all.ConvertAll(c => c.bounds).ToArray();
			HashSet<KeyValuePair<Collider, Collider>> now = new HashSet<KeyValuePair<Collider, Collider>>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i], b = all[j];
					if (!(a.isTrigger || b.isTrigger) || (a.attachedRigidbody == null && b.attachedRigidbody == null)) continue;
					if (boxes[i].Intersects(boxes[j])) now.Add(new KeyValuePair<Collider, Collider>(a, b));
				}
			foreach (KeyValuePair<Collider, Collider> pair in now) Send(pair, touching.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter");
			foreach (KeyValuePair<Collider, Collider> pair in touching)
				if (!now.Contains(pair) && pair.Key && pair.Value) Send(pair, "OnTriggerExit");
			touching.Clear();
			touching.UnionWith(now);
		}

		static void Send(KeyValuePair<Collider, Collider> pair, string message)
		{
			pair.Key.SendMessage(message, pair.Value, SendMessageOptions.DontRequireReceiver);
			if (pair.Value) pair.Value.SendMessage(message, pair.Key, SendMessageOptions.DontRequireReceiver);
		}
	}
}
