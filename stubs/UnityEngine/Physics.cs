// Stand-in for Unity's physics, plainly: axis-aligned boxes, rays along +z, segment casts,
// bodies that fall under gravity and stop on the Ground layer, and trigger messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Derives from Component with enabled as a plain field, while Unity's Collider2D is a
	/// Behaviour, so GetComponent&lt;Behaviour&gt; does not find it here.
	/// </summary>
	public class Collider2D : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		/// <summary>Stand-in only: the box, times the lossy scale, around the position plus offset.</summary>
		public Vector2 size = Vector2.one;
		public Vector2 offset;

		internal bool Live { get { return enabled && !destroyed && gameObject.activeInHierarchy; } }
		internal Vector2 Min { get { return (Vector2)transform.position + offset - Half(transform, size); } }
		internal Vector2 Max { get { return (Vector2)transform.position + offset + Half(transform, size); } }

		internal static Vector2 Half(Transform t, Vector2 size) { Vector3 s = t.lossyScale; return new Vector2(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y)) / 2; }

		internal bool Contains(Vector2 p) { return p.x >= Min.x && p.x <= Max.x && p.y >= Min.y && p.y <= Max.y; }
		internal bool Overlaps(Collider2D o) { return Min.x <= o.Max.x && o.Min.x <= Max.x && Min.y <= o.Max.y && o.Min.y <= Max.y; }
	}

	/// <summary>A 3D collider, tested as the same box in x and y.</summary>
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Vector2 size = Vector2.one;
		public Vector2 offset;

		internal bool Live { get { return enabled && !destroyed && gameObject.activeInHierarchy; } }

		internal bool Contains(Vector2 p)
		{
			Vector2 d = p - ((Vector2)transform.position + offset), half = Collider2D.Half(transform, size);
			return Math.Abs(d.x) <= half.x && Math.Abs(d.y) <= half.y;
		}
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		/// <summary>Degrees a second.</summary>
		public float angularVelocity;
		public bool isKinematic;
		public float gravityScale = 1;
		public float mass = 1;
		internal Vector2 force;
		internal float torque;

		public void AddForce(Vector2 f) { force += f; }
		public void AddTorque(float t) { torque += t; }
	}

	public struct JointTranslationLimits2D
	{
		public float min, max;
	}

	public class SliderJoint2D : Component
	{
		public JointTranslationLimits2D limits;
	}

	public struct RaycastHit2D
	{
		public Vector2 point;
		public Collider2D collider;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public Collider collider;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public struct LayerMask
	{
		public static int NameToLayer(string layerName)
		{
			// A fixed table here, while Unity looks the names up in the project's layer settings.
			switch (layerName)
			{
				case "Default": return 0;
				case "Ground": return 8;
				case "player": return 9;
				case "oponent": return 10;
				default: return -1;
			}
		}
	}

	public static class Physics2D
	{
		internal static IEnumerable<Collider2D> Colliders()
		{
			return Engine.objects.ToList().SelectMany(go => go.components.OfType<Collider2D>()).Where(c => c.Live);
		}

		/// <summary>The collider under the ray's x and y that is nearest the camera.</summary>
		public static RaycastHit2D GetRayIntersection(Ray ray, float distance)
		{
			// Direction and distance are ignored here and only the ray's origin is tested, unlike
			// Unity, which casts along the ray up to distance.
			return Raycast(ray.origin, Vector2.zero);
		}

		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
		{
			Collider2D best = null;
			foreach (Collider2D c in Colliders())
			{
				// direction is ignored here, so only colliders that contain origin are hit, while
				// Unity casts along the direction.
				if (c.Contains(origin) && (best == null || c.transform.position.z < best.transform.position.z)) best = c;
			}
			return new RaycastHit2D { collider = best, point = best == null ? Vector2.zero : origin };
		}

		/// <summary>The colliders on the mask's layers that the segment meets, nearest first, each with
		/// the point where the segment enters it.</summary>
		public static int LinecastNonAlloc(Vector2 start, Vector2 end, RaycastHit2D[] results, int layerMask)
		{
			var hits = new List<KeyValuePair<float, Collider2D>>();
			foreach (Collider2D c in Colliders())
			{
				if ((layerMask & 1 << c.gameObject.layer) == 0) continue;
				float t;
				if (Enter(start, end, c.Min, c.Max, out t)) hits.Add(new KeyValuePair<float, Collider2D>(t, c));
			}
			hits.Sort((a, b) => a.Key.CompareTo(b.Key));
			int n = Math.Min(hits.Count, results.Length);
			for (int i = 0; i < n; i++) results[i] = new RaycastHit2D { collider = hits[i].Value, point = start + (end - start) * hits[i].Key };
			return n;
		}

		static bool Enter(Vector2 a, Vector2 b, Vector2 min, Vector2 max, out float t)
		{
			float t0 = 0, t1 = 1;
			t = 0;
			float[] p = { a.x, a.y }, d = { b.x - a.x, b.y - a.y }, lo = { min.x, min.y }, hi = { max.x, max.y };
			for (int i = 0; i < 2; i++)
			{
				if (Math.Abs(d[i]) < 1e-9f)
				{
					if (p[i] < lo[i] || p[i] > hi[i]) return false;
					continue;
				}
				float u = (lo[i] - p[i]) / d[i], v = (hi[i] - p[i]) / d[i];
				t0 = Math.Max(t0, Math.Min(u, v));
				t1 = Math.Min(t1, Math.Max(u, v));
			}
			t = t0;
			return t0 <= t1;
		}

		static HashSet<KeyValuePair<Collider2D, Collider2D>> touching = new HashSet<KeyValuePair<Collider2D, Collider2D>>();

		/// <summary>One fixed step: each free body takes its forces and gravity, moves, turns, and
		/// stops on the Ground it comes down on; then the trigger messages.</summary>
		internal static void Step()
		{
			const float dt = 0.02f;
			List<Rigidbody2D> bodies = Engine.objects.ToList().SelectMany(go => go.components.OfType<Rigidbody2D>()).ToList();
			foreach (Rigidbody2D rb in bodies)
			{
				if (rb.gameObject.activeInHierarchy && !rb.isKinematic && !Carried(rb))
				{
					rb.velocity += (rb.force / rb.mass + new Vector2(0, -9.81f * rb.gravityScale)) * dt;
					// Turning is torque over mass here, while Unity divides torque by the body's
					// rotational inertia.
					rb.angularVelocity += rb.torque / rb.mass * dt;
					Collider2D own = rb.collider2D;
					float bottom = own != null ? own.Min.y : rb.transform.position.y;
					rb.transform.position += (Vector3)(rb.velocity * dt);
					rb.transform.eulerAngles += new Vector3(0, 0, rb.angularVelocity * dt);
					if (rb.velocity.y < 0) Land(rb, own, bottom);
				}
				rb.force = Vector2.zero;
				rb.torque = 0;
			}
			Triggers();
		}

		static bool Carried(Rigidbody2D rb)
		{
			for (Transform t = rb.transform.parent; t != null; t = t.parent)
			{
				Rigidbody2D above = t.rigidbody2D;
				if (above != null && !above.isKinematic) return true;
			}
			return false;
		}

		static void Land(Rigidbody2D rb, Collider2D own, float oldBottom)
		{
			float newBottom = own != null ? own.Min.y : rb.transform.position.y;
			float minX = own != null ? own.Min.x : rb.transform.position.x, maxX = own != null ? own.Max.x : minX;
			float? top = null;
			foreach (Collider2D g in Colliders())
			{
				if (g == own || g.isTrigger || g.gameObject.layer != 8 || g.Max.x < minX || g.Min.x > maxX) continue;
				if (oldBottom >= g.Max.y - 1e-4f && newBottom < g.Max.y && (top == null || g.Max.y > top)) top = g.Max.y;
			}
			if (top == null) return;
			rb.transform.position += new Vector3(0, top.Value - newBottom, 0);
			rb.velocity = new Vector2(rb.velocity.x, 0);
		}

		static void Triggers()
		{
			List<Collider2D> all = Colliders().ToList();
			var now = new HashSet<KeyValuePair<Collider2D, Collider2D>>();
			for (int i = 0; i < all.Count; i++)
			{
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider2D a = all[i], b = all[j];
					if (a.gameObject == b.gameObject || !(a.isTrigger || b.isTrigger)) continue;
					if (a.rigidbody2D == null && b.rigidbody2D == null) continue;
					if (a.Overlaps(b)) now.Add(new KeyValuePair<Collider2D, Collider2D>(a, b));
				}
			}
			// No OnTriggerStay2D is sent here, while Unity sends it every step as long as a pair
			// overlaps.
			foreach (var pair in now.Where(p => !touching.Contains(p)).ToList()) Message("OnTriggerEnter2D", pair);
			foreach (var pair in touching.Where(p => !now.Contains(p)).ToList()) Message("OnTriggerExit2D", pair);
			touching = now;
		}

		/// <summary>To every behaviour of both objects, the disabled ones too, as Unity sends them.</summary>
		static void Message(string name, KeyValuePair<Collider2D, Collider2D> pair)
		{
			foreach (MonoBehaviour mb in pair.Key.GetComponents<MonoBehaviour>()) if (!mb.destroyed) Engine.Send(mb, name, pair.Value);
			foreach (MonoBehaviour mb in pair.Value.GetComponents<MonoBehaviour>()) if (!mb.destroyed) Engine.Send(mb, name, pair.Key);
		}

		internal static void Clear() { touching.Clear(); }
	}

	public static class Physics
	{
		/// <summary>The 3D collider under the ray's x and y that is nearest the camera.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			hit = new RaycastHit();
			foreach (Collider c in Engine.objects.ToList().SelectMany(go => go.components.OfType<Collider>()))
			{
				// Only the ray's origin is tested here and the direction is ignored, while Unity
				// casts along the ray and misses a collider that the ray starts inside.
				if (c.Live && c.Contains(ray.origin) && (hit.collider == null || c.transform.position.z < hit.collider.transform.position.z))
				{
					hit.collider = c;
					hit.point = new Vector3(ray.origin.x, ray.origin.y, c.transform.position.z);
				}
			}
			return hit.collider != null;
		}
	}
}
