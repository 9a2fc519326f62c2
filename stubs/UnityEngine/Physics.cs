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
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;
		internal override Bounds LocalBox { get { return new Bounds(center, size); } }
	}

	public class CapsuleCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f, height = 2f;
		internal override Bounds LocalBox { get { return new Bounds(center, new Vector3(radius * 2f, Mathf.Max(height, radius * 2f), radius * 2f)); } }
	}

	public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool isKinematic;
		public bool useGravity = true;
		public float mass = 1f;
		public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z), ForceMode.Force); }
		public void AddForce(float x, float y, float z, ForceMode mode) { AddForce(new Vector3(x, y, z), mode); }
		public void AddForce(Vector3 force, ForceMode mode)
		{
			if (isKinematic) return;
			float scale = mode == ForceMode.VelocityChange ? 1f : mode == ForceMode.Impulse ? 1f / mass : mode == ForceMode.Acceleration ? Time.fixedDeltaTime : Time.fixedDeltaTime / mass;
			velocity += force * scale;
		}
		public void AddTorque(Vector3 torque, ForceMode mode) { }

		// The body's boxes moved along a direction: the nearest other collider they meet.
		public bool SweepTest(Vector3 direction, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit();
			bool found = false;
			foreach (Collider own in gameObject.GetComponents(typeof(Collider)))
			{
				RaycastHit hit;
				if (Physics.Sweep(own, direction.normalized, distance, out hit) && (!found || hit.distance < hitInfo.distance)) { hitInfo = hit; found = true; }
			}
			return found;
		}
	}

	public class HingeJoint : Component { public bool useMotor; }
	public class Cloth : Component { public bool enabled = true; }
	public class InteractiveCloth : Cloth { }

	public struct ContactPoint
	{
		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
	}

	public class Collision
	{
		public Collider collider { get; internal set; }
		public ContactPoint[] contacts { get; internal set; }
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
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

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance) { return Raycast(origin, direction, out hitInfo, distance, DefaultRaycastLayers); }

		public static RaycastHit[] RaycastAll(Ray ray, float distance) { return Cast(ray.origin, ray.direction, distance, DefaultRaycastLayers).ToArray(); }

		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore)
		{
			KeyValuePair<int, int> pair = new KeyValuePair<int, int>(System.Math.Min(layer1, layer2), System.Math.Max(layer1, layer2));
			if (ignore) ignored.Add(pair); else ignored.Remove(pair);
		}
		internal static readonly HashSet<KeyValuePair<int, int>> ignored = new HashSet<KeyValuePair<int, int>>();
		static bool Ignores(Collider a, Collider b) { return ignored.Contains(new KeyValuePair<int, int>(System.Math.Min(a.gameObject.layer, b.gameObject.layer), System.Math.Max(a.gameObject.layer, b.gameObject.layer))); }

		// A box moved along a direction: the nearest solid collider of another body it meets, by the ray of its centre
		// against the other boxes grown by its half size.
		internal static bool Sweep(Collider own, Vector3 direction, float distance, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit();
			bool found = false;
			Bounds box = own.bounds;
			foreach (Collider c in Colliders())
			{
				if (c.isTrigger || c.attachedRigidbody == own.attachedRigidbody && c.attachedRigidbody != null || c == own || Ignores(own, c)) continue;
				Bounds grown = c.bounds;
				grown.Expand(box.size);
				RaycastHit hit;
				if (Hit(grown, c, box.center, direction, distance, out hit) && (!found || hit.distance < hitInfo.distance)) { hitInfo = hit; found = true; }
			}
			return found;
		}

		internal static List<Collider> Colliders()
		{
			List<Collider> all = new List<Collider>();
			foreach (GameObject go in Host.Live())
				foreach (Component c in go.components) if (c is Collider && ((Collider)c).Live) all.Add((Collider)c);
			return all;
		}

		static List<RaycastHit> Cast(Vector3 origin, Vector3 direction, float distance, int layerMask)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			RaycastHit hit;
			foreach (Collider c in Colliders())
				if ((layerMask & (1 << c.gameObject.layer)) != 0 && Hit(c.bounds, c, origin, direction.normalized, distance, out hit)) hits.Add(hit);
			return hits;
		}

		// Slab test of a ray against a box.
		static bool Hit(Bounds b, Collider c, Vector3 origin, Vector3 direction, float distance, out RaycastHit hit)
		{
			hit = new RaycastHit();
			float near = 0f, far = distance;
			Vector3 normal = Vector3.zero;
			for (int axis = 0; axis < 3; axis++)
			{
				float o = origin[axis], d = direction[axis], lo = b.min[axis], hi = b.max[axis];
				if (Mathf.Abs(d) < 1e-8f)
				{
					if (o < lo || o > hi) return false;
					continue;
				}
				float t1 = (lo - o) / d, t2 = (hi - o) / d;
				if (t1 > t2) { float swap = t1; t1 = t2; t2 = swap; }
				if (t1 > near)
				{
					near = t1;
					normal = Vector3.zero;
					normal[axis] = -Mathf.Sign(d);
				}
				far = Mathf.Min(far, t2);
				if (near > far) return false;
			}
			hit = new RaycastHit { collider = c, distance = near, point = origin + direction * near, normal = normal };
			return true;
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
