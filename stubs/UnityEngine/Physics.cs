// Stand-in for the Unity engine's physics: a plain replacement with axis-aligned boxes, rigidbodies that move
// under gravity and forces, raycasts, sphere overlaps and collision messages.
using System.Collections.Generic;

namespace UnityEngine {

	public class Collider : Component {
		internal Vector3 min { get { return transform.position - ((BoxCollider)this).size / 2; } }
		internal Vector3 max { get { return transform.position + ((BoxCollider)this).size / 2; } }
	}

	/// <summary>An axis-aligned box of size around its object.</summary>
	public class BoxCollider : Collider {
		public Vector3 size = Vector3.one;
	}

	public class Collision {
		public Collider collider;
	}

	public enum ForceMode { Force, Impulse }

	public class Rigidbody : Component {
		public Vector3 velocity;
		public float mass = 1;
		public bool useGravity = true;

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) {
			velocity += force / mass * (mode == ForceMode.Impulse ? 1 : Time.fixedDeltaTime);
		}

		/// <summary>
		/// The position is ignored here, so no torque is applied; Unity's AddForceAtPosition also
		/// spins the body when the point is off its centre of mass.
		/// </summary>
		public void AddForceAtPosition(Vector3 force, Vector3 position) { AddForce(force); }

		/// <summary>Pushes away from the explosion, lowered by upwardsModifier, fading to nothing at radius.</summary>
		public void AddExplosionForce(float force, Vector3 position, float radius, float upwardsModifier, ForceMode mode) {
			float distance = Vector3.Distance(transform.position, position);
			if (distance > radius) return;
			Vector3 away = transform.position - (position - Vector3.up * upwardsModifier);
			AddForce(away.normalized * force * (1 - distance / radius), mode);
		}
	}

	public struct RaycastHit {
		public Vector3 point;
		public float distance;
		public Collider collider;
		public Transform transform { get { return collider ? collider.transform : null; } }
		public Rigidbody rigidbody { get { return collider ? collider.rigidbody : null; } }
	}

	public static class Physics {
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		static List<Collider> Colliders() {
			List<Collider> all = new List<Collider>();
			foreach (GameObject g in Engine.Objects()) {
				foreach (Component c in g.components) {
					if (c is Collider col) all.Add(col);
				}
			}
			return all;
		}

		/// <summary>The nearest box along the ray; a box the ray starts inside is not hit.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity) {
			hitInfo = new RaycastHit();
			Vector3 d = direction.normalized;
			foreach (Collider c in Colliders()) {
				Vector3 min = c.min, max = c.max;
				float near = float.NegativeInfinity, far = maxDistance;
				for (int i = 0; i < 3; i++) {
					if (System.Math.Abs(d[i]) < 1e-7f) {
						if (origin[i] < min[i] || origin[i] > max[i]) far = -1;
						continue;
					}
					float t1 = (min[i] - origin[i]) / d[i], t2 = (max[i] - origin[i]) / d[i];
					near = System.Math.Max(near, System.Math.Min(t1, t2));
					far = System.Math.Min(far, System.Math.Max(t1, t2));
				}
				if (near >= 0 && near <= far && (!hitInfo.collider || near < hitInfo.distance)) {
					hitInfo = new RaycastHit { point = origin + d * near, distance = near, collider = c };
				}
			}
			return hitInfo.collider;
		}

		/// <summary>Every box that the sphere touches.</summary>
		public static Collider[] OverlapSphere(Vector3 position, float radius) {
			return Colliders().FindAll(c => {
				Vector3 closest = new Vector3(Mathf.Clamp(position.x, c.min.x, c.max.x), Mathf.Clamp(position.y, c.min.y, c.max.y), Mathf.Clamp(position.z, c.min.z, c.max.z));
				return Vector3.Distance(closest, position) <= radius;
			}).ToArray();
		}

		static bool Overlap(Collider a, Collider b) {
			for (int i = 0; i < 3; i++) {
				if (a.max[i] < b.min[i] || b.max[i] < a.min[i]) return false;
			}
			return true;
		}

		/// <summary>Moves the rigidbodies one fixed step; a rigidbody's box that starts to overlap another box
		/// sends OnCollisionEnter to both objects.</summary>
		internal static void Step() {
			foreach (GameObject g in Engine.Objects()) {
				Rigidbody body = g.GetComponent<Rigidbody>();
				if (!body) continue;
				if (body.useGravity) body.velocity += gravity * Time.fixedDeltaTime;
				// Bodies move straight through each other in this stub, whereas Unity's solver
				// stops overlapping colliders or pushes them apart.
				g.transform.position += body.velocity * Time.fixedDeltaTime;
			}
			List<Collider> all = Colliders();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			foreach (Collider a in all) {
				if (!a.rigidbody) continue;
				foreach (Collider b in all) {
					if (a == b || now.Contains((a, b)) || !Overlap(a, b)) continue;
					now.Add((a, b));
					now.Add((b, a));
					if (touching.Contains((a, b))) continue;
					foreach (Component c in a.gameObject.components.ToArray()) Engine.Send(c, "OnCollisionEnter", new Collision { collider = b });
					foreach (Component c in b.gameObject.components.ToArray()) Engine.Send(c, "OnCollisionEnter", new Collision { collider = a });
				}
			}
			touching = now;
		}
	}
}
