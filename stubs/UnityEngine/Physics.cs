// Stands in for the Unity engine (not the engine's code): plain physics with no solver. Bodies move
// in the host's frame step; trigger, collision and controller-hit messages come from the host.
using System;
using System.Linq;

namespace UnityEngine {
	public class Collider : Component {
		public bool enabled = true;

		public Rigidbody attachedRigidbody { get { return GetComponent<Rigidbody>(); } }
	}

	public class BoxCollider : Collider {
		public Vector3 size = new Vector3(1, 1, 1);
		public Vector3 center;
	}

	public class CharacterController : Collider {
		public Vector3 velocity { get; private set; }

		public void Move(Vector3 motion) {
			transform.position += motion;
			velocity = motion / Time.deltaTime;
		}
	}

	[Flags]
	public enum RigidbodyConstraints { None = 0, FreezePositionX = 2, FreezePositionY = 4 }

	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	public class Rigidbody : Component {
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public float mass = 1;
		public bool isKinematic;
		public RigidbodyConstraints constraints;

		public void AddForce(Vector3 force, ForceMode mode) {
			if (isKinematic) {
				return;
			}
			switch (mode) {
			case ForceMode.Force: velocity += force * Time.fixedDeltaTime / mass; break;
			case ForceMode.Acceleration: velocity += force * Time.fixedDeltaTime; break;
			case ForceMode.Impulse: velocity += force / mass; break;
			default: velocity += force; break;
			}
		}

		// one physics step: the body moves by its velocity, frozen axes held
		internal void Step() {
			if (isKinematic) {
				return;
			}
			Vector3 motion = velocity * Time.fixedDeltaTime;
			if ((constraints & RigidbodyConstraints.FreezePositionX) != 0) {
				motion.x = 0;
			}
			if ((constraints & RigidbodyConstraints.FreezePositionY) != 0) {
				motion.y = 0;
			}
			transform.position += motion;
		}
	}

	public struct RaycastHit {
		public Collider collider;
		public Vector3 point;
	}

	public static class Physics {
		const int IgnoreRaycastLayer = 2;

		// the nearest enabled box of an active object on the ray, skipping those the origin lies in
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) {
			hitInfo = new RaycastHit();
			float nearest = float.PositiveInfinity;
			Vector3 dir = direction.normalized;
			foreach (BoxCollider box in Object.FindObjectsOfType<BoxCollider>().Where(b => b.enabled && b.gameObject.layer != IgnoreRaycastLayer)) {
				Transform t = box.transform;
				Quaternion toLocal = t.rotation.inverse;
				Vector3 o = toLocal * (origin - t.position), d = toLocal * dir, half = Scale(box.size, t.localScale) / 2;
				Vector3 min = box.center - half, max = box.center + half;
				float enter = 0, exit = float.PositiveInfinity;
				if (!Slab(o.x, d.x, min.x, max.x, ref enter, ref exit) || !Slab(o.y, d.y, min.y, max.y, ref enter, ref exit)
					|| !Slab(o.z, d.z, min.z, max.z, ref enter, ref exit) || enter <= 0 || enter >= nearest) {
					continue;
				}
				nearest = enter;
				hitInfo.collider = box;
				hitInfo.point = origin + dir * enter;
			}
			return hitInfo.collider != null;
		}

		static Vector3 Scale(Vector3 a, Vector3 b) {
			return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
		}

		// narrows [enter, exit] to where the ray lies between min and max on one axis
		static bool Slab(float origin, float dir, float min, float max, ref float enter, ref float exit) {
			if (Math.Abs(dir) < 1e-7f) {
				return origin >= min && origin <= max;
			}
			float t1 = (min - origin) / dir, t2 = (max - origin) / dir;
			enter = Math.Max(enter, Math.Min(t1, t2));
			exit = Math.Min(exit, Math.Max(t1, t2));
			return enter <= exit;
		}
	}

	public struct ContactPoint {
		public Vector3 normal;
	}

	public class Collision {
		public Rigidbody rigidbody;
		public Vector3 relativeVelocity;
		public ContactPoint[] contacts;
	}

	public class ControllerColliderHit {
		public Collider collider;
		public CharacterController controller;
		public Vector3 moveDirection;

		public Rigidbody rigidbody { get { return collider.attachedRigidbody; } }
	}
}
