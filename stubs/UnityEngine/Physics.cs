// Stand-in for UnityEngine (Unity 3.x): plain physics, no physics engine. Colliders are axis-aligned boxes around
// their shapes, but for a box turned about z alone, which is that turned box; raycasts and sweeps test them; each
// fixed step moves the rigidbodies that are not kinematic, stops them at solid faces and sends the collision and
// trigger messages. No rotation of the bodies, no bounce, no friction.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		bool _enabled = true;
		public bool enabled { get { return _enabled; } set { _enabled = value; } }
		public bool isTrigger { get; set; }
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
		public Vector3 center { get; set; }
		public float radius { get; set; } = 0.5f;
		public float height { get; set; } = 2f;
		internal override Bounds LocalBox { get { return new Bounds(center, new Vector3(radius * 2f, Mathf.Max(height, radius * 2f), radius * 2f)); } }
	}

	public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }

	public class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }
		public bool isKinematic { get; set; }
		public bool useGravity { get; set; } = true;
		public float mass { get; set; } = 1f;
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

		// A solid collider of another body, or of none, whose layer meets the moving collider's.
		static bool Blocks(Collider own, Collider other)
		{
			return !other.isTrigger && other != own && (other.attachedRigidbody == null || other.attachedRigidbody != own.attachedRigidbody) && !Ignores(own, other);
		}

		// A box moved along a direction: the nearest solid collider of another body it meets, by the ray of its centre
		// against the other boxes grown by its half size.
		internal static bool Sweep(Collider own, Vector3 direction, float distance, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit();
			bool found = false;
			Bounds box = own.bounds;
			foreach (Collider c in Colliders())
			{
				RaycastHit hit;
				if (Blocks(own, c) && Hit(c, box.extents, box.center, direction, distance, out hit) && (!found || hit.distance < hitInfo.distance)) { hitInfo = hit; found = true; }
			}
			return found;
		}

		// A BoxCollider turned about z alone, by other than quarter turns: its box's x and y axes.
		static bool Turned(Collider c, out Vector3 u, out Vector3 v)
		{
			u = c.transform.rotation * Vector3.right;
			v = c.transform.rotation * Vector3.up;
			return c is BoxCollider && Mathf.Abs(u.z) + Mathf.Abs(v.z) < 1e-4f && Mathf.Abs(u.x * u.y) > 1e-4f;
		}

		// Its centre and half size in its own frame.
		static Vector3 Half(Collider c, out Vector3 center)
		{
			BoxCollider box = (BoxCollider)c;
			center = c.transform.TransformPoint(box.center);
			Vector3 half = Vector3.Scale(box.size, c.transform.lossyScale) * 0.5f;
			return new Vector3(Mathf.Abs(half.x), Mathf.Abs(half.y), Mathf.Abs(half.z));
		}

		// A ray against a collider's box grown by a half size on each side: a turned box in its own frame, where the
		// half size is taken along its axes.
		static bool Hit(Collider c, Vector3 grow, Vector3 origin, Vector3 direction, float distance, out RaycastHit hit)
		{
			Vector3 u, v, center;
			if (!Turned(c, out u, out v))
			{
				Bounds b = c.bounds;
				b.Expand(grow * 2f);
				return Hit(b, c, origin, direction, distance, out hit);
			}
			Vector3 half = Half(c, out center) + new Vector3(grow.x * Mathf.Abs(u.x) + grow.y * Mathf.Abs(u.y), grow.x * Mathf.Abs(v.x) + grow.y * Mathf.Abs(v.y), grow.z);
			Vector3 d = origin - center;
			if (!Hit(new Bounds(Vector3.zero, half * 2f), c, new Vector3(Vector3.Dot(d, u), Vector3.Dot(d, v), d.z), new Vector3(Vector3.Dot(direction, u), Vector3.Dot(direction, v), direction.z), distance, out hit)) return false;
			hit.point = origin + direction * hit.distance;
			hit.normal = u * hit.normal.x + v * hit.normal.y + new Vector3(0, 0, hit.normal.z);
			return true;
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
				if ((layerMask & (1 << c.gameObject.layer)) != 0 && Hit(c, Vector3.zero, origin, direction.normalized, distance, out hit)) hits.Add(hit);
			return hits;
		}

		// Slab test of a ray against a box; as in Unity, a box the ray starts in is not hit.
		static bool Hit(Bounds b, Collider c, Vector3 origin, Vector3 direction, float distance, out RaycastHit hit)
		{
			hit = new RaycastHit();
			if (b.Contains(origin)) return false;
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

		// One fixed step: each body that is not kinematic falls and moves by its velocity, one axis after the other
		// (vertical first), up to the faces of the solid colliders of other bodies or of none, where that part of its
		// velocity stops; a body found sunk into one is put back on its face. A turned box puts the body back out along
		// the normal of the face it went least far through, where only the velocity into that face stops. Then the
		// collision and trigger messages of the pairs that begin, go on or end touching.
		internal static void Simulate(float dt)
		{
			List<Collider> all = Colliders();
			Vector3 u, v, center;
			List<Collider> turned = all.FindAll(c => Turned(c, out u, out v));
			Dictionary<KeyValuePair<Collider, Collider>, ContactPoint> contacts = new Dictionary<KeyValuePair<Collider, Collider>, ContactPoint>();
			HashSet<Rigidbody> moved = new HashSet<Rigidbody>();
			foreach (Collider c in all)
			{
				Rigidbody body = c.attachedRigidbody;
				if (body == null || body.isKinematic || !moved.Add(body)) continue;
				if (body.useGravity) body.velocity += gravity * dt;
				List<Collider> own = all.FindAll(o => o.attachedRigidbody == body && !o.isTrigger);
				foreach (int axis in new[] { 1, 0, 2 })
				{
					float step = body.velocity[axis] * dt;
					Collider stop = null, stopper = null;
					foreach (Collider o in own)
					{
						Bounds b = o.bounds;
						foreach (Collider other in all)
						{
							if (!Blocks(o, other) || turned.Contains(other)) continue;
							Bounds ob = other.bounds;
							if (!Overlap(b, ob, (axis + 1) % 3) || !Overlap(b, ob, (axis + 2) % 3)) continue;
							if (step > 0 ? ob.center[axis] <= b.center[axis] || ob.min[axis] - b.max[axis] > step : step == 0 || ob.center[axis] >= b.center[axis] || ob.max[axis] - b.min[axis] < step) continue;
							step = step > 0 ? ob.min[axis] - b.max[axis] : ob.max[axis] - b.min[axis];
							stop = o;
							stopper = other;
						}
					}
					Vector3 shift = Vector3.zero;
					shift[axis] = step;
					body.transform.position += shift;
					if (stop == null) continue;
					Vector3 normal = Vector3.zero, point = stop.bounds.center;
					normal[axis] = body.velocity[axis] > 0 ? -1f : 1f;
					point[axis] = body.velocity[axis] > 0 ? stop.bounds.max[axis] : stop.bounds.min[axis];
					Vector3 velocity = body.velocity;
					velocity[axis] = 0f;
					body.velocity = velocity;
					contacts[new KeyValuePair<Collider, Collider>(stop, stopper)] = new ContactPoint { point = point, normal = normal };
				}
				foreach (Collider o in own)
					foreach (Collider other in turned)
					{
						if (!Blocks(o, other)) continue;
						Turned(other, out u, out v);
						Bounds b = o.bounds, ob = other.bounds;
						if (!Overlap(b, ob, 0) || !Overlap(b, ob, 1) || !Overlap(b, ob, 2)) continue;
						Vector3 half = Half(other, out center), normal = Vector3.zero;
						float depth = float.MaxValue;
						for (int face = 0; face < 4; face++)
						{
							Vector3 n = (face < 2 ? u : v) * (face % 2 == 0 ? 1f : -1f);
							float push = (face < 2 ? half.x : half.y) + b.extents.x * Mathf.Abs(n.x) + b.extents.y * Mathf.Abs(n.y) - Vector3.Dot(b.center - center, n);
							if (push < depth) { depth = push; normal = n; }
						}
						if (depth <= 1e-4f) continue;
						body.transform.position += normal * depth;
						float into = Vector3.Dot(body.velocity, normal);
						if (into < 0) body.velocity -= normal * into;
						Vector3 corner = b.center - new Vector3(b.extents.x * Mathf.Sign(normal.x), b.extents.y * Mathf.Sign(normal.y), 0);
						contacts[new KeyValuePair<Collider, Collider>(o, other)] = new ContactPoint { point = corner + normal * depth, normal = normal };
					}
			}
			foreach (KeyValuePair<KeyValuePair<Collider, Collider>, ContactPoint> contact in contacts)
			{
				string message = colliding.ContainsKey(contact.Key) ? "OnCollisionStay" : "OnCollisionEnter";
				Collide(contact.Key.Key, contact.Key.Value, contact.Value, message);
			}
			foreach (KeyValuePair<KeyValuePair<Collider, Collider>, ContactPoint> contact in colliding)
				if (!contacts.ContainsKey(contact.Key) && contact.Key.Key && contact.Key.Value) Collide(contact.Key.Key, contact.Key.Value, contact.Value, "OnCollisionExit");
			colliding.Clear();
			foreach (KeyValuePair<KeyValuePair<Collider, Collider>, ContactPoint> contact in contacts) colliding.Add(contact.Key, contact.Value);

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

		internal static readonly Dictionary<KeyValuePair<Collider, Collider>, ContactPoint> colliding = new Dictionary<KeyValuePair<Collider, Collider>, ContactPoint>();

		static bool Overlap(Bounds a, Bounds b, int axis) { return a.min[axis] < b.max[axis] - 1e-4f && a.max[axis] > b.min[axis] + 1e-4f; }

		// Both sides hear of it, each with the other's collider and the normal turned towards itself.
		static void Collide(Collider a, Collider b, ContactPoint contact, string message)
		{
			a.SendMessage(message, new Collision { collider = b, contacts = new[] { contact } }, SendMessageOptions.DontRequireReceiver);
			if (b) b.SendMessage(message, new Collision { collider = a, contacts = new[] { new ContactPoint { point = contact.point, normal = contact.normal * -1f } } }, SendMessageOptions.DontRequireReceiver);
		}

		static void Send(KeyValuePair<Collider, Collider> pair, string message)
		{
			pair.Key.SendMessage(message, pair.Value, SendMessageOptions.DontRequireReceiver);
			if (pair.Value) pair.Value.SendMessage(message, pair.Key, SendMessageOptions.DontRequireReceiver);
		}
	}
}
