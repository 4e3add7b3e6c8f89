// Stand-in for Unity's physics and cameras (UnityEngine is not in this project), plainly: sphere and box
// colliders in world space, raycasts, rigidbodies moved by their velocity (a falling one rests on what it
// comes down onto, a bouncy one bounces off a static collider), collision and trigger messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }
	[Flags] public enum RigidbodyConstraints { None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotation = 112 }
	public class PhysicMaterial : Object { public float bounciness; }

	public struct LayerMask
	{
		public int value;
		public static implicit operator int(LayerMask m) => m.value;
		public static implicit operator LayerMask(int v) => new LayerMask { value = v };
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point, normal;
		public float distance;
		public Transform transform => collider != null ? collider.transform : null;
		public Rigidbody rigidbody => collider != null ? collider.attachedRigidbody : null;
	}

	public class ContactPoint { public Vector3 point, normal; public Collider thisCollider, otherCollider; }
	public class Collision
	{
		public Collider collider;
		public ContactPoint[] contacts;
		public GameObject gameObject => collider.gameObject;
		public Transform transform => collider.transform;
		public Rigidbody rigidbody => collider.attachedRigidbody;
		public Vector3 relativeVelocity;
	}

	public abstract class Collider : Component
	{
		public bool enabled = true, isTrigger;
		/// <summary>
		/// Two separate fields here, and Bounce reads only material, so a body given only a
		/// sharedMaterial never bounces; in Unity, material reads back an instance of
		/// sharedMaterial.
		/// </summary>
		public PhysicMaterial material, sharedMaterial;
		public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();
		internal virtual float Radius => 0;
		internal Vector3 Center => transform.TransformPoint(LocalCenter);
		internal virtual Vector3 LocalCenter => Vector3.zero;
		// Distance from the centre to the surface along a direction (world units).
		internal virtual float Extent(Vector3 dir) => Radius;
		internal bool Live => enabled && !destroyed && gameObject.activeInHierarchy;
	}
	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		internal override Vector3 LocalCenter => center;
		internal override float Radius { get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); } }
	}
	public class BoxCollider : Collider
	{
		public Vector3 center, size = Vector3.one;
		internal override Vector3 LocalCenter => center;
		internal Vector3 Half { get { Vector3 s = Vector3.Scale(transform.lossyScale, size) / 2; return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)); } }
		internal override float Radius => Half.magnitude;
		internal override float Extent(Vector3 dir)
		{
			Vector3 h = Half, d = Quaternion.Inverse(transform.rotation) * dir.normalized;
			float t = float.MaxValue;
			if (Math.Abs(d.x) > 1e-6) t = Math.Min(t, h.x / Math.Abs(d.x));
			if (Math.Abs(d.y) > 1e-6) t = Math.Min(t, h.y / Math.Abs(d.y));
			if (Math.Abs(d.z) > 1e-6) t = Math.Min(t, h.z / Math.Abs(d.z));
			return t == float.MaxValue ? 0 : t;
		}
		// Half its width across a world axis.
		internal float Across(Vector3 axis)
		{
			Vector3 h = Half;
			Quaternion r = transform.rotation;
			return h.x * Math.Abs(Vector3.Dot(axis, r * Vector3.right)) + h.y * Math.Abs(Vector3.Dot(axis, r * Vector3.up)) + h.z * Math.Abs(Vector3.Dot(axis, r * Vector3.forward));
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public float mass = 1, drag, angularDrag;
		public bool isKinematic, useGravity = true, freezeRotation, detectCollisions = true;
		public RigidbodyConstraints constraints;
		bool sleeping;
		// How far the last fixed step moved it down.
		internal float fell;
		public Vector3 position { get => transform.position; set => transform.position = value; }
		public void Sleep() { sleeping = true; velocity = Vector3.zero; }
		public void AddForce(Vector3 f) => AddForce(f, ForceMode.Force);
		public void AddForce(Vector3 f, ForceMode mode)
		{
			sleeping = false;
			// The velocity changes at once here, even on a kinematic body; Unity applies an added
			// force in the next physics step and ignores it on a kinematic body.
			velocity += mode == ForceMode.Impulse ? f / mass : mode == ForceMode.VelocityChange ? f
				: mode == ForceMode.Acceleration ? f * Time.fixedDeltaTime : f / mass * Time.fixedDeltaTime;
		}
		public void AddExplosionForce(float force, Vector3 position, float radius) => AddExplosionForce(force, position, radius, 0, ForceMode.Force);
		public void AddExplosionForce(float force, Vector3 position, float radius, float upwards, ForceMode mode)
		{
			Vector3 d = transform.position - position;
			if (d.magnitude <= radius) AddForce((d.normalized + Vector3.up * upwards).normalized * force * (1 - d.magnitude / radius), mode);
		}
		internal void Step(float dt)
		{
			fell = 0;
			if (isKinematic || sleeping || !gameObject.activeInHierarchy) return;
			if (useGravity) velocity += Physics.gravity * dt;
			if (drag > 0) velocity *= Math.Max(0, 1 - drag * dt);
			if ((constraints & RigidbodyConstraints.FreezePositionX) != 0) velocity.x = 0;
			if ((constraints & RigidbodyConstraints.FreezePositionY) != 0) velocity.y = 0;
			if ((constraints & RigidbodyConstraints.FreezePositionZ) != 0) velocity.z = 0;
			// Only the position moves: angularVelocity never turns the body, and setting velocity
			// does not wake a body put to sleep by Sleep, whereas in Unity both do.
			transform.position += velocity * dt;
			fell = -velocity.y * dt;
		}
		// Unity's contact response, plainly: come down onto a collider in this step, it rests on its top (a
		// hair into it, as Unity's contact offset keeps the two touching) and falls no more.
		internal void Land(Collider self, Collider other)
		{
			float sunk = other.Center.y + other.Extent(Vector3.up) - (self.Center.y - self.Extent(Vector3.down));
			if (sunk <= 0 || sunk > fell + 0.002f) return;
			transform.position += Vector3.up * (sunk - 0.001f);
			fell -= sunk - 0.001f;
			velocity.y = 0;
		}
		// Unity's contact response off a static collider, plainly: the velocity into it (across the face that
		// the body came from in this step) turns back by the body's bounciness, and the body is put back to
		// touching it (a hair into it).
		internal void Bounce(Collider self, Collider other, float dt)
		{
			Vector3 c = self.Center, before = c - velocity * dt, p = Physics.Closest(other, before), n = (before - p).normalized;
			float into = Vector3.Dot(velocity, n);
			if (n == Vector3.zero || into >= 0) return;
			velocity -= (1 + self.material.bounciness) * into * n;
			transform.position += n * (self.Radius - 0.001f - Vector3.Dot(c - p, n));
		}
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		public const int DefaultRaycastLayers = ~4;
		static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		static IEnumerable<Collider> Colliders(int mask) =>
			PlayerLoop.AllObjects().Where(g => g.activeInHierarchy && (mask & 1 << g.layer) != 0).SelectMany(g => g.GetComponents<Collider>()).Where(c => c.Live);

		public static bool Raycast(Ray ray, out RaycastHit hit) => Raycast(ray.origin, ray.direction, out hit, Mathf.Infinity, DefaultRaycastLayers);
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance) => Raycast(ray.origin, ray.direction, out hit, distance, DefaultRaycastLayers);
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance, int mask) => Raycast(ray.origin, ray.direction, out hit, distance, mask);
		public static bool Raycast(Vector3 origin, Vector3 dir) => Raycast(origin, dir, out _, Mathf.Infinity, DefaultRaycastLayers);
		public static bool Raycast(Vector3 origin, Vector3 dir, float distance) => Raycast(origin, dir, out _, distance, DefaultRaycastLayers);
		public static bool Raycast(Vector3 origin, Vector3 dir, float distance, int mask) => Raycast(origin, dir, out _, distance, mask);
		public static bool Raycast(Vector3 origin, Vector3 dir, out RaycastHit hit) => Raycast(origin, dir, out hit, Mathf.Infinity, DefaultRaycastLayers);
		public static bool Raycast(Vector3 origin, Vector3 dir, out RaycastHit hit, float distance) => Raycast(origin, dir, out hit, distance, DefaultRaycastLayers);
		public static bool Raycast(Vector3 origin, Vector3 dir, out RaycastHit hit, float distance, int mask)
		{
			RaycastHit[] hits = RaycastAll(origin, dir, distance, mask);
			hit = hits.Length > 0 ? hits[0] : default(RaycastHit);
			return hits.Length > 0;
		}
		public static RaycastHit[] RaycastAll(Ray ray) => RaycastAll(ray.origin, ray.direction, Mathf.Infinity, DefaultRaycastLayers);
		public static RaycastHit[] RaycastAll(Ray ray, float distance) => RaycastAll(ray.origin, ray.direction, distance, DefaultRaycastLayers);
		public static RaycastHit[] RaycastAll(Ray ray, float distance, int mask) => RaycastAll(ray.origin, ray.direction, distance, mask);
		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 dir, float distance) => RaycastAll(origin, dir, distance, DefaultRaycastLayers);
		// Tests the ray against each sphere and box (the box's slabs in its own axes), nearest first; as in
		// Unity, a collider that holds the ray's origin is not hit.
		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 dir, float distance, int mask)
		{
			dir = dir.normalized;
			List<RaycastHit> hits = new List<RaycastHit>();
			foreach (Collider c in Colliders(mask))
			{
				float d;
				if (c is BoxCollider box)
				{
					Quaternion inv = Quaternion.Inverse(c.transform.rotation);
					Vector3 o = inv * (origin - c.Center), v = inv * dir, h = box.Half;
					float near = float.MinValue, far = float.MaxValue;
					for (int k = 0; k < 3; k++)
					{
						if (Math.Abs(v[k]) < 1e-6f) { if (Math.Abs(o[k]) > h[k]) near = float.MaxValue; continue; }
						float t1 = (-h[k] - o[k]) / v[k], t2 = (h[k] - o[k]) / v[k];
						near = Math.Max(near, Math.Min(t1, t2));
						far = Math.Min(far, Math.Max(t1, t2));
					}
					if (near > far || near < 0) continue;
					d = near;
				}
				else
				{
					Vector3 oc = c.Center - origin;
					float along = Vector3.Dot(oc, dir), off = oc.sqrMagnitude - along * along, r = c.Radius;
					if (off > r * r) continue;
					d = along - (float)Math.Sqrt(r * r - off);
					if (d < 0) continue;
				}
				if (d > distance) continue;
				Vector3 p = origin + dir * d;
				// For a box the normal points from its centre to the hit point, not straight out
				// of the face that was hit as in Unity.
				hits.Add(new RaycastHit { collider = c, point = p, distance = d, normal = (p - c.Center).normalized });
			}
			// Unity leaves the order of RaycastAll's hits undefined; this one sorts them by
			// distance.
			return hits.OrderBy(h => h.distance).ToArray();
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius) => OverlapSphere(position, radius, DefaultRaycastLayers);
		/// <summary>
		/// A box counts only when the sphere reaches its surface along the line to the box's
		/// centre, so a sphere near a box's edge or corner can be missed where Unity, which tests
		/// the box's nearest point, reports it.
		/// </summary>
		public static Collider[] OverlapSphere(Vector3 position, float radius, int mask) =>
			Colliders(mask).Where(c => (c.Center - position).magnitude <= radius + c.Extent(position - c.Center)).ToArray();

		// The point of a collider nearest to p (p itself inside a box).
		internal static Vector3 Closest(Collider c, Vector3 p)
		{
			Vector3 d = p - c.Center;
			if (!(c is BoxCollider box)) return c.Center + d.normalized * Math.Min(d.magnitude, c.Radius);
			Quaternion r = c.transform.rotation;
			Vector3 l = Quaternion.Inverse(r) * d, h = box.Half;
			return c.Center + r * new Vector3(Mathf.Clamp(l.x, -h.x, h.x), Mathf.Clamp(l.y, -h.y, h.y), Mathf.Clamp(l.z, -h.z, h.z));
		}

		// Two boxes overlap where they are apart across none of the world axes; a sphere and a box where the
		// box's nearest point is in the sphere; otherwise along the line between the centres.
		static bool Overlap(Collider a, Collider b)
		{
			Vector3 d = b.Center - a.Center;
			// Each box is measured by its extent across the world axes, so rotated boxes can count
			// as overlapping where Unity finds a gap.
			if (a is BoxCollider p && b is BoxCollider q)
				return Math.Abs(d.x) <= p.Across(Vector3.right) + q.Across(Vector3.right) && Math.Abs(d.y) <= p.Across(Vector3.up) + q.Across(Vector3.up)
					&& Math.Abs(d.z) <= p.Across(Vector3.forward) + q.Across(Vector3.forward);
			if (a is SphereCollider && b is BoxCollider) return (Closest(b, a.Center) - a.Center).magnitude <= a.Radius;
			if (a is BoxCollider && b is SphereCollider) return (Closest(a, b.Center) - b.Center).magnitude <= b.Radius;
			return d.magnitude <= a.Extent(d) + b.Extent(-d);
		}

		internal static void Removed(Component c)
		{
			if (c is Collider col) touching.RemoveWhere(p => p.Item1 == col || p.Item2 == col);
		}

		// One fixed step: bodies move by their velocity, those that came down onto a collider rest on it
		// (the lower first, so that one may rest on another), bouncy ones bounce off static colliders, then
		// overlaps raise the enter and exit messages.
		internal static void Step(float dt)
		{
			List<Collider> all = Colliders(~0).ToList();
			if (all.Count == 0 && touching.Count == 0) return;
			foreach (Rigidbody rb in PlayerLoop.AllObjects().SelectMany(g => g.GetComponents<Rigidbody>()).ToArray()) rb.Step(dt);
			foreach (Collider a in all.Where(c => !c.isTrigger && c.attachedRigidbody?.fell > 0).OrderBy(c => c.Center.y).ToArray())
				foreach (Collider b in all)
					if (!b.isTrigger && b.attachedRigidbody != a.attachedRigidbody && Overlap(a, b)) a.attachedRigidbody.Land(a, b);
			foreach (Collider a in all.Where(c => !c.isTrigger && c.material?.bounciness > 0 && c.attachedRigidbody?.isKinematic == false))
				foreach (Collider b in all)
					if (!b.isTrigger && b.attachedRigidbody == null && Overlap(a, b)) a.attachedRigidbody.Bounce(a, b, dt);
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i], b = all[j];
					if (a.attachedRigidbody == null && b.attachedRigidbody == null) continue;
					if (a.attachedRigidbody != null && a.attachedRigidbody == b.attachedRigidbody) continue;
					if (Overlap(a, b)) now.Add((a, b));
				}
			// Only Enter and Exit are sent; Unity also sends OnCollisionStay and OnTriggerStay on
			// every step while two colliders touch.
			foreach (var p in now) if (!touching.Contains(p)) Raise(p.Item1, p.Item2, "Enter");
			foreach (var p in touching.ToArray()) if (!now.Contains(p) && p.Item1 && p.Item2) Raise(p.Item1, p.Item2, "Exit");
			touching.Clear();
			touching.UnionWith(now);
		}
		static void Raise(Collider a, Collider b, string phase)
		{
			bool trigger = a.isTrigger || b.isTrigger;
			Vector3 point = a.Center + (b.Center - a.Center).normalized * a.Extent(b.Center - a.Center);
			Send(a, b, trigger, phase, point);
			Send(b, a, trigger, phase, point);
		}
		static void Send(Collider self, Collider other, bool trigger, string phase, Vector3 point)
		{
			if (!self || !self.gameObject.activeInHierarchy) return;
			object arg = trigger ? (object)other : new Collision
			{
				collider = other,
				contacts = new[] { new ContactPoint { point = point, normal = (self.Center - other.Center).normalized, thisCollider = self, otherCollider = other } },
				relativeVelocity = (self.attachedRigidbody?.velocity ?? Vector3.zero) - (other.attachedRigidbody?.velocity ?? Vector3.zero)
			};
			self.gameObject.SendMessage((trigger ? "OnTrigger" : "OnCollision") + phase, arg, SendMessageOptions.DontRequireReceiver);
		}
	}

	// An orthographic camera over the 1280 x 720 screen.
	public class Camera : Behaviour
	{
		public bool orthographic = true;
		public float orthographicSize = 5, fieldOfView = 60, depth, nearClipPlane = 0.3f, farClipPlane = 1000;
		public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera"));
		float Unit => Screen.height / 2f / orthographicSize;
		/// <summary>
		/// The projection is always orthographic here: setting orthographic to false or changing
		/// fieldOfView changes nothing, unlike Unity.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 local = new Vector3((p.x - Screen.width / 2f) / Unit, (p.y - Screen.height / 2f) / Unit, p.z);
			return transform.position + transform.rotation * local;
		}
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			return new Vector3(local.x * Unit + Screen.width / 2f, local.y * Unit + Screen.height / 2f, local.z);
		}
		// As in Unity, the ray starts on the near clip plane.
		public Ray ScreenPointToRay(Vector3 p) => new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, nearClipPlane)), transform.forward);
	}
}
